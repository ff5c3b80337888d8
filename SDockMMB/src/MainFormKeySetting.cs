/*
 * Holds five keyboard shortcuts, for tab switching, web search, the address field and delete, and
 * reads or writes them as named entries on a QuadatraSerializeNode.
 */
using System;
using System.Windows.Forms;
using Norterex.Serialization;

namespace SDockMMB {
    [Serializable]
    [QuadatraSerializeAttribute("sdmmbkey")]
    public class MainFormKeySetting : IWelnovoSerializable {

        /// <summary>
        /// Defaults for a new instance: F2 previous tab, F3 next tab, F1 web search, F9 address, F4
        /// delete.
        /// </summary>
        public MainFormKeySetting()
        {
            this.mPrevTabPage = Keys.F2;
            this.mNextTabPage = Keys.F3;
            this.mWebSearch = Keys.F1;
            this.mAddress = Keys.F9;
            this.mDelete = Keys.F4;
        }

        private Keys mPrevTabPage;
        private Keys mNextTabPage;
        private Keys mWebSearch;
        private Keys mAddress;
        private Keys mDelete;
        public Keys PrevTabPage 
        {
            get { return this.mPrevTabPage; }
            set { this.mPrevTabPage = value; }
        }
        public Keys NextTabPage 
        {
            get { return this.mNextTabPage; }
            set { this.mNextTabPage = value; }
        }
        public Keys WebSearch 
        {
            get { return this.mWebSearch; }
            set { this.mWebSearch = value; }
        }
        public Keys Address 
        {
            get { return this.mAddress; }
            set { this.mAddress = value; }
        }
        public Keys Delete
        {
            get { return this.mDelete; }
            set { this.mDelete = value; }
        }
        /// <summary>
        /// Each key falls back to the second argument when its entry is absent; in read order, the
        /// fallbacks are F3, F2, F5, F9 and F4.
        /// </summary>
        public void DeSerialize(ref QuadatraSerializeNode node)
        {
            this.mNextTabPage = node.GetKeys("nexttab", Keys.F3);
            this.mPrevTabPage = node.GetKeys("prevtab", Keys.F2);
            this.mWebSearch = node.GetKeys("websearch", Keys.F5);
            this.mAddress = node.GetKeys("address", Keys.F9);
            this.mDelete = node.GetKeys("delete", Keys.F4);
        }

        /// <summary>
        /// Uses the same entry names DeSerialize reads, so each saved key comes back under the
        /// property it came from.
        /// </summary>
        public void Serialize(ref QuadatraSerializeNode node)
        {
            node.Set(this.mNextTabPage, "nexttab");
            node.Set(this.mPrevTabPage, "prevtab");
            node.Set(this.mWebSearch, "websearch");
            node.Set(this.mAddress, "address");
            node.Set(this.mDelete, "delete");
        }
    }
}
