/*
 * Enums shared by the docking controls: side, hide state, saved pane location and bay style flags.
 */
using System;

namespace Norterex.Controls
{
	/// <summary>ドックの方向</summary>
	public enum SDockDirection
	{
		None, Top, Left, Bottom, Right
	}

	/// <summary>四隅に隠す状態</summary>
	public enum SDockHideStatus
	{
		None, Hiding, AutoShowing, AutoHide
	}

	/// <summary>保存したペインの居場所</summary>
	public enum SDockPaneLocation
	{
		InBay, Hiding, InForm
	}

	/// <summary>SDockBayの表示スタイル</summary>
	[Flags]
	public enum SDockBayStyle
	{
		/// <summary>
		/// The values are separate bits, so both styles can be combined as 3.
		/// </summary>
		E_NORMAL = 1, E_VERTICAL = 2
	}
}
