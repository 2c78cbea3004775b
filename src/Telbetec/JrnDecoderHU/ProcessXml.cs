/*
 * Removes unwanted elements from a decoded document. Top-level element names are counted in list,
 * and the sign of each count marks whether that name is kept (positive) or removed (negative). The
 * leave mask marks every name removed except those it lists. GetRemoveMask turns removed names
 * into "//NAME" XPaths and adds the remove mask, and Process deletes the nodes those paths select.
 * Enumerating yields ElementIdent views whose Active setter writes the sign back into list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using Telbetec.Utils.XML;

namespace Telbetec.JrnDecoderHU
{
	class ProcessXml : IProcessXml, IEnumerable<IActiveItemName>
		{
		#region Data members
		Dictionary<string, int> list;
		#endregion // Data members
		#region IProcessXml Members
		public string leave;
		public string remove;

		private void AddNode(XmlNode node)
		{
			if (object.ReferenceEquals(null, node))
				return;

			string name = node.Name;

			if (this.list.ContainsKey(name))
				list[name]++;
			else
				list.Add(name, 1);
			}
		/// <summary>
		/// For counts {LON:1, EVT:40, HSH:40} and leave "EVT|LON", the result is LON:1, EVT:40,
		/// HSH:-40. Listed names missing from the document are ignored, and matching is
		/// case-sensitive.
		/// </summary>
		private void ApplyLeaveFilter()
		{
			// check if active
			if (string.IsNullOrEmpty(this.leave))
				return;

			// mark all as nonactive
			List<string> keys = new List<string>(this.list.Keys);
			foreach (string key in keys)
				list[key] = -Math.Abs(list[key]);

			// disactive not needed ones
			foreach (string key in this.leave.Split('|'))
				if (this.list.ContainsKey(key))
					this.list[key] = Math.Abs(this.list[key]);
			}
		/// <summary>
		/// With HSH at -40 and remove "//DTS" this yields "//HSH|//DTS". A null remove appends
		/// nothing, and the trim drops the trailing separator.
		/// </summary>
		private string GetRemoveMask()
		{
			StringBuilder sb = new StringBuilder(125);
			foreach (ElementIdent ident in this)
				{
				if (ident.Active)
					continue;

				sb.Append("//").Append(ident.Name).Append('|');
				}

			sb.Append(remove);
			return sb.ToString().Trim('|');
			}
			/// <summary>
		/// Returns count of elements in source xml file.
		/// Could be called only after Process method was called.
		/// </summary>
		/// <returns>Elements count</returns>
		public int GetCount()
		{
			if (object.ReferenceEquals(null, this.list))
				return 0;

			int result = 0;

			foreach (KeyValuePair<string, int> item in this.list)
				result += item.Value;

			return result;
			}

		public void Process(XmlDocument xmlDoc)
		{
			if (object.ReferenceEquals(null, xmlDoc))
				return;

			// Counts are rebuilt for each document only when a leave mask is set. Otherwise the
			// first document's counts and signs stay in use, so toggles made through the
			// enumerator persist.
			if (object.ReferenceEquals(null, this.list) || !string.IsNullOrEmpty(this.leave))
				{
				this.list = new Dictionary<string, int>(25);

				// collect root nodes
				foreach (XmlNode node in xmlDoc.DocumentElement)
					if (node.NodeType == XmlNodeType.Element)
						AddNode(node);

				// apply leave filter
				ApplyLeaveFilter();
				}

			string mask = GetRemoveMask();

			if (string.IsNullOrEmpty(mask))
				return;

			string[] xpaths = mask.Split('|');

			foreach (string xpath in xpaths)
				{
				if (string.IsNullOrEmpty(xpath))
					continue;

				XmlNamespaceManager nsmgr = new XmlNamespaceManager(xmlDoc.NameTable);
				// Element steps get the "ns" prefix bound to the root's namespace, so names in a
				// default namespace still match.
				nsmgr.AddNamespace("ns", xmlDoc.DocumentElement.NamespaceURI);

				// The selection is copied to a list first, so removing nodes does not change the
				// set being walked.
				List<XmlNode> nodes = xmlDoc.DocumentElement.SelectNodes(XmlSupport.FixupXpath(xpath, "ns"), nsmgr).Cast<XmlNode>().ToList();

				foreach (XmlNode node in nodes)
				    {
				    XmlNode parent = node.ParentNode;

				    // Load preserves whitespace, so the indentation before a removed node is
				    // dropped too, leaving no blank line behind.
				    if (node.PreviousSibling != null && node.PreviousSibling.NodeType == XmlNodeType.Whitespace)
						parent.RemoveChild(node.PreviousSibling);

					parent.RemoveChild(node);
				    }
				}
			}

		#endregion // IProcessXml Members
		#region Internal classes

		#region ElementIdent class
		class ElementIdent : IActiveItemName
			{
			#region Constructor
			public ElementIdent(KeyValuePair<string, int> item, ProcessXml parent)
				: this(item.Key, item.Value, parent)
				{ }
			public ElementIdent(string name, int count, ProcessXml parent)
			{
				this.parent = parent;
				this.Name = name;
				this.Count = Math.Abs(count);
				this.active = count > 0;
				}
			#endregion // Constructor

			#region Public properties
			public string Name { get; private set; }
			public int Count { get; private set; }
			public bool Active
			{
				get { return active; }
				// Stores the flag as the sign of the parent's count, which the next GetRemoveMask
				// reads. A zero count is left alone.
				set
					{
					if (this.Count == 0)
						return;

					this.active = value;

					if (value) // change sign
						parent.list[Name] = Count;
					else
						parent.list[Name] = -Count;
					}
				}
			public override string ToString()
			{
				return string.Format("{0} ({1})", this.Name, this.Count);
				}
			#endregion // Public properties

			#region Data members
			ProcessXml parent;
			bool active;
			#endregion // Data members
			}
		#endregion ElementIdent class

		#endregion Internal classes
		#region IEnumerable<IActiveItemName> Members
		/// <summary>
		/// Returns fresh ElementIdent snapshots of list, or nothing before the first Process. Their
		/// ToString shows, for example, "EVT (40)".
		/// </summary>
		public IEnumerator<IActiveItemName> GetEnumerator()
		{
			if (object.ReferenceEquals(null, this.list))
				return new List<IActiveItemName>().GetEnumerator();

			List<IActiveItemName> tmp = new List<IActiveItemName>(list.Count);

			foreach (KeyValuePair<string, int> item in list)
				tmp.Add(new ElementIdent(item, this));

			return tmp.GetEnumerator();
			}
		IEnumerator IEnumerable.GetEnumerator()
		{ return GetEnumerator(); }
		#endregion
		}
}
