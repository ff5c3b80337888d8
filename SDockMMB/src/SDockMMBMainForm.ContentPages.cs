/*
 * Handles the content pages of the main form: rich-text editing commands from context menus,
 * creating picture and web pages with their menus and event wiring, drag-and-drop onto picture
 * pages, and web browser events. A RichTextBox's Tag is treated as the unsaved-changes marker:
 * BeforeTextLoad asks to save when it is non-null, and successful loads and saves set it to null.
 * Web pages share the _favItems/_favItemsRev dictionaries, which map each browser to its current
 * URL and back. wb_DocumentCompleted creates the favicon state on first use and starts each
 * search. The finder's events are marshalled back through Invoke to FavSearchComplete and
 * FavDownloaded, which update tab icons.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Web;
using System.Windows.Forms;

using AxWMPLib;
using Norterex.Controls;

namespace SDockMMB {
	/// <summary>
	/// メインフォーム
	/// </summary>
	public partial class SDockMMBMainForm : Form, IMessageFilter {

		#region contextEvents

		/// <summary>
		/// RichTextBoxのタブスペース表示長の変更イベント
		/// </summary>
		private void tmiTabLength_Click(object sender, EventArgs e) {
			// Clicking the length that is already checked changes nothing.
			ToolStripMenuItem tsmi = sender as ToolStripMenuItem;
			if (tsmi.Checked) {
				return;
			}
			// The parent menu item's Tag holds the target RichTextBoxEx. Each child item's Tag
			// holds its tab length as a boxed int, which the cast below needs.
			ToolStripMenuItem parent = tsmi.OwnerItem as ToolStripMenuItem;
			if (parent == null) {
				return;
			}
			RichTextBoxEx rtb = parent.Tag as RichTextBoxEx;
			if (rtb == null) {
				return;
			}
			rtb.TabSpaceLength = (int)tsmi.Tag;

			// Only one child is expected to be checked, so the loop unchecks the first checked
			// child and stops, giving radio-button behaviour.
			foreach (ToolStripMenuItem child in parent.DropDownItems) {
				if (child.Checked) {
					child.Checked = false;
					break;
				}
			}
			tsmi.Checked = true;
		}

		/// <summary>
		/// RechtTextBoxのフォント変更イベント
		/// </summary>
		private void tmiTxtFont_Click(object sender, EventArgs e) {
			ToolStripMenuItem tsmi = sender as ToolStripMenuItem;
			// GetTxtBox resolves which RichTextBox the clicked menu item belongs to; null means
			// the command does nothing.
			RichTextBox rtb = GetTxtBox(tsmi);
			if (rtb != null) {
				using (FontDialog fd = new FontDialog()) {
					// SelectionFont is null when the selection mixes fonts; the dialog then opens
					// with its own default font.
					if (rtb.SelectionFont != null) {
						fd.Font = rtb.SelectionFont;
					}
					if (fd.ShowDialog(this) == DialogResult.OK) {
						rtb.SelectionFont = fd.Font;
					}
				}
			}
		}

		/// <summary>
		/// RechtTextBoxの背景色変更
		/// </summary>
		private void tmiTxtBackColor_Click(object sender, EventArgs e) {
			ToolStripMenuItem tsmi = sender as ToolStripMenuItem;
			RichTextBox rtb = GetTxtBox(tsmi);
			if (rtb != null) {
				using (ColorPickerEx cd = new ColorPickerEx()) {
					// The picker opens at the mouse cursor and starts from the selection's current
					// back colour unless that colour is empty.
					UtilControls.SetFormPositionOnCursor(cd);
					if (!rtb.SelectionBackColor.IsEmpty) {
						cd.Color = rtb.SelectionBackColor;
					}
					if (cd.ShowDialog(this) == DialogResult.OK) {
						rtb.SelectionBackColor = cd.Color;
					}
				}
			}
		}

		/// <summary>
		/// RechtTextBoxの前景色変更
		/// </summary>
		private void tmiTxtColor_Click(object sender, EventArgs e) {
			ToolStripMenuItem tsmi = sender as ToolStripMenuItem;
			RichTextBox rtb = GetTxtBox(tsmi);
			if (rtb != null) {
				using (ColorPickerEx cd = new ColorPickerEx()) {
					// Same flow as the back-colour command, applied to the selection's fore
					// colour.
					UtilControls.SetFormPositionOnCursor(cd);
					if (!rtb.SelectionColor.IsEmpty) {
						cd.Color = rtb.SelectionColor;
					}
					if (cd.ShowDialog(this) == DialogResult.OK) {
						rtb.SelectionColor = cd.Color;
					}
				}
			}
		}

		/// <summary>
		/// RechtTextBoxのロード
		/// </summary>
		private void tmiTxtLoad_Click(object sender, EventArgs e) {
			ToolStripMenuItem tsmi = sender as ToolStripMenuItem;
			RichTextBox rtb = GetTxtBox(tsmi);
			if (rtb != null) {
				// The unsaved-changes prompt happens inside LoadTextFromOpenFileDialog, before the
				// file dialog opens.
				LoadTextFromOpenFileDialog(rtb);
			}
		}

		/// <summary>
		/// ファイルリロードの可否の確認
		/// </summary>
		/// <returns>false:戻る</returns>
		private bool BeforeTextLoad(RichTextBox rt) {
			// Returns false only when the user picks Cancel. Yes saves first and No discards; both
			// let the load go on. If the save dialog is then cancelled, the load still proceeds.
			if (rt.Tag != null) {
				DialogResult dr = MessageBox.Show("ファイルが変更されています。保存しますか？", "確認", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
				if (dr == DialogResult.Cancel) {
					return false;
				} else if (dr == DialogResult.Yes) {
					SDockTabPage tabPage = rt.Parent as SDockTabPage;
					// The "Text" key looks up the file already associated with this tab. With
					// none, the user is asked for a path; otherwise the file is overwritten in
					// place, as RTF only for a ".rtf" extension.
					FileInfo fi = GetFileInfo(tabPage, "Text");
					if (fi == null) {
						FileInfo fi2 = SaveTextWithSaveFileDialog(rt);
						if (fi2 != null) {
							MessageBox.Show(fi2.FullName + "\r\nを保存しました。", "確認");
						}
					} else {
						string FName = fi.FullName;
						if (fi.Extension.ToLower().Equals(".rtf")) {
							rt.SaveFile(FName, RichTextBoxStreamType.RichText);
						} else {
							rt.SaveFile(FName, RichTextBoxStreamType.PlainText);
						}
					}
				}
			}
			return true;
		}

		/// <summary>
		/// RechtTextBoxのファイル読み込み
		/// </summary>
		private void LoadTextFromOpenFileDialog(RichTextBox rt) {
			// Stops here when the user cancelled the unsaved-changes prompt.
			if (!BeforeTextLoad(rt)) {
				return;
			}
			using (OpenFileDialog ofd = new OpenFileDialog()) {
				ofd.CheckFileExists = true;
				ofd.CheckPathExists = true;
				ofd.Title = "テキストを開く";
				ofd.Filter = "テキストファイル (*.txt;*.rtf)|*.txt;*.rtf|すべてのファイル|*.*";

				if (ofd.ShowDialog(this) == DialogResult.OK) {
					FileInfo fi = new FileInfo(ofd.FileName);
					// The handler is detached so the load itself is not reported to
					// rt_TextChanged. It is reattached on both the error path and the success
					// path.
					rt.TextChanged -= new EventHandler(rt_TextChanged);
					try {
						// Only the extension ".rtf", in any case, is read as rich text; anything
						// else is read as plain text.
						if (fi.Extension.ToLower().Equals(".rtf")) {
							rt.LoadFile(ofd.FileName, RichTextBoxStreamType.RichText);
						} else {
							rt.LoadFile(ofd.FileName, RichTextBoxStreamType.PlainText);
						}
					} catch (Exception ex) {
						// Reattached before returning so that later edits are still tracked after
						// a failed load.
						rt.TextChanged += new EventHandler(rt_TextChanged);
						MessageBox.Show("Error: LoadText:" + ex.Message);
						return;
					}
					rt.TextChanged += new EventHandler(rt_TextChanged);
					// A successful load leaves the box marked unmodified and records the file
					// against its tab under "Text".
					rt.Tag = null;

					SDockTabPage tabPage = rt.Parent as SDockTabPage;
					SetFileInfo(tabPage, fi, "Text");
				}
			}
		}

		/// <summary>
		/// RechtTextBoxのテキストファイルの保存
		/// </summary>
		private void tmiTxtSave_Click(object sender, EventArgs e) {
			ToolStripMenuItem tsmi = sender as ToolStripMenuItem;
			RichTextBox rtb = GetTxtBox(tsmi);
			if (rtb != null) {
				SaveTextWithSaveFileDialog(rtb);
			}
		}

		/// <summary>
		/// RechtTextBoxのテキストファイルの保存
		/// </summary>
		private FileInfo SaveTextWithSaveFileDialog(RichTextBox rt) {
			// Returns the saved file, or null when the dialog is cancelled or writing fails;
			// BeforeTextLoad uses null to skip its confirmation message.
			FileInfo retFi = null;

			using (SaveFileDialog sfd = new SaveFileDialog()) {
				sfd.CheckPathExists = true;
				sfd.CreatePrompt = true;
				sfd.Filter = "テキストファイル (*.txt;*.rtf)|*.txt;*.rtf|リッチテキストファイル (*.rtf)|*.rtf|すべてのファイル|*.*";

				SDockTabPage tabPage = rt.Parent as SDockTabPage;
				FileInfo fi = GetFileInfo(tabPage, "Text");
				string InitFName = null;
				// The initial name depends on the tab's file. With no associated file, it is the
				// tab text plus ".txt" in the dialog's InitialDirectory, or in "." when that is
				// empty; a tab titled "Note" gives "./Note.txt". With an existing file it is that
				// file's full path. If the associated file no longer exists, the name is null and
				// the field starts empty.
				if (fi == null) {
					string DirPath = sfd.InitialDirectory;
					if (DirPath.Length == 0) {
						DirPath = ".";
					}
					InitFName = DirPath + "/" + tabPage.Text + ".txt";
				} else if (fi.Exists) {
					InitFName = fi.FullName;
				}
				sfd.FileName = InitFName;

				if (sfd.ShowDialog(this) == DialogResult.OK) {
					// The file is created empty before SaveFile writes to it, so if the save then
					// fails an empty file remains at that path.
					if (!File.Exists(sfd.FileName)) {
						using (FileStream fs = File.Create(sfd.FileName)) {
						}
					}

					FileInfo fi2 = new FileInfo(sfd.FileName);
					// Only ".txt", in any case, is saved as plain text; every other extension,
					// including none, is saved as RTF.
					if (fi2.Extension.ToLower().Equals(".txt")) {
						try {
							rt.SaveFile(sfd.FileName, RichTextBoxStreamType.PlainText);
						} catch (Exception ex) {
							MessageBox.Show("Error: SaveText:" + Environment.NewLine + ex.Message);
							return null;
						}
					} else {
						try {
							rt.SaveFile(sfd.FileName, RichTextBoxStreamType.RichText);
						} catch (Exception ex) {
							MessageBox.Show("Error: SaveText:" + Environment.NewLine + ex.Message);
							return null;
						}
					}
					// After a successful save the box is marked unmodified and the tab is
					// associated with the chosen file.
					rt.Tag = null;
					SetFileInfo(tabPage, fi2, "Text");
					retFi = fi2;
				}
			}
			return retFi;
		}

		/// <summary>
		/// Saves the tab's first child RichTextBox to fname without a dialog. Returns false when
		/// that child is not a RichTextBox, the path is rejected by FileInfo, or writing fails.
		/// </summary>
		private bool SaveTextTo(string fname, SDockTabPage tp) {
			RichTextBox pb = tp.FirstChild as RichTextBox;
			if (pb != null) {
				FileInfo fi = null;
				try {
					fi = new FileInfo(fname);
				} catch (Exception) {
					return false;
				}

				// FileMode.Create truncates an existing file. Unlike the dialog paths, the
				// extension check here is case-sensitive: only a lowercase ".txt" is written as
				// plain text and everything else as RTF.
				using (FileStream fs = new FileStream(fname, FileMode.Create, FileAccess.Write)) {
					if (fi != null && fi.Extension.Equals(".txt")) {
						try {
							pb.SaveFile(fs, RichTextBoxStreamType.PlainText);
						} catch (Exception) {
							pb.Tag = null;
							return false;
						}
					} else {
						try {
							pb.SaveFile(fs, RichTextBoxStreamType.RichText);
						} catch (Exception) {
							pb.Tag = null;
							return false;
						}
						if (fi == null) {
							fi = new FileInfo(fname);
						}
					}
					SetFileInfo(tp, fi, "Text");
				}
				return true;
			}
			return false;
		}
		#endregion contextEvents

		#region ContentControl picture

		/// <summary>
		/// ピクチャページ作成
		/// </summary>
		private SDockTabPage CreatePicturePage() {
			// CheckMaxPageCount returning true means no new page may be made; callers must handle
			// the null result.
			if (CheckMaxPageCount()) {
				return null;
			}
			PictureLoader pctld = new PictureLoader();
			pctld.Dock = DockStyle.Fill;
			pctld.ChangedFile += new EventHandler(pl_ChangedFile);
			pctld.GotFocus += new EventHandler(Content_GotFocus);
			pctld.DragEnter += new DragEventHandler(pl_DragEnter);
			pctld.DragDrop += new DragEventHandler(pl_DragDrop);

			ToolStrip mts = pctld.ToolStrip;
			SetColors(mts, _crtFColT);

			// FindIndex over the existing picture pages supplies the number used in both the page
			// name and its Keyword.
			int ix = FindIndex(_contentPicture, "PicturePage");
			SDockTabPage pctp = new SDockTabPage("PicturePage" + ix.ToString());
			pctp.Keyword = "Picture" + ix.ToString();
			pctp.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
			pctp.Image = _imageList[1];
			pctp.Controls.Add(pctld);
			_contentPicture.Add(pctp);

			// The page gets the shared base menu plus an item that opens a picture file through
			// the loader.
			ContextMenuStrip mcon = CreateBaseContext(pctp, "Picture");
			ToolStripMenuItem mTsiOpen = new ToolStripMenuItem("ファイルを開く");
			mTsiOpen.Click += new EventHandler(tmiPicOpen_Click);
			mTsiOpen.Image = _imageList[13];
			mcon.Items.Add(mTsiOpen);
			pctp.ContextMenuStrip = mcon;
			return pctp;
		}

		private void pl_DragDrop(object sender, DragEventArgs e) {
			// The exact type is compared, so a subclass of PictureLoader is ignored.
			if (sender == null || sender.GetType() != typeof(PictureLoader)) {
				return;
			}
			// Only the first dropped file is used. A path FileInfo rejects becomes null and is
			// still passed to ContentDragDrop.
			if (e.Data.GetDataPresent(DataFormats.FileDrop)) {
				string[] fs = e.Data.GetData(DataFormats.FileDrop) as string[];
				if (fs != null && fs.Length > 0) {
					FileInfo fo = null;
					try {
						fo = new FileInfo(fs[0]);
					} catch (Exception) {
						fo = null;
					}
					PictureLoader pl = sender as PictureLoader;
					SDockTabPage tp = pl.Parent as SDockTabPage;
					ContentDragDrop(tp, fo, ContentType.Picutre);
				}
			} else if (e.Data.GetDataPresent("UniformResourceLocator") ||
				e.Data.GetDataPresent(DataFormats.Text)) {
				// Text is read even when the check passed only through "UniformResourceLocator".
				// If no Text data exists, urlo is null and the drop does nothing.
				Control c = sender as Control;
				if (c == null) {
					return;
				}
				SDockTabPage tp = c.Parent as SDockTabPage;
				if (tp == null) {
					return;
				}
				object urlo = e.Data.GetData(DataFormats.Text);
				if (urlo != null) {
					string url = urlo.ToString();
					ContentDragDrop(tp, url, ContentType.Picutre);
				}
			}
		}

		private void pl_DragEnter(object sender, DragEventArgs e) {
			// The Link effect is set only when ContentDragEnter accepts the first file or URL data
			// is present. Plain text alone sets no effect here.
			if (e.Data.GetDataPresent(DataFormats.FileDrop)) {
				string[] fs = e.Data.GetData(DataFormats.FileDrop) as string[];
				if (fs != null && fs.Length > 0) {
					FileInfo fo = null;
					try {
						fo = new FileInfo(fs[0]);
					} catch (Exception) {
						fo = null;
					}
					if (ContentDragEnter(fo)) {
						e.Effect = DragDropEffects.Link;
					}
				}
			} else if (e.Data.GetDataPresent("UniformResourceLocator")) {
				e.Effect = DragDropEffects.Link;
			}
		}

		/// <summary>
		/// ピクチャページ作成イベント
		/// </summary>
		private void tmiPicOpen_Click(object sender, EventArgs e) {
			// The context menu's SourceControl implements ISDockReferral, which leads back to the
			// tab page whose first child is the loader.
			ToolStripMenuItem tsmi = sender as ToolStripMenuItem;
			ContextMenuStrip mcon = tsmi.Owner as ContextMenuStrip;
			ISDockReferral sdocon = mcon.SourceControl as ISDockReferral;
			if (sdocon != null) {
				SDockTabPage tabPage = sdocon.GetTabPage();
				if (tabPage != null) {
					PictureLoader pl = tabPage.FirstChild as PictureLoader;
					pl.LoadFromOpenFileDialog();
				}
			}
		}

		/// <summary>
		/// ピクチャページ作成イベント
		/// </summary>
		private void EventmTSMenuSCPic_Click(object sender, EventArgs e) {
			ToolStripMenuItem tsmi = sender as ToolStripMenuItem;
			// The submenu and its parent menu are closed before the page is created; the parent is
			// assumed to exist whenever the item has drop-down items.
			if (tsmi != null && tsmi.HasDropDownItems) {
				tsmi.HideDropDown();
				ToolStripMenuItem pmenu = tsmi.OwnerItem as ToolStripMenuItem;
				pmenu.HideDropDown();
			}
			SDockTabPage pctp = CreatePicturePage();
			if (pctp != null) {
				sDockBay.MainPane.Add(pctp);
			}
		}

		private void pl_ChangedFile(object sender, EventArgs e) {
			PictureLoader pl = sender as PictureLoader;
			FileInfo fi = pl.CurrentInfo;
			if (fi != null) {
				SDockTabPage tabPage = pl.Parent as SDockTabPage;
				SetFileInfo(tabPage, fi, "Picture");
			}
		}
		#endregion ContentControl picture

		#region ContentControl web

		/// <summary>
		/// Webページ作成
		/// </summary>
		private SDockTabPage CreateWebPage() {
			// Mirrors CreatePicturePage: the same page-limit check and naming by FindIndex, here
			// over the web pages.
			if (CheckMaxPageCount()) {
				return null;
			}
			ExtendedWebBrowser wb = new ExtendedWebBrowser();
			wb.Dock = DockStyle.Fill;
			wb.AllowWebBrowserDrop = true;
			wb.Navigating += new WebBrowserNavigatingEventHandler(wb_Navigating);
			wb.GotFocus += new EventHandler(Content_GotFocus);
			wb.StartNewWindow += new EventHandler<BrowserExtendedNavigatingEventArgs>(wb_StartNewWindow);
			wb.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(wb_DocumentCompleted);
			wb.DocumentTitleChanged += new EventHandler(wb_DocumentTitleChanged);
			wb.StatusTextChanged += new EventHandler(wb_StatusTextChanged);
			wb.CanGoBackChanged += new EventHandler(wb_CanGoBackChanged);
			wb.CanGoForwardChanged += new EventHandler(wb_CanGoForwardChanged);
			// ActiveX and script permissions are read from the form's settings once, when the page
			// is created.
			wb.AllowActiveX = AllowActiveX;
			wb.AllowScript = AllowScript;
			// Attach is called after all handlers are wired.
			wb.Attach();

			int ix = FindIndex(_contentWeb, "WebPage");
			SDockTabPage wptp = new SDockTabPage("WebPage" + ix.ToString()); ;
			wptp.Keyword = "Web" + ix.ToString();
			wptp.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
			wptp.Image = _imageList[2];

			ContextMenuStrip mcon = CreateBaseContext(wptp, "Web");
			ToolStripMenuItem mTsiSave = new ToolStripMenuItem("保存");
			mTsiSave.Click += new EventHandler(tmiWebSave_Click);
			mTsiSave.Image = _imageList[15];
			ToolStripMenuItem mTsiFav = new ToolStripMenuItem("お気に入りに追加");
			mTsiFav.Click += new EventHandler(tmiWebFavorites_Click);
			mTsiFav.Image = _imageList[6];
			mcon.Items.Add(mTsiSave);
			mcon.Items.Add(mTsiFav);
			wptp.ContextMenuStrip = mcon;

			wptp.Controls.Add(wb);
			_contentWeb.Add(wptp);

			return wptp;
		}

		/// <summary>
		/// Webページ用
		/// </summary>
		private void wb_Navigating(object sender, WebBrowserNavigatingEventArgs e) {
			Uri uri = e.Url;
			ExtendedWebBrowser wb = sender as ExtendedWebBrowser;
			if (uri.AbsoluteUri.StartsWith("file:///")) {
				FileInfo fo = null;
				try {
					fo = new FileInfo(uri.LocalPath);
				} catch (Exception) {
					fo = null;
				}
				SDockTabPage tp = (sender as ExtendedWebBrowser).Parent as SDockTabPage;
				e.Cancel = ContentDragDrop(tp, fo, ContentType.Web);
			} else {
				// 右クリックドラッグから来た場合、またはCTRLが押されている場合は新規Webを作成
				if (!_suspendNWinWithRButton) {
					if (_lastDragMouseBtn == MouseButtons.Right ||
						(ModifierKeys & Keys.Control) == Keys.Control) {
						// A new page is opened in the same pane as the source tab. The navigation
						// is cancelled even if the page limit stops the new page from being
						// created.
						SDockTabPage tp = wb.Parent as SDockTabPage;
						if (tp != null) {
							SDockPane pane = tp.Pane;
							if (pane != null) {
								SDockTabPage wptp = CreateWebPage();
								if (wptp != null) {
									ExtendedWebBrowser nb = wptp.FirstChild as ExtendedWebBrowser;
									// The flag is set before nb navigates because nb's Navigating
									// also runs this handler. Seeing the flag, that handler lets
									// nb navigate and clears both fields instead of spawning
									// another page.
									_suspendNWinWithRButton = true;
									_lastDragMouseBtn = MouseButtons.None;
									nb.Navigate(uri);
									pane.Add(wptp);
								}
								e.Cancel = true;
							} else {
								// Every path that opens no new page resets both fields, so the
								// next navigation starts from a clean state.
								_suspendNWinWithRButton = false;
								_lastDragMouseBtn = MouseButtons.None;
							}
						} else {
							_suspendNWinWithRButton = false;
							_lastDragMouseBtn = MouseButtons.None;
						}
					} else {
						_suspendNWinWithRButton = false;
						_lastDragMouseBtn = MouseButtons.None;
					}
				} else {
					_suspendNWinWithRButton = false;
					_lastDragMouseBtn = MouseButtons.None;
				}
			}
		}

		private void _favfinder_FaviconDownloaded(object sender, FaviconDownloadedEventArgs e) {
			ExtendedWebBrowser wb;
			// Raised by the finder, possibly off the UI thread. The lock serialises these
			// handlers, and Invoke runs FavDownloaded synchronously on the UI thread. If the event
			// arrives on the UI thread, the mapping is only dropped and no icon is applied.
			lock (_syncFav) {
				if (this.InvokeRequired) {
					this.Invoke(_favDownloaded, this, e);
				} else {
					if (_favItemsRev.ContainsKey(e.SearchUrl)) {
						wb = _favItemsRev[e.SearchUrl];
						_favItems.Remove(wb);
						_favItemsRev.Remove(e.SearchUrl);
					}
				}
			}
		}

		private void FavDownloaded(object sender, FaviconDownloadedEventArgs  e) {
			bool Found = e.Found;
			 // A found icon is applied to the tab and the mapping is kept. Otherwise the default
			 // web image is restored and the mapping removed.
			 if (Found) {
				 if (_favItemsRev.ContainsKey(e.SearchUrl)) {
					 ExtendedWebBrowser wb = _favItemsRev[e.SearchUrl];
					 SDockTabPage wptp = wb.Parent as SDockTabPage;
					 if (wptp != null) {
						 wptp.Icon = e.Icon;
					 }
				 }
			 } else {
				 if (_favItemsRev.ContainsKey(e.SearchUrl)) {
					 ExtendedWebBrowser wb = _favItemsRev[e.SearchUrl];
					 SDockTabPage wptp = wb.Parent as SDockTabPage;
					 if (wptp != null) {
						 wptp.Icon = null;
						 wptp.Image = _imageList[2];
					 }
					 _favItems.Remove(wb);
					 _favItemsRev.Remove(e.SearchUrl);
				 }
			 }
		}

		/// <summary>
		/// Same marshalling pattern as the download handler, here forwarding to FavSearchComplete.
		/// </summary>
		private void _favfinder_SearchComplete(object sender, FaviconFindEventArgs e) {
			ExtendedWebBrowser wb;
			lock (_syncFav) {
				if (this.InvokeRequired) {
					this.Invoke(_favComplete, this, e);
				} else {
					if (_favItemsRev.ContainsKey(e.SearchUrl)) {
						wb = _favItemsRev[e.SearchUrl];
						_favItems.Remove(wb);
						_favItemsRev.Remove(e.SearchUrl);
					}
				}
			}
		}

		/// <summary>
		/// A found favicon URL is downloaded; otherwise the mapping is dropped.
		/// </summary>
		private void FavSearchComplete(object sender, FaviconFindEventArgs e) {
			bool Found = e.Found;
			if (Found) {
				_favfinder.DownLoadFavicon(e.FoundUrl, e.SearchUrl);
			} else {
				if (_favItemsRev.ContainsKey(e.SearchUrl)) {
					ExtendedWebBrowser wb = _favItemsRev[e.SearchUrl];
					_favItems.Remove(wb);
					_favItemsRev.Remove(e.SearchUrl);
				}
			}
			// rel:shortcut iconを探す
			if (_favItemsRev.ContainsKey(e.SearchUrl)) {
				ExtendedWebBrowser wb = _favItemsRev[e.SearchUrl];
				if (_favfinder != null) {
					HtmlElementCollection head = wb.Document.GetElementsByTagName("head");
					if (head != null && head.Count == 1) {
						HtmlElementCollection tags = head[0].GetElementsByTagName("link");
						if (tags != null) {
							foreach (HtmlElement element in tags) {
								string rel = element.GetAttribute("rel");
								if (rel != null && string.Equals(rel.ToLower(), "shortcut icon")) {
									string href = element.GetAttribute("href");
									if (href != null) {
										_favfinder.DownLoadFavicon(href, e.SearchUrl);
									}
									break;
								}
							}
						}
					}
				}
			}
		}
		private void tmiWebFavorites_Click(object sender, EventArgs e) {
			ToolStripMenuItem tsmi = sender as ToolStripMenuItem;
			ContextMenuStrip mcon = tsmi.Owner as ContextMenuStrip;
			ISDockReferral sdocon = mcon.SourceControl as ISDockReferral;
			if (sdocon != null) {
				SDockTabPage tabPage = sdocon.GetTabPage();
				if (tabPage != null) {
					ExtendedWebBrowser wb = tabPage.FirstChild as ExtendedWebBrowser;
					// 2回目以降のContextMenu.showではエラーになるので回避
					CreateFavorites(false);
					FavoritesSelector fs = _pageFavorites.FirstChild as FavoritesSelector;
					fs.Browser = wb;
					fs.ShowAddToFavorites();
				}
			}
		}

		private void tmiWebSave_Click(object sender, EventArgs e) {
			ToolStripMenuItem tsmi = sender as ToolStripMenuItem;
			ContextMenuStrip mcon = tsmi.Owner as ContextMenuStrip;
			ISDockReferral sdocon = mcon.SourceControl as ISDockReferral;
			if (sdocon != null) {
				SDockTabPage tabPage = sdocon.GetTabPage();
				if (tabPage != null) {
					// The save-as dialog is run by the browser of the tab the context menu was
					// opened on.
					ExtendedWebBrowser wb = tabPage.FirstChild as ExtendedWebBrowser;
					wb.ShowSaveAsDialog();
				}
			}
		}


		private void wb_CanGoForwardChanged(object sender, EventArgs e) {
			ExtendedWebBrowser wb = sender as ExtendedWebBrowser;
			// The toolbar back and forward buttons only follow the browser that last had focus.
			if (Equals(wb, _contentLastFocused)) {
				mTSBtnForward.Enabled = wb.CanGoForward;
			}
		}

		private void wb_CanGoBackChanged(object sender, EventArgs e) {
			ExtendedWebBrowser wb = sender as ExtendedWebBrowser;
			if (Equals(wb, _contentLastFocused)) {
				mTSBtnBack.Enabled = wb.CanGoBack;
			}
		}

		private void EventmTSMenuSCWeb_Click(object sender, EventArgs e) {
			ToolStripMenuItem tsmi = sender as ToolStripMenuItem;
			if (tsmi != null && tsmi.HasDropDownItems) {
				tsmi.HideDropDown();
				ToolStripMenuItem pmenu = tsmi.OwnerItem as ToolStripMenuItem;
				pmenu.HideDropDown();
			}
			SDockTabPage wptp = CreateWebPage();
			if (wptp != null) {
				NavigateSearchEnginePotal(wptp);
				sDockBay.MainPane.Add(wptp);
			}
		}

		private void EventmTSBtnHome_Click(object sender, EventArgs e) {
			SDockPane pane = null;
			// The home page opens in the pane of the last-focused browser, or in the main pane
			// when there is none. The pane also falls back to the main pane if reading it throws,
			// as a null parent would.
			if (_contentLastFocused is ExtendedWebBrowser) {
				SDockTabPage tp = (_contentLastFocused as ExtendedWebBrowser).Parent as SDockTabPage;
				try {
					pane = tp.Pane;
				} catch (Exception) {
					pane = null;
				}
			}
			if (pane == null) {
				pane = sDockBay.MainPane;
			}
			SDockTabPage wptp = CreateWebPage();
			if (wptp != null) {
				NavigateHome(wptp);
				pane.Add(wptp);
			}
		}

		private void wb_StatusTextChanged(object sender, EventArgs e) {
			ExtendedWebBrowser wb = sender as ExtendedWebBrowser;
			mTSStatusLabel.Text = wb.StatusText;
		}

		/// <summary>
		/// A new window request opens a page in the same pane. Handing the new browser's
		/// Application object back makes the request load there. It is cancelled when the page
		/// limit is reached, and any exception leaves the request uncancelled.
		/// </summary>
		private void wb_StartNewWindow(object sender, BrowserExtendedNavigatingEventArgs e) {
			ExtendedWebBrowser wm = sender as ExtendedWebBrowser;
			try {
				SDockTabPage tp = wm.Parent as SDockTabPage;
				SDockPane pane = tp.Pane;
				SDockTabPage wptp = CreateWebPage();
				if (wptp != null) {
					pane.BeginUpdate();
					pane.Add(wptp);
					ExtendedWebBrowser wb = wptp.FirstChild as ExtendedWebBrowser;
					e.AutomationObject = wb.Application;
					pane.EndUpdate();
				} else {
					e.Cancel = true;
				}
			} catch (Exception) {
				e.Cancel = false;
			}
		}

		private void wb_DocumentTitleChanged(object sender, EventArgs e) {
			ExtendedWebBrowser wb = sender as ExtendedWebBrowser;
			string doctile = wb.DocumentTitle;
			// An empty title leaves the tab's previous text.
			if (doctile != null && doctile.Length > 0) {
				SDockTabPage wptp = wb.Parent as SDockTabPage;
				wptp.Text = doctile;
			}
		}

		private void wb_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e) {
			ExtendedWebBrowser wb = sender as ExtendedWebBrowser;
			string doctile = wb.DocumentTitle;
			SDockTabPage wptp = wb.Parent as SDockTabPage;
			Uri url = e.Url;
			// For local files only the file is recorded against the tab; title, keyword and
			// favicon handling apply to other URLs.
			if (url.AbsoluteUri.StartsWith("file:///")) {
				string fl = url.LocalPath;
				if (fl.Length > 0) {
					try {
						FileInfo fi = new FileInfo(fl);
						SetFileInfo(wptp, fi, "Web");
					} catch (Exception) { }
				}
			} else {
				string aburl = url.AbsoluteUri;
				if (doctile.Length == 0) {
					doctile = aburl;
				}
				wptp.Text = doctile;
				// The keyword has the form "Web" + URL + "///t/" + security string + "/" + title,
				// where the title falls back to the URL when empty.
				wptp.Keyword = "Web" + url.AbsoluteUri + "///t/" +
						GetSecurityString(wb) + "/" + doctile;
				wptp.ToolTipText = url.AbsoluteUri;
				if (wb.Document != null) {
					wb.Document.MouseMove += new HtmlElementEventHandler(Document_MouseMove);
				}

				string htmlString = wb.DocumentText;
				// If the HTML contains any plugin key, the browser is added once to
				// _webInnerObjTable and the timer is started.
				foreach (string obkey in sPluginObjKey) {
					if (htmlString.Contains(obkey)) {
						if (!_webInnerObjTable.Contains(wb)) {
							_webInnerObjTable.Add(wb);
						}
						StartTimerForWebInnerObj();
						break;
					}
				}

				// ファビコンの取得
				if (_favfinder == null) {
					_favItems = new Dictionary<ExtendedWebBrowser, string>();
					_favItemsRev = new Dictionary<string, ExtendedWebBrowser>();
					_favComplete = new EventHandler<FaviconFindEventArgs>(FavSearchComplete);
					_favDownloaded = new EventHandler<FaviconDownloadedEventArgs>(FavDownloaded);
					_favfinder = new FaviconFinder();
					_favfinder.SearchComplete += new EventHandler<FaviconFindEventArgs>(_favfinder_SearchComplete);
					_favfinder.FaviconDownloaded += new EventHandler<FaviconDownloadedEventArgs>(_favfinder_FaviconDownloaded);
				}
				// The browser's previous URL is removed from the reverse map so it only holds the
				// browser's current URL. Two browsers on the same URL share one reverse entry, and
				// the later one replaces the earlier.
				if (_favItems.ContainsKey(wb)) {
					_favItemsRev.Remove(_favItems[wb]);
				}
				_favItems[wb] = e.Url.AbsoluteUri;
				_favItemsRev[e.Url.AbsoluteUri] = wb;
				_favfinder.SearchFavicon(e.Url.AbsoluteUri);
			}
			// The address box is updated for both file and web URLs.
			UpdateAddressBox(url);
		}
		#endregion ContentControl web
	}
}
