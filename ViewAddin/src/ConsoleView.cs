/*
 * Shows console output as one tab per tab name, each tab holding a FormatBox. Once initialize
 * subscribes to the host's ConsoleWrite event, each write finds the page keyed by its tab name or
 * creates it, then replaces that box's text. The context menu's clear item drops every page.
 * settingUpdate re-applies the cached emphasis setting to all boxes when the emphasis panel
 * reports an update.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Addin.Controls;
using Addin.Events;
using Addin.Interfaces;

namespace ViewAddin
{
    public partial class ConsoleView : UserControl, IView
    {
        IHost _host;

        public ConsoleView()
        {
            InitializeComponent();
            this.Dock = DockStyle.Fill;
        }


        #region 各イベントハンドラ
        void _host_ConsoleWrite( object sender, ConsoleWriteEventArg e )
        {
            TabPage tp = null;
            // Pages are looked up by Name, which is set to the tab name when the page is created,
            // so later writes with the same name, e.g. "Build", reach the same page.
            if( consoleTab.TabPages.ContainsKey( e.TabName ) )
            {
                tp = consoleTab.TabPages[ e.TabName ];
            }
            else
            {
                tp = new TabPage( e.TabName );
                tp.Name = e.TabName;
                FormatBox f = new FormatBox( e.Text );
                f.Dock = DockStyle.Fill;
                f.EmphasisSetting = Cache.EditorProfile.EmphasisSetting;
                tp.Controls.Add( f );
                consoleTab.TabPages.Add( tp );
            }
            // The FormatBox is the only control each page gets, so it sits at index 0;
            // settingUpdate relies on the same layout. Assigning Text replaces the earlier output
            // rather than appending to it.
            FormatBox fb = tp.Controls[ 0 ] as FormatBox;
            fb.Text = e.Text;
        }

        private void clear_Click( object sender, EventArgs e )
        {
            // Every page is removed; the next ConsoleWrite for a name creates its page again with
            // a fresh box.
            this.consoleTab.TabPages.Clear();
        }
        #endregion

        #region IView メンバ
        /// <summary>
        /// IView インターフェイスのViewNameプロパティ
        /// </summary>
        public string ViewName
        {
            get { return "コンソール"; }
        }

        /// <summary>
        /// IView インターフェイスのInitializeメソッド
        /// </summary>
        /// <param name="host"></param>
        public void initialize( IHost host )
        {
            this._host = host;
            this._host.ConsoleWrite += new ConsoleWriteEventHandler( _host_ConsoleWrite );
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
            //強調表示の設定を更新
            if( panelName.Equals( typeof( ViewAddin.Panel.EmphasisConfigPanel ).FullName ) )
            {
                // This runs only when the updated panel is EmphasisConfigPanel, matched by its
                // full type name.
                foreach( TabPage tp in this.consoleTab.TabPages )
                {
                    ( tp.Controls[ 0 ] as FormatBox ).EmphasisSetting = Cache.EditorProfile.EmphasisSetting;
                }
            }
        }
        #endregion
    }
}
