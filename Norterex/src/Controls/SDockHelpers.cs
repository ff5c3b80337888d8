/*
 * Small helpers for docking. SDockSplitPad works out the splitter margins on a pane's edges.
 * SDockNeighbors holds the panes on each side of a dragged splitter. SDockDireDumm carries a
 * direction in a button's Tag. The layout engine hands all layout to the pane, and the designer
 * admits only SDockPane children.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Windows.Forms.Layout;

namespace Norterex.Controls
{
	/// <summary>
	/// ペインの縁のうち、他のペインと接する辺に取る分割線の幅です。分割線一本分を、左・上の
	/// 辺で半分、右・下の辺で残りを持ちます。
	/// </summary>
	internal sealed class SDockSplitPad
	{
		private int _width;
		private int _left, _top, _right, _bottom;

		public SDockSplitPad(int width)
		{
			_width = width;
		}

		public int Left { get { return _left; } }
		public int Top { get { return _top; } }
		public int Right { get { return _right; } }
		public int Bottom { get { return _bottom; } }
		/// <summary>
		/// Hol is the total horizontal pad and Ver the vertical one, used to shrink content by both
		/// sides.
		/// </summary>
		public int Hol { get { return _left + _right; } }
		public int Ver { get { return _top + _bottom; } }

		public void SetBounds(SDockPane pane, SDockBay bay)
		{
			// A hidden pane, or one that lies on the bay body's edge, gets no pad on that side, so
			// no splitter is offered there.
			_left = _top = _right = _bottom = 0;
			if (pane.HideStatus != SDockHideStatus.None)
				return;
			Rectangle b = bay.GetBodyBounds();
			Rectangle r = pane.Bounds;
			// An odd width is split unevenly: width 5 gives 2 on left and top and 3 on right and
			// bottom, so two touching panes together use exactly 5.
			if (r.Left > b.Left) _left = _width / 2;
			if (r.Top > b.Top) _top = _width / 2;
			if (r.Right < b.Right) _right = _width - _width / 2;
			if (r.Bottom < b.Bottom) _bottom = _width - _width / 2;
		}
	}

	/// <summary>分割線を挟んで動くペインの組(内側・外側)と、動かせる範囲です。</summary>
	internal sealed class SDockNeighbors
	{
		private SDockPane[] _inners, _outers;
		private SDockDirection _dire;
		private Rectangle _bounds;
		private int _innerMaxRange, _outerMaxRange;

		/// <summary>
		/// The maximum ranges and bounds are filled in later through the setters.
		/// </summary>
		public SDockNeighbors(SDockPane[] inners, SDockPane[] outers, SDockDirection dire)
		{
			_inners = inners;
			_outers = outers;
			_dire = dire;
		}

		public SDockPane[] Inners { get { return _inners; } }
		public SDockPane[] Outers { get { return _outers; } }
		public SDockDirection Direction { get { return _dire; } }
		public Rectangle Bounds { get { return _bounds; } set { _bounds = value; } }
		/// <summary>
		/// The name InnerMaxRage stands as written; it is the distance the inner side may shrink.
		/// </summary>
		public int InnerMaxRage { get { return _innerMaxRange; } set { _innerMaxRange = value; } }
		public int OuterMaxRange { get { return _outerMaxRange; } set { _outerMaxRange = value; } }
	}

	/// <summary>Bay全体の端へドックするヘルパーボタンのTagに入れる方向です。</summary>
	internal sealed class SDockDireDumm
	{
		private SDockDirection _dire;

		public SDockDireDumm(SDockDirection dire)
		{
			_dire = dire;
		}

		public SDockDirection Dire { get { return _dire; } }
	}

	/// <summary>SDockPaneのレイアウトエンジン。配置はペインのLayoutItemsが行います。</summary>
	internal sealed class SDockingPaneLayoutEngine : LayoutEngine
	{
		private SDockPane _pane;
		private bool _isSlideMode;

		public SDockingPaneLayoutEngine(SDockPane pane)
		{
			_pane = pane;
		}

		/// <summary>タブを左右ボタンでスライド中はtrue。選択変更のイベントを抑えます。</summary>
		public bool IsSlideMode
		{
			get { return _isSlideMode; }
			set { _isSlideMode = value; }
		}

		public override bool Layout(object container, LayoutEventArgs layoutEventArgs)
		{
			// All placement is done by the pane, so this engine keeps no layout state of its own.
			if (_pane != null)
				_pane.LayoutItems();
			// Returning false means the parent does not need to lay out again.
			return false;
		}

		public void Dispose()
		{
			// After this call Layout does nothing.
			_pane = null;
		}
	}

	/// <summary>SDockBayのデザイナ。子にはSDockPaneだけを受け入れます。</summary>
	internal sealed class SDockBayDesigner : ParentControlDesigner
	{
		public override bool CanParent(Control control)
		{
			return control is SDockPane;
		}

		public override bool CanParent(ControlDesigner controlDesigner)
		{
			// A null designer is refused.
			return controlDesigner != null && controlDesigner.Control is SDockPane;
		}
	}
}
