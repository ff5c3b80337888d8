/*
 * Part of the main form that wires embedded web pages, media tabs and dockable tool panes into the
 * docking bay. A link remembered from a right click can be dragged out of a browser and dropped as
 * text onto whatever pane lies under the cursor. A 500 ms timer pulls keyboard focus back into the
 * focused browser while the mouse is over it. Search and address combo boxes keep
 * most-recent-first histories and open results in new web tabs. Menu handlers show and hide the
 * property grid, event log and in-page tool strip panes, and create media tabs.
 */
using System;
using System.Web;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Norterex.Controls;

namespace SDockMMB
{
    public partial class SDockMMBMainForm : System.Windows.Forms.Form, System.Windows.Forms.IMessageFilter
    {
        /// <summary>
        /// Starts a link drag when a remembered link exists, no link drag is running, and the mouse
        /// moves with the right button held. The link text is not put in the data object;
        /// OnQueryContinueDrag reads it from _lastClickedLink when the drop happens.
        /// </summary>
        private void Document_MouseMove(object sender, HtmlElementEventArgs e)
        {
            if (!_nowLinkDragging && _lastClickedLink != null)
            {
                if (_lastClickedLink.Length > 0)
                {
                    if ((Control.MouseButtons & MouseButtons.Right) == MouseButtons.Right)
                    {
                        Point p = System.Windows.Forms.Cursor.Position;
                        // Squaring each axis offset and comparing with 8*8 means the drag starts
                        // once the cursor moves more than 8 pixels horizontally or vertically. For
                        // example, dx = 9 gives 81 > 64 and starts it, while dx = 8 gives 64 and
                        // does not.
                        if (Math.Pow(p.X - _lastRClickedPoint.X, 2) > 8 * 8
                        || Math.Pow(p.Y - _lastRClickedPoint.Y, 2) > 8 * 8)
                        {
                            DataObject obj = new DataObject();
                            obj.SetData(DataFormats.FileDrop, true, "dummy.url");
                            // DoDragDrop blocks until the drag ends, and OnQueryContinueDrag is
                            // consulted throughout, so link state is cleared there rather than
                            // here.
                            DoDragDrop(obj, DragDropEffects.Link);
                            e.ReturnValue = true;
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Completes or aborts the link drag started in Document_MouseMove, using the cursor
        /// position rather than a drop target to find the receiving pane.
        /// </summary>
        protected override void OnQueryContinueDrag(QueryContinueDragEventArgs qcdevent)
        {
            if (qcdevent.Action == DragAction.Drop)
            {
                if (_lastClickedLink != null)
                {
                    // The link is copied and the fields cleared before the drop is delivered, so a
                    // later mouse move cannot restart a drag with the same link.
                    string link = _lastClickedLink;
                    _lastClickedLink = null;
                    _nowLinkDragging = false;
                    SDockPane pane = sDockBay.GetPaneFromScreenPoint(Cursor.Position);
                    if (pane != null)
                    {
                        ContentDragDrop(pane, link, ContentType.Text);
                    }
                }
            }
            else if (qcdevent.Action == DragAction.Continue)
            {
                // Clearing _lastClickedLink elsewhere during a drag makes the next query cancel
                // the drag.
                if (_lastClickedLink == null)
                {
                    qcdevent.Action = DragAction.Cancel;
                }
            }
            else if (qcdevent.Action == DragAction.Cancel)
            {
                _lastClickedLink = null;
                _nowLinkDragging = false;
            }
            base.OnQueryContinueDrag(qcdevent);
        }

        /// <summary>
        /// Detaches a browser from focus tracking and favorites bookkeeping. When the last tracked
        /// browser goes, the refocus timer stops. Both the forward (browser to URL) and reverse
        /// (URL keyed) favorites maps are updated so they stay in step.
        /// </summary>
        private void UnlinkWebInner(ExtendedWebBrowser wb)
        {
            if (_webInnerObjTable.Contains(wb))
            {
                _webInnerObjTable.Remove(wb);
                if (_webInnerObjTable.Count == 0)
                {
                    StopTimerForWebInnerObj();
                }
            }
            if (_favItems != null && _favItems.ContainsKey(wb))
            {
                string url = _favItems[wb];
                if (_favItemsRev.ContainsKey(url))
                {
                    _favItemsRev.Remove(url);
                }
                _favItems.Remove(wb);
            }
        }

        /// <summary>
        /// Lazily creates the timer and its callback, and returns early if the timer is already
        /// running. Tick is attached here and detached in StopTimerForWebInnerObj, so start/stop
        /// pairs keep a single handler. Removing a freshly created delegate works because delegate
        /// equality compares target and method.
        /// </summary>
        private void StartTimerForWebInnerObj()
        {
            if (_timerForWebInnerObj == null)
            {
                _timerForWebInnerObj = new System.Windows.Forms.Timer();
                _timerForWebInnerCallback = new System.Threading.TimerCallback(CallBackForWebInnerObj);
            }
            else if (_timerForWebInnerObj.Enabled)
            {
                return;
            }
            _timerForWebInnerObj.Interval = 500;
            _timerForWebInnerObj.Tick += new System.EventHandler(_timerForWebInnerObj_Tick);
            _timerForWebInnerObj.Start();
        }

        private void StopTimerForWebInnerObj()
        {
            if (_timerForWebInnerObj != null)
            {
                _timerForWebInnerObj.Stop();
                _timerForWebInnerObj.Tick -= new System.EventHandler(_timerForWebInnerObj_Tick);
            }
        }

        private void DisposeTimerForWebInnerObj()
        {
            if (_timerForWebInnerObj != null)
            {
                _timerForWebInnerObj.Stop();
                _timerForWebInnerObj.Tick -= new System.EventHandler(_timerForWebInnerObj_Tick);
                _timerForWebInnerObj.Dispose();
                _timerForWebInnerObj = null;
            }
        }

        /// <summary>
        /// The callback goes through Invoke so it runs on the UI thread. Without a window handle,
        /// Invoke would throw, so ticks before creation or after destruction are skipped. The true
        /// argument is not read by the callback.
        /// </summary>
        private void _timerForWebInnerObj_Tick(object sender, System.EventArgs e)
        {
            if (this.IsHandleCreated)
            {
                this.Invoke(_timerForWebInnerCallback, new object[] { true });
            }
        }

        /// <summary>
        /// Refocuses the browser and its document only when every condition holds: it was the last
        /// focused content, its top-level form is the active form, it is registered in
        /// _webInnerObjTable, the cursor is inside its client area, and a document is loaded.
        /// </summary>
        private void CallBackForWebInnerObj(object state)
        {
            if (!(_contentLastFocused is ExtendedWebBrowser))
            {
                return;
            }
            ExtendedWebBrowser wb = _contentLastFocused as ExtendedWebBrowser;
            Control topC = wb.TopLevelControl;
            if (object.Equals(Form.ActiveForm, topC) && _webInnerObjTable.Contains(wb))
            {
                Point scrP = Cursor.Position;
                Point wbP = wb.PointToClient(scrP);
                if (wb.ClientRectangle.Contains(wbP))
                {
                    HtmlDocument doc = wb.Document;
                    if (doc != null)
                    {
                        wb.Focus();
                        doc.Focus();
                    }
                }
            }
        }

        /// <summary>
        /// Packs the two permission flags into one digit character starting at '0' (48): script
        /// adds 1 and ActiveX adds 2. Both on gives 51, which is '3'; script only gives '1';
        /// neither gives '0'.
        /// </summary>
        private string GetSecurityString(ExtendedWebBrowser wb)
        {
            int value = 48;
            if (wb.AllowScript)
            {
                value = value + 1;
            }
            if (wb.AllowActiveX)
            {
                value = value + 2;
            }
            return new string((char)value, 1);
        }

        /// <summary>
        /// Inverse of GetSecurityString. Characters below '0' leave the browser unchanged. Higher
        /// characters are decoded by their bits, so '5' (offset 5, binary 101) enables script and
        /// disables ActiveX.
        /// </summary>
        private void SetSecurityValue(ExtendedWebBrowser wb, char value)
        {
            int baseChr = (int)'0';
            int v = (int)value;
            if (v < baseChr)
            {
                return;
            }
            int v2 = v - baseChr;
            wb.AllowScript = (v2 & 1) != 0;
            wb.AllowActiveX = (v2 & 2) != 0;
        }

        /// <summary>
        /// Refreshes a web tab's caption, keyword and tooltip from its current URL, and does
        /// nothing when no URL is loaded. Local files are described through SetFileInfo with the
        /// "Web" tag.
        /// </summary>
        private void SetUrlKeword(SDockTabPage tp)
        {
            ExtendedWebBrowser wb = tp.FirstChild as ExtendedWebBrowser;
            string title = wb.DocumentTitle;
            Uri url = wb.Url;
            if (url == null)
            {
                return;
            }
            if (url.AbsoluteUri.StartsWith("file:///"))
            {
                string fpath = url.LocalPath;
                if (fpath.Length > 0)
                {
                    // A path FileInfo cannot accept throws; the exception is swallowed so the tab
                    // keeps its previous text.
                    try
                    {
                        System.IO.FileInfo finfo = new System.IO.FileInfo(fpath);
                        SetFileInfo(tp, finfo, "Web");
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            else
            {
                // Pages without a title fall back to the full URI so the tab caption is never
                // empty.
                if (title.Length == 0)
                {
                    title = url.AbsoluteUri;
                }
                tp.Text = title;
                // The keyword has the form "Web" + URI + "///t/" + one security digit + "/" +
                // title, so the permission character sits directly after the "///t/" marker.
                tp.Keyword = "Web" + url.AbsoluteUri + "///t/" + GetSecurityString(wb) + "/" + title;
                tp.ToolTipText = url.AbsoluteUri;
            }
        }

        /// <summary>
        /// Navigates a web tab to the home page of the first selected search engine. Returns false
        /// when the tab is not a web tab or no engine is selected.
        /// </summary>
        private bool NavigateSearchEnginePotal(SDockTabPage tp)
        {
            if (_contentWeb.Contains(tp))
            {
                ExtendedWebBrowser wb = tp.FirstChild as ExtendedWebBrowser;
                // mTSBtnSrch.Tag holds the selected engine menu items set up by
                // InitializeSrchBtns. Only element 0 is used, even in multi-search mode.
                List<ToolStripMenuItem> tsbsub = mTSBtnSrch.Tag as List<ToolStripMenuItem>;
                if (tsbsub == null || tsbsub.Count == 0)
                {
                    return false;
                }
                SrchEnginePair sp = tsbsub[0].Tag as SrchEnginePair;
                wb.Navigate(sp.HomeUrl);
                return true;
            }
            return false;
        }

        private void NavigateHome(SDockTabPage tp)
        {
            if (_contentWeb.Contains(tp))
            {
                ExtendedWebBrowser wb = (tp.FirstChild as ExtendedWebBrowser);
                wb.GoHome();
            }
        }

        /// <summary>
        /// Searches with the first selected engine by appending the URL-encoded text to its search
        /// URL. HttpUtility.UrlEncode turns spaces into '+', so "a b" is sent as "a+b".
        /// </summary>
        private bool NavigateSearchResult(SDockTabPage tp, string srchText)
        {
            if (_contentWeb.Contains(tp))
            {
                ExtendedWebBrowser wb = tp.FirstChild as ExtendedWebBrowser;
                List<ToolStripMenuItem> tsbsub = mTSBtnSrch.Tag as List<ToolStripMenuItem>;
                if (tsbsub == null || tsbsub.Count == 0)
                {
                    return false;
                }
                string s = HttpUtility.UrlEncode(srchText);
                SrchEnginePair sp = tsbsub[0].Tag as SrchEnginePair;
                wb.Navigate(sp.SearchUrl + s);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Variant that searches with an explicitly given engine, bypassing the selection list. It
        /// is used for right-click searches on a single engine item.
        /// </summary>
        private bool NavigateSearchResult(SDockTabPage tp, string srchText, SrchEnginePair sp)
        {
            if (_contentWeb.Contains(tp))
            {
                ExtendedWebBrowser wb = tp.FirstChild as ExtendedWebBrowser;
                string s = HttpUtility.UrlEncode(srchText);
                wb.Navigate(sp.SearchUrl + s);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Builds the selected-engine list with Google as the only entry and stores it in the split
        /// button's Tag. Every engine menu item gets its SrchEnginePair in Tag, which the click and
        /// right-click handlers read back. The tooltip names the key bound to _setKey.WebSearch.
        /// </summary>
        private void InitializeSrchBtns()
        {
            List<ToolStripMenuItem> tsbsub = new List<ToolStripMenuItem>();
            mTSBtnSrch.Tag = tsbsub;
            tsbsub.Add(mTSBtnSrchGoogle);
            SrchEnginePair sp = new SrchEnginePair(SrchEngineType.Google);
            mTSBtnSrch.ToolTipText = sp.GetToolTipForHome() + Environment.NewLine + Enum.GetName(typeof(Keys), _setKey.WebSearch) + " でドロップダウンを開きます";
            mTSComboSrch.ToolTipText = sp.GetToolTipForSrch();
            mTSBtnSrchGoogle.Tag = sp;
            mTSBtnSrchGoogle.ToolTipText = SrchEnginePair.GetToolTipForSrchSub(SrchEngineType.Google);

            mTSBtnSrchMSN.ToolTipText = SrchEnginePair.GetToolTipForSrchSub(SrchEngineType.MSN);
            mTSBtnSrchYahoo.ToolTipText = SrchEnginePair.GetToolTipForSrchSub(SrchEngineType.Yahoo);
            mTSBtnSrchOCN.ToolTipText = SrchEnginePair.GetToolTipForSrchSub(SrchEngineType.OCN);
            mTSBtnSrchNifty.ToolTipText = SrchEnginePair.GetToolTipForSrchSub(SrchEngineType.Nifty);

            mTSBtnSrchMSN.Tag = new SrchEnginePair(SrchEngineType.MSN);
            mTSBtnSrchYahoo.Tag = new SrchEnginePair(SrchEngineType.Yahoo);
            mTSBtnSrchOCN.Tag = new SrchEnginePair(SrchEngineType.OCN);
            mTSBtnSrchNifty.Tag = new SrchEnginePair(SrchEngineType.Nifty);

            _isMultiSearch = false;
        }

        /// <summary>
        /// Handles a click on an engine sub-item, where bChecked is the state the item would change
        /// to. Clicking an already checked item changes nothing and only reopens the dropdown.
        /// </summary>
        private void mTSBtnSrchSubMenu_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem tsmi = sender as ToolStripMenuItem;
            bool bChecked = !tsmi.Checked;
            ToolStripSplitButton tssp = tsmi.OwnerItem as ToolStripSplitButton;
            if (tssp == null)
            {
                return;
            }
            if (bChecked)
            {
                List<ToolStripMenuItem> tsbsubAry = tssp.Tag as List<ToolStripMenuItem>;
                // In single-search mode every check and list entry is cleared before the clicked
                // engine is added, so the list ends with exactly one item. The tooltips are then
                // updated to describe that engine.
                if (!_isMultiSearch)
                {
                    foreach (ToolStripMenuItem tsmit in tsbsubAry)
                    {
                        tsmit.Checked = false;
                    }
                    tsbsubAry.Clear();
                    SrchEnginePair sp = tsmi.Tag as SrchEnginePair;
                    if (sp != null)
                    {
                        tssp.ToolTipText = sp.GetToolTipForHome() + Environment.NewLine + Enum.GetName(typeof(Keys), _setKey.WebSearch) + " でドロップダウンを開きます";
                        mTSComboSrch.ToolTipText = sp.GetToolTipForSrch();
                    }
                }
                tsbsubAry.Add(tsmi);
                tsmi.Checked = bChecked;
            }
            // The dropdown is reopened so the menu stays visible after a selection.
            tssp.ShowDropDown();

        }

        /// <summary>
        /// Enter with non-empty text opens a new web tab, records the text in the search history
        /// and searches it with the first selected engine. Nothing happens when the page limit
        /// stops CreateWebPage from returning a tab.
        /// </summary>
        private void EventmTSComboGoogle_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                string text = mTSComboSrch.Text;
                if (text != null && text.Length > 0)
                {
                    SDockTabPage tp = CreateWebPage();
                    if (tp != null)
                    {
                        UpdateSearchBox(text);
                        NavigateSearchResult(tp, text);
                        sDockBay.MainPane.Add(tp);
                    }
                }
            }
        }


        /// <summary>
        /// Enter opens the typed text as an address in a new web tab and adds it to the address
        /// dropdown. Unlike the search box, empty text is not filtered out here.
        /// </summary>
        private void EventmTSComboAddress_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                string text = mTSComboAddress.Text;
                SDockTabPage tp = CreateWebPage();
                if (tp != null)
                {
                    mTSComboAddress.Items.Add(text);
                    ExtendedWebBrowser wb = tp.FirstChild as ExtendedWebBrowser;
                    wb.Navigate(text);
                    sDockBay.MainPane.Add(tp);
                }
            }
        }

        /// <summary>
        /// Keeps a most-recent-first address history. An existing entry is moved to the top instead
        /// of duplicated. When the count reaches 127, the oldest entry at index 126 is dropped,
        /// capping the list at 126.
        /// </summary>
        private void UpdateAddressBox(Uri url)
        {
            if (url == null)
            {
                return;
            }
            string s = url.AbsoluteUri;
            if (mTSComboAddress.Items.Contains(s))
            {
                mTSComboAddress.Items.Remove(s);
            }
            mTSComboAddress.Items.Insert(0, s);
            mTSComboAddress.Text = s;
            mTSStatusLabel.Text = "URL: " + s;
            if (mTSComboAddress.Items.Count > 126)
            {
                mTSComboAddress.Items.RemoveAt(126);
            }
        }

        /// <summary>
        /// Same most-recent-first, 126-entry history as UpdateAddressBox, applied to search text,
        /// with null or empty text ignored.
        /// </summary>
        private void UpdateSearchBox(string text)
        {
            if (text == null || text.Length == 0)
            {
                return;
            }
            if (mTSComboSrch.Items.Contains(text))
            {
                mTSComboSrch.Items.Remove(text);
            }
            mTSComboSrch.Items.Insert(0, text);
            mTSComboSrch.Text = text;
            if (mTSComboSrch.Items.Count > 126)
            {
                mTSComboSrch.Items.RemoveAt(126);
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Both combo widths follow the form width minus 300, clamped to at least 150 and at
            // most 600 or 300. A 700-pixel form gives 400 for the address box and 300 for the
            // search box; a 400-pixel form gives 150 for both.
            mTSComboAddress.Width = Math.Min(600, Math.Max(this.Width - 300, 150));
            mTSComboSrch.Width = Math.Min(300, Math.Max(this.Width - 300, 150));

        }
        /// <summary>
        /// Marks a menu as open and moves focus to the search combo so typing goes straight into
        /// it.
        /// </summary>
        private void mTSBtnSrch_DropDownOpened(object sender, EventArgs e)
        {
            _menuStripOpened = true;
            mTSComboSrch.Focus();
        }

        private void mTSBtnAddress_DropDownOpened(object sender, EventArgs e)
        {
            _menuStripOpened = true;
            mTSComboAddress.Focus();
        }

        /// <summary>
        /// A right click on any engine item wired here runs a one-off search in a new tab with that
        /// item's engine, leaving the selection untouched. The search requires non-empty search
        /// text and a SrchEnginePair in the item's Tag.
        /// </summary>
        private void mTSBtnSrchGoogle_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                ToolStripMenuItem tsmi = sender as ToolStripMenuItem;
                string text = mTSComboSrch.Text;
                if (tsmi != null
                    && tsmi.Tag is SrchEnginePair
                    && text != null && text.Length > 0)
                {
                    SDockTabPage tp = CreateWebPage();
                    if (tp != null)
                    {
                        UpdateSearchBox(text);
                        NavigateSearchResult(tp, text, tsmi.Tag as SrchEnginePair);
                        sDockBay.MainPane.Add(tp);
                    }
                }
            }
        }

        private void EventmTSBtnIEProperty_Click(object sender, EventArgs e)
        {
            LaunchInternetControlPanel(this.Handle);
        }

        /// <summary>
        /// Returns null when CheckMaxPageCount reports the limit reached. Otherwise it builds a tab
        /// hosting a MediaLoader whose focus, file-change and drag events feed the shared content
        /// handlers. FindIndex supplies the number shared by the tab name and the keyword.
        /// </summary>
        private SDockTabPage CreateMediaPage()
        {
            if (CheckMaxPageCount())
            {
                return null;
            }
            MediaLoader ml = new MediaLoader();
            ml.Dock = DockStyle.Fill;
            ml.GotFocus += new EventHandler(Content_GotFocus);
            ml.ChangedPlayFile += new EventHandler(ml_ChangedPlayFile);
            ml.DragEnter += new DragEventHandler(ml_DragEnter);
            ml.DragDrop += new DragEventHandler(ml_DragDrop);
            // The same id is used in "MediaPage" + id for the name and "Media" + id for the
            // keyword, so the two stay paired.
            int id = FindIndex(_contentMedia, "MediaPage");
            SDockTabPage tp = new SDockTabPage("MediaPage" + id.ToString());
            tp.Keyword = "Media" + id.ToString();
            tp.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            tp.Image = _imageList[3];
            tp.Controls.Add(ml);
            _contentMedia.Add(tp);
            ContextMenuStrip cms = CreateBaseContext(tp, "Media");
            ToolStripMenuItem tmi = new ToolStripMenuItem("ファイルを開く");
            tmi.Click += new EventHandler(tmiMediaOpen_Click);
            tmi.Image = _imageList[13];
            cms.Items.Add(tmi);
            tp.ContextMenuStrip = cms;
            return tp;
        }

        /// <summary>
        /// Only an exact MediaLoader sender is handled. For file drops only the first file is used,
        /// and a path FileInfo rejects is passed on as null.
        /// </summary>
        private void ml_DragDrop(object sender, DragEventArgs e)
        {
            if (sender == null || sender.GetType() != typeof(MediaLoader))
            {
                return;
            }
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] arr = e.Data.GetData(DataFormats.FileDrop) as string[];
                if (arr != null && arr.Length > 0)
                {
                    System.IO.FileInfo fileinfo = null;
                    try
                    {
                        fileinfo = new System.IO.FileInfo(arr[0]);
                    }
                    catch (Exception)
                    {
                        fileinfo = null;
                    }
                    MediaLoader ml = sender as MediaLoader;
                    SDockTabPage tp = ml.Parent as SDockTabPage;
                    ContentDragDrop(tp, fileinfo, ContentType.Media);
                    return;
                }
            }
            else if (e.Data.GetDataPresent("UniformResourceLocator")
            || e.Data.GetDataPresent(DataFormats.Text))
            {
                Control cont = sender as Control;
                if (cont == null)
                {
                    return;
                }
                SDockTabPage tp = cont.Parent as SDockTabPage;
                if (tp == null)
                {
                    return;
                }
                object obj = e.Data.GetData(DataFormats.Text);
                if (obj != null)
                {
                    string url = obj.ToString();
                    ContentDragDrop(tp, url, ContentType.Picutre);
                }
            }
        }

        /// <summary>
        /// Shows the Link effect when ContentDragEnter accepts the first dropped file, or when URL
        /// data is present. Plain text without URL data gets no effect here.
        /// </summary>
        private void ml_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] arr = e.Data.GetData(DataFormats.FileDrop) as string[];
                if (arr != null && arr.Length > 0)
                {
                    System.IO.FileInfo fileinfo = null;
                    try
                    {
                        fileinfo = new System.IO.FileInfo(arr[0]);
                    }
                    catch (Exception)
                    {
                        fileinfo = null;
                    }
                    if (ContentDragEnter(fileinfo))
                    {
                        e.Effect = DragDropEffects.Link;
                    }
                }
            }
            else if (e.Data.GetDataPresent("UniformResourceLocator"))
            {
                e.Effect = DragDropEffects.Link;
            }
        }

        /// <summary>
        /// Finds the tab through the control that opened the context menu, which must implement
        /// ISDockReferral, then lets its MediaLoader show a file dialog.
        /// </summary>
        private void tmiMediaOpen_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem tsmi = sender as ToolStripMenuItem;
            ContextMenuStrip cms = tsmi.Owner as ContextMenuStrip;
            ISDockReferral idr = cms.SourceControl as ISDockReferral;
            if (idr != null)
            {
                SDockTabPage tp = idr.GetTabPage();
                if (tp != null)
                {
                    MediaLoader ml = tp.FirstChild as MediaLoader;
                    ml.LoadFromOpenFileDialog();
                }
            }
        }

