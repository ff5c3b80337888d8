/*
 * Builds and wires the text-editing tab pages of the main form, plus helpers that other page kinds
 * share for menus, drag and drop, and closing pages. A tab page's Keyword starts with a kind
 * prefix such as "Text", and the close menus and page lookups match pages by that prefix.
 * CreateTextPage puts a RichTextBoxEx on a new SDockTabPage and attaches two context menus, one on
 * the box and one on the tab. Drops onto a text box either load a text file into that page or go
 * through ContentDragDrop, which opens a page of another kind in the same pane. The box's Tag is
 * used as a modified flag: rt_TextChanged sets it to true, and LoadText clears it after a
 * successful load.
 */
using Norterex.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using System.IO;

using WMPLib;

namespace SDockMMB
{
    public partial class SDockMMBMainForm : Form, IMessageFilter
    {
        #region SearchSDockTabPage

        /// <summary>
        /// tp.Keywordにkeymdfから始まる文字列がを含んでいた場合に相対URLとしてFileInfoを作成する。
        /// </summary>
        /// <param name="tp"></param>
        /// <param name="keyMdf"></param>
        /// <returns></returns>
        private FileInfo GetFileInfo(SDockTabPage tp, string keyMdf)
        {
            // The keyword must be longer than the prefix, so a keyword equal to the prefix yields
            // null instead of an empty path. For example, with prefix "Text" the keyword "Text3"
            // leaves the path "3", which FileInfo resolves against the current directory.
            if (tp.Keyword.StartsWith(keyMdf) && tp.Keyword.Length > keyMdf.Length)
            {
                string fileOnly = tp.Keyword.Substring(keyMdf.Length);
                // FileInfo throws on malformed paths such as invalid characters; those cases end
                // in the null return below instead of an exception.
                try
                {
                    FileInfo fi = new FileInfo(fileOnly);
                    if (fi != null && fi.Exists)
                    {
                        return fi;
                    }
                }
                catch (Exception) { }
            }
            // Reached when the prefix does not match, the path is malformed, or the file does not
            // exist.
            return null;
        }

        #endregion

        #region TextPaneActivator

        /// <summary>
        /// テキストページを作成するメニューのイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EventmTSMenuText_DropDownOpening(object sender, EventArgs e)
        {
            // The first drop-down entry (index 0) is never touched here; the loops below rewrite
            // entries 1..n only.
            ToolStripMenuItem tmi = sender as ToolStripMenuItem;

            // Maps each pane that can take a new page to the label shown in the menu.
            Dictionary<SDockPane, string> availables = GetAvairable();
            // One slot for the fixed first entry plus one per available pane.
            int listcount = availables.Count + 1;
            int crCount = tmi.DropDownItems.Count;
            ToolStripItemCollection toolitems = tmi.DropDownItems;
            // Items are created only when there are too few and are never removed. Each one gets
            // its Click handler once, when it is created, so handlers do not stack up across
            // openings.
            if (crCount < listcount)
            {
                for (int i = 0; i < listcount - crCount; i++)
                {
                    var menu = new ToolStripMenuItem();
                    menu.Click += tmiSC_Click;
                    toolitems.Add(menu);
                }
            }
            // Starts at 1 to skip the fixed first entry. Example: with 2 panes and 1 existing
            // item, listcount is 3, two items are added, and items 1 and 2 receive the pane
            // labels.
            int j = 1;

            foreach (SDockPane pane in availables.Keys)
            {
                var menu = toolitems[j++];
                menu.Text = availables[pane] + " へ追加";
                // tmiSC_Click reads the target pane back from Tag.
                menu.Tag = pane;
                if (!menu.Visible) menu.Visible = true;
            }
            // Items left over from an earlier opening with more panes are hidden, and their Tag is
            // cleared so a stale pane cannot be used.
            for (int k = availables.Count + 1; k < toolitems.Count; k++)
            {
                var menu = toolitems[k];
                menu.Tag = null;
                menu.Visible = false;
            }
        }

