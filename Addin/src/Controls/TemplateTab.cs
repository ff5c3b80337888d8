/*
 * Tab control that holds TemplatePage tabs and sits at the root of their edit-state chain. Pages
 * are added one at a time or rebuilt from a saved list of name/text pairs. Each new page gets the
 * shared EmphasisSetting and the change-action flag, reports change and preservation to the tab,
 * and is registered for resets from it. The tab counts page changes in changeCnt and passes each
 * change upward at once. Preservation goes upward only when the count returns to zero, and
 * resetChenged zeroes the count and resets every page.
 */
using System;
using System.Collections;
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
	public class TemplateTab :  System.Windows.Forms.TabControl , IChangeObserver, IChangeSubject
	{
        private System.ComponentModel.IContainer components;

		#region constractor
		public TemplateTab()
		{
            this.InitializeComponent();
            // 
			// Windows フォーム デザイナ サポートに必要です。
			// 
		}

        public TemplateTab(bool changeAction)
            : this()
        {
            this._changeAction = changeAction;
        }
		#endregion

        #region property
        public EmphasisSetting EmphasisSetting
        {
            set
            {
                // One setting object is shared by every page, not copied per page.
                _emphasisSetting = value;
                foreach (TabPage tabPage in this.TabPages)
                {
                    // Every tab page must be a TemplatePage; any other page type makes this cast
                    // throw InvalidCastException.
                    TemplatePage templatePage = (TemplatePage)tabPage;
                    templatePage.FormatBox.EmphasisSetting = this._emphasisSetting;
                }
            }
        }

        public bool ChangeActtion
        {
            set
            {
                this._changeAction = value;
            }
        }

        /// <summary>
        /// Copied to each page's ChangeAction in addPage and loadConfig; pages that already exist
        /// keep the value they were given.
        /// </summary>
        private bool _changeAction;

        #endregion
		
		#region method



		public void Init()
		{
			// The focus leaves the pages first: Mono's TabControl reads its old selected index when
			// a removed page held the focus (delPage does the same).
			this.Focus();
			this.TabPages.Clear();
		}


		public void addPage(String tabName)
		{
            // The new page is always the last one, so TabCount - 1 addresses it in each wiring
            // step below.
            this.TabPages.Add(new TemplatePage(tabName, this._emphasisSetting));
            ((TemplatePage)this.TabPages[this.TabCount - 1]).addChangeObserver(this);
            ((TemplatePage)this.TabPages[this.TabCount - 1]).addPreservationObserver(this);
            ((TemplatePage)this.TabPages[this.TabCount - 1]).ChangeAction = this._changeAction;
            this.addResetChengedObserver(((TemplatePage)this.TabPages[this.TabCount - 1]));
        }
		/// <summary>
		/// An out-of-range index is ignored. The removed page stays in the reset observer list,
		/// which is why resetChengedObservers skips null entries. A removed page with unsaved
		/// edits is no longer counted as dirty.
		/// </summary>
		public void delPage(Int32 index)
		{
			//存在しないタブの指定はかえる
			if (index < 0 || this.TabPages.Count <= index)
			{
				return;
			}
			// A title of PageName followed by " *" is taken as the dirty state. For example, with
			// two dirty pages changeCnt goes from 2 to 1, and a later save of the other page
			// brings it to 0 and fires preservation.
			if (this.TabPages[index].Text == ((TemplatePage)this.TabPages[index]).PageName + " *")
			{
				this.changeCnt--;
			}
			this.Focus();
			this.TabPages.RemoveAt(index);
		}

		public void reNamePage(Int32 index, String name)
		{
			//存在しないタブの指定はかえる
			if (index < 0 || this.TabPages.Count <= index)
			{
				return;
			}
            ((TemplatePage)this.TabPages[index]).PageName = name;
        }

		public ArrayList saveConfig()
		{
			//構成の保存
			ArrayList config = new ArrayList();
			foreach	(TemplatePage tab in TabPages)
			{
				// Each tab becomes a two-element string array, name first and text second, which
				// is the shape loadConfig reads back.
				string[] tabConfig = new string[2]{tab.PageName,tab.FormatBox.Text};
				config.Add(tabConfig);
			}
			return config;
		}

		public void loadConfig(ArrayList config)
		{

			this.Init();
			// A null or empty list still produces one page, named template1, so loading always
			// leaves at least one tab.
			if (config == null || config.Count == 0)
			{
				this.addPage("template1");
			}
			else
			{
				// Each item must be a string[] with at least two entries; any other type fails the
				// cast, and a shorter array fails on item[1].
				foreach	(string[] item in config)
				{
                    // Same wiring as addPage, except that the page is built with its saved text.
                    TabPages.Add(new TemplatePage(item[0],item[1],this._emphasisSetting));
                    ((TemplatePage)TabPages[TabCount - 1]).addChangeObserver(this);
                    ((TemplatePage)TabPages[TabCount - 1]).addPreservationObserver(this);
                    ((TemplatePage)TabPages[TabCount - 1]).ChangeAction = this._changeAction;
                    this.addResetChengedObserver(((TemplatePage)TabPages[TabCount - 1]));
				}
			}
		}
        #endregion

        private EmphasisSetting _emphasisSetting = new EmphasisSetting();
        #region Memento Pattern
        public void change()
        {            
            // Every forwarded page change is passed up at once and counted; a page forwards only
            // its first edit while marked, so each marked page adds one.
            this.changeObservers();
            this.changeCnt++;
        }

        private int changeCnt = 0;
        public void preservation()
        {
            // With 3 marked pages, saving two leaves the count at 1 and stays silent; saving the
            // third brings it to 0 and notifies observers.
            this.changeCnt--;
            if (this.changeCnt == 0)
            {
                this.preservationObservers();
            }

        }
        public void resetChenged()
        {
            // The count is zeroed before the pages are reset, so their later changes are counted
            // from a clean start.
            this.changeCnt = 0;
            this.resetChengedObservers();
        }
        #region IChengeObserverInterface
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
                if (observer != null)
                {
                    observer.resetChenged();
                }
            }
        }
        #endregion
        #endregion

        #region boild
        void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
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
    }
}
