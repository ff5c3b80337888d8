/*
 * Supplies the colours that professional tool-strip rendering asks for, all derived from a small
 * set of settable base colours, and also exposes them through the ISDockAppearance properties. The
 * button colours feed the gradient overrides directly and through a derived middle colour and
 * drop-down background. The tab active colour yields three translucent tints used for checked,
 * pressed and selected states, and the back colour feeds the panel and menu strip backgrounds.
 * Setters that change a base colour recompute the derived fields they affect, so the overrides
 * stay consistent. Static read-only fields hold ready-made presets, each built by a factory that
 * sets properties on a new instance.
 */
using System.Drawing;
using System.Windows.Forms;
namespace Norterex.Controls
{
	/// <summary>
	/// Professional UIをデザインしたクラスです。
	/// </summary>
	public class ProfessionalColorTableForSDock : ProfessionalColorTable,ISDockAppearance
	{
		private Color		m_ButtonColor1;
		private Color		m_ButtonColor2;
		private Color		m_ButtonColorShadow;
		private bool		m_ButtonShowShadow = true;
		private System.Drawing.Drawing2D.LinearGradientMode m_LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal; 
		private Color		m_TabLineColor;
		private	Color		m_TabActiveColor;
		//＊＊＊＊計算値格納用＊＊＊＊
		private	Color		_midCol;
		private	Color		ddBack;
		private	Color		_MenuStrigpGB;
		private	Color		_hl0;
		private	Color		_hlT;
		private	Color		_hlB;
		//＊＊＊＊BAR格納用＊＊＊＊
		private	bool		m_UseGradientBar = true;
		/// <summary>
		/// Field initializers run before the constructor body, so the constructor can already
		/// derive _MenuStrigpGB from this value.
		/// </summary>
		private	Color		m_BackColor= SystemColors.Control;
		private	Color		m_ForeColor = SystemColors.ControlText;
		private	Color		m_ForeColor2 = SystemColors.ControlText;

		/// <summary>
		/// The constructor copies the base professional colours into the backing fields and
		/// computes the derived middle, drop-down, menu strip and tab highlight colours from them.
		/// </summary>
		public ProfessionalColorTableForSDock()
		{
			// The base. prefix calls ProfessionalColorTable's own getters, not the overrides
			// below, which would return these fields before they are set.
			this.m_ButtonColor1 = base.ToolStripGradientBegin;
			this.m_ButtonColor2 = base.ToolStripGradientEnd;
			this.m_ButtonColorShadow = base.GripDark;
			this.m_TabActiveColor = base.CheckBackground;
			this.m_TabLineColor = base.ToolStripBorder;
			// CreateMiddle and CreateHighLights read the fields assigned just above, so they must
			// come after those assignments.
			this.CreateMiddle();
			this.CreateHighLights();
			this._MenuStrigpGB = SDockDummyForm.MargeColor(this.m_BackColor,Color.Black,0.9);
		}

		#region プロパティ
		[System.ComponentModel.DefaultValue(typeof(Color), "WhiteSmoke"),
System.ComponentModel.Description("ボタンの色その１を取得・設定します。"),
System.ComponentModel.Category("SDFaceButton")]
		public Color ButtonColor1
		{
			get{return this.m_ButtonColor1;}
			set{
				// Only _midCol and ddBack depend on the button colours; the overrides that return
				// ButtonColor1 or ButtonColor2 read the field directly and need no refresh.
				this.m_ButtonColor1 = value;
				this.CreateMiddle();//主に右下色の計算
			}
		}
		[System.ComponentModel.DefaultValue(typeof(Color), "DarkSlateBlue"),
System.ComponentModel.Description("ボタンの色その２を取得・設定します。"),
System.ComponentModel.Category("SDFaceButton")]
		public virtual Color ButtonColor2
		{
			get{return this.m_ButtonColor2;}
			set{
				this.m_ButtonColor2 = value;
				this.CreateMiddle();//主に右下色の計算
			}
		}
		[System.ComponentModel.DefaultValue(typeof(Color), "ControlDark"),
System.ComponentModel.Description("ボタンの影色を取得・設定します。"),
System.ComponentModel.Category("SDFaceButton")]
		public virtual Color ButtonColorShadow
		{
			get{return this.m_ButtonColorShadow;}
			// Returned by GripDark; nothing is derived from it, so there is nothing to recompute.
			set{this.m_ButtonColorShadow = value;}
		}
		[System.ComponentModel.DefaultValue(true),
System.ComponentModel.Description("ボタンに影を使用するかどうかを取得・設定します。"),
System.ComponentModel.Category("SDFaceButton")]
		public virtual bool ButtonShowShadow
		{
			get{return this.m_ButtonShowShadow;}
			set{this.m_ButtonShowShadow = value;}
		}
		[System.ComponentModel.DefaultValue(typeof(System.Drawing.Drawing2D.LinearGradientMode), "ForwardDiagonal"),
System.ComponentModel.Description("ボタンのグラデーションのモードを取得・設定します。"),
System.ComponentModel.Category("SDFaceButton")]
		public virtual System.Drawing.Drawing2D.LinearGradientMode ButtonGradientMode
		{
			get{return this.m_LinearGradientMode;}
			set{this.m_LinearGradientMode = value;}
		}
 

