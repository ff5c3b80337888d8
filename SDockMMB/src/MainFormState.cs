/*
 * Gathers the main window's saved state: dock style, window bounds and state, hover-selection
 * options, page limit, tool strip layout, key bindings and browser settings. The browser-related
 * properties forward to the nested MainFormInternetSetting, so replacing IESetting changes what
 * AddressList, SearchList, AllowScript and AllowActiveX return. Everything is read and written as
 * named entries on a QuadatraSerializeNode.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Norterex.Serialization;
using Norterex.Controls;

namespace SDockMMB {
	[Serializable]
	[QuadatraSerializeAttribute("sdmmbconf")]
	public class MainFormState : IWelnovoSerializable {
        private MainFormInternetSetting mIESetting;
        private SDockBayStyle mStyle;
        private Rectangle mFormRect;
        private FormWindowState mWindowState;
        private bool mEnabledEventLog;
        private bool mEnabledHoverSelect;
        private int mHoverSelTime;
        private int mHoverSelRange;
        private int mMaxPageCount;
        private MainFormKeySetting mKeySetting;
        private ToolStripManagerEx mToolStripManager;
        /// <summary>
        /// Only the browser settings are created here; KeySetting and ToolStripManager stay null
        /// until assigned or loaded.
        /// </summary>
        public MainFormState()
        {
            this.mIESetting = new MainFormInternetSetting();
            this.mHoverSelRange = 2;
            this.mHoverSelTime = 2;
        }

		public SDockBayStyle Style
		{
            get { return this.mStyle; }
            set { this.mStyle = value; }
        }
        public Rectangle FormRect {
            get { return this.mFormRect; }
            set { this.mFormRect = value; }
        }
        public FormWindowState WindowState {
            get { return this.mWindowState; }
            set { this.mWindowState = value; }
        }
        public bool BlockLogging 
        {
            get { return this.mEnabledEventLog; }
            set { this.mEnabledEventLog = value; }
        }
        public bool EnabledHoverSelect 
		{
            get { return this.mEnabledHoverSelect; }
            set { this.mEnabledHoverSelect = value; }
        }
        /// <summary>
        /// Any stored value outside 0 to 4 is replaced by 2 on read and written back to the field;
        /// for example, a loaded 7 is returned, and later saved, as 2. HoverSelRange follows the
        /// same rule.
        /// </summary>
        public int HoverSelTime 
		{
            get
            {
                if (this.mHoverSelTime < 0 || this.mHoverSelTime > 4)
                {
                    this.mHoverSelTime = 2;
                }
                return this.mHoverSelTime;
            }
            set { this.mHoverSelTime = value; }
        }
        public int HoverSelRange
        {
            get
            {
                if (this.mHoverSelRange < 0 || this.mHoverSelRange > 4)
                {
                    this.mHoverSelRange = 2;
                }
                return this.mHoverSelRange;
            }
            set { this.mHoverSelRange = value; }
        }
        /// <summary>
        /// Negative values are stored as 0; for example, setting -3 gives 0.
        /// </summary>
        public int MaxPageCount 
        {
            get { return this.mMaxPageCount; }
            set { this.mMaxPageCount = Math.Max(0, value); }
        }

        public MainFormKeySetting KeySetting 
        {
            get { return this.mKeySetting; }
            set { this.mKeySetting = value; }
        }

        public MainFormInternetSetting IESetting 
        {
            get { return this.mIESetting; }
            set { this.mIESetting = value; }
        }

        /// <summary>
        /// These forward to IESetting, so they throw NullReferenceException if IESetting has been
        /// set to null.
        /// </summary>
        public StringQuadatraList AddressList 
        {
            get { return this.mIESetting.AddressList; }
        }

        public StringQuadatraList SearchList 
        {
            get { return this.mIESetting.SearchList; }
        }

        public bool AllowScript 
        {
            get { return this.mIESetting.AllowScript; }
            set { this.mIESetting.AllowScript = value; }
        }

        public bool AllowActiveX 
        {
            get { return this.mIESetting.AllowActiveX; }
            set { this.mIESetting.AllowActiveX = value; }
        }

        public ToolStripManagerEx ToolStripManager 
        {
            get { return this.mToolStripManager; }
            set { this.mToolStripManager = value; }
        }

		/// <summary>
		/// Keys missing from the file get the defaults given here.
		/// </summary>
		public void DeSerialize(ref QuadatraSerializeNode node)
		{
            // Converts the stored integer back to the flag enum; an absent entry gives E_NORMAL
            // combined with E_VERTICAL.
            this.mStyle = (SDockBayStyle)Enum.ToObject(typeof(SDockBayStyle), node.GetInt("style", (int)(SDockBayStyle.E_NORMAL | SDockBayStyle.E_VERTICAL)));
            this.mFormRect = node.GetRectangle("formrect", Rectangle.Empty);
            this.mWindowState = (FormWindowState)Enum.ToObject(typeof(FormWindowState), node.GetInt("windowstate", (int)FormWindowState.Normal));
            this.mEnabledEventLog = node.GetBool("enabledeventlog", true);
            // Fields are assigned directly, so out-of-range hover values are corrected only when
            // the properties are read.
            this.mHoverSelRange = node.GetInt("hoverselrange", 2);
            this.mHoverSelTime = node.GetInt("hoverseltime", 2);
            this.mEnabledHoverSelect = node.GetBool("enabledhoversel", false);
            // Because of the as casts, absent entries or stored objects of another type leave
            // these null.
            this.mToolStripManager = node.GetObject("toolstrips", null) as ToolStripManagerEx;
            this.mMaxPageCount = node.GetInt("maxpagecount", 0);
            this.mKeySetting = node.GetObject("keysetting", null) as MainFormKeySetting;
            // Falls back to the instance made in the constructor, so an absent entry keeps the
            // default browser settings instead of null.
            this.mIESetting = node.GetObject("iesetting", this.mIESetting) as MainFormInternetSetting;
        }

		/// <summary>
		/// Writes each field under the same entry name DeSerialize reads; nested objects are passed
		/// as they are, including null KeySetting or ToolStripManager.
		/// </summary>
		public void Serialize(ref QuadatraSerializeNode node)
		{
            node.Set((int)this.mStyle, "style");
            node.Set(this.mFormRect, "formrect");
            node.Set(this.mWindowState, "windowstate");
            node.Set(this.mEnabledEventLog, "enabledeventlog");
            node.Set(this.mEnabledHoverSelect, "enabledhoversel");
            node.Set(this.mHoverSelTime, "hoverseltime");
            node.Set(this.mHoverSelRange, "hoverselrange");
            node.Set(this.mToolStripManager, "toolstrips");
            node.Set(this.mMaxPageCount, "maxpagecount");
            node.Set(this.mKeySetting, "keysetting");
            node.Set(this.mIESetting, "iesetting");
        }
	}
}
