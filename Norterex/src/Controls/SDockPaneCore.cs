/*
 * Implements part of the dock pane's behaviour: ending splitter drags on mouse leave, tooltip and
 * menu captions, layout of the tab strip and content rectangles, tab hit testing, and the
 * page-selection drop-down menu. CalcMainRect works out _rectTabs and _rectMain from the tab
 * alignment, the hide status and the split pad. OnLayout runs it on every layout pass and wraps it
 * in BeginUpdate/EndUpdate when the size has changed. Pages for the selection menu are queued into
 * a reusable item buffer by AddTabToMenu, copied into the menu on first show, pruned on later
 * shows, and reset by ClearMenu. Unless suspended, OnControlAdded and OnControlRemoved route
 * SDockTabPage children through the _tps collection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.Layout;
using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing.Text;
using System.Drawing;
namespace Norterex.Controls
{
	public sealed partial class SDockPane:SDockBase,ISupportBeginUpdate,System.Collections.Generic.IEnumerable<SDockTabPage>
	{
		/// <summary>
		/// Leaving the pane ends any splitter drag. If the auto-show timer is running, Stop/Start
		/// restarts its countdown from the full _timerAutoShowInterval.
		/// </summary>
		protected override void OnMouseLeave(EventArgs e)
		{
			DisposeCursor();
			base.OnMouseLeave(e);
			if(NowDragingSpliter)
			{
				if(_timerAutoShow!=null && _timerAutoShow.Enabled)
				{
					_timerAutoShow.Stop();
					_timerAutoShow.Interval = _timerAutoShowInterval;
					_timerAutoShow.Start();
				}
				NowDragingSpliter = false;
			}
		}
		
		/// <summary>
		/// Each read and write of the drag flag is taken under syncObj. The lock covers only that
		/// single access, so a check followed by a set is not atomic.
		/// </summary>
		private bool NowDragingSpliter
		{
			get 
			{
					bool ret;
                    lock (syncObj)
                    {
                        ret = this._nowDragingSpliter;
                    }
					return ret;
			}
			set 
			{
                lock (syncObj)
                {
                    this._nowDragingSpliter = value;
                }
			}
		}

		/// <summary>
		/// A pane whose root is an SDockPane shares that root's ToolTip. Otherwise it creates its
		/// own, using AutoShowIntervalDef as the automatic delay and a 3000 ms auto-pop. The close
		/// and pin button tips are then set from the current captions, with the access-key suffix
		/// removed.
		/// </summary>
		private void InitializeText(SDockBase root)
		{
			SDockPane p = root as SDockPane;
			if (p == null)
			{
				_toolTip = new ToolTip();
				_toolTip.AutomaticDelay = AutoShowIntervalDef;
				_toolTip.AutoPopDelay = 3000;
			}
			else
			{
				_toolTip = p._toolTip;
			}

			
			_toolTip.SetToolTip(_tabbar.ButtonClose, GetTextWithoutAnb(_textOnClose));
			_toolTip.SetToolTip(_tabbar.ButtonPin, GetTextWithoutAnb(_textOnAutoShow));			
		}

		/// <summary>
		/// Cuts a caption at the first "(&amp;" to drop the access-key part, so "Close(&amp;C)"
		/// becomes "Close". Null gives an empty string, and text without "(&amp;" is returned
		/// unchanged.
		/// </summary>
		private static string GetTextWithoutAnb(string text)
		{
			if (text == null)
			{
				return "";
			}
			int index = text.IndexOf("(&");
			if (index > -1)
			{
				return text.Substring(0, index);
			}
			return text;
		}

		/// <summary>メニュー「フローティング」に表示するテキストを取得・設定します
		/// </summary>
		[DefaultValue("フローティング(&F)")]
		[Category("SDFaceMenu")]
		[Description("メニュー「フローティング」に表示するテキストを取得・設定します。")]
		public override string TextOnFloating
		{
			get { return _textOnFloating; }
			set
			{
				_textOnFloating = value;
			}
		}

		/// <summary>メニュー「固定ペイン」に表示するテキストを取得・設定します
		/// </summary>
		[DefaultValue("固定ペイン(&N)")]
		[Category("SDFaceMenu")]
		[Description("メニュー「固定ペイン」に表示するテキストを取得・設定します。")]
		public override string TextOnFixedPane
		{
			get { return _textOnFixedPane; }
			set 
			{
				// The menu item is relabelled only when the new value is non-null and differs from
				// the stored one. A null value is still stored, but the item's text stays as it
				// was.
				if (value != null && !value.Equals(this._textOnFixedPane))
				{
					if (_menuNoFloating != null)
					{
						this._menuNoFloating.Text = value;
					}
				}
				_textOnFixedPane = value; }
		}

		/// <summary>メニュー「ドッキング可能」に表示するテキストを取得・設定します
		/// </summary>
		[DefaultValue("ドッキング可能(&D)")]
		[Category("SDFaceMenu")]
		[Description("メニュー「ドッキング可能」に表示するテキストを取得・設定します。")]
		public override string TextOnDocking
		{
			get { return _textOnDocking; }
			set 
			{
				if (value != null && !value.Equals(this._textOnDocking))
				{
					if (_menuDock != null)
					{
						this._menuDock.Text = value;	
					}
				}
				_textOnDocking = value; 
			
			}
		}



		/// <summary>メニュー「自動的に隠す」に表示するテキストを取得・設定します
		/// </summary>
		[DefaultValue("自動的に隠す(&A)")]
		[Category("SDFaceMenu")]
		[Description("メニュー「自動的に隠す」に表示するテキストを取得・設定します。")]
		public override string TextOnAutoShow
		{
			get
			{
				return _textOnAutoShow;

			}
			set
			{
				// Only the pin button's tooltip follows this caption, and it shows the text
				// without its "(&X)" suffix.
				if (value != null && !value.Equals(_textOnAutoShow))
				{
					if (_toolTip != null)
					{
						_toolTip.SetToolTip(_tabbar.ButtonPin, GetTextWithoutAnb(value));
					}
				}
				_textOnAutoShow = value;
			}
		}

		/// <summary>メニュー「閉じる」に表示するテキストを取得・設定します
		/// </summary>
		[DefaultValue("閉じる(&C)")]
		[Category("SDFaceMenu")]
		[Description("メニュー「閉じる」に表示するテキストを取得・設定します。")]
		public override string TextOnClose
		{
			get
			{
				return _textOnClose;
			}
			set
			{
				// The close button's tooltip is refreshed only when a tooltip exists, so values
				// set before InitializeText are picked up there instead.
				if (value != null && !value.Equals(_textOnClose))
				{
					if (_toolTip != null)
					{
						_toolTip.SetToolTip(_tabbar.ButtonClose, GetTextWithoutAnb(value));
					}
				}
				_textOnClose = value;
			}
		}

		/// <summary>メニュー「右側を全て閉じる」に表示するテキストを取得・設定します
		/// </summary>
		[DefaultValue("右側を全て閉じる(&R)")]
		[Category("SDFaceMenu")]
		[Description("メニュー「右側を全て閉じる」に表示するテキストを取得・設定します。")]
		public override string TextOnCloseRightSide
		{
			get
			{
				return _textOnCloseRightSide;
			}
			set
			{
				if (value != null && !value.Equals(_textOnCloseRightSide))
				{
					// Items[2] of the close menu is the right-side entry. Items[1] and Items[0]
					// are used below for the left-side and close-all entries, so this order must
					// match how _cmClose is filled.
					if (this._cmClose != null)
					{
						this._cmClose.Items[2].Text = value;
					}
				}
				_textOnCloseRightSide = value;
			}
		}

		/// <summary>メニュー「左側を全て閉じる」に表示するテキストを取得・設定します
		/// </summary>
		[DefaultValue("左側を全て閉じる(&L)")]
		[Category("SDFaceMenu")]
		[Description("メニュー「左側を全て閉じる」に表示するテキストを取得・設定します。")]
		public override string TextOnCloseLeftSide
		{
			get
			{
				return _textOnCloseLeftSide;
			}
			set
			{
				_textOnCloseLeftSide = value;
				if (value != null && !value.Equals(_textOnCloseRightSide))
				{
					if (this._cmClose != null)
					{
						this._cmClose.Items[1].Text = value;
					}
				}
			}
		}

		/// <summary>メニュー「全て閉じる」に表示するテキストを取得・設定します
		/// </summary>
		[DefaultValue("全て閉じる(&A)")]
		[Category("SDFaceMenu")]
		[Description("メニュー「全て閉じる」に表示するテキストを取得・設定します。")]
		public override string TextOnCloseAll
		{
			get
			{
				return _textOnCloseAll;
			}
			set
			{
				_textOnCloseAll = value;
				if (value != null && !value.Equals(_textOnCloseRightSide))
				{
					if (this._cmClose != null)
					{
						this._cmClose.Items[0].Text = value;
					}
				}
			}
		}

		/// <summary>
		/// May return a tooltip shared with the root pane (see InitializeText), so changes to it
		/// affect that pane as well.
		/// </summary>
		internal ToolTip ToolTip
		{
			get
			{
				return this._toolTip;
			}
		}

		/// <summary>
		/// _hasHandle gates CalcMainRect, so no layout rectangles are computed while the pane has
		/// no window handle.
		/// </summary>
		protected override void OnHandleCreated(EventArgs e)
		{
			_hasHandle = true;
			base.OnHandleCreated(e);
		}
		protected override void OnHandleDestroyed(EventArgs e)
		{
			_hasHandle = false;
			base.OnHandleDestroyed(e);
		}
		/// <summary>
		/// Computes the tab strip rectangle _rectTabs and the content rectangle _rectMain. Without
		/// a handle, both keep their previous values. The strip is _tabTitleH + 3 thick. _tabTitleH
		/// is the title height measured from Font and TabPadding, or 0 when single-panel style is
		/// on with exactly one page and the pane is not hiding.
		/// </summary>
		private void CalcMainRect()
		{
			if (_hasHandle)
			{
				int keisu = 0;
				bool bSingle = this.EnabledSinglePanelStyle && _tps.Count == 1;
				if (_dockHiding != SDockHideStatus.None || !bSingle)
				{
					keisu = SDockTabButton.GetBaseTitleHeight(this.Font, this.TabPadding,CreateGraphics());
				}
				// An auto-showing pane gives up 3 more pixels of the content rectangle's size, and
				// the Bottom and Right layouts also shift the content by those 3 pixels.
				int adddy = _dockHiding== SDockHideStatus.AutoShowing ? 3 : 0;
				_tabTitleH = keisu;
				int splitBarPadding = 0;
				// Docked in a bay, the split pad takes the bay's splitter width and the content is
				// inset by one more pixel per side (splitBarPadding). With no parent bay, the pad
				// is built with width 0.
				if (DockParentBay != null)
				{
					_spPad = new SDockSplitPad( DockParentBay.DockSplitWidth);
					_spPad.SetBounds(this,DockParentBay);
						splitBarPadding = 1;
				}
				else
				{
					_spPad = new SDockSplitPad(0);
				}

				// yf is the bar height when EnabledBar is set, and it pushes both the strip and
				// the content downward.
				int yf = EnabledBar ? this._tabbar .Height : 0;
				switch (_tabAlignment)
				{
					case SDockDirection.Top:
						// Hidden or auto-showing panes put the strip flush at the control edge,
						// ignoring the split pad and yf.
						if (_dockHiding != SDockHideStatus.None)
						{
							_rectTabs = new Rectangle(0, 0, this.Width, _tabTitleH + 3);
						}
						else
						{
							_rectTabs = new Rectangle(_spPad.Left, yf + _spPad.Top, this.Width - _spPad.Hol, _tabTitleH + 3);
						}
						// With a single page in single-panel style, the top inset of
						// splitBarPadding is dropped and only the bottom one is subtracted. For
						// example, Width 200, Height 300, _tabTitleH 20, no bar and a pad with all
						// sides zero gives content (0,23,200,277).
						if (bSingle)
						{
							_rectMain = new Rectangle(_spPad.Left + splitBarPadding, yf + _tabTitleH + 3 + _spPad.Top,
								this.Width - _spPad.Hol - splitBarPadding*2, this.Height - _tabTitleH - 3 - yf - _spPad.Ver - adddy
																		   - splitBarPadding);
						}
						else
						{
							_rectMain = new Rectangle(_spPad.Left + splitBarPadding, yf + _tabTitleH + 3 + _spPad.Top + splitBarPadding,
								this.Width - _spPad.Hol - splitBarPadding*2,
								this.Height - _tabTitleH - 3 - yf - _spPad.Ver - adddy - splitBarPadding*2);
						}
						break;
					case SDockDirection.Bottom:
						if (_dockHiding != SDockHideStatus.None)
						{
							_rectTabs = new Rectangle(0, this.Height - _tabTitleH - 3, this.Width, _tabTitleH + 3);
						}
						else
						{
							_rectTabs = new Rectangle(_spPad.Left, this.Height - _tabTitleH - 3, this.Width - _spPad.Hol, _tabTitleH + 3);
						}
						// A fully hidden pane with bottom tabs gets an empty content rectangle of
						// zero height. Otherwise the content sits above the strip, starting at
						// adddy + yf.
						if (_dockHiding != SDockHideStatus.Hiding)
						{

							_rectMain = new Rectangle(_spPad.Left + splitBarPadding, adddy + yf + _spPad.Top,
								this.Width - _spPad.Hol - splitBarPadding*2,
								this.Height - _tabTitleH - 3 - yf - _spPad.Ver - adddy - splitBarPadding);
						}
						else
						{
							_rectMain = Rectangle.FromLTRB(0, 0, this.Width, 0);
						}
						break;
					// Side alignments make the strip a vertical column _tabTitleH + 3 wide and
					// narrow the content by that width. The content starts right of the strip for
					// Left and at the pad's left edge for Right.
					case SDockDirection.Left:
						if (_dockHiding != SDockHideStatus.None)
						{
							_rectTabs = new Rectangle(0, 0, _tabTitleH + 3, this.Height);
						}
						else
						{
							_rectTabs = new Rectangle(_spPad.Left, yf + _spPad.Top, _tabTitleH + 3, this.Height - yf - _spPad.Ver);
						}
						_rectMain = new Rectangle(_tabTitleH + 3 + _spPad.Left + splitBarPadding, yf + _spPad.Top,
							this.Width - _tabTitleH - 3 - _spPad.Hol - adddy - splitBarPadding*2, this.Height - yf - _spPad.Ver - splitBarPadding);
						break;
					case SDockDirection.Right:
						if (_dockHiding != SDockHideStatus.None)
						{
							_rectTabs = new Rectangle(this.Width - _tabTitleH - 3, 0, _tabTitleH + 3, this.Height);
						}
						else
						{
							_rectTabs = new Rectangle(this.Width - _tabTitleH - 3 - _spPad.Right, yf - _spPad.Top, _tabTitleH + 3,
								this.Height - yf - _spPad.Ver);
						}
						_rectMain = new Rectangle(_spPad.Left + adddy + splitBarPadding, yf + _spPad.Top,
							this.Width - _tabTitleH - 3 - _spPad.Hol - adddy - splitBarPadding*2, this.Height - yf - _spPad.Ver - splitBarPadding);  
						break;
					
				}
				// _lastSize is the value OnLayout compares against to detect a resize.
				_lastHideStatus=_dockHiding;
				_lastSize = this.Size;
			}
		}

		/// <summary>
		/// メイン領域の矩形を取得します。
		/// </summary>
		[Category("配置")]
		public Rectangle MainRect
		{
			get
			{
				return _rectMain;
			}	
		}
		
		/// <summary>
		/// タブの領域の矩形を取得します。
		/// </summary>
		[Browsable(false)]
		public Rectangle TabTitleRect 
		{
			get
			{
				return _rectTabs;
			}
		}
		/// <summary>
		/// The measured title height from the last CalcMainRect, without the 3-pixel strip margin.
		/// </summary>
		internal int TabDx
		{
			get
			{
				return _tabTitleH;
			}
		}
		internal SDockSplitPad SplitPad
		{
			get
			{
				return _spPad;
			}
		}
		/// <summary>
		/// 現在表示されている最も左にあるタブページのインデックスを取得、または設定します。-1 は、表示可能なスペースに十分収まるタブが存在しないことを示します。
		/// </summary>
		[Browsable(false)]
		public int TabFirstVisibleIndex
		{
			get
			{
				return _tabFirstVisibleIndex;
			}
			set
			{
				this._tabFirstVisibleIndex = value;
			}
		}

		/// <summary>
		/// 現在表示されている最も右にあるタブページのインデックスを取得します。
		/// </summary>
		[Browsable(false)]
		public int TabLastVisibleIndex
		{
			get
			{
				return _tabLastVisibleIndex;
			}
			internal set
			{
				_tabLastVisibleIndex = value;
			}
		}

		public override LayoutEngine LayoutEngine
		{
			get
			{
				return _le;
			}
		}

		/// <summary>
		/// Scans visible tab buttons from the first visible index, clamped to 0 when it is -1, and
		/// selects the first one whose bounds contain px. The selection change happens inside
		/// BeginUpdate/EndUpdate. If no button is hit, it returns false and leaves the selection
		/// unchanged.
		/// </summary>
		internal bool FindAndSelectTabFromPoint(Point px)
		{
			bool ret = false;
			int index = -1;
			for (int i = Math.Max(0, _tabFirstVisibleIndex); i < _tps.Count; i++)
			{
				if (_tps[i].Button.Visible)
				{
					if (_tps[i].Button.Bounds.Contains(px))
					{
						index = i;
						ret = true;
						break;
					}

				}
			}
			if (ret)
			{
				BeginUpdate();
				
				_tps.SelectedIndex = index;
				EndUpdate();
			}
			return ret;
		}

		/// <summary>
		/// A missing or hidden scroll button never counts as hit. HitTestForLButtonR below applies
		/// the same rule to the right button.
		/// </summary>
		internal bool HitTestForLButtonL(Point clp)
		{
			if (_buttonL != null && _buttonL.Visible)
			{
				if (_buttonL.Bounds.Contains(clp))
				{
					return true;
				}
			}
			return false;
		}

		internal bool HitTestForLButtonR(Point clp)
		{
			if (_buttonR != null && _buttonR.Visible)
			{
				if (_buttonR.Bounds.Contains(clp))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Pages are queued by position _menuBuff. The existing item in that slot is reused with
		/// only its Tag retargeted, and a new item with a click handler is appended only when the
		/// buffer is exhausted. Because ClearMenu rewinds _menuBuff to 0, the next round of calls
		/// overwrites the same items from the start.
		/// </summary>
		internal void AddTabToMenu(SDockTabPage tp)
		{
			if (this._menuBuff >= this._cmPageSelBuffer.Count)
			{
				var tmi = new ToolStripMenuItem(tp.Text);
				tmi.Click += new EventHandler(tmi_Click);
				tmi.Tag = tp;
				this._cmPageSelBuffer.Add(tmi);
			}
			else
			{
				var tmi = this._cmPageSelBuffer[this._menuBuff];
				tmi.Tag = tp;
			}
			this._menuBuff++;
		}

		/// <summary>
		/// Runs on the first show after ClearMenu. Each buffered item whose page still belongs to
		/// this pane gets the page's current text and image and is added to the menu. Items whose
		/// page now lives elsewhere lose their Tag and are left out.
		/// </summary>
		private void OnFirstShowForPageSelectMenu()
		{
			var items = this._cmPageSelBuffer.ToArray();
			if (items.Length == 0) return;
			for (int i = 0; i < items.Length; i++)
			{
				ToolStripMenuItem item = items[i] as ToolStripMenuItem;
				if (item != null)
				{
					SDockTabPage p = item.Tag as SDockTabPage;
					if (p != null)
					{
						if (this.Equals(p.Parent))
						{
							item.Text = p.Text;
							if (p.Image != null)
							{
								item.Image = p.Image;
								item.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
							}
							else
							{
								item.Image = null;
								item.DisplayStyle = ToolStripItemDisplayStyle.Text;
							}
							if (!item.Visible)
							{
								item.Visible = true;
							}
							this._cmPageSelector.Items.Add(item);
						}
						else
						{
							item.Tag = null;
						}
					}
				}
			}
		}

		/// <summary>
		/// Detaches every menu item from its page and empties the menu. The next show is then
		/// treated as a first show, and AddTabToMenu refills the buffer from slot 0. The items
		/// remain in _cmPageSelBuffer for reuse.
		/// </summary>
		internal  void ClearMenu()
		{
			if (this._cmPageSelector.Items.Count > 0)
			{
				foreach (ToolStripItem item in _cmPageSelector.Items)
				{
					item.Tag = null;
				}
				this._cmPageSelector.Items.Clear();
			}
			this._firstShowing = true;
			this._menuBuff = 0;
		}
		/// <summary>
		/// Builds a fresh ContextMenuStrip holding the same items. The items are copied out and
		/// cleared from the old menu before it is disposed, so disposal does not take them with it.
		/// They are then re-added, and the Closed handler is hooked again.
		/// </summary>
		private void ReInitializePageSelector()
		{
			var items = new ToolStripItem[_cmPageSelector.Items.Count];
			_cmPageSelector.Items.CopyTo(items, 0);
			_cmPageSelector.Items.Clear();
			_cmPageSelector.Dispose();
			_cmPageSelector = new ContextMenuStrip();
			_cmPageSelector.Closed += new ToolStripDropDownClosedEventHandler(_cmPageSelector_Closed);
			_cmPageSelector.Items.AddRange(items);
			this._cmPageSelClosedNoClick = false;
		}

		/// <summary>
		/// A close caused by clicking elsewhere in the application sets _cmPageSelClosedNoClick.
		/// Other close reasons leave the flag unchanged.
		/// </summary>
		void _cmPageSelector_Closed(object sender, ToolStripDropDownClosedEventArgs e)
		{
			if (e.CloseReason == ToolStripDropDownCloseReason.AppClicked)
			{
				this._cmPageSelClosedNoClick = true;
			}
		}

		/// <summary>
		/// Selects the clicked item's page only if it is still in this pane's collection. If the
		/// cursor is outside the pane at that moment, the auto-show timer interval is doubled.
		/// </summary>
		private void tmi_Click(object sender, EventArgs e)
		{
			var tmi = sender as ToolStripMenuItem;
			if (tmi != null)
			{
				var tp = tmi.Tag as SDockTabPage;
				if (tp != null && _tps.Contains(tp))
				{
					this.SelectTab(tp);
					if (_timerAutoShow != null)
					{
						Point pl = this.PointToClient(Cursor.Position);
						if (!this.ClientRectangle.Contains(pl))
						{
							_timerAutoShow.Interval = _timerAutoShowInterval*2;
						}
					}
				}			
			}
		}
		private void _buttonTool_MouseMove(object sender, MouseEventArgs e)
		{
		}
		/// <summary>
		/// On later shows, items whose page has moved to another parent are untagged and removed.
		/// The loop runs over a copied array because Items cannot be modified while it is being
		/// enumerated. The menu is shown only if any items remain.
		/// </summary>
		private void ShowTabPageSelectMenu()
		{

			if (this._firstShowing)
			{
				OnFirstShowForPageSelectMenu();
				this._firstShowing = false;
			}
			else
			{
				var items = new ToolStripItem[_cmPageSelector.Items.Count];
				_cmPageSelector.Items.CopyTo(items, 0);
				foreach (var item in items)
				{
					if (item.Tag is SDockTabPage && !this.Equals((item.Tag as SDockTabPage).Parent))
					{
						item.Tag = null;
						_cmPageSelector.Items.Remove(item);
					}
				}
			}
			this._cmPageSelClosedNoClick = false;
			if (_cmPageSelector.Items.Count > 0)
			{
				ShowMenuOnControl(this._cmPageSelector, this._buttonTool, this, this._tabAlignment);
			}
		}

		/// <summary>
		/// Opens the menu beside control c, choosing the direction away from the strip and flipping
		/// it when the menu would pass the screen's Bounds edge. c's position is taken in p's
		/// coordinates. For example, a Top button at screen x 1800 with a 200-pixel menu on a
		/// 1920-wide screen gives 2000 &gt; 1920, so the menu opens BelowLeft.
		/// </summary>
		internal static void ShowMenuOnControl(ContextMenuStrip menu, Control c, Control p,SDockDirection algn)
		{
			Screen s = System.Windows.Forms.Screen.FromControl(c);
			if (s == null)
			{
				menu.AutoClose = true;
				menu.Show(c, new Point(0, c.Height), ToolStripDropDownDirection.BelowLeft);
				return;
			}
			Rectangle rectWorking = s.Bounds;
			int menuWidth = menu.Width;
			menu.AutoClose = true;
			Point pnt;
			switch (algn)
			{
				case SDockDirection.Top:

					pnt = p.PointToScreen(new Point(c.Left, c.Top));
					if (pnt.X + menuWidth > rectWorking.Right)
					{
						menu.Show(c, new Point(0, c.Height), ToolStripDropDownDirection.BelowLeft );
					}
					else
					{
						menu.Show(c, new Point(0, c.Height), ToolStripDropDownDirection.BelowRight);
					}
					break;
				case SDockDirection.Bottom:
					pnt = p.PointToScreen(new Point(c.Left, c.Top));
					if (pnt.X + menuWidth > rectWorking.Right)
					{
						menu.Show(c, new Point(0, 0), ToolStripDropDownDirection.AboveLeft);
					}
					else
					{
						menu.Show(c, new Point(0, 0), ToolStripDropDownDirection.AboveRight);
					}
					break;
				case SDockDirection.Left:
					pnt = p.PointToScreen(new Point(c.Right, c.Top));
					if (pnt.X + menuWidth > rectWorking.Right)
					{
						menu.Show(c, new Point(c.Width, 0), ToolStripDropDownDirection.Left);
					}
					else
					{
						menu.Show(c, new Point(c.Width, 0), ToolStripDropDownDirection.Right);
					}
					break;
				case SDockDirection.Right:
					pnt = p.PointToScreen(new Point(c.Left, c.Top));
					if (pnt.X - menuWidth < rectWorking.Left)
					{
						menu.Show(c, new Point(0, 0), ToolStripDropDownDirection.Right);
					}
					else
					{
						menu.Show(c, new Point(0, 0), ToolStripDropDownDirection.Left);
					}
					break;
			}
		}

		/// <summary>
		/// Returns true for any tab page or tab button, or for a control listed in _subItems. Null
		/// gives false.
		/// </summary>
		internal bool IsAddictionable(Control c)
		{
			if(c==null)
			{
				return false;
			}
			if(c is SDockTabPage)
				return true;

			if (c is SDockTabButton)
				return true;
			
			if (_subItems.Contains(c))
				return true;

			return false;
		}

		internal void SuspendHandleCollection()
		{
			_doNotChange++;
		}

		/// <summary>
		/// _doNotChange is a counter, so each nested suspend needs its own resume. Resuming at zero
		/// throws rather than going negative.
		/// </summary>
		internal void ResumeHandleCollection()
		{
			if (_doNotChange==0)
			{
				throw new InvalidOperationException("SuspendHandle,ResumeHandleは同じ回数だけ呼び出す必要があります。");	
			}	
			_doNotChange--;
		}

		/// <summary>
		/// While not suspended, a tab page added straight to Controls is taken back out and added
		/// to _tps instead. The base handler is skipped for it, and also for a page already in
		/// _tps. When suspended, or for other controls, the base handler runs.
		/// </summary>
		protected override void OnControlAdded(ControlEventArgs e)
		{
			if ( _doNotChange == 0 && e.Control is SDockTabPage)	
			{
				var p = e.Control as SDockTabPage;
				if (!_tps.Contains(p))
				{
					this.Controls.Remove(p);
					_tps.Add(p);
				}
			}
			else
			{
				base.OnControlAdded(e);
			}
		}

		/// <summary>
		/// While not suspended, a tab page still listed in _tps is put back into Controls and then
		/// removed from _tps. The base handler runs in every case.
		/// </summary>
		protected override void OnControlRemoved(ControlEventArgs e)
		{
			
			if ( _doNotChange == 0 && e.Control is SDockTabPage)
			{
				var p = e.Control as SDockTabPage;
				if (_tps.Contains(p))
				{
					this.Controls.Add(p);
					_tps.Remove(p);
				}
			}
			    base.OnControlRemoved(e);
		}
		
		/// <summary>
		/// Recalculates the rectangles on every pass. When the pane has a top-level control, no
		/// update is open (UpdateDepth 0) and the size differs from _lastSize, the recalculation is
		/// wrapped in BeginUpdate/EndUpdate. Otherwise it runs on its own, including inside an
		/// outer update.
		/// </summary>
		protected override void OnLayout(LayoutEventArgs e)
		{
			var newSize = this.Size;
			if(this.TopLevelControl!=null && UpdateDepth==0 
				&&!newSize.Equals(this._lastSize))
			{
				this.BeginUpdate();
				this.CalcMainRect();
				this.EndUpdate();
				
			}
			else
			{
				this.CalcMainRect();
			}

			base.OnLayout(e);
		}





	}
}
