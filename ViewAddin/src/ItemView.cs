/*
 * Shows data sources as a tree: each root node is named after a source, and its children are that
 * source's column captions. The host's ItemChange event, subscribed in initialize, adds, replaces
 * or removes a root. Double-clicking a node raises ItemClick with a template snippet built from
 * that node. ItemList gives one "${source.column}" string per child node.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Addin.Events;
using Addin.Interfaces;
using System.Reflection;

namespace ViewAddin
{
    /// <summary>
    /// アイテムビュー（登録文字列を表示する）
    /// </summary>
    public partial class ItemView : TreeView, IView, IItem
    {
        private IHost _host;

        public ItemView()
        {
            InitializeComponent();
            this.Dock = DockStyle.Fill;
        }

        #region 各イベントハンドラ
        void _host_ItemChange( object sender, ItemChangeEventArg e )
        {
            // BeginUpdate and EndUpdate keep the tree from redrawing while it is rebuilt.
            BeginUpdate();
            // A non-null DBSource adds or refreshes the source; a null one means only the removal
            // runs.
            if( e.DBSource != null )
            {
                if( Nodes.ContainsKey( e.DBName ) )
                {
                    // The old node is removed first, so a refreshed source is rebuilt from its
                    // current columns rather than keeping old children or adding a second node
                    // with the same key.
                    Nodes.RemoveByKey( e.DBName );
                }
                // Key and text are both the source name; e.g. "Users" with columns Id and Name
                // gives a root "Users" with children "Id" and "Name".
                Nodes.Add( e.DBName, e.DBName );
                foreach( DataColumn column in e.DBSource.DataSource.Columns )
                {
                    Nodes[ e.DBName ].Nodes.Add( column.Caption );
                }
            }
            else
            {
                if( Nodes.ContainsKey( e.DBName ) )
                {
                    Nodes.RemoveByKey( e.DBName );
                }
            }
            EndUpdate();
            ExpandAll();
        }

        private void ItemView_DoubleClick( object sender, EventArgs e )
        {
            // Without a selected node there is nothing to insert.
            if( SelectedNode == null )
            {
                return;
            }
            // A node with a parent is a column, so parent "Users" and child "Name" give
            // "${Users.Name}". A root gives a loop block: "#foreach ($Users in ${UsersList}) ", a
            // newline, then "#end" and another newline.
            if( SelectedNode.Parent != null )
            {
                //NodeがDBタイプの場合の処理
                this.ItemClick( this, new ItemClickEventArg( string.Format( "${0}{1}.{2}{3}", "{", SelectedNode.Parent.Text, SelectedNode.Text, "}" ) ) );
            }
            else
            {
                //Nodeがデータソースタイプの場合の処理
                this.ItemClick( this, new ItemClickEventArg( string.Format( "#foreach (${0} in ${1}{2}List{3}) \n#end\n", SelectedNode.Text, "{", SelectedNode.Text, "}" ) ) );
                // Re-expands the whole tree after the double-click, matching the state
                // _host_ItemChange leaves.
                this.ExpandAll();
            }
        }
        #endregion

        #region IView メンバ
        /// <summary>
        /// IView インターフェイスのViewNameプロパティ
        /// </summary>
        public string ViewName
        {
            get { return "アイテム"; }
        }

        /// <summary>
        /// IView インターフェイスのInitializeメソッド
        /// </summary>
        /// <param name="host"></param>
        public void initialize( IHost host )
        {
            this._host = host;
            // No source reaches the tree until initialize runs.
            this._host.ItemChange += new ItemChangeEventHandler( _host_ItemChange );
        }

        /// <summary>
        /// IView インターフェイスのsaveConfigメソッド
        /// </summary>
        /// <returns>コンフィグ情報を文字列で返す</returns>
        public string saveConfig()
        {
            return "";
        }

        /// <summary>
        /// IView インターフェイスのloadConfigメソッド
        /// </summary>
        /// <param name="config">コンフィグ用文字列</param>
        public void loadConfig( string config )
        {
        }

        /// <summary>
        /// IView インターフェイスのgetAssemblyメソッド
        /// </summary>
        /// <returns></returns>
        public Assembly getAssembly()
        {
            return null;
        }

        /// <summary>
        /// IView インターフェイスのsettingUpdateメソッド
        /// </summary>
        /// <param name="panelName">更新を行ったパネル名</param>
        public void settingUpdate( string panelName )
        {

        }
        #endregion



        #region IItem メンバ

        public event ItemClickEventHandler ItemClick;


        /// <summary>
        /// IItem インターフェイスの ItemList プロパティ
        /// </summary>
        public List<string> ItemList
        {
            get
            {
                List<string> l = new List<string>();
                // Each top-level node adds one entry per child, e.g. root "Users" with "Id" and
                // "Name" gives "${Users.Id}" and "${Users.Name}".
                foreach( TreeNode tn in this.Nodes )
                {
                    if( tn.Parent != null )
                    {
                        l.Add( itemFormat( tn.Parent.Text, tn.Text ) );
                    }
                    else
                    {
                        foreach( TreeNode childTn in tn.Nodes ) 
                        {
                            l.Add( itemFormat( tn.Text, childTn.Text ) );
                        }
                    }
                }
                return l;
            }
        }

        /// <summary>
        /// IItem インターフェイスの ItemName プロパティ
        /// </summary>
        public string ItemName
        {
            get { return this.ViewName; }
        }

        /// <summary>
        /// アイテム文字列を整形する
        /// </summary>
        /// <param name="arg0"></param>
        /// <param name="arg1"></param>
        /// <returns></returns>
        private string itemFormat( string arg0, string arg1 )
        {
            // The braces are passed as arguments because literal braces in the format string would
            // be read as placeholders.
            return string.Format( "${0}{1}.{2}{3}", "{", arg0, arg1, "}" );
        }

        #endregion
    }
}
