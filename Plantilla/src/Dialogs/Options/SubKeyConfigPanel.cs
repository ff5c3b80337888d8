/*
 * Options panel that registers or removes a file association for the .ilp extension under
 * HKEY_CLASSES_ROOT. loadConfig shows a notice and ticks the checkbox only when the extension
 * key's default value equals the product name, and saveConfig then writes the full association
 * when the box is ticked and deletes it otherwise. The fields below hold every registry value
 * written, derived from the running executable's path and the application's product name.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.Win32;

using CommonControl.Dialogs.Option;
using CommonControl.Dialogs.Option.Intefaces;
using CommonControl.Common;

namespace Plantilla.Dialogs.Options
{
    /// <summary>
    /// サブキーの設定Panelです。
    /// </summary>
    class SubKeyConfigPanel : BaseOptionPanel, IOptionPanel
    {
        #region 実行ファイルの関連付け設定用変数定義

        /// <summary>
        /// ファイルに設定されるアイコンのインデックス番号。
        /// </summary>
        private int iconIndex = 0;

        /// <summary>
        /// アイコンのファイルパス。
        /// </summary>
        private string iconPath = System.Windows.Forms.Application.ExecutablePath;

        /// <summary>
        /// アプリケーションを起動するコマンド。
        /// </summary>
        private string commandline = "\"" + Application.ExecutablePath + "\" \"%1\"";

        /// <summary>
        /// 関連づける拡張子。
        /// </summary>
        private string extension = ".ilp";

        /// <summary>
        /// アプリケーションの種類。
        /// </summary>
        private string fileType = Application.ProductName;

        /// <summary>
        /// アプリケーションの説明。
        /// </summary>
        private string description = "IL設定ファイル";

        /// <summary>
        /// 動詞(ex.開く:open)。
        /// </summary>
        private string verb = "open";

        /// <summary>
        /// 動詞の説明。
        /// </summary>
        private string verb_description = "ILで開く(&O)";

        #endregion

        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private IContainer components;

        /// <summary>
        /// 関連付けを行うかどうかのチェックボックスです。
        /// </summary>
        private CheckBox subkey;

        /// <summary>
        /// 注意書きのラベルです。
        /// </summary>
        private Label label2;

        /// <summary>
        /// コンストラクタです。
        /// </summary>
        public SubKeyConfigPanel()
        {
            InitializeComponent();
        }

        #region IOptionPanelメンバー
        /// <summary>
        /// コンテンツのラベルを取得する為のプロパティです。
        /// </summary>
        public string ContentsLabel
        {
            get { return "関連付けの設定を行います。"; }
        }
        /// <summary>
        /// パネル名を取得する為のプロパティです。
        /// </summary>
        public string PanelName
        {
            get { return "2.関連付け"; }
        }
        /// <summary>
        /// パネルのフルネームを取得する為のプロパティです。
        /// </summary>
        public string PanelFullName
        {
            // Returns the type's full name, which OptionDialog passes to each view's settingUpdate
            // when this panel is current.
            get { return typeof(SubKeyConfigPanel).FullName; }
        }
        /// <summary>
        /// 親ダイアログです。
        /// </summary>
        private object _parentDialog;
        /// <summary>
        /// 親ダイアログを取得する為のプロパティです。
        /// </summary>
        public object ParentDialog
        {
            get { return _parentDialog; }
            set { _parentDialog = value; }
        }

        /// <summary>
        /// 設定を保存する処理です。
        /// </summary>
        public void saveConfig()
        {
            // Runs on every OK or Apply while this panel is current, so an unticked box deletes
            // the keys even if they were never written; delSubKey tolerates missing keys.
            if (subkey.Checked)
            {
                this.addSubKey();
                return;
            }
            this.delSubKey();
        }

        /// <summary>
        /// オプションパネルが表示される時に、
        /// パネルに設定を反映する処理です。
        /// </summary>
        public void loadConfig()
        {
            this.label2.Text 
                = "ファイルの関連付けは、レジストリに登録されます\n" 
                + "プログラムを削除する前に\n" 
                + "関連付けを外すように気を付けてください"; 

            // 現在の関連付けの状態をレジストリから読み込みます。
            using (RegistryKey rkey = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(extension))
            {
                // GetValue returns null for a missing default value, so Equals yields false and
                // the box stays clear; only an exact match with the product name counts as
                // associated.
                this.subkey.Checked = rkey != null && fileType.Equals(rkey.GetValue(""));
            }

            base.InitializeControl();
        }

        /// <summary>
        /// 選択項目が変更された時のイベントです。
        /// </summary>
        event SelectedItemChangeEventHandler IOptionPanel.SelectedItemChange
        {
            // Explicit interface events forward to the base class events, so subscribers attached
            // through IOptionPanel land on the same handler list as the base.
            add { base.SelectedItemChange += value; }
            remove { base.SelectedItemChange -= value; }
        }

        /// <summary>
        /// 項目の値が変更された時のイベントです。
        /// </summary>
        event ItemValueChangeEventHandler IOptionPanel.ItemValueChange
        {
            add { base.ItemValueChange += value; }
            remove { base.ItemValueChange -= value; }
        }
        #endregion

        /// <summary>
        /// レジストリに自身の情報を登録します。
        /// サブキーに記入できます。
        /// </summary>
        private void addSubKey()
        {
            // レジストリに拡張子(.ilp)の
            // 名前を割り当てます。
            RegistryKey rkey
                =
                Microsoft.Win32.Registry.ClassesRoot.CreateSubKey(extension);

            // 既定値を拡張子の名前で登録します。
            rkey.SetValue("", fileType);
            // The extension key's default value names the file type key created next, and
            // loadConfig compares exactly this value.
            rkey.Close();

            // ファイルの動作内容を指定します。
            rkey = Microsoft.Win32.Registry.ClassesRoot.CreateSubKey(fileType);

            // 既定値にアプリの説明を記入します。
            rkey.SetValue("", description);

            // ダブルクリック時の処理を
            // コマンドラインに登録します。
            rkey = rkey.CreateSubKey(@"shell\" + verb);

            // 既定値に説明を記入します。
            rkey.SetValue("", verb_description);

            // ダブルクリック時のコマンドラインを登録します。
            rkey = rkey.CreateSubKey("command");

            // 既定値にコマンドラインを記入します。
            rkey.SetValue("", commandline);
            // After the three CreateSubKey steps rkey refers to fileType\shell\open\command, and
            // the shell substitutes the opened file's path for %1 in the quoted command line.
            rkey.Close();

            // アイコンの設定を行います。
            rkey = Microsoft.Win32.Registry.ClassesRoot.CreateSubKey(
                fileType + @"\DefaultIcon");

            // アイコンを設定します。
            rkey.SetValue("", 
                iconPath + "," + iconIndex.ToString());
            // DefaultIcon takes the form path,index, here the executable path followed by ,0 so
            // the first icon in the executable is used.
            rkey.Close();
        }

        /// <summary>
        /// レジストリから自身の情報を削除します。
        /// サブキーを無くすことができます。
        /// </summary>
        private void delSubKey()
        {
            // サブキーを削除
            Microsoft.Win32.Registry.ClassesRoot.DeleteSubKeyTree(extension, false);
            // Passing false lets each delete succeed silently when the key is absent; the
            // extension key goes first, then the file type key with its shell and DefaultIcon
            // subkeys.
            Microsoft.Win32.Registry.ClassesRoot.DeleteSubKeyTree(fileType, false);
        }

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。
        /// </summary>
        private void InitializeComponent()
        {
            this.subkey = new CheckBox();
            this.label2 = new Label();
            this.SuspendLayout();
            // 
            // subkey
            // 
            this.subkey.AutoSize = true;
            this.subkey.Location = new Point(61, 35);
            this.subkey.Name = "subkey";
            this.subkey.Size = new Size(156, 16);
            this.subkey.TabIndex = 2;
            this.subkey.Text = ".ilpファイルの関連付けを行う";
            this.subkey.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BorderStyle = BorderStyle.Fixed3D;
            this.label2.Location = new Point(22, 73);
            this.label2.Name = "label2";
            this.label2.Size = new Size(2, 14);
            this.label2.TabIndex = 3;
            // 
            // SubKeyConfigPanel
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.subkey);
            this.Name = "SubKeyConfigPanel";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
