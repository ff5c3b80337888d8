/*
 * Options dialog that gathers settings panels from the core assembly and from each view's
 * assembly, then pushes saved settings out to the views and the main form. OK and Apply both tell
 * the current panel to save and then call viewSetting, which notifies every view and then the form
 * with the panel's full name. The isUpdate flag gates that notification: it starts true, is
 * cleared after each push and is set again whenever the selected panel reports a value change.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

using Addin.Interfaces;

using CommonControl.Dialogs;
using CommonControl.Dialogs.Option.Events;

namespace Plantilla.Dialogs
{
    /// <summary>
    /// オプションダイアログの実装です。
    /// </summary>
    public class OptionDialog : BaseOptionDialog
    {
        /// <summary>
        /// ビューのディクショナリです。
        /// </summary>
        private Dictionary<string, IView> _views;
        /// <summary>
        /// ビューのディクショナリです。
        /// </summary>
        public Dictionary<string, IView> Views
        {
            get { return _views; }
            set { _views = value; }
        }

        /// <summary>
        /// パースペクティブフォームです。
        /// </summary>
        private PerspectiveForm _form;
        /// <summary>
        /// パースペクティブフォームです。
        /// </summary>
        public PerspectiveForm Form
        {
            get { return _form; }
            set { _form = value; }
        }

        /// <summary>
        /// 設定アップデートの有無を保持します。
        /// </summary>
        private bool isUpdate = true;

        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private IContainer components;

        /// <summary>
        /// コンストラクタです。
        /// </summary>
        /// <param name="form">パースペクティブフォームを指定します。</param>
        /// <param name="views">ビューのディクショナリを指定します。</param>
        public OptionDialog(
            PerspectiveForm form, 
            Dictionary<string,IView> views)
        {
            // Designer setup wires the tree's AfterSelect and the OK and Apply clicks before any
            // content is loaded.
            InitializeComponent();
            
            //フォームをセットします。
            _form = form;

            //コア側の設定項目を初期化します。
            InitContents(Assembly.GetExecutingAssembly());

            // views must not be null, since its Values are read here before the dictionary is
            // stored in _views.
            foreach (IView view in views.Values)
            {
                // コンテンツを追加します。
                AddContents(view.getAssembly(), "9.ビューごとの設定;" + view.ViewName);
            }

            //ビューを保持します。
            _views = views;
        }

        /// <summary>
        /// OptionPanelの選択項目の値が変更された際に
        /// 発生するイベント処理です。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _panel_ItemValueChange(object sender, 
            ItemValueChangeEventArg e)
        {
            // Re-arms viewSetting so the next OK or Apply notifies the views again.
            this.isUpdate = true;
        }
        /// <summary>
        /// OKボタンがクリックされた時に発生するイベントの処理です。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void okbtn_Click(object sender, EventArgs e)
        {
            // The panel writes its values before viewSetting runs, so the notifications follow the
            // write.
            _panel.saveConfig();
            viewSetting();
            this.Close();
        }
        /// <summary>
        /// Applyボタンがクリックされた時に発生するイベントの処理です。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void applybtn_Click(object sender, EventArgs e)
        {
            _panel.saveConfig();
            viewSetting();
        }

        /// <summary>
        /// 選択項目が変更された時に発生するイベントの処理です。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void contentsList_AfterSelect(object sender, 
            TreeViewEventArgs e)
        {
            if (this._panel != null)
            {
                // Hooks the value-change event on whatever panel is current after the selection;
                // selecting the same panel again adds another subscription, which only sets the
                // same flag.
                this._panel.ItemValueChange +=
                    new CommonControl.Dialogs.Option.Intefaces.ItemValueChangeEventHandler(this._panel_ItemValueChange);
            }
        }

        private void viewSetting()
        {
            // Example: open the dialog and press Apply twice without edits; the first press
            // notifies the views because isUpdate starts true, and the second returns here.
            if (!this.isUpdate)
            {
                return;
            }
            this.isUpdate=false;
            // Views are notified before the form, each with the full name of the current panel
            // rather than a list of changed items.
            foreach (IView view in _views.Values)
            {
                // ビューの設定を行います。
                view.settingUpdate(this._panel.PanelFullName);
            }

            // フォームの設定を行います。
            this._form.settingUpdate(this._panel.PanelFullName);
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
            this.SuspendLayout();
            // 
            // contentsList
            // 
            this.contentsList.LineColor = Color.Black;
            this.contentsList.Size = new Size(148, 248);
            this.contentsList.AfterSelect += new TreeViewEventHandler(this.contentsList_AfterSelect);
            // 
            // contentsLabel
            // 
            this.contentsLabel.FlatStyle = FlatStyle.Flat;
            this.contentsLabel.Location = new Point(162, 24);
            this.contentsLabel.Size = new Size(300, 15);
            // 
            // basePanel
            // 
            this.basePanel.Location = new Point(162, 42);
            this.basePanel.Size = new Size(300, 230);
            // 
            // btnOk
            // 
            this.btnOk.Location = new Point(234, 286);
            this.btnOk.Click += new EventHandler(this.okbtn_Click);
            // 
            // btnApply
            // 
            this.btnApply.Location = new Point(312, 286);
            this.btnApply.Click += new EventHandler(this.applybtn_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new Point(390, 286);
            // 
            // OptionDialog
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(480, 342);
            this.Name = "OptionDialog";
            this.Text = "オプション";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