		[System.ComponentModel.DefaultValue(typeof(Color), "ControlDark"),
System.ComponentModel.Description("境界線の基本色を取得・設定します。"),
System.ComponentModel.Category("SDFaceTab")]
		public virtual Color TabLineColor
		{
			get{return this.m_TabLineColor;}
			// Read directly by ToolStripBorder and MenuItemBorder, so no cached value needs
			// refreshing.
			set{this.m_TabLineColor = value;	}
		}
		[System.ComponentModel.DefaultValue(typeof(Color), "HotTrack"),
System.ComponentModel.Description("選択されているタブの境界色を取得・設定します。"),
System.ComponentModel.Category("SDFaceTab")]
		public virtual Color TabActiveColor
		{
			get{return this.m_TabActiveColor;}
			set{
				// All three highlight tints are derived from this colour, so they are rebuilt on
				// every assignment.
				this.m_TabActiveColor = value;
				this.CreateHighLights();
			}
		}
		#endregion

		#region オーバーライド
		#region Button
		public override Color ToolStripGradientBegin
		{
			get{return this.m_ButtonColor1;}
		}
		private void CreateMiddle()
		{
			// MargeColor of the two button colours with weight 0.7 gives the middle colour, and
			// MargeColor of that result with White at 0.2 gives the drop-down background, so
			// _midCol must be computed before ddBack.
			this._midCol = SDockDummyForm.MargeColor(this.m_ButtonColor1,this.m_ButtonColor2,0.7);
			this.ddBack = SDockDummyForm.MargeColor(this._midCol,Color.White,0.2);
		}
	
		public override Color ToolStripGradientMiddle
		{
			get{return this._midCol;}
		}

		public override Color ToolStripDropDownBackground
		{
			get{return this.ddBack;}
		}

		public override Color OverflowButtonGradientBegin
		{
			get{return this.m_ButtonColor1;}
		}

		/// <summary>
		/// The overflow button gradient runs from ButtonColor1 through the alpha-96 tint to
		/// ButtonColor2.
		/// </summary>
		public override Color OverflowButtonGradientMiddle
		{
			get{return this._hlT;}
		}

		public override Color OverflowButtonGradientEnd
		{
			get{return this.m_ButtonColor2;}
		}

		public override Color MenuItemPressedGradientBegin
		{
			get{return this.ddBack;}
		}

		public override Color MenuItemPressedGradientEnd
		{
			get{return this._midCol;}
		}

		public override Color ToolStripGradientEnd
		{
			get{return this.m_ButtonColor2;}
		}

		public override Color ToolStripBorder
		{
			get{return this.m_TabLineColor;}
		}

		public override Color MenuItemBorder
		{
			get{return this.m_TabLineColor;}
		}

		/// <summary>
		/// All three check backgrounds use the most opaque tint, alpha 196.
		/// </summary>
		public override Color CheckBackground
		{
			get{return this._hlB;}
		}

		public override Color CheckSelectedBackground
		{
			get{return this._hlB;}
		}

		public override Color CheckPressedBackground
		{
			get{return this._hlB;}
		}

		/// <summary>
		/// Checked, pressed and selected button states combine the three tints with the opaque
		/// TabActiveColor; for example a pressed button runs from the alpha-96 tint through the
		/// alpha-48 tint to the full colour.
		/// </summary>
		public override Color ButtonCheckedGradientBegin
		{
			get{return this._hlT;}
		}

		public override Color ButtonCheckedGradientEnd
		{
			get{return this.m_TabActiveColor;}
		}