        private void tmiSC_Click(object sender, EventArgs e)
        {
            // Handles the per-pane entries built in EventmTSMenuText_DropDownOpening. A hidden or
            // leftover entry has a null Tag and does nothing.
            ToolStripMenuItem menu = sender as ToolStripMenuItem;
            SDockPane pane = menu.Tag as SDockPane;
            if (pane != null)
            {
                SDockTabPage tp = null;
                // The parent menu that owns the clicked entry decides which kind of page is
                // created. An owner that matches none of the four leaves tp null and nothing is
                // added.
                if (this.mTSMenuSCText.Equals(menu.OwnerItem))
                {//sender を to ToolStripMenuItem としてで i/f が合うのでEqualsすれば一致判定めちんどう
                    tp = CreateTextPage();
                }
                else if (this.mTSMenuSCPic.Equals(menu.OwnerItem))
                {
                    tp = CreatePicturePage();
                }
                else if (this.mTSMenuSCMedia.Equals(menu.OwnerItem))
                {
                    tp = CreateMediaPage();
                }
                else if (this.mTSMenuSCWeb.Equals(menu.OwnerItem))
                {
                    tp = CreateWebPage();
                    // The create methods return null when the page limit is reached, so every
                    // result is null-checked before use.
                    if (tp != null)
                    {
                        NavigateSearchEnginePotal(tp);
                    }
                }
                if (tp != null)
                {
                    pane.Add(tp);
                    // When the pane lives in a floating SDockForm, that window is activated first
                    // so the focus call below reaches the new page.
                    if (pane.Parent is SDockForm)
                    {
                        ((pane.Parent as SDockForm) as Form).Activate();
                    }
                    pane.Focus();
                }
            }
        }

        /// <summary>
        /// keyMdfに合致するSDockTabPageをpane内から見つける。
        /// </summary>
        /// <param name="root"></param>
        /// <param name="keyMdf"></param>
        /// <returns></returns>
        private SDockTabPage GetSamePanePage(SDockTabPage root, string keyMdf)
        {
            // Returns null when the page is not docked in any pane.
            if (root == null) return null;
            var pane = root.Pane;
            if (pane == null) return null;
            // Returns the first page in pane order whose keyword has the prefix, which can be root
            // itself.
            foreach (var tp in pane)
            {
                if (tp.Keyword.StartsWith(keyMdf))
                {
                    return tp;
                }
            }
            return null;
        }

        #endregion

        #region ContentDropHelper

