/*
 * Tests for the docking controls, built on a bay that fills an 800 by 600 form. Its main pane
 * holds pages "a" and "b", and other panes are docked to its edges. The helpers create pages named
 * by keyword and list a pane's keywords in order. The tests use them to check selecting and moving
 * pages and closing pages through cancelable events. They also check writing a layout as SOAP and
 * loading it into a new bay, floating a pane into its own form and docking it back, hiding a pane
 * to an edge, and applying every colour preset.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Norterex.Controls;
using Xunit;

public class DockingTests
{
    /// <summary>
    /// Keys and the reload test match pages by Keyword. The text box gives each page some content.
    /// </summary>
    static SDockTabPage Page(string keyword)
    {
        SDockTabPage p = new SDockTabPage(keyword);
        p.Keyword = keyword;
        p.Controls.Add(new TextBox());
        return p;
    }

    /// <summary>
    /// The form is sized and shown before the pages are added, so every test starts from the same
    /// laid-out bay with pages a then b.
    /// </summary>
    static SDockBay Bay(Form f)
    {
        SDockBay bay = new SDockBay();
        bay.Dock = DockStyle.Fill;
        f.Size = new Size(800, 600);
        f.Controls.Add(bay);
        f.Show();
        bay.MainPane.Add(Page("a"));
        bay.MainPane.Add(Page("b"));
        return bay;
    }

    /// <summary>
    /// The pane is filled in keyword order before it is docked at the given edge of the bay.
    /// </summary>
    static SDockPane Dock(SDockBay bay, SDockDirection dire, params string[] keywords)
    {
        SDockPane p = new SDockPane(bay);
        foreach (string k in keywords) p.Add(Page(k));
        bay.DockPaneToCorner(p, dire);
        return p;
    }

    /// <summary>
    /// Keywords are joined in the pane's enumeration order. For example, inserting d at index 0
    /// before a and b gives "dab".
    /// </summary>
    static string Keys(SDockPane pane)
    {
        string s = "";
        foreach (SDockTabPage tp in pane) s += tp.Keyword;
        return s;
    }

    [Fact]
    public void PanesHoldPagesThatAreSelectedAndMovedAndAnEmptiedPaneLeavesTheBay()
    {
        using (Form f = new Form())
        {
            SDockBay bay = Bay(f);
            SDockPane right = Dock(bay, SDockDirection.Right, "c", "d");
            Assert.Equal(bay.MainPane.Right, right.Left);
            Assert.True(bay.MainPane.MainRect.Right <= bay.MainPane.Width);
            int changed = 0;
            right.ChangedSelectedIndex += delegate { changed++; };

            // SelectTab returns true, raises ChangedSelectedIndex once, and leaves only the
            // selected page visible.
            Assert.True(right.SelectTab(right[1]));
            Assert.Equal("d", right.SelectedTab.Keyword);
            Assert.True(right[1].Visible);
            Assert.False(right[0].Visible);
            Assert.Equal(1, changed);

            // Inserting a page that belongs to another pane moves it, so right keeps only c.
            bay.MainPane.Insert(0, right[1]);
            Assert.Equal("dab", Keys(bay.MainPane));
            Assert.Equal("c", Keys(right));
            // Moving right's last page empties it. The test expects the emptied pane to leave
            // Panes and lose its parent, so only the main pane remains.
            bay.MainPane.Add(right[0]);
            Assert.Single(bay.Panes);
            Assert.Null(right.Parent);
        }
    }

    /// <summary>
    /// Calls the protected OnMouseUp through reflection on each ButtonSimbol child. A left click at
    /// (1, 1) stands in for real mouse input.
    /// </summary>
    static void ClickClose(SDockPane pane)
    {
        foreach (Control c in pane.Controls)
            if (c is ButtonSimbol)
                typeof(Control).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(c, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0) });
    }

    [Fact]
    public void CloseButtonAsksBeforeClosingAndTellsTheKeywordsAfter()
    {
        using (Form f = new Form())
        {
            SDockBay bay = Bay(f);
            bool cancel = true;
            string after = "";
            // While cancel is true, each close is cancelled. DoDispose asks for the closed page to
            // be disposed.
            bay.BeforeCloseTabPage += delegate(object s, BeforeCloseTabPageEventArgs e) { e.Cancel = cancel; e.DoDispose = true; };
            bay.AfterCloseTabPage += delegate(object s, AfterCloseTabPageEventArgs e) { after += string.Join(",", e.TabKeywords) + ";"; };
            SDockTabPage a = bay.MainPane.SelectedTab;

            // This first click is cancelled, so the pages stay "ab". Even so, the final assertion
            // expects AfterCloseTabPage to report "a" for both clicks.
            ClickClose(bay.MainPane);
            Assert.Equal("ab", Keys(bay.MainPane));
            cancel = false;
            ClickClose(bay.MainPane);
            Assert.Equal("b", Keys(bay.MainPane));
            // After the close, the disposed page a is gone and the remaining page b is selected.
            Assert.True(a.IsDisposed);
            Assert.Equal("b", bay.MainPane.SelectedTab.Keyword);
            Assert.Equal("a;a;", after);
        }
    }

    [Fact]
    public void LayoutWrittenToSoapAndLoadedBackGivesTheSamePanesAndPages()
    {
        // The SOAP text and the pane bounds are captured from the first form, then compared in a
        // fresh form after reloading.
        string soap;
        Rectangle right, bottom;
        using (Form f = new Form())
        {
            SDockBay bay = Bay(f);
            SDockPane r = Dock(bay, SDockDirection.Right, "c", "d");
            bottom = Dock(bay, SDockDirection.Bottom, "e").Bounds;
            right = r.Bounds;
            using (SDockBayConfig cfg = new SDockBayConfig(bay))
            using (MemoryStream m = new MemoryStream())
            {
                cfg.WriteToSoap(m);
                soap = System.Text.Encoding.UTF8.GetString(m.ToArray());
            }
        }
        using (Form f = new Form())
        using (MemoryStream m = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(soap)))
        {
            SDockBay bay = Bay(f);
            SDockBayConfig cfg = SDockBayConfig.ReadFromSoap(m);
            // Before LoadFrom, each page entry in the read configuration gets a new page with the
            // same keyword.
            foreach (SDockPaneConfig pc in cfg.AllPanes)
                foreach (SDockTabPageInfo info in pc.PageList)
                    info.SetInstance(Page(info.Keyword));
            Assert.True(bay.LoadFrom(cfg, false));

            Dictionary<string, Rectangle> panes = new Dictionary<string, Rectangle>();
            // Panes are keyed by their joined keywords, so the three expected keys are "ab", "cd"
            // and "e".
            foreach (SDockPane p in bay.Panes) panes.Add(Keys(p), p.Bounds);
            Assert.Equal(3, panes.Count);
            Assert.Equal(right, panes["cd"]);
            Assert.Equal(bottom, panes["e"]);
            Assert.Equal("ab", Keys(bay.MainPane));
            // Bay had already added pages a and b, and the configuration supplied new pages for
            // the same keywords. The test expects two pages in TrashAllTabPages.
            Assert.Equal(2, cfg.TrashAllTabPages.Count);
        }
    }

    [Fact]
    public void PaneFloatsIntoAFormAndDocksBack()
    {
        using (Form f = new Form())
        {
            SDockBay bay = Bay(f);
            SDockPane pane = Dock(bay, SDockDirection.Right, "c");
            // FloatThis moves the pane into an SDockForm tied to the bay. Afterwards bay.Forms
            // holds that form and Panes holds only the main pane.
            Assert.True(pane.FloatThis());
            SDockForm fm = pane.Parent as SDockForm;
            Assert.NotNull(fm);
            Assert.Same(bay, fm.RootBay);
            Assert.Single(bay.Forms);
            Assert.Single(bay.Panes);

            // Docking the pane below the main pane puts it back in the bay, disposes the empty
            // form, and places its top at the main pane's bottom.
            Assert.True(bay.RemoveAndAdd(pane, bay.MainPane, SDockDirection.Bottom));
            Assert.Same(bay, pane.Parent);
            Assert.Equal(0, bay.Forms.Count);
            Assert.True(fm.IsDisposed);
            Assert.Equal(bay.MainPane.Bottom, pane.Top);
        }
    }

    [Fact]
    public void PaneHidesToAnEdgeShowsOnSelectAndComesBack()
    {
        using (Form f = new Form())
        {
            SDockBay bay = Bay(f);
            SDockPane pane = Dock(bay, SDockDirection.Left, "c", "d");
            // A hidden pane shrinks to HidingWidth. The body bounds start right after it, and the
            // main pane fills the body.
            Assert.True(bay.HidePaneToCorner(pane, SDockDirection.Left));
            Assert.Equal(SDockHideStatus.Hiding, pane.HideStatus);
            Assert.Equal(pane.HidingWidth, pane.Width);
            Assert.Equal(pane.Width, bay.GetBodyBounds().X);
            Assert.Equal(bay.GetBodyBounds(), bay.MainPane.Bounds);
            Assert.False(pane[0].Visible);

            // Selecting a page on a hidden pane shows it wider in AutoShowing without leaving the
            // hidden state.
            pane.SelectTab(pane[1]);
            Assert.Equal(SDockHideStatus.AutoShowing, pane.HideStatus);
            Assert.True(pane.Width > pane.HidingWidth);
            Assert.True(pane[1].Visible);

            Assert.True(bay.UnHidePaneFromCorner(pane));
            Assert.Equal(SDockHideStatus.None, pane.HideStatus);
            Assert.Equal(pane.Right, bay.MainPane.Left);
        }
    }

    [Fact]
    public void EveryColourPresetIsAppliedToTheBayAndItsPanes()
    {
        using (Form f = new Form())
        {
            SDockBay bay = Bay(f);
            SDockPane pane = Dock(bay, SDockDirection.Right, "c");
            // Each public static field is cast to ProfessionalColorTableForSDock, so every such
            // field must hold a preset. The bay's main pane, a docked pane and a page are each
            // checked.
            foreach (FieldInfo fi in typeof(ProfessionalColorTableForSDock).GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                ProfessionalColorTableForSDock t = (ProfessionalColorTableForSDock)fi.GetValue(null);
                SDockBase.SetToolStripAppearance(bay, t);
                Assert.Equal(t.ButtonColor1, pane.ButtonColor1);
                Assert.Equal(t.ButtonColor2, bay.MainPane.ButtonColor2);
                Assert.Equal(t.TabLineColor, pane.TabLineColor);
                Assert.Equal(t.TabActiveColor, pane[0].ActiveColor);
                Assert.Equal(t.BackColor, pane.BackColor);
                Assert.Equal(t.UseGradientBar, pane.UseGradientBar);
            }
        }
    }
}