        /// <summary>
        /// When the media file changes, the tab's caption and keyword are refreshed through
        /// SetFileInfo with the "Media" tag. Nothing happens if there is no file or the loader is
        /// not hosted directly in a tab.
        /// </summary>
        private void ml_ChangedPlayFile(object sender, EventArgs e)
        {
            MediaLoader ml = sender as MediaLoader;
            if (ml.FInfo != null
                && (ml.Parent is SDockTabPage))
            {
                SetFileInfo(ml.Parent as SDockTabPage, ml.FInfo, "Media");
            }
        }

        private void EventmTSMenuSCMedia_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem tsmi = sender as ToolStripMenuItem;
            if (tsmi != null && tsmi.HasDropDownItems)
            {
                // Closes the submenu and its parent dropdown before the new page is added.
                tsmi.HideDropDown();
                (tsmi.OwnerItem as ToolStripMenuItem).HideDropDown();
            }
            SDockTabPage pg = CreateMediaPage();
            if (pg != null)
            {
                sDockBay.MainPane.Add(pg);
            }
        }
        /// <summary>
        /// Resets pane state before use; an empty event log size means the first event log pane is
        /// created with the empty size.
        /// </summary>
        private void InitializePanes()
        {
            _lastSizeEventLog = Size.Empty;
            _lastSizeEventLog = Size.Empty;
            _pageFavorites = null;
        }

