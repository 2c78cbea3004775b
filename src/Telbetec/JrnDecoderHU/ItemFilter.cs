/*
 * Holds six fixed element names, each starting active, and keeps ProcessXml.remove in step with
 * them. Switching an item's Active flag rebuilds remove with an "//NAME" path for every inactive
 * item.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Telbetec.JrnDecoderHU
{
	sealed class ItemFilter : List<IActiveItemName>
		{
		#region Data members
		private ProcessXml parent;
		#endregion // Data members

		#region Constructor
		public ItemFilter(ProcessXml parent) : base(13)
			{
			this.parent = parent;

			this.Add(new MyItem("RSR", this));
			this.Add(new MyItem("HSH", this));
			this.Add(new MyItem("DTS", this));
			this.Add(new MyItem("CTS", this));
			this.Add(new MyItem("APN", this));
			this.Add(new MyItem("BSR", this));
			}
		#endregion // Constructor

		#region Public methods
		/// <summary>
		/// Overwrites remove entirely. With HSH and DTS inactive it becomes "//HSH|//DTS", and with
		/// all items active it becomes empty.
		/// </summary>
		public void Refresh()
		{
			StringBuilder sb = new StringBuilder(150);
			foreach (IActiveItemName item in this)
				{
				if (item.Active)
					continue;

				sb.Append("|//").Append(item.ToString());
				}

			// remove first | and set new mask
			parent.remove = sb.ToString().Trim('|');
			}

		#endregion Public methods
		#region Internal classes

		class MyItem : IActiveItemName
			{
			#region Constructor
			public MyItem(string name, ItemFilter parent)
				{
				this.parent = parent;
				this.Name = name;
				this.active = true;
				}
			#endregion // Constructor

			#region Public properties
			public string Name { get; private set; }
			public override string ToString()
			{ return this.Name; }
			#endregion // Public properties

			#region IActiveItemName Members

			public bool Active
			{
				get { return this.active; }
				// Refresh runs only on a real change. Construction sets the field directly and
				// leaves remove untouched.
				set
					{
					if (this.active == value)
						return;

					this.active = value;
					this.parent.Refresh();
					}
				}
			#endregion

			#region Data memebers
			ItemFilter parent;
			bool active;
			#endregion // Data members
			}

		#endregion Internal classes
		}
}
