/*
 * Tests the add-in layer by finding a function add-in among assemblies copied into a temporary
 * folder, checking StringFnc's string helpers, and saving and reloading TemplateTab pages. It also
 * covers FormatBox editing with its change mark and observer callbacks, and the Footy2Control
 * editor. The Show and Tab helpers give each test a control that is already on a displayed form or
 * already loaded from a config list. The WinForms collection attribute keeps these tests from
 * running in parallel with other tests in that collection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Addin.Controls;
using Addin.Interfaces;
using Addin.Utilitys;
using CommonControl.Change.Interfaces;
using FunctionAddin;
using ManagedFooty2;
using Xunit;

[Collection("WinForms")]
public class AddinTests
{
    /// <summary>
    /// Counts change and preservation callbacks so a test can assert how often a tab notified its
    /// observers; resetChenged is deliberately a no-op.
    /// </summary>
    class Recorder : IChangeObserver
    {
        public int Changes, Saves;
        public void change() { Changes++; }
        public void preservation() { Saves++; }
        public void resetChenged() { }
    }

    static Form Show(Control control)
    {
        // Puts the control on a new form, shows it and pumps the message queue once so the
        // control's handle exists before the test touches it; the caller owns and disposes the
        // returned form.
        Form form = new Form();
        form.Controls.Add(control);
        form.Show();
        Application.DoEvents();
        return form;
    }

    static TemplateTab Tab(params string[] pairs)
    {
        // Builds the list loadConfig reads: one two-element string array per page, holding the
        // name and then the template text. Pairs are read two at a time, so ("a", "1", "b", "2")
        // gives two pages, and an odd count throws IndexOutOfRangeException at pairs[i + 1].
        ArrayList config = new ArrayList();
        for (int i = 0; i < pairs.Length; i += 2) config.Add(new string[] { pairs[i], pairs[i + 1] });
        TemplateTab tab = new TemplateTab(true);
        tab.loadConfig(config);
        return tab;
    }

    [Fact]
    public void FindAddins_FindsStringFncAndCreatesSUtil()
    {
        // A fresh GUID-named folder holds only the two copied assemblies, so the search can find
        // nothing else.
        string dir = Path.Combine(Path.GetTempPath(), "addins" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        File.Copy(typeof(IFunction).Assembly.Location, Path.Combine(dir, "Addin.dll"));
        File.Copy(typeof(StringFnc).Assembly.Location, Path.Combine(dir, "FunctionAddin.dll"));
        // Exactly one class implementing the named interface is expected, and the instance it
        // creates reports the FncName "SUtil".
        AddinInfo[] found = AddinInfo.FindAddins(dir, "Addin.Interfaces.IFunction");
        Assert.Equal("FunctionAddin.StringFnc", Assert.Single(found).ClassName);
        Assert.Equal("SUtil", ((IFunction)found[0].CreateInstance()).FncName);
        // A folder that does not exist yields null rather than an empty array.
        Assert.Null(AddinInfo.FindAddins(Path.Combine(dir, "none"), "Addin.Interfaces.IFunction"));
    }

    [Fact]
    public void StringFnc_JoinsRowsTitleCasesAndPads()
    {
        StringFnc f = new StringFnc();
        List<SortedDictionary<string, string>> rows = new List<SortedDictionary<string, string>>();
        // Each row maps column names to values; Join takes "column0" from every row in list order
        // and puts the separator between them.
        foreach (string v in new string[] { "a", "b" }) { var r = new SortedDictionary<string, string>(); r["column0"] = v; rows.Add(r); }
        Assert.Equal("a, b", f.Join(rows, "column0", ", "));
        Assert.Equal("MyName", f.ToTitleCaseE("MY_NAME"));
        // Both pad "ab" to width 4, LSpace on the left ("  ab") and RSpace on the right ("ab  ").
        Assert.Equal("  ab|ab  ", f.LSpace("ab", 4) + "|" + f.RSpace("ab", 4));
        // An empty ArrayList joins to "", and a null string pads to spaces alone.
        Assert.Equal("", f.Join(new ArrayList(), "column0", ","));
        Assert.Equal("   ", f.RSpace(null, 3));
    }

    [Fact]
    public void TemplateTab_SaveConfigGivesBackLoadedPages()
    {
        TemplateTab tab = Tab("main", "#foreach ($r in ${rows})\r\n${r.column0}\r\n#end", "two", "## comment");
        using (Form form = Show(tab))
        {
            // Each page is selected in turn, pumping messages after every selection, so every page
            // has been shown before saveConfig reads them back.
            for (int i = 0; i < tab.TabCount; i++) { tab.SelectedIndex = i; Application.DoEvents(); }
            ArrayList saved = tab.saveConfig();
            Assert.Equal(new string[] { "main", "#foreach ($r in ${rows})\r\n${r.column0}\r\n#end" }, (string[])saved[0]);
            Assert.Equal(new string[] { "two", "## comment" }, (string[])saved[1]);
        }
        // A tab loaded with a null config still saves one page, named "template1", with empty
        // text.
        TemplateTab empty = new TemplateTab();
        empty.loadConfig(null);
        Assert.Equal(new string[] { "template1", "" }, (string[])Assert.Single(empty.saveConfig()));
    }

    [Fact]
    public void FormatBox_EditsChangeTextAndRaiseChangeMark()
    {
        TemplateTab tab = Tab("p", "abc");
        Recorder recorder = new Recorder();
        tab.addChangeObserver(recorder);
        using (Form form = Show(tab))
        {
            TemplatePage page = (TemplatePage)tab.TabPages[0];
            FormatBox box = page.FormatBox;
            // insert puts the text at the caret, here the start, and the page title gains " *" as
            // its change mark.
            box.insert("X");
            Assert.Equal("Xabc", box.Text);
            Assert.Equal("p *", page.Text);
            // After cutting everything and pasting twice, a single Undo removes only the second
            // paste.
            box.SelectAll();
            box.Cut();
            Assert.Equal("", box.Text);
            box.Paste();
            box.Paste();
            Assert.Equal("XabcXabc", box.Text);
            box.Undo();
            Assert.Equal("Xabc", box.Text);
            // Several edits made while the page is already marked still produce one change
            // notification.
            Assert.Equal(1, recorder.Changes);
            // resetChenged clears the mark, leaving "p "; the Undo that follows leaves the text as
            // it was.
            tab.resetChenged();
            Assert.Equal("p ", page.Text);
            box.Undo();
            Assert.Equal("Xabc", box.Text);
        }
        // Both pages are marked changed and the second is deleted, then preservation on the first
        // page reaches the preservation observer exactly once.
        TemplateTab two = Tab("a", "1", "b", "2");
        Recorder saves = new Recorder();
        two.addPreservationObserver(saves);
        ((TemplatePage)two.TabPages[0]).change();
        ((TemplatePage)two.TabPages[1]).change();
        two.delPage(1);
        ((TemplatePage)two.TabPages[0]).preservation();
        Assert.Equal(1, saves.Saves);
    }

    [Fact]
    public void Footy2Control_KeepsValuesSetBeforeHandleAndThrowsOnErrors()
    {
        // Text and ShiftLocked are set before the control has a handle and are expected to survive
        // handle creation; Undo on the shown, unedited control throws Footy2Exception.
        Footy2Control editor = new Footy2Control();
        editor.Text = "kept";
        editor.ShiftLocked = true;
        using (Form form = Show(editor))
        {
            Assert.Equal("kept", editor.Text);
            Assert.True(editor.ShiftLocked);
            Assert.False(editor.IsEdited);
            Assert.Throws<Footy2Exception>(delegate { editor.Undo(); });
        }
    }
}
