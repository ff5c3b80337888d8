/*
 * Holds the look, behavior and menu-text settings for dockable tabbed panels as virtual properties
 * over protected fields. InitializeProperties fills every setting in one of two ways: from
 * built-in defaults when it is given null, or by copying each property of another
 * ISDockConfigBase. The constructor that takes a root calls it, while the parameterless
 * constructor leaves every field at its type default. Serialize writes every setting into a
 * QuadatraSerializeNode under its own key constant, and DeSerialize reads each one back with a
 * fallback. Initialized records whether the object was filled from a root or from saved data
 * rather than from defaults.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Norterex.Serialization;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Norterex.Controls
{
    /// <summary>
    /// Settings for dockable tabbed panels. They come from built-in defaults, are copied from
    /// another ISDockConfigBase, or are read back from a QuadatraSerializeNode using the key strings
    /// below.
    /// </summary>
    [Serializable]
    [QuadatraSerialize("sdockbs")]
    public class SDockBaseConfig : ISDockConfigBase, ISDockAppearance, IWelnovoSerializable
    {
        #region 定数群
        /// <summary>
        /// These key strings are what gets written to and read from a QuadatraSerializeNode. Changing
        /// one means settings saved under the old key are no longer found, and DeSerialize falls
        /// back to its default for that setting.
        /// </summary>
        internal const string sFont = "font";
        internal const string sBackColor = "backcolor";
        internal const string sForeColor = "forecolor";
        internal const string sForeColor2 = "forecolor2";
        internal const string sAllowDrop = "allowdrop";
        internal const string sUseDockHelpWindow = "usedockhelpwindow";
        /// <summary>
        /// The constant name and its key text are spelled as shown. Only the string value is
        /// stored, so existing saved data depends on this exact text.
        /// </summary>
        internal const string sOpacityDockHeplWindow = "opacitydockhelpwindow";
        internal const string sUseCloseButton = "useclosebutton";

        internal const string sButtonColor1 = "buttoncolor1";
        internal const string sButtonColor2 = "buttoncolor2";
        internal const string sButtonColorShadow = "buttoncolorshadow";
        /// <summary>
        /// The key text is a shortened form of the property name. Serialize and DeSerialize both
        /// use this exact text for ButtonShowShadow.
        /// </summary>
        internal const string sButtonShowShadow = "buttonshwshadow";
        internal const string sButtonGradientMode = "buttongradientmode";

        internal const string sTabPadding = "tabpadding";
        internal const string sTabTitleMaxWidth = "tabtitlemaxwidth";
        internal const string sTabAlignment = "tabalignment";

        internal const string sTabLineColor = "tablinecolor";
        internal const string sTabActiveColor = "tabactivecolor";
        internal const string sUseSinglePanelStyle = "usesinglepanelstyle";

        internal const string sUseToolTip = "usetooltip";
        internal const string sUseBar = "usebar";
        internal const string sBarColor = "barcolor";
        internal const string sUseGradientBar = "usegradientbar";

        /// <summary>
        /// The constant name and its key text differ. Serialize and DeSerialize pair this key with
        /// the AlwaysHoverAutoShow property, not with a property named after the constant.
        /// </summary>
        internal const string sUseAutoShowOnMouseHover = "alwayshoverautoshow";
        internal const string sAutoShowInterval = "autoshowinterval";

        internal const string sTextOnFloating = "textonfloating";
        internal const string sTextOnFixedPane = "textonfixedpane";
        internal const string sTextOnDocking = "textondocking";
        internal const string sTextOnAutoShow = "textonautoshow";
        internal const string sTextOnClose = "textonclose";
        internal const string sTextOnCloseRightSide = "textoncloserightside";
        internal const string sTextOnCloseLeftSide = "textoncloseleftside";
        internal const string sTextOnCloseAll = "textoncloseall";
        #endregion

        #region メンバ変数
        /// <summary>
        /// [NonSerialized] keeps this flag out of runtime serialization of this [Serializable]
        /// class, so an instance restored that way reads false here. Serialize never writes it to
        /// the node either. Only the copy branch of InitializeProperties and DeSerialize set it to
        /// true.
        /// </summary>
        [NonSerialized]
        bool _initialized = false;
        //コントロール一般
        protected Font b_Font;
        /// <summary>
        /// The backing fields are protected, so derived classes can read or write them directly.
        /// Doing so bypasses any override of the matching virtual property.
        /// </summary>
        protected Color b_BackColor;
        protected Color b_ForeColor;
        protected Color b_ForeColor2;
        protected bool b_AllowDrop;
        protected bool b_UseDockHeplWindow;
        /// <summary>
        /// Neither this field nor its property checks the range. The built-in default is 0.2, both
        /// in InitializeProperties and in the DefaultValue attribute.
        /// </summary>
        protected double b_OpacityDockHelpWindow;
        protected bool b_UseCloseButton;
        //ボタン
        protected Color b_ButtonColor1;
        protected Color b_ButtonColor2;
        protected Color b_ButtonColorShadow;
        protected bool b_ButtonShowShadow;
        /// <summary>
        /// Serialize stores this enum as its int value, and DeSerialize turns that int back into
        /// the enum.
        /// </summary>
        protected LinearGradientMode b_ButtonGradientMode;
        //タブ
        protected Padding b_TabPadding;
        /// <summary>
        /// The default is 0, both in the null-root branch and in the DeSerialize fallback.
        /// </summary>
        protected int b_TabTitleMaxWidth;
        protected SDockDirection b_TabAlignment;
        protected Color b_TabLineColor;
        protected Color b_TabActiveColor;
        protected bool b_UseSinglePanelStyle;
        //ツールバー
        protected bool b_UseToolTip;
        protected bool b_UseBar;
        protected Color b_BarColor;
        protected bool b_UseGradientBar;
        //自動表示
        protected bool b_AlwaysHoverAutoShow;
        /// <summary>
        /// The default is 500, in InitializeProperties, in DeSerialize and in the DefaultValue
        /// attribute.
        /// </summary>
        protected int b_AutoShowInterval;

        /// <summary>
        /// These hold menu captions. In Windows Forms, "&amp;" before a letter marks that letter as
        /// the menu's access key, so "(&amp;F)" makes F the access key for the floating item.
        /// </summary>
        protected string b_TextOnFloating;
        protected string b_TextOnFixedPane;
        protected string b_TextOnDocking;
        protected string b_TextOnAutoShow;
        protected string b_TextOnClose;
        protected string b_TextOnCloseRightSide;
        protected string b_TextOnCloseLeftSide;
        protected string b_TextOnCloseAll;
        #endregion
        /// <summary>
        /// Every field is left at its type default: Font and the texts are null, colors are
        /// Color.Empty, flags are false and numbers are 0. Initialized is false. A later
        /// DeSerialize fills every setting, but OpacityDockHelpWindow falls back to its current
        /// value, so here it gets 0.0 when its key is missing.
        /// </summary>
        public SDockBaseConfig()
        {
        }
        /// <summary>
        /// InitializeProperties is virtual and is called from this constructor. A derived override
        /// therefore runs before the derived constructor's body, though after the derived class's
        /// field initializers. Passing null gives the built-in defaults and leaves Initialized
        /// false.
        /// </summary>
        public SDockBaseConfig(ISDockConfigBase root)
        {
            InitializeProperties(root);
        }
        /// <summary>
        /// Sets all 33 settings through their virtual properties, so any overrides in a derived
        /// class see each assignment. With null it applies built-in defaults. Otherwise it reads
        /// each value from root through the ISDockConfigBase interface and marks the object as
        /// initialized.
        /// </summary>
        protected virtual void InitializeProperties(ISDockConfigBase root)
        {
            // Defaults branch. These values are repeated as fallbacks in DeSerialize and, mostly,
            // as DefaultValue attributes on the properties. Changing a default here without
            // changing the others makes a fresh object differ from one read back from a node that
            // lacks that key.
            if (root == null)
            {

                AllowDrop = true;
                UseDockHelpWindow = true;
                OpacityDockHelpWindow = 0.2;

                // The button and tab defaults come from static members of SDockBase. DeSerialize
                // uses the same members as its fallbacks.
                ButtonColor1 = SDockBase.ButtonColor1Def;
                ButtonColor2 = SDockBase.ButtonColor2Def;
                ButtonColorShadow = SDockBase.ButtonColorShadowDef;
                ButtonShowShadow = true;
                ButtonGradientMode = LinearGradientMode.ForwardDiagonal;
                UseCloseButton = true;
                //ツールバー
                UseBar = true;
                UseGradientBar = false;

                TabPadding = SDockBase.TabPaddingDef;
                TabActiveColor = SDockBase.TabActiveColorDef;
                TabLineColor = SDockBase.TabLineColorDef;
                UseSinglePanelStyle = true;
                TabAlignment = SDockDirection.Top;
                TabTitleMaxWidth = 0;

                UseToolTip = true;

                AutoShowInterval = 500;
                AlwaysHoverAutoShow = false;

                // These captions match the DeSerialize fallbacks and the DefaultValue attributes
                // on the text properties, character for character.
                TextOnAutoShow = "自動的に隠す(&A)";
                TextOnClose = "閉じる(&C)";
                TextOnCloseAll = "全て閉じる(&A)";
                TextOnCloseLeftSide = "左側を全て閉じる(&L)";
                TextOnCloseRightSide = "右側を全て閉じる(&R)";
                TextOnDocking = "ドッキング可能(&D)";
                TextOnFloating = "フローティング(&F)";
                TextOnFixedPane = "固定ペイン(&N)";

                ForeColor = SystemColors.ControlText;
                // ForeColor2 copies ForeColor through its getter, so it must follow the ForeColor
                // assignment. If it were moved above, it would pick up the previous value, which
                // is Color.Empty right after construction.
                ForeColor2 = ForeColor;
                BackColor = SystemColors.Control;
                // BarColor is set to SystemColors.Control directly here. DeSerialize instead falls
                // back to the BackColor it has just read. The two agree only while BackColor is
                // also SystemColors.Control.
                BarColor = SystemColors.Control;
                Font = SystemFonts.DefaultFont;
            }
            else
            {
                // Copy branch. The flag is set first, so Initialized reports true even if reading
                // a root property throws partway through.
                _initialized = true;
                AllowDrop = root.AllowDrop;
                UseDockHelpWindow = root.UseDockHelpWindow;
                OpacityDockHelpWindow = root.OpacityDockHelpWindow;

                ButtonColor1 = root.ButtonColor1;
                ButtonColor2 = root.ButtonColor2;
                ButtonColorShadow = root.ButtonColorShadow;
                ButtonGradientMode = root.ButtonGradientMode;
                ButtonShowShadow = root.ButtonShowShadow;
                UseCloseButton = root.UseCloseButton;
                UseBar = root.UseBar;
                UseGradientBar = root.UseGradientBar;

                TabPadding = root.TabPadding;
                TabActiveColor = root.TabActiveColor;
                TabLineColor = root.TabLineColor;
                UseSinglePanelStyle = root.UseSinglePanelStyle;
                TabAlignment = root.TabAlignment;
                TabTitleMaxWidth = root.TabTitleMaxWidth;

                UseToolTip = root.UseToolTip;

                AutoShowInterval = root.AutoShowInterval;
                AlwaysHoverAutoShow = root.AlwaysHoverAutoShow;

                // Strings are reference-immutable, so sharing root's caption strings cannot let
                // either object change the other's text.
                TextOnAutoShow = root.TextOnAutoShow;
                TextOnClose = root.TextOnClose;
                TextOnCloseAll = root.TextOnCloseAll;
                TextOnCloseLeftSide = root.TextOnCloseLeftSide;
                TextOnCloseRightSide = root.TextOnCloseRightSide;
                TextOnDocking = root.TextOnDocking;
                TextOnFloating = root.TextOnFloating;
                TextOnFixedPane = root.TextOnFixedPane;

                ForeColor = root.ForeColor;
                ForeColor2 = root.ForeColor2;
                BackColor = root.BackColor;
                // Whatever Font object root.Font returns is stored as it is. It is not cloned
                // here, so both configs may refer to the same Font instance.
                Font = root.Font;
                BarColor = root.BarColor;
            }
        }
        #region プロパティ
        /// <summary>
        /// Reads the flag set by InitializeProperties' copy branch or by DeSerialize. It is false
        /// after the parameterless constructor and after construction with a null root. It is
        /// internal and has no setter.
        /// </summary>
        internal bool Initialized
        {
            get
            {
                return _initialized;
            }
        }



        /// <summary>
        /// コントロールに表示するフォントを取得・設定します。
        /// </summary>
        public virtual Font Font
        {
            // Stores the reference without checks, so a null Font is kept and later returned as
            // null.
            set
            {
                b_Font = value;
            }
            get
            {
                return b_Font;
            }
        }
        /// <summary>
        /// 背景色を取得・設定します。
        /// </summary>
        public virtual Color BackColor
        {
            set
            {
                b_BackColor = value;

            }
            get
            {
                return b_BackColor;
            }
        }
        /// <summary>
        /// コントロール本体の前景色を取得・設定します。
        /// </summary>
        public virtual Color ForeColor
        {
            set
            {
                b_ForeColor = value;
            }
            get
            {
                return b_ForeColor;
            }
        }


        /// <summary>
        /// 文字・描画色その２を取得・設定します。
        /// </summary>
        public virtual Color ForeColor2
        {
            set
            {
                b_ForeColor2 = value;
            }
            get
            {
                return b_ForeColor2;
            }
        }

        /// <summary>
        /// コントロールのドラッグドロップ操作を許可するかどうかを取得・設定します。
        /// </summary>
        public virtual bool AllowDrop
        {
            set
            {
                b_AllowDrop = value;
            }
            get
            {
                return b_AllowDrop;
            }
        }
        
        /// <summary>
        /// ドラッグアンドドロップ操作時に、半透明のヘルプウィンドウを表示するか取得・設定します
        /// </summary>
        [DefaultValue(true)]
        [Category("SDBehaviorDock")]
        [Description("ドラッグアンドドロップ操作時に、半透明のヘルプウィンドウを表示するか取得・設定します")]
        public virtual bool UseDockHelpWindow
        {
            set
            {
                b_UseDockHeplWindow = value;
            }
            get
            {
                return b_UseDockHeplWindow;
            }
        }
        /// <summary>
        /// UseVisualDragStyleがtrueの場合のヘルプウィンドウの透明度を取得・設定します。
        /// </summary>
        [Description("UseVisualDragStyleがtrueの場合のヘルプウィンドウの透明度を取得・設定します。")]
        [Category("SDFaceDock")]
        [DefaultValue(0.2)]
        public virtual double OpacityDockHelpWindow
        {
            get
            {
                return b_OpacityDockHelpWindow;
            }
            // No range check. Any double, including negatives or values above 1.0, is stored and
            // later written out by Serialize unchanged.
            set
            {
                b_OpacityDockHelpWindow = value;
            }
        }
        /// <summary>
        /// コントロールの隅に閉じるための×ボタンを表示するか取得・設定します。
        /// </summary>
        [Category("SDBehaviorButton")]
        [Description("コントロールの隅に閉じるための×ボタンを表示するか取得・設定します。")]
        [DefaultValue(true)]
        public virtual bool UseCloseButton
        {
            get
            {
                return b_UseCloseButton;
            }
            set
            {
                b_UseCloseButton = value;
            }
        }
        /// <summary>
        /// ボタンの色その１を取得・設定します。
        /// </summary>
        [Category("SDFaceButton")]
        [Description("ボタンの色その１を取得・設定します。")]
        [DefaultValue(typeof(Color), "WhiteSmoke")]
        public virtual Color ButtonColor1
        {
            get
            {
                return b_ButtonColor1;
            }
            set
            {
                b_ButtonColor1 = value;

            }
        }
        /// <summary>
        /// ボタンの色その２を取得・設定します。
        /// </summary>
        [Description("ボタンの色その２を取得・設定します。")]
        [DefaultValue(typeof(Color), "DarkSlateBlue")]
        [Category("SDFaceButton")]
        public virtual Color ButtonColor2
        {
            get
            {
                return b_ButtonColor2;
            }
            set
            {
                b_ButtonColor2 = value;
            }
        }
        /// <summary>
        /// ボタンの影色を取得・設定します。
        /// </summary>
        [Description("ボタンの影色を取得・設定します。")]
        [Category("SDFaceButton")]
        [DefaultValue(typeof(Color), "ControlDark")]
        public virtual Color ButtonColorShadow
        {
            get
            {
                return b_ButtonColorShadow;
            }
            set
            {
                b_ButtonColorShadow = value;
            }
        }
        /// <summary>
        /// ボタンに影を使用するかどうかを取得・設定します。
        /// </summary>
        [Description("ボタンに影を使用するかどうかを取得・設定します。")]
        [Category("SDFaceButton")]
        [DefaultValue(true)]
        public virtual bool ButtonShowShadow
        {
            get
            {
                return b_ButtonShowShadow;
            }
            set
            {
                b_ButtonShowShadow = value;
            }
        }
        /// <summary>
        /// ボタンのグラデーションのモードを取得・設定します。
        /// </summary>
        [Category("SDFaceButton")]
        [Description("ボタンのグラデーションのモードを取得・設定します。")]
        [DefaultValue(typeof(LinearGradientMode), "ForwardDiagonal")]
        public virtual LinearGradientMode ButtonGradientMode
        {
            get
            {
                return b_ButtonGradientMode;
            }
            set
            {
                b_ButtonGradientMode = value;
            }
        }
        /// <summary>
        /// タブタイトルの内部余白を取得・設定します。
        /// </summary>
        [Description("タブタイトルの内部余白を取得・設定します。")]
        [DefaultValue(typeof(Padding), "5,2,5,2")]
        [Category("SDFaceTab")]
        public virtual Padding TabPadding
        {
            get
            {
                return b_TabPadding;
            }
            set
            {
                b_TabPadding = value;
            }
        }
        /// <summary>
        /// タブタイトルに使用する最大幅をピクセル単位で取得・設定します。
        /// </summary>
        [Description("タブタイトルに使用する最大幅をピクセル単位で取得・設定します。")]
        [DefaultValue(0)]
        [Category("SDFaceTab")]
        public virtual int TabTitleMaxWidth
        {
            get
            {
                return b_TabTitleMaxWidth;
            }
            // Any int is accepted and stored as is. Serialize writes it, and DeSerialize reads it
            // back with 0 as the fallback.
            set
            {
                b_TabTitleMaxWidth = value;

            }
        }
        /// <summary>
        /// タブタイトルの配置を取得・設定します。
        /// </summary>
        [Description("タブタイトルの配置を取得・設定します。")]
        [DefaultValue(typeof(SDockDirection), "Top")]
        [Category("SDFaceTab")]
        public virtual SDockDirection TabAlignment
        {
            get
            {
                return b_TabAlignment;
            }
            set
            {
                b_TabAlignment = value;
            }
        }
        /// <summary>
        /// 境界線の基本色を取得・設定します。
        /// </summary>
        [Description("境界線の基本色を取得・設定します。")]
        [Category("SDFaceTab")]
        [DefaultValue(typeof(Color), "ControlDark")]
        public virtual Color TabLineColor
        {
            get
            {
                return b_TabLineColor;
            }
            set
            {
                b_TabLineColor = value;
            }
        }
        /// <summary>
        /// 選択されているタブの境界色を取得・設定します。
        /// </summary>
        [Category("SDFaceTab")]
        [Description("選択されているタブの境界色を取得・設定します。")]
        [DefaultValue(typeof(Color), "HotTrack")]
        public virtual Color TabActiveColor
        {
            get
            {
                return b_TabActiveColor;
            }
            set
            {
                b_TabActiveColor = value;

            }
        }
        /// <summary>
        /// タブが一枚の時に、自動的に通常のPanel風に外観を変更するか取得・設定します。
        /// </summary>
        [Description("タブが一枚の時に、自動的に通常のPanel風に外観を変更するか取得・設定します。")]
        [Category("SDBehaviorTab")]
        [DefaultValue(true)]
        public virtual bool UseSinglePanelStyle
        {
            get
            {
                return b_UseSinglePanelStyle;

            }
            set
            {
                b_UseSinglePanelStyle = value;
            }
        }

        /// <summary>
        /// タブタイトルにおいて、表示領域を超える文字列をツールチップに表示するか取得・設定します。
        /// </summary>
        [DefaultValue(true)]
        [Description("タブタイトルにおいて、表示領域を超える文字列をツールチップに表示するか取得・設定します。")]
        [Category("SDBehaviorOther")]
        public virtual bool UseToolTip
        {
            get
            {
                return b_UseToolTip;
            }
            set
            {
                b_UseToolTip = value;

            }
        }
        /// <summary>
        /// コントロール上部に、ツールバーを表示するか取得・設定します。
        /// </summary>
        [DefaultValue(true)]
        [Description("コントロール上部に、ツールバーを表示するか取得・設定します。")]
        [Category("SDBehaviorBar")]
        public virtual bool UseBar
        {
            get
            {
                return b_UseBar;
            }
            set
            {
                b_UseBar = value;
            }
        }
        /// <summary>
        /// コントロール上部にツールバーを表示する場合、その背景色を取得・設定します。
        /// </summary>
        [Description("コントロール上部にツールバーを表示する場合、その背景色を取得・設定します。")]
        [Category("SDFaceBar")]
        public virtual Color BarColor
        {
            get
            {
                return b_BarColor;
            }
            // Unlike the other color properties here, BarColor has no DefaultValue attribute. Its
            // default is set only in InitializeProperties and in the DeSerialize fallback.
            set
            {
                b_BarColor = value;
            }
        }
        /// <summary>
        /// コントロール上部にツールバーを表示する場合、背景色をグラデーションにします。
        /// このグラデーションで使用されるカラーはButtonColor1,ButtonColor2プロパティ値を基本とします。
        /// </summary>
        [Description("コントロール上部にツールバーを表示する場合、背景色をグラデーションにします。\nこのグラデーションで使用されるカラーはButtonColor1,ButtonColor2プロパティ値を基本とします。")]
        [Category("SDFaceBar")]
        [DefaultValue(false)]
        public virtual bool UseGradientBar
        {
            get
            {
                return b_UseGradientBar;
            }
            set
            {
                b_UseGradientBar = value;
            }
        }

        /// <summary>
        /// 四隅に隠している状態で、マウスをタブの上に静止したときに常に自動表示するか取得・設定します。
        /// </summary>
        [Description("四隅に隠している状態で、マウスをタブの上に静止したときに常に自動表示するか取得・設定します。")]
        [DefaultValue(false)]
        [Category("SDBehaviorAutoShow")]
        public virtual bool AlwaysHoverAutoShow
        {
            get
            {
                return b_AlwaysHoverAutoShow;
            }
            set
            {
                b_AlwaysHoverAutoShow = value;
            }
        }
        /// <summary>
        /// 自動表示が行われた後、マウスが対象からはなれたときに対象を閉じるまでの最大ディレイを取得・設定します。
        /// </summary>
        [Description("自動表示が行われた後、マウスが対象からはなれたときに対象を閉じるまでの最大ディレイを取得・設定します。")]
        [DefaultValue(500)]
        [Category("SDBehaviorAutoShow")]
        public virtual int AutoShowInterval
        {
            get
            {
                return b_AutoShowInterval;
            }
            // Any int is accepted, zero and negative values included. Neither the setter nor
            // DeSerialize limits it.
            set
            {
                b_AutoShowInterval = value;
            }
        }
        /// <summary>
        /// メニュー「フローティング」に表示するテキストを取得・設定します。
        /// </summary>
        [Description("メニュー「フローティング」に表示するテキストを取得・設定します。")]
        [DefaultValue("フローティング(&F)")]
        [Category("SDFaceMenu")]
        public virtual string TextOnFloating
        {
            get
            {
                return b_TextOnFloating;
            }
            // All eight caption setters accept null. Serialize then passes that null to node.Set
            // as the value.
            set
            {
                b_TextOnFloating = value;

            }
        }
        /// <summary>
        /// メニュー「固定ペイン」に表示するテキストを取得・設定します。
        /// </summary>
        [Description("メニュー「固定ペイン」に表示するテキストを取得・設定します。")]
        [Category("SDFaceMenu")]
        [DefaultValue("固定ペイン(&N)")]
        public virtual string TextOnFixedPane
        {
            get
            {
                return b_TextOnFixedPane;
            }
            set
            {
                b_TextOnFixedPane = value;
            }
        }
        /// <summary>
        /// メニュー「ドッキング可能」に表示するテキストを取得・設定します。
        /// </summary>
        [Description("メニュー「ドッキング可能」に表示するテキストを取得・設定します。")]
        [Category("SDFaceMenu")]
        [DefaultValue("ドッキング可能(&D)")]
        public virtual string TextOnDocking
        {
            get
            {
                return b_TextOnDocking;
            }
            set
            {
                b_TextOnDocking = value;

            }
        }
        /// <summary>
        /// メニュー「自動的に隠す」に表示するテキストを取得・設定します。
        /// </summary>
        [Category("SDFaceMenu")]
        [Description("メニュー「自動的に隠す」に表示するテキストを取得・設定します。")]
        [DefaultValue("自動的に隠す(&A)")]
        public virtual string TextOnAutoShow
        {
            get
            {
                return b_TextOnAutoShow;
            }
            set
            {
                b_TextOnAutoShow = value;
            }
        }
        /// <summary>
        /// メニュー「閉じる」に表示するテキストを取得・設定します。
        /// </summary>
        [DefaultValue("閉じる(&C)")]
        [Description("メニュー「閉じる」に表示するテキストを取得・設定します。")]
        [Category("SDFaceMenu")]
        public virtual string TextOnClose
        {
            get
            {
                return b_TextOnClose;
            }
            set
            {
                b_TextOnClose = value;
            }
        }
        /// <summary>
        /// メニュー「右側を全て閉じる」に表示するテキストを取得・設定します。
        /// </summary>
        [DefaultValue("右側を全て閉じる(&R)")]
        [Description("メニュー「右側を全て閉じる」に表示するテキストを取得・設定します。")]
        [Category("SDFaceMenu")]
        public virtual string TextOnCloseRightSide
        {
            get
            {
                return b_TextOnCloseRightSide;
            }
            set
            {
                b_TextOnCloseRightSide = value;

            }
        }
        /// <summary>
        /// メニュー「左側を全て閉じる」に表示するテキストを取得・設定します。
        /// </summary>
        [DefaultValue("左側を全て閉じる(&L)")]
        [Description("メニュー「左側を全て閉じる」に表示するテキストを取得・設定します。")]
        [Category("SDFaceMenu")]
        public virtual string TextOnCloseLeftSide
        {
            get
            {
                return b_TextOnCloseLeftSide;
            }
            set
            {
                b_TextOnCloseLeftSide = value;
            }
        }
        /// <summary>
        /// メニュー「全て閉じる」に表示するテキストを取得・設定します。
        /// </summary>
        [DefaultValue("全て閉じる(&A)")]
        [Description("メニュー「全て閉じる」に表示するテキストを取得・設定します。")]
        [Category("SDFaceMenu")]
        public virtual string TextOnCloseAll
        {
            get
            {
                return b_TextOnCloseAll;
            }
            set
            {
                b_TextOnCloseAll = value;
            }
        }
        #endregion
        #region ISerialize メンバ
        /// <summary>
        /// オブジェクトを保存します。
        /// </summary>
        /// <param name="node"></param>
        public virtual void Serialize(ref QuadatraSerializeNode node)
        {
            // Writes every one of the 33 settings once, each under its own key constant, calling
            // node.Set with the value first and the key second. Initialized is not written. Adding
            // a setting needs a matching Set here, a Get in DeSerialize and a new key constant.
            node.Set(AllowDrop, sAllowDrop);
            node.Set(AutoShowInterval, sAutoShowInterval);
            node.Set(BackColor, sBackColor);
            node.Set(BarColor, sBarColor);

            node.Set(ButtonColor1, sButtonColor1);
            node.Set(ButtonColor2, sButtonColor2);
            node.Set(ButtonColorShadow, sButtonColorShadow);
            // The enum is written as its underlying int, so ForwardDiagonal is stored as 2.
            // DeSerialize maps that number back with Enum.ToObject.
            node.Set((int)ButtonGradientMode, sButtonGradientMode);
            node.Set(ButtonShowShadow, sButtonShowShadow);
            node.Set(Font, sFont);
            node.Set(ForeColor, sForeColor);
            node.Set(ForeColor2, sForeColor2);
            node.Set(OpacityDockHelpWindow, sOpacityDockHeplWindow);

            node.Set(TabActiveColor, sTabActiveColor);
            // Stored as the int value of SDockDirection. DeSerialize converts it back the same
            // way, with Top as the fallback if that fails.
            node.Set((int)TabAlignment, sTabAlignment);
            node.Set(TabLineColor, sTabLineColor);
            node.Set(TabPadding, sTabPadding);
            node.Set(TabTitleMaxWidth, sTabTitleMaxWidth);

            node.Set(TextOnAutoShow, sTextOnAutoShow);
            node.Set(TextOnClose, sTextOnClose);
            node.Set(TextOnCloseAll, sTextOnCloseAll);
            node.Set(TextOnCloseLeftSide, sTextOnCloseLeftSide);
            node.Set(TextOnCloseRightSide, sTextOnCloseRightSide);
            node.Set(TextOnDocking, sTextOnDocking);
            node.Set(TextOnFloating, sTextOnFloating);
            node.Set(TextOnFixedPane, sTextOnFixedPane);

            // The stored key text is the one from sUseAutoShowOnMouseHover, while the value comes
            // from AlwaysHoverAutoShow.
            node.Set(AlwaysHoverAutoShow, sUseAutoShowOnMouseHover);
            node.Set(UseBar, sUseBar);
            node.Set(UseCloseButton, sUseCloseButton);
            node.Set(UseGradientBar, sUseGradientBar);
            node.Set(UseSinglePanelStyle, sUseSinglePanelStyle);
            node.Set(UseToolTip, sUseToolTip);
            node.Set(UseDockHelpWindow, sUseDockHelpWindow);
        }
        /// <summary>
        /// 保存されているデータから、オブジェクトをデシリアライズします。
        /// </summary>
        /// <param name="node"></param>
        public virtual void DeSerialize(ref QuadatraSerializeNode node)
        {
            // Sets Initialized to true before any read, on every call, whichever keys the node
            // contains. Each value is read as node.GetX(key, fallback). Where a fallback reads
            // another property, that property is assigned a few lines earlier, and this order must
            // be kept.
            _initialized = true;
            AllowDrop = node.GetBool(sAllowDrop, true);
            AutoShowInterval = node.GetInt(sAutoShowInterval, 500);
            BackColor = node.GetColor(sBackColor, SystemColors.Control);
            // The fallback is the BackColor read on the line above. For example, a node with a
            // saved BackColor but no barcolor key yields a BarColor equal to that saved BackColor.
            // This differs from the null-root default, which is always SystemColors.Control.
            BarColor = node.GetColor(sBarColor, BackColor);

            ButtonColor1 = node.GetColor(sButtonColor1, SDockBase.ButtonColor1Def);
            ButtonColor2 = node.GetColor(sButtonColor2, SDockBase.ButtonColor2Def);
            ButtonColorShadow = node.GetColor(sButtonColorShadow, SDockBase.ButtonColorShadowDef);
            try
            {
                // GetInt is called without a fallback here. Any exception from reading the key or
                // converting the number is caught, and ForwardDiagonal is used instead. A stored 3
                // becomes LinearGradientMode.BackwardDiagonal.
                ButtonGradientMode = (LinearGradientMode)Enum.ToObject(typeof(LinearGradientMode), node.GetInt(sButtonGradientMode));
            }
            catch (Exception)
            {
                ButtonGradientMode = LinearGradientMode.ForwardDiagonal;
            }
            ButtonShowShadow = node.GetBool(sButtonShowShadow, true);
            // Falls back to SystemFonts.DefaultFont, the same default the null-root branch uses.
            Font = node.GetFont(sFont, SystemFonts.DefaultFont);
            ForeColor = node.GetColor(sForeColor, SystemColors.ControlText);
            // The fallback is the ForeColor read on the line above, which mirrors how the defaults
            // branch sets ForeColor2.
            ForeColor2 = node.GetColor(sForeColor2, ForeColor);
            // The fallback is the property's current value rather than a constant. It is 0.2 after
            // construction with a null root, root's value after a copy, 0.0 after the
            // parameterless constructor, or whatever was set before this call.
            OpacityDockHelpWindow = node.GetDouble(sOpacityDockHeplWindow, OpacityDockHelpWindow);

            TabActiveColor = node.GetColor(sTabActiveColor, SDockBase.TabActiveColorDef);
            try
            {
                // The same read-and-convert pattern as ButtonGradientMode. Any exception while
                // reading or converting leaves TabAlignment at Top.
                TabAlignment = (SDockDirection)Enum.ToObject(typeof(SDockDirection), node.GetInt(sTabAlignment));
            }
            catch (Exception)
            {
                TabAlignment = SDockDirection.Top;
            }
            TabLineColor = node.GetColor(sTabLineColor, SDockBase.TabLineColorDef);
            TabPadding = node.GetPadding(sTabPadding, SDockBase.TabPaddingDef);
            // 0 is the same fallback that the defaults branch of InitializeProperties assigns.
            TabTitleMaxWidth = node.GetInt(sTabTitleMaxWidth, 0);

            // These fallback captions must stay identical to the defaults in InitializeProperties
            // and the DefaultValue attributes, or objects built in different ways show different
            // menu text.
            TextOnAutoShow = node.GetString(sTextOnAutoShow, "自動的に隠す(&A)");
            TextOnClose = node.GetString(sTextOnClose, "閉じる(&C)");
            TextOnCloseAll = node.GetString(sTextOnCloseAll, "全て閉じる(&A)");
            TextOnCloseLeftSide = node.GetString(sTextOnCloseLeftSide, "左側を全て閉じる(&L)");
            TextOnCloseRightSide = node.GetString(sTextOnCloseRightSide, "右側を全て閉じる(&R)");
            TextOnDocking = node.GetString(sTextOnDocking, "ドッキング可能(&D)");
            TextOnFloating = node.GetString(sTextOnFloating, "フローティング(&F)");
            TextOnFixedPane = node.GetString(sTextOnFixedPane, "固定ペイン(&N)");

            // Read under the sUseAutoShowOnMouseHover key, matching what Serialize writes for
            // AlwaysHoverAutoShow. The fallback is false, as in the defaults branch.
            AlwaysHoverAutoShow = node.GetBool(sUseAutoShowOnMouseHover, false);
            UseBar = node.GetBool(sUseBar, true);
            UseGradientBar = node.GetBool(sUseGradientBar, false);
            UseCloseButton = node.GetBool(sUseCloseButton, true);

            UseSinglePanelStyle = node.GetBool(sUseSinglePanelStyle, true);
            UseToolTip = node.GetBool(sUseToolTip, true);
            // This is the last of the 33 settings. Each flag's fallback here equals the value the
            // null-root branch assigns.
            UseDockHelpWindow = node.GetBool(sUseDockHelpWindow, true);
        }

        #endregion
    }
}
