/*
 * Draws the title strip of the parent pane: a gradient or flat background, the selected page's
 * image and text trimmed before the leftmost visible button, and up to three small buttons laid
 * out from the right edge. A left press followed by a move beyond the system drag size drags the
 * whole pane. While the drag runs, each query step shows a preview built from the helpers given to
 * SetHelper, and afterwards the drag state and the bay's helpers are cleared. The pane is found
 * only through Parent, so outside an SDockPane the bar neither paints its own content nor drags.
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
	/// SDockPaneの上部のバーです。選択ページのタイトルと、ツール・ピン(四隅に隠す)・閉じるの
	/// ボタンを持ち、ドラッグでペインごと移動・ドック・フローティングします。
	/// </summary>
	[ToolboxItem(false)]
	internal sealed class SDockTabBar : Control
	{
		/// <summary>
		/// The tool button is also a ButtonPin, set up in the constructor as a bare triangle
		/// pointing down.
		/// </summary>
		private ButtonPin _buttonPin, _buttonTool;
		private ButtonSimbol _buttonClose;
		/// <summary>
		/// Flat fill used by OnPaint when the pane has no gradient bar; OnPaint reads this field,
		/// not BackColor.
		/// </summary>
		private Color _backColorTemp = SystemColors.Control;
		/// <summary>
		/// Cached brush sized to ClientRectangle when it was built; it is dropped on resize and
		/// when ButtonColor1 or ButtonColor2 is set, then rebuilt on the next paint.
		/// </summary>
		private LinearGradientBrush _brushGradient;
		/// <summary>
		/// _mouseDown is true only from a left press until mouse up or the start of a drag.
		/// </summary>
		private bool _useClose = true, _canHide, _mouseDown;
		private SDockHideStatus _hideStatus;
		private Point _downPoint;
		private List<Button> _helpers;
		private SDockBay _helperBay;
		private Image _image;

		public SDockTabBar()
		{
			// Not selectable, so clicking the bar does not move focus away from the pane's
			// content.
			SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.Selectable, false);
			_buttonPin = new ButtonPin();
			_buttonTool = new ButtonPin();
			_buttonClose = new ButtonSimbol();
			_buttonClose.Text2 = "×";
			_buttonTool.Direction = ButtonPin.PinDirection.Bottom;
			_buttonTool.TopType = ButtonPin.PinTopType.Triangle;
			_buttonTool.BodyType = ButtonPin.PinBodyType.None;
			_buttonPin.SetDirection(ButtonPin.PinDirection.Bottom, ButtonPin.PinBodyType.Draw);
			// The pin gets two rotation entries, down with a drawn body and left with a filled
			// body, the first matching its starting direction.
			_buttonPin.Rotation.Add(new ButtonPin.PinRotation(ButtonPin.PinDirection.Bottom, ButtonPin.PinBodyType.Draw));
			_buttonPin.Rotation.Add(new ButtonPin.PinRotation(ButtonPin.PinDirection.Left, ButtonPin.PinBodyType.Fill));
			foreach (Button b in new Button[] { _buttonTool, _buttonPin, _buttonClose })
			{
				b.FlatStyle = FlatStyle.Flat;
				b.FlatAppearance.BorderSize = 0;
				b.TabStop = false;
				// The 14 px size is only a start; DoLayout resizes the buttons to the bar height.
				b.Size = new Size(14, 14);
			}
			Controls.AddRange(new Control[] { _buttonTool, _buttonPin, _buttonClose });
			// Changing Height raises a resize, which runs DoLayout through OnResize.
			Height = 18;
		}

		internal ButtonPin ButtonPin { get { return _buttonPin; } }
		internal ButtonPin ButtonTool { get { return _buttonTool; } }
		internal ButtonSimbol ButtonClose { get { return _buttonClose; } }

		private SDockPane Pane
		{
			// Null while the bar is not inside an SDockPane; every caller checks this.
			get { return Parent as SDockPane; }
		}

		/// <summary>バーの背景色(グラデーションを使わない時)</summary>
		internal Color BackColorTemp
		{
			get { return _backColorTemp; }
			set
			{
				_backColorTemp = value;
				// BackColor is set as well, so the base background matches the flat fill.
				BackColor = value;
			}
		}

		internal Color ButtonColor1
		{
			set
			{
				_buttonPin.ColorFace1 = _buttonTool.ColorFace1 = _buttonClose.ColorFace1 = value;
				// The gradient in OnPaint takes its colors from the pane, so this only forces the
				// brush to be rebuilt.
				ClearGradientBrush();
			}
		}

		internal Color ButtonColor2
		{
			set
			{
				_buttonPin.ColorFace2 = _buttonTool.ColorFace2 = _buttonClose.ColorFace2 = value;
				ClearGradientBrush();
			}
		}

		internal Color ButtonShadow
		{
			set { _buttonPin.ColorShadow = _buttonTool.ColorShadow = _buttonClose.ColorShadow = value; }
		}

		internal bool UseShadow
		{
			set
			{
				// A half-pixel shadow offset when on, none when off.
				SizeF s = value ? new SizeF(0.5f, 0.5f) : new SizeF(0, 0);
				_buttonPin.ShadowDepth = _buttonTool.ShadowDepth = _buttonClose.ShadowDepth = s;
			}
		}

		internal LinearGradientMode GradientMode
		{
			set { _buttonPin.GradientMode = _buttonTool.GradientMode = _buttonClose.GradientMode = value; }
		}

		internal Color ActiveColor
		{
			set
			{
				_buttonPin.FlatAppearance.MouseOverBackColor = _buttonTool.FlatAppearance.MouseOverBackColor =
					_buttonClose.FlatAppearance.MouseOverBackColor = value;
			}
		}

		internal Color MouseDownButtonColor
		{
			set
			{
				_buttonPin.FlatAppearance.MouseDownBackColor = _buttonTool.FlatAppearance.MouseDownBackColor =
					_buttonClose.FlatAppearance.MouseDownBackColor = value;
			}
		}

		internal bool ButtonUseClose
		{
			get { return _useClose; }
			set
			{
				_useClose = value;
				// Relayout keeps the current hide setting.
				DoLayout(_canHide);
			}
		}

		internal bool CanHide
		{
			get { return _canHide; }
			set
			{
				_canHide = value;
				DoLayout(value);
			}
		}

		internal SDockHideStatus HideStatus
		{
			get { return _hideStatus; }
			set
			{
				_hideStatus = value;
				// Only repaints; the drag guard reads the pane's own HideStatus, not this one.
				Invalidate();
			}
		}

		/// <summary>ボタンを右から 閉じる・ピン・ツール の順に並べます。</summary>
		internal void DoLayout(bool canHide)
		{
			// Stored so later relayouts from OnResize reuse the same setting.
			_canHide = canHide;
			_buttonClose.Visible = _useClose;
			_buttonPin.Visible = canHide;
			// Button side is the bar height minus 4, at least 8: a bar of height 18 gives 14 px
			// buttons.
			int bs = Math.Max(8, Height - 4);
			// Buttons are placed leftward from 2 px inside the right edge with a 1 px gap. With
			// width 200 and height 18, close lands at x 183, pin at 168 and tool at 153, each at y
			// 2.
			int x = Width - 2;
			foreach (Button b in new Button[] { _buttonClose, _buttonPin, _buttonTool })
			{
				// A hidden button takes no slot, so the buttons after it move right.
				if (!b.Visible) continue;
				x -= bs + 1;
				b.Bounds = new Rectangle(x, (Height - bs) / 2, bs, bs);
			}
		}

		/// <summary>選択ページのタイトルと画像を表示します。</summary>
		internal void SetValues(SDockTabPage tp)
		{
			// A null page clears both the title and the image.
			string text = tp != null ? tp.Text : "";
			Image img = tp == null ? null : tp.IconImage ?? tp.Image;
			// Repaints only when the text or the image reference has changed.
			if (text != Text || img != _image)
			{
				Text = text;
				_image = img;
				Invalidate();
			}
		}

		internal void ClearGradientBrush()
		{
			if (_brushGradient != null) _brushGradient.Dispose();
			_brushGradient = null;
		}

		internal void SetHelper(List<Button> helpers, SDockBay bay)
		{
			// Kept only for the drag preview; ClearDragState nulls them again.
			_helpers = helpers;
			_helperBay = bay;
		}

		internal void ClearDragState()
		{
			_mouseDown = false;
			_helpers = null;
			_helperBay = null;
			// Also hides the shared preview form.
			SDockDummyForm.HidePreview();
		}

		protected override void OnResize(EventArgs e)
		{
			ClearGradientBrush();
			DoLayout(_canHide);
			base.OnResize(e);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (e.Button == MouseButtons.Left)
			{
				_mouseDown = true;
				// Stored in client coordinates to measure the drag threshold in OnMouseMove.
				_downPoint = e.Location;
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
			SDockPane pane = Pane;
			// A drag starts only after a left press, inside a pane that is not in any hidden state
			// and that allows drop.
			if (!_mouseDown || pane == null || pane.HideStatus != SDockHideStatus.None || !pane.AllowDrop)
				return;
			Size ds = SystemInformation.DragSize;
			// Both axes must stay within the system drag size to keep waiting: with a 4×4 drag
			// size, a move of 3 px right and 2 px down returns here, a move of 5 px right starts
			// the drag.
			if (Math.Abs(e.X - _downPoint.X) <= ds.Width && Math.Abs(e.Y - _downPoint.Y) <= ds.Height)
				return;
			// Cleared before the blocking DoDragDrop so moves after the drop cannot start a second
			// drag.
			_mouseDown = false;
			// Read before the drag so the helpers of the bay the drag began in can be hidden
			// afterwards.
			SDockBay bay = pane.GetParentBay();
			// DoDragDrop blocks until the drop or cancel and returns None when no target accepted
			// the pane.
			DragDropEffects r = DoDragDrop(pane, DragDropEffects.Move);
			ClearDragState();
			if (bay != null)
				bay.DockRequestHideHelper();
			// Cursor.Position is in screen coordinates, as are the top-level window's Bounds, so
			// the two can be compared directly.
			Control top = pane.TopLevelControl;
			// どこにも落とされずウィンドウの外で離されたらペインごとフローティングします
			if (r == DragDropEffects.None && pane.CanFloat && top != null && !top.Bounds.Contains(Cursor.Position))
				pane.FloatThis(Cursor.Position);
		}

		protected override void OnQueryContinueDrag(QueryContinueDragEventArgs e)
		{
			base.OnQueryContinueDrag(e);
			// Runs repeatedly during the drag, so the preview follows the current helpers and bay.
			SDockDummyForm.ShowPreview(Pane, _helpers, _helperBay);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			SDockPane pane = Pane;
			// A LinearGradientBrush cannot be built on an empty rectangle, so tiny sizes skip
			// painting.
			if (pane == null || Width < 2 || Height < 2) return;
			Graphics g = e.Graphics;
			if (pane.UseGradientBar)
			{
				if (_brushGradient == null)
					_brushGradient = new LinearGradientBrush(ClientRectangle, pane.ButtonColor1, pane.ButtonColor2, LinearGradientMode.Horizontal);
				g.FillRectangle(_brushGradient, ClientRectangle);
			}
			else
			{
				using (SolidBrush b = new SolidBrush(_backColorTemp))
					g.FillRectangle(b, ClientRectangle);
			}
			int x = 2;
			if (_image != null)
			{
				// The 16 px image is centred vertically; with height 18 it is drawn at y 1, and
				// the text starts 18 px further right.
				g.DrawImage(_image, new Rectangle(x, (Height - 16) / 2, 16, 16));
				x += 18;
			}
			// The text ends at the leftmost visible button; in the layout example above that is x
			// 153.
			int right = Width - 2;
			foreach (Button b in new Button[] { _buttonTool, _buttonPin, _buttonClose })
				if (b.Visible) right = Math.Min(right, b.Left);
			using (StringFormat sf = new StringFormat(StringFormatFlags.NoWrap))
			{
				sf.Trimming = StringTrimming.EllipsisCharacter;
				sf.LineAlignment = StringAlignment.Center;
				// The text brush depends on whether the pane holds focus; both brushes belong to
				// the pane and are not disposed here.
				g.DrawString(Text, Font, pane.ContainsFocus ? pane.ForeColor2Brush : pane.ForeColor2BrushInActive,
					new RectangleF(x, 0, Math.Max(0, right - x), Height), sf);
			}
		}

		protected override void Dispose(bool disposing)
		{
			// Only the cached brush is freed here; the buttons are child controls and are released
			// by the base Dispose.
			if (disposing) ClearGradientBrush();
			base.Dispose(disposing);
		}
	}
}
