/*
 * Shows a single shared, borderless, topmost form that never takes focus, previewing in
 * translucent colour where a dragged pane would dock. The form is created lazily, reused across
 * drags, rebuilt if disposed and hidden when no helper button is under the cursor. MargeColor
 * blends two colours channel by channel.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Norterex.Controls
{
	/// <summary>
	/// ドラッグ中にドック先を半透明で示すフォームです。色を混ぜる MargeColor も持ちます。
	/// </summary>
	internal sealed class SDockDummyForm : Form
	{
		private static SDockDummyForm _preview;

		public SDockDummyForm()
		{
			FormBorderStyle = FormBorderStyle.None;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
			TopMost = true;
		}

		protected override bool ShowWithoutActivation
		{
			get { return true; }
		}

		/// <summary>c1をc2へrateの割合だけ近づけた色。rate 0でc1、1でc2です。</summary>
		public static Color MargeColor(Color c1, Color c2, double rate)
		{
			return Color.FromArgb(
				Mix(c1.A, c2.A, rate), Mix(c1.R, c2.R, rate), Mix(c1.G, c2.G, rate), Mix(c1.B, c2.B, rate));
		}

		private static int Mix(int a, int b, double rate)
		{
			// Adds 0.5 before truncating to round; for example a=0, b=255, rate=.5 gives 127.5 +
			// .5 = 128. The clamp keeps rates outside 0..1 within a valid byte.
			return Math.Max(0, Math.Min(255, (int)(a + (b - a) * rate + .5)));
		}

		/// <summary>カーソルの下のヘルパーボタンが示すドック先の領域を表示します。無ければ隠します。</summary>
		internal static void ShowPreview(SDockPane pane, List<Button> helpers, SDockBay bay)
		{
			Button over = null;
			if (pane != null && helpers != null && bay != null)
			{
				foreach (Button b in helpers)
				{
					// When several visible helpers contain the cursor, the last one in the list
					// wins.
					if (b.Visible && b.RectangleToScreen(b.ClientRectangle).Contains(Cursor.Position))
						over = b;
				}
			}
			Rectangle r = over != null ? bay.GetInitPaneRect(pane, over) : Rectangle.Empty;
			// IsEmpty is tested first, so pane is never touched when it is null, since in that
			// case over stays null and r is empty.
			if (r.IsEmpty || !pane.UseDockHelpWindow)
			{
				HidePreview();
				return;
			}
			bay.DoChangeButtonColor(over);
			// The cached form is recreated if something disposed it.
			if (_preview == null || _preview.IsDisposed)
				_preview = new SDockDummyForm();
			_preview.BackColor = MargeColor(bay.TabActiveColor, bay.BackColor, .5);
			// Opacity has a floor of 0.05 so the preview never becomes fully invisible.
			_preview.Opacity = Math.Max(0.05, bay.OpacityDockHelpWindow);
			_preview.Bounds = r;
			if (!_preview.Visible)
				_preview.Show();
		}

		internal static void HidePreview()
		{
			if (_preview != null && !_preview.IsDisposed && _preview.Visible)
				_preview.Hide();
		}
	}
}
