/*
 * Option panel for the application's basic settings: up to five perspective names in an editable
 * list and one of three screen styles. loadConfig fills the controls from Cache.Profile.AppConfig,
 * takes the name list from perspectiveList.Tag, pads the list to five rows and then calls
 * InitializeControl. saveConfig works the other way: it puts the non-empty names in the Tag before
 * PropertyControl.save runs, and it writes the chosen style to Cache.Profile.Style. The
 * radio-button handler keeps _style in step with the selection. The list's Validating handler
 * rejects a list that holds no name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using CommonControl.Dialogs.Option.Intefaces;
using CommonControl.Dialogs.Option;
using Property;
using SDockBayStyle = Plantilla.PerspectiveForm.SDockBayStyle;

namespace Plantilla.Dialogs.Options
{
    /// <summary>IOptionPanelを実装したパネル</summary>
    public partial class AppConfigPanel : BaseOptionPanel, IOptionPanel
    {
        /// <summary>画面スタイル</summary>
        private SDockBayStyle _style;

        #region IOptionPanel メンバ

        /// <summary>パネルの説明プロパティ</summary>
        public string ContentsLabel
        {
            get { return "アプリケーションの設定を行います。"; }
        }

        /// <summary>パネルの名称プロパティ</summary>
        public string PanelName
        {
            get { return "1.基本設定"; }
        }

        /// <summary>パネルの名称プロパティ</summary>
        public string PanelFullName
        {
            // Returns the namespace-qualified type name, Plantilla.Dialogs.Options.AppConfigPanel.
            get { return typeof(AppConfigPanel).FullName; }
        }

        /// <summary>親ダイアログ</summary>
        private Object _parentDialog;
        public object ParentDialog
        {
            get { return _parentDialog; }
            set { _parentDialog = value; }
        }

        #endregion

        /// <summary> コンストラクタ </summary>
        public AppConfigPanel()
        {
            InitializeComponent();

        }

        /// <summary> オプション項目を保存します </summary>
        public void saveConfig()
        {
            // Blank rows are skipped, so the saved list holds only the typed names in display
            // order; rows "A", "", "B", "", "" are saved as [A, B].
            List<string> tag = new List<string>();
            // パースペクティブの情報
            foreach (ListViewItem lvi in perspectiveList.Items)
            {
                if (!String.IsNullOrEmpty(lvi.Text))
                {
                    // 保存しておく
                    tag.Add(lvi.Text);
                }
            }
            // The names are placed in the Tag ahead of PropertyControl.save, mirroring loadConfig,
            // which reads them from this Tag after PropertyControl.load.
            perspectiveList.Tag = tag;

            // 項目設定アプリケーション設定
            Cache.Profile.AppConfig = PropertyControl.save(this, Cache.Profile.AppConfig);
            // 画面スタイル
            Cache.Profile.Style = _style;

        }

        /// <summary> オプション項目を読み込みます </summary>
        public void loadConfig()
        {
            // 項目設定
            PropertyControl.load(this, Cache.Profile.AppConfig);

            // パースペクティブの情報
            List<String> tag = perspectiveList.Tag as List<string>;

            // With a saved list of two names, two rows are added here and the loop below adds
            // three blank rows, giving five editable rows; a null Tag or one that is not a string
            // list leaves only blanks.
            int i = 0;
            if (tag != null)
            {
                for (; i < tag.Count; i++)
                {
                    perspectiveList.Items.Add(tag[i]);
                }
            }

            // 残りの空行を用意
            while (perspectiveList.Items.Count < 5)
            {
                perspectiveList.Items.Add("");
            }

            // 親クラスを初期化
            InitializeControl();
        }

        /// <summary>CheckBoxが変更されたとき</summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベント引数</param>
        private void common_CheckedChanged(object sender, EventArgs e)
        {
            // All three buttons are checked rather than the sender, so both the uncheck and the
            // check event of one switch leave _style on the selected style; if none is checked,
            // _style keeps its last value.
            if (chkDefault.Checked)
            {
                _style = SDockBayStyle.Default;
            }
            if (chkBlackAndBlack.Checked)
            {
                _style = SDockBayStyle.BlackAndBlack;
            }
            if (chkSilverAndCiolet.Checked)
            {
                _style = SDockBayStyle.SilverAndViolet;
            }
        }

        /// <summary>入力の検証</summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベント引数</param>
        private void perspectiveList_Validating(object sender, CancelEventArgs e)
        {
            // Passes as soon as one row has text and reports the change; only a fully blank list
            // is rejected.
            foreach (ListViewItem lvi in perspectiveList.Items)
            {
                if (!String.IsNullOrEmpty(lvi.Text))
                {
                    // 最低一つはリストビューが入力されていた場合によかったです。
                    OnItemValueChange();
                    return;
                }
            }
            MessageBox.Show("一つは入力して下さい。", "入力エラー");
            // Cancelling keeps focus in the list until a name is entered.
            e.Cancel = true;
        }

        /// <summary>コントロールが入力されたとき</summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベント引数</param>
        private void perspectiveList_Enter(object sender, EventArgs e)
        {
            // Hands the tooltip text of the entered control to OnSelectedItemChange.
            OnSelectedItemChange(toolTip.GetToolTip(sender as Control));
        }

        /// <summary>コントロールが入力されたとき</summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベント引数</param>
        private void groupBox1_Enter(object sender, EventArgs e)
        {
            OnSelectedItemChange(toolTip.GetToolTip(sender as Control));
        }
    }

}
