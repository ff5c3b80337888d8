/*
 * Builds an options dialog whose tree is filled by reflection. AddContents creates every concrete
 * Control type that implements IOptionPanel and has a public parameterless constructor. It places
 * each one under a ';'-separated path and stores the panel in the deepest node's Tag. Selecting a
 * node shows that node's panel, or its first descendant's, inside basePanel, and calls loadConfig
 * only the first time a panel is shown. Panels report item descriptions through
 * SelectedItemChange, which fills the bottom label, and every created panel lives until the dialog
 * is disposed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using CommonControl.Common;
using CommonControl.Dialogs.Option.Intefaces;

namespace CommonControl.Dialogs
{
    /// <summary>
    /// 左のツリーでオプションパネルを選び、右に表示するダイアログです。
    /// OK・適用は派生クラスが表示中のパネルの saveConfig を呼び、キャンセルは保存せずに閉じます。
    /// </summary>
    public class BaseOptionDialog : Form
    {
        private IContainer components;
        protected TreeView contentsList;
        protected Label contentsLabel;
        protected Panel basePanel;
        private Label descriptionLabel;
        protected Button btnOk;
        protected Button btnApply;
        protected Button btnCancel;

        /// <summary>表示中のパネルです。</summary>
        protected IOptionPanel _panel;

        /// <summary>作ったパネルと、設定を読み込んだパネルです。</summary>
        private List<IOptionPanel> _panels = new List<IOptionPanel>();
        /// <summary>
        /// _panels holds every created panel so it can be disposed later. _loaded records the
        /// panels already given loadConfig, so switching back to a panel keeps its edits instead of
        /// reloading them.
        /// </summary>
        private List<IOptionPanel> _loaded = new List<IOptionPanel>();

        public BaseOptionDialog()
        {
            InitializeComponent();
        }

        /// <summary>アセンブリのパネルをツリーの一番上に加えます。</summary>
        public void InitContents(Assembly asm)
        {
            // An empty path puts each panel's PanelName segments directly at the tree root.
            AddContents(asm, "");
        }

        /// <summary>
        /// アセンブリの IOptionPanel を作り、path と PanelName を「;」で区切った階層に加えます。
        /// 「1.名前」の数字の順に並び、数字は表示しません。asm が null なら何もしません。
        /// </summary>
        public void AddContents(Assembly asm, string path)
        {
            if (asm == null)
            {
                return;
            }
            foreach (Type t in asm.GetTypes())
            {
                // Skips types that cannot be created and hosted: abstract types, types that are
                // not panels, types that are not controls, and types without a public
                // parameterless constructor.
                if (t.IsAbstract || !typeof(IOptionPanel).IsAssignableFrom(t)
                    || !typeof(Control).IsAssignableFrom(t) || t.GetConstructor(Type.EmptyTypes) == null)
                {
                    continue;
                }
                IOptionPanel panel = (IOptionPanel)Activator.CreateInstance(t);
                panel.ParentDialog = this;
                // All panels share one handler, and it only writes the bottom description label.
                panel.SelectedItemChange += new SelectedItemChangeEventHandler(panel_SelectedItemChange);
                _panels.Add(panel);

                TreeNodeCollection nodes = contentsList.Nodes;
                TreeNode node = null;
                // Example: path "General" with PanelName "2.Editor;1.Font" yields the segments
                // "General", "2.Editor" and "1.Font". Empty segments from a blank path or a
                // doubled ';' are dropped.
                foreach (string name in (path + ";" + panel.PanelName).Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    // Nodes are keyed by the whole segment including its number, so two panels
                    // under "2.Editor" share one node, while "Editor" and "2.Editor" become
                    // separate nodes.
                    node = nodes.ContainsKey(name) ? nodes[name] : insertNode(nodes, name);
                    nodes = node.Nodes;
                }
                // node stays null only when every segment was empty; such a panel is created and
                // disposed but never appears in the tree.
                if (node != null)
                {
                    // If two panels resolve to the same path, the later one replaces the Tag.
                    node.Tag = panel;
                }
            }
            // Runs after each call, so branches added by this call are shown expanded.
            contentsList.ExpandAll();
        }

        private static TreeNode insertNode(TreeNodeCollection nodes, string name)
        {
            int i = 0;
            // Advances past every sibling whose order is less than or equal, so equal orders keep
            // their insertion order and unnumbered names go last. Example: siblings 1, 3 and an
            // unnumbered name, plus a new "2.x", stop at i = 1.
            while (i < nodes.Count && ContentsPath.Order(nodes[i].Name) <= ContentsPath.Order(name))
            {
                i++;
            }
            return nodes.Insert(i, name, ContentsPath.Text(name));
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Selecting the first root raises AfterSelect, so a panel is already shown when the
            // dialog opens unless a caller selected a node beforehand.
            if (contentsList.SelectedNode == null && contentsList.Nodes.Count > 0)
            {
                contentsList.SelectedNode = contentsList.Nodes[0];
            }
        }

        /// <summary>
        /// 選んだ項目（パネルの無い項目はその最初の子孫）のパネルを表示します。設定は初めて表示する時に読み込みます。
        /// </summary>
        private void contentsList_AfterSelect(object sender, TreeViewEventArgs e)
        {
            TreeNode node = e.Node;
            // A node with no panel of its own, such as an intermediate path segment, falls through
            // to its first child repeatedly until a node with a Tag or a leaf is reached.
            while (node.Tag == null && node.Nodes.Count > 0)
            {
                node = node.Nodes[0];
            }
            IOptionPanel panel = node.Tag as IOptionPanel;
            // A leaf without a panel, or the panel already on display, leaves the view as it is;
            // this keeps the current control from being reloaded or re-added.
            if (panel == null || panel == _panel)
            {
                return;
            }
            if (!_loaded.Contains(panel))
            {
                // Runs before the control is attached, and only once per panel for the dialog's
                // life.
                panel.loadConfig();
                _loaded.Add(panel);
            }
            Control control = (Control)panel;
            control.Dock = DockStyle.Fill;
            // Clear detaches the previous panel without disposing it; that panel stays in _panels
            // and keeps its edited values.
            basePanel.Controls.Clear();
            basePanel.Controls.Add(control);
            contentsLabel.Text = panel.ContentsLabel;
            // The old text described an item of the previous panel, so it stays blank until the
            // new panel raises SelectedItemChange.
            descriptionLabel.Text = "";
            _panel = panel;
        }

        private void panel_SelectedItemChange(object sender, string description)
        {
            descriptionLabel.Text = description;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                // Panels not currently inside basePanel are not children of the form, so
                // base.Dispose would not reach them; each one is disposed here.
                foreach (IOptionPanel panel in _panels)
                {
                    ((Control)panel).Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.contentsList = new TreeView();
            this.contentsLabel = new Label();
            this.basePanel = new Panel();
            this.descriptionLabel = new Label();
            this.btnOk = new Button();
            this.btnApply = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // contentsList
            // 
            this.contentsList.HideSelection = false;
            this.contentsList.Location = new Point(8, 24);
            this.contentsList.Name = "contentsList";
            this.contentsList.Size = new Size(148, 248);
            this.contentsList.TabIndex = 0;
            this.contentsList.AfterSelect += new TreeViewEventHandler(this.contentsList_AfterSelect);
            // 
            // contentsLabel
            // 
            this.contentsLabel.Location = new Point(162, 24);
            this.contentsLabel.Name = "contentsLabel";
            this.contentsLabel.Size = new Size(300, 15);
            this.contentsLabel.TabIndex = 1;
            // 
            // basePanel
            // 
            this.basePanel.Location = new Point(162, 42);
            this.basePanel.Name = "basePanel";
            this.basePanel.Size = new Size(300, 230);
            this.basePanel.TabIndex = 2;
            // 
            // descriptionLabel
            // 
            this.descriptionLabel.Location = new Point(8, 316);
            this.descriptionLabel.Name = "descriptionLabel";
            this.descriptionLabel.Size = new Size(464, 18);
            this.descriptionLabel.TabIndex = 6;
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.Location = new Point(234, 286);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(75, 23);
            this.btnOk.TabIndex = 3;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // btnApply
            // 
            this.btnApply.Location = new Point(312, 286);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new Size(75, 23);
            this.btnApply.TabIndex = 4;
            this.btnApply.Text = "適用";
            this.btnApply.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(390, 286);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "キャンセル";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // BaseOptionDialog
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(480, 342);
            this.Controls.Add(this.descriptionLabel);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.basePanel);
            this.Controls.Add(this.contentsLabel);
            this.Controls.Add(this.contentsList);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BaseOptionDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "オプション";
            this.ResumeLayout(false);
        }
    }
}
