/*
 * Handles the main window's menus, toolbars and mouse input, and saves and restores the whole
 * window. Color scheme menus pass a color table and a renderer to ChangeAppearance, which then
 * pushes the colors to the bay, the toolbars and every text and picture page. Page commands close
 * pages through RemovePages, which runs the same before and after close events as closing a tab in
 * a pane. PreFilterMessage watches every mouse message in the application for right-button
 * gestures, right-drags on links and hover focus; HoverSelect uses a one-shot timer that
 * BeginInvokes back onto the UI thread. SerializeWindow writes the form state to a file and the
 * bay layout to a ".layout" file beside it, and DeserilizeWindow reads both back and rebuilds each
 * page from its saved Keyword through CreatePageFromKeyword.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Norterex.Controls;
using Norterex.Serialization;

namespace SDockMMB
{
    public partial class SDockMMBMainForm : Form, IMessageFilter
    {
        /// <summary>
        /// Global script setting used for new Web pages. It is changed only through the AllowScript
        /// property, so the toolbar button text stays in step with it.
        /// </summary>
        private bool _allowScript = true;
        private bool _allowActiveX = true;

        /// <summary>
        /// Runs once per process, before any form is built, so the shared image list and the
        /// extension and tag lists are ready for every instance. The plugin tag list holds lower
        /// and upper case forms side by side, so a lookup in it only needs an exact string match.
        /// </summary>
        static SDockMMBMainForm()
        {
            _imageList = CreateImageList();
            sLoadableExtentionsText = new List<string>(new string[] { ".txt", ".rtf" });
            sLoadableExtentionsWeb = new List<string>(new string[] { ".htm", ".html", ".mht", ".url" });
            sPluginObjKey = new List<string>(new string[] { "<object", "<OBJECT", "<embed", "<EMBED", "<applet", "<APPLET" });
            // プロパティグリッドで変更できるのは SDock のカテゴリだけ
            sPropCategory = new List<string>(new string[] { SDockBase.CGドッキング動作, SDockBase.CGボタン動作, SDockBase.CGタブ外観, SDockBase.CGタブ動作,
                SDockBase.CGボタン外観, SDockBase.CGドッキング外観, SDockBase.CGバー外観, SDockBase.CG自動表示動作, SDockBase.CGメニュー外観,
                SDockBase.CGその他外観, SDockBase.CGその他動作, SDockBase.CGバー動作 });
        }

        #region 初期化・破棄

        /// <summary>
        /// Starts with a fresh key setting. DeserilizeWindow swaps it for the saved one only when
        /// the saved setting is not null.
        /// </summary>
        private void InitializeKey()
        {
            _setKey = new MainFormKeySetting();
        }

        /// <summary>
        /// The list holds at most the one playlist page that CreatePlayListPage adds. Other code
        /// reads it through _itemPlayList[0] and checks Count first.
        /// </summary>
        private void InitializePlayList()
        {
            _itemPlayList = new List<SDockTabPage>();
        }

        /// <summary>
        /// Disposes each playlist page and then empties the list, so a later Count check sees no
        /// page and a new one gets created.
        /// </summary>
        private void DisposePlayList()
        {
            if (_itemPlayList != null)
            {
                foreach (SDockTabPage tp in _itemPlayList)
                {
                    tp.Dispose();
                }
                _itemPlayList.Clear();
            }
        }

        /// <summary>
        /// 右ボタンのジェスチャーとホーバーセレクトを受け付けるか（false で一時停止）
        /// </summary>
        private void SetIMessageFilter(bool receive)
        {
            // The gesture recorder is made lazily the first time and reused after that. Only the
            // suspend flag changes on later calls, which PreFilterMessage checks before anything
            // else.
            if (_mg == null)
            {
                _mg = new MouseGesture2();
            }
            _suspendSecBtnState = !receive;
        }

        /// <summary>
        /// The splash window is closed as soon as the form first comes to the front. OnFormClosed
        /// calls Close again in case the form never got activated.
        /// </summary>
        private void MainForm_Activated(object sender, EventArgs e)
        {
            SplashWindow.Close();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // When auto-restore is on, the state is saved here. When it is off, any earlier auto
            // file is deleted so the next start does not bring back an old layout.
            string s = GetAutoDeserializeLocation();
            if (mTSBtnAutoDeserialize.Checked)
            {
                SerializeWindow(s);
            }
            else if (File.Exists(s))
            {
                File.Delete(s);
            }
            // The filter is removed before the form goes away, so later mouse messages are no
            // longer routed to this closed form.
            Application.RemoveMessageFilter(this);
            SplashWindow.Close();
            // The hover timer is disposed and set to null. Otherwise a pending callback could
            // BeginInvoke onto a form that has already closed.
            if (_timerImf2 != null)
            {
                _timerImf2.Dispose();
                _timerImf2 = null;
            }
            base.OnFormClosed(e);
        }

        #endregion

        #region 外観

        private void InitializeAppearance()
        {
            // The renderers are built only once, using _rProffesional as the "already built"
            // marker. Each color scheme menu then reuses the same renderer instance.
            if (_rProffesional == null)
            {
                _rBlackAndWhite = new ToolStripProfessionalRenderer(ProfessionalColorTableForSDock.BlackAndWhite);
                _rBlackAndBlack = new ToolStripProfessionalRenderer(ProfessionalColorTableForSDock.BlackAndBlack);
                _rBlackAndBlack2 = new ToolStripProfessionalRenderer(ProfessionalColorTableForSDock.BlackAndBlack2);
                _rPowderBlue = new ToolStripProfessionalRenderer(ProfessionalColorTableForSDock.PowderBlue);
                _rDarkSlateBlue = new ToolStripProfessionalRenderer(ProfessionalColorTableForSDock.DarkSlateBlue);
                _rSilverAndWhite = new ToolStripProfessionalRenderer(ProfessionalColorTableForSDock.SilverAndViolet);
                _rProffesional = new ToolStripProfessionalRenderer();
                _rSystem = new ToolStripSystemRenderer();
            }
            // Every new form starts on the Default scheme with the professional renderer, and its
            // menu item is checked.
            ChangeAppearance(mTSMenuSADefault, ProfessionalColorTableForSDock.Default, _rProffesional);
        }

        private void DisposeAppearance()
        {
            _crtCheckedMenu = null;
            // ToolStripManager settings are static and shared by the whole application, so the
            // global render mode is put back when this form lets go of its appearance.
            ToolStripManager.RenderMode = ToolStripManagerRenderMode.Professional;
        }

        /// <summary>
        /// 配色をベイ・ツールバー・メニューに適用し、選んだメニューにチェックを付けます。
        /// </summary>
        private void ChangeAppearance(ToolStripMenuItem menu, ProfessionalColorTableForSDock table, ToolStripRenderer renderer)
        {
            // The bay gets the table's colors first, because ApplyAppearance reads the bay's
            // TabActiveColor to work out the text track color.
            SDockBay.SetToolStripAppearance(sDockBay, table);
            sDockBay.BackColor = table.BackColor;
            sDockBay.ForeColor = table.ForeColor;
            // This sets the renderer for every ToolStrip in the application that uses the
            // manager's rendering, not just the ones on this form.
            ToolStripManager.Renderer = renderer;
            _crtFColM = _crtFColT = table.ForeColor;
            _crtBColMS = table.BackColor;
            // Only one scheme menu is checked at a time. The old one is unchecked before the new
            // one is stored, and picking the same item again simply leaves it checked.
            if (_crtCheckedMenu != null)
            {
                _crtCheckedMenu.Checked = false;
            }
            _crtCheckedMenu = menu;
            menu.Checked = true;
            ApplyAppearance();
        }

        /// <summary>
        /// 現在のベイの色をツールバー、ステータスバー、各ページに行き渡らせます。
        /// </summary>
        private void ApplyAppearance()
        {
            // Reads back the active tab color that SetToolStripAppearance has just set. The text
            // and picture loops below depend on this value.
            _crtColorActive = sDockBay.TabActiveColor;
            mMenuStrip.ForeColor = mStatusStrip.ForeColor = _crtFColM;
            mStatusStrip.BackColor = _crtBColMS;
            SetColors(mMenuStrip, _crtFColM);
            SetColors(mToolStripTool, _crtFColT);
            SetColors(mToolStripWeb, _crtFColT);
            SetColors(mToolStripInPage, _crtFColT);
            foreach (SDockTabPage tp in _contentText)
            {
                RichTextBoxEx rt = tp.FirstChild as RichTextBoxEx;
                if (rt != null)
                {
                    // The track color is 80% active color and 20% black. For example, an active
                    // color of (100,200,50) gives (80,160,40).
                    rt.ColorTrack = MargeColor(_crtColorActive, Color.Black, 0.8);
                }
            }
            foreach (SDockTabPage tp in _contentPicture)
            {
                // This cast assumes every page in _contentPicture holds a PictureLoader as its
                // first child. Any other child type would throw here.
                SetColors(((PictureLoader)tp.FirstChild).ToolStrip, _crtFColT);
            }
        }

        /// <summary>
        /// ツールバーに色をセットする
        /// </summary>
        private void SetColors(ToolStrip ts, Color fcol)
        {
            foreach (ToolStripItem item in ts.Items)
            {
                // Combo boxes and separators keep their own colors. Every other item type gets the
                // scheme's text color.
                if ((item is ToolStripComboBox) || (item is ToolStripSeparator))
                {
                    //ToolStripComboBoxやToolStripSeparatorには、色を設定しない
                    continue;
                }
                item.ForeColor = fcol;
            }
        }

        /// <summary>
        /// c1 を rate、c2 を 1 - rate の割合で混ぜた色
        /// </summary>
        private static Color MargeColor(Color c1, Color c2, double rate)
        {
            // Each channel is truncated to an int after mixing. Alpha is not taken from either
            // color, so the result is always opaque. A rate of 0 gives c2 and a rate of 1 gives
            // c1.
            return Color.FromArgb((int)(c1.R * rate + c2.R * (1 - rate)), (int)(c1.G * rate + c2.G * (1 - rate)), (int)(c1.B * rate + c2.B * (1 - rate)));
        }

        private void EventAppBlackAndWhite_Click(object sender, EventArgs e)
        {
            ChangeAppearance(mTSMenuSABlackAndWhite, ProfessionalColorTableForSDock.BlackAndWhite, _rBlackAndWhite);
        }

        private void EventAppBlackAndBlack_Click(object sender, EventArgs e)
        {
            ChangeAppearance(mTSMenuSABlackAndBlack, ProfessionalColorTableForSDock.BlackAndBlack, _rBlackAndBlack);
        }

        private void EventAppBlackAndBlack2_Click(object sender, EventArgs e)
        {
            ChangeAppearance(mTSMenuSABlackAncBlack2, ProfessionalColorTableForSDock.BlackAndBlack2, _rBlackAndBlack2);
        }

        private void EventAppPowderBlue_Click(object sender, EventArgs e)
        {
            ChangeAppearance(mTSMenuSAPowderBlue, ProfessionalColorTableForSDock.PowderBlue, _rPowderBlue);
        }

        private void EventAppDarkSlateBlue_Click(object sender, EventArgs e)
        {
            ChangeAppearance(mTSMenuSADarkSlateBlue, ProfessionalColorTableForSDock.DarkSlateBlue, _rDarkSlateBlue);
        }

        private void EventAppSilverAndViolet_Click(object sender, EventArgs e)
        {
            ChangeAppearance(mTSMenuSASilverAndViolet, ProfessionalColorTableForSDock.SilverAndViolet, _rSilverAndWhite);
        }

        private void EventAppSimple_Click(object sender, EventArgs e)
        {
            // Simple uses its own color table but shares the system renderer with the System
            // scheme.
            ChangeAppearance(mTSMenuSASimple, ProfessionalColorTableForSDock.Simple, _rSystem);
        }

        private void EventAppSystem_Click(object sender, EventArgs e)
        {
            ChangeAppearance(mTSMenuSASystem, ProfessionalColorTableForSDock.Default, _rSystem);
        }

        private void EventAppDefault_Click(object sender, EventArgs e)
        {
            ChangeAppearance(mTSMenuSADefault, ProfessionalColorTableForSDock.Default, _rProffesional);
        }

        /// <summary>
        /// 開いたドロップダウン（コンテキストメニュー）に現在の配色の文字色を付けます。
        /// </summary>
        private void ToolStripDrowDown_Opened(object sender, EventArgs e)
        {
            // Context menus are created after the scheme was applied, so their text color is set
            // each time they open.
            SetColors(sender as ToolStrip, _crtFColT);
        }

        private void MenuStrip_DropDownOpened(object sender, EventArgs e)
        {
            // While a menu strip drop-down is open, PreFilterMessage ignores every mouse message.
            // This stops gestures and hover focus from acting on clicks made inside the menu.
            _menuStripOpened = true;
            SetColors(((ToolStripDropDownItem)sender).DropDown, _crtFColM);
        }

        private void MenuStrip_DropDownClosed(object sender, EventArgs e)
        {
            _menuStripOpened = false;
        }

        #endregion

        #region ツールバーとメニュー

        /// <summary>
        /// ツールバーのダブルクリックでストレッチを切り替えます。
        /// </summary>
        private void mToolStrip_DoubleClick(object sender, EventArgs e)
        {
            ToolStrip ts = (ToolStrip)sender;
            // Any of the three strips can raise this event, so all three stretch checks are synced
            // again instead of only the sender's.
            ts.Stretch = !ts.Stretch;
            mTSMenuTSToolStretch.Checked = mToolStripTool.Stretch;
            mTSMenuTSWebStretch.Checked = mToolStripWeb.Stretch;
            mTSMenuTSMenuStretch.Checked = mMenuStrip.Stretch;
        }

        private void mTSMenuTSToolStretch_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem tmi = (ToolStripMenuItem)sender;
            // One handler serves all three stretch menu items. Any sender other than the Tool or
            // Web item is treated as the menu strip item.
            ToolStrip ts = tmi == mTSMenuTSToolStretch ? mToolStripTool : tmi == mTSMenuTSWebStretch ? mToolStripWeb : (ToolStrip)mMenuStrip;
            // The checkmark and the strip's Stretch are set from the same flipped value, so they
            // cannot drift apart.
            tmi.Checked = ts.Stretch = !ts.Stretch;
        }

        private void EventmTSMenuSFClose(object sender, EventArgs e)
        {
            Close();
        }

        private void mTSMenuSFPrint_Click(object sender, EventArgs e)
        {
            // The last focused control may belong to a page that has since been closed. The
            // IsDisposed check stops a preview of a disposed control.
            if (_contentLastFocused != null && !_contentLastFocused.IsDisposed)
            {
                using (PrintManager pm = new PrintManager())
                {
                    pm.ShowPrintPreview(_contentLastFocused);
                }
            }
        }

        private void mTSMenuSHAbout_Click(object sender, EventArgs e)
        {
            // The dialog is kept and shown again, and is rebuilt only once it has been disposed.
            if (_aboudDialog == null || _aboudDialog.IsDisposed)
            {
                _aboudDialog = new AboutDialog();
            }
            _aboudDialog.ShowDialog(this);
        }

        private void mTSMenuSHTips_Click(object sender, EventArgs e)
        {
            // The shortcut text comes from the current key setting, so it reflects keys loaded by
            // DeserilizeWindow.
            MessageBox.Show(this,
                "前のタブ: " + _setKey.PrevTabPage + "  次のタブ: " + _setKey.NextTabPage + "  タブを閉じる: " + _setKey.Delete + Environment.NewLine +
                "Web検索: " + _setKey.WebSearch + "  アドレス: " + _setKey.Address + Environment.NewLine +
                "右ボタンのジェスチャー: ← 戻る、→ 進む、↓→ タブを閉じる" + Environment.NewLine +
                "Ctrl+クリック、リンクの右ドラッグ: 新しいWebページで開く" + Environment.NewLine +
                "ファイルをページにドロップすると、その種類のページで開きます", "簡易Tips");
        }

        private void mTSMenuSSMHover_Click(object sender, EventArgs e)
        {
            mTSMenuSSMHover.Checked = !mTSMenuSSMHover.Checked;
        }

        private void mTSMenuSSMaxPageCount_Click(object sender, EventArgs e)
        {
            // Builds a small modal dialog in code. Enter or OK returns DialogResult.OK, and any
            // other close leaves _maxPageCount as it was.
            using (Form f = new Form())
            {
                NumericUpDown nud = new NumericUpDown();
                // NumericUpDown starts from a minimum of 0, so the range is 0 to 999.
                // CheckMaxPageCount treats 0 as no limit.
                nud.Maximum = 999;
                nud.Value = _maxPageCount;
                nud.SetBounds(8, 8, 100, 20);
                Button ok = new Button();
                ok.Text = "OK";
                ok.DialogResult = DialogResult.OK;
                ok.SetBounds(116, 8, 60, 23);
                f.Text = "最大タブページ数 (0:無制限)";
                f.FormBorderStyle = FormBorderStyle.FixedDialog;
                f.StartPosition = FormStartPosition.CenterParent;
                f.ClientSize = new Size(184, 40);
                f.Controls.AddRange(new Control[] { nud, ok });
                f.AcceptButton = ok;
                if (f.ShowDialog(this) == DialogResult.OK)
                {
                    _maxPageCount = (int)nud.Value;
                }
            }
        }

        private void mTSBtnAutoDeserialize_Click(object sender, EventArgs e)
        {
            mTSBtnAutoDeserialize.Checked = !mTSBtnAutoDeserialize.Checked;
        }

        /// <summary>
        /// すべてのタブページを一覧し、選んだページを表示するダイアログ
        /// </summary>
        private void mTSBtnSrchPage_Click(object sender, EventArgs e)
        {
            // The list box shows the Key of each pair, for example "Text1  (pane1)", and keeps the
            // page itself as the Value for selection.
            using (Form f = new Form())
            {
                ListBox lb = new ListBox();
                lb.Dock = DockStyle.Fill;
                foreach (SDockPane pane in AllPanes())
                {
                    foreach (SDockTabPage tp in pane)
                    {
                        lb.Items.Add(new KeyValuePair<string, SDockTabPage>(tp.Text + "  (" + pane.Name + ")", tp));
                    }
                }
                lb.DisplayMember = "Key";
                // Double-clicking sets the dialog result, which closes the modal dialog with OK.
                // Closing it any other way gives Cancel and selects nothing.
                lb.DoubleClick += delegate { f.DialogResult = DialogResult.OK; };
                f.Text = "タブページを探す";
                f.StartPosition = FormStartPosition.CenterParent;
                f.ClientSize = new Size(300, 240);
                f.Controls.Add(lb);
                // The SelectedItem check covers an OK result with no item chosen.
                if (f.ShowDialog(this) == DialogResult.OK && lb.SelectedItem != null)
                {
                    SDockTabPage tp = ((KeyValuePair<string, SDockTabPage>)lb.SelectedItem).Value;
                    // The tab is selected in its own pane first, so its first child is visible
                    // when it gets focus.
                    tp.Pane.SelectTab(tp);
                    tp.FirstChild.Focus();
                }
            }
        }

        #endregion

        #region ページ

        /// <summary>
        /// Yields the docked panes first and then the pane of each floating form. Callers that stop
        /// at the first match therefore prefer docked panes.
        /// </summary>
        private IEnumerable<SDockPane> AllPanes()
        {
            foreach (SDockPane pane in sDockBay.Panes)
            {
                yield return pane;
            }
            foreach (SDockForm fm in sDockBay.Forms)
            {
                yield return fm.Pane;
            }
        }

        /// <summary>
        /// ページを追加できるペインと、その説明（選択中のページ名）
        /// </summary>
        private Dictionary<SDockPane, string> GetAvairable()
        {
            // Every pane is included. The text is the selected tab's text, or the pane's name when
            // the pane has no selected tab.
            Dictionary<SDockPane, string> d = new Dictionary<SDockPane, string>();
            foreach (SDockPane pane in AllPanes())
            {
                d[pane] = pane.SelectedTab != null ? pane.SelectedTab.Text : pane.Name;
            }
            return d;
        }

        /// <summary>
        /// name + 番号 のページ名で、pages に使われていない一番小さな番号（1から）
        /// </summary>
        private int FindIndex(List<SDockTabPage> pages, string name)
        {
            // Counts up from 1 until name + i is free. For example, with pages "Text1" and "Text3"
            // and the name "Text", this returns 2.
            int i = 1;
            while (pages.Exists(delegate(SDockTabPage tp) { return tp.Text == name + i; }))
            {
                i++;
            }
            return i;
        }

        /// <summary>
        /// 最大タブページ数に達していれば知らせて true を返します。
        /// </summary>
        private bool CheckMaxPageCount()
        {
            // Only content pages count toward the limit. Favorites, playlist, log and tool pages
            // do not.
            int count = _contentText.Count + _contentPicture.Count + _contentMedia.Count + _contentWeb.Count;
            // Returns false (no limit hit) while a restore is running, when the limit is 0 or
            // less, or when there is still room. For example, with a limit of 10 and 10 pages, it
            // goes on to return true.
            if (_suspendCheckMaxPageCnt > 0 || _maxPageCount <= 0 || count < _maxPageCount)
            {
                return false;
            }
            // The message is shown at most once per second, so a burst of page requests does not
            // stack dialogs. The method still returns true every time the limit is hit.
            if (Environment.TickCount - _lastTickofCheckMaxPage > 1000)
            {
                MessageBox.Show(this, "最大タブページ数 (" + _maxPageCount + ") に達しています。", "SDock.MMB");
            }
            _lastTickofCheckMaxPage = Environment.TickCount;
            return true;
        }

        private void Content_GotFocus(object sender, EventArgs e)
        {
            // Remembers the last focused content control. The Web buttons, printing and gestures
            // all act on it.
            _contentLastFocused = sender as Control;
            ExtendedWebBrowser wb = sender as ExtendedWebBrowser;
            // Back, Forward, Stop and Refresh are disabled when the focused control is not a
            // browser. Back and Forward also follow the browser's own history state.
            mTSBtnBack.Enabled = wb != null && wb.CanGoBack;
            mTSBtnForward.Enabled = wb != null && wb.CanGoForward;
            mTSBtnStop.Enabled = mTSBtnRefresh.Enabled = wb != null;
            // The Script and ActiveX button texts show the focused page's own settings. These can
            // differ from the global ones that new pages use.
            if (wb != null)
            {
                mTSBtnScript.Text = wb.AllowScript ? "Script" : "NoScript";
                mTSBtnActiveX.Text = wb.AllowActiveX ? "ActiveX" : "NoActiveX";
            }
        }

        /// <summary>
        /// イベントログに1行追加します（ログを記録しない時は何もしません）。
        /// </summary>
        private void AppendToLog(string text)
        {
            // Trailing line breaks are trimmed, so text that already ends in a newline does not
            // add a blank line to the log.
            if (!_blockLogging)
            {
                AppendLineToLog(text.TrimEnd('\r', '\n'));
            }
        }

        private void RemovePage(SDockTabPage tp)
        {
            // A page with no pane is not shown, so there is nothing to close and nothing happens.
            if (tp != null && tp.Pane != null)
            {
                RemovePages(new List<SDockTabPage>(new SDockTabPage[] { tp }), tp.Pane, tp.Keyword);
            }
        }

        /// <summary>
        /// ペインのタブを閉じる時と同じく、閉じる前後のイベントを通してページを閉じます。
        /// </summary>
        private void RemovePages(List<SDockTabPage> pages, SDockPane pane, string keyMdf)
        {
            // With no pages, no close events are raised at all.
            if (pages.Count == 0)
            {
                return;
            }
            // Keywords are copied before any page is removed or disposed, so the after-close event
            // still gets every key, including keys of cancelled pages.
            SDockTabPage[] pp = pages.ToArray();
            string[] keys = new string[pp.Length];
            for (int i = 0; i < pp.Length; i++)
            {
                keys[i] = pp[i].Keyword;
            }
            BeforeCloseTabPageEventArgs e = new BeforeCloseTabPageEventArgs(pp);
            // Handlers can cancel the whole close, or cancel or keep single pages through
            // CancelPages and DisposePages. Both arrays are indexed in the same order as pp.
            EventSDockBay_BeforeCloseTabPage(pane, e);
            if (e.Cancel)
            {
                return;
            }
            List<SDockTabPage> rm = new List<SDockTabPage>();
            for (int i = 0; i < pp.Length; i++)
            {
                if (!e.CancelPages[i])
                {
                    rm.Add(pp[i]);
                }
            }
            // Only pages that were not cancelled are removed from the pane, all in one call.
            pane.RemoveRange(rm.ToArray());
            for (int i = 0; i < pp.Length; i++)
            {
                // A removed page is disposed only if the handler asked for it. Other pages stay
                // alive after leaving the pane, so they can be shown again.
                if (!e.CancelPages[i] && e.DisposePages[i])
                {
                    pp[i].Dispose();
                }
            }
            sDockBay_AfterCloseTabPageAll(pane, new AfterCloseTabPageEventArgs(keys));
        }

        private void RemoveSameTabPagesAll(SDockTabPage tp, string keyMdf)
        {
            // The int.MinValue and int.MaxValue bounds match every position in the pane.
            RemoveSameTabPages(tp, keyMdf, int.MinValue, int.MaxValue);
        }

        private void RemoveSameTabPagesLeft(SDockTabPage tp, string keyMdf)
        {
            // Covers the pages left of tp. If tp is first, the upper bound is -1 and no page
            // matches.
            RemoveSameTabPages(tp, keyMdf, int.MinValue, tp.Pane.IndexOf(tp) - 1);
        }

        private void RemoveSameTabPagesRight(SDockTabPage tp, string keyMdf)
        {
            // Covers the pages right of tp. If tp is last, the lower bound equals the pane's count
            // and no page matches.
            RemoveSameTabPages(tp, keyMdf, tp.Pane.IndexOf(tp) + 1, int.MaxValue);
        }

        /// <summary>
        /// tp のペインで、位置が from..to にあり Keyword が keyMdf で始まるページを閉じます。
        /// </summary>
        private void RemoveSameTabPages(SDockTabPage tp, string keyMdf, int from, int to)
        {
            SDockPane pane = tp.Pane;
            List<SDockTabPage> li = new List<SDockTabPage>();
            int i = 0;
            // Positions are counted by walking the pane in order. Both ends of the range count,
            // and tp itself is included when it falls inside the range.
            foreach (SDockTabPage p in pane)
            {
                if (i >= from && i <= to && p.Keyword.StartsWith(keyMdf))
                {
                    li.Add(p);
                }
                i++;
            }
            RemovePages(li, pane, keyMdf);
        }

        /// <summary>
        /// 閉じたWebページを「WebRestoration」から除きます。
        /// </summary>
        private void RemoveWebResItem(SDockTabPage tp)
        {
            ToolStripItemCollection items = mTSDrDBtnWebRes.DropDownItems;
            // Walks backward so that RemoveAt does not shift items that have not been checked yet.
            // Every item tagged with tp is removed.
            for (int i = items.Count - 1; i >= 0; i--)
            {
                if (tp.Equals(items[i].Tag))
                {
                    items.RemoveAt(i);
                }
            }
            // The restore button is hidden once no entries remain.
            mTSDrDBtnWebRes.Visible = items.Count > 0;
        }

        /// <summary>
        /// 閉じるメディアページを使っていたプレイリストから外します。
        /// </summary>
        private void ResetLink(MediaLoader ml)
        {
            // The closing loader is unlinked from the playlist. PlayFromList then falls back to
            // another media page instead of a disposed one.
            foreach (SDockTabPage tp in _itemPlayList)
            {
                PlayListView lv = tp.FirstChild as PlayListView;
                if (lv != null && lv.Loader == ml)
                {
                    lv.Loader = null;
                }
            }
        }

        #endregion

        #region Web

        private ExtendedWebBrowser CurrentBrowser
        {
            // Null when the last focused control is not a browser. Every Web toolbar handler
            // checks for that and then does nothing.
            get { return _contentLastFocused as ExtendedWebBrowser; }
        }

        /// <summary>新しいWebページでスクリプトを許可するか</summary>
        public bool AllowScript
        {
            get { return _allowScript; }
            set
            {
                _allowScript = value;
                // The toolbar text follows the global setting. Content_GotFocus later overwrites
                // it with the focused page's own value.
                mTSBtnScript.Text = value ? "Script" : "NoScript";
            }
        }

        /// <summary>新しいWebページでActiveXを許可するか</summary>
        public bool AllowActiveX
        {
            get { return _allowActiveX; }
            set
            {
                _allowActiveX = value;
                mTSBtnActiveX.Text = value ? "ActiveX" : "NoActiveX";
            }
        }

        private void EventmTSBtnBack_Clicked(object sender, EventArgs e)
        {
            if (CurrentBrowser != null)
            {
                CurrentBrowser.GoBack();
            }
        }

        private void EventmTSBtnForward_Clicked(object sender, EventArgs e)
        {
            if (CurrentBrowser != null)
            {
                CurrentBrowser.GoForward();
            }
        }

        private void EventmTSBtnStop_Clicked(object sender, EventArgs e)
        {
            if (CurrentBrowser != null)
            {
                CurrentBrowser.Stop();
            }
        }

        private void EventmTSBtnRefresh_ButtonClicked(object sender, EventArgs e)
        {
            if (CurrentBrowser != null)
            {
                CurrentBrowser.Refresh();
            }
        }

        /// <summary>
        /// Reloads every open Web page, whether or not it has focus.
        /// </summary>
        private void EventmTSDrdMenuRefreshAll_Click(object sender, EventArgs e)
        {
            foreach (SDockTabPage tp in _contentWeb)
            {
                ((ExtendedWebBrowser)tp.FirstChild).Refresh();
            }
        }

        /// <summary>
        /// スクリプトの許可を切り替え、表示中のWebページに適用します。
        /// </summary>
        private void EventmTSBtnScript_ButtonClick(object sender, EventArgs e)
        {
            // Flips the global setting and applies it only to the focused page. Other open pages
            // keep their current setting.
            AllowScript = !AllowScript;
            ApplySecurity(CurrentBrowser);
        }

        private void EventmTSBtnActiveX_ButtonClick(object sender, EventArgs e)
        {
            AllowActiveX = !AllowActiveX;
            ApplySecurity(CurrentBrowser);
        }

        private void EventmTSMenuScriptAll_Click(object sender, EventArgs e)
        {
            // Flips the global setting once and then applies it to every open Web page.
            AllowScript = !AllowScript;
            foreach (SDockTabPage tp in _contentWeb)
            {
                ApplySecurity((ExtendedWebBrowser)tp.FirstChild);
            }
        }

        private void EventmTSMenuActiveXAll_Click(object sender, EventArgs e)
        {
            AllowActiveX = !AllowActiveX;
            foreach (SDockTabPage tp in _contentWeb)
            {
                ApplySecurity((ExtendedWebBrowser)tp.FirstChild);
            }
        }

        private void ApplySecurity(ExtendedWebBrowser wb)
        {
            if (wb != null)
            {
                // The flags are set before Attach and the reload, so the page reloads with the new
                // settings.
                wb.AllowScript = AllowScript;
                wb.AllowActiveX = AllowActiveX;
                wb.Attach();
                // The keyword is refreshed after the settings change. The saved layout then
                // records the page's current settings.
                SetUrlKeword((SDockTabPage)wb.Parent);
                wb.Refresh();
            }
        }

        /// <summary>
        /// 画面上の点にあるリンクのURL（なければ null）
        /// </summary>
        private static string GetLinkAt(ExtendedWebBrowser wb, Point screenPoint)
        {
            if (wb == null || wb.Document == null)
            {
                return null;
            }
            // The screen point is turned into browser client coordinates before hit-testing the
            // document.
            HtmlElement el = wb.Document.GetElementFromPoint(wb.PointToClient(screenPoint));
            // Walks up from the hit element to the nearest anchor, so a click on an image or span
            // inside a link still returns the link's href.
            while (el != null && !string.Equals(el.TagName, "A", StringComparison.OrdinalIgnoreCase))
            {
                el = el.Parent;
            }
            return el == null ? null : el.GetAttribute("href");
        }

        #endregion

        #region お気に入り・プレイリスト

        private void EventmTSMenuSVFavorites_Click(object sender, EventArgs e)
        {
            CreateFavorites();
        }

        private SDockTabPage GetFavoritesPage()
        {
            return GetFavoritesPage(false);
        }

        /// <summary>
        /// お気に入りページ（なければ作る）。refresh ならお気に入りフォルダを読み直します。
        /// </summary>
        private SDockTabPage GetFavoritesPage(bool refresh)
        {
            // The favorites page is built only once and then reused. On first creation a folder
            // read is forced, so the tree is never left empty.
            if (_pageFavorites == null)
            {
                FavoritesSelector fs = new FavoritesSelector();
                fs.Dock = DockStyle.Fill;
                fs.TreeView.NodeMouseDoubleClick += delegate(object s, TreeNodeMouseClickEventArgs e)
                {
                    string url = fs.GetUrl(e.Node);
                    // An empty URL opens no page. A null from CreateWebPage is also skipped.
                    SDockTabPage wp = url.Length > 0 ? CreateWebPage() : null;
                    if (wp != null)
                    {
                        ((ExtendedWebBrowser)wp.FirstChild).Navigate(url);
                        sDockBay.MainPane.Add(wp);
                    }
                };
                _pageFavorites = new SDockTabPage("Favorites");
                _pageFavorites.Keyword = "Favorites";
                _pageFavorites.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                _pageFavorites.Image = _imageList[6];
                _pageFavorites.Controls.Add(fs);
                refresh = true;
            }
            FavoritesSelector f = (FavoritesSelector)_pageFavorites.FirstChild;
            // The selector is pointed at whichever browser had focus last. This is updated on
            // every call, not only when the page is created.
            f.Browser = CurrentBrowser;
            // The favorites folder is read only when refreshing and only when the folder exists,
            // so a missing folder leaves the tree as it was.
            if (refresh && Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.Favorites)))
            {
                f.InitNodes();
            }
            return _pageFavorites;
        }

        /// <summary>
        /// お気に入りかプレイリストを表示しているペイン（なければ null）
        /// </summary>
        private SDockPane FindFirstActiveTreeOrList()
        {
            foreach (SDockPane pane in AllPanes())
            {
                foreach (SDockTabPage tp in pane)
                {
                    // Only the first child of each page is checked. The first pane holding
                    // favorites or a playlist is returned, with docked panes checked before
                    // floating ones.
                    if (tp.FirstChild is FavoritesSelector || tp.FirstChild is PlayListView)
                    {
                        return pane;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// プレイリストのページを表示・非表示します。
        /// </summary>
        private void EventmTSMenuPlayList_Click(object sender, EventArgs e)
        {
            // Reuses the one playlist page if there is one, or makes it.
            SDockTabPage tp = _itemPlayList.Count > 0 ? _itemPlayList[0] : CreatePlayListPage();
            // A page already in a pane is hidden by removing it, not by disposing it. The next
            // click puts the same page and its list back.
            if (tp.Pane != null)
            {
                tp.Pane.Remove(tp);
                mTSMenuSVPlayList.Checked = false;
                return;
            }
            SDockPane pane = FindFirstActiveTreeOrList();
            if (pane == null)
            {
                // Without a favorites or playlist pane, a new pane is docked on the right edge of
                // the bay.
                pane = new SDockPane(sDockBay);
                pane.Add(tp);
                sDockBay.DockPaneToCorner(pane, SDockDirection.Right);
            }
            else
            {
                pane.Add(tp);
            }
            mTSMenuSVPlayList.Checked = true;
        }

        private SDockTabPage CreatePlayListPage()
        {
            PlayListView lv = new PlayListView();
            lv.Dock = DockStyle.Fill;
            lv.GotFocus += Content_GotFocus;
            lv.ItemDoubleClicked += delegate { PlayFromList(lv); };
            ContextMenuStrip cms = new ContextMenuStrip();
            cms.Items.Add("再生", null, delegate { PlayFromList(lv); });
            cms.Items.Add("ファイルを追加", _imageList[13], delegate
            {
                using (OpenFileDialog ofd = new OpenFileDialog())
                {
                    ofd.Multiselect = true;
                    // The filter pattern is built from the loader's extensions. For example,
                    // ".mp3" and ".wav" give "*.mp3;*.wav".
                    ofd.Filter = "メディアファイル|*" + string.Join(";*", MediaLoader.LoadableExtentions.ToArray());
                    if (ofd.ShowDialog(this) == DialogResult.OK)
                    {
                        foreach (string f in ofd.FileNames)
                        {
                            lv.AddItem(new FileInfo(f));
                        }
                    }
                }
            });
            cms.Items.Add("削除", null, delegate { lv.RemoveItem(lv.SelectedFirstInfo); });
            cms.Items.Add("リストを保存", _imageList[15], delegate
            {
                using (SaveFileDialog sfd = new SaveFileDialog())
                {
                    sfd.Filter = "プレイリスト (*.txt)|*.txt";
                    // SaveTo returns an error text, and an empty text means success. Cancelling
                    // the dialog also gives an empty text, so no message is shown.
                    string err = sfd.ShowDialog(this) == DialogResult.OK ? lv.SaveTo(sfd.FileName) : "";
                    if (err.Length > 0)
                    {
                        MessageBox.Show(this, "Error: SaveList" + Environment.NewLine + err);
                    }
                }
            });
            cms.Items.Add("リストを開く", _imageList[13], delegate
            {
                using (OpenFileDialog ofd = new OpenFileDialog())
                {
                    ofd.Filter = "プレイリスト (*.txt)|*.txt|すべてのファイル|*.*";
                    // The message appears only when a file was chosen and ReadFrom reports no
                    // playable entries.
                    if (ofd.ShowDialog(this) == DialogResult.OK && !lv.ReadFrom(ofd.FileName))
                    {
                        MessageBox.Show(this, "再生できるファイルがありません。");
                    }
                }
            });
            // The context menu gets the current scheme's text color each time it opens.
            cms.Opened += ToolStripDrowDown_Opened;
            lv.ContextMenuStrip = cms;
            SDockTabPage tp = new SDockTabPage("PlayList");
            tp.Keyword = "PlayList";
            tp.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            tp.Image = _imageList[7];
            // The page keeps its menu item in Tag, so the item can be found from the page.
            tp.Tag = mTSMenuSVPlayList;
            tp.Controls.Add(lv);
            _itemPlayList.Add(tp);
            return tp;
        }

        /// <summary>
        /// プレイリストの選択から再生します。再生先はリストのメディアページ、最後に使ったメディアページ、新しいメディアページの順。
        /// </summary>
        private void PlayFromList(PlayListView lv)
        {
            // The list's own loader comes first. If it has been disposed, it is treated the same
            // as no loader.
            MediaLoader ml = lv.Loader;
            if (ml == null || ml.IsDisposed)
            {
                ml = _contentLastFocused as MediaLoader;
            }
            if ((ml == null || ml.IsDisposed) && _contentMedia.Count > 0)
            {
                ml = (MediaLoader)_contentMedia[_contentMedia.Count - 1].FirstChild;
            }
            if (ml == null || ml.IsDisposed)
            {
                SDockTabPage tp = CreateMediaPage();
                if (tp == null)
                {
                    return;
                }
                // A new media page goes into the main pane. If it cannot be made, playback is
                // abandoned.
                sDockBay.MainPane.Add(tp);
                ml = (MediaLoader)tp.FirstChild;
            }
            // Linking the loader to the list means later plays reuse the same page until ResetLink
            // clears it.
            lv.Loader = ml;
            ml.Play(lv);
        }

        #endregion

        #region メッセージフィルタ・キー

        /// <summary>
        /// 右ボタンのジェスチャーとリンクの右ドラッグ、Webページのホーバーセレクトを処理します。
        /// </summary>
        public bool PreFilterMessage(ref Message m)
        {
            // Returning false passes the message on unchanged. While suspended or while a menu is
            // open, the filter sees nothing.
            if (_suspendSecBtnState || _menuStripOpened)
            {
                return false;
            }
            switch (m.Msg)
            {
                case WM_RBUTTONDOWN:
                    _lastRClickedPoint = Cursor.Position;
                    _ctrlLastRClicked = Control.FromChildHandle(m.HWnd);
                    // A right press on a link marks a possible right-drag and does not start a
                    // gesture. Anywhere else, recording starts from the press point.
                    _lastClickedLink = GetLinkAt(_ctrlLastRClicked as ExtendedWebBrowser, _lastRClickedPoint);
                    if (_lastClickedLink != null)
                    {
                        _lastDragMouseBtn = MouseButtons.Right;
                    }
                    else
                    {
                        _mg.Start(_lastRClickedPoint);
                    }
                    break;
                case WM_LBUTTONUP:
                    // Left release resets the remembered drag button to Left.
                    _lastDragMouseBtn = MouseButtons.Left;
                    break;
                case WM_MOUSEMOVE:
                    if (_mg.NowRecording)
                    {
                        _mg.Append(Cursor.Position);
                    }
                    // Every mouse move feeds hover focus, even while a gesture is being recorded.
                    HoverSelect(Control.FromChildHandle(m.HWnd) as ExtendedWebBrowser);
                    break;
                case WM_RBUTTONUP:
                    if (_mg.NowRecording)
                    {
                        _mg.Stop(Cursor.Position);
                        _lastGesture = _mg;
                        // The right release is swallowed only when DoGesture acts on the gesture.
                        // An unknown gesture still reaches the control, for example to open its
                        // context menu.
                        return DoGesture(_mg.Gesuture);
                    }
                    break;
            }
            return false;
        }

        /// <summary>
        /// ジェスチャーの操作をします。操作をした時は true。
        /// </summary>
        private bool DoGesture(string gesture)
        {
            // Gestures match as exact strings. Back and forward need a focused browser, and
            // closing needs the last focused control to sit directly on a tab page.
            if (gesture == "←" && CurrentBrowser != null)
            {
                CurrentBrowser.GoBack();
            }
            else if (gesture == "→" && CurrentBrowser != null)
            {
                CurrentBrowser.GoForward();
            }
            else if (gesture == "↓→" && _contentLastFocused != null && _contentLastFocused.Parent is SDockTabPage)
            {
                RemovePage((SDockTabPage)_contentLastFocused.Parent);
            }
            else
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// マウスがWebページの上で設定の時間、設定の半径の中に止まっていたら、そのページにフォーカスを移します。
        /// </summary>
        private void HoverSelect(ExtendedWebBrowser wb)
        {
            // Any pending hover target is cleared when the feature is off, when the control is not
            // a browser, or when it already has focus. A timer that was already running then finds
            // null and does nothing.
            if (!mTSMenuSSMHover.Checked || wb == null || wb.ContainsFocus)
            {
                _ctrlImf = null;
                return;
            }
            Point p = Cursor.Position;
            // The setting's SelectedIndex, from 0 to 4, picks the radius. An index of -1 (no
            // selection) becomes 0, for example a 2 pixel radius.
            int r = new int[] { 2, 8, 16, 32, 64 }[Math.Max(0, mTSMenuSSSMHoverSize.SelectedIndex)];
            // Small moves inside the radius around the first point keep the running countdown. For
            // example, with r = 8, a move from (100,100) to (106,95) does not restart the timer.
            if (wb == _ctrlImf && Math.Abs(p.X - _pointImf.X) <= r && Math.Abs(p.Y - _pointImf.Y) <= r)
            {
                return;
            }
            _ctrlImf = wb;
            _pointImf = p;
            // The delay is picked in the same way, for example index 1 gives 700 ms.
            _curDueTime = new int[] { 300, 700, 1200, 2500, 5000 }[Math.Max(0, mTSMenuSSSMHoverTime.SelectedIndex)];
            if (_timerImf2 == null)
            {
                // The thread pool timer calls back off the UI thread, so the callback only
                // BeginInvokes the handler that changes focus on the UI thread.
                _timerCBImf = delegate { BeginInvoke(_timerCBEvnt, this, EventArgs.Empty); };
                _timerCBEvnt = delegate
                {
                    // The target is read again when the timer fires. A page that was cleared or
                    // disposed in the meantime is skipped.
                    if (_ctrlImf != null && !_ctrlImf.IsDisposed)
                    {
                        _ctrlImf.Focus();
                    }
                };
                _timerImf2 = new System.Threading.Timer(_timerCBImf);
            }
            // Each move outside the radius restarts a single one-shot countdown with
            // Timeout.Infinite as the period, so focus moves only after the mouse stays still.
            _timerImf2.Change(_curDueTime, Timeout.Infinite);
        }

        /// <summary>
        /// 設定のショートカットキーを処理します。処理した時は true。
        /// </summary>
        private bool DoShortcutKey(Keys key)
        {
            SDockPane pane = sDockBay.GetActivePane();
            // Keys are checked in this order. If two settings share a key, only the first match
            // acts. The tab keys need an active pane.
            if (key == _setKey.PrevTabPage && pane != null)
            {
                pane.SelectPrevTab(true);
            }
            else if (key == _setKey.NextTabPage && pane != null)
            {
                pane.SelectNextTab(true);
            }
            else if (key == _setKey.Delete && pane != null && pane.SelectedTab != null)
            {
                RemovePage(pane.SelectedTab);
            }
            else if (key == _setKey.WebSearch)
            {
                mTSBtnSrch.ShowDropDown();
            }
            else if (key == _setKey.Address)
            {
                mTSDrDBtnAdd.ShowDropDown();
            }
            else
            {
                return false;
            }
            return true;
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // When a shortcut is handled, the base class never sees the key.
            return DoShortcutKey(keyData) || base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// フロートしたウインドウでのキーも同じショートカットで処理します。
        /// </summary>
        private void sDockBay_SDockProcessCmdKey(object sender, SDockFormKeyEventArgs e)
        {
            // Floating windows send their keys here, so the same shortcuts work outside the main
            // form.
            if (DoShortcutKey(e.KeyData))
            {
                e.Handled = true;
            }
        }

        #endregion

        #region 設定ファイル

        private string GetAutoDeserializeLocation()
        {
            // The auto-restore file sits in the application's start folder. Its layout goes into
            // the same name with ".layout" added.
            return Path.Combine(Application.StartupPath, "AutoDeserialize.sdmmb");
        }

        private void EventmTSMenuSFSaveBinary_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog sfd = new SaveFileDialog())
            {
                sfd.Filter = "SDock.MMB 設定ファイル (*.sdmmb)|*.sdmmb";
                if (sfd.ShowDialog(this) == DialogResult.OK)
                {
                    SerializeWindow(sfd.FileName);
                }
            }
        }

        private void EventmTSMenuSFOpenBinary_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                ofd.Filter = "SDock.MMB 設定ファイル (*.sdmmb)|*.sdmmb";
                if (ofd.ShowDialog(this) == DialogResult.OK)
                {
                    // The returned text is empty on success. A failure text starts with a line
                    // break and is appended to the message.
                    string err = DeserilizeWindow(ofd.FileName, true);
                    if (err.Length > 0)
                    {
                        MessageBox.Show(this, "設定の復元に失敗しました" + err);
                    }
                }
            }
        }

        /// <summary>
        /// フォームの状態を file に、SDockBay のレイアウトを file + ".layout" に保存します。
        /// </summary>
        private void SerializeWindow(string file)
        {
            MainFormState st = new MainFormState();
            st.Style = _bayStyle;
            // When minimized or maximized, RestoreBounds is saved so the restore gets the normal
            // size back.
            st.FormRect = WindowState == FormWindowState.Normal ? Bounds : RestoreBounds;
            st.WindowState = WindowState;
            st.BlockLogging = BlockLogging;
            st.EnabledHoverSelect = mTSMenuSSMHover.Checked;
            st.HoverSelTime = mTSMenuSSSMHoverTime.SelectedIndex;
            st.HoverSelRange = mTSMenuSSSMHoverSize.SelectedIndex;
            st.MaxPageCount = _maxPageCount;
            st.KeySetting = _setKey;
            st.AllowScript = AllowScript;
            st.AllowActiveX = AllowActiveX;
            foreach (object o in mTSComboAddress.Items)
            {
                st.AddressList.Add(o.ToString());
            }
            foreach (object o in mTSComboSrch.Items)
            {
                st.SearchList.Add(o.ToString());
            }
            // Keywords are assigned to the toolbars before the manager records them.
            SetKeywordForToolStrip();
            st.ToolStripManager = new ToolStripManagerEx();
            st.ToolStripManager.Save(mMenuStrip, mToolStripTool, mToolStripWeb);
            // The state file is written first and the layout second. A failure in the layout write
            // leaves a state file with no matching layout.
            new QuadatraSerializer("sdmmb").Serialize(st, file);
            using (SDockBayConfig cfg = new SDockBayConfig(sDockBay))
            {
                // FileMode.Create overwrites any earlier layout file.
                using (FileStream fs = new FileStream(file + ".layout", FileMode.Create, FileAccess.Write))
                {
                    cfg.WriteToSoap(fs);
                }
            }
        }

        /// <summary>
        /// SerializeWindow で保存した状態とレイアウトを読み込み、ページを Keyword から作り直します。
        /// 成功すれば ""、失敗すればエラーの説明を返します。
        /// </summary>
        private string DeserilizeWindow(string file, bool showProgress)
        {
            // The progress window exists only when asked for. The finally block disposes it on
            // every exit, including errors.
            ProgressDialog pd = showProgress ? new ProgressDialog() : null;
            try
            {
                if (pd != null)
                {
                    pd.Show(this);
                    pd.StatusText = file;
                }
                MainFormState st = (MainFormState)new QuadatraSerializer("sdmmb").DeSerialize(file);
                _bayStyle = st.Style;
                // An empty saved rectangle leaves the current bounds unchanged.
                if (!st.FormRect.IsEmpty)
                {
                    Bounds = st.FormRect;
                }
                WindowState = st.WindowState;
                BlockLogging = st.BlockLogging;
                mTSMenuSSMHover.Checked = st.EnabledHoverSelect;
                mTSMenuSSSMHoverTime.SelectedIndex = st.HoverSelTime;
                mTSMenuSSSMHoverSize.SelectedIndex = st.HoverSelRange;
                _maxPageCount = st.MaxPageCount;
                if (st.KeySetting != null)
                {
                    _setKey = st.KeySetting;
                }
                AllowScript = st.AllowScript;
                AllowActiveX = st.AllowActiveX;
                // Saved addresses and searches are added to what the lists already hold, not put
                // in its place.
                mTSComboAddress.Items.AddRange(st.AddressList.ToArray());
                mTSComboSrch.Items.AddRange(st.SearchList.ToArray());
                if (st.ToolStripManager != null)
                {
                    st.ToolStripManager.Apply(mToolStripContainer, mMenuStrip, mToolStripTool, mToolStripWeb);
                }
                using (FileStream fs = new FileStream(file + ".layout", FileMode.Open, FileAccess.Read))
                {
                    using (SDockBayConfig cfg = SDockBayConfig.ReadFromSoap(fs))
                    {
                        // The counter turns off the page limit while saved pages are rebuilt. The
                        // finally block lowers it again even if a page throws.
                        _suspendCheckMaxPageCnt++;
                        try
                        {
                            foreach (SDockPaneConfig pc in cfg.AllPanes)
                            {
                                foreach (SDockTabPageInfo pi in pc.PageList)
                                {
                                    SDockTabPage page = CreatePageFromKeyword(pi.Keyword);
                                    if (page != null)
                                    {
                                        // The new page is bound to its saved entry, so LoadFrom
                                        // can place it. A keyword with no page leaves its entry
                                        // unbound.
                                        pi.SetInstance(page);
                                        page.Text = pi.Text;
                                    }
                                    if (pd != null)
                                    {
                                        // Each page adds an equal share per pane. For example, two
                                        // panes with three pages each add 1/6 per page, for a
                                        // total of 1. The Max keeps the divisor at least 1.
                                        pd.AddProgress(1.0 / Math.Max(1, pc.PageList.Count * cfg.AllPanes.Count));
                                    }
                                }
                            }
                        }
                        finally
                        {
                            _suspendCheckMaxPageCnt--;
                        }
                        // If the layout does not apply, the layout file path is returned as the
                        // error text.
                        if (!sDockBay.LoadFrom(cfg))
                        {
                            return Environment.NewLine + file + ".layout";
                        }
                        foreach (SDockTabPage tp in cfg.TrashAllTabPages)
                        {
                            // Pages the layout did not use are disposed, except the shared single
                            // pages. Those stay alive so their menu items can show them again.
                            if (tp.Parent == null && tp != _pageEventLog && tp != _pageToolStrip && tp != _pageFavorites && !_itemPlayList.Contains(tp))
                            {
                                DisposeUnusedPage(tp);
                            }
                        }
                    }
                }
                // The view menu checks follow whether these pages ended up in a pane.
                mTSMenuSVEventLog.Checked = _pageEventLog.Parent != null;
                mTSMenuSVToolStrip.Checked = _pageToolStrip.Parent != null;
                return "";
            }
            catch (Exception ex)
            {
                // Any failure while reading the files or building pages ends up here as a message,
                // and settings applied before the failure stay applied.
                return Environment.NewLine + ex.Message;
            }
            finally
            {
                if (pd != null)
                {
                    pd.Dispose();
                }
            }
        }

        /// <summary>
        /// 保存されていたページの Keyword からページを作ります（作れない時は null）。
        /// </summary>
        private SDockTabPage CreatePageFromKeyword(string key)
        {
            // Exact keys are checked before prefixes. The property, event log and tool pages are
            // single shared pages returned as they are.
            if (key == "Property")
            {
                mTSMenuSVProperty.Checked = true;
                return GetPropertyGridPage();
            }
            if (key.StartsWith("EventLog"))
            {
                return _pageEventLog;
            }
            if (key.StartsWith("ToolStrip"))
            {
                // The tool page takes the saved keyword so it opens in the same state.
                _pageToolStrip.Keyword = key;
                BeforeToolStripInPageOpen(key);
                return _pageToolStrip;
            }
            if (key == "Favorites")
            {
                return GetFavoritesPage(true);
            }
            if (key == "PlayList")
            {
                mTSMenuSVPlayList.Checked = true;
                return _itemPlayList.Count > 0 ? _itemPlayList[0] : CreatePlayListPage();
            }
            SDockTabPage tp = null;
            string path = null;
            // The prefix length is cut off to get the file. For example, "Textnotes.txt" gives
            // "notes.txt". A text file that no longer exists leaves an empty text page.
            if (key.StartsWith("Text"))
            {
                tp = CreateTextPage();
                path = key.Substring(4);
                if (File.Exists(path))
                {
                    LoadText(path, tp, false);
                }
            }
            else if (key.StartsWith("Picture"))
            {
                tp = CreatePicturePage();
                ((PictureLoader)tp.FirstChild).LoadFrom(key.Substring(7));
            }
            else if (key.StartsWith("Media"))
            {
                tp = CreateMediaPage();
                ((MediaLoader)tp.FirstChild).LoadFrom(new FileInfo(key.Substring(5)));
            }
            else if (key.StartsWith("Web"))
            {
                tp = CreateWebPage();
                ExtendedWebBrowser wb = (ExtendedWebBrowser)tp.FirstChild;
                // A page that never finished loading kept its "Web<n>" keyword and comes back blank.
                int t = key.IndexOf("///t/");
                // The key is cut up around the marker. For example, "Webabc///t/3 Home" gives t =
                // 6, URL "abc", security character '3' at t+5, and title "Home" from t+7. The
                // character at t+6 is skipped.
                if (t > -1 && t + 6 < key.Length)
                {
                    // 前回のWebページは「WebRestoration」から選んで読み直す
                    string url = key.Substring(3, t - 3);
                    // The saved security character is applied first. Navigation waits until the
                    // user picks the entry from the restore menu.
                    SetSecurityValue(wb, key[t + 5]);
                    tp.Keyword = key;
                    tp.Text = key.Substring(t + 7);
                    tp.ToolTipText = url;
                    ToolStripItem item = mTSDrDBtnWebRes.DropDownItems.Add(tp.Text, _imageList[2]);
                    item.Tag = tp;
                    item.Click += delegate
                    {
                        wb.Navigate(url);
                        RemoveWebResItem(tp);
                    };
                    mTSDrDBtnWebRes.Visible = true;
                }
            }
            // Null for keys with no known prefix. DeserilizeWindow skips such entries.
            return tp;
        }

        /// <summary>
        /// 読み込みで使われなかったページを一覧から外して破棄します。
        /// </summary>
        private void DisposeUnusedPage(SDockTabPage tp)
        {
            // The page is removed from every content list. A list that does not hold it is left
            // unchanged.
            _contentText.Remove(tp);
            _contentPicture.Remove(tp);
            _contentMedia.Remove(tp);
            _contentWeb.Remove(tp);
            // Cached references to this page are cleared, so later code does not reuse a disposed
            // page.
            if (tp == _pageTextFirst)
            {
                _pageTextFirst = null;
            }
            if (tp == _pageProperties)
            {
                _pageProperties = null;
            }
            tp.Dispose();
        }

        #endregion
    }
}
