/*
 * Declares the color, shadow and gradient settings that a docking control exposes for its buttons,
 * tabs, top bar and text. The Category, DefaultValue and Description attributes group and describe
 * these settings in a property grid. Reflection does not carry attributes from interface members
 * onto the implementing class's properties, so an implementer must repeat them on its own
 * properties for the designer to see them.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Security.Permissions;

using Norterex.Collections;
using Resources = Norterex.Properties.Resources;

namespace Norterex.Controls
{
    /// <summary>
    /// このコントロールの見た目を管理するプロパティ群を定義します。
    /// </summary>
    public interface ISDockAppearance
    {
        #region Properties ( FaceButton )

        /// <summary>
        /// ボタンの色その１を取得・設定します。
        /// </summary>
        [Category( "SDFaceButton" )]
        [DefaultValue( typeof( Color ), "WhiteSmoke" )]
        [Description( "ボタンの色その１を取得・設定します。" )]
        Color ButtonColor1
        {
            // The DefaultValue string is turned into a Color by the Color type converter, here the
            // named color WhiteSmoke.
            get;
            set;
        }

        /// <summary>
        /// ボタンの色その２を取得・設定します。
        /// </summary>
        [Category( "SDFaceButton" )]
        [DefaultValue( typeof( Color ), "DarkSlateBlue" )]
        [Description( "ボタンの色その２を取得・設定します。" )]
        Color ButtonColor2
        {
            get;
            set;
        }

        /// <summary>
        /// ボタンの影色を取得・設定します。
        /// </summary>
        [Category( "SDFaceButton" )]
        [DefaultValue( typeof( Color ), "ControlDark" )]
        [Description( "ボタンの影色を取得・設定します。" )]
        Color ButtonColorShadow
        {
            // ControlDark names a system color, so this default follows the user's Windows color
            // scheme.
            get;
            set;
        }

        /// <summary>
        /// ボタンに影を使用するかどうかを取得・設定します。
        /// </summary>
        [Category( "SDFaceButton" )]
        [DefaultValue( true )]
        [Description( "ボタンに影を使用するかどうかを取得・設定します。" )]
        bool ButtonShowShadow
        {
            get;
            set;
        }

        /// <summary>
        /// ボタンのグラデーションのモードを取得・設定します。
        /// </summary>
        [Category( "SDFaceButton" )]
        [DefaultValue( typeof( LinearGradientMode ), "ForwardDiagonal" )]
        [Description( "ボタンのグラデーションのモードを取得・設定します。" )]
        LinearGradientMode ButtonGradientMode
        {
            // ForwardDiagonal runs the gradient from upper left to lower right.
            get;
            set;
        }

        #endregion

        #region Properties ( FaceTab )

        /// <summary>
        /// 境界線の基本色を取得・設定します。
        /// </summary>
        [Category( "SDFaceTab" )]
        [DefaultValue( typeof( Color ), "ControlDark" )]
        [Description( "境界線の基本色を取得・設定します。" )]
        Color TabLineColor
        {
            get;
            set;
        }

        /// <summary>
        /// 選択されているタブの境界色を取得・設定します。
        /// </summary>
        [Category( "SDFaceTab" )]
        [DefaultValue( typeof( Color ), "HotTrack" )]
        [Description( "選択されているタブの境界色を取得・設定します。" )]
        Color TabActiveColor
        {
            // HotTrack is likewise a system color that follows the active scheme.
            get;
            set;
        }

        #endregion

        #region Properties ( FaceBar )

        /// <summary>
        /// コントロール上部にツールバーを表示する場合、その背景色を取得・設定します。
        /// </summary>
        [Category( "SDFaceBar" )]
        [Description( "コントロール上部にツールバーを表示する場合、その背景色を取得・設定します。" )]
        Color BarColor
        {
            // BarColor and UseGradientBar declare no DefaultValue attribute, unlike the button and
            // tab settings above, so the interface states no default for them.
            get;
            set;
        }

        /// <summary>
        /// コントロール上部にツールバーを表示する場合、背景色をグラデーションにします。
        /// このグラデーションで使用されるカラーはButtonColor1,ButtonColor2プロパティ値
        /// を基本とします。
        /// </summary>
        [Category( "SDFaceBar" )]
        [Description( "コントロール上部にツールバーを表示する場合、背景色をグラデーションにします。\n" +
            "このグラデーションで使用されるカラーはButtonColor1,ButtonColor2プロパティ値を基本とします。" )]
        bool UseGradientBar
        {
            get;
            set;
        }

        #endregion

        #region Properties

        /// <summary>
        /// バックグラウンドカラー
        /// </summary>
        Color BackColor
        {
            // BackColor, ForeColor and ForeColor2 carry no attributes. Because the first two match
            // Control members in name and type, a Control-derived implementer can satisfy them
            // with its inherited properties; ForeColor2 has to be written out.
            get;
            set;
        }

        /// <summary>
        /// 文字色
        /// </summary>
        Color ForeColor
        {
            get;
            set;
        }

        /// <summary>
        /// 文字色2
        /// </summary>
        Color ForeColor2
        {
            get;
            set;
        }

        #endregion
    }
}