		public override Color ButtonCheckedGradientMiddle
		{
			get{return this._hl0;}
		}

		public override Color ButtonCheckedHighlight
		{
			get{return this._hl0;}
		}

		public override Color ButtonCheckedHighlightBorder
		{
			get{return this.m_TabActiveColor;}
		}

		public override Color ButtonSelectedBorder
		{
			get{return this._hl0;}
		}
		
		public override Color ButtonPressedHighlightBorder
		{
			get{return this.m_TabActiveColor;}
		}

		public override Color ButtonPressedBorder
		{
			get{return this.m_TabActiveColor;}
		}

		public override Color ButtonPressedGradientBegin
		{
			get{return this._hlT;}
		}

		public override Color ButtonPressedGradientMiddle
		{
			get{return this._hl0;}
		}

		public override Color ButtonPressedGradientEnd
		{
			get{return this.m_TabActiveColor;}
		}

		public override Color ButtonPressedHighlight
		{
			get{return this._hl0;}
		}
		
		public override Color ButtonSelectedGradientBegin
		{
			get{return this._hlT;}
		}

		public override Color ButtonSelectedGradientEnd
		{
			get{return this._hlB;}
		}

		public override Color ButtonSelectedGradientMiddle
		{
			get{return this.m_TabActiveColor;}
		}

		public override Color ButtonSelectedHighlightBorder
		{
			get{return this._hlB;}
		}

		public override Color MenuItemSelected
		{
			get{return this._hlT;}
		}

		public override Color MenuItemSelectedGradientBegin
		{
			get{return this._hl0;}
		}

		public override Color MenuItemSelectedGradientEnd
		{
			get{return this._hlT;}
		}
		#endregion


		#region MenuStrip
		/// <summary>
		/// Tool-strip panels and content panels are flat, because both ends of each gradient return
		/// the back colour.
		/// </summary>
		public override Color ToolStripContentPanelGradientBegin
		{
			get{return this.m_BackColor;}
		}

		public override Color ToolStripContentPanelGradientEnd
		{
			get{return this.m_BackColor;}
		}

		public override Color ToolStripPanelGradientBegin
		{
			get{return this.m_BackColor;}
		}

		public override Color ToolStripPanelGradientEnd
		{
			get{return this.m_BackColor;}
		}

		/// <summary>
		/// Only the start of the menu strip gradient uses the derived colour, so the strip runs
		/// from the MargeColor result to the plain back colour.
		/// </summary>
		public override Color MenuStripGradientBegin
		{
			get{return this._MenuStrigpGB;}
		}

		public override Color MenuStripGradientEnd
		{
			get{return this.m_BackColor;}
		}

		/// <summary>
		/// Grips pair the shadow colour as the dark side with ButtonColor1 as the light side, and
		/// separators also use ButtonColor1 for their light line.
		/// </summary>
		public override Color GripDark
		{
			get{return this.m_ButtonColorShadow;}
		}

		public override Color GripLight
		{
			get{return this.m_ButtonColor1;}
		}

		public override Color SeparatorLight
		{
			get{return this.m_ButtonColor1;}
		}
		#endregion
		#endregion


		#region Other
		private void CreateHighLights()
		{
			// Color.FromArgb(alpha, color) keeps the colour's RGB and replaces its alpha, so with
			// DodgerBlue the tints are DodgerBlue at alpha 48, 96 and 196 out of 255, from faint
			// to nearly opaque.
			this._hl0 = Color.FromArgb(48,this.m_TabActiveColor);
			this._hlT = Color.FromArgb(96,this.m_TabActiveColor);
			this._hlB = Color.FromArgb(196,this.m_TabActiveColor);
		}


		public override Color ButtonSelectedHighlight
		{
			get {
				// Reads through the property, so this returns the opaque active colour rather than
				// one of the tints.
				return this.TabActiveColor;
			}
		}
		#endregion

		#region ISDockAppearance メンバ

		[System.ComponentModel.Description("コントロール上部にツールバーを表示する場合、その背景色を取得・設定します。"),
System.ComponentModel.Category("SDFaceBar")]
		public virtual Color BarColor
		{
			get {
				// The bar colour always follows ButtonColor2 through ToolStripGradientEnd; a value
				// assigned to BarColor is not stored.
				return this.ToolStripGradientEnd;
			}
			set {
			}
		}

