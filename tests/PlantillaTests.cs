using System;
using System.Collections.Generic;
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
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        static object Call(object o, string name, params object[] args)
        {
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
            Application.DoEvents();
            return f;
        }

        /// <summary>Answers the next modal window (a message box or dialog) with the given result.</summary>
        static void Answer(DialogResult result)
        {
            Timer t = new Timer();
            t.Interval = 100;
            t.Tick += delegate
            {
                foreach (Form f in Application.OpenForms)
                {
                    if (f.Modal) { t.Stop(); f.DialogResult = result; return; }
                }
            };
            t.Start();
        }

        static void ShowView(PerspectiveForm f, string name)
        {
            foreach (ToolStripItem i in Field<ToolStripMenuItem>(f, "tsiShowView").DropDownItems)
            {
                if (i.Text == name) i.PerformClick();
            }
            Application.DoEvents();
        }

        static List<string> Tabs(PerspectiveForm f)
        {
            List<string> l = new List<string>();
            foreach (SDockPane p in Field<Plantilla.Perspectives.Perspective>(f, "_showPerspective").sDockBay.Panes)
            {
                foreach (Control c in p.Controls)
                {
                    if (c is SDockTabPage) l.Add(((SDockTabPage)c).Keyword);
                }
            }
            l.Sort();
            return l;
        }

        static TemplateTab Editor(PerspectiveForm f)
        {
            return Field<TemplateTab>(f.Views["エディタ"], "templateTab");
        }

        static ToolStripItem EditorButton(PerspectiveForm f, string name)
        {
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
                ShowView(f, "エディタ");
                ShowView(f, "関数");
                Assert.Equal(new List<string> { "エディタ", "関数" }, Tabs(f));
                ToolStrip persp = Field<ToolStrip>(f, "tsPerspective");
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
                page.FormatBox.Text = "${SUtil.ToUpper(\"abc\")}-$x";
                Answer(DialogResult.OK);
                EditorButton(f, "run").PerformClick();
                TabControl console = Field<TabControl>(f.Views["コンソール"], "consoleTab");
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
                Assert.EndsWith(" *", f.Text);
                Answer(DialogResult.Cancel);
                Call(f, "msNew_Click", null, null);
                Assert.Equal("hello", ((TemplatePage)Editor(f).TabPages[0]).FormatBox.Text);

                f.GetType().GetField("_filePath", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(f, path);
                Call(f, "msSave_Click", null, null);
                Assert.Equal("IL - " + Path.GetFileNameWithoutExtension(path), f.Text);
                Call(f, "msNew_Click", null, null);
                Assert.Equal("", ((TemplatePage)Editor(f).TabPages[0]).FormatBox.Text);
                Assert.Equal(new List<string>(), Tabs(f));

                Call(f, "loadConfig", path);
                Assert.Equal("hello", ((TemplatePage)Editor(f).TabPages[0]).FormatBox.Text);
                Assert.Equal(new List<string> { "エディタ" }, Tabs(f));
            }
        }
    }
}
