/*
 * Counts the document element's direct child elements by name and removes from the document those
 * marked hidden, plus the extra paths in HiddenElements. Visibility lives in the sign of each
 * count in one dictionary: positive is shown, negative is hidden. Enumerating the license yields
 * fresh Entry objects built from that dictionary, and setting an Entry's Visible flips the sign in
 * the same dictionary, so the next Apply removes those elements. Until Apply has run once, counts
 * is null and enumeration yields nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;

namespace JournalDecode
{
    /// <summary>
    /// 판당 라이선스
    /// </summary>
    internal class License
        : ILicenseFilter, IEnumerable<IElementItem>
    {
        /// <summary>
        /// Maps each element name to its signed occurrence count; null until the first Apply.
        /// </summary>
        private Dictionary<string, int> counts;

        /// <summary>
        /// 항상 표시할 XML 요소
        /// </summary>
        public string ShownElements;
        /// <summary>
        /// 숨김 추가 XML 요소
        /// </summary>
        public string HiddenElements;

        /// <summary>
        /// 요소를 처리함
        /// </summary>
        /// <param name="요소">XML 요소</param>
        private void CountElement(XmlNode 요소)
        {
            if (요소 == null)
            {
                return;
            }

            string name = 요소.Name;
            if (counts.ContainsKey(name))
            {
                counts[name]++;
            }
            else
            {
                counts.Add(name, 1);
            }
        }

        private void ApplyShown()
        {
            if (string.IsNullOrEmpty(ShownElements))
            {
                return;
            }

            // Keys are copied first so the values can be changed inside the loop without
            // enumerating the dictionary being edited.
            List<string> names = new List<string>(counts.Keys);
            foreach (string name in names)
            {
                // Every element is hidden first; Math.Abs keeps the result negative whatever its
                // earlier sign, so {a: 3, b: -1} becomes {a: -3, b: -1}.
                counts[name] = -Math.Abs(counts[name]);
            }

            // Names listed in ShownElements become positive again; with ShownElements "b" the
            // example ends as {a: -3, b: 1}, and listed names not in the document are ignored.
            foreach (string shown in ShownElements.Split('|'))
            {
                if (counts.ContainsKey(shown))
                {
                    counts[shown] = Math.Abs(counts[shown]);
                }
            }
        }

        private string BuildRemovalList()
        {
            StringBuilder removal = new StringBuilder(125);
            foreach (License.Entry entry in this)
            {
                // Each hidden entry becomes NestedPathPrefix plus its name, followed by '|', and
                // HiddenElements is appended after all of them; the final Trim removes a trailing
                // separator when HiddenElements is empty.
                if (!entry.Visible)
                {
                    removal.Append(StringTable.NestedPathPrefix()).Append(entry.Name).Append('|');
                }
            }

            removal.Append(HiddenElements);

            return removal.ToString().Trim('|');
        }

        /// <summary>
        /// 항목 개수의 합을 반환함
        /// </summary>
        /// <returns>항목 개수 합</returns>
        public int GetCountSum()
        {
            if (counts == null)
            {
                return 0;
            }
            // Values are summed with their signs, so hidden elements subtract: {a: -3, b: 1} gives
            // -2.
            int sum = 0;
            foreach (KeyValuePair<string, int> pair in counts)
            {
                sum += pair.Value;
            }

            return sum;
        }

        /// <summary>
        /// 전달된 문서에서 불필요한 항목을 삭제함
        /// </summary>
        /// <param name="문서">XML 문서</param>
        public void Apply(XmlDocument 문서)
        {
            if (문서 == null)
            {
                return;
            }

            string removal;

            // Counts are rebuilt on the first call and on every call while ShownElements is set;
            // otherwise the counts and Visible changes from an earlier document are reused.
            if (counts == null || !string.IsNullOrEmpty(ShownElements))
            {
                counts = new Dictionary<string, int>(25);
                // Only direct children of the root element are counted, and only element nodes.
                foreach (XmlNode child in 문서.DocumentElement)
                {
                    if (child.NodeType == XmlNodeType.Element)
                    {
                        CountElement(child);
                    }
                }

                // ApplyShown runs after counting, so it sees every name in this document.
                ApplyShown();
            }

            removal = BuildRemovalList();
            if (string.IsNullOrEmpty(removal))
            {
                return;
            }

            foreach (string path in removal.Split('|'))
            {
                if (string.IsNullOrEmpty(path))
                {
                    continue;
                }

                // The root's namespace URI is bound to the prefix "ns", which FixupXpath is given
                // for building the query.
                XmlNamespaceManager namespaces = new XmlNamespaceManager(문서.NameTable);
                namespaces.AddNamespace("ns",
                    문서.DocumentElement.NamespaceURI);

                string query = Telbetec.Utils.XML.XmlSupport.FixupXpath(path, "ns"); // 네임스페이스가 명시되지 않았다면 기본 네임스페이스 사용
                // Matches are copied into a list before any node is removed, so the removals do
                // not disturb the selection being walked.
                foreach (XmlNode node in 문서.DocumentElement.SelectNodes(query, namespaces).Cast<XmlNode>().ToList())
                {
                    XmlNode parent = node.ParentNode;
                    // A whitespace sibling directly before the removed element goes with it, so no
                    // empty indentation line remains.
                    if (node.PreviousSibling != null && node.PreviousSibling.NodeType == XmlNodeType.Whitespace)
                    {
                        parent.RemoveChild(node.PreviousSibling);
                    }
                    parent.RemoveChild(node);
                }
            }
        }

        /// <summary>
        /// 항목을 포함하는 열거자를 반환함
        /// </summary>
        /// <returns>항목 값</returns>
        public IEnumerator<IElementItem> GetEnumerator()
        {
            if (counts == null)
            {
                return new List<IElementItem>().GetEnumerator();
            }

            // A list of Entry snapshots is returned instead of enumerating the dictionary
            // directly, so callers can set Visible, which writes into counts, while they
            // enumerate.
            List<IElementItem> items = new List<IElementItem>(counts.Count);
            foreach (KeyValuePair<string, int> pair in counts)
            {
                items.Add(new License.Entry(pair, this));
            }

            return items.GetEnumerator();
        }

        /// <summary>
        /// 항목을 포함하는 열거자를 반환함
        /// </summary>
        /// <returns>항목 값</returns>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Name and Count come from one dictionary pair; Count holds the absolute value and
        /// visibility holds the sign.
        /// </summary>
        private class Entry
            : IElementItem
        {
            private License owner;
            private bool visible;
            private string name;
            private int count;

            public Entry(KeyValuePair<string, int> 쌍, License 포함자)
                : this(쌍.Key, 쌍.Value, 포함자)
            {
            }

            public Entry(string 항목, int 개수, License 포함자)
            {
                owner = 포함자;
                this.Name = 항목;
                this.Count = Math.Abs(개수);
                visible = 개수 > 0;
            }

            /// <summary>
            /// 항목
            /// </summary>
            public string Name
            {
                get
                {
                    return name;
                }
                private set
                {
                    name = value;
                }
            }

            /// <summary>
            /// 개수
            /// </summary>
            public int Count
            {
                get
                {
                    return count;
                }
                private set
                {
                    count = value;
                }
            }

            /// <summary>
            /// 표시 여부
            /// </summary>
            public bool Visible
            {
                get
                {
                    return visible;
                }
                set
                {
                    // A zero count carries no sign, so its visibility cannot be stored and the
                    // change is ignored.
                    if (Count == 0)
                    {
                        return;
                    }

                    visible = value;
                    if (value)
                    {
                        // Writing the signed count back to owner.counts is what makes the change
                        // reach BuildRemovalList on the next Apply.
                        owner.counts[Name] = Count;
                    }
                    else
                    {
                        owner.counts[Name] = -Count;
                    }
                }
            }

            public override string ToString()
            {
                return string.Format(StringTable.ItemFormat(), Name, Count);
            }
        }
    }
}
