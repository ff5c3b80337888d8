/*
 * Extends the rich text box with a line-number gutter, a line under the caret's line, auto indent
 * that keeps leading tabs, tab stops sized from a space count, a padded formatting rectangle and
 * nestable redraw suppression. The gutter is a second, disabled RichTextBox docked left as a
 * child. SetLeftText refills it with the visible line numbers after vertical scrolls, resizes and
 * ShowLineIndex changes. OnPaint draws the caret line, and WndProc also calls it after base
 * handling of message 0x000f unless the IME flag is set; OnSelectionChanged invalidates only thin
 * strips under the old and new lines. Print renders a character range to a printer page through
 * EM_FORMATRANGE.
 */
namespace Norterex.Controls
{
	using System;
	using System.Windows.Forms;
	using System.Runtime.InteropServices;
	using System.Drawing;
	using System.Drawing.Printing;
	using System.ComponentModel;

	/// <summary>
	/// RichTextBox を拡張します。
	/// </summary>
	public class RichTextBoxEx : RichTextBox,ISupportBeginUpdate
	{
		#region 列挙型、構造体、定数
		internal enum KeyDownState{
			None,
			UpLast,
			IsPressing,
		}

		private struct RECT
		{
			public int Left;        // x position of upper-left corner  
			public int Top;         // y position of upper-left corner  
			public int Right;       // x position of lower-right corner  
			public int Bottom;      // y position of lower-right corner  
		}
		
		private struct CHARRANGE
		{
			public int cpMin;         // First character of range (0 for start of doc)  
			public int cpMax;         // Last character of range (-1 for end of doc)  
		}
		
		/// <summary>
		/// Print copies this into unmanaged memory for EM_FORMATRANGE, so its field order must
		/// match the native structure.
		/// </summary>
		private struct FORMATRANGE
		{
			public IntPtr hdc;               // Actual DC to draw on  
			public IntPtr hdcTarget;         // Target DC for determining text formatting  
			public RECT rc;                 // Region of the DC to draw to (in twips)  
			public RECT rcPage;             // Region of the whole DC (page size) (in twips)  
			public CHARRANGE chrg;          // Range of text to draw (see earlier declaration)  
		}

		/// <summary>
		///  WM_USER定数を示します。
		/// </summary>
		const uint WM_USER = 0x400;
		/// <summary>
		/// EM_SETLANGOPTIONS定数を示します。
		/// </summary>
		private const uint EM_SETLANGOPTIONS = WM_USER + 120;
		/// <summary>
		/// 1145 is WM_USER + 121, the message after EM_SETLANGOPTIONS.
		/// </summary>
		const uint EM_GETLANGOPTIONS = 1145;
		const uint IMF_DUALFONT = 0x0080;
		const int EM_SETTABSTOPS = 0x00CB;
		/// <summary>
		/// Get and set the formatting rectangle; both are sent through the APIRect overload of
		/// SendMessage.
		/// </summary>
		const int GetRect = 0x00B2;
		const int SetRect = 0x00B3;
		const int EM_SCROLL = 0x00B5;
		const uint EM_GETTHUMB = 0x00BE;
		/// <summary>
		/// Converts hundredths of an inch, the unit of PrintPageEventArgs bounds, to twips: 1440
		/// per inch divided by 100.
		/// </summary>
		const double anInch = 14.4;
		/// <summary>
		/// 1081 is WM_USER + 57.
		/// </summary>
		const int EM_FORMATRANGE = 1081;

		[DllImport("user32.dll", EntryPoint = "SendMessageA")]
		private static extern uint SendMessageA(IntPtr hWnd, uint wMsg, uint wParam, uint lParam);
		[DllImport("User32.dll")]
		private static extern IntPtr SendMessage(IntPtr hWnd,int msg,int wParam,int[] lParam);
		/// <summary>
		/// lParam にリッチテキストボックスコントロールの表示位置を示す RECT 構造体へのポインタを指定します。 
		/// </summary>
		[DllImport("user32.dll", SetLastError = true)]
		private static extern int SendMessage(IntPtr hwnd, int msg, IntPtr wParam, ref APIRect lParam);
		/// <summary>
		/// Pointer overload used by Print to pass the marshalled FORMATRANGE.
		/// </summary>
		[DllImport("USER32.dll")]
		private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wp, IntPtr lp);