        private void DisposePanes()
        {
            _pageFavorites = null;
        }

        /// <summary>
        /// Docks a new pane on the right edge of the bay holding the cached property page.
        /// </summary>
        private SDockPane CreatePropertyGrid()
        {
            SDockPane pane = new SDockPane(sDockBay);
            pane.Add(GetPropertyGridPage());
            sDockBay.DockPaneToCorner(pane, SDockDirection.Right);
            return pane;
        }

        /// <summary>
        /// Creates the property page once and caches it in _pageProperties. Its grid edits sDockBay
        /// itself, and grid refreshes recompute which items are read-only.
        /// </summary>
        private SDockTabPage GetPropertyGridPage()
        {
            if (_pageProperties == null)
            {
                SDockTabPage tp = new SDockTabPage("Property");
                tp.Keyword = "Property";
                tp.ToolTipText = "SDockBayのプロパティです。";
                tp.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                tp.Image = _imageList[4];
                PropertyGridEx pg = new PropertyGridEx();
                pg.LineColor = System.Drawing.Color.Silver;
                pg.Dock = DockStyle.Fill;
                pg.SelectedObject = sDockBay;
                pg.UpdatedGridItems += new EventHandler(_ProperyGrid_UpdatedGridItems);
                tp.Controls.Add(pg);
                _pageProperties = tp;
            }
            return _pageProperties;
        }

