/*
 * Extends the appearance settings with behavior and text settings for a docking control: font and
 * drag-drop acceptance, the translucent helper window shown while dragging, the close button, tab
 * padding, width and placement, the single-panel look, tooltips, the top bar, hover auto-show
 * timing and the captions of its menu entries. An implementer must supply every member declared
 * here and in ISDockAppearance. As in that interface, the designer attributes document defaults
 * but are not inherited by implementing properties through reflection.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Permissions;

using Norterex.Collections;
using Resources = Norterex.Properties.Resources;


namespace Norterex.Controls {
    /// <summary>
    /// このコントロールの設定を管理するプロパティ群を定義します。
    /// </summary>
    public interface ISDockConfigBase : ISDockAppearance {

        #region Properties (Override)

        /// <summary>
        /// このコントロールで有効なフォント情報を取得します。
        /// </summary>
        Font Font
        {
            // Font and AllowDrop share names and types with Control members, so a Control-derived
            // implementer can meet them with inherited properties.
            get;
            set;
        }

        /// <summary>
        /// このコントロールにドラッグドロップ操作を受け入れるかどうかを取得・設定します。
        /// </summary>
        bool AllowDrop
        {
            get;
            set;
        }

        #endregion

        #region Properties (Window)

        /// <summary>
        /// ドラッグアンドドロップ操作時に、半透明のヘルプウィンドウを表示するか取得・設定します。
        /// </summary>
        [Category( "SDBehaviorDock" )]
        [DefaultValue( true )]
        [Description( "ドラッグアンドドロップ操作時に、半透明のヘルプウィンドウを表示するか取得・設定します。" )]
        bool UseDockHelpWindow
        {
            // Defaults to true, so the helper window appears during drags unless switched off.
            get;
            set;
        }

        /// <summary>
        /// UseVisualDragStyleがtrueの場合のヘルプウィンドウの透明度を取得・設定します。
        /// </summary>
        [Category( "SDFaceDock" )]
        [DefaultValue( 0.2 )]
        [Description( "UseVisualDragStyleがtrueの場合のヘルプウィンドウの透明度を取得・設定します。" )]
        double OpacityDockHelpWindow
        {
            // 0.2 is written as a double literal, so the DefaultValue matches the property type
            // exactly.
            get;
            set;
        }

        #endregion

        #region Properties (Pane)

        /// <summary>
        /// コントロールの隅に閉じるための×ボタンを表示するか取得・設定します。
        /// </summary>
        [Category( "SDBehaviorButton" )]
        [DefaultValue( true )]
        [Description( "コントロールの隅に閉じるための×ボタンを表示するか取得・設定します。" )]
        bool UseCloseButton
        {
            get;
            set;
        }

        /// <summary>
        /// タブタイトルの内部余白を取得・設定します。
        /// </summary>
        [Category( "SDFaceTab" )]
        [DefaultValue( typeof( Padding ), "5,2,5,2" )]
        [Description( "タブタイトルの内部余白を取得・設定します。" )]
        Padding TabPadding
        {
            // PaddingConverter reads "5,2,5,2" as Left 5, Top 2, Right 5, Bottom 2, which gives 10
            // pixels of horizontal and 4 of vertical padding around a title.
            get;
            set;
        }

        /// <summary>
        /// タブタイトルに使用する最大幅をピクセル単位で取得・設定します。
        /// </summary>
        [Category( "SDFaceTab" )]
        [DefaultValue( 0 )]
        [Description( "タブタイトルに使用する最大幅をピクセル単位で取得・設定します。" )]
        int TabTitleMaxWidth
        {
            // The default is 0. The interface sets no range, so the implementer decides how zero
            // or negative widths are treated.
            get;
            set;
        }

        /// <summary>
        /// タブタイトルの配置を取得・設定します。
        /// </summary>
        [Category( "SDFaceTab" )]
        [DefaultValue( typeof( SDockDirection ), "Top" )]
        [Description( "タブタイトルの配置を取得・設定します。" )]
        SDockDirection TabAlignment
        {
            // The SDockDirection default is converted from the string "Top".
            get;
            set;
        }

        /// <summary>
        /// タブが一枚の時に、自動的に通常のPanel風に外観を変更するか取得・設定します。
        /// </summary>
        [Category( "SDBehaviorTab" )]
        [DefaultValue( true )]
        [Description( "タブが一枚の時に、自動的に通常のPanel風に外観を変更するか取得・設定します。" )]
        bool UseSinglePanelStyle
        {
            get;
            set;
        }

        /// <summary>
        /// タブタイトルにおいて、表示領域を超える文字列をツールチップに表示するか取得・設定
        /// します。
        /// </summary>
        [Category( "SDBehaviorOther" )]
        [DefaultValue( true )]
        [Description( "タブタイトルにおいて、表示領域を超える文字列をツールチップに表示するか取得・設定します。" )]
        bool UseToolTip
        {
            get;
            set;
        }

        /// <summary>
        /// コントロール上部に、ツールバーを表示するか取得・設定します。
        /// </summary>
        [Category( "SDBehaviorBar" )]
        [DefaultValue( false )]
        [Description( "コントロール上部に、ツールバーを表示するか取得・設定します。" )]
        bool UseBar
        {
            // The bar settings in ISDockAppearance describe this bar, which starts hidden by
            // default.
            get;
            set;
        }

        #endregion

        #region Properties ( )

        /// <summary>
        /// 四隅に隠している状態で、マウスをタブの上に静止したときに常に自動表示するか取得・設定します。
        /// </summary>
        [Category( "SDBehaviorAutoShow" )]
        [DefaultValue( false )]
        [Description( "四隅に隠している状態で、マウスをタブの上に静止したときに常に自動表示するか取得・設定します。" )]
        bool AlwaysHoverAutoShow
        {
            get;
            set;
        }

        /// <summary>
        /// 自動表示が行われた後、マウスが対象からはなれたときに対象を閉じるまでの最大ディレイ
        /// を取得・設定します。
        /// </summary>
        [Category( "SDBehaviorAutoShow" )]
        [DefaultValue( 500 )]
        [Description( "自動表示が行われた後、マウスが対象からはなれたときに対象を閉じるまでの最大ディレイを取得・設定します。" )]
        int AutoShowInterval
        {
            // Defaults to 500. As a plain int it accepts any value, including zero or negatives,
            // unless the implementer checks.
            get;
            set;
        }

        #endregion

        #region Properties (Menu)

        /// <summary>
        /// メニュー「フローティング」に表示するテキストを取得・設定します。
        /// </summary>
        [Category( "SDFaceMenu" )]
        [DefaultValue( "フローティング(&F)" )]
        [Description( "メニュー「フローティング」に表示するテキストを取得・設定します。" )]
        string TextOnFloating
        {
            // The &amp; marks the menu access key. For example, "(&F)" makes F the shortcut key.
            get;
            set;
        }

        /// <summary>
        /// メニュー「固定ペイン」に表示するテキストを取得・設定します。
        /// </summary>
        [Category( "SDFaceMenu" )]
        [DefaultValue( "固定ペイン(&N)" )]
        [Description( "メニュー「固定ペイン」に表示するテキストを取得・設定します。" )]
        string TextOnFixedPane
        {
            // A replacement caption takes its access key from the letter after its own ampersand,
            // so a translated caption needs one to stay reachable by keyboard.
            get;
            set;
        }

        /// <summary>
        /// メニュー「ドッキング可能」に表示するテキストを取得・設定します。
        /// </summary>
        [Category( "SDFaceMenu" )]
        [DefaultValue( "ドッキング可能(&D)" )]
        [Description( "メニュー「ドッキング可能」に表示するテキストを取得・設定します。" )]
        string TextOnDocking
        {
            get;
            set;
        }

        /// <summary>
        /// メニュー「自動的に隠す」に表示するテキストを取得・設定します。
        /// </summary>
        [Category( "SDFaceMenu" )]
        [DefaultValue( "自動的に隠す(&A)" )]
        [Description( "メニュー「自動的に隠す」に表示するテキストを取得・設定します。" )]
        string TextOnAutoShow
        {
            get;
            set;
        }

        /// <summary>
        /// メニュー「閉じる」に表示するテキストを取得・設定します。
        /// </summary>
        [Category( "SDFaceMenu" )]
        [DefaultValue( "閉じる(&C)" )]
        [Description( "メニュー「閉じる」に表示するテキストを取得・設定します。" )]
        string TextOnClose
        {
            // Close, close right side, close left side and close all are separate captions, so
            // each can be relabeled independently.
            get;
            set;
        }

        /// <summary>
        /// メニュー「右側を全て閉じる」に表示するテキストを取得・設定します。
        /// </summary>
        [Category( "SDFaceMenu" )]
        [DefaultValue( "右側を全て閉じる(&R)" )]
        [Description( "メニュー「右側を全て閉じる」に表示するテキストを取得・設定します。" )]
        string TextOnCloseRightSide
        {
            get;
            set;
        }

        /// <summary>
        /// メニュー「左側を全て閉じる」に表示するテキストを取得・設定します。
        /// </summary>
        [Category( "SDFaceMenu" )]
        [DefaultValue( "左側を全て閉じる(&L)" )]
        [Description( "メニュー「左側を全て閉じる」に表示するテキストを取得・設定します。" )]
        string TextOnCloseLeftSide
        {
            get;
            set;
        }

        /// <summary>
        /// メニュー「全て閉じる」に表示するテキストを取得・設定します。
        /// </summary>
        [Category( "SDFaceMenu" )]
        [DefaultValue( "全て閉じる(&A)" )]
        [Description( "メニュー「全て閉じる」に表示するテキストを取得・設定します。" )]
        string TextOnCloseAll
        {
            // Its default access key A is the same letter as the default for TextOnAutoShow.
            get;
            set;
        }


        #endregion
    }
}