		/// <summary>
		/// Managed form of the formatting rectangle; the Width and Height setters move Right or
		/// Bottom and keep Left and Top fixed.
		/// </summary>
		protected struct APIRect
		{
			public int Left;
			public int Top;
			public int Right;
			public int Bottom;
			public int Width
			{
				get
				{
					return this.Right - this.Left;
				}
				set
				{
					this.Right = this.Left + value;
				}
			}
			public int Height
			{
				get
				{
					return this.Bottom - this.Top;
				}
				set
				{
					this.Bottom = this.Top + value;
				}
			}
		}

		#endregion

		#region メンバ変数
		#region フィールド
		/// <summary>
		/// Vスクロールの通知を受け取るか否か
		/// </summary>
		private bool _suspendScroll;
		/// <summary>
		/// カーソル周辺の線を表示するペン
		/// </summary>
		private Pen _penTrack;
		/// <summary>
		/// タブ１つあたりのスペースの個数。
		/// </summary>
		private int _tabSpaceLength;
		/// <summary>
		/// Width of one tab stop, computed by TabSpaceLength from the space count and the font
		/// size.
		/// </summary>
		private int _tabWidth;
		/// <summary>
		/// 自動字下げを行うかどうか
		/// </summary>
		private bool _autoIndent;
		/// <summary>
		/// 左余白の長さ（文字数で）
		/// </summary>
		private float _paddingLeftCount;
		/// <summary>
		/// 上余白の長さ（文字数で）
		/// </summary>
		private int _paddingTopCount;
		/// <summary>
		/// Padding構造体
		/// </summary>
		private Padding _padding;
		/// <summary>
		/// trackLineを表示するかどうか
		/// </summary>
		private bool _showTrackLine;
		/// <summary>
		/// 行番号を表示するかどうか
		/// </summary>
		private bool _showLineIndex;
		/// <summary>
		/// 行の高さ
		/// </summary>
		private int _lineHeight;
		/// <summary>
		/// Line the caret was on at the last selection change, so its strip can be invalidated once
		/// the caret leaves it.
		/// </summary>
		private int _lineBuf;
		/// <summary>
		/// 線を描画する領域の長方形
		/// </summary>
		private Rectangle _rectBuf;
		/// <summary>
		/// Offset from a line's top to just below it: Font.Height × 1.15 + 1, rounded up.
		/// </summary>
		private int _lineHeightForPaint;
		/// <summary>
		/// Depth of nested BeginUpdate calls; redraw is switched back on only when it returns to
		/// zero.
		/// </summary>
		private int _updateCount;
		/// <summary>
		/// IME入力中かどうか
		/// </summary>
		private bool _isUsingIME;
		#endregion
		#region コンポーネント
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Gutter that shows the line numbers; InitializeComponent adds it to Controls.
		/// </summary>
		private RichTextBox _leftText;	
		#endregion
		#endregion

		public RichTextBoxEx()
		{
			this._suspendScroll = false;
			this._paddingLeftCount = 0f;
			this._paddingTopCount = 0;
			this._padding = new Padding(0);
			this.SuspendLayout();
			this.InitializeComponent();
			// The border is set before BeginUpdate creates the handle: changing it afterwards
			// recreates the window, and Mono leaves the old one on screen.
			this.BorderStyle = BorderStyle.None;
			// Brackets the remaining setup so the settings below do not repaint one by one;
			// reading Handle inside creates the window.
			this.BeginUpdate();
			this.HideSelection = true;
			this._showLineIndex = false;
			this.SetLeftTextBox();
			this.AcceptsTab = true;
			this.AutoWordSelection = true;
			this.AllowDrop = true;
			this.WordWrap = false;
			// Assigning the same font runs the overridden setter, which computes the line heights,
			// passes the font to the gutter and sends the language options.
			this.Font = this.Font;
			// The pen must exist before ColorTrack or any painting is used; the gutter numbers
			// share its color.
			this._penTrack = new Pen(SystemColors.HotTrack);
			this._leftText.ForeColor = this._penTrack.Color;
			this.AutoIndent = true;
			// Set after the font so the tab width is computed from it.
			this.TabSpaceLength = 4;
			this.ShowTrackLine = true;
			this.EndUpdate();
			this.ResumeLayout(false);
		}

