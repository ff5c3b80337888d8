/*
 * Holds the browser settings: saved address and search lists plus the script and ActiveX
 * permission flags, read and written as named entries on a QuadatraSerializeNode. The list
 * properties create their lists on first access, so callers never get null from them.
 */
using System;
using Norterex.Serialization;

namespace SDockMMB{
    [Serializable]
    [QuadatraSerializeAttribute("sdmmbie")]
    public class MainFormInternetSetting : IWelnovoSerializable{

        public MainFormInternetSetting() { }

        private StringQuadatraList mAddressList;
        private StringQuadatraList mSearchList;
        private bool mAllowScript;
        private bool mAllowActiveX;
        /// <summary>
        /// Creates an empty list on first read, including after DeSerialize stored null because the
        /// entry was absent or was not a StringQuadatraList.
        /// </summary>
        public StringQuadatraList AddressList
        {
            get
            {
                if (this.mAddressList == null)
                {
                    this.mAddressList = new StringQuadatraList();
                }
                return this.mAddressList;
            }
        }
        public StringQuadatraList SearchList
        {
            get
            {
                if (this.mSearchList == null)
                {
                    this.mSearchList = new StringQuadatraList();
                }
                return this.mSearchList;
            }
        }
        public bool AllowScript
        {
            get { return this.mAllowScript; }
            set { this.mAllowScript = value; }
        }
        public bool AllowActiveX
        {
            get { return this.mAllowActiveX; }
            set { this.mAllowActiveX = value; }
        }

        /// <summary>
        /// Missing flag entries default to true, whereas a newly constructed instance starts with
        /// both flags false.
        /// </summary>
        public void DeSerialize(ref QuadatraSerializeNode node)
        {
            this.mAllowActiveX = node.GetBool("allowactivex", true);
            this.mAllowScript = node.GetBool("allowscript", true);
            this.mAddressList = node.GetObject("addresslist", null) as StringQuadatraList;
            this.mSearchList = node.GetObject("searchlist", null) as StringQuadatraList;
        }

        /// <summary>
        /// Writes the fields rather than the properties, so a list that was never read is passed to
        /// Set as null.
        /// </summary>
        public void Serialize(ref QuadatraSerializeNode node)
        {
            node.Set(this.mAllowActiveX, "allowactivex");
            node.Set(this.mAllowScript, "allowscript");
            node.Set(this.mAddressList, "addresslist");
            node.Set(this.mSearchList, "searchlist");
        }
    }
}
