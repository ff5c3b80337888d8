using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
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

        static List<string> Texts(ToolStripItemCollection items)
        {
            List<string> l = new List<string>();
            foreach (ToolStripItem i in items) l.Add(i.Text);
            return l;
        }

        [Fact]
        public void StartShowsThePerspectivesAndTheFourViews()
        {
            if (!Child.IsChild) { Child.Run(GetType(), "StartShowsThePerspectivesAndTheFourViews"); return; }
            using (PerspectiveForm f = new PerspectiveForm())
            {
                f.Show();
                Application.DoEvents();
                Console.WriteLine(Field<ToolStrip>(f, "tsMain").Bounds + " " + Field<ToolStrip>(f, "tsMain").Visible + " " + f.tsContainer.TopToolStripPanel.Bounds);
                Assert.Equal(new List<string> { "エディタ", "コンソール" }, Texts(Field<ToolStrip>(f, "tsPerspective").Items));
                List<string> views = Texts(Field<ToolStripMenuItem>(f, "tsiShowView").DropDownItems);
                views.Sort();
                Assert.Equal(new List<string> { "アイテム", "エディタ", "コンソール", "関数" }, views);
            }
        }
    }
}