		[System.ComponentModel.Description("コントロール上部にツールバーを表示する場合、背景色をグラデーションにします。\nこのグラデーションで使用されるカラーはButtonColor1,ButtonColor2プロパティ値を基本とします。"),
System.ComponentModel.Category("SDFaceBar")]
		public virtual bool UseGradientBar
		{
			get {
				return this.m_UseGradientBar;
			}
			set {
				this.m_UseGradientBar = value;
			}
		}

		#endregion

		#region ISDockAppearanceGenericController メンバ

		public virtual  Color BackColor
		{
			get
			{
				return this.m_BackColor;
			}
			set
			{
				this.m_BackColor = value;
				// The menu strip start colour is derived from the new back colour, so it only
				// tracks BackColor while it is set through this property. The constructor
				// computes it from the initial back colour.
				this._MenuStrigpGB = SDockDummyForm.MargeColor(this.BackColor,Color.Black,0.9);
			}
		}

		public virtual  Color ForeColor
		{
			get
			{
				return this.m_ForeColor;
			}
			set
			{
				this.m_ForeColor = value;
			}
		}

		public virtual Color ForeColor2
		{
			get
			{
				return this.m_ForeColor2;
			}
			set
			{
				this.m_ForeColor2 = value;
			}
		}

		#endregion

		#region 构造函数

		//黑白0
		private static ProfessionalColorTableForSDock CreateBlacAndWhite()
        {
            // Each factory starts from a new instance, so the constructor derives every cached
            // colour first and each setter below then re-derives only the values it affects.
            var col = new ProfessionalColorTableForSDock();
            col.ButtonColor1 = Color.FromArgb(94, 104, 128);
            col.ButtonColor2 = Color.Black;
            col.ButtonColorShadow = Color.Black;
            col.ForeColor = Color.Black;
            col.ForeColor2 = Color.White;
            col.BackColor = Color.WhiteSmoke;
            col.TabLineColor = Color.DimGray;
            // Setting TabActiveColor rebuilds the highlight tints, replacing the ones the
            // constructor derived.
            col.TabActiveColor = Color.DodgerBlue;
            col.UseGradientBar = true;
			return col;
        }
		//黑白1
		private static ProfessionalColorTableForSDock CreateBlacAndBlack()
        {
            var col = new ProfessionalColorTableForSDock();
            col.ButtonColor1 = Color.FromArgb(94, 104, 128);
            col.ButtonColor2 = Color.Black;
            col.ButtonColorShadow = Color.Black;
            col.ForeColor = Color.White;
            col.ForeColor2 = Color.White;
            // This differs from BlackAndWhite only in its fore colour, a dark grey back colour and
            // a Gray tab line; the button colours are the same.
            col.BackColor = Color.FromArgb(56, 56, 56);
            col.TabLineColor = Color.Gray;
            col.TabActiveColor = Color.DodgerBlue;
            col.UseGradientBar = true;
			return col;
		}
		//黑白2
		private static ProfessionalColorTableForSDock CreateBlackAndBlack2()
        {
            // Identical to BlackAndBlack except that the active tab colour, and so all three
            // tints, are based on MediumPurple.
            var col = new ProfessionalColorTableForSDock();
            col.ButtonColor1 = Color.FromArgb(94, 104, 128);
            col.ButtonColor2 = Color.Black;
            col.ButtonColorShadow = Color.Black;
            col.ForeColor = Color.White;
            col.ForeColor2 = Color.White;
            col.BackColor = Color.FromArgb(56, 56, 56);
            col.TabLineColor = Color.Gray;
            col.TabActiveColor = Color.MediumPurple;
            col.UseGradientBar = true;
			return col;
		}
		//青色0
		private static ProfessionalColorTableForSDock CreatePowderBlue()
        {
            var col = new ProfessionalColorTableForSDock();
            // One of three presets, with DarkSlateBlue and SilverAndViolet, that pair SeaShell or
            // LightGray as the first button colour with WhiteSmoke as the back colour and Silver
            // as the tab line.
            col.ButtonColor1 = Color.SeaShell;
            col.ButtonColor2 = Color.PowderBlue;
            col.ButtonColorShadow = Color.Gray;
            col.ForeColor = Color.Black;
            col.ForeColor2 = Color.DarkViolet;
            col.BackColor = Color.WhiteSmoke;
            col.TabLineColor = Color.Silver;
            col.TabActiveColor = Color.Orange;
            col.UseGradientBar = true;
            return col;
        }
		//青色1
		private static ProfessionalColorTableForSDock CreateDarkSlateBlue()
        {
            var col = new ProfessionalColorTableForSDock();
            col.ButtonColor1 = Color.LightGray;
            col.ButtonColor2 = Color.DarkSlateBlue;
            col.ButtonColorShadow = Color.Gray;
            col.ForeColor = Color.Black;
            col.ForeColor2 = Color.White;
            col.BackColor = Color.WhiteSmoke;
            col.TabLineColor = Color.Silver;
            col.TabActiveColor = Color.Orchid;
            col.UseGradientBar = true;
            return col;
        }
		//银紫
		private static ProfessionalColorTableForSDock CreateSilverAndViolet()
        {
            var col = new ProfessionalColorTableForSDock();
            col.ButtonColor1 = Color.SeaShell;
            col.ButtonColor2 = Color.DarkGray;
            col.ButtonColorShadow = Color.DimGray;
            col.ForeColor = Color.Black;
            col.ForeColor2 = Color.Black;
            col.BackColor = Color.WhiteSmoke;
            col.TabLineColor = Color.Silver;
            col.TabActiveColor = Color.BlueViolet;
            col.UseGradientBar = true;

			return col;
		}
		//simpleMake
		private static ProfessionalColorTableForSDock CreateSimple()
        {
            // This preset never sets TabActiveColor, so the tab highlights keep the values from
            // the constructor, which derives them from the base check background colour.
            var col = new ProfessionalColorTableForSDock();
            // With both button colours equal, the tool-strip gradient begins and ends on DimGray.
            col.ButtonColor1 = Color.DimGray;
            col.ButtonColor2 = Color.DimGray;
            col.ButtonColorShadow = Color.DimGray;
            col.ForeColor = SystemColors.ControlText;
            col.ForeColor2 = SystemColors.ControlText;
            col.BackColor = SystemColors.Control;
            col.TabLineColor = SystemColors.ControlDark;
            col.UseGradientBar = false;
            // This is the only preset that turns the button shadow off; the others keep the field
            // default of true or set it to true.
            col.ButtonShowShadow = false;
            return col;
        }
		//默认，标准色
		private static ProfessionalColorTableForSDock CreateDefault()
        {
            // Like Simple, this preset leaves TabActiveColor unset, so its highlight tints come
            // from the constructor.
            var col = new ProfessionalColorTableForSDock();
			// The button, shadow and tab line colours come from SDockBase values rather than from
			// literals.
			col.ButtonColor1 = SDockBase.ButtonColor1Def;
			col.ButtonColor2 = SDockBase.ButtonColor2Def;
			col.ButtonColorShadow = SDockBase.ButtonColorShadowDef;
			col.ForeColor = SystemColors.ControlText;
			col.ForeColor2 = SystemColors.ControlText;
			col.BackColor = SystemColors.Control;
			col.TabLineColor = SDockBase.TabLineColorDef;
			col.UseGradientBar = false;
			col.ButtonShowShadow = true;
			return col;
        }

