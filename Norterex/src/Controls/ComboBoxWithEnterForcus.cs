/*
 * A drop-down combo box whose Enter key moves focus the way Tab does, with Shift+Enter moving
 * backward. The constructor builds a CorrectTextCheker around the control itself. Its CheckText
 * result is consulted on Enter, Shift+Enter, Tab and Shift+Tab to decide whether focus may move
 * on. _lastText holds the last accepted text, which is set through InitText or SetInitText or by
 * each passing check. When a check fails, that text is written back into the box.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace Norterex.Controls
{
    /// <summary>
    /// Comboboxコントロール。
    /// 入力補助付きです。EnterKeyで入力をフォーカスアウトします。
    /// </summary>
    public class ComboBoxWithEnterForcus : System.Windows.Forms.ComboBox, ICorrectTextChecker
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The baseline text that is restored when a check fails. It is null until InitText or
        /// SetInitText sets it or a check passes.
        /// </summary>
        private string _lastText = null;
        /// <summary>
        /// Assigned only in the constructor, so Checker returns the same instance for the life of
        /// the control.
        /// </summary>
        private CorrectTextCheker _checker = null;
 
        #region ヴィジュアルデザイナで生成したコントロール初期化

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        /// <param name="disposing"> をtrueに設定すると、マネージ リソースとアンマネージ リソースの両方が破棄されます。
        /// false に設定すると、アンマネージ リソースだけが破棄されます。</param>
        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null ) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }


        /// <summary>
        /// デザイナ サポートに必要なメソッドです。
        /// このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

        /// <summary>
        /// ComboBoxWithEnterForcusのコンストラクタです。
        /// </summary>
        public ComboBoxWithEnterForcus()
        {
            InitializeComponent ();
            // DropDown style keeps the text editable, so typed text can fail the check and be
            // reverted.
            this.DropDownStyle = ComboBoxStyle.DropDown;
            _checker = new CorrectTextCheker(this);
        }

        #region 修正テキストのインターフェイス(ICorrectTextChecker)実装

        /// <summary>
        ///  初期テキストを取得または設定します。
        /// </summary>
        public string InitText 
        {
            get { return _lastText; }
            // Only records the baseline; unlike SetInitText(string), the displayed text is left
            // unchanged.
            set { _lastText = value; }
        }


        /// <summary>
        ///  現在のテキストを返します。(読み込み専用)
        /// </summary>
        public string CurrentText 
        {
            get { return base.Text; }
        }

        /// <summary>
        /// 入力チェックのインスタンスを返します。(読み込み専用)
        /// </summary>
        public CorrectTextCheker Checker
        {
            get { return _checker; }
        }

        /// <summary>
        /// エラーメッセージを表示するコントロールを返します。(読み込み専用)
        /// </summary>
        public Control ControlForToolTip 
        {
            get { return this; }
        }
        
        /// <summary>
        /// 初期テキストを設定します。
        /// </summary>
        /// <param name="text">テキスト</param>
        public void SetInitText(string text)
        {
            base.Text = text;
            _lastText = text;
        }

        /// <summary>
        /// 現在のテキストを初期テキストに設定します。
        /// </summary>
        public void SetInitText()
        {
            // Takes whatever is shown now as the new baseline, without running the checker.
            _lastText = base.Text;
        }


        #endregion

        #region オーバーライド処理

        /// <summary>
        /// ダイアログ キー入力を処理します。
        /// </summary> 
        protected override bool ProcessDialogKey(System.Windows.Forms.Keys keyData)
        {
            switch(keyData) {
                case Keys.Enter | Keys.Shift :
                if(_checker.CheckText()) { 
                    _lastText = base.Text;
                    // An accepted Shift+Enter is passed on as Shift+Tab, so focus moves to the
                    // previous control.
                    return base.ProcessDialogKey(Keys.Tab|Keys.Shift);
                } else {
                    // On failure the edit is undone back to the last accepted text and selected
                    // for retyping. Returning false skips the base handling, so focus does not
                    // move.
                    base.Text = _lastText;
                    SelectAll();
                    return false;
                }
                
                case Keys.Enter :
                if(_checker.CheckText()) { 
                    _lastText = base.Text;
                    return base.ProcessDialogKey(Keys.Tab);
                } else {
                    base.Text = _lastText;
                    SelectAll();
                    return false;
                }

                case Keys.Tab | Keys.Shift :
                case Keys.Tab :
                if(_checker.CheckText()) {
                    _lastText = base.Text;
                    // Tab keys go through the same check, so the baseline and revert rules match
                    // Enter. The original key is passed on unchanged.
                    return base.ProcessDialogKey(keyData);
                } else {
                    base.Text = _lastText;
                    SelectAll();
                    return false;
                }
                 
                default :
                return base.ProcessDialogKey(keyData);
            }
        }

        #endregion
    }
}
