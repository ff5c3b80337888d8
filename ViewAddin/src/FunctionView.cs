/*
 * Lists the functions offered by IFunction add-ins in a two-column details view of signature and
 * description. initialize finds the add-ins in the startup folder and registers each instance with
 * the host. It then adds one row per marked member, tagging the row with the add-in's FncName.
 * Double-clicking a row raises ItemClick with a "${name.signature}" snippet, and ItemList gives
 * the rows as "name.method" strings.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Addin.Events;
using Addin.Interfaces;
using System.Reflection;
using Addin.Utilitys;

namespace ViewAddin
{
    /// <summary>
    /// アドインで提供されている関数の一覧を表示する
    /// </summary>
    public partial class FunctionView : ListView, IView, IItem
    {
        public FunctionView()
        {
            InitializeComponent();
            this.Dock = DockStyle.Fill;
        }

        private void FunctionView_DoubleClick( object sender, EventArgs e )
        {
            // Builds "${" + tag + "." + row text + "}", so tag "Str" and text "Upper(s)" give
            // "${Str.Upper(s)}". The braces are passed as arguments because literal braces in the
            // format string would be read as placeholders.
            this.ItemClick( this, new ItemClickEventArg( string.Format( "${0}{1}.{2}{3}", "{", this.SelectedItems[ 0 ].Tag, this.SelectedItems[ 0 ].Text, "}" ) ) );
        }

        private System.Collections.Generic.List<string[]> getFunctionAttribute( Type t )
        {
            System.Collections.Generic.List<string[]> l = new System.Collections.Generic.List<string[]>();
            // Only public instance members declared on the type itself are scanned; inherited
            // members are left out.
            MemberInfo[] members = t.GetMembers( BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly );
            Attribute[] attrs;
            CommonLibrary.Attrbutes.FunctionAttribute attr;
            foreach( MemberInfo mi in members )
            {
                attrs = Attribute.GetCustomAttributes( mi, typeof( CommonLibrary.Attrbutes.FunctionAttribute ), false );
                // A member is listed only when it carries exactly one FunctionAttribute.
                if( attrs.Length == 1 )
                {
                    attr = attrs[ 0 ] as CommonLibrary.Attrbutes.FunctionAttribute;
                    // The two strings fill the two columns in order: the member name with the
                    // attribute's Parameter in parentheses, then the Description.
                    l.Add( new string[]{ mi.Name+"("+attr.Parameter+")",
                                         attr.Description } );
                }
            }
            return l;
        }
        /// <summary>
        /// 関数文字列を整形する
        /// </summary>
        /// <param name="arg0"></param>
        /// <param name="arg1"></param>
        /// <returns></returns>
        private string functionFormat( string arg0, string arg1 )
        {
            // Cuts the row text at its first "(" and puts the tag in front, so "Str" and
            // "Upper(s)" give "Str.Upper". Every row text built by getFunctionAttribute contains
            // "(", so IndexOf finds it.
            return string.Format( "{0}.{1}", arg0, arg1.Substring( 0, arg1.IndexOf( "(" ) ) );
        }

        #region IView メンバ
        /// <summary>
        /// IView インターフェイスのViewNameプロパティ
        /// </summary>
        public string ViewName
        {
            get { return "関数"; }
        }

        /// <summary>
        /// IView インターフェイスのInitializeメソッド
        /// </summary>
        /// <param name="host"></param>
        public void initialize( IHost host )
        {
            string startupPath = System.Windows.Forms.Application.StartupPath;
            //使用できる関数をアドインから探してホストに登録する
            AddinInfo[] retArray = AddinInfo.FindAddins( startupPath, typeof( IFunction ).FullName );
            // A null result from FindAddins is treated as no add-ins.
            for( int i = 0; retArray != null && i < retArray.Length; i++ )
            {
                IFunction func = (IFunction)retArray[ i ].CreateInstance();
                host.addFunction( func );
                foreach( string[] attr in getFunctionAttribute( func.GetType() ) )
                {
                    this.Items.Add( new ListViewItem( attr, -1 ) );
                    // The tag set on the row just added names its add-in, and both the
                    // double-click snippet and ItemList read it.
                    this.Items[ this.Items.Count - 1 ].Tag = func.FncName;
                }
            }

            foreach( ColumnHeader ch in this.Columns )
            {
                // A width of -1 sizes each column to its widest item.
                ch.Width = -1;
            }
            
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

        /// <summary>
        /// IItem インターフェイスの ItemList プロパティ
        /// </summary>
        public List<string> ItemList
        {
            get
            {
                List<string> l = new List<string>();
                foreach( ListViewItem lvi in this.Items )
                {
                    l.Add( functionFormat( lvi.Tag as string, lvi.Text ) );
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
        /// 文字列をクリックされた時のイベント
        /// </summary>
        public event ItemClickEventHandler ItemClick;

        #endregion
    }
}
