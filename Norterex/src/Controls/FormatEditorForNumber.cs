/*
 * A user control for editing numeric format strings. It lists the FormatHolderNumber items from
 * FormatHolderSingleton, and picking one loads its fields into the parameter controls. Edits to
 * those controls write back into the current item, then re-read its Format, which refreshes the
 * sample label and the raw format box. LoadToControl detaches the edit handlers while it fills the
 * controls, so values set by code are not written back. Built-in items are read-only, and adding
 * or removing an item updates both the singleton and the list box.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Norterex.Text; 

namespace Norterex.Controls
{
	public class FormatEditorForNumber : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Value shown through the current format, e.g. format "#,##0.00" gives "12,345.65" in a
		/// culture that groups with commas and uses a period as the decimal point.
		/// </summary>
		const double _sample = 12345.654;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Starts empty; the Format setter treats empty as "use the default ToString".
		/// </summary>
		string _format;
		/// <summary>
		/// Item that every edit handler writes into; set in the constructor from list index 0, so
		/// GetListN must yield at least one item.
		/// </summary>
		FormatHolderNumber _currentItem;
		/// <summary>
		/// Handler delegates are kept in fields so InitEvent(false) can remove the very instances
		/// it added.
		/// </summary>
		EventHandler _event小数桁;
		EventHandler _event小数固定;
		EventHandler _event桁区切り;
		EventHandler _event修飾左;
		EventHandler _event修飾右;
		EventHandler _eventフォーマット;
		private ComboBox _ctlComboDigit;
		private Label label1;
		private CheckBox _ctlCheckSep ;
		private TextBoxWithValueLimit _ctlTextOpLeft;
		private TextBoxWithValueLimit _ctlTextOpRight;
		private Label label2;
		private Label label3;
		private GroupBox groupBoxParam;
		private GroupBox groupBox2;
		private SimpleInputDialog _dialog;
		private ListBox _ctlListDefault;
		private Label _labelSampleRaw;
		private Panel panel1;
		private RadioButton _ctlRadioF;
		private RadioButton _ctlRadioNF;
		private Label label5;
		private Label _ctlLabelSample;
		private Button buttonAdd;
		private TextBoxWithValueLimit _ctlTextFormat;
		private GroupBox groupBoxRaw;
		private Button buttonRemove;

		//--------------------------------------------------------------
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		//--------------------------------------------------------------
		private void InitializeComponent()
		{
			this._ctlComboDigit = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this._ctlCheckSep = new System.Windows.Forms.CheckBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.groupBoxParam = new System.Windows.Forms.GroupBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this._ctlRadioF = new System.Windows.Forms.RadioButton();
			this._ctlRadioNF = new System.Windows.Forms.RadioButton();
			this.label5 = new System.Windows.Forms.Label();
			this._ctlTextOpRight = new Norterex.Controls.TextBoxWithValueLimit();
			this._ctlTextOpLeft = new Norterex.Controls.TextBoxWithValueLimit();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this._ctlLabelSample = new System.Windows.Forms.Label();
			this._labelSampleRaw = new System.Windows.Forms.Label();
			this._ctlListDefault = new System.Windows.Forms.ListBox();
			this.buttonAdd = new System.Windows.Forms.Button();
			this._ctlTextFormat = new Norterex.Controls.TextBoxWithValueLimit();
			this.groupBoxRaw = new System.Windows.Forms.GroupBox();
			this.buttonRemove = new System.Windows.Forms.Button();
			this.groupBoxParam.SuspendLayout();
			this.panel1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBoxRaw.SuspendLayout();
			this.SuspendLayout();
			// 
			// _ctlComboDigit
			// 
			this._ctlComboDigit.FormattingEnabled = true;
			this._ctlComboDigit.Location = new System.Drawing.Point(38, 14);
			this._ctlComboDigit.Margin = new System.Windows.Forms.Padding(1);
			this._ctlComboDigit.Name = "_ctlComboDigit";
			this._ctlComboDigit.Size = new System.Drawing.Size(53, 20);
			this._ctlComboDigit.TabIndex = 0;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(97, 19);
			this.label1.Margin = new System.Windows.Forms.Padding(1);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(17, 12);
			this.label1.TabIndex = 2;
			this.label1.Text = "桁";
			// 
			// _ctlCheckSep
			// 
			this._ctlCheckSep.AutoSize = true;
			this._ctlCheckSep.Location = new System.Drawing.Point(8, 61);
			this._ctlCheckSep.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
			this._ctlCheckSep.Name = "_ctlCheckSep";
			this._ctlCheckSep.Size = new System.Drawing.Size(78, 16);
			this._ctlCheckSep.TabIndex = 3;
			this._ctlCheckSep.Text = "桁を区切る";
			this._ctlCheckSep.UseVisualStyleBackColor = true;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(6, 83);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(53, 12);
			this.label2.TabIndex = 5;
			this.label2.Text = "左修飾語";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(6, 104);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(53, 12);
			this.label3.TabIndex = 5;
			this.label3.Text = "右修飾語";
			// 
			// groupBoxParam
			// 
			this.groupBoxParam.Controls.Add(this.panel1);
			this.groupBoxParam.Controls.Add(this.label5);
			this.groupBoxParam.Controls.Add(this.label3);
			this.groupBoxParam.Controls.Add(this._ctlComboDigit);
			this.groupBoxParam.Controls.Add(this.label2);
			this.groupBoxParam.Controls.Add(this.label1);
			this.groupBoxParam.Controls.Add(this._ctlTextOpRight);
			this.groupBoxParam.Controls.Add(this._ctlCheckSep);
			this.groupBoxParam.Controls.Add(this._ctlTextOpLeft);
			this.groupBoxParam.Location = new System.Drawing.Point(102, 48);
			this.groupBoxParam.Margin = new System.Windows.Forms.Padding(3, 1, 3, 3);
			this.groupBoxParam.Name = "groupBoxParam";
			this.groupBoxParam.Padding = new System.Windows.Forms.Padding(3, 1, 3, 3);
			this.groupBoxParam.Size = new System.Drawing.Size(123, 126);
			this.groupBoxParam.TabIndex = 1;
			this.groupBoxParam.TabStop = false;
			this.groupBoxParam.Text = "書式パラメータ";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this._ctlRadioF);
			this.panel1.Controls.Add(this._ctlRadioNF);
			this.panel1.Location = new System.Drawing.Point(8, 36);
			this.panel1.Margin = new System.Windows.Forms.Padding(1);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(108, 18);
			this.panel1.TabIndex = 1;
			// 
			// _ctlRadioF
			// 
			this._ctlRadioF.AutoSize = true;
			this._ctlRadioF.Location = new System.Drawing.Point(59, 0);
			this._ctlRadioF.Margin = new System.Windows.Forms.Padding(0);
			this._ctlRadioF.Name = "_ctlRadioF";
			this._ctlRadioF.Size = new System.Drawing.Size(47, 16);
			this._ctlRadioF.TabIndex = 2;
			this._ctlRadioF.TabStop = true;
			this._ctlRadioF.Text = "固定";
			this._ctlRadioF.UseVisualStyleBackColor = true;
			// 
			// _ctlRadioNF
			// 
			this._ctlRadioNF.AutoSize = true;
			this._ctlRadioNF.Location = new System.Drawing.Point(0, 0);
			this._ctlRadioNF.Margin = new System.Windows.Forms.Padding(0);
			this._ctlRadioNF.Name = "_ctlRadioNF";
			this._ctlRadioNF.Size = new System.Drawing.Size(59, 16);
			this._ctlRadioNF.TabIndex = 1;
			this._ctlRadioNF.TabStop = true;
			this._ctlRadioNF.Text = "非固定";
			this._ctlRadioNF.UseVisualStyleBackColor = true;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(6, 19);
			this.label5.Margin = new System.Windows.Forms.Padding(1);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(29, 12);
			this.label5.TabIndex = 6;
			this.label5.Text = "小数";
			// 
			// _ctlTextOpRight
			// 
			this._ctlTextOpRight.InitText = "";
			this._ctlTextOpRight.Location = new System.Drawing.Point(63, 101);
			this._ctlTextOpRight.Margin = new System.Windows.Forms.Padding(3, 1, 3, 1);
			this._ctlTextOpRight.Name = "_ctlTextOpRight";
			this._ctlTextOpRight.Size = new System.Drawing.Size(54, 19);
			this._ctlTextOpRight.TabIndex = 5;
			// 
			// _ctlTextOpLeft
			// 
			this._ctlTextOpLeft.InitText = "";
			this._ctlTextOpLeft.Location = new System.Drawing.Point(63, 80);
			this._ctlTextOpLeft.Margin = new System.Windows.Forms.Padding(3, 1, 3, 1);
			this._ctlTextOpLeft.Name = "_ctlTextOpLeft";
			this._ctlTextOpLeft.Size = new System.Drawing.Size(54, 19);
			this._ctlTextOpLeft.TabIndex = 4;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this._ctlLabelSample);
			this.groupBox2.Controls.Add(this._labelSampleRaw);
			this.groupBox2.Location = new System.Drawing.Point(3, 182);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(222, 35);
			this.groupBox2.TabIndex = 8;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "サンプル";
			// 
			// _ctlLabelSample
			// 
			this._ctlLabelSample.Location = new System.Drawing.Point(86, 15);
			this._ctlLabelSample.Name = "_ctlLabelSample";
			this._ctlLabelSample.Size = new System.Drawing.Size(130, 12);
			this._ctlLabelSample.TabIndex = 0;
			this._ctlLabelSample.Text = "1234";
			this._ctlLabelSample.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// _labelSampleRaw
			// 
			this._labelSampleRaw.Location = new System.Drawing.Point(6, 15);
			this._labelSampleRaw.Name = "_labelSampleRaw";
			this._labelSampleRaw.Size = new System.Drawing.Size(77, 12);
			this._labelSampleRaw.TabIndex = 0;
			this._labelSampleRaw.Text = "12345.6540 →";
			this._labelSampleRaw.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _ctlListDefault
			// 
			this._ctlListDefault.FormattingEnabled = true;
			this._ctlListDefault.ItemHeight = 12;
			this._ctlListDefault.Location = new System.Drawing.Point(3, 28);
			this._ctlListDefault.Name = "_ctlListDefault";
			this._ctlListDefault.Size = new System.Drawing.Size(93, 148);
			this._ctlListDefault.TabIndex = 9;
			this._ctlListDefault.TabStop = false;
			// 
			// buttonAdd
			// 
			this.buttonAdd.Location = new System.Drawing.Point(49, 3);
			this.buttonAdd.Name = "buttonAdd";
			this.buttonAdd.Size = new System.Drawing.Size(47, 23);
			this.buttonAdd.TabIndex = 10;
			this.buttonAdd.TabStop = false;
			this.buttonAdd.Text = "追加";
			this.buttonAdd.UseVisualStyleBackColor = true;
			this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
			// 
			// _ctlTextFormat
			// 
			this._ctlTextFormat.InitText = "";
			this._ctlTextFormat.Location = new System.Drawing.Point(6, 17);
			this._ctlTextFormat.Name = "_ctlTextRawFormat";
			this._ctlTextFormat.Size = new System.Drawing.Size(111, 19);
			this._ctlTextFormat.TabIndex = 11;
			// 
			// groupBoxRaw
			// 
			this.groupBoxRaw.Controls.Add(this._ctlTextFormat);
			this.groupBoxRaw.Location = new System.Drawing.Point(102, 3);
			this.groupBoxRaw.Margin = new System.Windows.Forms.Padding(3, 3, 3, 1);
			this.groupBoxRaw.Name = "groupBoxRaw";
			this.groupBoxRaw.Size = new System.Drawing.Size(123, 43);
			this.groupBoxRaw.TabIndex = 0;
			this.groupBoxRaw.TabStop = false;
			this.groupBoxRaw.Text = "書式文字列";
			// 
			// buttonRemove
			// 
			this.buttonRemove.Location = new System.Drawing.Point(3, 3);
			this.buttonRemove.Name = "buttonRemove";
			this.buttonRemove.Size = new System.Drawing.Size(47, 23);
			this.buttonRemove.TabIndex = 11;
			this.buttonRemove.Text = "削除";
			this.buttonRemove.UseVisualStyleBackColor = true;
			this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
			// 
			// FormatEditorForNumber
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.buttonRemove);
			this.Controls.Add(this.groupBoxRaw);
			this.Controls.Add(this.buttonAdd);
			this.Controls.Add(this._ctlListDefault);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBoxParam);
			this.Name = "FormatEditorForNumber";
			this.Size = new System.Drawing.Size(228, 220);
			this.groupBoxParam.ResumeLayout(false);
			this.groupBoxParam.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBoxRaw.ResumeLayout(false);
			this.groupBoxRaw.PerformLayout();
			this.ResumeLayout(false);

		}

		//--------------------------------------------------------------
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public FormatEditorForNumber()
		{
			InitializeComponent();
			this.SuspendLayout();

			_format = "";
			_dialog = new SimpleInputDialog();

			// フォーマット数値リストの設定
			foreach (FormatHolderNumber fi in FormatHolderSingleton.GetListN())
			{
				_dialog.Box.Checker.SetLimit(fi.Name, false, true);
				_ctlListDefault.Items.Add(fi);
			}

			this._ctlComboDigit.DropDownStyle = ComboBoxStyle.DropDownList;
			// Items 0 to 15 make SelectedIndex equal the digit count, so an item's CountDigit must
			// stay in 0 to 15 or LoadToControl's SelectedIndex assignment throws.
			for (int i = 0; i < 16; ++i)
			{
				this._ctlComboDigit.Items.Add(i);
			}
			this._currentItem = this._ctlListDefault.Items[0] as FormatHolderNumber;

			// Selection is set before SelectedIndexChanged is attached, so the handler does not
			// fire here and LoadToControl is called directly.
			this._ctlListDefault.SelectedIndex = 0;
			// The delegate fields are still null at this point, so the InitEvent calls inside
			// LoadToControl add and remove nothing.
			this.LoadToControl(this._currentItem);
			this._ctlListDefault.SelectedIndexChanged += new EventHandler(_ctlListDefault_SelectedIndexChanged);
			this._ctlListDefault.KeyDown+=new KeyEventHandler(_ctlListDefault_KeyDown);

			this._event小数桁 = new EventHandler(this.Event小数桁変更);
			this._event小数固定 = new EventHandler(this.Event小数固定変更);
			this._event桁区切り = new EventHandler(this.Event桁区切り変更);
			this._event修飾左 = new EventHandler(this.Event修飾左変更);
			this._event修飾右 = new EventHandler(this.Event修飾右変更);
			this._eventフォーマット = new EventHandler(this.Eventフォーマットテキスト);
			// First real attachment of the edit handlers.
			this.InitEvent(true);

			this.ResumeLayout();

		}

		//--------------------------------------------------------------
		/// <summary>
		/// 右修飾変更
		/// </summary>
		private void Event修飾右変更(object sender, EventArgs e)
		{
			// Wired to Leave, so the modifier is committed when focus leaves the box, not on each
			// keystroke.
			string strOpRight = this._ctlTextOpRight.Text;
			if (this._currentItem != null)
			{
				this._currentItem.ModifierRight = strOpRight;
				// Re-reading Format from the item refreshes the sample and the raw format box
				// through the Format setter.
				this.Format = this._currentItem.Format;
			}
		}

		//--------------------------------------------------------------
		/// <summary>
		/// 左修飾変更
		/// </summary>
		private void Event修飾左変更(object sender, EventArgs e)
		{
			string strOpLeft = this._ctlTextOpLeft.Text;
			this._currentItem.ModifierLeft = strOpLeft;
			this.Format = this._currentItem.Format;
		}

		//--------------------------------------------------------------
		/// <summary>
		/// 桁区切り変更
		/// </summary>
		private void Event桁区切り変更(object sender, EventArgs e)
		{
			bool bBool = this._ctlCheckSep.Checked;
			this._currentItem.ShowSeparator = bBool;
			this.Format = this._currentItem.Format;
		}

		//--------------------------------------------------------------
		/// <summary>
		/// 小数固定
		/// </summary>
		private void Event小数固定変更(object sender, EventArgs e)
		{
			// Only the fixed radio's CheckedChanged is wired; switching between the two radios
			// always changes its state, so this one handler covers both.
			bool bIsSpecified = this._ctlRadioF.Checked;
			this._currentItem.IsFixedDigit = bIsSpecified;
			this.Format = this._currentItem.Format;
		}

		//--------------------------------------------------------------
		/// <summary>
		/// 小数桁変更
		/// </summary>
		private void Event小数桁変更(object sender, EventArgs e)
		{
			// SelectedIndex is used directly as the digit count because the items are 0 to 15 in
			// order.
			int nDigit = this._ctlComboDigit.SelectedIndex;
			this._currentItem.CountDigit = nDigit;
			this.Format = this._currentItem.Format;
		}

		//--------------------------------------------------------------
		/// <summary>
		/// フォーマットテキスト入力
		/// </summary>
		private void Eventフォーマットテキスト(object sender, EventArgs e)
		{
			string strFormat = this._ctlTextFormat.Text;
			// ReadOnly is set only for built-in items, so text typed for a built-in item is never
			// written back.
			if (!this._ctlTextFormat.ReadOnly)
			{
				this._currentItem.Format = strFormat;
				// Reloading makes the parameter controls match the item after its Format is
				// assigned.
				this.LoadToControl(this._currentItem);
			}
		}
		//--------------------------------------------------------------
		private void _ctlListDefault_SelectedIndexChanged(object sender, EventArgs e)
		{
			int n = this._ctlListDefault.SelectedIndex;
			// SelectedIndex is -1 when nothing is selected, for example after removal clears the
			// selection.
			if (n >= 0)
			{
				FormatHolderNumber fi = this._ctlListDefault.SelectedItem as FormatHolderNumber;
				if (fi != null)
				{
					this._currentItem = fi as FormatHolderNumber;
					this.LoadToControl(fi);
				}
			}
		}

		//--------------------------------------------------------------
		[DefaultValue("")]
		public string Format
		{
			get
			{
				return this._format;
			}
			set
			{
				this._format = value;
				// An empty format falls back to double.ToString() with no format argument.
				if (this._format.Length > 0)
				{
					this._ctlLabelSample.Text = _sample.ToString(this._format);
					this._ctlTextFormat.Text = this._format;
				}
				else
				{
					this._ctlLabelSample.Text = _sample.ToString();
					this._ctlTextFormat.Text = "";
				}
			}
		}

		//--------------------------------------------------------------
		public ListBox ListBox
		{
			get
			{
				return this._ctlListDefault;
			}
		}

		//--------------------------------------------------------------
		public TextBox TextBox
		{
			get
			{
				return this._ctlTextFormat;
			}
		}


		//--------------------------------------------------------------
		private void LoadToControl(FormatHolderNumber fi)
		{
			// Detaching first stops the Checked, SelectedIndex and Text assignments below from
			// firing handlers that would write back into fi.
			this.InitEvent(false);
			this.SuspendLayout();

			bool bIsBuiltin = FormatHolderSingleton.IsBuiltin(fi);
			// A built-in item disables the parameter group and locks the raw format box.
			this.groupBoxParam.Enabled = !bIsBuiltin;
			this._ctlTextFormat.ReadOnly = bIsBuiltin;

			// Both radios sit in panel1, so checking one unchecks the other.
			if (fi.IsFixedDigit)
			{
				this._ctlRadioF.Checked = true;
			}
			else
			{
				this._ctlRadioNF.Checked = true;
			}
			this._ctlComboDigit.SelectedIndex = fi.CountDigit;
			this._ctlCheckSep.Checked = fi.ShowSeparator;
			this._ctlTextOpLeft.Text = fi.ModifierLeft;
			this._ctlTextOpRight.Text = fi.ModifierRight;

			this.Format = fi.Format;
			this.ResumeLayout();
			this.InitEvent(true);
		}

		//--------------------------------------------------------------
		/// <summary>
		/// イベントの登録・解除
		/// </summary>
		/// <param name="set">true で登録、false で解除</param>
		private void InitEvent(bool set)
		{
			// Calls must alternate; calling with true twice would attach each handler twice.
			if (set)
			{
				this._ctlRadioF.CheckedChanged += this._event小数固定;
				this._ctlComboDigit.SelectedIndexChanged += this._event小数桁;
				this._ctlCheckSep.CheckedChanged += this._event桁区切り;
				this._ctlTextOpLeft.Leave += this._event修飾左;
				this._ctlTextOpRight.Leave += this._event修飾右;
				this._ctlTextFormat.Leave += this._eventフォーマット;
			}
			else
			{
				this._ctlRadioF.CheckedChanged -= this._event小数固定;
				this._ctlComboDigit.SelectedIndexChanged -= this._event小数桁;
				this._ctlCheckSep.CheckedChanged -= this._event桁区切り;
				this._ctlTextOpLeft.Leave -= this._event修飾左;
				this._ctlTextOpRight.Leave -= this._event修飾右;
				this._ctlTextFormat.Leave -= this._eventフォーマット;
			}
		}

		//--------------------------------------------------------------
		/// <summary>
		/// フォーマットアイテムの追加
		/// </summary>
		private void buttonAdd_Click(object sender, EventArgs e)
		{

			// Suggested name is the list count plus one, e.g. 5 items gives suffix 6.
			int nNumber = this._ctlListDefault.Items.Count + 1;
			string strText = "アイテム" + nNumber.ToString();
			this._dialog.SetInitText(strText);
			this._dialog.Box.Checker.AcceptEmpty = false;
			this._dialog.Text = "名前の入力";
			UtilControls.SetFormPositionOnCursor(this._dialog);

			DialogResult result = this._dialog.ShowDialog();
			if (result == DialogResult.OK)
			{
				string strTextValue = this._dialog.TextValue;
				// The accepted name is passed to the dialog's checker, as each existing name was
				// in the constructor.
				this._dialog.Box.Checker.SetLimit(strTextValue, false, true);

				// The new item copies the current item's format string.
				FormatHolderNumber _item = new FormatHolderNumber(strTextValue, this._currentItem.Format);
				FormatHolderSingleton.Add(_item);
				this._ctlListDefault.Items.Add(_item);
				// Selecting the new item fires SelectedIndexChanged, which makes it current and
				// loads it.
				this._ctlListDefault.SelectedItem = _item;

			}
			return;
		}

		//--------------------------------------------------------------
		private void buttonRemove_Click(object sender, EventArgs e)
		{
			if (this._ctlListDefault.SelectedItem != null)
			{
				FormatHolderNumber fi = this._ctlListDefault.SelectedItem as FormatHolderNumber;
				int index = this._ctlListDefault.Items.IndexOf(fi);
				// Built-in items are skipped with no message.
				if (!FormatHolderSingleton.IsBuiltin(fi))
				{
					DialogResult ret = MessageBox.Show("選択アイテムを削除しますか？", "確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
					if (ret == DialogResult.Yes)
					{
						FormatHolderSingleton.Remove(fi);
						this._ctlListDefault.Items.Remove(fi);
						// When the last row was removed, the old index equals the new Count, so
						// step back: with 4 items, removing index 3 leaves Count 3 and selects
						// index 2; if the list becomes empty the index becomes -1, which clears
						// the selection.
						if (index == this._ctlListDefault.Items.Count)
						{
							index--;
						}
						this._ctlListDefault.SelectedIndex = index;
					}
				}
			}
		}

		//--------------------------------------------------------------
		
		private void _ctlListDefault_KeyDown(object sender, KeyEventArgs e)
		{
			// The Delete key takes the same path as the remove button, including the confirmation
			// prompt.
			if (e.KeyCode == Keys.Delete)
				buttonRemove_Click(sender, e);
		}
	}
}
