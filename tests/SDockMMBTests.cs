using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Norterex.Controls;
using SDockMMB;
using Xunit;

[Collection("WinForms")]
public class SDockMMBTests
{
    static T Find<T>(Control root) where T : Control
    {
        foreach (Control c in root.Controls)
        {
            T t = c as T ?? Find<T>(c);
            if (t != null) return t;
        }
        return null;
    }

    [Fact]
    public void StartShowsDockBayMenusAndToolbars()
    {
        File.Delete(Path.Combine(Application.StartupPath, "AutoDeserialize.sdmmb"));
        using (SDockMMBMainForm form = new SDockMMBMainForm())
        {
            form.Show();
            Application.DoEvents();
            SDockBay bay = Find<SDockBay>(form);
            Assert.Equal(new[] { "TextPage1" }, bay.MainPane.Select(p => p.Text).ToArray());
            Assert.DoesNotContain(bay.Panes.SelectMany(p => p), p => p.Keyword == "Property" || p.Keyword == "EventLog");
            MenuStrip menu = Find<MenuStrip>(form);
            Assert.Equal(6, menu.Items.Count);
            Control[] strips = menu.Parent.Controls.Cast<Control>().OrderBy(c => c.Top).ToArray();
            Assert.Equal(new[] { "mMenuStrip", "mToolStripTool", "mToolStripWeb" }, strips.Select(c => c.Name).ToArray());
            Assert.True(strips[0].Bottom <= strips[1].Top && strips[1].Bottom <= strips[2].Top && strips[2].Bottom <= menu.Parent.Height);
            form.Close();
        }
    }
}
