/*
 * Holds one page's content as a Panel and owns the SDockTabButton that draws its title; the page
 * creates that button and disposes it along with itself. Changing text, image, icon or display
 * style repaints the button and asks the containing pane to lay out again, unless the pane's
 * UpdateDepth is above zero. Font, fore color and context menu are copied to the button when they
 * change. Alignment, colors and tab padding live on the button itself, and the page only forwards
 * them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Norterex.Controls
{
	/// <summary>
	/// SDockPaneの一枚のタブページです。タイトルはペインのタブ列に置かれるButtonが描きます。
	/// </summary>
	[ToolboxItem(false)]
	public class SDockTabPage : Panel, ISDockReferral
	{
		private SDockTabButton _button;
		private string _keyword = "";
		private string _toolTipText = "";
		private Image _image;
		private Icon _icon;
		private Image _iconImage;
		private ToolStripItemDisplayStyle _displayStyle = ToolStripItemDisplayStyle.Text;
		private bool _isDisposableContextMenuStrip;

		public SDockTabPage()
		{
			// Created in the constructor; every property that forwards to the button relies on it.
			_button = new SDockTabButton(this);
		}

		public SDockTabPage(string text) : this()
		{
			// Name is set too, so the collection's string-key lookups find the page by this text.
			this.Name = text;
			this.Text = text;
		}

		[Browsable(false)]
		public SDockTabButton Button
		{
			get { return _button; }
		}

		[Browsable(false)]
		public SDockPane Pane
		{
			get { return Parent as SDockPane; }
		}

		[Browsable(false)]
		public Control FirstChild
		{
			// The first child control, or null when the page is empty.
			get { return Controls.Count > 0 ? Controls[0] : null; }
		}

		/// <summary>ページを識別する文字列です。レイアウトの保存と復元に使われます。</summary>
		[DefaultValue("")]
		public string Keyword
		{
			get { return _keyword; }
			set { _keyword = value; }
		}

		[Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public override string Text
		{
			get { return base.Text; }
			set
			{
				base.Text = value;
				RelayoutTitle();
			}
		}

		[DefaultValue("")]
		public string ToolTipText
		{
			get { return _toolTipText; }
			set { _toolTipText = value; }
		}

		[DefaultValue(null)]
		public Image Image
		{
			get { return _image; }
			set
			{
				_image = value;
				RelayoutTitle();
			}
		}

		/// <summary>タイトルに描くアイコンです。設定されている間はImageより優先します。</summary>
		[DefaultValue(null)]
		public Icon Icon
		{
			get { return _icon; }
			set
			{
				_icon = value;
				// Converted once per set so layout and painting reuse the same bitmap; a null icon
				// clears it.
				_iconImage = value != null ? value.ToBitmap() : null;
				RelayoutTitle();
			}
		}

		/// <summary>Iconを一度だけ変換した画像です（タブの配置と描画のたびに作り直さないため）。</summary>
		internal Image IconImage
		{
			get { return _iconImage; }
		}

		[DefaultValue(typeof(ToolStripItemDisplayStyle), "Text")]
		public ToolStripItemDisplayStyle DisplayStyle
		{
			get { return _displayStyle; }
			set
			{
				_displayStyle = value;
				RelayoutTitle();
			}
		}

		/// <summary>trueの時、ページの破棄と一緒にContextMenuStripも破棄します。</summary>
		[DefaultValue(false)]
		public bool IsDisposableContextMenuStrip
		{
			get { return _isDisposableContextMenuStrip; }
			set { _isDisposableContextMenuStrip = value; }
		}

		[Browsable(false)]
		public Padding TabPadding
		{
			// Padding is stored on the button, which reads it in GetTitleLength.
			get { return _button.Padding; }
			set { _button.Padding = value; }
		}

		[Browsable(false)]
		public SDockDirection Alignment
		{
			get { return _button.Alignment; }
			set
			{
				_button.Alignment = value;
				_button.Invalidate();
			}
		}

		[Browsable(false)]
		public Color LineColor
		{
			get { return _button.LineColor; }
			set
			{
				_button.LineColor = value;
				_button.Invalidate();
			}
		}

		[Browsable(false)]
		public Color ActiveColor
		{
			get { return _button.ActiveColor; }
			set
			{
				_button.ActiveColor = value;
				_button.Invalidate();
			}
		}

		private void RelayoutTitle()
		{
			// Guards calls made before the constructor body has created the button.
			if (_button == null) return;
			_button.Invalidate();
			SDockPane pane = Pane;
			// While the pane's UpdateDepth is above zero only the button repaints and no pane
			// layout is requested.
			if (pane != null && pane.UpdateDepth == 0)
				pane.PerformLayout();
		}

		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);
			// The button sits in the pane, not inside this page, so it does not pick up the page's
			// font, color or menu by itself.
			_button.Font = Font;
		}

		protected override void OnForeColorChanged(EventArgs e)
		{
			base.OnForeColorChanged(e);
			_button.ForeColor = ForeColor;
		}

		protected override void OnContextMenuStripChanged(EventArgs e)
		{
			base.OnContextMenuStripChanged(e);
			_button.ContextMenuStrip = ContextMenuStrip;
		}

		public SDockTabPage GetTabPage()
		{
			return this;
		}

		public SDockPane GetPane()
		{
			return Pane;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// The context menu is disposed only when the flag is set.
				if (_isDisposableContextMenuStrip && ContextMenuStrip != null)
					ContextMenuStrip.Dispose();
				if (_button != null) _button.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
