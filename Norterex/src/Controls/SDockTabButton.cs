/*
 * Draws one page's title as a tab and turns mouse input into pane actions. A left press selects
 * the page, a move past the system drag size drags the page itself, and hovering a tab of a hidden
 * pane can show it again. Drag enter, over and drop events on the tab are forwarded to the pane.
 * Every pane access goes through _page.Pane, so while the page is not in a pane most handlers do
 * nothing. Alignment decides the orientation: left and right tabs lay out image and text from top
 * to bottom and draw the text rotated.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Norterex.Controls
{
	/// <summary>
	/// SDockTabPageのタイトルを描くタブです。クリックで選択、ドラッグでページを移動・ドック・
	/// フローティングし、四隅に隠れたペインでは自動表示の入口になります。
	/// </summary>
	[ToolboxItem(false)]
	public class SDockTabButton : Control, ISDockReferral
	{
		/// <summary>
		/// The owning page, fixed at construction.
		/// </summary>
		private SDockTabPage _page;
		/// <summary>
		/// The edge the tab row sits on; it chooses where the active line is drawn and whether the
		/// tab is vertical.
		/// </summary>
		private SDockDirection _alignment = SDockDirection.Top;
		private Color _lineColor = SystemColors.ControlDark;
		private Color _activeColor = SystemColors.HotTrack;
		private bool _isSelected, _isEndTab, _mouseDown;
		private Point _downPoint;
		/// <summary>
		/// Used only while the pane is hidden and uses a gradient bar; it is cached per size and
		/// dropped on resize.
		/// </summary>
		private LinearGradientBrush _brushHiding;
		private List<Button> _helpers;
		private SDockBay _helperBay;

		public SDockTabButton(SDockTabPage page)
		{
			_page = page;
			SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.Selectable, false);
			Padding = SDockBase.TabPaddingDef;
			Visible = false;
		}

		public static int GetBaseTitleHeight(Font font, Padding padding, Graphics g)
		{
			// Font height rounded up, at least 16 so an image fits, plus vertical padding: a 12.5
			// px font with padding 3 and 3 gives 16 + 6 = 22.
			return Math.Max((int)Math.Ceiling(font.GetHeight(g)), 16) + padding.Top + padding.Bottom;
		}

		internal SDockTabPage Page
		{
			get { return _page; }
		}

		internal SDockDirection Alignment
		{
			get { return _alignment; }
			set { _alignment = value; }
		}

		internal Color LineColor
		{
			get { return _lineColor; }
			set { _lineColor = value; }
		}

		internal Color ActiveColor
		{
			get { return _activeColor; }
			set { _activeColor = value; }
		}

		internal bool IsSelected
		{
			get { return _isSelected; }
			set
			{
				if (_isSelected != value)
				{
					_isSelected = value;
					// Repaints only when the value actually changes.
					Invalidate();
				}
			}
		}

		internal bool IsEndTab
		{
			get { return _isEndTab; }
			set { _isEndTab = value; }
		}

		private bool Vertical
		{
			get { return _alignment == SDockDirection.Left || _alignment == SDockDirection.Right; }
		}

		private Image TitleImage
		{
			get
			{
				// Text and None styles show no image; otherwise the icon bitmap is preferred over
				// Image.
				if (_page.DisplayStyle == ToolStripItemDisplayStyle.Text || _page.DisplayStyle == ToolStripItemDisplayStyle.None) return null;
				if (_page.IconImage != null) return _page.IconImage;
				return _page.Image;
			}
		}

		private bool ShowText
		{
			// Text is hidden only for the Image style when an image exists, so an Image-style page
			// without an image still shows its text.
			get { return _page.DisplayStyle != ToolStripItemDisplayStyle.Image || TitleImage == null; }
		}

		/// <summary>タブ列の方向に必要な長さ。maxが正ならその長さまでに抑えます。</summary>
		internal int GetTitleLength(int max)
		{
			// Padding plus 18 for an image plus the measured text. With padding 4 and 4, an image
			// and 60 px of text the result is 86; max 50 caps it at 50, and the result is never
			// below 16.
			int w = Padding.Left + Padding.Right + (TitleImage != null ? 18 : 0);
			if (ShowText) w += TextRenderer.MeasureText(_page.Text, Font).Width;
			if (max > 0) w = Math.Min(w, max);
			return Math.Max(w, 16);
		}

		internal void ClearBrushHiding()
		{
			if (_brushHiding != null) _brushHiding.Dispose();
			_brushHiding = null;
		}

		internal void ClearDragState()
		{
			_mouseDown = false;
			_helpers = null;
			_helperBay = null;
			SDockDummyForm.HidePreview();
		}

		internal void SetHelper(List<Button> helpers, SDockBay bay)
		{
			_helpers = helpers;
			_helperBay = bay;
		}

		/// <summary>このタブの上へのドロップ。落とされたものはこのタブの位置に入ります。</summary>
		internal void DoOnDragDrop(DragEventArgs e)
		{
			// Hands the drop to the pane with this page as the anchor; with no pane the drop is
			// ignored.
			SDockPane pane = _page.Pane;
			if (pane != null)
				pane.DoDockDropData(_page, e, true, SDockDirection.None);
		}

		protected override void OnResize(EventArgs e)
		{
			ClearBrushHiding();
			base.OnResize(e);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			SDockPane pane = _page.Pane;
			if (e.Button == MouseButtons.Left && pane != null)
			{
				_mouseDown = true;
				_downPoint = e.Location;
				// Selection happens on the press, before any drag starts.
				pane.SelectTab(_page);
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			_mouseDown = false;
			base.OnMouseUp(e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			SDockPane pane = _page.Pane;
			// Same guard as the bar's drag: pressed, in a pane, pane not hidden, and drop allowed.
			if (!_mouseDown || pane == null || pane.HideStatus != SDockHideStatus.None || !pane.AllowDrop)
				return;
			Size ds = SystemInformation.DragSize;
			if (Math.Abs(e.X - _downPoint.X) <= ds.Width && Math.Abs(e.Y - _downPoint.Y) <= ds.Height)
				return;
			_mouseDown = false;
			SDockBay bay = pane.GetParentBay();
			// Drags the page alone, not the whole pane.
			DragDropEffects r = DoDragDrop(_page, DragDropEffects.Move);
			ClearDragState();
			if (bay != null)
				bay.DockRequestHideHelper();
			// どこにも落とされずウィンドウの外で離されたらフローティングします
			Control top = pane.TopLevelControl;
			// Floats only if nothing accepted the drop, the drag began inside a bay, the page is
			// still in the same pane, the pane is not fixed, and the cursor is outside the
			// top-level window.
			if (r == DragDropEffects.None && bay != null && pane.Equals(_page.Parent) && !pane.IsFixedPane
				&& top != null && !top.Bounds.Contains(Cursor.Position))
				pane.FloatPage(_page, Cursor.Position);
		}

		protected override void OnQueryContinueDrag(QueryContinueDragEventArgs e)
		{
			base.OnQueryContinueDrag(e);
			SDockDummyForm.ShowPreview(_page.Pane, _helpers, _helperBay);
		}

		protected override void OnDragEnter(DragEventArgs e)
		{
			base.OnDragEnter(e);
			// Enter and over both forward, so the pane updates its drop feedback from the first
			// event.
			if (_page.Pane != null) _page.Pane.DoDragOverPane(e);
		}

		protected override void OnDragOver(DragEventArgs e)
		{
			base.OnDragOver(e);
			if (_page.Pane != null) _page.Pane.DoDragOverPane(e);
		}

		protected override void OnDragDrop(DragEventArgs e)
		{
			base.OnDragDrop(e);
			DoOnDragDrop(e);
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);
			SDockPane pane = _page.Pane;
			if (pane != null && pane.UseToolTip && pane.ToolTip != null)
				pane.ToolTip.SetToolTip(this, string.IsNullOrEmpty(_page.ToolTipText) ? _page.Text : _page.ToolTipText);
		}

		protected override void OnMouseHover(EventArgs e)
		{
			base.OnMouseHover(e);
			SDockPane pane = _page.Pane;
			// int.MinValue means no stop time is recorded. The unchecked difference stays correct
			// across TickCount wrap: a stop at int.MaxValue - 10 and a current value of
			// int.MinValue + 20 give 31 ms.
			if (pane != null && pane.HideStatus == SDockHideStatus.Hiding && pane.AlwaysHoverAutoShow
				&& (pane.AutoShowStopTick == int.MinValue || unchecked(Environment.TickCount - pane.AutoShowStopTick) > pane.AutoShowInterval))
				pane.SelectTab(_page);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (Width < 2 || Height < 2) return;
			Graphics g = e.Graphics;
			SDockPane pane = _page.Pane;
			// Any hide status other than None counts as hiding.
			bool hiding = pane != null && pane.HideStatus != SDockHideStatus.None;
			Rectangle r = ClientRectangle;
			if (hiding && pane.UseGradientBar)
			{
				if (_brushHiding == null)
					_brushHiding = new LinearGradientBrush(r, pane.ButtonColor1, pane.ButtonColor2, Vertical ? LinearGradientMode.Horizontal : LinearGradientMode.Vertical);
				g.FillRectangle(_brushHiding, r);
			}
			else
			{
				// Only a selected tab in a shown pane keeps plain BackColor; other tabs get the
				// color MargeColor derives from BackColor, the line color and 0.15.
				Color back = _isSelected && !hiding ? BackColor : SDockDummyForm.MargeColor(BackColor, _lineColor, 0.15);
				using (SolidBrush b = new SolidBrush(back))
					g.FillRectangle(b, r);
			}
			using (Pen p = new Pen(_lineColor))
				g.DrawRectangle(p, 0, 0, Width - 1, Height - 1);
			if (_isSelected)
			{
				using (Pen p = new Pen(_activeColor, 2))
				{
					// The 2 px active line sits on the edge named by Alignment; Top and any other
					// value use the top edge.
					switch (_alignment)
					{
						case SDockDirection.Bottom: g.DrawLine(p, 0, Height - 1, Width, Height - 1); break;
						case SDockDirection.Left: g.DrawLine(p, 1, 0, 1, Height); break;
						case SDockDirection.Right: g.DrawLine(p, Width - 1, 0, Width - 1, Height); break;
						default: g.DrawLine(p, 0, 1, Width, 1); break;
					}
				}
			}
			int pos = Padding.Left;
			Image img = TitleImage;
			if (img != null)
			{
				// The image is centred across the tab's thickness and placed at pos along its
				// length.
				Rectangle ir = Vertical ? new Rectangle((Width - 16) / 2, pos, 16, 16) : new Rectangle(pos, (Height - 16) / 2, 16, 16);
				g.DrawImage(img, ir);
				pos += 18;
			}
			if (!ShowText) return;
			// Hidden panes use the pane's title brush; otherwise a brush is made from this tab's
			// ForeColor.
			Brush tb = hiding && pane != null ? (Brush)pane.ForeColor2Brush : null;
			using (SolidBrush own = new SolidBrush(ForeColor))
			using (StringFormat sf = new StringFormat(StringFormatFlags.NoWrap))
			{
				sf.Trimming = StringTrimming.EllipsisCharacter;
				sf.LineAlignment = StringAlignment.Center;
				RectangleF tr = new RectangleF(pos, 0, Width - pos, Height);
				if (Vertical)
				{
					// 縦のタブは90度回して上から下へ書きます
					g.TranslateTransform(Width, 0);
					g.RotateTransform(90);
					tr = new RectangleF(pos, 0, Height - pos, Width);
				}
				g.DrawString(_page.Text, Font, tb ?? own, tr, sf);
				// Resets the transform so nothing drawn later on this Graphics is rotated.
				g.ResetTransform();
			}
		}

		public SDockTabPage GetTabPage()
		{
			return _page;
		}

		public SDockPane GetPane()
		{
			return _page.Pane;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing) ClearBrushHiding();
			base.Dispose(disposing);
		}
	}
}
