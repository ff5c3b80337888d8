/*
 * Context menu for a tab control that offers add, delete and rename. Each click handler finds the
 * TabControl the menu was opened on through the clicked item's owning strip and its SourceControl.
 * Where a name is needed, it asks the user through a NameDialog. The actual change is left to the
 * ITabControl passed to the constructor.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ViewAddin.ContextMenu
{
    public class TabMenu : System.Windows.Forms.ContextMenuStrip
    {
        /// <summary>
        /// Receives every add, delete and rename request; the menu itself never edits the
        /// TabControl's pages.
        /// </summary>
        private ViewAddin.Interfaces.ITabControl _iTab;
        private System.ComponentModel.IContainer components = null;
        private ToolStripMenuItem add;
        private ToolStripMenuItem del;
        private ToolStripMenuItem reName;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="itab"></param>
        public TabMenu(ViewAddin.Interfaces.ITabControl itab)
        {
            InitializeComponent();
            this._iTab = itab;
        }

        /// <summary>
        /// 追加ボタンクリック時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void add_Click( object sender, EventArgs e )
        {
            ToolStripMenuItem senderEx = (ToolStripMenuItem)sender;
            // The cast assumes the menu was shown for a TabControl; SourceControl is the control
            // the strip was opened on.
            TabControl pTab = (TabControl)((ContextMenuStrip)senderEx.Owner).SourceControl;
            addTab(pTab);
        }

        /// <summary>
        /// 削除ボタンクリック時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void del_Click( object sender, EventArgs e )
        {
            ToolStripMenuItem senderEx = (ToolStripMenuItem)sender;
            TabControl pTab = (TabControl)((ContextMenuStrip)senderEx.Owner).SourceControl;
            //入力したテキストボックスの数によって処理を分岐（最低でも一つは残すため）
            if( pTab.TabCount > 1 )
            {
                // Only the TabControl's page count is checked here; which page is removed is up to
                // the ITabControl.
                this._iTab.delTabPage();
            }
        }

        /// <summary>
        /// 名称変更ボタンクリック時
        /// </summary>
        private void reName_Click( object sender, EventArgs e )
        {
            ToolStripMenuItem senderEx = (ToolStripMenuItem)sender;
            TabControl pTab = (TabControl)((ContextMenuStrip)senderEx.Owner).SourceControl;
            //ダイアログから新しいタブの名前を入力させて処理を行う
            CommonControl.Dialogs.NameDialog dialog = new CommonControl.Dialogs.NameDialog();
            // The selected page's current name is the dialog's default, so that page must be a
            // TemplatePage. Nothing changes unless the user confirms with OK.
            if( dialog.ShowDialog( this, "タブの名前を入力してください。", ((Addin.Controls.TemplatePage)pTab.SelectedTab).PageName ) == DialogResult.OK )
            {
                this._iTab.reNameTabPage( dialog.InputName );
            }
        }

        public void addTab( TabControl cl )
        {
            //ダイアログから新しいタブの名前を入力させて処理を行う
            CommonControl.Dialogs.NameDialog dialog = new CommonControl.Dialogs.NameDialog();
            // The suggested name is "Template" plus one more than the current tab count, e.g.
            // three tabs give "Template4"; the tab is added only on OK.
            if( dialog.ShowDialog( cl, "タブの名前を入力してください。", "Template" + ( cl.TabCount + 1 ) ) == DialogResult.OK )
            {
                this._iTab.addTabPage( dialog.InputName );
            }
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            this.add = new ToolStripMenuItem();
            this.del = new ToolStripMenuItem();
            this.reName = new ToolStripMenuItem();
            this.SuspendLayout();
            // 
            // add
            // 
            this.add.Name = "add";
            this.add.Size = new System.Drawing.Size( 151, 22 );
            this.add.Text = "新しいタブを追加";
            this.add.Click += new System.EventHandler( this.add_Click );
            // 
            // del
            // 
            this.del.Name = "del";
            this.del.Size = new System.Drawing.Size( 151, 22 );
            this.del.Text = "タブを削除";
            this.del.Click += new System.EventHandler( this.del_Click );
            // 
            // reName
            // 
            this.reName.Name = "reName";
            this.reName.Size = new System.Drawing.Size( 151, 22 );
            this.reName.Text = "名前の変更";
            this.reName.Click += new System.EventHandler( this.reName_Click );
            // 
            // TabMenu
            // 
            this.Items.AddRange( new ToolStripItem[] {
            this.add,
            this.del,
            this.reName} );
            this.Size = new System.Drawing.Size( 152, 70 );
            this.ResumeLayout( false );
        }
    }
}
