/*
 * Tab page that hosts one FormatBox and tracks whether its text has unsaved edits. The page
 * observes the box for change and preservation and registers the box as its own reset observer.
 * Edit notices therefore travel up from box to page to parent, and resets travel down from page to
 * box. A TabName object holds the page name and an update mark, and its Change event rewrites the
 * tab's title. ChangeAction must be true for any of these notices to pass; otherwise the page
 * drops them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Addin;
using Addin.Interfaces;
using Addin.Utilitys;
using Addin.Events;
using CommonControl.Change.Interfaces;

namespace Addin.Controls
{
	public class TemplatePage : System.Windows.Forms.TabPage,IChangeObserver,IChangeSubject
	{
		private System.ComponentModel.Container components = null;

		#region constractor
		public TemplatePage()
		{
			// 
			// Windows フォーム デザイナ サポートに必要です。
			// 
			InitializeComponent();
            // _pageName must exist before the other constructors set PageName, which is why they
            // all chain to this one.
            _pageName = new TabName();
            _pageName.Change += new TabName.ChangeEventHandler(_pageName_Change);
        }

		public TemplatePage(string tabName):this()
		{
            // TemplatePage
            // 
            this.Name = "tabPage1";
            this.TabIndex = 0;
            this.Text = tabName;
			this.PageName = tabName;
			// 
			// FormatBox
			// 
			this._formatBox = new Addin.Controls.FormatBox();
			this._formatBox.addChangeObserver(this);
			this._formatBox.addPreservationObserver(this);
			this.addResetChengedObserver(this._formatBox);
			this.Controls.Add(this._formatBox);
		}




        public TemplatePage(string tabName,string text)
            : this()
        {
            // TemplatePage
            // 
            this.Name = "tabPage1";
            this.TabIndex = 0;
            this.Text = tabName;
            this.PageName = tabName;
            // 
            // FormatBox
            // 
            this._formatBox = new Addin.Controls.FormatBox(text);
            // The text reaches the box through both the constructor and the Text setter; either
            // way it ends up in the editor's Tag, which the editor reads back on its Load.
            this._formatBox.Text = text;
            this._formatBox.addChangeObserver(this);
            this._formatBox.addPreservationObserver(this);
            this.addResetChengedObserver(this._formatBox);
            this.Controls.Add(this._formatBox);
        }

        public TemplatePage(string tabName, EmphasisSetting emphasisSetting)
            : this(tabName)
        {
            // The base constructor has already created the box at this point; if its editor has
            // not loaded yet, the box defers applying the setting.
            this._formatBox.EmphasisSetting = emphasisSetting;
        }

        public TemplatePage(string tabName, string text, EmphasisSetting emphasisSetting)
            : this(tabName,text)
        {
            this._formatBox.EmphasisSetting = emphasisSetting;
        }
		#endregion 

		#region property
		public FormatBox FormatBox
		{
			get
			{
				return this._formatBox;
			}
			set
			{
				this._formatBox = value;
			}
		}
		
        public String PageName
		{
			get
			{
				return _pageName.PageName;
			}
			set
			{
				_pageName.PageName = value;
			}
		}

		/// <summary>
		/// Gates change, preservation and resetChenged. It is false by default, so a new page
		/// passes nothing on until a caller sets it.
		/// </summary>
		public bool ChangeAction
		{
			get
			{
				return this._changeAction;
			}
			set
			{
				this._changeAction = value;
			}
		}
		#endregion

		#region protected method
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region private method
		#region コンポーネント デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// TemplatePage
			// 
			this.ResumeLayout(false);
		}
        #endregion

        #region event
        private void _pageName_Change(Object sender, EventArgs e)
        {
            // The title is taken from TabName.ToString, so a rename or a new update mark shows up
            // on the tab when TabName raises Change.
            this.Text = ((TabName)sender).ToString();
        }
        #endregion
        #endregion
        #region private field
        private FormatBox _formatBox;
        private TabName _pageName;
        private bool _changeAction = false;
        /// <summary>
        /// Three separate lists; an observer added more than once is notified once per entry.
        /// </summary>
        private List<IChangeObserver> _changeObserver = new List<IChangeObserver>();
        private List<IChangeObserver> _preservationObserver = new List<IChangeObserver>();
        private List<IChangeObserver> _resetChengedObserver = new List<IChangeObserver>();
        #endregion

        #region Memento Pattern
        public void change()
        {
            //現在がEmphasisSetting画面かどうかを判定している
            //Footyを使っているため。N型許してちょ
            if (!this._changeAction)
            {
                return;
            }
            
            // Only the first change after a blank mark is forwarded. Once the mark is '*', later
            // edits stop here, so a parent hears from the page once until preservation or reset
            // clears the mark.
            if (this._pageName.UpdateMark == null  ||
                this._pageName.UpdateMark.Trim() == "" )
            {
                this.changeObservers();
                this._pageName.UpdateMark = "*";
                
            }
        }

        public void preservation()
        {
            //現在がEmphasisSetting画面かどうかを判定している
            //Footyを使っているため。N型許してちょ
            if (!this._changeAction)
            {
                return;
            }
            // The mark is cleared and parents are notified without checking whether the mark was
            // set.
            this._pageName.UpdateMark = "";
            this.preservationObservers();
        }
        public void resetChenged()
        {
            //現在がEmphasisSetting画面かどうかを判定している
            //Footyを使っているため。N型許してちょ
            if (!this._changeAction)
            {
                return;
            }
            // A reset clears the mark and then passes the reset down to the FormatBox.
            this._pageName.UpdateMark = "";
            resetChengedObservers();
        }
        #region IChengeObserverInterface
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

        public void textColorFormat()
        {
            FormatBox formatBox = (FormatBox)this.Controls[0];
        }
    }
}
