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
            Assert.Equal(3, menu.Parent.Controls.Count);
            form.Close();
        }
    }
}
