/*
 * Holds the shared settings, defaults and events for a family of docking container controls.
 * Derived classes supply most property bodies and the BeginUpdate/EndUpdate pair.
 * InitalizeMainProperties fills the settings either from the default constants or from another
 * ISDockConfigBase. When that source is itself an SDockBase, it also chains the source's event
 * handlers onto this instance, which is why the events keep their handlers in internal fields. The
 * static SetToolStripAppearance overloads copy a color table onto the settings inside a single
 * BeginUpdate/EndUpdate bracket.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Norterex.Serialization;

namespace Norterex.Controls
{
    /// <summary>
    /// このコントロールはSDockBaseクラスの基礎となる機能を提供します。
    /// </summary>
    public abstract class SDockBase : ContainerControl, ISDockConfigBase, ISDockAppearance, ISupportBeginUpdate
    {
        #region カテゴリ定数

        /// <summary>
        /// ドラッグアンドドロップ操作に関係するカテゴリです
        /// </summary>
        public const string CGドッキング動作 = "SDBehaviorDock";
        /// <summary>
        /// ボタンコントロールの動作に関するカテゴリです
        /// </summary>
        public const string CGボタン動作 = "SDBehaviorButton";
        /// <summary>
        /// ボタン式タブコントロールの動作に関するカテゴリです
        /// </summary>
        public const string CGタブ外観 = "SDFaceTab";
        /// <summary>
        /// 通常Panel相当に模すモードに関するカテゴリです
        /// </summary>
        public const string CGタブ動作 = "SDBehaviorTab";
        /// <summary>
        /// ボタンの外観に関するカテゴリです。
        /// </summary>
        public const string CGボタン外観 = "SDFaceButton";
        /// <summary>
        /// ドラッグアンドドロップの見た目に関するカテゴリです
        /// </summary>
        public const string CGドッキング外観 = "SDFaceDock";
        /// <summary>
        /// ツールバーの外観に関するカテゴリです
        /// </summary>
        public const string CGバー外観 = "SDFaceBar";
        /// <summary>
        /// 自動表示の動作に関するカテゴリです。
        /// </summary>
        public const string CG自動表示動作 = "SDBehaviorAutoShow";
        /// <summary>
        /// メニュー部分に関するカテゴリです。
        /// </summary>
        public const string CGメニュー外観 = "SDFaceMenu";
        /// <summary>
        /// その他の外観に関するカテゴリです。
        /// </summary>
        public const string CGその他外観 = "SDFaceOther";
        /// <summary>
        /// その他の動作に関するカテゴリです。
        /// </summary>
        public const string CGその他動作 = "SDBehaviorOther";
        /// <summary>
        /// バーに関するカテゴリです。
        /// </summary>
        public const string CGバー動作 = "SDBehaviorBar";
        /// <summary>
        /// イベントに関するカテゴリです。
        /// </summary>
        public const string CGEイベント = "SDEvent";
        #endregion カテゴリ定数

        #region プロパティデフォルト値定数

        /// <summary>
        /// Color and Padding values cannot be compile-time constants, so these are static readonly.
        /// The DefaultValue attributes on the matching properties therefore repeat the same values
        /// as type-plus-string pairs, for example "WhiteSmoke" for this one. If a default changes
        /// here, the attribute string must change with it, or the designer's reset and serialize
        /// logic will disagree with InitalizeMainProperties.
        /// </summary>
        internal static readonly Color ButtonColor1Def = Color.WhiteSmoke;
        /// <summary>
        /// Second gradient color for buttons. With ButtonGradientModeDef the gradient runs corner
        /// to corner from ButtonColor1Def to this color.
        /// </summary>
        internal static readonly Color ButtonColor2Def = Color.DarkSlateBlue;
        /// <summary>
        /// Follows the system palette, so the default shadow tracks the user's Windows color scheme
        /// rather than a fixed RGB value.
        /// </summary>
        internal static readonly Color ButtonColorShadowDef = SystemColors.ControlDarkDark;
        /// <summary>
        /// Left, top, right and bottom padding in that order. This matches the "5,2,5,2" string in
        /// the TabPadding DefaultValue attribute.
        /// </summary>
        internal static readonly Padding TabPaddingDef = new Padding(5, 2, 5, 2);
        /// <summary>
        /// System-palette default for the tab border line. It is mirrored by the "ControlDark"
        /// string on TabLineColor.
        /// </summary>
        internal static readonly Color TabLineColorDef = SystemColors.ControlDark;
        /// <summary>
        /// System-palette default for the selected tab's border. It is mirrored by the "HotTrack"
        /// string on TabActiveColor.
        /// </summary>
        internal static readonly Color TabActiveColorDef = SystemColors.HotTrack;
        /// <summary>
        /// The bool, double, int, enum and string defaults below are true constants, so the
        /// DefaultValue attributes can name them directly and stay in step automatically.
        /// </summary>
        internal const bool UseDockHelpWindowDef=true;
        /// <summary>
        /// Lies inside the 0 to 1 range that the OpacityDockHelpWindow setter enforces, so it is
        /// stored unchanged.
        /// </summary>
        internal const double OpacityDockHelpWindowDef=0.2;
        /// <summary>
        /// Default for UseCloseButton, applied when InitalizeMainProperties receives no root.
        /// </summary>
        internal const bool UseCloseButtonDef = true;
        /// <summary>
        /// Default for UseBar. The UseBar property itself carries no DefaultValue attribute, so the
        /// designer does not compare against this value.
        /// </summary>
        internal const bool UseBarDef=true;
        /// <summary>
        /// Default for UseGradientBar; the bar uses its plain background unless a caller or a color
        /// table turns the gradient on.
        /// </summary>
        internal const bool UseGradientBarDef = false;
        internal const bool ButtonShowShadowDef = true;
        /// <summary>
        /// Fully qualified so the file needs no using for System.Drawing.Drawing2D.
        /// </summary>
        internal const System.Drawing.Drawing2D.LinearGradientMode ButtonGradientModeDef = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
        /// <summary>
        /// Default for TabTitleMaxWidth, which the property documentation measures in pixels.
        /// </summary>
        internal const int TabTitleMaxWidthDef = 0;
        internal const bool UseToolTipDef = true;
        /// <summary>
        /// Default for AutoShowInterval, which the property documentation gives in milliseconds, so
        /// 500 means half a second.
        /// </summary>
        internal const int AutoShowIntervalDef = 500;
        /// <summary>
        /// Backs the AlwaysHoverAutoShow property despite the different name.
        /// </summary>
        internal const bool UseAutoShowOnMouseHoverDef = false;
        internal const bool UseSinglePanelStyleDef = true;
        /// <summary>
        /// Default for TabAlignment, referenced by name only here.
        /// </summary>
        internal const SDockDirection TabAlignmentDef = SDockDirection.Top;
        /// <summary>
        /// Menu caption defaults. As usual in Windows Forms, the character after &amp; becomes the
        /// access key and the &amp; itself is not drawn.
        /// </summary>
        internal const string TextOnAutoShowDef = "自動的に隠す(&A)";
        internal const string TextOnCloseDef = "閉じる(&C)";
        internal const string TextOnCloseAllDef = "全て閉じる(&A)";
        internal const string TextOnCloseLeftSideDef = "左側を全て閉じる(&L)";
        internal const string TextOnCloseRightSideDef = "右側を全て閉じる(&R)";
        internal const string TextOnDockingDef = "ドッキング可能(&D)";
        internal const string TextOnFloatingDef = "フローティング(&F)";
        internal const string TextOnFixedPaneDef = "固定ペイン(&N)";
        #endregion プロパティデフォルト値定数

        #region フィールド
        /// <summary>
        /// InitalizeMainPropertiesでイベントの購読を行わないためのフラグです
        /// </summary>
        protected bool b_noConnectEvent;
        /// <summary>
        /// シリアライズ付加のための２番目のフォアカラーです
        /// </summary>
        protected Color b_ForeColor2;
        /// <summary>
        /// シリアライズ付加のためのドッキング用ヘルプウィンドウの透過率フィールドです
        /// </summary>
        protected double b_OpacityDockHelpWindow;
        /// <summary>
        /// シリアライズ付加のためのツールバー背景色フィールドです
        /// </summary>
        protected Color b_BarColor;
        /// <summary>
        /// シリアライズ付加のためのツールバーにグラデーションを使用するかどうかの値です
        /// </summary>
        protected bool b_useGradientBar;
        /// <summary>
        /// BeforeCloseTabPageイベントのハンドラです
        /// </summary>
        internal BeforeCloseTabPageEventHandler e_beforeCloseTabPage;
        /// <summary>
        /// AfterCloseTabPageイベントのハンドラです
        /// </summary>
        internal AfterCloseTabPageEventHandler e_afterCloseTabPage;
        /// <summary>
        /// BeforeClosePaneイベントのハンドラです
        /// </summary>
        internal CancelAndDisposeEventHandler e_beforeClosePane;
        /// <summary>
        /// ChangedSelectedIndexイベントのハンドラです
        /// </summary>
        internal EventHandler e_changedSelectedIndex;
        /// <summary>
        /// AfterCreatePaneイベントのハンドラです
        /// </summary>
        internal ChangedPaneCompositionEventHandler e_afterCreatePane;
        /// <summary>
        /// AfterMergedPaneイベントのハンドラです
        /// </summary>
        internal ChangedPaneCompositionEventHandler e_afterMergedPane;
        /// <summary>
        /// AfterDockedPaneイベントのハンドラです
        /// </summary>
        internal ChangedPaneCompositionEventHandler e_afterDockedPane;
        #endregion フィールド

        #region コンストラクタ
        /// <summary>
        /// SDockBaseクラスの新しいインスタンスを初期化します。
        /// </summary>
        public SDockBase()
        {
        }
        #endregion コンストラクタ

        #region 派生クラスデータベースメソッド
        /// <summary>
        /// 派生クラスの初期化のためにデータベースの初期化処理を行います
        /// </summary>
        /// <param name="root">初期化する基準となるISDockBaseBase型のデータベースです
        /// nullの場合はデフォルト値を使用して初期化を行います。
        /// </param>
        /// <remarks>
        /// 本メソッドは必ずしもrootがSDockBase型のインスタンスではない事に気をつけてください。
        /// またその場合、イベントを購読する処理が実行されません。
        /// </remarks>
        internal virtual void InitalizeMainProperties(ISDockConfigBase root)
        {
            // A null root means start from scratch: every setting comes from the constants above.
            // ForeColor, BackColor and Font are not touched in that case and keep whatever the
            // Control base already holds.
            if (root == null)
            {
                //ドラッグアンドドロップ関係
                this.AllowDrop = true;
                // These assignments go through the abstract or virtual setters, so any side
                // effects a derived class adds to them also run during initialization.
                this.UseDockHelpWindow = UseDockHelpWindowDef;
                // Goes through the clamping setter; 0.2 is already in range.
                this.OpacityDockHelpWindow = OpacityDockHelpWindowDef;
                // Seeding the field from the current ForeColor makes ShouldSerializeForeColor2
                // return false until the two colors are made to differ.
                this.b_ForeColor2 = base.ForeColor;

                //ボタン＆タブ描画関係
                this.UseGradientBar = UseGradientBarDef;
                // The button colors are set after UseGradientBar. The gradient bar draws from
                // ButtonColor1 and ButtonColor2.
                this.ButtonColor1 = ButtonColor1Def;
                this.ButtonColor2 = ButtonColor2Def;
                this.ButtonColorShadow = ButtonColorShadowDef;
                this.ButtonShowShadow = ButtonShowShadowDef;
                this.ButtonGradientMode = ButtonGradientModeDef;

                //ボタン動作関係
                this.UseCloseButton = UseCloseButtonDef;

                //バー関係
                this.UseBar = UseBarDef;
                // Writing the field directly skips the BarColor setter. The bar starts as the
                // system Control color, and ShouldSerializeBarColor reports no change while
                // BackColor is that same color.
                this.b_BarColor = SystemColors.Control;

                //タブ外観関係
                this.TabPadding = TabPaddingDef;
                // Active and normal tab border colors, taken from the system palette constants.
                this.TabActiveColor = TabActiveColorDef;
                this.TabLineColor = TabLineColorDef;

                //タブ動作関係
                this.UseSinglePanelStyle = UseSinglePanelStyleDef;
                // Places tab titles along the top edge.
                this.TabAlignment = SDockDirection.Top;
                // Sets the pixel limit for tab title width to TabTitleMaxWidthDef.
                this.TabTitleMaxWidth = TabTitleMaxWidthDef;

                //その他
                this.UseToolTip = UseToolTipDef;
                // Sets the retract delay to 500 milliseconds.
                this.AutoShowInterval = AutoShowIntervalDef;
                // Sets AlwaysHoverAutoShow from the differently named constant
                // UseAutoShowOnMouseHoverDef.
                this.AlwaysHoverAutoShow = UseAutoShowOnMouseHoverDef;

                //ポップメニュー
                TextOnAutoShow= TextOnAutoShowDef;
                // The remaining popup-menu captions are filled from their constants in the same
                // way.
                TextOnClose= TextOnCloseDef;
                TextOnCloseAll = TextOnCloseAllDef;
                TextOnCloseLeftSide = TextOnCloseLeftSideDef;
                TextOnCloseRightSide = TextOnCloseRightSideDef;
                TextOnDocking = TextOnDockingDef;
                TextOnFloating =TextOnFloatingDef;
                TextOnFixedPane=TextOnFixedPaneDef;
            }

            else
            {
                //ドラッグアンドドロップ関係
                this.AllowDrop = root.AllowDrop;
                // In this branch each setting is copied from root through this instance's setters.
                // Root may be any ISDockConfigBase implementation, so only interface members are
                // read here.
                this.UseDockHelpWindow = root.UseDockHelpWindow;
                // The copied value still passes through the clamp, so an out-of-range value from a
                // foreign implementation lands in 0 to 1.
                this.OpacityDockHelpWindow = root.OpacityDockHelpWindow;

                //ボタン＆タブ描画関係
                this.UseGradientBar = root.UseGradientBar;
                // Button appearance is copied as a group so the derived button drawing matches the
                // source.
                this.ButtonColor1 = root.ButtonColor1;
                this.ButtonColor2 = root.ButtonColor2;
                this.ButtonColorShadow = root.ButtonColorShadow;
                this.ButtonShowShadow = root.ButtonShowShadow;
                this.ButtonGradientMode = root.ButtonGradientMode;

                //ボタン動作関係
                this.UseCloseButton = root.UseCloseButton;

                //バー関係
                this.UseBar = root.UseBar;

                //タブ外観関係
                this.TabPadding = root.TabPadding;
                // Tab border colors follow the source.
                this.TabActiveColor = root.TabActiveColor;
                this.TabLineColor = root.TabLineColor;

                //タブ動作関係
                this.UseSinglePanelStyle = root.UseSinglePanelStyle;
                // Tab title placement and width limit follow the source.
                this.TabAlignment = root.TabAlignment;
                this.TabTitleMaxWidth = root.TabTitleMaxWidth;

                //その他
                this.UseToolTip = root.UseToolTip;
                // Auto-show timing and hover behavior follow the source.
                this.AutoShowInterval = root.AutoShowInterval;
                this.AlwaysHoverAutoShow = root.AlwaysHoverAutoShow;
                // ForeColor is copied before ForeColor2 so the later colors are set against the
                // copied base color rather than the previous one.
                this.ForeColor = root.ForeColor;
                // The field is seeded with root's ForeColor first. If the virtual ForeColor2
                // setter below leaves it untouched, ForeColor2 falls back to matching ForeColor.
                this.b_ForeColor2 = root.ForeColor;
                // Goes through the virtual setter, so a derived override sees the incoming value.
                this.ForeColor2 = root.ForeColor2;
                // The field is primed with root's BackColor before the BarColor setter runs. The
                // setter therefore starts from that field value, and BackColor is assigned only
                // after both, so the three lines must stay in this order.
                this.b_BarColor = root.BackColor;//これをforeColorの前に持ってくると
                this.BarColor = root.BarColor;   //バーカラーが取れなくなる（もしくはBackColorが取れなくなる）
                this.BackColor = root.BackColor; //理由は不明
                // Font is copied last among the visual settings; the popup-menu captions follow.
                this.Font = root.Font;
                //ポップメニュー
                this.TextOnAutoShow = root.TextOnAutoShow;
                // Each popup-menu caption is copied as is, including any & access-key marker.
                this.TextOnClose = root.TextOnClose;
                this.TextOnCloseAll = root.TextOnCloseAll;
                this.TextOnCloseLeftSide = root.TextOnCloseLeftSide;
                this.TextOnCloseRightSide = root.TextOnCloseRightSide;
                this.TextOnDocking = root.TextOnDocking;
                this.TextOnFloating =root.TextOnFloating;
                this.TextOnFixedPane=root.TextOnFixedPane;

                //イベント
                //派生クラスのプロパティを読んでいるため、InitalizeMainPropertiesではイベントを受けられない。
                if (root is SDockBase && !b_noConnectEvent)
                {
                    // Handler chaining is skipped when b_noConnectEvent is true, or when root is
                    // only an interface implementation without the internal handler fields.
                    SDockBase item = root as SDockBase;
                    // Each += appends the source's current invocation list to this instance's
                    // list, so a handler attached to root also fires for this control. Delegates
                    // are immutable, so handlers added to or removed from root afterwards are not
                    // reflected here. A null source field adds nothing.
                    this.e_beforeCloseTabPage += item.e_beforeCloseTabPage;
                    this.e_afterCloseTabPage += item.e_afterCloseTabPage;
                    this.e_beforeClosePane += item.e_beforeClosePane;
                    this.e_changedSelectedIndex += item.e_changedSelectedIndex;
                    this.e_afterCreatePane += item.e_afterCreatePane;
                    this.e_afterMergedPane += item.e_afterMergedPane;
                    // All seven handler fields are chained this way.
                    this.e_afterDockedPane += item.e_afterDockedPane;
                }
            }
        }
        /// <summary>
        /// シリアライズに使用するために、ForeColor2プロパティのシリアライズ要否を表すメソッドを実装します。
        /// </summary>
        public bool ShouldSerializeForeColor2()
        {
            // Example: with ForeColor Black, a ForeColor2 of Black returns false and the designer
            // writes nothing, while White returns true. The value is compared against
            // base.ForeColor, which bypasses any ForeColor override in a derived class.
            return !this.ForeColor2.Equals(base.ForeColor);
        }
        /// <summary>
        /// 派生クラスの更新を遮断開始するメソッドです。
        /// </summary>
        public abstract void BeginUpdate();
        /// <summary>
        /// 派生クラスの更新の遮断を終了するメソッドです。
        /// </summary>
        public abstract void EndUpdate();
        /// <summary>
        /// 派生クラス呼び出しの更新を遮断する深度を取得します。
        /// </summary>
        public abstract int UpdateDepth{get;}
        #endregion

        #region プロパティ

        #region カテゴリ : CGドッキング動作
        /// <summary>
        /// ドラッグアンドドロップ操作時に、半透明のヘルプウィンドウを表示するかどうかを指定します。
        /// </summary>
        [Category(CGドッキング動作)]
        [DefaultValue(UseDockHelpWindowDef)]
        [Description("ドラッグアンドドロップ操作時に、半透明のヘルプウィンドウを表示するか取得・設定します")]
        public abstract bool UseDockHelpWindow { get; set;}
        #endregion カテゴリ


        #region カテゴリ : CGボタン動作
        /// <summary>
        /// 閉じるボタンを使用するかどうかを指定します。
        /// </summary>
        /// <value>閉じるボタンを使用する場合はTrueを、使用しない場合はFalseを、各ボタンに登録。</value>
        [Category(CGボタン動作)]
        [DefaultValue(UseCloseButtonDef)]
        [Description("コントロールの隅に閉じるための×ボタンを表示するか取得・設定します。")]
        public abstract bool UseCloseButton { get; set;}
        #endregion

        #region カテゴリ : CGボタン外観
        /// <summary>
        /// 閉じるボタンの枠内グラデーションの色１を指定します。
        /// </summary>
        /// <value>閉じるボタンの枠内グラデーションの色１を表します</value>
        [Category(CGボタン外観)]
        [Editor(typeof(Norterex.Serialization.UIEditorColor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(ConverterForColorEx))]
        [DefaultValue(typeof(Color),"WhiteSmoke")]
        [Description("ボタンの色その１を取得・設定します。")]
        public abstract Color ButtonColor1 { get; set;}
        /// <summary>
        /// 閉じるボタンの枠内グラデーションの色２を指定します。
        /// </summary>
        /// <value>閉じるボタンの枠内グラデーションの色２を表します。</value>
        [Category(CGボタン外観)]
        [Editor(typeof(Norterex.Serialization.UIEditorColor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(ConverterForColorEx))]
        [DefaultValue(typeof(Color), "DarkSlateBlue")]
        [Description("ボタンの色その２を取得・設定します。")]
        public abstract Color ButtonColor2 { get; set;}
        /// <summary>
        /// 閉じるボタンの影の色を指定します。
        /// </summary>
        /// <value>閉じるボタンの影の色を表します。</value>
        [Category(CGボタン外観)]
        [Editor(typeof(Norterex.Serialization.UIEditorColor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(ConverterForColorEx))]
        [DefaultValue(typeof(Color), "ControlDarkDark")]
        [Description("ボタンの影色を取得・設定します。")]
        public abstract Color ButtonColorShadow { get; set;}
        /// <summary>
        /// 閉じるボタンに影をつけるかどうかを指定します。
        /// </summary>
        /// <value>閉じるボタンに影をつける場合はtrueを、つけない場合は、falseを戻します。</value>
        [Category(CGボタン外観)]
        [DefaultValue(ButtonShowShadowDef)]
        [Description("ボタンに影を使用するかどうかを取得・設定します。")]
        public abstract bool ButtonShowShadow { get; set;}
        /// <summary>
        /// ボタンの枠内グラデーションの方式を指定します。
        /// </summary>
        /// <value>閉じるボタン内の枠内グラデーションの方式を表します。</value>
        [Category(CGボタン外観)]
        [DefaultValue(typeof(System.Drawing.Drawing2D.LinearGradientMode), "ForwardDiagonal")]
        [Description("ボタンのグラデーションのモードを取得・設定します。")]
        public abstract System.Drawing.Drawing2D.LinearGradientMode ButtonGradientMode { get; set;}
        #endregion

        #region カテゴリ : CGタブ外観
        /// <summary>
        /// タブタイトルの内部余白を指定します
        /// </summary>
        /// <value>タブタイトルの内部余白を表します。</value>
        [Category(CGタブ外観)]
        [DefaultValue(typeof(Padding), "5,2,5,2")]
        [Description("タブタイトルの内部余白を取得・設定します。")]
        public abstract Padding TabPadding { get; set;}
        /// <summary>
        /// タブタイトルに使用できる最大幅を指定します。ピクセル単位です。
        /// </summary>
        [DefaultValue(TabTitleMaxWidthDef)]
        [Category(CGタブ外観)]
        [Description("タブタイトルに使用する最大幅をピクセル単位で取得・設定します。")]
        public abstract int TabTitleMaxWidth { get; set;}
        /// <summary>
        /// タブタイトル位置を指定します。
        /// </summary>
        /// <value>タブタイトル位置を表す列挙体です。</value>
        [Category(CGタブ外観)]
        [DefaultValue(typeof(SDockDirection), "Top")]
        [Description("タブタイトルの配置を取得・設定します。")]
        public abstract SDockDirection TabAlignment { get; set;}
        /// <summary>
        /// 境界枠の基本色を指定します。
        /// </summary>
        [Category(CGタブ外観)]
        [Editor(typeof(Norterex.Serialization.UIEditorColor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(Norterex.Serialization.ConverterForColorEx))]
        [DefaultValue(typeof(Color), "ControlDark")]
        [Description("境界線の基本色を取得・設定します。")]
        public abstract Color TabLineColor { get; set;}
        /// <summary>
        /// 選択されているタブの境界色を指定します。
        /// </summary>
        [Category(CGタブ外観)]
        [Editor(typeof(Norterex.Serialization.UIEditorColor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(Norterex.Serialization.ConverterForColorEx))]
        [DefaultValue(typeof(Color), "HotTrack")]
        [Description("選択されているタブの境界色を取得・設定します。")]
        public abstract Color TabActiveColor { get; set;}
        #endregion

        #region カテゴリ : CGタブ動作
        /// <summary>
        /// タブが一枚の時Panelのように外観を偽装するかどうかを指定します。
        /// </summary>
        /// <value>タブが一枚の時Panelのように外観を偽装する場合はtrueを、
        /// しない場合はfalseを戻します</value>
        [Category(CGタブ動作)]
        [DefaultValue(UseSinglePanelStyleDef)]
        [Description("タブが一枚の時に、自動的に通常のPanel風に外観を変更するか取得・設定します。")]
        public abstract bool UseSinglePanelStyle { get; set;}
        #endregion

        #region カテゴリ : CGその他動作
        /// <summary>
        /// タブタイトルの文字列が表示領域から溢れたときにツールチップを表示するかどうかを指定します。
        /// </summary>
        /// <value>タブタイトルの文字列が表示領域から溢れたときにツールチップで表示する場合はtrue、
        /// 表示しない場合はfalseを戻します。
        /// </value>
        [Category(CGその他動作)]
        [DefaultValue(UseToolTipDef)]
        [Description("タブタイトルにおいて、表示領域を超える文字列をツールチップに表示するか取得・設定します。")]
        public abstract bool UseToolTip { get; set;}
        #endregion

        #region カテゴリ : CGバー動作
        /// <summary>
        /// コントロール上部に、PropertyBar、AutoShowBarを表示するかどうかを指定します。
        /// </summary>
        /// <value>コントロール上部に、PropertyBar、AutoShowBarを表示する場合はTrue
        /// を表示しない場合はFalseを戻します。</value>
        [Category(CGバー動作)]
        [Description("コントロール上部に、ツールバーを表示するか取得・設定します。")]
        public abstract bool UseBar { get; set; }
        #endregion

        #region カテゴリ : CGバー外観
        /// <summary>
        /// 現在のインスタンスが上部に表示するバーの色を取得・設定します。
        /// </summary>
        /// <value>バーの色を表します。</value>
        [Category(CGバー外観)]
        [Editor(typeof(Norterex.Serialization.UIEditorColor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(Norterex.Serialization.ConverterForColorEx))]
        [Description("コントロール上部にツールバーを表示する場合、その背景色を取得・設定します。")]
        public abstract Color BarColor { get; set; }
        /// <summary>
        /// 現在のインスタンスが上部に表示するバーの色をグラデーションで描くかどうかを取得・設定します。
        /// グラデーションで使用される色はButtonColor1,ButtonColor2プロパティから取得します。
        /// </summary>
        /// <value>バーをグラデーションで描く場合はtrue、描画しない場合はfalseを戻します。</value>
        [Category(CGバー外観)]
        [DefaultValue(UseGradientBarDef)]
        [Description(
"コントロール上部にツールバーを表示する場合、背景色をグラデーションにします。\nこのグラデーションで使用されるカラーはButtonColor1,ButtonColor2プロパティ値を基本とします。"
)]
        public abstract bool UseGradientBar { get; set; }
        #endregion

        #region カテゴリ : CG自動表示動作
        /// <summary>
        /// 表示を自動で隠す処理を行っているタブの上元でカーソルが止まったとき、自動表示するかどうかを指定します。
        /// </summary>
        /// <value>
        /// 表示を自動で隠す処理を行っているタブの上元でカーソルが止まったとき
        /// 自動表示する場合はTrue、しない場合はFalseを戻します。
        /// </value>
        [Category(CG自動表示動作)]
        [DefaultValue(UseAutoShowOnMouseHoverDef)]
        [Description(
@"四隅に隠している状態で、マウスをタブの上に静止したときに常に自動表示するか取得・設定します。"
)]
        public abstract bool AlwaysHoverAutoShow { get; set;}
        /// <summary>
        /// 自動表示を行った後、対象から自動的に格納を行う時間をミリ秒で指定します
        /// </summary>
        [Category(CG自動表示動作)]
        [DefaultValue(AutoShowIntervalDef)]
        [Description(
@"自動表示が行われた後、マウスが対象からはなれたときに対象を閉じるまでの最大ディレイを取得・設定します。"
)]
        public abstract int AutoShowInterval { get; set;}
        #endregion

        #region カテゴリ : CGメニュー外観
        /// <summary>
        /// 結合したペインをフローティング化するメニューに表示するテキストを指定します。
        /// </summary>
        /// <value>メニューに使用するテキスト</value>
        [DefaultValue(TextOnFloatingDef)]
        [Description("メニュー「フローティング」に表示するテキストを取得・設定します。")]
        public abstract string TextOnFloating { get; set;}
        /// <summary>
        /// ペインを固定ペインにするメニューに表示するテキストを指定します。
        /// </summary>
        /// <value>メニューに使用するテキスト</value>
        [Category(CGメニュー外観)]
        [DefaultValue(TextOnFixedPaneDef)]
        [Description("メニュー「固定ペイン」に表示するテキストを取得・設定します。")]
        public abstract string TextOnFixedPane { get; set;}
        /// <summary>
        /// 結合したペインのドッキング可・不可を変更するメニューに表示するテキストを指定します。
        /// </summary>
        /// <value>メニューに使用するテキスト</value>
        [Category(CGメニュー外観)]
        [DefaultValue(TextOnDockingDef)]
        [Description("メニュー「ドッキング可能」に表示するテキストを取得・設定します。")]
        public abstract string TextOnDocking { get; set;}
        /// <summary>
        /// 自動表示する場合に表示するテキストを指定します。
        /// </summary>
        /// <value>メニューに使用するテキスト</value>
        [Category(CGメニュー外観)]
        [DefaultValue(TextOnAutoShowDef)]
        [Description("メニュー「自動的に隠す」に表示するテキストを取得・設定します。")]
        public abstract string TextOnAutoShow { get; set;}
        /// <summary>
        /// タブを閉じるメニュー項目に表示するテキストを指定します。
        /// </summary>
        /// <value>メニューに使用するテキスト</value>
        [Category(CGメニュー外観)]
        [DefaultValue(TextOnCloseDef)]
        [Description("メニュー「閉じる」に表示するテキストを取得・設定します。")]
        public abstract string TextOnClose { get; set;}
        /// <summary>
        /// 右側のタブをすべて閉じるメニュー項目に表示するテキストを指定します。
        /// </summary>
        /// <value>メニューに使用するテキスト</value>
        [Category(CGメニュー外観)]
        [DefaultValue(TextOnCloseRightSideDef)]
        [Description("メニュー「右側を全て閉じる」に表示するテキストを取得・設定します。")]
        public abstract string TextOnCloseRightSide { get; set;}
        /// <summary>
        /// 左側のタブをすべて閉じるメニュー項目に表示するテキストを指定します。
        /// </summary>
        /// <value>メニューに使用するテキスト</value>
        [Category(CGメニュー外観)]
        [DefaultValue(TextOnCloseLeftSideDef)]
        [Description("メニュー「左側を全て閉じる」に表示するテキストを取得・設定します。")]
        public abstract string TextOnCloseLeftSide { get; set;}
        /// <summary>
        /// 全てのタブを閉じるメニュー項目に表示するテキストを指定します。
        /// </summary>
        /// <value>メニューに使用するテキスト</value>
        [Category(CGメニュー外観)]
        [DefaultValue(TextOnCloseAllDef)]
        [Description("メニュー「全て閉じる」に表示するテキストを取得・設定します。")]
        public abstract string TextOnCloseAll { get; set;}
        #endregion

        #region カテゴリ : CGその他外観
        /// <summary>
        /// 現在のインスタンスの２番目の前景色を取得または設定します。
        /// </summary>
        /// <value>
        /// Color 構造体の値。バー及び自動表示字の文字色を表します。
        /// </value>
        [Category("SDFaceTab")]
        [Editor(typeof(Norterex.Serialization.UIEditorColor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(Norterex.Serialization.ConverterForColorEx))]
        [Description(
"バー及び自動表示字の文字色を取得・設定します。\nこの場合、ForeColorは通常タブタイトル文字色のみに使用されます。"
)]
        public virtual Color ForeColor2
        {
            // Reads and writes only the backing field. The designer's decision to persist the
            // value comes from ShouldSerializeForeColor2, since no DefaultValue attribute is
            // given.
            get
            {
                // Returns whatever InitalizeMainProperties or a caller last stored.
                return b_ForeColor2;
            }
            // Virtual so derived classes can add redraw or propagation on change.
            set
            {
                // No validation; any Color, including Color.Empty, is stored.
                b_ForeColor2 = value;
            }
        }
        /// <summary>
        /// このコントロールのドラッグアンドドロップ操作時に表示される
        /// ヘルプウィンドウの不透明度を指定します。
        /// </summary>
        [Category("SDFaceDock")]
        [DefaultValue(OpacityDockHelpWindowDef)]
        [Description("UseVisualDragStyleがtrueの場合のヘルプウィンドウの透明度を取得・設定します。")]
        public virtual double OpacityDockHelpWindow
        {
            // The stored value is always within 0 to 1 except for NaN. NaN fails both comparisons
            // in the setter and is kept as is.
            get
            {
                // Returns the clamped value, not necessarily the one that was assigned.
                return b_OpacityDockHelpWindow;
            }
            // Clamps instead of throwing, so callers and the designer can pass any double.
            set
            {
                // Example: -0.5 is stored as 0.
                if (value < 0)
                {
                    // Zero is the lower bound of the range.
                    b_OpacityDockHelpWindow = 0;
                }
                else if (value > 1)
                {
                    // Example: 1.5 is stored as 1.
                    b_OpacityDockHelpWindow = 1;
                }
                else
                {
                    // Example: 0.2 is within range and stored unchanged.
                    b_OpacityDockHelpWindow = value;
                }
            }
        }
        /// <summary>
        /// シリアライズに使用するために、BarColorプロパティのシリアライズ要否を表すメソッドを実装します。
        /// </summary>
        public bool ShouldSerializeBarColor()
        {
            // Reads the backing field, not the BarColor getter. Examples: BackColor Control with
            // b_BarColor Control gives false; b_BarColor Empty gives false; b_BarColor Red gives
            // true, so only a real, distinct bar color is persisted.
            return !base.BackColor.Equals(this.b_BarColor) && !this.b_BarColor.Equals(Color.Empty);
        }
        #endregion
        #endregion プロパティ

        #region イベント
        /// <summary>
        /// Custom add/remove accessors store handlers in the internal e_ fields rather than a
        /// compiler-generated backing field. This lets InitalizeMainProperties reach them on
        /// another instance.
        /// </summary>
        [Category(CGEイベント)]
        [Description("ユーザによってタブが閉じられようとしている場合に発生します。")]
        public event BeforeCloseTabPageEventHandler BeforeCloseTabPage
        {
            // Adds to the same delegate that InitalizeMainProperties may already have combined
            // with a root's handlers.
            add { e_beforeCloseTabPage += value; }
            // Removing a handler that was chained in from a root also works, since it sits in this
            // instance's invocation list.
            remove { e_beforeCloseTabPage -= value; }
        }
        /// <summary>
        /// Same field-backed pattern as BeforeCloseTabPage.
        /// </summary>
        [Category(CGEイベント)]
        [Description("BeforeCloseTabPageイベントの処理後に発生します。")]
        public event AfterCloseTabPageEventHandler AfterCloseTabPage
        {
            // Adds the handler to e_afterCloseTabPage.
            add { e_afterCloseTabPage += value;}
            // Removes the handler from e_afterCloseTabPage.
            remove { e_afterCloseTabPage -= value;}
        }
        /// <summary>
        /// Uses CancelAndDisposeEventHandler, as declared for the pane-closing event.
        /// </summary>
        [Category(CGEイベント)]
        [Description("ユーザ操作などによってペイン内のタブページ数が０になったときに発生します。")]
        public event CancelAndDisposeEventHandler BeforeClosePane
        {
            // Adds the handler to e_beforeClosePane.
            add { e_beforeClosePane += value;}
            // Removes the handler from e_beforeClosePane.
            remove { e_beforeClosePane -= value;}
        }
        /// <summary>
        /// A plain EventHandler with no custom arguments.
        /// </summary>
        [Category(CGEイベント)]
        [Description("選択タブが変更された場合に発生します。スライディング中は発生しません。")]
        public event EventHandler ChangedSelectedIndex
        {
            // Adds the handler to e_changedSelectedIndex.
            add { e_changedSelectedIndex += value;}
            // Removes the handler from e_changedSelectedIndex.
            remove { e_changedSelectedIndex -= value;}
        }
        /// <summary>
        /// This and the next two events share ChangedPaneCompositionEventHandler.
        /// </summary>
        [Category(CGEイベント)]
        [Description("ユーザ操作によって新しいPaneが作成された直後に発生します。")]
        public event ChangedPaneCompositionEventHandler AfterCreatePane
        {
            // Adds the handler to e_afterCreatePane.
            add { e_afterCreatePane += value;}
            // Removes the handler from e_afterCreatePane.
            remove { e_afterCreatePane -= value;}
        }
        /// <summary>
        /// Shares the pane-composition handler type with AfterCreatePane.
        /// </summary>
        [Category(CGEイベント)]
        [Description("ユーザ操作によってPaneが統合された直後に発生します。")]
        public event ChangedPaneCompositionEventHandler AfterMergedPane
        {
            // Adds the handler to e_afterMergedPane.
            add { e_afterMergedPane += value; }
            // Removes the handler from e_afterMergedPane.
            remove { e_afterMergedPane -= value; }
        }
        /// <summary>
        /// Shares the pane-composition handler type with AfterCreatePane.
        /// </summary>
        [Category(CGEイベント)]
        [Description("ユーザ操作によってPaneがドッキングされた直後に発生します。")]
        public event ChangedPaneCompositionEventHandler AfterDockedPane
        {
            // Adds the handler to e_afterDockedPane.
            add { e_afterDockedPane += value; }
            // Removes the handler from e_afterDockedPane.
            remove { e_afterDockedPane -= value; }
        }
        #endregion イベント

        #region 静的メソッド
        /// <summary>
        /// Turns on the gradient bar and maps five colors from a Windows Forms
        /// ProfessionalColorTable: the tool strip gradient ends become the button colors, GripDark
        /// the shadow, ToolStripBorder the tab line, and CheckBackground the active tab.
        /// </summary>
        public static void SetToolStripAppearance(SDockBase item, ProfessionalColorTable table)
        {
            // Bracketing the changes lets the derived class hold off its updates until every color
            // is in place.
            item.BeginUpdate();
            // The gradient is always turned on in this overload.
            item.UseGradientBar = true;
            item.ButtonColor1 = table.ToolStripGradientBegin;
            item.ButtonColor2 = table.ToolStripGradientEnd;
            item.ButtonColorShadow = table.GripDark;
            item.TabLineColor = table.ToolStripBorder;
            item.TabActiveColor = table.CheckBackground;
            // Must pair with the BeginUpdate above so the update depth returns to its earlier
            // level.
            item.EndUpdate();

        }
        /// <summary>
        /// Same mapping as the first overload, except the caller chooses whether the bar uses the
        /// gradient.
        /// </summary>
        public static void SetToolStripAppearance(SDockBase item, ProfessionalColorTable table, bool useGradientBar)
        {
            // Opens the update bracket before any setting changes.
            item.BeginUpdate();
            // The caller's flag replaces the forced true of the first overload.
            item.UseGradientBar = useGradientBar;
            item.ButtonColor1 = table.ToolStripGradientBegin;
            item.ButtonColor2 = table.ToolStripGradientEnd;
            item.ButtonColorShadow = table.GripDark;
            item.TabLineColor = table.ToolStripBorder;
            item.TabActiveColor = table.CheckBackground;
            // Closes the bracket opened above.
            item.EndUpdate();
        }
        /// <summary>
        /// Like the first overload, but also sets the tab text color, the bar and auto-show text
        /// color, and the back color from the arguments.
        /// </summary>
        public static void SetToolStripAppearance(SDockBase item, ProfessionalColorTable table,Color foreCol1,Color foreCol2,Color backCol)
        {
            // Opens the update bracket before any setting changes.
            item.BeginUpdate();
            // The gradient is forced on, as in the first overload.
            item.UseGradientBar = true;
            // ForeColor is set before ForeColor2, so ShouldSerializeForeColor2 compares the new
            // pair.
            item.ForeColor = foreCol1;
            item.ForeColor2= foreCol2;
            // BackColor is set before the table colors, so it holds the new value by the time the
            // table colors are applied.
            item.BackColor = backCol;
            item.ButtonColor1 = table.ToolStripGradientBegin;
            item.ButtonColor2 = table.ToolStripGradientEnd;
            item.ButtonColorShadow = table.GripDark;
            item.TabLineColor = table.ToolStripBorder;
            item.TabActiveColor = table.CheckBackground;
            // Closes the bracket opened above.
            item.EndUpdate();
        }
        /// <summary>
        /// Combines the two previous variants: explicit text and back colors plus a caller-chosen
        /// gradient flag.
        /// </summary>
        public static void SetToolStripAppearance(SDockBase item, ProfessionalColorTable table, Color foreCol1, Color foreCol2, Color backCol, bool useGradientBar)
        {
            // Opens the update bracket before any setting changes.
            item.BeginUpdate();
            item.UseGradientBar = useGradientBar;
            // Same fore, fore-2 and back color order as the overload above.
            item.ForeColor = foreCol1;
            item.ForeColor2 = foreCol2;
            item.BackColor = backCol;
            item.ButtonColor1 = table.ToolStripGradientBegin;
            item.ButtonColor2 = table.ToolStripGradientEnd;
            item.ButtonColorShadow = table.GripDark;
            item.TabLineColor = table.ToolStripBorder;
            item.TabActiveColor = table.CheckBackground;
            // Closes the bracket opened above.
            item.EndUpdate();
        }

        /// <summary>
        /// Takes every value from a ProfessionalColorTableForSDock, including the gradient flag and
        /// the text and back colors, instead of mapping system tool strip colors.
        /// </summary>
        public static void SetToolStripAppearance(SDockBase item, ProfessionalColorTableForSDock table)
        {
            // Opens the update bracket before any setting changes.
            item.BeginUpdate();
            // The table's own flag decides the gradient, so no overload with a bool argument is
            // needed.
            item.UseGradientBar = table.UseGradientBar;
            item.ForeColor = table.ForeColor;
            item.ForeColor2 = table.ForeColor2;
            item.BackColor = table.BackColor;
            // The button colors come straight from the table rather than from tool strip gradient
            // entries.
            item.ButtonColor1 = table.ButtonColor1;
            item.ButtonColor2 = table.ButtonColor2;
            item.ButtonColorShadow = table.ButtonColorShadow;
            // Tab border colors are taken directly from matching table members.
            item.TabLineColor = table.TabLineColor;
            item.TabActiveColor = table.TabActiveColor;
            // Closes the bracket, so the derived class can apply all the new colors at once.
            item.EndUpdate();
        }
        #endregion 静的メソッド
    }
}
