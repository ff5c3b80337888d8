/*
 * A sample add-in that offers its host a fixed two-row table named "name", with columns Name and
 * Age. The host must call initialize before loadConfig, because loadConfig registers this control
 * with the stored host under the table's name. saveConfig stores nothing.
 */
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using Addin.Interfaces;

namespace ItemAddin
{
    /// <summary>
    /// 例: データ項目 "name" (列 Name, Age) をホストに渡すアドイン
    /// </summary>
    public class NameItem : UserControl, IView, IDBSource
    {
        private IHost _host;
        private DataTable _table;

        public NameItem()
        {
            _table = new DataTable("name");
            _table.Columns.Add("Name");
            _table.Columns.Add("Age");
            _table.Rows.Add("Taro", "20");
            _table.Rows.Add("Hanako", "22");
        }

        public string ViewName { get { return "名前"; } }

        public void initialize(IHost host) { _host = host; }

        public string saveConfig() { return ""; }

        public void loadConfig(string config) { _host.addItem(_table.TableName, this); }

        public void settingUpdate(string panelName) { }

        public Assembly getAssembly() { return null; }

        public DataTable DataSource { get { return _table; } }

        public string TableName { get { return _table.TableName; } }
    }
}
