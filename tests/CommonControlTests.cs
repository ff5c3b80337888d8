/*
 * Tests for the option dialog: the panels declared in this class are gathered into a tree whose
 * order and nesting come from their numbered names and semicolon-separated paths. Selecting a node
 * shows a panel, and that panel is expected to load only once. A panel's value-change event is
 * expected to count only after loading. Dialog exposes the protected tree and the shown panel so
 * the tests can check them.
 */
using System.Windows.Forms;
using CommonControl.Dialogs;
using CommonControl.Dialogs.Option;
using CommonControl.Dialogs.Option.Intefaces;
using Xunit;

public class CommonControlTests
{
    /// <summary>
    /// Loads counts loadConfig calls, so the test can check that a panel is loaded once. The check
    /// box gives the panel a value to change.
    /// </summary>
    public class OptionPanel : BaseOptionPanel, IOptionPanel
    {
        public int Loads;
        public CheckBox Check = new CheckBox();
        public OptionPanel() { Controls.Add(Check); }
        public virtual string PanelName { get { return ""; } }
        /// <summary>
        /// An empty PanelName gives " label", which is the label text the first test expects.
        /// </summary>
        public string ContentsLabel { get { return PanelName + " label"; } }
        public string PanelFullName { get { return GetType().FullName; } }
        public void saveConfig() { }
        public void loadConfig() { Loads++; InitializeControl(); }
    }
    public class SecondPanel : OptionPanel { public override string PanelName { get { return "2.Second"; } } }
    public class FirstPanel : OptionPanel { public override string PanelName { get { return "1.First"; } } }

    class Dialog : BaseOptionDialog
    {
        public TreeView Tree { get { return contentsList; } }
        public IOptionPanel Shown { get { return _panel; } }
    }

    /// <summary>
    /// Each node text is followed by "|", so the nodes First and Second give "First|Second|". An
    /// empty collection gives "".
    /// </summary>
    static string Texts(TreeNodeCollection nodes)
    {
        string s = "";
        foreach (TreeNode n in nodes) s += n.Text + "|";
        return s;
    }

    [Fact]
    public void PanelsAreOrderedByNumberNestedByPathAndLoadedOnceWhenShown()
    {
        using (Dialog d = new Dialog())
        {
            d.AddContents(null, "9.Views");
            d.AddContents(typeof(FirstPanel).Assembly, "9.Views;Editor");
            d.InitContents(typeof(FirstPanel).Assembly);
            // The numbers set the order (1, 2, 9) and are dropped from the node texts.
            // "9.Views;Editor" puts Editor under Views.
            Assert.Equal("First|Second|Views|", Texts(d.Tree.Nodes));
            TreeNode editor = d.Tree.Nodes[2].Nodes[0];
            Assert.Equal("First|Second|", Texts(editor.Nodes));
            Assert.Same(d, ((OptionPanel)editor.Tag).ParentDialog);

            d.Show();
            // A node without a panel shows its first descendant's panel: Editor's own, whose name is empty.
            d.Tree.SelectedNode = d.Tree.Nodes[2];
            // Going from Views to First and back again must not load Editor's panel a second time,
            // so Loads stays at 1.
            d.Tree.SelectedNode = d.Tree.Nodes[0];
            d.Tree.SelectedNode = d.Tree.Nodes[2];
            OptionPanel shown = (OptionPanel)d.Shown;
            Assert.Same(editor.Tag, shown);
            Assert.Equal(1, shown.Loads);
            Assert.Equal(" label", d.Controls.Find("contentsLabel", false)[0].Text);
        }
    }

    [Fact]
    public void ValueChangesAreReportedOnlyAfterLoading()
    {
        FirstPanel panel = new FirstPanel();
        int changes = 0;
        ((IOptionPanel)panel).ItemValueChange += delegate { changes++; };
        // This change comes before loadConfig, so only the later uncheck counts and changes ends
        // at 1.
        panel.Check.Checked = true;
        panel.loadConfig();
        panel.Check.Checked = false;
        Assert.Equal(1, changes);
    }
}