        /// <summary>
        /// 互換性のあるウインドウにドラッグする為のヘルパー
        /// </summary>
        /// <param name="fi"></param>
        /// <returns></returns>
        private bool ContentDragEnter(FileInfo fi)
        {
            // Requires an existing file. The check is only by lower-cased extension, against the
            // four loadable lists of media, picture, text and web.
            if (fi != null && fi.Exists)
            {
                string fext = fi.Extension.ToLower();
                if (MediaLoader.LoadableExtentions.Contains(fext) || PictureLoader.LoadableExtentions.Contains(fext) || sLoadableExtentionsText.Contains(fext) || sLoadableExtentionsWeb.Contains(fext))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Opens fi in a new page of the matching kind in tproot's pane, skipping the kind given by
        /// removeType, which is the caller's own kind. Media is checked before picture, and text
        /// before web. Returns true as soon as an extension matches, even if the create method
        /// returned null and no page was added.
        /// </summary>
        private bool ContentDragDrop(SDockTabPage tproot, FileInfo fi, ContentType removeType)
        {
            if (fi != null && fi.Exists)
            {
                string fext = fi.Extension.ToLower();
                // Media and picture form one if/else chain, and text and web a second one, so a
                // media or picture match returns before the text checks run.
                if (removeType != ContentType.Media && MediaLoader.LoadableExtentions.Contains(fext))
                {
                    SDockTabPage sdp = CreateMediaPage();
                    if (sdp != null)
                    {
                        // The new page is added to the pane before the loader reads the file.
                        var pane = tproot.Pane;
                        pane.Add(sdp);
                        var ml = sdp.FirstChild as MediaLoader;
                        ml.LoadFrom(fi);
                    }
                    return true;
                }
                else if (removeType != ContentType.Picutre && PictureLoader.LoadableExtentions.Contains(fext))
                {
                    SDockTabPage sdp = CreatePicturePage();
                    if (sdp != null)
                    {
                        var pane = tproot.Pane;
                        pane.Add(sdp);
                        var pl = sdp.FirstChild as PictureLoader;
                        pl.LoadFrom(fi);
                    }
                    return true;
                }
                if (removeType != ContentType.Text && sLoadableExtentionsText.Contains(fext))
                {
                    SDockTabPage sdp = CreateTextPage();
                    if (sdp != null)
                    {
                        var pane = tproot.Pane;
                        pane.Add(sdp);
                        this.LoadText(fi, sdp, false);
                    }
                    return true;
                }
                else if (removeType != ContentType.Web && sLoadableExtentionsWeb.Contains(fext))
                {
                    SDockTabPage sdp = CreateWebPage();
                    if (sdp != null)
                    {
                        // For web pages, navigation starts before the page is added to the pane,
                        // the reverse of the media and picture order above.
                        var wb = sdp.FirstChild as ExtendedWebBrowser;
                        wb.Navigate(fi.FullName);
                        var pane = tproot.Pane;
                        pane.Add(sdp);
                    }
                    return true;
                }
            }
            return false;
        }

        private bool ContentDragDrop(SDockTabPage tproot, string url, ContentType removeType)
        {
            // Accepts only strings that parse as an absolute Uri; anything else, such as plain
            // dropped text, returns false without creating a page.
            Uri result;
            try
            {
                result = new Uri(url);
            }
            catch(Exception) 
            {
                return false;
            }
            // Returns false when the source page is not in a pane. Otherwise returns true even
            // when CreateWebPage gives null.
            var pane = tproot.Pane;
            if (pane != null)
            {
                var sdp = CreateWebPage();
                if (sdp != null)
                {
                    var wb = sdp.FirstChild as ExtendedWebBrowser;
                    wb.Navigate(url);
                    pane.Add(sdp);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same as the overload above, but takes the destination pane directly instead of the
        /// source page's pane.
        /// </summary>
        private bool ContentDragDrop(SDockPane pane, string url, ContentType removeType)
        {
            Uri result;
            try
            {
                result = new Uri(url);
            }
            catch (Exception)
            {
                return false;
            }
            if (pane != null)
            {
                var sdp = CreateWebPage();
                if (sdp != null)
                {
                    var wb = sdp.FirstChild as ExtendedWebBrowser;
                    wb.Navigate(url);
                    pane.Add(sdp);
                }
                return true;
            }
            return false;
        }

        #endregion

        #region ContextMenuStripBulder

        /// <summary>
        /// コンテキストメニュー
        /// </summary>
        /// <param name="tp"></param>
        /// <param name="keyMdf"></param>
        private ContextMenuStrip CreateBaseContext(SDockTabPage tp, string keyMdf)
        {
            // Each close item stores the keyword prefix in Tag. Its handler reads the prefix back,
            // so "same kind" means pages whose keyword shares that prefix.
            ContextMenuStrip cm = new ContextMenuStrip();

            ToolStripMenuItem tmiClose = new ToolStripMenuItem("このページを閉じる");
            ToolStripMenuItem tmiCloseLeft = new ToolStripMenuItem("左にある同系統のページを閉じる");
            ToolStripMenuItem tmiCloseRight = new ToolStripMenuItem("右にある同系統のページを閉じる");
            ToolStripMenuItem tmiCloseAll = new ToolStripMenuItem("同系統のページを全て閉じる");
            tmiClose.Tag = keyMdf;
            tmiCloseLeft.Tag = keyMdf;
            tmiCloseRight.Tag = keyMdf;
            tmiCloseAll.Tag = keyMdf;
            tmiClose.Click += new EventHandler(tmiClose_Click);
            tmiCloseLeft.Click += new EventHandler(tmiCloseLeft_Click);
            tmiCloseRight.Click += new EventHandler(tmiCloseRight_Click);
            tmiCloseAll.Click += new EventHandler(tmiCloseAll_Click);
            // The Opened handler is shared with the text box menus built in SetContextMenuStrip.
            cm.Opened += ToolStripDrowDown_Opened;
            cm.Items.Add(tmiClose);
            cm.Items.Add(tmiCloseLeft);
            cm.Items.Add(tmiCloseRight);
            cm.Items.Add(tmiCloseAll);
            return cm;
        }

        /// <summary>
        /// Finds the page for a top-level item through its owning ContextMenuStrip and the control
        /// the menu was opened on. That control must implement ISDockReferral, or the result is
        /// null.
        /// </summary>
        private SDockTabPage GetParentSDockTabPage(ToolStripMenuItem tmi)
        {
            ContextMenuStrip cms = tmi.Owner as ContextMenuStrip;
            ISDockReferral isd = cms.SourceControl as ISDockReferral;
            if (isd != null)
            {
                return isd.GetTabPage();
            }
            return null;
        }

        /// <summary>
        /// The four close handlers share one pattern: they resolve the page under the menu, require
        /// it to be docked, and pass the prefix from Tag to a removal helper.
        /// </summary>
        private void tmiCloseAll_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem tmi = sender as ToolStripMenuItem;
            SDockTabPage tp = GetParentSDockTabPage(tmi);
            if (tp != null && tp.Pane != null)
            {
                string keyMdf = tmi.Tag as string;
                this.RemoveSameTabPagesAll(tp, keyMdf);
            }
        }

        private void tmiCloseRight_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem tmi = sender as ToolStripMenuItem;
            SDockTabPage tp = GetParentSDockTabPage(tmi);
            if (tp != null && tp.Pane != null)
            {
                string keyMdf = tmi.Tag as string;
                this.RemoveSameTabPagesRight(tp, keyMdf);
            }
        }

        private void tmiCloseLeft_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem tmi = sender as ToolStripMenuItem;
            SDockTabPage tp = GetParentSDockTabPage(tmi);
            if (tp != null && tp.Pane != null)
            {
                string keyMdf = tmi.Tag as string;
                this.RemoveSameTabPagesLeft(tp, keyMdf);
            }
        }


        private void tmiClose_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem tmi = sender as ToolStripMenuItem;
            SDockTabPage tp = GetParentSDockTabPage(tmi);
            if (tp != null && tp.Pane != null)
            {
                string keyMdf = tmi.Tag as string;
                // A one-item list lets closing a single page reuse RemovePages, which takes a list
                // of pages.
                List<SDockTabPage> limits = new List<SDockTabPage>();
                limits.Add(tp);
                this.RemovePages(limits, tp.Pane, keyMdf);
            }
        }

        #endregion

        #region TextviewUtilMethods

        /// <summary>
        /// テキストパネを作成する。
        /// </summary>
        /// <returns></returns>
        private SDockTabPage CreateTextPage()
        {
            // The limit check comes before anything is built, so no index is used up and nothing
            // is added to _contentText when it fails.
            if (CheckMaxPageCount())
            {//最大数超えの処理 ここまで
                return null;
            }
            // The same index goes into both the page name and the keyword. For example, index 3
            // gives the name "TextPage3" and the keyword "Text3", which matches the "Text" prefix
            // used by the close menu.
            int idx = FindIndex(_contentText, "TextPage");
            SDockTabPage sdp = new SDockTabPage("TextPage" + idx.ToString());
            sdp.Keyword = "Text" + idx.ToString();
            sdp.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            sdp.Image = _imageList[0];

            // Every text page hosts exactly one RichTextBoxEx as its child. Other methods reach it
            // through tp.FirstChild.
            var richTextBox = new RichTextBoxEx();
            richTextBox.Dock = DockStyle.Fill;
            richTextBox.Font = new Font("MS Gothic", 9.0f);
            richTextBox.AutoWordSelection = true;
            richTextBox.AllowDrop = true;
            richTextBox.ColorTrack = MargeColor(_crtColorActive, Color.Black, 0.8);
            richTextBox.DragEnter += new DragEventHandler(rt_DragEnter);
            richTextBox.DragDrop += new DragEventHandler(rt_DragDrop);
            // Content_GotFocus is wired to each page's content control so focus on the box can be
            // tracked.
            richTextBox.GotFocus += new EventHandler(Content_GotFocus);
            //テキストが変更された場合に、TagにTrueを打つ
            richTextBox.TextChanged += new EventHandler(rt_TextChanged);
            richTextBox.LinkClicked += new LinkClickedEventHandler(rt_LinkClicked);
            // The box gets its own editing menu here. The tab page gets the close/open/save menu
            // in LinkContextMenuStripForText.
            SetContextMenuStrip(richTextBox);

            sdp.Controls.Add(richTextBox);
            // Registered in _contentText, the list FindIndex reads to pick the next index.
            _contentText.Add(sdp);
            LinkContextMenuStripForText(sdp);
            // Tag null marks the box as unmodified. rt_TextChanged sets it to true on the first
            // edit.
            richTextBox.Tag = null;

            return sdp;
        }

        private void rt_LinkClicked(object sender, LinkClickedEventArgs e)
        {
            // Only a left-button click opens a link. Control.MouseButtons reads the button state
            // at the time the event is handled.
            if (Control.MouseButtons == MouseButtons.Left)
            {
                Uri linkUri;
                try
                {
                    // Link text that is not an absolute URI is ignored.
                    linkUri = new Uri(e.LinkText);
                }
                catch (Exception) 
                {//uri形式ではないのでreturn
                    return;
                }
                // Walks up from box to tab page to pane. The link opens in a new web page in the
                // same pane as the text, and any missing link in that chain ends the handler
                // quietly.
                RichTextBoxEx rt = sender as RichTextBoxEx;

                if (rt == null)
                {
                    return;
                }
                SDockTabPage tp = rt.Parent as SDockTabPage;
                if (tp == null)
                {
                    return;
                }
                SDockPane pane = tp.Parent as SDockPane;
                if (pane == null)
                {
                    return;
                }
                SDockTabPage dsp = CreateWebPage();
                if (dsp != null)
                {
                    var wb = dsp.FirstChild as ExtendedWebBrowser;
                    wb.Navigate(e.LinkText);
                    pane.Add(dsp);
                }
                
            }
        }

        /// <summary>
        /// 指定された文字列をByte配列に変換する
        /// </summary>
        /// <param name="str">Byte配列に変換する文字列</param>
        /// <returns>変換した文字列</returns>
        private byte[] ConvertToByteArray(string str)
        {
            //文字列をcharの配列にする
            char[] ca = str.ToCharArray(0, str.Length);

            //byteの配列にする
            byte[] ba = new byte[str.Length * 2];
            // Each char becomes two bytes from BitConverter.GetBytes, in the machine's byte order,
            // and they are copied in sequence. For example, "AB" yields 4 bytes, with 'A' at
            // offsets 0–1 and 'B' at 2–3.
            byte[][] bb = new byte[str.Length * 2][];
            int bai = 0;

            for (int i = 0; i < ca.Length; i++)
            {
                bb[i] = BitConverter.GetBytes(ca[i]);

                for (int n = 0; n < bb[i].Length; n++)
                {
                    ba[bai + n] = bb[i][n];
                }
                // Moves the output position one whole char (two bytes) ahead.
                bai = bai + 2;
            }
            return ba;
        }
        #endregion

        #region TxtBoxEvent
        private void rt_TextChanged(object sender, EventArgs e)
        {
            RichTextBox rt = sender as RichTextBox;
            // Marks the box as modified. LoadText detaches this handler while it loads and then
            // resets Tag to null, so loading a file does not count as an edit.
            rt.Tag = true;
        }
        private void LinkContextMenuStripForText(SDockTabPage tp)
        {
            // This menu is set on the tab page, unlike the editing menu on the box, and it closes
            // pages by the "Text" prefix.
            ContextMenuStrip cm = CreateBaseContext(tp, "Text");

            ToolStripMenuItem tmiLoad = new ToolStripMenuItem("ファイルを開く");
            tmiLoad.Click += new EventHandler(tmiTextOpen_Click);
            // Open uses image 13 and save uses image 15, the same icons as the matching items in
            // SetContextMenuStrip.
            tmiLoad.Image = _imageList[13];
            cm.Items.Add(tmiLoad);

            ToolStripMenuItem tmiSave = new ToolStripMenuItem("ファイルの保存");
            tmiSave.Click += new EventHandler(tmiTextSave_Click);
            tmiSave.Image = _imageList[15];
            cm.Items.Add(tmiSave);
            tp.ContextMenuStrip = cm;
        }

        /// <summary>
        /// The page is found from the control the menu was opened on, and its first child is taken
        /// as the text box to save.
        /// </summary>
        private void tmiTextSave_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem tmi = sender as ToolStripMenuItem;
            ContextMenuStrip cms = tmi.Owner as ContextMenuStrip;
            ISDockReferral isd = cms.SourceControl as ISDockReferral;
            if (isd != null)
            {
                SDockTabPage tp = isd.GetTabPage();
                if (tp != null)
                {
                    var rt = tp.FirstChild as RichTextBox;
                    SaveTextWithSaveFileDialog(rt);
                }
            }
        }

