/*
 * Holds six named items, all visible at first, and keeps the owning license's HiddenElements
 * string in step with them. Each Item keeps a reference to this list, and setting its Visible to a
 * new value calls Update, which rebuilds HiddenElements from the names of every item that is
 * hidden at that moment.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace JournalDecode
{
    /// <summary>
    /// 숨김 항목 관리기
    /// </summary>
    internal sealed class HiddenItemList : List<IElementItem>
    {
        /// <summary>
        /// License whose HiddenElements field Update overwrites; it is set once by the constructor.
        /// </summary>
        private License license;

        /// <summary>
        /// 라이선스로 초기화함
        /// </summary>
        /// <param name="라이선스">숨김 항목 관리기를 포함한 라이선스</param>
        public HiddenItemList(License 라이선스)
            : base(13)
        {
            license = 라이선스;

            // Each item is built with this list as its owner, so later Visible changes report back
            // to Update.
            Add(new HiddenItemList.Item(StringTable.DefaultItem1(), this));
            Add(new HiddenItemList.Item(StringTable.DefaultItem2(), this));
            Add(new HiddenItemList.Item(StringTable.DefaultItem3(), this));
            Add(new HiddenItemList.Item(StringTable.DefaultItem4(), this));
            Add(new HiddenItemList.Item(StringTable.ProductElementName(), this));
            Add(new HiddenItemList.Item(StringTable.DefaultItem5(), this));
        }

        /// <summary>
        /// 숨김 항목을 갱신함
        /// </summary>
        public void Update()
        {
            StringBuilder hidden = new StringBuilder(150);
            foreach (IElementItem 숨김항목 in this)
            {
                if (!숨김항목.Visible)
                {
                    // Each hidden name gets a leading separator, so with hidden items named X and
                    // Y the builder holds "|X|Y".
                    hidden.Append("|").Append(숨김항목.ToString());
                }
            }

            // Trim drops the leading '|', giving "X|Y"; when nothing is hidden the field becomes
            // an empty string.
            license.HiddenElements = hidden.ToString().Trim('|');
        }

        private sealed class Item
            : IElementItem
        {
            private HiddenItemList owner;
            private bool visible;
            private string name;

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

            public override string ToString()
            {
                return this.Name;
            }

            /// <summary>
            /// 숨김 항목으로 초기화함
            /// </summary>
            /// <param name="항목">항목</param>
            /// <param name="포함자">숨김 항목을 포함하는 관리기</param>
            public Item(string 항목, HiddenItemList 포함자)
            {
                owner = 포함자;
                this.Name = 항목;

                // 초기 상태 설정
                visible = true;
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
                    // Assigning the current value returns early, so Update only runs on a real
                    // change.
                    if (visible == value)
                    {
                        return;
                    }

                    visible = value;
                    owner.Update();
                }
            }
        }
    }
}
