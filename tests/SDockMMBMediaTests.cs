/*
 * Tests the text, media and print features of the SDockMMB main form. It drives context menus and
 * toolbar buttons while timers answer the modal dialogs those actions open. OnModals chains the
 * answers so that each new modal gets the next action in turn. PrintFromButton prints the
 * preview's document onto a bitmap, so page layout can be checked by counting pages and reading
 * pixels. Form start-up, control lookup and private calls come from the SDockMMBTests helpers.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Norterex.Controls;
using SDockMMB;
using Xunit;

/// <summary>
/// Sharing the WinForms collection with SDockMMBTests keeps xUnit from running these UI tests in
/// parallel with those.
/// </summary>
[Collection("WinForms")]
public class SDockMMBMediaTests
{
    // Answers the modal forms that open one after another, the next action for each new one.
    static void OnModals(params Action<Form>[] acts)
    {
        // Starts a chain with no form to skip.
        OnModals(null, acts);
    }

    static void OnModals(Form done, Action<Form>[] acts)
    {
        Timer t = new Timer();
        t.Interval = 200;
        t.Tick += delegate
        {
            // LastOrDefault picks the most recently opened modal, which is the top one when
            // dialogs nest.
            Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
            if (top == null || top == done) return;
            t.Dispose();
            // The next link is armed before this action runs, because the action may open the next
            // modal and block. Passing top keeps that link from acting on the form still being
            // closed.
            if (acts.Length > 1) OnModals(top, acts.Skip(1).ToArray());
            acts[0](top);
        };
        t.Start();
    }

    // Types a file name into a file dialog and presses its Open/Save button.
    static Action<Form> FileName(string path)
    {
        return delegate(Form f)
        {
            // Only the dialog's direct children are searched. The first editable drop-down combo
            // box takes the path, and the first button labelled Open or Save is pressed.
            f.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
            f.Controls.OfType<Button>().First(b => b.Text == "Open" || b.Text == "Save").PerformClick();
        };
    }

    static ToolStripItem Item(ContextMenuStrip cm, string text)
    {
        // First throws when no item has that exact text, which fails the test.
        return cm.Items.Cast<ToolStripItem>().First(i => i.Text == text);
    }

    // Opens a control's context menu as the menu key does (WM_CONTEXTMENU), so SourceControl is set.
    static ContextMenuStrip Menu(Control c)
    {
        // An lParam of -1 marks the message as coming from the keyboard rather than a mouse
        // position. WndProc is protected, so it is invoked through reflection.
        Message m = Message.Create(c.Handle, 0x7B, c.Handle, new IntPtr(-1));
        typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { m });
        return c.ContextMenuStrip;
    }

    static RichTextBoxEx NewTextPage(SDockMMBMainForm form)
    {
        ((ToolStripButton)form.GetType().GetField("mTSBtnText", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form)).PerformClick();
        SDockPane pane = SDockMMBTests.Find<SDockBay>(form).MainPane;
        pane.SelectTab(pane.Last());
        // The new text page is the last tab of the main pane, and its first child is the rich text
        // box.
        return (RichTextBoxEx)pane.Last().FirstChild;
    }

    [Fact]
    public void RichTextColouredFromTheMenuIsSavedAndOpenedBack()
    {
        string rtf = Path.Combine(SDockMMBTests.TempDir(), "memo.rtf");
        using (SDockMMBMainForm form = SDockMMBTests.Start())
        {
            RichTextBoxEx rt = NewTextPage(form);
            rt.AppendText("red words");
            rt.Select(0, 3);
            // The colour picker is answered with red and accepted before the menu click blocks on
            // it.
            OnModals(delegate(Form f) { ((ColorPickerEx)f).Color = Color.Red; ((Button)f.AcceptButton).PerformClick(); });
            Item(Menu(rt), "選択部分の文字色を変更").PerformClick();
            // Saving shows a file dialog and then a second modal, which is answered Yes.
            OnModals(FileName(rtf), delegate(Form f) { f.DialogResult = DialogResult.Yes; });
            Item(Menu(rt), "保存").PerformClick();
            // The tab is retitled to the file name without its extension.
            Assert.Equal("memo", ((SDockTabPage)rt.Parent).Text);

            RichTextBoxEx back = NewTextPage(form);
            OnModals(FileName(rtf));
            Item(Menu(back), "ファイルを開く").PerformClick();
            Assert.Equal("memo", ((SDockTabPage)back.Parent).Text);
            Assert.Equal("red words", back.Text.TrimEnd());
            back.Select(0, 3);
            // Only characters 0 to 2 were coloured. So "red" reads back red, and "words" (start 4,
            // length 5) reads back black.
            Assert.Equal(Color.Red.ToArgb(), back.SelectionColor.ToArgb());
            back.Select(4, 5);
            Assert.Equal(Color.Black.ToArgb(), back.SelectionColor.ToArgb());
            form.Close();
        }
    }

    [Fact]
    public void TextPageMenuSetsFontWordWrapAndTabWidth()
    {
        using (SDockMMBMainForm form = SDockMMBTests.Start())
        {
            RichTextBoxEx rt = NewTextPage(form);
            rt.AppendText("abc");
            rt.SelectAll();
            OnModals(delegate(Form f)
            {
                // The font dialog's size list is found as the ListBox currently showing "9", and
                // 14 is selected in it.
                ListBox size = f.Controls.OfType<ListBox>().First(l => l.Text == "9");
                size.SelectedIndex = size.FindStringExact("14");
                ((Button)f.AcceptButton).PerformClick();
            });
            Item(Menu(rt), "選択部分のフォントを変更").PerformClick();
            Assert.Equal(14f, rt.SelectionFont.Size);

            Assert.False(rt.WordWrap);
            Item(Menu(rt), "右端で折り返す").PerformClick();
            // The menu item toggles word wrap on and shows its own checked state.
            Assert.True(rt.WordWrap && ((ToolStripMenuItem)Item(rt.ContextMenuStrip, "右端で折り返す")).Checked);

            ToolStripMenuItem tab = (ToolStripMenuItem)Item(Menu(rt), "タブの幅を調整");
            // The third tab-width entry sets 8 spaces and is the only entry checked afterwards.
            tab.DropDownItems[2].PerformClick();
            Assert.Equal(8, rt.TabSpaceLength);
            Assert.Equal(new[] { false, false, true }, tab.DropDownItems.Cast<ToolStripMenuItem>().Select(i => i.Checked).ToArray());
            form.Close();
        }
    }

    [Fact]
    public void MediaFileOpensIntoAMediaPageAndIsAddedToThePlayList()
    {
        string dir = SDockMMBTests.TempDir(), mp3 = Path.Combine(dir, "song.mp3"), wav = Path.Combine(dir, "tune.wav");
        // Empty files with media extensions are enough for the name and keyword checks.
        File.WriteAllText(mp3, "");
        File.WriteAllText(wav, "");
        using (SDockMMBMainForm form = SDockMMBTests.Start())
        {
            ((ToolStripButton)form.GetType().GetField("mTSBtnMedia", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form)).PerformClick();
            SDockPane pane = SDockMMBTests.Find<SDockBay>(form).MainPane;
            SDockTabPage tp = pane.Last();
            pane.SelectTab(tp);
            OnModals(FileName(mp3));
            // A media page's menu hangs on its tab button, not on the page content.
            Item(Menu(tp.Button), "ファイルを開く").PerformClick();
            DateTime end = DateTime.Now.AddSeconds(5);
            while (tp.Text != "song" && DateTime.Now < end) Application.DoEvents();
            Assert.Equal("Media" + mp3, tp.Keyword);

            SDockMMBTests.Call(form, "EventmTSMenuPlayList_Click", null, EventArgs.Empty);
            PlayListView lv = SDockMMBTests.Find<PlayListView>(form);
            OnModals(FileName(wav));
            Item(Menu(lv), "ファイルを追加").PerformClick();
            // The file picked in the dialog becomes the play list's first entry.
            Assert.Equal(wav, lv[0].FullName);
            form.Close();
        }
    }

    // Prints the document of the print preview that the Print button opens, as a print
    // controller does (Mono has no printer here, so its own preview only says so), and counts the pages.
    static int PrintFromButton(SDockMMBMainForm form, Control content, Bitmap page)
    {
        content.Focus();
        Application.DoEvents();
        int pages = 0;
        // Mono's preview puts "No printers are installed." over itself while it is open, before or
        // after the preview is first seen, so each modal is told apart by its type.
        Timer t = new Timer();
        t.Interval = 200;
        t.Tick += delegate
        {
            Form f = Application.OpenForms.Cast<Form>().LastOrDefault(m => m.Modal);
            if (f == null) return;
            // Any other modal is accepted at once. Once pages have been counted, later ticks leave
            // the closing preview alone.
            if (!(f is PrintPreviewDialog)) { f.DialogResult = DialogResult.OK; return; }
            if (pages > 0) return;
            PrintDocument doc = ((PrintPreviewDialog)f).Document;
            BindingFlags np = BindingFlags.NonPublic | BindingFlags.Instance;
            // OnBeginPrint and OnPrintPage are protected, so they are invoked by reflection.
            doc.GetType().GetMethod("OnBeginPrint", np).Invoke(doc, new object[] { new PrintEventArgs() });
            PrintPageEventArgs e;
            using (Graphics g = Graphics.FromImage(page))
                do
                {
                    // An 850 x 1100 page with 100-unit margins gives 650 x 900 bounds.
                    e = new PrintPageEventArgs(g, new Rectangle(100, 100, 650, 900), new Rectangle(0, 0, 850, 1100), new PageSettings());
                    doc.GetType().GetMethod("OnPrintPage", np).Invoke(doc, new object[] { e });
                } while (++pages < 100 && e.HasMorePages);
            f.Close();
        };
        t.Start();
        ((ToolStripButton)form.GetType().GetField("mTSBtnPrint", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form)).PerformClick();
        // The click returns only after the modal preview has closed, so the timer is disposed and
        // the count read only then.
        t.Dispose();
        return pages;
    }

    [Fact]
    public void PrintLaysOutTextAndPicturePages()
    {
        using (SDockMMBMainForm form = SDockMMBTests.Start())
        {
            RichTextBoxEx rt = NewTextPage(form);
            SDockPane pane = SDockMMBTests.Find<SDockBay>(form).MainPane;
            // Two hundred short lines are expected to fit on a single printed page.
            rt.Text = string.Join("\n", Enumerable.Range(0, 200).Select(i => "line " + i).ToArray());
            Assert.Equal(1, PrintFromButton(form, rt, new Bitmap(850, 1100)));

            string png = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".png");
            using (Bitmap b = new Bitmap(200, 100))
            {
                using (Graphics g = Graphics.FromImage(b)) g.Clear(Color.Red);
                b.Save(png, ImageFormat.Png);
            }
            // The picture page comes from the menu handler, and its open button shows a file
            // dialog answered with the PNG path.
            SDockMMBTests.Call(form, "EventmTSMenuSCPic_Click", null, EventArgs.Empty);
            pane.SelectTab(pane.Last());
            PictureLoader pl = (PictureLoader)pane.Last().FirstChild;
            OnModals(FileName(png));
            pl.ToolStrip.Items["toolOpen"].PerformClick();
            using (Bitmap page = new Bitmap(850, 1100))
            {
                // The 200 x 100 picture scales by 650 / 200 = 3.25 to 325 high, and 100 + (900 -
                // 325) / 2 = 387.5 centres it. Each probe sits 10 units inside or outside an edge,
                // and the blank bitmap reads as ARGB 0.
                Assert.Equal(1, PrintFromButton(form, pl, page));
                // A wide picture is fitted to the margins' width and centred: 650 x 325 at (100, 387).
                Assert.Equal(new[] { 0, Color.Red.ToArgb(), Color.Red.ToArgb(), 0, 0 },
                    new[] { page.GetPixel(425, 377), page.GetPixel(110, 397), page.GetPixel(740, 702), page.GetPixel(425, 722), page.GetPixel(90, 550) }.Select(c => c.ToArgb()).ToArray());
            }
            form.Close();
        }
    }
}