        #endregion

        /// <summary>
        /// Static read-only fields are initialized in textual order when the type is first used.
        /// Each one holds a single shared instance whose properties can still be set, so a change
        /// made through one of these fields is seen by everything that uses it.
        /// </summary>
        public static readonly ProfessionalColorTableForSDock BlackAndWhite = CreateBlacAndWhite();

        public static readonly ProfessionalColorTableForSDock BlackAndBlack = CreateBlacAndBlack();
        /// <summary>黒・黒２。</summary>
        public static readonly ProfessionalColorTableForSDock BlackAndBlack2 = CreateBlackAndBlack2();
        /// <summary>青・青２。</summary>
        public static readonly ProfessionalColorTableForSDock PowderBlue = CreatePowderBlue();
        /// <summary>青・青３。</summary>
        public static readonly ProfessionalColorTableForSDock DarkSlateBlue = CreateDarkSlateBlue();
        /// <summary>銀・紫。</summary>
        public static readonly ProfessionalColorTableForSDock SilverAndViolet = CreateSilverAndViolet();
        /// <summary>単調・シンプル</summary>
        public static readonly ProfessionalColorTableForSDock Simple = CreateSimple();

		/// <summary>マイクロソフトの標準色で書かれています。</summary>
		public static readonly ProfessionalColorTableForSDock Default = CreateDefault();

	}
}
