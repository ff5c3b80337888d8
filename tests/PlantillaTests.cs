/*
 * Drives the Plantilla main window from end to end. It shows the form, clicks menus and toolbars,
 * and reads private fields and calls private handlers through reflection. It then checks
 * perspectives, views, the template editor, console output, project saving, the option dialog and
 * the version dialog. Each test first hands itself to Child.Run unless Child.IsChild is set, so
 * the UI work happens inside that child run. Modal windows are closed by Answer, which must be
 * armed before the call that opens the modal, because that call does not return until the modal
 * closes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Addin.Controls;
using Addin.Interfaces;
using Norterex.Controls;
using Plantilla;
using Xunit;

namespace Tests
{
    public class PlantillaTests
    {
        static T Field<T>(object o, string name)
        {
            // Looks up public or non-public instance fields on the object's runtime type. A wrong
            // name makes GetField return null, so the cast throws and fails the test.
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        static object Call(object o, string name, params object[] args)
        {
            // The method name must not be overloaded, or GetMethod throws an ambiguity error.
            // Event handlers are called with the arguments exactly as given, such as (null, null).
            return o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(o, args);
        }

        static List<string> Texts(ToolStripItemCollection items)
        {
            List<string> l = new List<string>();
            foreach (ToolStripItem i in items) l.Add(i.Text);
            return l;
        }

        static PerspectiveForm Start()
        {
            PerspectiveForm f = new PerspectiveForm();
            f.Show();
            // Pumps pending messages so the form finishes loading and laying out before a test
            // reads its fields.
            Application.DoEvents();
            return f;
        }

        /// <summary>Answers the next modal window (a message box or dialog) with the given result.</summary>
        static Form _answered;

        /// <summary>
        /// The timer's Tick runs on the UI thread inside the modal's own message loop. On the first
        /// tick that finds a modal form, it stops the timer, records the form and sets its
        /// DialogResult, which closes the form.
        /// </summary>
        static void Answer(DialogResult result)
        {
            Timer t = new Timer();
            t.Interval = 100;
            t.Tick += delegate
            {
                foreach (Form f in Application.OpenForms)
                {
                    if (f.Modal) { t.Stop(); _answered = f; f.DialogResult = result; return; }
                }
            };
            t.Start();
        }

        static void ShowView(PerspectiveForm f, string name)
        {
            // Clicks every entry in the view dropdown whose text equals name, then pumps messages
            // so the new tab exists before it is read.
            foreach (ToolStripItem i in Field<ToolStripMenuItem>(f, "tsiShowView").DropDownItems)
            {
                if (i.Text == name) i.PerformClick();
            }
            Application.DoEvents();
        }

        static List<string> Tabs(PerspectiveForm f)
        {
            List<string> l = new List<string>();
            // Only the current perspective's dock bay is read, so the result changes when the test
            // switches perspective.
            foreach (SDockPane p in Field<Plantilla.Perspectives.Perspective>(f, "_showPerspective").sDockBay.Panes)
            {
                foreach (Control c in p.Controls)
                {
                    if (c is SDockTabPage) l.Add(((SDockTabPage)c).Keyword);
                }
            }
            // Sorting lets assertions ignore which pane each view landed in and in what order.
            l.Sort();
            return l;
        }

        static TemplateTab Editor(PerspectiveForm f)
        {
            return Field<TemplateTab>(f.Views["エディタ"], "templateTab");
        }

        static ToolStripItem EditorButton(PerspectiveForm f, string name)
        {
            // Returns the item with that key from the first top-panel ToolStrip that has one, or
            // null when none does.
            foreach (Control c in f.tsContainer.TopToolStripPanel.Controls)
            {
                ToolStrip ts = c as ToolStrip;
                if (ts != null && ts.Items.ContainsKey(name)) return ts.Items[name];
            }
            return null;
        }

        [Fact]
        public void StartShowsThePerspectivesAndTheFourViews()
        {
            if (!Child.IsChild) { Child.Run(GetType(), "StartShowsThePerspectivesAndTheFourViews"); return; }
            using (PerspectiveForm f = Start())
            {
                Assert.Equal(new List<string> { "エディタ", "コンソール" }, Texts(Field<ToolStrip>(f, "tsPerspective").Items));
                List<string> views = Texts(Field<ToolStripMenuItem>(f, "tsiShowView").DropDownItems);
                // Only the set of view entries matters, so the list is sorted before it is
                // compared.
                views.Sort();
                Assert.Equal(new List<string> { "アイテム", "エディタ", "コンソール", "関数" }, views);
            }
        }

        [Fact]
        public void AViewIsShownOnceAndPerspectivesKeepTheirLayouts()
        {
            if (!Child.IsChild) { Child.Run(GetType(), "AViewIsShownOnceAndPerspectivesKeepTheirLayouts"); return; }
            using (PerspectiveForm f = Start())
            {
                ShowView(f, "エディタ");
                // Showing the same view a second time must not add a second tab.
                ShowView(f, "エディタ");
                ShowView(f, "関数");
                Assert.Equal(new List<string> { "エディタ", "関数" }, Tabs(f));
                ToolStrip persp = Field<ToolStrip>(f, "tsPerspective");
                // The second perspective starts with its own empty layout. A view shown there
                // stays there, and switching back brings the first layout back unchanged.
                persp.Items[1].PerformClick();
                Application.DoEvents();
                Assert.Equal(new List<string>(), Tabs(f));
                ShowView(f, "コンソール");
                persp.Items[0].PerformClick();
                Application.DoEvents();
                Assert.Equal(new List<string> { "エディタ", "関数" }, Tabs(f));
                persp.Items[1].PerformClick();
                Application.DoEvents();
                Assert.Equal(new List<string> { "コンソール" }, Tabs(f));

                ShowView(f, "関数");
                using (Plantilla.Dialogs.OptionDialog od = new Plantilla.Dialogs.OptionDialog(f, f.Views))
                {
                    od.Show();
                    Application.DoEvents();
                    // Renaming the third entry of the dialog's perspective list and applying adds
                    // a third perspective button, whose layout starts empty.
                    Field<ListView>(Field<object>(od, "_panel"), "perspectiveList").Items[2].Text = "新規";
                    Field<Button>(od, "btnApply").PerformClick();
                }
                persp.Items[2].PerformClick();
                Application.DoEvents();
                Assert.Equal(new List<string>(), Tabs(f));
            }
        }

        [Fact]
        public void RunWritesEachTemplateToItsConsoleTab()
        {
            if (!Child.IsChild) { Child.Run(GetType(), "RunWritesEachTemplateToItsConsoleTab"); return; }
            using (PerspectiveForm f = Start())
            {
                ShowView(f, "エディタ");
                TemplatePage page = (TemplatePage)Editor(f).TabPages[0];
                // The template mixes a ${...} expression with a bare $x. The expected console text
                // shows the expression evaluated to ABC and $x left exactly as written.
                page.FormatBox.Text = "${SUtil.ToUpper(\"abc\")}-$x";
                // The run button is expected to open a modal, which is accepted here before the
                // click returns.
                Answer(DialogResult.OK);
                EditorButton(f, "run").PerformClick();
                TabControl console = Field<TabControl>(f.Views["コンソール"], "consoleTab");
                // The console keeps one tab per template, keyed by the page name, and the tab's
                // first control holds the output.
                Assert.Equal("ABC-$x", ((FormatBox)console.TabPages[page.PageName].Controls[0]).Text);
            }
        }
    
        [Fact]
        public void AProjectIsSavedAndOpenedAgainWithItsTitle()
        {
            if (!Child.IsChild) { Child.Run(GetType(), "AProjectIsSavedAndOpenedAgainWithItsTitle"); return; }
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".ilp");
            using (PerspectiveForm f = Start())
            {
                ShowView(f, "エディタ");
                ((TemplatePage)Editor(f).TabPages[0]).FormatBox.insert("hello");
                // An edit marks the title as unsaved with a trailing " *".
                Assert.EndsWith(" *", f.Text);
                // New on an unsaved project asks a question, and Cancel keeps the current text.
                Answer(DialogResult.Cancel);
                Call(f, "msNew_Click", null, null);
                Assert.Equal("hello", ((TemplatePage)Editor(f).TabPages[0]).FormatBox.Text);

                // Setting _filePath directly makes Save write to the temp path without a file
                // dialog. The title then becomes "IL - " plus the file name and loses the marker.
                f.GetType().GetField("_filePath", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(f, path);
                Call(f, "msSave_Click", null, null);
                Assert.Equal("IL - " + Path.GetFileNameWithoutExtension(path), f.Text);
                Call(f, "msNew_Click", null, null);
                Assert.Equal("", ((TemplatePage)Editor(f).TabPages[0]).FormatBox.Text);
                Assert.Equal(new List<string>(), Tabs(f));

                // loadConfig restores both the page text and the editor tab that was open when the
                // project was saved.
                Call(f, "loadConfig", path);
                Assert.Equal("hello", ((TemplatePage)Editor(f).TabPages[0]).FormatBox.Text);
                Assert.Equal(new List<string> { "エディタ" }, Tabs(f));

                Editor(f).addPage("second");
                Editor(f).SelectedIndex = 1;
                ((TemplatePage)Editor(f).TabPages[1]).FormatBox.Focus();
                Application.DoEvents();
                // Reloading while a second page is selected and focused must rebuild the editor
                // with only the saved page.
                Call(f, "loadConfig", path);
                Assert.Equal(1, Editor(f).TabCount);
                Assert.Equal("hello", ((TemplatePage)Editor(f).TabPages[0]).FormatBox.Text);
                Editor(f).addPage("third");
                Editor(f).SelectedIndex = 1;
                ((TemplatePage)Editor(f).TabPages[1]).FormatBox.Focus();
                Application.DoEvents();
                // Deleting the selected, focused page must leave exactly one page.
                Editor(f).delPage(1);
                Application.DoEvents();
                Assert.Equal(1, Editor(f).TabCount);
            }
        }
    
        [Fact]
        public void TheEditorAddsTabsAndInsertsFunctionsWithItsButtons()
        {
            if (!Child.IsChild) { Child.Run(GetType(), "TheEditorAddsTabsAndInsertsFunctionsWithItsButtons"); return; }
            using (PerspectiveForm f = Start())
            {
                ShowView(f, "エディタ");
                // The new-tab button opens a modal, accepted here, and names the added page by
                // counting up, so the second page is Template2.
                Answer(DialogResult.OK);
                EditorButton(f, "newTab").PerformClick();
                TemplateTab tab = Editor(f);
                Assert.Equal("Template2", ((TemplatePage)tab.TabPages[1]).PageName);
                tab.SelectedIndex = 1;

                ShowView(f, "関数");
                ListView functions = (ListView)f.Views["関数"];
                Assert.Contains("ToUpper", Texts(functions));
                // Only the entry whose text starts with "ToUpper(" is selected. The double-click
                // handler then inserts that call, wrapped as ${SUtil.ToUpper(...)}, into the
                // selected page.
                foreach (ListViewItem i in functions.Items) i.Selected = i.Text.StartsWith("ToUpper(");
                Call(functions, "FunctionView_DoubleClick", null, EventArgs.Empty);
                FormatBox box = ((TemplatePage)tab.TabPages[1]).FormatBox;
                Assert.StartsWith("${SUtil.ToUpper(", box.Text);

                box.SelectAll();
                EditorButton(f, "cut").PerformClick();
                // Cut must empty the selected text, and paste must bring it back through the
                // clipboard.
                Assert.Equal("", box.Text);
                EditorButton(f, "paste").PerformClick();
                Assert.StartsWith("${SUtil.ToUpper(", box.Text);
            }
        }

        static string Texts(ListView view)
        {
            string s = "";
            // Joins each row as "text|first sub-item" with a newline, so Contains can find a
            // function name anywhere. A row without a sub-item would throw here.
            foreach (ListViewItem i in view.Items) s += i.Text + "|" + i.SubItems[1].Text + "\n";
            return s;
        }

        /// <summary>
        /// An IDBSource with a table named "name" that has two text columns and two rows. The table
        /// name becomes the key the item is listed under.
        /// </summary>
        class Names : IDBSource
        {
            DataTable _table = new DataTable("name");
            public Names()
            {
                _table.Columns.Add("Name");
                _table.Columns.Add("Age");
                _table.Rows.Add("Taro", "20");
                _table.Rows.Add("Hanako", "22");
            }
            public DataTable DataSource { get { return _table; } }
            public string TableName { get { return _table.TableName; } }
        }

        [Fact]
        public void AnItemHandedInIsListedAndItsRowsAreWritten()
        {
            if (!Child.IsChild) { Child.Run(GetType(), "AnItemHandedInIsListedAndItsRowsAreWritten"); return; }
            using (PerspectiveForm f = Start())
            {
                // The current perspective also serves as the IHost through which items are handed
                // in and templates are analysed.
                IHost host = Field<Plantilla.Perspectives.Perspective>(f, "_showPerspective");
                host.addItem("name", new Names());
                TreeView items = (TreeView)f.Views["アイテム"];
                Assert.Equal("name", items.Nodes[0].Text);
                // The item tree shows the table as a node with one child per column, in column
                // order.
                Assert.Equal(new string[] { "Name", "Age" }, new string[] { items.Nodes[0].Nodes[0].Text, items.Nodes[0].Nodes[1].Text });

                ShowView(f, "エディタ");
                FormatBox box = ((TemplatePage)Editor(f).TabPages[0]).FormatBox;
                items.SelectedNode = items.Nodes[0];
                // Double-clicking the table node inserts a block ending in "\n#end". The row
                // template is spliced in before that marker, so it repeats once per row.
                Call(items, "ItemView_DoubleClick", null, EventArgs.Empty);
                box.Text = box.Text.Replace("\n#end", "${name.Name}=${name.Age};\n#end");
                host.templateAnalyzer("out", box.Text);
                TabControl console = Field<TabControl>(f.Views["コンソール"], "consoleTab");
                // One output line is expected per row. Carriage returns are removed so the
                // comparison does not depend on line endings.
                Assert.Equal(" Taro=20;\n Hanako=22;\n", ((FormatBox)console.TabPages["out"].Controls[0]).Text.Replace("\r", ""));
            }
        }

        [Fact]
        public void TheOptionDialogAppliesTheStyleAndTheEmphasis()
        {
            if (!Child.IsChild) { Child.Run(GetType(), "TheOptionDialogAppliesTheStyleAndTheEmphasis"); return; }
            using (PerspectiveForm f = Start())
            using (Plantilla.Dialogs.OptionDialog od = new Plantilla.Dialogs.OptionDialog(f, f.Views))
            {
                od.Show();
                Application.DoEvents();
                // Selecting a node in this tree swaps the dialog's settings panel, so _panel is
                // read again after each selection.
                TreeView tree = Field<TreeView>(od, "contentsList");
                Assert.Equal("基本設定", tree.Nodes[0].Text);
                Field<RadioButton>(Field<object>(od, "_panel"), "chkBlackAndBlack").Checked = true;
                Field<Button>(od, "btnApply").PerformClick();
                // Choosing chkBlackAndBlack and applying sets the dock bay's active tab colour to
                // DarkGray.
                Assert.Equal(Color.DarkGray, Field<Plantilla.Perspectives.Perspective>(f, "_showPerspective").sDockBay.TabActiveColor);

                tree.SelectedNode = tree.Nodes[1];
                CheckBox association = Field<CheckBox>(Field<object>(od, "_panel"), "subkey");
                association.Checked = true;
                Field<Button>(od, "btnApply").PerformClick();
                // Applying with subkey checked writes registry keys under HKEY_CLASSES_ROOT,
                // including a key named after the product. Unchecking and applying removes the
                // ".ilp" key.
                Assert.Equal("IL設定ファイル", Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(Application.ProductName).GetValue(""));
                association.Checked = false;
                Field<Button>(od, "btnApply").PerformClick();
                Assert.Null(Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(".ilp"));

                // The emphasis page is the first child of the tree's last node.
                tree.SelectedNode = tree.Nodes[tree.Nodes.Count - 1].Nodes[0];
                Addin.Utilitys.EmphasisSetting setting = Field<Addin.Utilitys.EmphasisSetting>(Field<object>(od, "_panel"), "_emphasisSetting");
                setting.Item = Color.Red;
                Call(Field<object>(od, "_panel"), "propertyGridEx1_PropertyValueChanged", null, null);
                Field<Button>(od, "btnOk").PerformClick();
                // After the property-changed handler runs, OK pushes the red colour into the
                // editor's own EmphasisSetting.
                Assert.Equal(Color.Red, Field<Addin.Utilitys.EmphasisSetting>(Editor(f), "_emphasisSetting").Item);
            }
        }

        [Fact]
        public void TheVersionDialogShowsTheProductAndHelpOpens()
        {
            if (!Child.IsChild) { Child.Run(GetType(), "TheVersionDialogShowsTheProductAndHelpOpens"); return; }
            using (PerspectiveForm f = Start())
            {
                Answer(DialogResult.OK);
                Call(f, "msVersion_Click", null, null);
                // Answer recorded the modal it closed, so its type and labels can be checked after
                // it has gone.
                Assert.IsType<Plantilla.Dialogs.VersionDialog>(_answered);
                Assert.Equal(Application.ProductName + " バージョン " + Application.ProductVersion,
                    Field<Label>(_answered, "label1").Text + " " + Field<Label>(_answered, "label2").Text);
                Answer(DialogResult.OK);
                Call(f, "msContents_Click", null, null);
                // Help is expected to open a modal whose type is named MessageBoxForm.
                Assert.Equal("MessageBoxForm", _answered.GetType().Name);
            }
        }
    }
}