		/// <summary>
		/// カーソル行を示す線と行番号の色を取得/設定します。
		/// </summary>
		[DefaultValue("LightSteelBlue")]
		public Color ColorTrack
		{
			get
			{
				return this._penTrack.Color;
			}
			set
			{
				this._penTrack.Color = value;
				if(this._leftText != null)
				{
					this._leftText.ForeColor = value;
				}
			}
		}
		/// <summary>
		/// タブが選ばれた際に挿入される空白の個数を取得/設定します。
		/// </summary>
		public int TabSpaceLength
		{
			get
			{
				return this._tabSpaceLength;
			}
			set
			{
				// Ignored for zero, negative or no font. Otherwise the tab width is value ×
				// (int)(Font.Size × 0.75): 4 spaces at 9 pt give 4 × 6 = 24, so the 32 stops fall
				// at 24, 48, … 768.
				if(value > 0 && this.Font != null)
				{
					this._tabSpaceLength = value;
					this._tabWidth = value * (int)(this.Font.Size*72f/96f);
					int[] tabs = new int[32];
					for(int i=0;i<32;i++)
					{
						tabs[i] = (this._tabWidth)*(i+1);
					}
					// SelectionTabs applies only to the selection, so all text is selected, then
					// the caret returns to its start offset with an empty selection.
					int begin = this.SelectionStart;
					this.SelectAll();
					this.SelectionTabs = tabs;
					this.Select(begin,0);
				}
			}
		}
		public bool ShouldSerializeTabSpaceLength()
		{
			return (this.TabSpaceLength != 4)? true:false;
		}
		/// <summary>
		/// Trueに設定された際に自動字下げを行うかどうかを取得/設定します。
		/// </summary>
		[DefaultValue(true)]
		public bool AutoIndent
		{
			get
			{
				return this._autoIndent;
			}
			set
			{
				this._autoIndent = value;
			}
		}
		/// <summary>
		///  現在カーソルがある行数を 0 ベースで取得します。
		/// </summary>
		[Browsable(false)]
		private int LineIndex{get{return this.GetLineFromCharIndex(this.SelectionStart);}}
		protected override Size DefaultSize
		{
			get
			{
				return new Size(500,300);
			}
		}
		/// <summary>
		/// 指定したフォントを格納します。
		/// <seealso cref="Control.Font"/>
		/// </summary>
		public override Font Font
		{
			get
			{
				return base.Font;
			}
			set
			{
				base.Font = value;
				if(this._leftText != null)
				{
					this._leftText.Font = value;
				}
				// _lineHeight, the measured height of one character plus 2, only gates the gutter
				// count in SetLeftText; painting uses _lineHeightForPaint, where Font.Height 12
				// gives ceil(14.8) = 15.
				var size = TextRenderer.MeasureText("#",value);
				this._lineHeight = size.Height+2;
				this._lineHeightForPaint = (int)Math.Ceiling(this.Font.Height*1.15+1);
				this.SetNoAutoFont();
			}
		}

