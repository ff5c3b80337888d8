/*
 * Tests the SDockMMB main form's start-up layout, text and picture pages, and play list, and
 * supplies the helpers SDockMMBMediaTests uses. Start deletes AutoDeserialize.sdmmb from the
 * startup folder before creating the form, so a file left by an earlier run cannot change the
 * starting state. Drops and close clicks are simulated by invoking protected Control methods with
 * hand-built event arguments. Answer closes the modal that a close click raises. Media waits pump
 * Application.DoEvents in loops that stop at a deadline.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Norterex.Controls;
using SDockMMB;
using Xunit;

/// <summary>
/// Sharing the WinForms collection with SDockMMBMediaTests keeps xUnit from running these UI tests
/// in parallel with those.
/// </summary>
[Collection("WinForms")]
public class SDockMMBTests
{
    /// <summary>
    /// Searches depth first: each child is tested, then its descendants, before the next sibling.
    /// Returns the first match, or null when there is none.
    /// </summary>
    internal static T Find<T>(Control root) where T : Control
    {
        foreach (Control c in root.Controls)
        {
            T t = c as T ?? Find<T>(c);
            if (t != null) return t;
        }
        return null;
    }

    internal static SDockMMBMainForm Start()
    {
        File.Delete(Path.Combine(Application.StartupPath, "AutoDeserialize.sdmmb"));
        return Show(new SDockMMBMainForm());
    }

    internal static SDockMMBMainForm Show(SDockMMBMainForm form)
    {
        form.Show();
        Application.DoEvents();
        return form;
    }

    internal static object Call(object o, string name, params object[] args)
    {
        // Only non-public instance methods are found, so public handlers cannot be called this
        // way.
        return o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);
    }

    internal static void Drop(Control c, params string[] files)
    {
        // Calling the protected OnDragDrop directly runs the control's DragDrop handling without a
        // real drag. The point is (0, 0), and both the allowed and the current effect are Link.
        DataObject d = new DataObject(DataFormats.FileDrop, files);
        typeof(Control).GetMethod("OnDragDrop", BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(c, new object[] { new DragEventArgs(d, 0, 0, 0, DragDropEffects.Link, DragDropEffects.Link) });
    }

    // Answers the next modal dialog (a MessageBox or a program dialog) from the message loop.
    static void Answer(DialogResult r)
    {
        // Ticks run inside the modal's message loop. The first tick that finds a modal disposes
        // the timer and closes that form with r.
        Timer t = new Timer();
        t.Interval = 100;
        t.Tick += delegate
        {
            foreach (Form f in Application.OpenForms)
                if (f.Modal) { t.Dispose(); f.DialogResult = r; return; }
        };
        t.Start();
    }

    internal static void ClickClose(SDockPane pane)
    {
        // Sends a left mouse-up to every ButtonSimbol in the pane, which the tests use to close
        // the selected tab.
        foreach (Control c in pane.Controls)
            if (c is ButtonSimbol)
                typeof(Control).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(c, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0) });
    }

    internal static string TempDir()
    {
        // Each call makes a new folder, so file names such as memo.txt never clash between tests.
        string dir = Path.Combine(Path.GetTempPath(), "mmb" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    [Fact]
    public void StartShowsDockBayMenusAndToolbars()
    {
        using (SDockMMBMainForm form = Start())
        {
            SDockBay bay = Find<SDockBay>(form);
            // A fresh start has a single text page and no Property or EventLog tab.
            Assert.Equal(new[] { "TextPage1" }, bay.MainPane.Select(p => p.Text).ToArray());
            Assert.DoesNotContain(bay.Panes.SelectMany(p => p), p => p.Keyword == "Property" || p.Keyword == "EventLog");
            MenuStrip menu = Find<MenuStrip>(form);
            Assert.Equal(6, menu.Items.Count);
            Control[] strips = menu.Parent.Controls.Cast<Control>().OrderBy(c => c.Top).ToArray();
            Assert.Equal(new[] { "mMenuStrip", "mToolStripTool", "mToolStripWeb" }, strips.Select(c => c.Name).ToArray());
            // The menu and the two tool strips must be stacked top to bottom without overlapping
            // and fit inside their parent.
            Assert.True(strips[0].Bottom <= strips[1].Top && strips[1].Bottom <= strips[2].Top && strips[2].Bottom <= menu.Parent.Height);
            form.Close();
        }
    }

    [Fact]
    public void TextFileDroppedOnANewPageIsEditedAndSavedWhenThePageCloses()
    {
        string file = Path.Combine(TempDir(), "memo.txt");
        File.WriteAllText(file, "first");
        using (SDockMMBMainForm form = Start())
        {
            Call(form, "EventmTSMenuSCText_Click", null, EventArgs.Empty);
            SDockPane pane = Find<SDockBay>(form).MainPane;
            SDockTabPage tp = pane.Last();
            pane.SelectTab(tp);
            RichTextBox rt = (RichTextBox)tp.FirstChild;
            Drop(rt, file);
            // Dropping a file retitles the tab to the file name and loads its text.
            Assert.Equal("memo", tp.Text);
            Assert.Equal("first", rt.Text);
            rt.AppendText(" and more");

            // Closing an edited page asks whether to save. Yes writes the file before the tab is
            // removed.
            Answer(DialogResult.Yes);
            ClickClose(pane);
            Assert.Equal("first and more", File.ReadAllText(file).TrimEnd());
            Assert.DoesNotContain(tp, pane);
            form.Close();
        }
    }

    [Fact]
    public void PicturePageWalksTheImagesOfItsFolder()
    {
        string dir = TempDir();
        foreach (string n in new[] { "a.png", "b.png", "c.bmp" })
            using (Bitmap b = new Bitmap(n[0] - 'a' + 10, 8)) b.Save(Path.Combine(dir, n), n.EndsWith("png") ? ImageFormat.Png : ImageFormat.Bmp);
        File.WriteAllText(Path.Combine(dir, "note.txt"), "");
        using (SDockMMBMainForm form = Start())
        {
            Call(form, "EventmTSMenuSCPic_Click", null, EventArgs.Empty);
            SDockTabPage tp = Find<SDockBay>(form).MainPane.Last();
            PictureLoader pl = (PictureLoader)tp.FirstChild;
            Drop(pl, Path.Combine(dir, "b.png"));
            Assert.Equal("b", tp.Text);
            ToolStripItem prev = pl.ToolStrip.Items["toolPrev"], next = pl.ToolStrip.Items["toolNext"];
            string seen = "";
            // Three Next clicks must visit all three images and come back to b, skipping note.txt.
            // Only the set of images is checked, not the folder order.
            for (int i = 0; i < 3; i++) { next.PerformClick(); seen += tp.Text; }
            Assert.Equal("abc", new string(seen.OrderBy(ch => ch).ToArray()));
            Assert.Equal("b", tp.Text);
            prev.PerformClick();
            // Prev from b goes back to the image reached by the second Next.
            Assert.Equal(seen[1].ToString(), tp.Text);

            pl.ToolStrip.Items["toolAutoSize"].PerformClick();
            // AutoSize shows the image at its own size, so the width identifies which file is
            // shown.
            Assert.Equal(new Size(seen[1] - 'a' + 10, 8), Find<PictureBox>(pl).Image.Size);
            form.Close();
        }
    }

    [Fact]
    public void PlayListIsSavedAndLoadedAndPlaysOnToTheNextItem()
    {
        string dir = TempDir(), list = Path.Combine(TempDir(), "list.txt");
        File.WriteAllText(Path.Combine(dir, "one.mp3"), "");
        File.WriteAllText(Path.Combine(dir, "two.wav"), "");
        using (SDockMMBMainForm form = Start())
        {
            Call(form, "EventmTSMenuPlayList_Click", null, EventArgs.Empty);
            PlayListView lv = Find<PlayListView>(form);
            // Dropping the folder adds both media files.
            Drop(lv, dir);
            Assert.Equal(2, lv.Items.Count);
            string second = lv[1].FullName;
            // SaveTo returns an empty string when saving succeeds.
            Assert.Equal("", lv.SaveTo(list));
            lv.Items[0].Selected = true;
            // After context item 2 runs on the first row, the second file is at index 0. ReadFrom
            // then restores the saved order, putting it back at index 1.
            lv.ContextMenuStrip.Items[2].PerformClick();
            Assert.Equal(second, lv[0].FullName);
            Assert.True(lv.ReadFrom(list));
            Assert.Equal(second, lv[1].FullName);

            lv.Items[0].Selected = true;
            // Item 0 plays the selected row. The wait of up to 10 seconds ends when playback has
            // moved on to the second file and selected its row.
            lv.ContextMenuStrip.Items[0].PerformClick();
            SDockTabPage media = Find<SDockBay>(form).MainPane.Single(p => p.Keyword.StartsWith("Media"));
            DateTime end = DateTime.Now.AddSeconds(10);
            while (media.Keyword != "Media" + second && DateTime.Now < end) Application.DoEvents();
            Assert.Equal("Media" + second, media.Keyword);
            Assert.Equal(1, lv.SelectedIndices[0]);

            // After the last item, a file opened outside the list plays to its end.
            while (lv.SelectedIndices.Count > 0 && DateTime.Now < end) Application.DoEvents();
            ((MediaLoader)media.FirstChild).LoadFrom(lv[0]);
            end = DateTime.Now.AddSeconds(3);
            while (DateTime.Now < end) Application.DoEvents();
            Assert.Equal("Media" + lv[0].FullName, media.Keyword);
            Assert.Empty(lv.SelectedIndices);
            form.Close();
        }
    }
}
