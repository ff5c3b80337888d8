/*
 * Wraps a Footy2 text editor in a user control that highlights template syntax and reports edit
 * state to observers. Text given before the editor exists waits in the editor's Tag.
 * textEditor_Load copies it in and marks the control as loaded. From then on emphasis, which
 * returns early before that point, can apply comment, VTL directive, user keyword and ${...}
 * rules, plus colors and font from EmphasisSetting. Editor change events become change or
 * preservation notifications depending on IsEdited, while resetChenged lets a parent push a reset
 * down. The context menu items call the same public Cut, Copy, Paste, SelectAll, Undo and Redo
 * methods that outside callers use.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Addin.Controls;
using Addin.Utilitys;
using ManagedFooty2;
using CommonControl.Change.Interfaces;


namespace Addin.Controls
{
	public class FormatBox : System.Windows.Forms.UserControl,IChangeObserver,IChangeSubject
	{
        #region フィールド

        /// <summary>
        /// Replaced as a whole through the EmphasisSetting property; the default instance gives
        /// emphasis something to read before any setting is assigned.
        /// </summary>
        private EmphasisSetting _emphasisSetting = new EmphasisSetting();
        /// <summary>
        /// Set by textEditor_Load; until then emphasis does nothing, so a setting applied early
        /// only takes effect once the editor has loaded.
        /// </summary>
        private bool isLoad;
        /// <summary>
        /// Marks that a setting arrived so textEditor_Load reapplies highlighting; it is cleared
        /// there once used.
        /// </summary>
        private bool isColorChange;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ContextMenuStrip textMenu;
        private System.Windows.Forms.ToolStripMenuItem msCut;
        private System.Windows.Forms.ToolStripMenuItem msCopy;
        private System.Windows.Forms.ToolStripMenuItem msPaste;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem msSelectAll;
        private ManagedFooty2.Footy2Control textEditor;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem msUndo;
        private System.Windows.Forms.ToolStripMenuItem msRedo;
        /// <summary>
        /// 強調表示設定
        /// </summary>
        public EmphasisSetting EmphasisSetting
        {
            get
            {
                return this._emphasisSetting;
            }
            set
            {
                this._emphasisSetting = value;
                // emphasis runs first and the flag is raised after it, so if the editor has not
                // loaded yet and emphasis returns early, textEditor_Load applies the setting
                // later.
                emphasis();
                isColorChange = true;
            }
        }

        #endregion

        #region コンストラクタ

		public FormatBox()
		{
			this.InitializeComponent();
			this.init();
        }
        public FormatBox(string text)
        {
            this.InitializeComponent();
            // The text waits in Tag because textEditor_Load overwrites the editor's Text with Tag
            // once the editor loads.
            this.textEditor.Tag = text;
            this.init();
        }

		/// <summary>
		/// 初期化を行います
		/// </summary>
		private void init()
		{
			
			this.Dock = DockStyle.Fill;
            // TextChanged and TextModified both lead to the same IsEdited test and the same pair
            // of notifications.
            this.textEditor.TextChanged += new EventHandler(textEditor_TextChanged);
            this.textEditor.TextModified += new TextModifiedEventHandler(textEditor_TextModified);
            this.textEditor.Load += new EventHandler(textEditor_Load);
		}

        void textEditor_TextModified(TextModifiedEventArgs e)
        {
            // An edited editor reports a change upward; an unedited one reports preservation,
            // which TemplatePage uses to clear its dirty mark.
            if (this.textEditor.IsEdited)
            {
                this.changeObservers();
            }
            else
            {
                this.preservationObservers();
            }
        }

        void textEditor_Load(object sender, EventArgs e)
        {
            // Redraw is held off while the text is replaced and highlighting is rebuilt, then
            // turned back on once at the end.
            this.textEditor.AutoRedraw = false;
            // The as-cast yields null when Tag does not hold a string.
            this.textEditor.Text = this.textEditor.Tag as String;
            this.isLoad = true;
            if (isColorChange)
            {
                this.isColorChange = false;
                this.emphasis();
            }
            this.textEditor.AutoRedraw = true;
        }
        #endregion

        #region プロパティ
        /// <summary>
        /// エディタのテキスト
        /// </summary>
        public override string Text
        {
            get
            {
                return this.textEditor.Text;
            }
            set
            {
                // Tag is written too, so a later editor Load restores this text and not an older
                // value.
                this.textEditor.Tag = value;
                this.textEditor.Text = value;
            }
        }
        #endregion

        #region メソッド
        #region emphasis(文字列を強調表示する)

        private void emphasis()
        {
            // Before the editor has loaded, the call is skipped; the isColorChange flag and
            // textEditor_Load cover that case.
            if (!isLoad)
            {
                return;
            }
            this.textEditor.ClearEmphasis();
			PermitLevel permit = new PermitLevel();
			permit.AllowAll();

            this.textEditor.ClearEmphasis();

            // Comment rules: a line comment from ## and a block from #* to *#, both drawn in the
            // Coment color.
            this.textEditor.AddEmphasis("##", null, Footy2Control.EmpMode.Single, Footy2Control.EmpType.None, 1, permit, Footy2Control.IndependentFlags.FlagNone, EmphasisSetting.Coment);
            this.textEditor.AddEmphasis("#*", "*#", Footy2Control.EmpMode.MultiDelimiter, Footy2Control.EmpType.None, 1, permit, Footy2Control.IndependentFlags.FlagNone, EmphasisSetting.Coment);


            #region VTL

            // VTL directives are registered as keywords with IgnoreCase, so #IF is colored the
            // same as #if.
            List<string> list = new List<string>();
            //強調表示の設定
            list.Add("#set");
            list.Add("#if");
            list.Add("#else");
            list.Add("#elseif");
            list.Add("#foreach");
            list.Add("#end");
            list.Add("#include");
            list.Add("#parse");
            list.Add("#stop");
            list.Add("#macro");

            foreach (string moji in list)
            {
                this.textEditor.AddEmphasis(moji, null, Footy2Control.EmpMode.Keyword, Footy2Control.EmpType.IgnoreCase, 2, permit, Footy2Control.IndependentFlags.FlagNone, EmphasisSetting.VTL);

            }
            #endregion

            if (EmphasisSetting != null)
            {
                // Reading EmphasisCollection sorts it, so user keywords are registered in comparer
                // order; they are added without the IgnoreCase flag used for the VTL words.
                foreach (EmphasisEntry entry in EmphasisSetting.EmphasisCollection)
                {
                    this.textEditor.AddEmphasis(entry.Moji, null, Footy2Control.EmpMode.Keyword, Footy2Control.EmpType.None, 3, permit, Footy2Control.IndependentFlags.FlagNone, entry.CharColor);
                }

                // Variable references run from ${ to the next } and are drawn in the Variable
                // color.
                this.textEditor.AddEmphasis("${", "}", Footy2Control.EmpMode.Delimiter, Footy2Control.EmpType.None, 4, permit, Footy2Control.IndependentFlags.FlagNone, EmphasisSetting.Variable);
                
                this.textEditor.FlushEmphasis();

                this.textEditor.SetColor(Footy2Control.ColorPos.SPACE, EmphasisSetting.HalfSpace);
                this.textEditor.SetColor(Footy2Control.ColorPos.ISPACE, EmphasisSetting.NomalSpace);
                this.textEditor.SetColor(Footy2Control.ColorPos.TAB, EmphasisSetting.Tab);
                this.textEditor.SetColor(Footy2Control.ColorPos.EOL, EmphasisSetting.CRLF);
                this.textEditor.SetColor(Footy2Control.ColorPos.CURSOR_UNDER, EmphasisSetting.UnderLine);
                this.textEditor.SetColor(Footy2Control.ColorPos.BACKGROUND, EmphasisSetting.BackGround);
                this.textEditor.SetColor(Footy2Control.ColorPos.TEXT, EmphasisSetting.Text);
                this.textEditor.SetColor(Footy2Control.ColorPos.EOF, EmphasisSetting.EOF);
                this.textEditor.SetFontFace(Footy2Control.FontMode.USERDEFINE, EmphasisSetting.Font.Name);
                // The point size is truncated to an int, so a 10.5 pt font is sent to the editor
                // as size 10.
                this.textEditor.SetFontSize((int) EmphasisSetting.Font.Size);

                this.textEditor.Refresh();
            }
        }
        #endregion

        #region insert(文字列挿入)

        /// <summary>
        /// 文字列を挿入します。
        /// </summary>
        /// <param name="value">入力する文字列</param>
        public void insert(string value)
        {
            // The value goes in through SelText, and observers are then told of a change directly,
            // without the IsEdited test the event handlers use.
            textEditor.SelText = value;
			changeObservers();
        }

        #endregion

        #region Cut(切り取り)
        public void Cut()
        {
			// With nothing selected it returns early, so nothing is cut and the clipboard keeps
			// its previous content.
			if(this.textEditor.SelLength == 0)
			{
				return;
			}

            textEditor.Cut();
        }
        #endregion

        #region Copy（コピー）
        public void Copy()
        {
			// An empty selection returns early, so the clipboard keeps its previous content.
			if(this.textEditor.SelLength == 0)
			{
				return;
			}

            textEditor.Copy();
        }
        #endregion

        #region Paste(貼り付け)
        public void Paste()
        {
            // Any exception from the editor's paste is discarded; the caller gets no sign that it
            // failed.
            try
            {
                textEditor.Paste();
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region SelectAll（すべて選択）
        public void SelectAll()
        {
            textEditor.SelectAll();
        }
        #endregion

        #region Undo（元に戻す）
        public void Undo()
        {
            try
            {
                // Exceptions from the editor are swallowed here, as they are in Paste and Redo.
                textEditor.Undo();
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region Redo（やり直し）
        public void Redo()
        {
            try
            {
                textEditor.Redo();
            }
            catch (Exception)
            {
            }
        }
		#endregion
		#endregion

		#region イベント
		private void textEditor_TextChanged(object sender, EventArgs e)
		{
			if (this.textEditor.IsEdited)
			{
				this.changeObservers();
			}
			else
			{
				this.preservationObservers();
			}
		}
		#endregion

		#region Memento Pattern
		public void change()
		{

		}

		public void preservation()
		{

		}
        public void resetChenged()
        {
            // Writes the editor's current text back into it and rebuilds the highlighting; this is
            // the last step of the reset chain that TemplateTab starts.
            this.textEditor.Text = this.Text;
            this.emphasis();
        }
		#region IChengeObserverInterface
		/// <summary>
		/// Observers told when the editor reports an edit; the same observer can be added twice and
		/// is then notified once per entry.
		/// </summary>
		private List<IChangeObserver> _changeObserver = new List<IChangeObserver>();
		public void addChangeObserver(IChangeObserver observer)
		{
			this._changeObserver.Add(observer);
		}
		public void changeObservers()
		{
			foreach (IChangeObserver observer in this._changeObserver)
			{
				observer.change();
			}
		}
		#endregion
		#region IPreservntionObserverInterface
		/// <summary>
		/// Observers told when the editor reports its text as not edited.
		/// </summary>
		private List<IChangeObserver> _preservationObserver = new List<IChangeObserver>();
		public void addPreservationObserver(IChangeObserver observer)
		{
			this._preservationObserver.Add(observer);
		}
		public void preservationObservers()
		{
			foreach (IChangeObserver observer in this._preservationObserver)
			{
				observer.preservation();
			}
		}
		#endregion

        #region IReLoadObserverInterface
        private List<IChangeObserver> _resetChengedObserver = new List<IChangeObserver>();
        public void addResetChengedObserver(IChangeObserver observer)
        {
            this._resetChengedObserver.Add(observer);
        }
        public void resetChengedObservers()
        {
            foreach (IChangeObserver observer in this._resetChengedObserver)
            {
                observer.resetChenged();
            }
        }
        #endregion
		#endregion

        private void msCut_Click(object sender, EventArgs e)
        {
            Cut();
        }

        private void msCopy_Click(object sender, EventArgs e)
        {
            Copy();
        }

        private void msPaste_Click(object sender, EventArgs e)
        {
            Paste();
        }

        private void msSelectAll_Click(object sender, EventArgs e)
        {
            SelectAll();
        }

        private void msRedo_Click(object sender, EventArgs e)
        {
            Redo();
        }

        private void msUndo_Click(object sender, EventArgs e)
        {
            Undo();
        }
		#region コンポーネント デザイナで生成されたコード 

        private void FormatBox_Load(object sender, EventArgs e)
        {
            // emphasis still returns early here unless the editor's own Load has already run.
            this.emphasis();
        }

		private void FormatBox_Resize(object sender, EventArgs e)
		{
			// Dock is switched off and back to Fill so the editor is laid out again at the new
			// size, with redraw held off until the final Refresh.
			this.textEditor.AutoRedraw = false;
			this.textEditor.Dock = DockStyle.None;
			this.textEditor.Dock = DockStyle.Fill;
			this.textEditor.AutoRedraw = true;
			this.textEditor.Refresh();
		}
		

		#endregion

        /// <summary>
        /// 使用されているリソースに後処理を実行します
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.textMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.msCut = new System.Windows.Forms.ToolStripMenuItem();
            this.msCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.msPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.msSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.msUndo = new System.Windows.Forms.ToolStripMenuItem();
            this.msRedo = new System.Windows.Forms.ToolStripMenuItem();
            this.textEditor = new ManagedFooty2.Footy2Control();
            this.textMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // textMenu
            // 
            this.textMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.msCut,
            this.msCopy,
            this.msPaste,
            this.toolStripSeparator1,
            this.msSelectAll,
            this.toolStripSeparator2,
            this.msUndo,
            this.msRedo});
            this.textMenu.Name = "textMenu";
            this.textMenu.Size = new System.Drawing.Size(171, 148);
            // 
            // msCut
            // 
            this.msCut.Name = "msCut";
            this.msCut.ShortcutKeyDisplayString = "";
            this.msCut.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X)));
            this.msCut.Size = new System.Drawing.Size(170, 22);
            this.msCut.Text = "切り取り";
            this.msCut.Click += new System.EventHandler(this.msCut_Click);
            // 
            // msCopy
            // 
            this.msCopy.Name = "msCopy";
            this.msCopy.ShortcutKeyDisplayString = "";
            this.msCopy.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.msCopy.Size = new System.Drawing.Size(170, 22);
            this.msCopy.Text = "コピー";
            this.msCopy.Click += new System.EventHandler(this.msCopy_Click);
            // 
            // msPaste
            // 
            this.msPaste.Name = "msPaste";
            this.msPaste.ShortcutKeyDisplayString = "";
            this.msPaste.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
            this.msPaste.Size = new System.Drawing.Size(170, 22);
            this.msPaste.Text = "貼り付け";
            this.msPaste.Click += new System.EventHandler(this.msPaste_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(167, 6);
            // 
            // msSelectAll
            // 
            this.msSelectAll.Name = "msSelectAll";
            this.msSelectAll.ShortcutKeyDisplayString = "";
            this.msSelectAll.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
            this.msSelectAll.Size = new System.Drawing.Size(170, 22);
            this.msSelectAll.Text = "すべてを選択";
            this.msSelectAll.Click += new System.EventHandler(this.msSelectAll_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(167, 6);
            // 
            // msUndo
            // 
            this.msUndo.Name = "msUndo";
            this.msUndo.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z)));
            this.msUndo.Size = new System.Drawing.Size(170, 22);
            this.msUndo.Text = "元に戻す";
            this.msUndo.Click += new System.EventHandler(this.msUndo_Click);
            // 
            // msRedo
            // 
            this.msRedo.Name = "msRedo";
            this.msRedo.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Y)));
            this.msRedo.Size = new System.Drawing.Size(170, 22);
            this.msRedo.Text = "やり直し";
            this.msRedo.Click += new System.EventHandler(this.msRedo_Click);
            // 
            // textEditor
            // 
            this.textEditor.AutoRedraw = true;
            this.textEditor.ContextMenuStrip = this.textMenu;
            this.textEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textEditor.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.textEditor.Location = new System.Drawing.Point(0, 0);
            this.textEditor.Name = "textEditor";
            this.textEditor.SelText = "";
            this.textEditor.ShiftLocked = false;
            this.textEditor.Size = new System.Drawing.Size(478, 152);
            this.textEditor.TabIndex = 1;
            this.textEditor.ViewState = ManagedFooty2.Footy2Control.ViewMode.CR_NORMAL;
            // 
            // FormatBox
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.Controls.Add(this.textEditor);
            this.Name = "FormatBox";
            this.Size = new System.Drawing.Size(478, 152);
            this.Load += new System.EventHandler(this.FormatBox_Load);
            this.Resize += new System.EventHandler(this.FormatBox_Resize);
            this.textMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }

    }
}
