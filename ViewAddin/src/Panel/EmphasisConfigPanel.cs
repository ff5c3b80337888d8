/*
 * Option panel that edits the emphasis setting in a property grid. loadConfig binds a clone of the
 * cached setting, so edits stay off the profile, and saveConfig writes that clone back into
 * Cache.EditorProfile. loadConfig has to run first, or the field is still null. Grid edits are
 * reported through the base panel's item value change notification.
 */
using System.Windows.Forms;
using Addin.Utilitys;

namespace ViewAddin.Panel
{
    public partial class EmphasisConfigPanel : CommonControl.Dialogs.Option.BaseOptionPanel,
                                               CommonControl.Dialogs.Option.Intefaces.IOptionPanel
    {
        private EmphasisSetting _emphasisSetting = null;

        public EmphasisConfigPanel()
        {
            InitializeComponent();
            base.InitializeControl();
        }

        #region IOptionPanel メンバ
        public string ContentsLabel
        {
            get { return "エディタビューに関する設定を行います。"; }
        }

        public string PanelName
        {
            get { return ""; }
        }

        public string PanelFullName
        {
            // ConsoleView.settingUpdate compares the updated panel's name against this full type
            // name.
            get { return typeof( EmphasisConfigPanel ).FullName; }
        }

        public void saveConfig()
        {
            Cache.EditorProfile.EmphasisSetting = this._emphasisSetting;
        }

        public void loadConfig()
        {
            this._emphasisSetting = Cache.EditorProfile.EmphasisSetting.Clone() as EmphasisSetting;
            this.propertyGridEx1.SelectedObject = this._emphasisSetting;
        }

        #endregion

        #region IOptionPanel メンバ


        /// <summary>
        /// The explicit interface events forward subscriptions to the base panel's events of the
        /// same name.
        /// </summary>
        event CommonControl.Dialogs.Option.Intefaces.SelectedItemChangeEventHandler CommonControl.Dialogs.Option.Intefaces.IOptionPanel.SelectedItemChange
        {
            add { this.SelectedItemChange += value; }
            remove { this.SelectedItemChange -= value; }
        }

        event CommonControl.Dialogs.Option.Intefaces.ItemValueChangeEventHandler CommonControl.Dialogs.Option.Intefaces.IOptionPanel.ItemValueChange
        {
            add { this.ItemValueChange += value; }
            remove { this.ItemValueChange -= value; }
        }

        #endregion

        #region 各コントロールのイベントハンドラ
        private void propertyGridEx1_PropertyValueChanged( object s, PropertyValueChangedEventArgs e )
        {
            // Tells listeners that a value changed; the change reaches the profile only if
            // saveConfig runs later.
            this.OnItemValueChange();
        }
        #endregion
    }
}