        /// <summary>
        /// Toggles the property pane. Hiding removes and disposes the page and clears the cache, so
        /// the next show builds a fresh grid. If the page exists but has no pane, nothing changes.
        /// </summary>
        private void EventmTSMenuSVProperty_Click(object sender, EventArgs e)
        {
            if (_pageProperties == null)
            {
                CreatePropertyGrid();
                mTSMenuSVProperty.Checked = true;
                return;
            }
            SDockPane pane = _pageProperties.Pane;
            if (pane != null)
            {
                pane.Remove(_pageProperties);
                _pageProperties.Dispose();
                _pageProperties = null;
                mTSMenuSVProperty.Checked = false;
            }
        }

        /// <summary>
        /// Rebuilds the read-only set on each refresh: every property or array item whose parent
        /// category label is absent from sPropCategory is locked by label. The appearance update
        /// runs afterwards even when the sender is not a PropertyGridEx.
        /// </summary>
        private void _ProperyGrid_UpdatedGridItems(object sender, EventArgs e)
        {
            PropertyGridEx pgrid = sender as PropertyGridEx;
            if (pgrid != null)
            {
                pgrid.ReadOnlyTable.Clear();
                GridItem[] gis = pgrid.GetGridItems(GridItemType.Property, GridItemType.ArrayValue);
                foreach (GridItem gi in gis)
                {
                    if (gi.Parent != null
                    && gi.Parent.GridItemType == GridItemType.Category
                    && !sPropCategory.Contains(gi.Parent.Label))
                    {
                        pgrid.ReadOnlyTable.Add(gi.Label);
                    }
                }
            }
            _ProperyGrid_UpdatedGridAppearance(sender, e);
        }