		/// <summary>
		/// Sends EM_GETLANGOPTIONS, then EM_SETLANGOPTIONS with the IMF_DUALFONT bit cleared from
		/// temp.
		/// </summary>
		private void SetNoAutoFont()
		{
			uint temp = 0;
			SendMessageA(this.Handle, EM_GETLANGOPTIONS, 0, temp);
			temp &= ~IMF_DUALFONT;
			SendMessageA(this.Handle, EM_SETLANGOPTIONS, 0, temp);
		}
		/// <summary>
		/// 左余白を格納する。
		/// </summary>
		[Browsable(false)]
		private float PaddingLeftCount
		{
			get
			{
				return this._paddingLeftCount;
			}
			set
			{
				this._paddingLeftCount = value;
				// Converts characters to pixels with the same 0.75 factor as the tab width: 6
				// characters at 9 pt give 40 (40.5 truncated).
				this._padding.Left = (int)(value*Font.Size*72f/96f);
				// The gutter is resized only while line numbers are shown, which is why
				// ShowLineIndex sets its flag before calling here.
				if(this._leftText != null && this._showLineIndex){
					this._leftText.Width = Math.Max(this._padding.Left,0);
				}
				this.SetPadding(this._padding);
			}
		}
		public bool ShouldSerializePaddingLeftCount()
		{
			return (this._paddingLeftCount != 6f)? true:false;
		}
		/// <summary>
		/// 上余白を格納する。
		/// </summary>

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),Browsable(false)]
		private int PaddingTopCount
		{
			get
			{
				return this._paddingTopCount;
			}
			set
			{
				this._paddingTopCount = value;
				// Top padding is the count times the whole point size, without the 0.75 factor
				// used on the left.
				this._padding.Top = value * (int) Font.Size ;
				this.SetPadding(this._padding);
			}
		}
		public bool ShouldSerializePaddingTopCount()
		{
			return (this._paddingTopCount != 0)? true:false;
		}

		/// <summary>
		/// Hides the base Padding: the value is kept in _padding and applied as the text formatting
		/// rectangle, not as control padding.
		/// </summary>
		[Browsable(true)]
		public Padding Padding{
			set{
				this._padding = value;
				this.SetPadding(this._padding);
			}
			get{
				return this._padding;
			}
		}
		public bool ShouldSerializePaddint()
		{
			// Padding.All is -1 when the sides differ, so this is true unless all four sides are
			// zero.
			return(this._padding.All != 0)?true:false;
		}
		/// <summary>
		///  wParam の値に関係なく現在のコントロールの書式設定矩形を Padding 構造体として取得します。 
		/// </summary>
		/// <returns></returns>
		private Padding GetPadding()
		{
			// Reads the formatting rectangle and turns it into distances from the client edges: in
			// a 500-pixel-wide client with Right at 480, the right padding is 20.
			APIRect r = new APIRect();
			SendMessage(this.Handle, GetRect, IntPtr.Zero, ref r);
			Size c = this.ClientSize;
			return new Padding(r.Left, r.Top, c.Width - r.Right, c.Height - r.Bottom);
		}
		/// <summary>
		/// 書式設定に使われる矩形を指定します。
		/// </summary>
		/// <param name="value"></param>
		private void SetPadding(Padding value)
		{
			// Inverse of GetPadding: left padding 40 in a 500-wide client gives a rectangle from x
			// 40 to 500. It depends on the current ClientSize, so OnResize calls it again.
			APIRect r = new APIRect();
			r.Left = value.Left;
			r.Top = value.Top;
			Size c = this.ClientSize;
			r.Right = c.Width - value.Right;
			r.Bottom = c.Height - value.Bottom;
			SendMessage(this.Handle, SetRect, IntPtr.Zero, ref r);
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new float ZoomFactor{
			get{
				return base.ZoomFactor;
			}
			// Assignments are ignored, so the zoom stays at whatever the base control reports.
			set{
				//何もしない
			}
		}
		/// <summary>
		/// カーソルが当たる行を線で囲むかどうかを取得/設定します。
		/// </summary>
		[DefaultValue(true),RefreshProperties(RefreshProperties.Repaint)]
		public bool ShowTrackLine
		{
			get
			{
				return this._showTrackLine;
			}
			set
			{
				this._showTrackLine = value;
				// Repainting is deferred while BeginUpdate is in effect; the final EndUpdate
				// invalidates anyway.
				if(this.UpdateDepth == 0)
				{
					this.Invalidate();
				}
			}
		}
		/// <summary>
		///  行番号が表示されているかどうかを取得/設定します。
		/// </summary>
		[DefaultValue(false),RefreshProperties(RefreshProperties.All)]
		public bool ShowLineIndex
		{
			get
			{
				return this._showLineIndex;
			}
			set
			{
				// Acts only on a change. Showing widens the left padding to 6 characters and fills
				// in the numbers; hiding resets the padding to 0 before the gutter is hidden.
				if(value != this._showLineIndex)
				{
					this._showLineIndex = value;
					if(value)
					{
						this._leftText.Visible = true;
						this.PaddingLeftCount = 6f;
						this.SetLeftText();
					}
					else
					{
						this.PaddingLeftCount = 0f;
						this._leftText.Visible = false;
					}
				}
			}
		}
		#region　 日本語変換処理
		/// <summary>
		/// フォントサイズを文字によって変える機能をオフにする
		/// </summary>
		private void ResetAutoFont()
		{
			// Sends the same messages as SetNoAutoFont.
			uint temp = 0;
			SendMessageA(this.Handle, EM_GETLANGOPTIONS, 0, temp);
			temp &= ~IMF_DUALFONT;
			SendMessageA(this.Handle, EM_SETLANGOPTIONS, 0, temp);
		}
		#endregion
		#region　行、列番号関係
		/// <summary>
		/// 指定された行、列のポインタの位置をCharIndexで取得する
		/// </summary>
		private int GetIndexFromLandC(int line,int col)
		{
			// Returns the first character of the line plus the column, without checking the column
			// against the line's length.
			int tmp = this.GetFirstCharIndexFromLine(line);
			return tmp + col;
		}
		/// <summary>
		/// 行、列の位置を指定された値にセットします。
		/// 範囲外の場合はセットされません。
		/// </summary>
		public void SetSeclectionIndex(int line,int col)
		{
			int tmp = this.GetIndexFromLandC(line,col);
			// The caret moves only for indexes 0 through Text.Length - 1, so the position after
			// the last character is refused, and out-of-range input is ignored without an error.
			if(tmp >=0 && tmp < this.Text.Length)
			{
				this.SelectionStart = tmp;
			}
		}
		/// <summary>
		/// 画面の一番上の行数を返す。
		/// </summary>
		/// <returns></returns>
		private int GetCurrentScrollLine()
		{
			return (int)SendMessageA(this.Handle, EM_GETTHUMB, 0, 0);
		}

		/// <summary>
		/// One-time gutter setup: disabled and read-only so it takes no input, no scroll bars,
		/// docked left in front of the text, with centred lines.
		/// </summary>
		private void SetLeftTextBox()
		{
			this._leftText.BackColor = SystemColors.Control;
			this._leftText.BorderStyle = BorderStyle.None;
			this._leftText.Cursor = Cursors.Arrow;
			this._leftText.DetectUrls = false;
			this._leftText.Dock = DockStyle.Left;
			this._leftText.Enabled = false;
			this._leftText.Location = new System.Drawing.Point(0, 0);
			this._leftText.Name = "_leftText";
			this._leftText.ReadOnly = true;
			this._leftText.ScrollBars = RichTextBoxScrollBars.None;
			this._leftText.Size = new System.Drawing.Size(25, 25);
			this._leftText.TabIndex = 0;
			this._leftText.Text = "";
			this._leftText.Visible = this._showLineIndex;

			this._leftText.BringToFront();
			this._leftText.Width = this._padding.Left-1;
			this._leftText.Font = this.Font;
			this._leftText.SelectAll();
			this._leftText.SelectionAlignment = HorizontalAlignment.Center;
			this._leftText.Select (0,0);
		}

		private void SetLeftText()
		{
			if(this._leftText != null && this._showLineIndex)
			{
				// The top and bottom visible lines come from the characters at the control's
				// top-left corner and at its full height.
				int visibleTop = this.GetCharIndexFromPosition(new Point(0,0));
				int topLineNo = this.GetLineFromCharIndex(visibleTop);
				int visibleBottom = this.GetCharIndexFromPosition(new Point(0,this.Height));
				int bottomLineNo = this.GetLineFromCharIndex(visibleBottom);
				float count = 1;
				if(this._lineHeight>0)
				{
					count = Math.Max(this.Height/this._lineHeightForPaint,bottomLineNo-topLineNo);
				}
				topLineNo++;
				System.Text.StringBuilder sb = new System.Text.StringBuilder();
				for(int i=0;i<count;i++)
				{
					sb.AppendLine((topLineNo++).ToString());
				}
				this._leftText.Text = sb.ToString();
				this._leftText.Font = this.Font;
				this._leftText.SelectAll();
				this._leftText.SelectionAlignment = HorizontalAlignment.Center;
				this._leftText.Select (0,0);
			}
		}
		#endregion

		#region Windowメッセージ処理（イベント検出以外）
		protected override void OnVScroll(EventArgs e)
		{
			// While _suspendScroll is set, both the base VScroll event and the gutter refresh are
			// skipped.
			if(!this._suspendScroll)
			{
				base.OnVScroll (e);
				this.SetLeftText();
			}
		}
		protected override void OnHScroll(EventArgs e)
		{
			if(!this._suspendScroll)
			{
				base.OnHScroll (e);
			}
		}
		protected override void OnSelectionChanged(EventArgs e)
		{
			base.OnSelectionChanged (e);
			// Finds the y position just below the caret's line, using the selection font's height
			// when one is defined and the default paint height otherwise.
			Point nowPt = this.GetPositionFromCharIndex(this.SelectionStart);

			if(this.SelectionFont != null)
			{
				nowPt.Y += (int)Math.Ceiling(this.SelectionFont.Height*1.15+1);
			}
			else
			{
				nowPt.Y += this._lineHeightForPaint;
			}
			// Starts from the strip where the line was last drawn, so that line gets erased.
			Region region = new Region(this._rectBuf); 
			// When the caret has changed lines, also invalidates a 4-pixel strip under the
			// previous line, located from its first character.
			if(this._lineBuf != this.LineIndex)
			{
				Point bufPt = this.GetPositionFromCharIndex(this.GetIndexFromLandC(this._lineBuf,0));
				bufPt.Y+=this._lineHeightForPaint;
				region.Union(new Rectangle(0,bufPt.Y-2,this.Width,4));
			}
			// Remembers the new 4-pixel strip around the new y, and the line it belongs to, for
			// the next change.
			this._rectBuf = new Rectangle(0,nowPt.Y-2,this.Width,4);
			this._lineBuf = this.LineIndex;
			region.Union(this._rectBuf);
			this.Invalidate(region);
		}
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			// The formatting rectangle is stored in client coordinates, so it is rebuilt from
			// _padding for the new size.
			this.SetPadding(this._padding);
			
			if(this._leftText != null)
			{
				this._leftText.Height = this.Height;
			}
			this.SetLeftText();
		}
		protected override void WndProc(ref Message m)
		{
			// Base processing runs first, so the track line is drawn over what the control has
			// just painted.
			base.WndProc (ref m);
			switch(m.Msg)
			{
				// Message 0x010d sets the IME flag and 0x010e clears it.
				case 0x010d:
					this._isUsingIME = true;
					break;
				case 0x010e:
					this._isUsingIME = false;
					break;
				// After message 0x000f, and only while the IME flag is clear, OnPaint draws the
				// track line on a fresh Graphics clipped to the whole client area.
				case 0x000f:
					if(!this._isUsingIME)
					{
						using(Graphics g = this.CreateGraphics())
						{
							OnPaint(new PaintEventArgs(g,this.ClientRectangle));
						}
					}
					break;
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if(this._showTrackLine)
			{
				Point nowPt = this.GetPositionFromCharIndex(this.SelectionStart);
				if(this.SelectionFont != null)
				{
					nowPt.Y += (int)Math.Ceiling(this.SelectionFont.Height*1.15+1);
				}
				else
				{
					nowPt.Y += this._lineHeightForPaint;
				}
				// Draws only when the point under the caret line lies inside the area being
				// painted, as a one-pixel line across the control's width.
				if(e.ClipRectangle.Contains(nowPt))
				{
					this._rectBuf = new Rectangle(0,nowPt.Y,this.Width-1,nowPt.Y);
					e.Graphics.DrawLine(_penTrack,0,nowPt.Y,this.Width-1,nowPt.Y);
				}
			}
		}
		#endregion
		#region 描画抑止
		public void BeginUpdate()
		{
			// Only the outermost call sends message 11 with wParam 0, and nested calls just count:
			// Begin, Begin, End leaves redraw off until the final End.
			if(this._updateCount++ == 0)
			{
				RichTextBoxEx.SendMessageA(this.Handle, 11, 0u, 0u);
			}
		}
		public void EndUpdate()
		{
			// An End without a matching Begin throws instead of letting the count go negative.
			if(this._updateCount == 0)
			{
				throw new InvalidOperationException("BeginUpdate,ResumePaintは同じ回数だけ呼び出す必要があります。");
			}
			if(--this._updateCount == 0)
			{
				// The last End sends message 11 with wParam 1 and invalidates this control and its
				// children, the gutter included.
				RichTextBoxEx.SendMessageA(this.Handle, 11, 1, 0);
				this.Invalidate(true);
			}
		}
		public int UpdateDepth
		{
			get
			{
				return this._updateCount;
			}
		}
		#endregion

		protected override bool ProcessCmdKey(ref Message m, Keys keyData)
		{
			#region 自動字下げ
			// On Enter with text present, repeats the current line's leading tabs, so a line
			// starting with two tabs yields two. Spaces are not counted, nor are tabs after the
			// first other character.
			if(keyData == Keys.Enter && this.Lines.Length>0 && this._autoIndent)
			{
				int nowLineIndex = this.LineIndex;
				string line = this.Lines[nowLineIndex];
				int tabs = 0;
				for(int i=0;i<line.Length;i++)
				{
					if(line[i] == '\t')
					{
						tabs++;
					}
					else
					{
						break;
					}
				}
				if(tabs > 0)
				{
					string indent = new string('\t',tabs);
					// SendKeys.Send queues the tabs, so they are typed after base handling
					// processes the Enter and land at the start of the new line.
					SendKeys.Send(indent);
				}
			}
			#endregion

			return base.ProcessCmdKey (ref m, keyData);
		}
		/// <summary>
		/// Renders characters charFrom to charTo onto the printer page inside its margins and
		/// returns the EM_FORMATRANGE result as an int.
		/// </summary>
		public int Print(int charFrom, int charTo, PrintPageEventArgs e) 
		{  
			// Calculate the area to render and print 
			RECT rectToPrint; 
			// Bounds are in hundredths of an inch, and multiplying by 14.4 gives twips, so a
			// margin of 100 becomes 1440.
			rectToPrint.Top = (int)(e.MarginBounds.Top * RichTextBoxEx.anInch); 
			rectToPrint.Bottom = (int)(e.MarginBounds.Bottom * RichTextBoxEx.anInch); 
			rectToPrint.Left = (int)(e.MarginBounds.Left* RichTextBoxEx.anInch); 
			rectToPrint.Right = (int)(e.MarginBounds.Right * RichTextBoxEx.anInch); 

			// Calculate the size of the page 
			RECT rectPage; 
			rectPage.Top = (int)(e.PageBounds.Top * RichTextBoxEx.anInch); 
			rectPage.Bottom = (int)(e.PageBounds.Bottom * RichTextBoxEx.anInch); 
			rectPage.Left = (int)(e.PageBounds.Left * RichTextBoxEx.anInch); 
			rectPage.Right = (int)(e.PageBounds.Right * RichTextBoxEx.anInch); 

			// The device context is released after the message, so every GetHdc is paired with
			// ReleaseHdc.
			IntPtr hdc = e.Graphics.GetHdc(); 

			FORMATRANGE fmtRange = new FORMATRANGE(); 
			fmtRange.chrg.cpMax = charTo;
			fmtRange.chrg.cpMin = charFrom;
			fmtRange.hdc = hdc;
			// The same DC is used both for drawing and for measuring the layout.
			fmtRange.hdcTarget = hdc;
			fmtRange.rc = rectToPrint;
			fmtRange.rcPage = rectPage;

			// Now print the text to the page 
			IntPtr res = new IntPtr(); 
			// wParam 1 asks the control to render the text, not just measure it.
			IntPtr wparam = new IntPtr(1); 
			IntPtr lparam = new IntPtr(); 
			// The struct is copied into a CoTaskMem block for the call, and the block is freed
			// right after it.
			lparam = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(System.Runtime.InteropServices.Marshal.SizeOf(fmtRange)); 
			System.Runtime.InteropServices.Marshal.StructureToPtr(fmtRange, lparam, false); 
			res = RichTextBoxEx.SendMessage(this.Handle, EM_FORMATRANGE, wparam, lparam); 
			System.Runtime.InteropServices.Marshal.FreeCoTaskMem(lparam); 
			e.Graphics.ReleaseHdc(hdc); 
			return res.ToInt32(); 
		}
		#region コンポーネント デザイナで生成されたコード 
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor. 
		/// </summary> 
		private void InitializeComponent() 
		{ 
			this.components = new System.ComponentModel.Container(); 
			this._leftText = new RichTextBox(); 
			this.SuspendLayout(); 
			// 
			// _leftText 
			// 
			this.Controls.Add(this._leftText);
			this.ResumeLayout(false); 
		} 
		#endregion 
		protected override void Dispose( bool disposing ) 
		{ 
			if( disposing ) 
			{ 
				if(components != null) 
				{ 
					components.Dispose(); 
				} 
			} 
			base.Dispose( disposing ); 
		}
	}
}