        /// <summary>
        /// Mirrors tmiTextSave_Click, but fills the page's box from an open-file dialog.
        /// </summary>
        private void tmiTextOpen_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem tmi = sender as ToolStripMenuItem;
            ContextMenuStrip cms = tmi.Owner as ContextMenuStrip;
            ISDockReferral isd = cms.SourceControl as ISDockReferral;
            if (isd != null)
            {
                SDockTabPage tp = isd.GetTabPage();
                if (tp != null)
                {
                    var rt = tp.FirstChild as RichTextBox;
                    LoadTextFromOpenFileDialog(rt);

                }
            }
        }

        /// <summary>
        /// ドラッグエンターイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rt_DragEnter(object sender, DragEventArgs e)
        {
            // Only the first dropped file decides the effect. If nothing matches, the effect is
            // left as it was, so the drop is refused.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] dta = e.Data.GetData(DataFormats.FileDrop) as string[];
                if (dta != null && dta.Length > 0)
                {
                    FileInfo fi = null;
                    try
                    {
                        fi = new FileInfo(dta[0]);
                    }
                    catch (Exception)
                    {
                        fi = null;
                    }
                    // A text extension is accepted here even if the file does not exist, while
                    // ContentDragEnter also requires the file to exist.
                    if (fi != null && sLoadableExtentionsText.Contains(fi.Extension.ToLower()))
                    {
                        e.Effect = DragDropEffects.Link;
                        return;
                    }
                    else if (ContentDragEnter(fi))
                    {
                        e.Effect = DragDropEffects.Link;
                        return;
                    }
                }
            }
            else if (e.Data.GetDataPresent("UniformResourceLocator"))
            {
                // Dragged links are accepted; rt_DragDrop then reads them as text.
                e.Effect = DragDropEffects.Link;
            }
        }

        /// <summary>
        /// ドロップ処理を行うイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rt_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] dta = e.Data.GetData(DataFormats.FileDrop) as string[];
                if (dta != null && dta.Length > 0)
                {
                    FileInfo fi = null;
                    try
                    {
                        fi = new FileInfo(dta[0]);
                    }
                    catch (Exception)
                    {
                        fi = null;
                    }
                    // The box's parent is its page; both branches below need it.
                    SDockTabPage tp = (sender as RichTextBox).Parent as SDockTabPage;
                    if (fi != null && sLoadableExtentionsText.Contains(fi.Extension.ToLower()))
                    {
                        // useCheck true lets BeforeTextLoad run first and cancel. A cancelled load
                        // returns an empty message, so no error box appears.
                        string res = LoadText(fi, tp, true);
                        if (res.Length > 0)
                        {
                            MessageBox.Show("Error: LoadText" + res);
                        }
                        return;
                    }
                    else
                    {
                        // Other files open as a new page of another kind in this pane.
                        // ContentType.Text is excluded so a text file never opens in a second text
                        // page from here.
                        ContentDragDrop(tp, fi, ContentType.Text);
                    }
                }
            }
            else if (e.Data.GetDataPresent("UniformResourceLocator") || e.Data.GetDataPresent(DataFormats.Text))
            {
                var controle = sender as Control;
                if (controle == null) { return; }
                var tp = controle.Parent as SDockTabPage;
                if (tp == null) { return; }

                // Links and plain text are both read in the Text format, so the string must parse
                // as an absolute Uri in ContentDragDrop to open a web page.
                var dtt = e.Data.GetData(DataFormats.Text);
                if (dtt != null)
                {
                    string url = dtt.ToString();
                    ContentDragDrop(tp, url, ContentType.Picutre);
                }
            }
        }

        /// <summary>
        /// Errors from a malformed path come back as the exception message instead of being thrown.
        /// </summary>
        private string LoadText(string fname, SDockTabPage tp, bool useCheck)
        {
            FileInfo fi = null;
            try
            {
                fi = new FileInfo(fname);
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
            return LoadText(fi, tp, useCheck);
        }

        /// <summary>
        /// Returns an empty string on success or when BeforeTextLoad declines. Otherwise it returns
        /// an error message: the exception text, or the fixed message when the file is missing or
        /// has an extension that is not loadable as text.
        /// </summary>
        private string LoadText(FileInfo fi, SDockTabPage tp, bool useCheck)
        {
            if (fi != null && fi.Exists && sLoadableExtentionsText.Contains(fi.Extension.ToLower()))
            {
                RichTextBox rt = tp.FirstChild as RichTextBox;
                if (useCheck && !BeforeTextLoad(rt))
                {
                    return "";
                }
                // The handler is detached so that loading does not set the modified flag. It is
                // reattached on both the failure path and the success path.
                rt.TextChanged -= rt_TextChanged;
                try
                {
                    // Only ".rtf", in any case, loads as rich text. Everything else loads as plain
                    // text.
                    if (fi.Extension.ToLower().Equals(".rtf"))
                    {
                        rt.LoadFile(fi.FullName, RichTextBoxStreamType.RichText);
                    }
                    else
                    {
                        rt.LoadFile(fi.FullName, RichTextBoxStreamType.PlainText);
                    }
                }
                catch (Exception ex)
                {
                    rt.TextChanged += rt_TextChanged;
                    return ex.Message;
                }
                rt.TextChanged += rt_TextChanged;
                // Tag is cleared only after a successful load, so a failed load keeps the earlier
                // modified state.
                rt.Tag = null;
                // Records the loaded file on the page under the "Text" kind.
                SetFileInfo(tp, fi, "Text");
                return "";
            }
            return "読み取れないファイルです。";
        }

        private void EventmTSMenuSCText_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem tms = sender as ToolStripMenuItem;
            if (tms != null)
            {
                // Clicking the parent item directly, instead of one of its per-pane entries,
                // closes its own drop-down and its owner's drop-down before creating the page.
                if (tms.HasDropDownItems)
                {
                    tms.HideDropDown();
                    ((tms.OwnerItem as ToolStripMenuItem) as ToolStripDropDownItem).HideDropDown();
                }
            }
            //ツールバーから直接ペインを作る場合
            SDockTabPage tp = CreateTextPage();
            if (tp != null)
            {
                // This path always adds the page to the bay's main pane. The per-pane entries go
                // through tmiSC_Click instead.
                sDockBay.MainPane.Add(tp);
            }
        }

        private void SetContextMenuStrip(RichTextBox rt)
        {
            ContextMenuStrip cm = new ContextMenuStrip();
            ToolStripMenuItem tmiSave = new ToolStripMenuItem("保存");
            ToolStripMenuItem tmiOpen = new ToolStripMenuItem("ファイルを開く");
            ToolStripMenuItem tmiColor = new ToolStripMenuItem("選択部分の文字色を変更");
            ToolStripMenuItem tmiBackColor = new ToolStripMenuItem("選択部分の背景色を変更");
            ToolStripMenuItem tmiFont = new ToolStripMenuItem("選択部分のフォントを変更");
            ToolStripMenuItem tmiWordWrap = new ToolStripMenuItem("右端で折り返す");
            tmiWordWrap.Click += new EventHandler(tmiTxtWordWrap_Click);
            // The check mark starts in sync with the box's WordWrap value. tmiTxtWordWrap_Click
            // keeps the two in step afterwards.
            tmiWordWrap.Checked = rt.WordWrap;

            tmiSave.Image = _imageList[15];
            tmiOpen.Image = _imageList[13];
            tmiSave.Click += new EventHandler(tmiTxtSave_Click);
            tmiOpen.Click += new EventHandler(tmiTxtLoad_Click);
            tmiColor.Click += new EventHandler(tmiTxtColor_Click);
            tmiBackColor.Click += new EventHandler(tmiTxtBackColor_Click);
            tmiFont.Click += new EventHandler(tmiTxtFont_Click);

            ToolStripMenuItem tmiSel = new ToolStripMenuItem("すべて選択");
            tmiSel.Click += new EventHandler(tmiTxtSelAll_Click);
            ToolStripMenuItem tmiCut = new ToolStripMenuItem("切り取り");
            tmiCut.Click += new EventHandler(tmiTxtCut_Click);
            ToolStripMenuItem tmiCopy = new ToolStripMenuItem("コピー");
            tmiCopy.Click += new EventHandler(tmiTxtCopy_Click);
            ToolStripMenuItem tmiPaste = new ToolStripMenuItem("貼り付け");
            tmiPaste.Click += new EventHandler(tmiTxtPaste_Click);
            cm.Opening += new CancelEventHandler(cmTxt_Opening);

            // Order matters: cmTxt_Opening reads items 0–4 by position as select all, cut, copy,
            // paste and separator, so reordering this array breaks that handler.
            cm.Items.AddRange(new ToolStripItem[] { tmiSel, tmiCut, tmiCopy, tmiPaste, new ToolStripSeparator(), tmiOpen, tmiSave, tmiColor, tmiBackColor, tmiFont, tmiWordWrap });
            if (rt is RichTextBoxEx)
            {
                // Only RichTextBoxEx gets the tab-width submenu. The parent item's Tag holds the
                // box, and each child item's Tag holds its width in characters (2, 4 or 8).
                RichTextBoxEx rtex = rt as RichTextBoxEx;
                int tablen = rtex.TabSpaceLength;
                ToolStripMenuItem tmiTabLength = new ToolStripMenuItem("タブの幅を調整");
                tmiTabLength.Tag = rtex;
                ToolStripMenuItem tmiTabSmall = new ToolStripMenuItem("タブ幅 2文字");
                tmiTabSmall.Tag = 2;
                ToolStripMenuItem tmiTabNormal = new ToolStripMenuItem("タブ幅 4文字");
                tmiTabNormal.Tag = 4;
                tmiTabNormal.Checked = true;
                ToolStripMenuItem tmiTabLarge = new ToolStripMenuItem("タブ幅 8文字");
                tmiTabLarge.Tag = 8;
                // The width is forced to 4 so the box matches the "4" item that is checked above.
                rtex.TabSpaceLength = 4;

                tmiTabSmall.Click += tmiTabLength_Click;
                tmiTabNormal.Click += tmiTabLength_Click;
                tmiTabLarge.Click += tmiTabLength_Click;

                //タブの幅を調整するmenu
                tmiTabLength.DropDownItems.AddRange(new ToolStripItem[] { tmiTabSmall, tmiTabNormal, tmiTabLarge});
                cm.Items.Add(tmiTabLength);
            }
            cm.Opened += ToolStripDrowDown_Opened;

            rt.ContextMenuStrip = cm;
            tmiSave.ForeColor = Color.Black;
        }

        /// <summary>
        /// Returns null when the item is null, when it is not owned directly by a ContextMenuStrip,
        /// or when the menu was opened on something other than a RichTextBoxEx.
        /// </summary>
        private RichTextBoxEx GetTxtBox(ToolStripMenuItem tmi)
        {
            if (tmi == null)
            {
                return null;
            }
            ContextMenuStrip cms = tmi.Owner as ContextMenuStrip;
            if (cms == null)
            {
                return null;
            }
            RichTextBoxEx text = cms.SourceControl as RichTextBoxEx;
            return text;
        }

        private void tmiTxtSelAll_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem tmi = sender as ToolStripMenuItem;
            RichTextBoxEx text = GetTxtBox(tmi);
            if (text != null)
                text.SelectAll();
        }

        private void tmiTxtPaste_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem tmi = sender as ToolStripMenuItem;
            RichTextBoxEx text = GetTxtBox(tmi);
            if (text != null)
            {
                // Exceptions from Paste are swallowed, so a failed paste leaves the box unchanged
                // without showing an error.
                try
                {//例外に弱いっぽ
                    text.Paste();
                }
                catch (Exception) { }
            }
        }


        private void tmiTxtCopy_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem tmi = sender as ToolStripMenuItem;
            RichTextBoxEx text = GetTxtBox(tmi);
            if (text != null)
                text.Copy();
        }

        private void tmiTxtCut_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem tmi = sender as ToolStripMenuItem;
            RichTextBoxEx text = GetTxtBox(tmi);
            if (text != null)
                text.Cut();
        }


        ///<summary>テキストのコンテキストメニューの表示項目を調整する。</summary>
        private void cmTxt_Opening(object sender, CancelEventArgs e)
        {
            ContextMenuStrip cms = sender as ContextMenuStrip;
            if (cms != null)
            {
                // Positions follow the AddRange order in SetContextMenuStrip.
                ToolStripMenuItem selAll = cms.Items[0] as ToolStripMenuItem;
                ToolStripMenuItem cut = cms.Items[1] as ToolStripMenuItem;
                ToolStripMenuItem copy = cms.Items[2] as ToolStripMenuItem;
                ToolStripMenuItem paste = cms.Items[3] as ToolStripMenuItem;
                ToolStripSeparator sep = cms.Items[4] as ToolStripSeparator;
                RichTextBoxEx rt = cms.SourceControl as RichTextBoxEx;
                if (rt != null)
                {
                    bool isAddSep = false;
                    // Select all is shown only when the box has text, and cut/copy only when a
                    // selection exists. Each visible item also turns the separator on.
                    if (rt.TextLength > 0)
                    {
                        isAddSep = true;
                        selAll.Visible = true;
                    }
                    else { selAll.Visible = false; }

                    if (rt.SelectedText.Length > 0)
                    {
                        cut.Visible = true;
                        copy.Visible = true;
                        isAddSep = true;
                    }
                    else
                    {
                        cut.Visible = false;
                        copy.Visible = false;
                    }
                    // Paste is shown whenever the clipboard holds any format, but it is enabled
                    // only if one of those formats can be pasted into this box.
                    // Mono gives null for an empty clipboard where Windows gives an empty data object.
                    IDataObject clipdat = System.Windows.Forms.Clipboard.GetDataObject() ?? new DataObject();
                    string[] data = clipdat.GetFormats();
                    bool p = false;
                    int i = 0;
                    foreach (var dta in data)
                    {
                        // i counts every clipboard format and p records whether any of them can be
                        // pasted. Example: a clipboard holding only a format the box rejects gives
                        // i > 0 and p false, so paste is visible but disabled.
                        ++i;
                        if (rt.CanPaste(DataFormats.GetFormat(dta)))
                        {
                            p = true;
                        }
                    }

                    if (p || i > 0)
                    {
                        paste.Visible = true;
                        isAddSep = true;
                        if (p)
                        {
                            paste.Enabled = true;
                        }
                        else
                        {
                            paste.Enabled = false;
                        }
                    }
                    else
                    {
                        paste.Visible = false;
                    }

                    // Example: with an empty box, no selection and an empty clipboard, all four
                    // items are hidden and the separator is hidden with them.
                    if (sep != null)
                    {
                        if (isAddSep)
                        {
                            sep.Visible = true;
                        }
                        else
                        {
                            sep.Visible = false;
                        }

                    }

                }
            }
        }

        private void tmiTxtWordWrap_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem tmi = sender as ToolStripMenuItem;
            RichTextBox text = GetTxtBox(tmi);
            if (text != null)
                tmi.Checked = text.WordWrap = !text.WordWrap;
        }
        #endregion
    }
}