        /// <summary>
        /// Docks the event log at the bottom using the size saved when it was last hidden.
        /// </summary>
        private SDockPane CreateEventLog()
        {
            SDockPane pane = new SDockPane(sDockBay);
            pane.Size = _lastSizeEventLog;
            pane.Add(_pageEventLog);
            sDockBay.DockPaneToCorner(pane, SDockDirection.Bottom);
            return pane;
        }

        /// <summary>
        /// Toggles the event log pane. Unlike the property page, the log page is removed but kept,
        /// so its text survives. Its pane size is saved first so the next show restores it.
        /// </summary>
        private void EventmTSMenuSVEventLog_Click(object sender, EventArgs e)
        {
            //移動中のTabPageに属するControlがnullになるのでParent==nullで判定する。
            if (_pageEventLog.Parent == null)
            {
                CreateEventLog();
                mTSMenuSVEventLog.Checked = true;
                return;
            }
            SDockPane pane = _pageEventLog.Pane;
            if (pane != null)
            {
                _lastSizeEventLog = pane.Size;
                pane.Remove(_pageEventLog);
                mTSMenuSVEventLog.Checked = false;
            }

        }

        /// <summary>
        /// Appends the text plus a line break to the log box, whether or not the log pane is shown.
        /// </summary>
        internal void AppendLineToLog(string text)
        {
            _rTextEventLog.AppendText(text + Environment.NewLine);
        }

