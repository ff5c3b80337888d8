/*
 * Part of SDockPane that moves a page into a new pane, decides which drags the pane accepts, drags
 * splitters on its edges and lays out its tabs. Drag events go through DoDragOverPane, which asks
 * CheckDockDropData and CanMerge whether a merge is possible and has the bay show helper buttons.
 * A left press on an edge finds the neighbouring panes through the bay, and then each mouse move
 * hands the bay only the change since the last move. LayoutItems, called by the layout engine,
 * sizes the tab buttons, scrolls the strip to keep the selected tab visible and shows only the
 * selected page.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Norterex.Controls
{
	public sealed partial class SDockPane : SDockBase, ISupportBeginUpdate, IEnumerable<SDockTabPage>
	{
		#region フィールド
		private IContainer components = null;
		/// <summary>
		/// One shared empty argument object is used whenever Layout is called directly.
		/// </summary>
		private static readonly LayoutEventArgs EmptyLayout = new LayoutEventArgs(null, "");

		private TabPageCollection _tps;
		private SDockingPaneLayoutEngine _le;
		private SDockTabBar _tabbar;
		private ButtonSimbol _buttonClose;
		private ButtonPin _buttonTool, _buttonL, _buttonR;
		private List<Control> _subItems;
		private ToolTip _toolTip;
		private ContextMenuStrip _cmClose, _cmTool, _cmPageSelector;
		private List<ToolStripItem> _cmPageSelBuffer;
		private ToolStripMenuItem _menuDock, _menuNoFloating, _menuFloat;
		private ToolStripSeparator _menuSep1;
		private bool _cmPageSelClosedNoClick, _firstShowing = true;
		private int _menuBuff;
		private System.Windows.Forms.Timer _timerSliding, _timerAutoShow;
		private EventHandler _slideStepHandler, _deleTimerAutoShow;
		private bool _doneSliding;
		private int _timerAutoShowInterval = AutoShowIntervalDef;
		private DragEventArgs _dea;
		private Pen _penBorder, _buttonShadowPen;
		private SolidBrush _brushForeColor2, _brushForeColor2InActive;
		private SDockSplitPad _spPad = new SDockSplitPad(0);
		private Rectangle _rectMain, _rectTabs, _rectThumb, _lastHidingBound;
		private Rectangle _dockRect, _dockRectForDesign;
		private Size _lastSize, _lastBeforHideSize;
		private int _tabTitleH, _tabFirstVisibleIndex, _tabLastVisibleIndex, _tabTiltleMaxWidth;
		private int _lastSelectedIndex, _updateCount, _doNotChange, _autoShowStopTick, _autoShowStopCnt;
		private bool _hasHandle, _suspendAll, _suspendChangedSelectedIndex, _nowDragingSpliter;
		private bool _isFixedPane, _isMainPane, _canHide, _dockRectInitialized;
		private bool _useBar, _useCloseButton, _useSinglePanelStyle, _useToolTip, _useVisualDragStyle, _useAutoShowOnMouseHover;
		private SDockHideStatus _dockHiding, _lastHideStatus;
		private SDockDirection _tabAlignment, _lastTabDirection, _dockRootDirection, _dockPaneLastDirection, _dockDireWithMainPane;
		private SDockBay _dockParentBay;
		private SDockPane _dockRoot, _dockNodeRight, _dockNodeBottom;
		private Padding _tabPadding;
		private Color _activeColor;
		private string _textOnFloating, _textOnFixedPane, _textOnDocking, _textOnAutoShow;
		private string _textOnClose, _textOnCloseRightSide, _textOnCloseLeftSide, _textOnCloseAll;
		// 分割線ドラッグ
		private SDockNeighbors _splitItems;
		private SDockDirection _splitDire;
		private Point _splitStart;
		private int _splitMoved;
		/// <summary>
		/// Static, so the counter is shared by every pane in the process.
		/// </summary>
		private static int _paneCount;
		#endregion

		[DllImport("user32.dll")]
		private static extern uint SendMessageA(IntPtr hWnd, uint wMsg, uint wParam, uint lParam);

		/// <summary>
		/// Double buffering, all painting in WM_PAINT, user paint and redraw on resize are enabled
		/// together to avoid flicker in the owner-drawn pane.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			this.SuspendLayout();
			this.SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
			// Bay.Panes[name] で引けるよう、ペインごとに違う名前にします
			this.Name = "SDockPane" + (++_paneCount);
			this.ResumeLayout(false);
		}

		/// <summary>タブ以外の子コントロール(バー、ボタン類)を登録します。</summary>
		private void InitializeSubComponent()
		{
			// Every button below starts hidden at 14 px; LayoutItems later resizes and shows the
			// ones that are needed.
			_buttonClose.Text2 = "×";
			_buttonL.Direction = ButtonPin.PinDirection.Left;
			_buttonR.Direction = ButtonPin.PinDirection.Right;
			_buttonTool.Direction = ButtonPin.PinDirection.Bottom;
			foreach (ButtonPin b in new ButtonPin[] { _buttonL, _buttonR, _buttonTool })
			{
				b.TopType = ButtonPin.PinTopType.Triangle;
				b.BodyType = ButtonPin.PinBodyType.None;
			}
			foreach (Button b in new Button[] { _buttonClose, _buttonTool, _buttonL, _buttonR })
			{
				b.FlatStyle = FlatStyle.Flat;
				b.FlatAppearance.BorderSize = 0;
				b.TabStop = false;
				b.Size = new Size(14, 14);
				b.Visible = false;
				_subItems.Add(b);
			}
			_tabbar.Visible = false;
			_subItems.Add(_tabbar);
			// All sub-items are added in one AddRange, after _subItems is complete.
			this.Controls.AddRange(_subItems.ToArray());
		}

		private void DisposeCursor()
		{
			// The split cursor is kept while a splitter drag is in progress.
			if (!NowDragingSpliter && this.Cursor != Cursors.Default)
				this.Cursor = Cursors.Default;
		}

		#region 新しいペインの作成
		internal SDockPane GetNewTabPane(SDockTabPage tp)
		{
			return GetNewTabPane(tp, false, true);
		}
		internal SDockPane GetNewTabPane(SDockTabPage tp, bool keepUpdate)
		{
			return GetNewTabPane(tp, keepUpdate, true);
		}
		/// <summary>
		/// tpをこのペインから外して新しいペインに入れます。keepUpdateがtrueなら新しいペインは
		/// BeginUpdate状態のまま返るので、呼び出し側がEndUpdateします。onPageZeroがfalseなら
		/// 空になったフローティングのフォームは閉じず、呼び出し側が閉じます。
		/// </summary>
		internal SDockPane GetNewTabPane(SDockTabPage tp, bool keepUpdate, bool onPageZero)
		{
			SDockPane np = new SDockPane(this);
			// The new pane starts at this pane's size.
			np.Size = this.Size;
			if (keepUpdate) np.BeginUpdate();
			// When onPageZero is false and this pane is floating, page-zero handling is suspended
			// during the removal so the form is not closed; the earlier flag is restored
			// afterwards.
			bool suspend = _tps.SuspendOnPage0;
			_tps.SuspendOnPage0 = suspend || (!onPageZero && Parent is SDockForm);
			BeginUpdate();
			_tps.Remove(tp);
			EndUpdate();
			_tps.SuspendOnPage0 = suspend;
			// The page is added to the new pane only after it has left this one.
			np.Add(tp);
			if (EAfterCreatePane != null)
				EAfterCreatePane(this, new ChangedPaneCompositionEventArgs(this, np));
			return np;
		}
		#endregion

		#region ドラッグアンドドロップ
		/// <summary>ドロップされるデータをこのペインが受けられるか調べます。</summary>
		internal bool CheckDockDropData(DragEventArgs e, bool ismerge, SDockDirection dire)
		{
			SDockBay bay = GetParentBay();
			// Without a parent bay every merge is allowed.
			SDockBay.MergeCondition condi = bay != null ? bay.CanMergeWithoutHelper : SDockBay.MergeCondition.Always;
			if (e.Data.GetDataPresent(typeof(SDockTabPage)))
			{
				SDockTabPage tp = e.Data.GetData(typeof(SDockTabPage)) as SDockTabPage;
				// Only pages that currently sit in a pane can be docked.
				if (tp == null || !(tp.Parent is SDockPane))
					return false;
				if (!ismerge)
					return !(this.Equals(tp.Parent) && TabCount < 2);
				// A None direction is a merge onto the pane itself and is always accepted; for a
				// helper direction the bay's condition must allow pages.
				return dire == SDockDirection.None || condi == SDockBay.MergeCondition.Always || condi == SDockBay.MergeCondition.OnlyTabPage;
			}
			if (e.Data.GetDataPresent(typeof(SDockPane)))
			{
				SDockPane pane = e.Data.GetData(typeof(SDockPane)) as SDockPane;
				// A dragged pane is refused when DockCheckIsNotMyParent rejects it.
				if (pane == null || !DockCheckIsNotMyParent(pane))
					return false;
				return !ismerge || dire == SDockDirection.None || condi == SDockBay.MergeCondition.Always || condi == SDockBay.MergeCondition.OnlyPane;
			}
			return false;
		}

		/// <summary>ドラッグ中のこのペインが、ヘルパーボタン上でドック先を示すよう準備します。</summary>
		internal void SetHelper(List<Button> helpers, SDockBay bay)
		{
			_tabbar.SetHelper(helpers, bay);
		}

		internal bool DoDragOverPane(DragEventArgs e)
		{
			bool isPane = e.Data.GetDataPresent(typeof(SDockPane));
			if (!isPane && !e.Data.GetDataPresent(typeof(SDockTabPage)))
				return false;
			// A merge needs both acceptable data and CanMerge at the cursor, which is converted
			// from screen to client coordinates.
			bool merge = CheckDockDropData(e, true, SDockDirection.None) && CanMerge(PointToClient(new Point(e.X, e.Y)), isPane);
			if (DockParentBay != null)
				DockParentBay.DockRequestShowHelper(this, merge, CheckDockDropData(e, false, SDockDirection.Top));
			// Move is offered only when merging; otherwise the drop is refused here.
			e.Effect = merge ? DragDropEffects.Move : DragDropEffects.None;
			return merge;
		}

		protected override void OnDragEnter(DragEventArgs drgevent)
		{
			base.OnDragEnter(drgevent);
			DoDragOverPane(drgevent);
		}

		protected override void OnDragOver(DragEventArgs drgevent)
		{
			base.OnDragOver(drgevent);
			DoDragOverPane(drgevent);
		}

		protected override void OnDragDrop(DragEventArgs drgevent)
		{
			base.OnDragDrop(drgevent);
			// The drop is checked again; when no merge is possible, the helper buttons are hidden.
			if (DoDragOverPane(drgevent))
				DoDockDropData(this, drgevent, true, SDockDirection.None);
			else if (DockParentBay != null)
				DockParentBay.DockRequestHideHelper();
		}
		#endregion

		#region 分割線
		internal bool IsMovingSpliter
		{
			get { return NowDragingSpliter; }
		}

		/// <summary>
		/// pがペインの縁の分割線領域にあれば1を返し、その方向をdireに入れます。なければ0です。
		/// </summary>
		internal int GetSplitType(Point p, out SDockDirection dire)
		{
			// Hidden panes and panes with no bay have no splitters.
			dire = SDockDirection.None;
			if (DockParentBay == null || _dockHiding != SDockHideStatus.None)
				return 0;
			// Top and Bottom are tested before Left and Right, so a corner counts as horizontal;
			// with a top pad of 2, p.Y of 0 or 1 gives Top.
			if (p.Y < _spPad.Top)
				dire = SDockDirection.Top;
			else if (p.Y >= Height - _spPad.Bottom)
				dire = SDockDirection.Bottom;
			else if (p.X < _spPad.Left)
				dire = SDockDirection.Left;
			else if (p.X >= Width - _spPad.Right)
				dire = SDockDirection.Right;
			return dire == SDockDirection.None ? 0 : 1;
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			SDockDirection dire;
			if (e.Button == MouseButtons.Left && GetSplitType(e.Location, out dire) > 0)
			{
				// The drag starts only when the neighbour lookup finds panes on the outer side.
				_splitItems = DockParentBay.Panes.GetNeighbor(this, dire);
				if (_splitItems.Outers.Length > 0)
				{
					_splitDire = dire;
					_splitStart = Control.MousePosition;
					_splitMoved = 0;
					NowDragingSpliter = true;
					// Mouse capture keeps moves coming when the cursor leaves the pane.
					this.Capture = true;
				}
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (NowDragingSpliter)
			{
				Point now = Control.MousePosition;
				int d;
				switch (_splitDire)
				{
					// d is positive when the edge moves outward on its side; for a Top edge,
					// moving up is positive.
					case SDockDirection.Top: d = _splitStart.Y - now.Y; break;
					case SDockDirection.Left: d = _splitStart.X - now.X; break;
					case SDockDirection.Bottom: d = now.Y - _splitStart.Y; break;
					default: d = now.X - _splitStart.X; break;
				}
				// 外側は OuterMaxRange まで縮み、内側は InnerMaxRage まで縮む
				d = Math.Max(-_splitItems.InnerMaxRage, Math.Min(_splitItems.OuterMaxRange, d));
				// MoveSplitter gets only the change since the last applied step; a drag that
				// reaches 5 and then 8 sends 5 and then 3.
				if (d != _splitMoved)
				{
					DockParentBay.MoveSplitter(_splitItems, _splitDire, d - _splitMoved);
					_splitMoved = d;
				}
				return;
			}
			SDockDirection dire;
			// Without a drag, the cursor shows which kind of splitter lies under the mouse.
			if (GetSplitType(e.Location, out dire) > 0)
				this.Cursor = (dire == SDockDirection.Top || dire == SDockDirection.Bottom) ? Cursors.HSplit : Cursors.VSplit;
			else
				DisposeCursor();
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (NowDragingSpliter)
			{
				// Ending the drag before DisposeCursor lets the default cursor return.
				NowDragingSpliter = false;
				this.Capture = false;
				_splitItems = null;
				DisposeCursor();
			}
		}
		#endregion

		#region レイアウト
		protected override void OnSizeChanged(EventArgs e)
		{
			// Direct layout here covers size changes made while layout is suspended.
			base.OnSizeChanged(e);
			// SuspendLayout中に大きさだけ変えられた時も(BeginUpdate中でなければ)中身を合わせます
			if (_updateCount == 0 && _le != null)
				_le.Layout(this, EmptyLayout);
		}

		/// <summary>タブボタン、バー、ボタン類、選択ページを配置します。レイアウトエンジンから呼ばれます。</summary>
		internal void LayoutItems()
		{
			// Nothing is laid out before the page collection exists.
			if (_tps == null)
				return;
			CalcMainRect();
			bool hiding = _dockHiding == SDockHideStatus.Hiding;
			// Single style applies only to a docked pane with exactly one page; tab buttons are
			// then never shown.
			bool single = _dockHiding == SDockHideStatus.None && EnabledSinglePanelStyle && _tps.Count == 1;
			bool vertical = _tabAlignment == SDockDirection.Left || _tabAlignment == SDockDirection.Right;
			bool bar = EnabledBar && !hiding;
			SDockTabPage sel = _tps.SelectedTab;

			_tabbar.Visible = bar;
			if (bar)
			{
				// While auto-showing with top tabs, the bar sits under the tab strip; otherwise it
				// sits at the top pad.
				int y = _dockHiding == SDockHideStatus.AutoShowing && _tabAlignment == SDockDirection.Top ? _rectTabs.Bottom : _spPad.Top;
				_tabbar.Bounds = new Rectangle(_spPad.Left, y, Width - _spPad.Hol, _tabbar.Height);
				_tabbar.SetValues(sel);
				_tabbar.DoLayout(CanHide);
			}

			// タブボタンの大きさ
			int n = _tps.Count;
			// Each title length is capped by the maximum title width.
			int[] len = new int[n];
			int total = 0;
			for (int i = 0; i < n; i++)
			{
				len[i] = _tps[i].Button.GetTitleLength(_tabTiltleMaxWidth);
				total += len[i];
			}
			// room is the strip's length along its axis minus a 2 px margin at each end, matching
			// the +2 start of pos.
			int room = (vertical ? _rectTabs.Height : _rectTabs.Width) - 4;

			// タブ列の端のボタン(バーが無い時だけ。ツールボタンは入りきらないタブがある時)
			bool ends = !bar && !hiding && !single && n > 0;
			// The button size follows the title height clamped to 8..14; a 20 px title gives 14,
			// and a 10 px title gives 10.
			int bs = Math.Max(8, Math.Min(14, _tabTitleH));
			int reserve = 0;
			// Strip-end buttons appear only without a bar, when not hiding, not in single style
			// and with at least one page.
			_buttonClose.Visible = ends && _useCloseButton;
			// The tool button appears when the tabs do not fit in the space left after the close
			// button.
			_buttonTool.Visible = ends && total > room - (_buttonClose.Visible ? bs + 1 : 0);
			// Buttons are placed from the far end inward; with bs 14, close sits 15 px before the
			// end and tool 30 px before it.
			foreach (Button b in new Button[] { _buttonClose, _buttonTool })
			{
				if (!b.Visible) continue;
				reserve += bs + 1;
				b.Size = new Size(bs, bs);
				b.Location = vertical
					? new Point(_rectTabs.X + (_rectTabs.Width - bs) / 2, _rectTabs.Bottom - reserve)
					: new Point(_rectTabs.Right - reserve, _rectTabs.Y + (_rectTabs.Height - bs) / 2);
			}
			room -= reserve;
			// Scrolling needs at least two pages that overflow, and it reserves room for the left
			// and right buttons.
			bool slide = !single && total > room && n > 1;
			if (slide) room -= 2 * (bs + 1);
			int sIndex = _tps.SelectedIndex;
			if (!slide) _tabFirstVisibleIndex = 0;
			else
			{
				// The first index is clamped, then moved back to the selected tab if that tab lies
				// before it.
				_tabFirstVisibleIndex = Math.Max(0, Math.Min(_tabFirstVisibleIndex, n - 1));
				if (sIndex > -1 && sIndex < _tabFirstVisibleIndex) _tabFirstVisibleIndex = sIndex;
				// The first index advances until the selected tab fits; with four 50 px tabs, room
				// 120 and the fourth tab selected, sums of 200 and 150 are too large, and it stops
				// at index 2 with 100.
				while (sIndex > _tabFirstVisibleIndex && Sum(len, _tabFirstVisibleIndex, sIndex) > room)
					_tabFirstVisibleIndex++;
			}
			// With scrolling, the tabs start after the left button.
			int pos = (vertical ? _rectTabs.Y : _rectTabs.X) + 2 + (slide ? bs + 1 : 0);
			int limit = pos + room;
			int last = -1;
			ClearMenu();
			for (int i = 0; i < n; i++)
			{
				SDockTabPage tp = _tps[i];
				SDockTabButton btn = tp.Button;
				// The first visible tab is always shown, cut to the remaining room if needed; tabs
				// that are not shown go to the page menu.
				bool show = !single && i >= _tabFirstVisibleIndex && (pos + len[i] <= limit || i == _tabFirstVisibleIndex);
				btn.Visible = show;
				if (show)
				{
					btn.Bounds = vertical
						? new Rectangle(_rectTabs.X + 1, pos, _rectTabs.Width - 2, Math.Min(len[i], limit - pos))
						: new Rectangle(pos, _rectTabs.Y + 1, Math.Min(len[i], limit - pos), _rectTabs.Height - 2);
					pos += len[i];
					last = i;
				}
				else if (!single)
					AddTabToMenu(tp);
				btn.IsSelected = tp.Equals(sel);
				// Only the selected page is made visible and fills the main rectangle; while
				// hiding, no page is shown.
				bool pageShow = !hiding && tp.Equals(sel);
				if (pageShow) tp.Bounds = _rectMain;
				tp.Visible = pageShow;
			}
			// IsEndTab marks the last shown button, which is not always the last page.
			for (int i = 0; i < n; i++)
				_tps[i].Button.IsEndTab = i == last;
			_tabLastVisibleIndex = last;

			_buttonL.Visible = _buttonR.Visible = slide;
			if (slide)
			{
				_buttonL.Size = _buttonR.Size = new Size(bs, bs);
				_buttonL.Location = vertical ? new Point(_rectTabs.X + (_rectTabs.Width - bs) / 2, _rectTabs.Y + 2)
					: new Point(_rectTabs.X + 2, _rectTabs.Y + (_rectTabs.Height - bs) / 2);
				// The right button sits at limit, just past the tab space.
				_buttonR.Location = vertical ? new Point(_buttonL.Left, limit)
					: new Point(limit, _buttonL.Top);
			}
		}

		/// <summary>
		/// Both ends are included, so from equal to to gives that single length.
		/// </summary>
		private static int Sum(int[] len, int from, int to)
		{
			int s = 0;
			for (int i = from; i <= to; i++) s += len[i];
			return s;
		}
		#endregion
	}
}
