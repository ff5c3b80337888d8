/*
 * Base for option panels. It raises ItemValueChange when any hooked child control's value changes,
 * and SelectedItemChange when a derived panel reports the description of a newly selected item.
 * Derived panels call InitializeControl once their controls exist and their settings are loaded,
 * so loading values fires no change events. ParentDialog only stores whatever the dialog assigns.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using CommonControl.Dialogs.Option.Events;
using CommonControl.Dialogs.Option.Intefaces;

namespace CommonControl.Dialogs.Option
{
    /// <summary>
    /// オプションパネルの基底クラスです。ツールチップと、値の変更・選択項目の変更のイベントを持ちます。
    /// </summary>
    public class BaseOptionPanel : UserControl
    {
        /// <summary>必要なデザイナ変数です。</summary>
        private IContainer components;

        /// <summary>各項目の説明を持つツールチップです。</summary>
        protected ToolTip toolTip;

        /// <summary>親ダイアログです。</summary>
        private object _parentDialog;
        public object ParentDialog
        {
            get { return _parentDialog; }
            set { _parentDialog = value; }
        }

        public event SelectedItemChangeEventHandler SelectedItemChange;
        public event ItemValueChangeEventHandler ItemValueChange;

        public BaseOptionPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 子コントロールの値の変更で ItemValueChange が発生するようにします。
        /// 設定を読み込んだ後に呼ぶので、読み込みでは発生しません。
        /// </summary>
        protected void InitializeControl()
        {
            // Each call subscribes the handlers again, so after two calls one edit raises
            // ItemValueChange twice.
            hookControls(this.Controls);
        }

        private void hookControls(Control.ControlCollection controls)
        {
            foreach (Control c in controls)
            {
                // Only these control kinds are watched. Choosing a radio button raises the event
                // twice, once for the button that clears and once for the one that checks.
                if (c is CheckBox) ((CheckBox)c).CheckedChanged += new EventHandler(control_ValueChanged);
                else if (c is RadioButton) ((RadioButton)c).CheckedChanged += new EventHandler(control_ValueChanged);
                else if (c is TextBoxBase) c.TextChanged += new EventHandler(control_ValueChanged);
                else if (c is ComboBox) ((ComboBox)c).SelectedIndexChanged += new EventHandler(control_ValueChanged);
                else if (c is NumericUpDown) ((NumericUpDown)c).ValueChanged += new EventHandler(control_ValueChanged);
                // Recurses into every control, hooked or not, so controls inside group boxes or
                // nested panels are covered too.
                hookControls(c.Controls);
            }
        }

        private void control_ValueChanged(object sender, EventArgs e)
        {
            OnItemValueChange();
        }

        protected void OnItemValueChange()
        {
            // With no subscriber the event field is null, so nothing is raised.
            if (ItemValueChange != null)
            {
                ItemValueChange(this, new ItemValueChangeEventArg());
            }
        }

        protected void OnSelectedItemChange(string description)
        {
            // The dialog's handler writes description into its bottom label.
            if (SelectedItemChange != null)
            {
                SelectedItemChange(this, description);
            }
        }

        /// <summary>使用中のリソースをすべてクリーンアップします。</summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>デザイナ サポートに必要なメソッドです。</summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.toolTip = new ToolTip(this.components);
            this.SuspendLayout();
            // 
            // BaseOptionPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Name = "BaseOptionPanel";
            this.Size = new System.Drawing.Size(300, 230);
            this.ResumeLayout(false);
        }
    }
}