        private SDockPane CreateToolStripPane()
        {
            SDockPane pane = new SDockPane(sDockBay);
            // The tool strip pane spans the bay width, with a height of one fifth of the bay
            // clamped to 20 to 50 pixels. A 600-pixel bay gives 50; an 80-pixel bay gives 16,
            // raised to 20.
            pane.Size = new Size(sDockBay.Width, Math.Max(20, Math.Min(50, sDockBay.Height / 5)));
            pane.Add(_pageToolStrip);
            sDockBay.DockPaneToCorner(pane, SDockDirection.Top);
            return pane;
        }

        /// <summary>
        /// Toggles the in-page tool strip pane; the page must already exist or this throws. Showing
        /// calls BeforeToolStripInPageOpen with the page keyword before docking. Hiding removes the
        /// pane, then updates the keyword, then calls BeforeToolStripInPageClose.
        /// </summary>
        private void mTSMenuSVToolStrip_Click(object sender, EventArgs e)
        {
            if (_pageToolStrip == null)
            {
                throw new Exception();
            }
            if (_pageToolStrip.Parent == null)
            {
                BeforeToolStripInPageOpen(_pageToolStrip.Keyword);
                CreateToolStripPane();
                mTSMenuSVToolStrip.Checked = true;
                return;
            }
            SDockPane pane = _pageToolStrip.Pane;
            if (pane != null)
            {
                pane.Remove(_pageToolStrip);
                SetKeywordForToolStrip();
                BeforeToolStripInPageClose();
            }
            // Reached after hiding, and also when the page has a parent but no pane, so the menu
            // check is cleared in both cases.
            mTSMenuSVToolStrip.Checked = false;
        }

