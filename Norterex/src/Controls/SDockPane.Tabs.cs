/*
 * Draws the pane's tab-strip border, selects tabs, forwards collection calls to the page
 * collection _tps, batches updates, restores a pane from a saved config and releases its
 * resources. Each selection change goes through SelectTab, which wraps the assignment to
 * _tps.SelectedTab in BeginUpdate/EndUpdate. Updates nest through _updateCount, and only the
 * outermost EndUpdate runs the layout engine _le, turns redraw back on, copies the selected page's
 * title and invalidates. After that, SelectTab raises the selected-index event only when the index
 * differs from _lastSelectedIndex. A pane hidden in a bay is enlarged and switched to AutoShowing
 * when a tab is selected, and BeginThumb/EndThumb enlarge it and restore it around a thumbnail
 * sequence.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Norterex.Win32;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization.Formatters.Soap;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms.VisualStyles;
using System.Windows.Forms.Design;

namespace Norterex.Controls
{
    public sealed partial class SDockPane : SDockBase, ISupportBeginUpdate, IEnumerable<SDockTabPage>
    {
        /// <summary>
        /// What is drawn depends on the hide status: a plain inset frame for an empty pane, a
        /// tab-strip edge line for a normal pane, or a frame and three edge lines for an
        /// auto-showing pane. A hidden pane with no pages draws nothing.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // A pending flag set elsewhere makes the page selector get rebuilt before anything is
            // drawn.
            if (_cmPageSelClosedNoClick)
            {
                ReInitializePageSelector();
            }
            Rectangle rect;
            PenAlignment bak;
            // An empty pane returns here, so none of the tab or main-rectangle drawing below runs
            // without pages.
            if (_tps.Count == 0)
            {
                if (_dockHiding == SDockHideStatus.None)
                {
                    // The extra -1 on width and height is needed because DrawRectangle covers
                    // width+1 by height+1 pixels. For example, with Width 200, _spPad.Left 2 and
                    // _spPad.Hol 4, the width is 195 and the right edge lands at x=197.
                    rect = new Rectangle(_spPad.Left, _spPad.Top, Width - _spPad.Hol - 1, Height - _spPad.Ver - 1);
                    // _penBorder is shared with the other drawing in this method, so its alignment
                    // is saved, set to Inset for the frame and then put back.
                    bak = _penBorder.Alignment;
                    _penBorder.Alignment = PenAlignment.Inset;
                    e.Graphics.DrawRectangle(_penBorder, rect);
                    _penBorder.Alignment = bak;
                }
                return;
            }

            int h;
            Point[] pt;
            int selMax;
            bool blhide;

            if (_dockHiding == SDockHideStatus.None)
            {
                // With a single page and EnabledSinglePanelStyle on, no tab-strip line is drawn.
                // Only the main-rectangle frame below remains.
                if (_tps.Count > 1 || !EnabledSinglePanelStyle)
                {
                    // h reserves 18 pixels for the bar when EnabledBar is set. It shifts the line
                    // for Top, Left and Right alignment, while the Bottom case measures from the
                    // bottom edge and does not use it.
                    h = EnabledBar ? 18 : 0;

                    if (_tps.SelectedTab != null)
                    {
                        pt = new Point[4];
                        // An end tab shortens the gap by one pixel, so the second segment starts
                        // one pixel earlier.
                        selMax = _tps.SelectedTab.Button.IsEndTab ? 1 : 0;
                        blhide = false;
                        // The line along the strip edge is split into two segments, pt0-pt1 and
                        // pt2-pt3, which leaves a gap under the selected button. For Top with
                        // _spPad.Top 2, _tabTitleH 20 and h 18, both segments sit at y=40.
                        switch (_tabAlignment)
                        {
                            case SDockDirection.Top:
                                pt[0] = new Point(_spPad.Left, h + _tabTitleH + _spPad.Top);
                                pt[1] = new Point(_tps.SelectedTab.Button.Left, _tabTitleH + h + _spPad.Top);
                                pt[2] = new Point(_tps.SelectedTab.Button.Right - selMax, _tabTitleH + h + _spPad.Top);
                                pt[3] = new Point(Width - _spPad.Right - 2, _tabTitleH + h + _spPad.Top);
                                // If the selected button's end reaches the far end of the line,
                                // the second segment would be empty or reversed. blhide then skips
                                // drawing it.
                                if (pt[2].X >= pt[3].X) blhide = true;
                                break;
                            case SDockDirection.Left:
                                pt[0] = new Point(_tabTitleH + _spPad.Left, h + _spPad.Top);
                                pt[1] = new Point(_tabTitleH + _spPad.Left, _tps.SelectedTab.Button.Top);
                                pt[2] = new Point(_tabTitleH + _spPad.Left, _tps.SelectedTab.Button.Bottom - selMax);
                                pt[3] = new Point(_tabTitleH + _spPad.Left, Height - _spPad.Bottom - 2);
                                if (pt[2].Y >= pt[3].Y) blhide = true;
                                break;
                            case SDockDirection.Bottom:
                                int bottom = Height - 1;
                                pt[0] = new Point(_spPad.Left, bottom - _tabTitleH - _spPad.Bottom);
                                pt[1] = new Point(_tps.SelectedTab.Button.Left, bottom - _tabTitleH - _spPad.Bottom);
                                pt[2] = new Point(_tps.SelectedTab.Button.Right - selMax, bottom - _tabTitleH - _spPad.Bottom);
                                pt[3] = new Point(Width - _spPad.Right - 2, bottom - _tabTitleH - _spPad.Bottom);
                                if (pt[2].X >= pt[3].X) blhide = true;
                                break;
                            case SDockDirection.Right:
                                int right = Width - 1;
                                pt[0] = new Point(right - _tabTitleH - _spPad.Right, h + _spPad.Top);
                                pt[1] = new Point(right - _tabTitleH - _spPad.Right, _tps.SelectedTab.Button.Top);
                                pt[2] = new Point(right - _tabTitleH - _spPad.Right, _tps.SelectedTab.Button.Bottom - selMax);
                                pt[3] = new Point(right - _tabTitleH - _spPad.Right, Height - _spPad.Bottom - 2);
                                if (pt[2].Y >= pt[3].Y) blhide = true;
                                break;
                            default:
                                break;
                        }
                        e.Graphics.DrawLine(_penBorder, pt[0], pt[1]);
                        if (!blhide)
                            e.Graphics.DrawLine(_penBorder, pt[2], pt[3]);
                    }
                    else
                    {
                        // With pages but no selection, one unbroken line is drawn. It is offset by
                        // the bay's DockSplitWidth, which is 0 outside a bay, rather than by the
                        // padding.
                        int v = 0;
                        if (DockParentBay != null) v = DockParentBay.DockSplitWidth;

                        pt = new Point[2];
                        switch (_tabAlignment)
                        {
                            case SDockDirection.Top:
                                pt[0] = new Point(v, _tabTitleH + h + v);
                                pt[1] = new Point(Width - v - 1, _tabTitleH + h + v);
                                break;
                            case SDockDirection.Left:
                                pt[0] = new Point(_tabTitleH + v, h + v);
                                pt[1] = new Point(_tabTitleH + v, Height - v - 1);
                                break;
                            case SDockDirection.Bottom:
                                int bottom = Height - 1;
                                pt[0] = new Point(v, bottom - _tabTitleH - v);
                                pt[1] = new Point(Width - v - 1, bottom - _tabTitleH - v);
                                break;
                            case SDockDirection.Right:
                                int right = Width - 1;
                                pt[0] = new Point(right - _tabTitleH - v, h + v);
                                pt[1] = new Point(right - _tabTitleH - v, Height - v - 1);
                                break;
                            default:
                                break;
                        }
                        e.Graphics.DrawLine(_penBorder, pt[0], pt[1]);
                    }
                }

                if (DockParentBay != null)
                {
                    // The frame starts one pixel left of and above _rectMain and is drawn with an
                    // Inset pen, so it surrounds the main area inside a bay.
                    rect = Rectangle.FromLTRB(_rectMain.Left - 1, _rectMain.Top - 1, _rectMain.Right, _rectMain.Bottom);
                    bak = _penBorder.Alignment;
                    _penBorder.Alignment = PenAlignment.Inset;
                    e.Graphics.DrawRectangle(_penBorder, rect);
                    _penBorder.Alignment = bak;
                }
            }
            else if (_dockHiding == SDockHideStatus.AutoShowing)
            {
                int right = Width - 1;
                int bottom = Height - 1;

                Rectangle rectBorder = Rectangle.Empty;
                switch (_tabAlignment)
                {
                    case SDockDirection.Top:
                        rectBorder = new Rectangle(0, _tabTitleH + _spPad.Top, right, bottom - _tabTitleH - _spPad.Bottom);
                        break;
                    case SDockDirection.Left:
                        rectBorder = new Rectangle(_tabTitleH + _spPad.Left, 0, right - _tabTitleH - _spPad.Right, bottom);
                        break;
                    case SDockDirection.Bottom:
                        rectBorder = new Rectangle(0, 0, right, bottom - _tabTitleH - _spPad.Bottom);
                        break;
                    case SDockDirection.Right:
                        rectBorder = new Rectangle(0, 0, right - _tabTitleH - _spPad.Right, bottom);
                        break;
                    default:
                        break;
                }

                Point[] ptLine = new Point[2];
                Point ptVec = new Point();
                Point ptVecS = new Point();

                // ptLine starts on the far edge. ptVec moves each later line one pixel inward, and
                // ptVecS pulls both ends in by one pixel. For Top: y=bottom from 0 to right, then
                // y=bottom-1 from 1 to right-1, then y=bottom-2 from 2 to right-2.
                switch (_tabAlignment)
                {
                    case SDockDirection.Top:
                        ptLine[0] = new Point(0, bottom);
                        ptLine[1] = new Point(right, bottom);
                        ptVec.X = 0;
                        ptVec.Y = -1;
                        ptVecS.X = 1;
                        ptVecS.Y = 0;
                        break;
                    case SDockDirection.Left:
                        ptLine[0] = new Point(right, 0);
                        ptLine[1] = new Point(right, bottom);
                        ptVec.X = -1;
                        ptVec.Y = 0;
                        ptVecS.X = 0;
                        ptVecS.Y = 1;
                        break;
                    case SDockDirection.Bottom:
                        ptLine[0] = new Point(0, 0);
                        ptLine[1] = new Point(right, 0);
                        ptVec.X = 0;
                        ptVec.Y = 1;
                        ptVecS.X = 1;
                        ptVecS.Y = 0;
                        break;
                    case SDockDirection.Right:
                        ptLine[0] = new Point(0, 0);
                        ptLine[1] = new Point(0, bottom);
                        ptVec.X = 1;
                        ptVec.Y = 0;
                        ptVecS.X = 0;
                        ptVecS.Y = 1;
                        break;
                    default:
                        break;
                }

                e.Graphics.DrawRectangle(_penBorder, rectBorder);
                // The starting colour is TabLineColor passed through MargeColor with ForeColor at
                // 0.5, and that result passed again with BackColor at 0.5. The pen is created per
                // paint and disposed in the finally block.
                Pen _penAuto = new Pen(SDockDummyForm.MargeColor(SDockDummyForm.MargeColor(TabLineColor, ForeColor, 0.5),
                    BackColor, 0.5));
                try
                {
                    for (int i = 0; i < 3; i++)
                    {
                        e.Graphics.DrawLine(_penAuto, ptLine[0], ptLine[1]);
                        ptLine[0].X += ptVec.X + ptVecS.X;
                        ptLine[0].Y += ptVec.Y + ptVecS.Y;
                        ptLine[1].X += ptVec.X - ptVecS.X;
                        ptLine[1].Y += ptVec.Y - ptVecS.Y;
                        // Each later line's colour is the previous colour passed through
                        // MargeColor with BackColor at 0.62.
                        _penAuto.Color = SDockDummyForm.MargeColor(_penAuto.Color, BackColor, 0.62);
                    }
                }
                finally
                {
                    if (_penAuto != null) ((IDisposable)_penAuto).Dispose();
                }

                if (DockParentBay != null)
                {
                    rect = Rectangle.FromLTRB(_rectMain.Left - 1, _rectMain.Top - 1, _rectMain.Right, _rectMain.Bottom);
                    bak = _penBorder.Alignment;
                    _penBorder.Alignment = PenAlignment.Inset;
                    e.Graphics.DrawRectangle(_penBorder, rect);
                    _penBorder.Alignment = bak;
                }
            }
        }

        /// <summary>
        /// The handler comes from EChangedSelectedIndex, which is this pane's own or else the
        /// parent bay's. Nothing is raised while the layout engine is in slide mode.
        /// </summary>
        private void OnChangedSelectedIndex()
        {
            if (EChangedSelectedIndex != null && !this._le.IsSlideMode)
                EChangedSelectedIndex(this, EventArgs.Empty);
        }

        /// <summary>
        /// Returns the live collection rather than a copy. The designer serializes its contents
        /// rather than the property itself.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Browsable(false)]
        public TabPageCollection TabPages
        {
            get
            {
                return _tps;
            }            
        }

        #region override Control.SelectedIndex
        /// <summary>
        /// An index outside 0..Count-1 returns false and changes nothing.
        /// </summary>
        public bool SelectTab(int i)
        {
            if (i > -1 && i < _tps.Count)
            {
                SDockTabPage sdTabPage = _tps[i];
                return SelectTab(sdTabPage);
            }
            return false;
        }
        #endregion

        #region override Control.SelectedTab
        /// <summary>
        /// Returns false for null or a page not in this pane. Otherwise it returns true, even when
        /// the page was already selected and nothing changed.
        /// </summary>
        public bool SelectTab(SDockTabPage tp)
        {
            if (tp == null || !_tps.Contains(tp))
                return false;

            // Selecting a tab on a pane hidden in a bay pops the pane out. Bounds are saved to
            // _lastHidingBound, and the pane grows along its hide direction to min(80% of the
            // parent, max(3 times the current size, the size before hiding)). For example, Height
            // 30, parent 600 and saved 200 give min(480, max(90, 200)) = 200.
            if (DockParentBay != null && HideStatus == SDockHideStatus.Hiding)
            {
                this._lastHidingBound = Bounds;
                BeginUpdate();
                this.BringToFront();
                DockParentBay.BringToFrontButtons();
                switch (HideDirection)
                {
                    case SDockDirection.Top:
                        Height = (int)Math.Min(Parent.Height * 0.8, Math.Max(Height * 3, _lastBeforHideSize.Height));
                        break;
                    case SDockDirection.Left:
                        Width = (int)Math.Min(Parent.Width * 0.8, Math.Max(Width * 3, _lastBeforHideSize.Width));
                        break;
                    case SDockDirection.Bottom:
                        int h = (int)Math.Min(Parent.Height * 0.8, Math.Max(Height * 3, _lastBeforHideSize.Height));
                        // For Bottom and Right the pane grows toward the parent's interior. Top or
                        // Left moves back by the growth so the docked edge stays fixed. For
                        // example, Top 570 and Height 30 growing to 200 give Top 400.
                        Top -= h - Height;
                        Height = h;
                        break;
                    case SDockDirection.Right:
                        int w = (int)Math.Min(Parent.Width * 0.8, Math.Max(Width * 3, _lastBeforHideSize.Width));
                        Left -= w - Width;
                        Width = w;
                        break;
                }
                // In this branch the selection is assigned even if it is unchanged. The status
                // becomes AutoShowing and the auto-show timer starts inside the same batch.
                _tps.SelectedTab = tp;
                SetHideStatus(SDockHideStatus.AutoShowing);
                StartAutoShowTimer();
                EndUpdate();
                if (!SuspendChangedSelectedIndex && _tps.SelectedIndex != _lastSelectedIndex)
                {
                    _lastSelectedIndex = _tps.SelectedIndex;
                    OnChangedSelectedIndex();
                }
            }
            else
            {
                // On a visible pane, re-selecting the current tab skips the batch and the event
                // entirely.
                if (!object.Equals(tp, _tps.SelectedTab))
                {
                    BeginUpdate();
                    _tps.SelectedTab = tp;
                    EndUpdate();
                    // Comparing with _lastSelectedIndex stops the event firing twice for one
                    // index. Updating it only here means changes made while
                    // SuspendChangedSelectedIndex is set are reported at the next unsuppressed
                    // change.
                    if (!SuspendChangedSelectedIndex && _tps.SelectedIndex != _lastSelectedIndex)
                    {
                        _lastSelectedIndex = _tps.SelectedIndex;
                        OnChangedSelectedIndex();
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Swaps the visible page directly, without update batching: the old page is hidden and the
        /// new one is shown at MainRect and brought forward. No selected-index event and no title
        /// sync happen here. The redraw message is sent with 0 before and 1 after so the swap is
        /// not drawn halfway.
        /// </summary>
        internal void SelectTabForThumb(SDockTabPage tp)
        {
            SendMessageA(this.Handle, 0xb, 0, 0); //シーケンス中は再描画しない
            this.BringToFront();
            this.SuspendLayout();
            if (_tps.SelectedTab != null) _tps.SelectedTab.Visible = false;
            _tps.SelectedTab = tp;
            tp.Bounds = MainRect;
            tp.Visible = true;
            tp.BringToFront();
            this.ResumeLayout(false);
            SendMessageA(this.Handle, 0xb, 1, 0);
        }
        /// <summary>
        /// Must be paired with EndThumb, which restores the bounds saved in _rectThumb. A hidden
        /// pane grows the same way as in SelectTab, but its hide status and timer are left alone,
        /// and the main rectangle is recomputed for the new size.
        /// </summary>
        internal void BeginThumb()
        {
            this._rectThumb = this.Bounds;
            if (DockParentBay != null && HideStatus == SDockHideStatus.Hiding)
            {
                this.SuspendLayout();
                switch (HideDirection)
                {
                    case SDockDirection.Top:
                        Height = (int)Math.Min(Parent.Height * 0.8, Math.Max(Height * 3, _lastBeforHideSize.Height));
                        break;
                    case SDockDirection.Left:
                        Width = (int)Math.Min(Parent.Width * 0.8, Math.Max(Width * 3, _lastBeforHideSize.Width));
                        break;
                    case SDockDirection.Bottom:
                        int h = (int)Math.Min(Parent.Height * 0.8, Math.Max(Height * 3, _lastBeforHideSize.Height));
                        Top -= h - Height;
                        Height = h;
                        break;
                    case SDockDirection.Right:
                        int w = (int)Math.Min(Parent.Width * 0.8, Math.Max(Width * 3, _lastBeforHideSize.Width));
                        Left -= w - Width;
                        Width = w;
                        break;
                }
                this.ResumeLayout(false);
                CalcMainRect();
            }
        }
        internal void EndThumb(SDockTabPage tp)
        {
            // Bounds return to what BeginThumb saved, so a pane that was enlarged goes back to its
            // hidden size.
            Bounds = this._rectThumb;
            if (DockParentBay != null)
            {
                DockParentBay.BringToFrontButtons();
            }
            // A null page ends the sequence without changing the selection. Otherwise the
            // selection is set inside a batch, with no selected-index event.
            if (tp != null)
            {
                BeginUpdate();
                _tps.SelectedTab = tp;
                EndUpdate();
            }
        }
        /// <summary>
        /// When true, SelectTab and EndUpdate(bool, bool) do not raise the selected-index event.
        /// </summary>
        [DefaultValue(false)]
        [Browsable(false)]
        public bool SuspendChangedSelectedIndex
        {
            get { return _suspendChangedSelectedIndex; }
            set { _suspendChangedSelectedIndex = value; }
        }

        #endregion

        /// <summary>
        /// Forwards to the collection's SuspendOnPage0 flag. LoadFrom sets it while it clears the
        /// old pages and clears it afterwards.
        /// </summary>
        [Browsable(false)]
        [DefaultValue(false)]
        public bool SuspendBeforeClosePane
        {
            get
            {
                return _tps.SuspendOnPage0;
            }
            set
            {
                _tps.SuspendOnPage0 = value;
            }
        }
        internal void SuspendOnPageZero()
        {
            _tps.SuspendOnPage0 = true;
        }
        internal void ResumeOnPageZero()
        {
            _tps.SuspendOnPage0 = false;
        }
        #region TabPage操作
        /// <summary>
        /// フォーカスしているタブの次のタブをフォーカス
        /// </summary>        
        public void SelectNextTab(bool loop)
        {
            if (_tps.Count > 1)
            {
                int i = _tps.SelectedIndex;
                i++;
                if (i < _tps.Count)
                {
                    SDockTabPage curpage = _tps[i];
                    SelectTab(curpage);
                }
                else if (loop)
                {
                    SDockTabPage curpage = _tps[0];
                    SelectTab(curpage);
                }
            }
        }
        /// <summary>
        /// フォーカスしているタブの前のタブをフォーカス
        /// </summary>        
        public void SelectPrevTab(bool loop)
        {
            if (_tps.Count > 1)
            {
                int i = _tps.SelectedIndex;
                i--;
                if (i > -1)
                {
                    SDockTabPage curpage = _tps[i];
                    SelectTab(curpage);
                }
                else if (loop)
                {
                    i = _tps.Count - 1;
                    SDockTabPage curpage = _tps[i];
                    SelectTab(curpage);
                }
            }
        }


        /// <summary>
        /// Read-only; the selection is changed through SelectTab or SelectedTab.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public int SelectedIndex
        {
            get
            {
                return _tps.SelectedIndex;
            }
        }

        [Browsable(false)]
        public SDockTabPage SelectedTab
        {
            get
            {
                return _tps.SelectedTab;
            }
            // Goes through SelectTab, so null or a page from another pane is silently ignored.
            set
            {
                SelectTab(value);
            }
        }
        /// <summary>
        /// The designer's ShouldSerialize pattern: SelectedTab is written only when a page is
        /// selected.
        /// </summary>
        public bool ShouldSerializeSelectedTab()
        {
            return !(_tps.SelectedTab == null);
        }
        #endregion

        #region IList members

        public int IndexOf(SDockTabPage item)
        {
            return _tps.IndexOf(item);
        }

        /// <summary>
        /// Inserts without selecting the page; the three-argument overload lets the caller choose.
        /// </summary>
        public void Insert(int index, SDockTabPage item)
        {
            _tps.Insert(index, item, false);
        }
        public void Insert(int index, SDockTabPage item, bool doSelect)
        {
            _tps.Insert(index, item, doSelect);
        }
        public void RemoveAt(int index)
        {
            _tps.RemoveAt(index);
        }
        public void RemoveByKey(string key)
        {
            _tps.RemoveByKey(key);
        }

        /// <summary>
        /// The indexers are read-only; pages are added and removed through the methods below.
        /// </summary>
        public SDockTabPage this[int index]
        {
            get
            {
                return _tps[index];
            }
        }
        public SDockTabPage this[string key]
        {
            get
            {
                return _tps[key];
            }
        }

        #endregion

        #region ICollection members
        public bool ContainsKey(string key)
        {
            return _tps.ContainsKey(key);
        }
        public int IndexOfKey(string key)
        {
            return _tps.IndexOfKey(key);
        }

        public void Add(SDockTabPage item)
        {
            _tps.Add(item);
        }
        public void AddRange(SDockTabPage[] items)
        {
            _tps.AddRange(items);
        }

        /// <summary>
        /// Clears every page through the collection. Any handling on closing the last page depends
        /// on SuspendBeforeClosePane.
        /// </summary>
        public void ClearTabPages()
        {
            _tps.Clear();
        }

        public bool Contains(SDockTabPage item)
        {
            return _tps.Contains(item);
        }

        public int TabCount
        {
            get { return _tps.Count; }
        }
        public bool Remove(SDockTabPage item)
        {
            return _tps.Remove(item);
        }
        public bool RemoveRange(SDockTabPage[] items)
        {
            return _tps.RemoveRange(items);
        }
        #endregion

        #region IEnumerable<SDockTabPage> members

        public IEnumerator<SDockTabPage> GetEnumerator()
        {
            return _tps.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _tps.GetEnumerator();
        }

        #endregion

        /// <summary>
        /// An empty batch: when this is the outermost level it still runs the final layout, title
        /// sync and invalidation in EndUpdate.
        /// </summary>
        private void DoUpdate()
        {
            this.BeginUpdate();
            this.EndUpdate();
        }

        /// <summary>
        /// Unlike SelectTab, this raises the event whether or not the index changed, and it leaves
        /// _lastSelectedIndex as it is.
        /// </summary>
        internal void EndUpdate(bool doInvalidate, bool raiseEvents)
        {
            EndUpdate(doInvalidate);
            if (raiseEvents && !SuspendChangedSelectedIndex)
                OnChangedSelectedIndex();
        }
        
        /// <summary>
        /// Each call increments _updateCount and suspends layout, so each level needs one
        /// EndUpdate. Redraw is turned off only on the first level, and only when the parent is not
        /// itself mid-update. Under a parent with depth above 0 the count rises without the
        /// message.
        /// </summary>
        public override void BeginUpdate()
        {
            if (Parent is ISupportBeginUpdate)
            {
                int parentUC = (Parent as ISupportBeginUpdate).UpdateDepth;
                if (parentUC == 0)
                {
                    if (_updateCount++ == 0)
                        SendMessageA(this.Handle, 0xb, 0, 0); //シーケンス中は再描画しない
                }
                else
                {
                    _updateCount++;
                }                
                this.SuspendLayout();
            }
            else
            {
                if (_updateCount++ == 0)
                    SendMessageA(this.Handle, 0xb, 0, 0); //シーケンス中は再描画しない
                
                this.SuspendLayout();
            }
        }

        public override void EndUpdate()
        {
            EndUpdate(true);
        }
        /// <summary>
        /// Throws on an unmatched call, except when the parent is mid-update. The outermost level
        /// runs _le.Layout, resumes layout and turns redraw on. With doInvalidate it then repaints:
        /// in slide mode only _rectTabs, otherwise everything after copying the selected page's
        /// text to _tabbar and an SDockForm parent's title, or clearing _tabbar when nothing is
        /// selected.
        /// </summary>
        internal void EndUpdate(bool doInvalidate)
        {
            if (Parent is ISupportBeginUpdate)
            {
                int parentUC = (Parent as ISupportBeginUpdate).UpdateDepth;

                if (parentUC == 0)
                {
                    if (_updateCount == 0)
                        throw new InvalidOperationException("BeginUpdate,EndUpdateは同じ回数だけ呼び出す必要があります。");
                    else if (--_updateCount == 0)
                    {
                        _le.Layout(this, EmptyLayout);
                        ResumeLayout(false);
                        SendMessageA(this.Handle, 0xb, 1, 0);
                        if (doInvalidate)
                        {
                            if (_le.IsSlideMode)
                            {
                                Invalidate(_rectTabs, true);
                            }
                            else
                            {
                                if (_tps.SelectedTab != null)
                                {
                                    if (Parent is SDockForm)
                                        Parent.Text = _tps.SelectedTab.Text;
                                    _tabbar.Text = _tps.SelectedTab.Text;
                                }
                                else
                                {
                                    _tabbar.Text = "";
                                }
                                Invalidate(true);
                            }
                        }
                    }
                    else
                    {
                        ResumeLayout(false);
                    }
                }
                else
                {
                    // While the parent is in its own update, the outermost level here only lays
                    // out and resumes. Redraw was never turned off for this batch, so there is
                    // nothing to turn back on.
                    if (--_updateCount == 0)
                    {
                        _le.Layout(this, EmptyLayout);
                        ResumeLayout(false);
                    }
                    else
                    {
                        ResumeLayout(false);
                    }
                }
            }
            else
            {
                if (_updateCount == 0)
                {
                    throw new InvalidOperationException("BeginUpdate,EndUpdateは同じ回数だけ呼び出す必要があります。");
                }                    
                else if (--_updateCount == 0)
                {
                    _le.Layout(this, EmptyLayout);
                    ResumeLayout(false);
                    SendMessageA(this.Handle, 0xb, 1, 0);
                    // Without a parent, the title sync and invalidation are skipped, although
                    // layout and redraw are still restored.
                    if (doInvalidate && Parent != null)
                    {
                        if (_le.IsSlideMode)
                        {
                            Invalidate(_rectTabs, true);
                        }
                        else
                        {
                            if (_tps.SelectedTab != null)
                            {
                                if (Parent is SDockForm)
                                    Parent.Text = _tps.SelectedTab.Text;
                                _tabbar.Text = _tps.SelectedTab.Text;
                            }
                            else
                            {
                                _tabbar.Text = "";
                            }
                            Invalidate(true);
                        }
                    }
                }
                else
                {
                    ResumeLayout(false);
                }
            }
        }
        /// <summary>
        /// Uses the same counting as EndUpdate(bool), but always invalidates the whole control. It
        /// has no slide-mode branch and leaves the titles unchanged.
        /// </summary>
        internal void EndUpdateOnlyTabTitle()
        {
            if (Parent is ISupportBeginUpdate)
            {
                int parentUC = (Parent as ISupportBeginUpdate).UpdateDepth;

                if (parentUC == 0)
                {
                    if (_updateCount == 0)
                        throw new InvalidOperationException("BeginUpdate,EndUpdateは同じ回数だけ呼び出す必要があります。");
                    else if (--_updateCount == 0)
                    {
                        _le.Layout(this, EmptyLayout);
                        ResumeLayout(false);
                        SendMessageA(this.Handle, 0xb, 1, 0);
                        Invalidate(true);
                    }
                    else
                    {
                        ResumeLayout(false);
                    }
                }
                else
                {
                    if (--_updateCount == 0)
                    {
                        _le.Layout(this, EmptyLayout);
                        ResumeLayout(false);
                    }
                    else
                    {
                        ResumeLayout(false);
                    }
                }
            }
            else
            {
                if (_updateCount == 0)
                {
                    throw new InvalidOperationException("BeginUpdate,EndUpdateは同じ回数だけ呼び出す必要があります。");
                }
                else if (--_updateCount == 0)
                {
                    _le.Layout(this, EmptyLayout);
                    ResumeLayout(false);
                    SendMessageA(this.Handle, 0xb, 1, 0);
                    Invalidate(true);
                }
                else
                {
                    ResumeLayout(false);
                }
            }
        }

        /// <summary>
        /// Child controls read this the way BeginUpdate here reads the parent's depth, to tell
        /// whether a batch is still open above them.
        /// </summary>
        [Browsable(false)]
        public override int UpdateDepth
        {
            get
            {
                return _updateCount;
            }
        }
        /// <summary>
        /// Returns false without touching the pane when the config has an error. Otherwise it
        /// rebuilds the pane inside one batch with _suspendAll set. It ends with EndUpdate(false),
        /// so nothing is invalidated at the end.
        /// </summary>
        public bool LoadFrom(SDockPaneConfig conf, SDockBay bay)
        {
            if (conf.HasError) return false;
            this.BeginUpdate();

            _suspendAll = true;
            // b_noConnectEvent is held true only while the bay's properties are applied.
            // Properties from the config follow only when the config is initialized.
            b_noConnectEvent = true;
            InitalizeMainProperties(bay);
            b_noConnectEvent = false;
            if (conf.Initialized)
            {
                InitalizeMainProperties(conf);
            }

            // The main pane is always fixed; other panes take the fixed flag from the config.
            if (IsMainPane)
            {
                IsFixedPane = true;
            }
            else
            {
                IsFixedPane = conf.IsFixedPane;
            }
            SuspendBeforeClosePane = true;
            // Existing pages are not disposed here; they are handed to conf.TrashPages before the
            // collection is cleared.
            if (TabPages.Count > 0)
            {
                SDockTabPage[] hazukio = new SDockTabPage[TabCount];
                TabPages.CopyTo(hazukio, 0);
                conf.TrashPages.AddRange(hazukio);
                TabPages.Clear();
            }

            SuspendBeforeClosePane = false;

            _tabFirstVisibleIndex = 0;

            // All pages listed in the config are detached from their current panes before any is
            // added here. Each source pane removes its page inside its own batch with _suspendAll
            // set and ends without invalidation.
            for (int i = 0; i < conf.PageList.Count; i++)
            {
                SDockTabPageInfo pInfo = conf.PageList[i];
                if (pInfo.Page != null)
                {
                    SDockTabPage sdpage = pInfo.Page;
                    if (sdpage.Parent != null && sdpage.Parent is SDockPane)
                    {
                        SDockPane d_pane = sdpage.Parent as SDockPane;

                        d_pane.BeginUpdate();
                        d_pane._suspendAll = true;

                        d_pane.Remove(sdpage);

                        d_pane._suspendAll = false;
                        d_pane.EndUpdate(false);
                    }
                }
            }
            for (int i = 0; i < conf.PageList.Count; i++)
            {
                SDockTabPageInfo pInfo = conf.PageList[i];
                if (pInfo.Page != null)
                {
                    // The page is obtained through conf.GetPage rather than taken straight from
                    // pInfo.Page.
                    SDockTabPage sdpage = conf.GetPage(pInfo);
                    Add(sdpage);
                }
            }

            // Rebuilding from a config clears the root and the bottom and right neighbour links
            // and makes the pane fully shown.
            DockRoot = null;
            DockPaneBottom = null;
            DockPaneRight = null;

            SetHideStatus(SDockHideStatus.None);

            // The saved index is clamped to the last page. For example, a saved index of 5 with 3
            // tabs selects index 2. Nothing is done for a single tab.
            if (conf.SelectedIndex > -1 && TabCount > 1)
            {
                int selIndex = conf.SelectedIndex > TabCount - 1 ? TabCount - 1 : conf.SelectedIndex;
                if (selIndex != SelectedIndex)
                {
                    SelectTab(_tps[selIndex]);
                }
            }
            if (_tps.SelectedTab != null)
            {
                // The bar shows the selected page's values even when the selection was not changed
                // above.
                _tabbar.SetValues(_tps.SelectedTab);
            }

            _suspendAll = false;
            EndUpdate(false);

            return true;
        }

        /// <summary>
        /// Each handler property resolves in the same way: this pane's own handler, else the parent
        /// bay's, else null. Setting a handler on the bay therefore covers every pane without its
        /// own.
        /// </summary>
        internal BeforeCloseTabPageEventHandler EBeforeCloseTabPage
        {
            get
            {
                if (e_beforeCloseTabPage != null) return e_beforeCloseTabPage;
                SDockBay bay = GetParentBay();
                if (bay != null) return bay.e_beforeCloseTabPage;
                return null;
            }
        }
        internal AfterCloseTabPageEventHandler EAfterCloseTabPage
        {
            get
            {
                if (e_afterCloseTabPage != null) return e_afterCloseTabPage;
                SDockBay bay = GetParentBay();
                if (bay != null) return bay.e_afterCloseTabPage;
                return null;
            }
        }
        internal CancelAndDisposeEventHandler EBeforeClosePane
        {
            get
            {
                if (e_beforeClosePane != null) return e_beforeClosePane;
                SDockBay bay = GetParentBay();
                if (bay != null) return bay.e_beforeClosePane;
                return null;
            }
        }

        /// <summary>
        /// OnChangedSelectedIndex reads this to raise the selected-index event.
        /// </summary>
        [Category("SDEvent")]
        internal EventHandler EChangedSelectedIndex
        {
            get
            {
                if (e_changedSelectedIndex != null) return e_changedSelectedIndex;
                SDockBay bay = GetParentBay();
                if (bay != null) return bay.e_changedSelectedIndex;
                return null;
            }
        }

        [Category("SDEvent")]
        internal ChangedPaneCompositionEventHandler EAfterCreatePane
        {
            get
            {
                if (e_afterCreatePane != null) return e_afterCreatePane;
                SDockBay bay = GetParentBay();
                if (bay != null) return bay.e_afterCreatePane;
                return null;
            }
        }

        [Category("SDEvent")]
        internal ChangedPaneCompositionEventHandler EAfterMergedPane
        {
            get
            {
                if (e_afterMergedPane != null) return e_afterMergedPane;
                SDockBay bay = GetParentBay();
                if (bay != null) return bay.e_afterMergedPane;
                return null;
            }
        }

        [Category("SDEvent")]
        internal ChangedPaneCompositionEventHandler EAfterDockedPane
        {
            get
            {
                if (e_afterDockedPane != null) return e_afterDockedPane;
                SDockBay bay = GetParentBay();
                if (bay != null) return bay.e_afterDockedPane;
                return null;
            }
        }
        protected override void Dispose(bool disposing)
        {
            // From the finalizer thread only the base releases its own handle; the menus and
            // timers below belong to the UI thread.
            if (!disposing) { base.Dispose(disposing); return; }
            // _le is disposed and set to null, so a repeated Dispose skips it. The helpers below
            // release the timer, dock items, cursor, main items and close menu before the base.
            if (_le != null)
                _le.Dispose();
            _le = null;

            DisposeAutoShowTimer();
            DisposeDockItems();
            DisposeCursor();
            DisposeMainItems();
            DisposeMenuClose();

            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
