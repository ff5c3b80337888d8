/*
 * Drives the SDock.MMB main form end to end through its menu items and raw window messages. It
 * covers the page context menus and save confirmation, the find-tab and max-page dialogs, and
 * appearance schemes. It also covers saving and reopening settings files, restoring on the next
 * start, the event log, shortcut keys, About and Tips, and the view toggles. Private menu items
 * and state are read by field name through Get. Modal dialogs are answered by a timer that Answer
 * starts before the click that opens them. RightClick and Press send messages straight to a
 * control, and each test closes its form when done.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Norterex.Controls;
using SDockMMB;
using Xunit;

[Collection("WinForms")]
public class SDockMMBViewTests
{
    static T Get<T>(object o, string name)
    {
        // Reads a non-public field declared on the object's own runtime type; a field declared on
        // a base type is not found, and a missing name throws NullReferenceException.
        return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
    }

    static void Click(Form form, string item)
    {
        // Raises the named item's click as if the user had chosen it.
        Get<ToolStripItem>(form, item).PerformClick();
    }

    // Answers the next modal dialog from the message loop: act gets the dialog, and its result closes it.
    static void Answer(Func<Form, DialogResult> act)
    {
        // The timer ticks every 100 ms on the UI thread, so it also fires inside the modal loop
        // that the next click opens. It must therefore be started before that click, which blocks
        // until the dialog closes. On the first tick that finds a modal form, it disposes itself
        // and sets DialogResult, which ends ShowDialog; until a modal form appears it keeps
        // ticking.
        Timer t = new Timer();
        t.Interval = 100;
        t.Tick += delegate
        {
            foreach (Form f in Application.OpenForms)
                if (f.Modal) { t.Dispose(); f.DialogResult = act(f); return; }
        };
        t.Start();
    }

    // Types a file name into Mono's file dialog and presses its Save/Open button.
    static void AnswerFile(string file)
    {
        Answer(delegate(Form f)
        {
            // Relies on the dialog having exactly one drop-down combo box and one Save or Open
            // button, since Single throws otherwise; the result returned is whatever the button
            // click set.
            f.Controls.OfType<ComboBox>().Single(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
            f.Controls.OfType<Button>().Single(b => b.Text == "Save" || b.Text == "Open").PerformClick();
            return f.DialogResult;
        });
    }

    // The right click's WM_CONTEXTMENU, which opens a control's context menu with the control as its source.
    static void RightClick(Control c)
    {
        Point p = c.PointToScreen(new Point(2, 2));
        // 0x7B is WM_CONTEXTMENU: wParam is the control's handle, and lParam holds screen y in the
        // high word and x in the low word. For example, (30, 40) gives 40 << 16 | 30 = 2621470.
        object[] m = { Message.Create(c.Handle, 0x7B, c.Handle, (IntPtr)(p.Y << 16 | p.X)) };
        typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, m);
    }

    static SDockTabPage AddText(SDockMMBMainForm form)
    {
        // The menu item adds a text page to the main pane, and the pane's last page is the new
        // one.
        Click(form, "mTSMenuSCCTextToMain");
        return SDockMMBTests.Find<SDockBay>(form).MainPane.Last();
    }

    static string Texts(SDockPane pane)
    {
        // Page titles are joined with commas in pane order, the form the asserts compare against.
        return string.Join(",", pane.Select(p => p.Text).ToArray());
    }

    [Fact]
    public void PageMenuClosesThePagesOfTheSameKindLeftAndRightButAnEditedOneOnCancel()
    {
        using (SDockMMBMainForm form = SDockMMBTests.Start())
        {
            SDockPane main = SDockMMBTests.Find<SDockBay>(form).MainPane;
            ((RichTextBox)AddText(form).FirstChild).AppendText("edited");
            Click(form, "mTSMenuSCCPicToMain");
            SDockTabPage third = AddText(form);
            AddText(form);
            Assert.Equal("TextPage1,TextPage2,PicturePage1,TextPage3,TextPage4", Texts(main));
            ContextMenuStrip cm = third.ContextMenuStrip;
            // Right-clicking the page's button makes it the menu's source. Items 1 and 2 then act
            // on same-kind pages to its left and right, Cancel answers the edited page's
            // confirmation, and the asserts give the titles left after each.
            RightClick(third.Button);
            Answer(delegate { return DialogResult.Cancel; });
            cm.Items[1].PerformClick();
            Assert.Equal("TextPage2,PicturePage1,TextPage3,TextPage4", Texts(main));
            RightClick(third.Button);
            cm.Items[2].PerformClick();
            Assert.Equal("TextPage2,PicturePage1,TextPage3", Texts(main));

            // Edited pages closed together: only those left checked in the dialog are saved.
            RightClick(main.First().Button);
            // No answers the confirmation that item 0 raises, clearing the pane before the file
            // pages are added.
            Answer(delegate { return DialogResult.No; });
            main.First().ContextMenuStrip.Items[0].PerformClick();
            string dir = SDockMMBTests.TempDir(), a = Path.Combine(dir, "a.txt"), b = Path.Combine(dir, "B.TXT");
            File.WriteAllText(a, "a");
            File.WriteAllText(b, "b");
            SDockTabPage pa = AddText(form), pb = AddText(form);
            // Dropping a file onto a page's text box loads its contents. The upper-case B.TXT
            // checks that the file keeps its own name.
            SDockMMBTests.Drop(pa.FirstChild, a);
            SDockMMBTests.Drop(pb.FirstChild, b);
            Assert.Equal("b", pb.FirstChild.Text);
            ((RichTextBox)pa.FirstChild).AppendText("1");
            ((RichTextBox)pb.FirstChild).AppendText("2");
            RightClick(pa.Button);
            // The dialog rows are matched by the file name in the second column; unchecking a.txt
            // leaves it as "a", while B.TXT is saved with the appended "2". TrimEnd allows
            // trailing whitespace written on save.
            Answer(delegate(Form f)
            {
                ((ConfirmFileDiaolg)f).Items.Cast<ListViewItem>().Single(i => i.SubItems[1].Text == "a.txt").Checked = false;
                return DialogResult.OK;
            });
            pa.ContextMenuStrip.Items[3].PerformClick();
            // Only PicturePage1 is left, so item 3 closed every text page.
            Assert.Equal("PicturePage1", Texts(main));
            Assert.Equal("a", File.ReadAllText(a));
            Assert.Equal("b2", File.ReadAllText(b).TrimEnd());
            form.Close();
        }
    }

    [Fact]
    public void FindTabDialogSelectsTheChosenPage()
    {
        using (SDockMMBMainForm form = SDockMMBTests.Start())
        {
            SDockPane main = SDockMMBTests.Find<SDockBay>(form).MainPane;
            AddText(form);
            // The second page is selected first, so choosing TextPage1 in the dialog visibly
            // changes the selection.
            main.SelectTab(AddText(form));
            Answer(delegate(Form f)
            {
                ListBox lb = SDockMMBTests.Find<ListBox>(f);
                lb.SelectedIndex = lb.FindString("TextPage1");
                return DialogResult.OK;
            });
            Click(form, "mTSMenuSrchPage");
            Assert.Equal("TextPage1", main.SelectedTab.Text);
            form.Close();
        }
    }

    [Fact]
    public void MaxPageCountStopsNewPages()
    {
        using (SDockMMBMainForm form = SDockMMBTests.Start())
        {
            // The dialog sets the limit to 2. The third AddText then shows a message box titled
            // "SDock.MMB" instead of adding a page.
            Answer(delegate(Form f) { SDockMMBTests.Find<NumericUpDown>(f).Value = 2; return DialogResult.OK; });
            Click(form, "mTSMenuSSMaxPageCount");
            AddText(form);
            string msg = null;
            Answer(delegate(Form f) { msg = f.Text; return DialogResult.OK; });
            AddText(form);
            Assert.Equal("TextPage1,TextPage2", Texts(SDockMMBTests.Find<SDockBay>(form).MainPane));
            Assert.Equal("SDock.MMB", msg);
            form.Close();
        }
    }

    [Fact]
    public void AppearanceSchemeReachesTheBayAndToolStrips()
    {
        using (SDockMMBMainForm form = SDockMMBTests.Start())
        {
            ToolStripMenuItem menu = Get<ToolStripMenuItem>(form, "mTSMenuAppearance");
            // Each scheme item checks itself and unchecks the rest, so exactly one item is checked
            // after every click.
            foreach (ToolStripMenuItem m in menu.DropDownItems)
            {
                m.PerformClick();
                Assert.Equal(new[] { m }, menu.DropDownItems.Cast<ToolStripMenuItem>().Where(i => i.Checked).ToArray());
            }
            Click(form, "mTSMenuSAPowderBlue");
            // PowderBlue's table must reach the bay's back colour, the global ToolStripManager
            // renderer's colour table and the first tool button's fore colour.
            ProfessionalColorTableForSDock table = ProfessionalColorTableForSDock.PowderBlue;
            SDockBay bay = SDockMMBTests.Find<SDockBay>(form);
            Assert.Equal(table.BackColor, bay.BackColor);
            Assert.Same(table, ((ToolStripProfessionalRenderer)ToolStripManager.Renderer).ColorTable);
            Assert.Equal(table.ForeColor, Get<ToolStrip>(form, "mToolStripTool").Items[0].ForeColor);
            form.Close();
        }
    }

    [Fact]
    public void SettingsFileSavedAndOpenedRestoresLayoutAndSettings()
    {
        // The GUID name keeps runs apart. Hover select, a page limit of 7, the event log and a
        // text page are saved from one form; the second form opens the file and is checked for all
        // of them.
        string file = Path.Combine(Path.GetTempPath(), "mmb" + Guid.NewGuid().ToString("N") + ".sdmmb");
        using (SDockMMBMainForm form = SDockMMBTests.Start())
        {
            Click(form, "mTSMenuSSMHover");
            Answer(delegate(Form f) { SDockMMBTests.Find<NumericUpDown>(f).Value = 7; return DialogResult.OK; });
            Click(form, "mTSMenuSSMaxPageCount");
            Click(form, "mTSMenuSVEventLog");
            AddText(form);
            AnswerFile(file);
            Click(form, "mTSMenuSFSaveBinary");
            Assert.True(File.Exists(file));
            form.Close();
        }
        using (SDockMMBMainForm form = SDockMMBTests.Start())
        {
            AnswerFile(file);
            Click(form, "mTSMenuSFOpenBinary");
            Assert.True(Get<ToolStripMenuItem>(form, "mTSMenuSSMHover").Checked);
            Assert.Equal(7, Get<int>(form, "_maxPageCount"));
            Assert.NotNull(Get<SDockTabPage>(form, "_pageEventLog").Pane);
            Assert.Equal("TextPage1,TextPage2", Texts(SDockMMBTests.Find<SDockBay>(form).MainPane));
            form.Close();
        }
    }

    [Fact]
    public void AutoDeserializeSavesOnCloseAndRestoresOnTheNextStart()
    {
        string text = Path.Combine(Path.GetTempPath(), "mmb" + Guid.NewGuid().ToString("N") + ".txt");
        File.WriteAllText(text, "kept");
        using (SDockMMBMainForm form = SDockMMBTests.Start())
        {
            // With AutoDeserialize on, closing the form stores its state, and the next form
            // restores the page with the file's name as its title and the file's text as its
            // content.
            Click(form, "mTSBtnAutoDeserialize");
            SDockTabPage tp = AddText(form);
            SDockMMBTests.Drop(tp.FirstChild, text);
            form.Close();
        }
        using (SDockMMBMainForm form = SDockMMBTests.Show(new SDockMMBMainForm()))
        {
            Assert.True(Get<ToolStripButton>(form, "mTSBtnAutoDeserialize").Checked);
            SDockTabPage tp = SDockMMBTests.Find<SDockBay>(form).MainPane.Last();
            Assert.Equal(Path.GetFileNameWithoutExtension(text), tp.Text);
            Assert.Equal("kept", tp.FirstChild.Text);
            // Turning the button off before closing means no AutoDeserialize.sdmmb file remains in
            // the startup folder.
            Click(form, "mTSBtnAutoDeserialize");
            form.Close();
        }
        Assert.False(File.Exists(Path.Combine(Application.StartupPath, "AutoDeserialize.sdmmb")));
    }

    [Fact]
    public void EventLogRecordsAndClearsAndStops()
    {
        using (SDockMMBMainForm form = SDockMMBTests.Start())
        {
            Click(form, "mTSMenuSVEventLog");
            SDockTabPage log = Get<SDockTabPage>(form, "_pageEventLog");
            Assert.NotNull(log.Pane);
            ToolStripItemCollection items = log.ContextMenuStrip.Items;
            // The asserts show item 1 toggling recording: the selection change is logged after the
            // first click and not after the second. Item 0 clears the log text.
            Assert.True(((ToolStripMenuItem)items[1]).Checked);
            items[1].PerformClick();
            SDockPane main = SDockMMBTests.Find<SDockBay>(form).MainPane;
            main.SelectTab(AddText(form));
            Assert.Contains("ChangedSelectedIndex", log.FirstChild.Text);
            items[0].PerformClick();
            Assert.Equal("", log.FirstChild.Text);
            items[1].PerformClick();
            main.SelectTab(main.First());
            Assert.Equal("", log.FirstChild.Text);
            form.Close();
        }
    }

    // A key press as the message loop hands it to the focused control, which passes it up to the form.
    static void Press(Control c, Keys key)
    {
        foreach (Control k in c.Controls)
            if (k.ContainsFocus) { Press(k, key); return; }
        // 0x100 is WM_KEYDOWN, with the key code in wParam. PreProcessControlMessage runs the
        // key-preprocessing path that the message loop would run before dispatch.
        Message m = Message.Create(c.Handle, 0x100, (IntPtr)(int)key, IntPtr.Zero);
        c.PreProcessControlMessage(ref m);
    }

    [Fact]
    public void ShortcutKeysSelectAndCloseTabsAndOpenTheAddressList()
    {
        using (SDockMMBMainForm form = SDockMMBTests.Start())
        {
            SDockPane main = SDockMMBTests.Find<SDockBay>(form).MainPane;
            AddText(form);
            main.SelectTab(main.First());
            // F3 selects the next tab, F2 the previous one, F4 closes the selected TextPage1, and
            // F9 opens the add drop-down, which is hidden again before closing.
            Press(form, Keys.F3);
            Assert.Equal("TextPage2", main.SelectedTab.Text);
            Press(form, Keys.F2);
            Assert.Equal("TextPage1", main.SelectedTab.Text);
            Press(form, Keys.F4);
            Assert.Equal("TextPage2", Texts(main));
            Press(form, Keys.F9);
            ToolStripDropDownButton add = Get<ToolStripDropDownButton>(form, "mTSDrDBtnAdd");
            Assert.True(add.DropDown.Visible);
            add.HideDropDown();
            form.Close();
        }
    }

    [Fact]
    public void AboutAndTipsShowTheVersionAndTheKeys()
    {
        using (SDockMMBMainForm form = SDockMMBTests.Start())
        {
            string about = "";
            // The About label is expected to read "SDock.MMB 1.0", a new line, then "Version" and
            // the assembly version.
            Answer(delegate(Form f) { about = f.Controls.OfType<Label>().Single().Text; return DialogResult.OK; });
            Click(form, "mTSMenuSHAbout");
            Assert.Equal("SDock.MMB 1.0" + Environment.NewLine + "Version " + typeof(SDockMMBMainForm).Assembly.GetName().Version, about);
            MainFormKeySetting keys = Get<MainFormKeySetting>(form, "_setKey");
            string tips = "";
            // The tips text is the message box title plus its private msgbox_text field, and it is
            // expected to start with the key settings from _setKey in a fixed layout.
            Answer(delegate(Form f) { tips = f.Text + ": " + Get<string>(f, "msgbox_text"); return DialogResult.OK; });
            Click(form, "mTSMenuSHTips");
            Assert.StartsWith("簡易Tips: 前のタブ: " + keys.PrevTabPage + "  次のタブ: " + keys.NextTabPage + "  タブを閉じる: " + keys.Delete
                + Environment.NewLine + "Web検索: " + keys.WebSearch + "  アドレス: " + keys.Address + Environment.NewLine, tips);
            form.Close();
        }
    }

    [Fact]
    public void ViewMenuShowsAndHidesThePropertyGridToolStripPageAndPlayList()
    {
        using (SDockMMBMainForm form = SDockMMBTests.Start())
        {
            // The properties page's grid shows the bay, and clicking the item again clears the
            // _pageProperties field.
            Click(form, "mTSMenuSVProperty");
            SDockTabPage prop = Get<SDockTabPage>(form, "_pageProperties");
            PropertyGridEx grid = (PropertyGridEx)prop.FirstChild;
            Assert.Same(SDockMMBTests.Find<SDockBay>(form), grid.SelectedObject);
            Assert.NotNull(prop.Pane);
            Click(form, "mTSMenuSVProperty");
            Assert.Null(Get<SDockTabPage>(form, "_pageProperties"));

            SDockTabPage tsp = Get<SDockTabPage>(form, "_pageToolStrip");
            ToolStrip tool = Get<ToolStrip>(form, "mToolStripTool"), inPage = Get<ToolStrip>(form, "mToolStripInPage");
            int n = tool.Items.Count;
            // Item 0 of the tool-strip page moves every tool item into the in-page strip.
            // Shrinking the pane to 150x100 must give 16x16 images with every item within the
            // strip's height, and the reset item restores the original count.
            tsp.ContextMenuStrip.Items[0].PerformClick();
            Assert.Equal(0, tool.Items.Count);
            Assert.True(inPage.Items.Count >= n);
            Size size = tsp.Pane.Size;
            tsp.Pane.Size = new Size(150, 100);
            Application.DoEvents();
            Assert.Equal(new Size(16, 16), inPage.ImageScalingSize);
            Assert.True(inPage.Items.Cast<ToolStripItem>().Max(i => i.Bounds.Bottom) <= inPage.Height);
            tsp.Pane.Size = size;
            Click(form, "mTSMenuResetTSTool");
            Assert.Equal(n, tool.Items.Count);
            // The view item takes the tool-strip page out of its parent and puts it back in a
            // pane, leaving the item checked.
            Click(form, "mTSMenuSVToolStrip");
            Assert.Null(tsp.Parent);
            Click(form, "mTSMenuSVToolStrip");
            Assert.NotNull(tsp.Pane);
            Assert.True(Get<ToolStripMenuItem>(form, "mTSMenuSVToolStrip").Checked);

            Click(form, "mTSMenuSVPlayList");
            Assert.NotNull(SDockMMBTests.Find<PlayListView>(form));
            Click(form, "mTSMenuSVPlayList");
            Assert.Null(SDockMMBTests.Find<PlayListView>(form));
            form.Close();
        }
    }

    [Fact]
    public void StretchFollowsTheMenuAndTheToolbarDoubleClickAndHoverSelectToggles()
    {
        using (SDockMMBMainForm form = SDockMMBTests.Start())
        {
            ToolStrip tool = Get<ToolStrip>(form, "mToolStripTool");
            ToolStripMenuItem stretch = Get<ToolStripMenuItem>(form, "mTSMenuTSToolStretch");
            // After the menu click both stretch and the check are off. The tool strip's
            // double-click, invoked through Control.OnDoubleClick, turns both back on, and one
            // click checks hover select.
            Click(form, "mTSMenuTSToolStretch");
            Assert.False(tool.Stretch || stretch.Checked);
            typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tool, new object[] { EventArgs.Empty });
            Assert.True(tool.Stretch && stretch.Checked);
            Click(form, "mTSMenuSSMHover");
            Assert.True(Get<ToolStripMenuItem>(form, "mTSMenuSSMHover").Checked);
            form.Close();
        }
    }
}