        /// <summary>
        /// Context menu for the tool strip page. It can move the standard or web toolbar items into
        /// the page strip, or reset both toolbars.
        /// </summary>
        private ContextMenuStrip CreateContextMenuStripForToolTipPage()
        {

            ContextMenuStrip cms = new ContextMenuStrip();
            ToolStripMenuItem item1 = new ToolStripMenuItem("標準ツールバーをここに移動");
            item1.Click += new EventHandler(tmiTspMergeTool_Click);
            ToolStripMenuItem item2 = new ToolStripMenuItem("Webツールバーをここに移動");
            item2.Click += new EventHandler(tmiTspMergeWeb_Click);
            ToolStripMenuItem item3 = new ToolStripMenuItem("全て規定値に戻す");
            item3.Click += new EventHandler(tmiTspRestAll_Click);
            cms.Items.AddRange(new ToolStripItem[] { item1, item2, item3 });
            return cms;
        }

        private void tmiTspRestAll_Click(object sender, EventArgs e)
        {
            ResetToolStripTool();
            ResetToolStripWeb();
        }

        private void tmiTspMergeWeb_Click(object sender, EventArgs e)
        {
            if (mToolStripWeb.Items.Count > 0)
            {
                // Items are copied into an array before moving because a ToolStripItem belongs to
                // one strip, and adding it elsewhere removes it from the source collection.
                ToolStripItem[] tsis = new ToolStripItem[mToolStripWeb.Items.Count];
                mToolStripWeb.Items.CopyTo(tsis, 0);
                mToolStripWeb.Items.Clear();
                mToolStripInPage.Items.AddRange(tsis);
            }
        }

        private void tmiTspMergeTool_Click(object sender, EventArgs e)
        {
            if (mToolStripTool.Items.Count > 0)
            {
                // Same copy-then-move as the web toolbar merge, applied to the standard toolbar's
                // items.
                ToolStripItem[] tsis = new ToolStripItem[mToolStripTool.Items.Count];
                mToolStripTool.Items.CopyTo(tsis, 0);
                mToolStripTool.Items.Clear();
                mToolStripInPage.Items.AddRange(tsis);
            }
        }

        private void mTSMenuResetTSTool_Click(object sender, EventArgs e)
        {
            ResetToolStripTool();
        }

        private void mTSMenuResetTSWeb_Click(object sender, EventArgs e)
        {
            ResetToolStripWeb();
        }
    }
}
