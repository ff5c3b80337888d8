/*
 * Docks, merges and floats tab pages and whole panes, and keeps the layout tree that places panes
 * inside a bay. DoDockDropData handles a finished drag: it either docks the dragged page or pane
 * beside this one through DockParentBay.Add, or merges it into this pane's tabs. The CanMerge hit
 * tests gate those drops by the bay's MergeCondition. FloatThis and FloatPage move content into
 * new SDockForm windows. Each pane links to a DockRoot and to right and bottom children, and owns
 * a DockRect; DockInsertPane and DockRemoveThis split and regrow those rectangles. OnParentChanged
 * keeps _dockParentBay in step with the parent, and every change is bracketed by
 * BeginUpdate/EndUpdate.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Collections.Generic;

namespace Norterex.Controls
{
	public sealed partial class SDockPane : SDockBase, ISupportBeginUpdate, IEnumerable<SDockTabPage>
	{
		/// <summary>
		/// Acts on the data type in the drag: an SDockTabPage or an SDockPane is docked on side
		/// dire when ismerge is false, or merged into this pane's tabs when it is true. A reserver
		/// that is a tab page is the tab the drop landed on. Any other data type does nothing.
		/// </summary>
		internal void DoDockDropData(object reserver, DragEventArgs drgevent, bool ismerge, SDockDirection dire)
		{
			if(drgevent.Data.GetDataPresent(typeof(SDockTabPage)))
			{
				// タブページをドロップしたら
				if(!ismerge)
				{
					// ドックする
					SDockTabPage tp = drgevent.Data.GetData(typeof(SDockTabPage)) as SDockTabPage;

					// The bay's drop helper is hidden before anything else, so it goes away even
					// when the drop is then refused.
					if(DockParentBay != null)
						DockParentBay.DockRequestHideHelper();

					// Only a page whose parent is a pane gets docked; for a null or differently
					// parented page nothing happens after the helper is hidden.
					if(tp != null && tp.Parent is SDockPane)
					{
						tp.Button.ClearDragState();	//　ボタンのドラッグ状態解除

						SDockPane parentPane = tp.Parent as SDockPane;
						// A page dragged in from another bay may leave that bay's helper showing,
						// so that helper is hidden too.
						if(parentPane.DockParentBay != null && !parentPane.DockParentBay.Equals(DockParentBay))
							parentPane.DockParentBay.DockRequestHideHelper();

						// Read before the page leaves, so that a floating form whose pane ends up
						// with no tabs can be closed afterwards.
						SDockForm oldBayForm = parentPane.Parent as SDockForm;
						BeginUpdate();
						// GetNewTabPane moves the page into a new pane, which is returned inside
						// an update; that pane is docked relative to this one, and then the new
						// pane and this pane are released in turn.
						SDockPane p = parentPane.GetNewTabPane(tp, true, false);
						DockParentBay.Add(p, this, dire);
						p.EndUpdate();
						EndUpdate();
					
						if(oldBayForm != null && parentPane.TabCount == 0)
							oldBayForm.Close();

					}
				}
				else
				{
					// マージ
					SDockTabPage tp = drgevent.Data.GetData(typeof(SDockTabPage)) as SDockTabPage;

					if(DockParentBay != null)
						DockParentBay.DockRequestHideHelper();

					if(tp == null)
						return;

					tp.Button.ClearDragState();


					// A drop with a direction asks the bay's CanMergeWithoutHelper; None or
					// OnlyPane refuses page merges, and the drop ends with only the drag state
					// cleared.
					if(dire != SDockDirection.None && DockParentBay != null)
					{
						SDockBay.MergeCondition condi = DockParentBay.CanMergeWithoutHelper;

						if(condi == SDockBay.MergeCondition.None || condi == SDockBay.MergeCondition.OnlyPane)
							return;
		
					}


					// toppane is the pane that now holds the dragged page; it equals this pane
					// when tabs are only being reordered.
					SDockPane toppane = tp.Parent as SDockPane;
					if(toppane != null && toppane.DockParentBay != null && !toppane.DockParentBay.Equals(DockParentBay))
						toppane.DockParentBay.DockRequestHideHelper();
				

					SDockTabPage tp0 = reserver as SDockTabPage;
						
					if(tp0 != null)
						tp0.Button.ClearDragState();

					// MergePane does the same step before it adds pages while the pane is Hiding.
					if(HideStatus == SDockHideStatus.Hiding)
						AutoShowStopTick = Environment.TickCount;

					// Moving between panes: SuspendOnPage0 on the source collection is set for the
					// removal and cleared once the page is placed here. The source's emptiness is
					// then handled below.
					if(!this.Equals(toppane))
					{
						SDockForm fo2 = (toppane.Parent as SDockForm);
						toppane.BeginUpdate();
						toppane._tps.SuspendOnPage0 = true;
						toppane._tps.Remove(tp);
						toppane.EndUpdate();

						if(tp0 != null)
						{
							// The page goes in front of the target tab when that tab belongs to
							// this pane; otherwise, or with no target tab, it is appended.
							int oix = this.IndexOf(tp0);
							if(oix > -1)
							{
								BeginUpdate();
								Insert(oix, tp);
								EndUpdate();
							}
							else
							{
								BeginUpdate();
								_tps.Add(tp);
								EndUpdate();
							}
						}
						else
						{

							BeginUpdate();
							_tps.Add(tp);
							EndUpdate();
						}

						toppane._tps.SuspendOnPage0 = false;

						// An emptied source in a floating form closes that form; an emptied docked
						// source goes through OnPageZero, which may remove it from its bay.
						if(fo2 != null && toppane.TabCount == 0)
						{
							fo2.Close();
						}
						else
							if(toppane.TabCount == 0)
						{
							toppane.OnPageZero();
						}
					}
					else
					{
						// Reordering within this pane: the page is put back at the target tab's
						// index through TabPages.Insert.
						if(tp0 != null)
						{
							int oix = _tps.IndexOf(tp0);
							BeginUpdate();
							this.TabPages.Insert(oix, tp, true);
							EndUpdate();
							return;
						}

						BeginUpdate();
						// With no target tab the page is inserted at index Count-1; for example,
						// with four pages it goes in at index 3.
						_tps.Insert(_tps.Count-1, tp);
						EndUpdate();
					}

				}

			}
			else
				if(drgevent.Data.GetDataPresent(typeof(SDockPane)))
			{
				//　ペインをドロップしたら
				if(!ismerge)
				{
					// ドックする
					SDockPane pane = drgevent.Data.GetData(typeof(SDockPane)) as SDockPane;

					if(DockParentBay != null)
						DockParentBay.DockRequestHideHelper();

					if(pane == null)
						return;

					// For a pane drag, the drag state lives on the pane's tab bar.
					pane._tabbar.ClearDragState();	//　ボタンのドラッグ状態解除

					if(pane.DockParentBay != null && !pane.DockParentBay.Equals(DockParentBay))
						pane.DockParentBay.DockRequestHideHelper();

					
					// Walks from this pane up its parents. If the dragged pane is this pane or one
					// of its ancestors, docking it here would nest it inside itself, so the move
					// is skipped; EAfterDockedPane is still raised in that case.
					Control c = this;

					bool alreadyProcessed = false;

					do
					{
						if(c.Equals(pane))
						{
							alreadyProcessed = true;
							break;
						}

						c = c.Parent;

					}while(c != null);

					if(!alreadyProcessed)
					{
						SDockForm oldBayForm = pane.Parent as SDockForm;

						pane.BeginUpdate();
						this.BeginUpdate();

						// The pane leaves its old container, a bay or a form, before Add docks it
						// next to this pane.
						pane.RemoveThis();
						DockParentBay.Add(pane, this, dire);
		
						if(oldBayForm != null)
						{
							// The pane now lives in this bay, so its old form is told not to
							// dispose it before that form is closed.
							oldBayForm.DoDisposeSDockPane = false;

							// Setting TopMost on and then off brings this pane's top-level form to
							// the front before the floating form closes.
							if(this.TopLevelControl is Form)
								(this.TopLevelControl as Form).TopMost = true;

							if(this.TopLevelControl is Form)
								(this.TopLevelControl as Form).TopMost = false;

							oldBayForm.Close();
						}

						EndUpdate();
						pane.EndUpdate();

					}

					if(EAfterDockedPane != null)
						EAfterDockedPane(this, new ChangedPaneCompositionEventArgs(this, pane));
				}
				else
				{
					// マージ

					if(DockParentBay != null)
						DockParentBay.DockRequestHideHelper();

					SDockPane pane = drgevent.Data.GetData(typeof(SDockPane)) as SDockPane;
					if(pane.DockParentBay != null && !pane.DockParentBay.Equals(DockParentBay))
						pane.DockParentBay.DockRequestHideHelper();

					// A drop with a direction refuses pane merges when the bay allows None or
					// OnlyTabPage. The drag state is then reset on the floating form when the pane
					// floats, and on its tab bar otherwise.
					if(dire != SDockDirection.None && DockParentBay != null)
					{
						SDockBay.MergeCondition condi = DockParentBay.CanMergeWithoutHelper;

						if(condi == SDockBay.MergeCondition.None || condi == SDockBay.MergeCondition.OnlyTabPage)
						{
							if(pane.Parent is SDockForm)
								(pane.Parent as SDockForm).ClearDragState();
							else
								pane._tabbar.ClearDragState();

							return;
						}
		
					}

					// MergePane does the ancestor check, moves every tab and raises
					// EAfterMergedPane.
					MergePane(pane);

				}

			}
	   
		}
		/// <summary>
		/// A pane outside any bay can always be merged; inside a bay it can only when the bay's
		/// condition is Always or OnlyPane.
		/// </summary>
		internal bool CanMergeForSDockForm()
		{
			if(DockParentBay == null)
				return true;

			SDockBay.MergeCondition condi = DockParentBay.CanMergeWithoutHelper;

			if(condi == SDockBay.MergeCondition.Always || condi == SDockBay.MergeCondition.OnlyPane)
				return true;

			return false;
		}
		/// <summary>
		/// Hit test in this pane's client coordinates for merging one floating form into another.
		/// GetParentBay lets a floating pane use its form's RootBay. With no bay the whole client
		/// area counts.
		/// </summary>
		internal bool CanMergeFormToForm(Point cliPoint)
		{
			SDockBay nowBay = GetParentBay();

			if(nowBay == null)
			{
				return this.ClientRectangle.Contains(cliPoint);
			}

				SDockBay.MergeCondition condi = nowBay.CanMergeWithoutHelper;
				switch(condi)
				{
					case SDockBay.MergeCondition.Always:
						// A floating pane accepts the whole form: the parent's Bounds are
						// converted with RectangleToClient, so the form's frame counts as a target
						// as well.
						Rectangle r = ((this.Parent is SDockForm) ? RectangleToClient(this.Parent.Bounds) : this.ClientRectangle) ;
						return r.Contains(cliPoint);

					// OnlyTabPage and any other condition accept only the tab area, or the tab bar
					// when it is visible.
					case SDockBay.MergeCondition.OnlyTabPage:
						if(!_rectTabs.Contains(cliPoint))
						{
							if(_tabbar.Visible)
								return (_tabbar.Bounds).Contains(cliPoint);

							return false;
						}
						return true;

					case SDockBay.MergeCondition.OnlyPane:
						Rectangle r2 = ((this.Parent is SDockForm) ? RectangleToClient(this.Parent.Bounds) : this.ClientRectangle) ;
						return r2.Contains(cliPoint);

					default:

						if(!_rectTabs.Contains(cliPoint))
						{
							if(_tabbar.Visible)
								return _tabbar.Bounds.Contains(cliPoint);

							return false;
						}

						return true;

				}

		}
		/// <summary>
		/// Hit test for dropping a pane (isPane true) or a tab page at cliPoint. A floating pane
		/// accepts its whole form, and a pane outside any bay accepts its client area. Otherwise
		/// Always accepts the client area; OnlyTabPage gives pages the client area and limits panes
		/// to the tabs; OnlyPane does the reverse; any other value limits both.
		/// </summary>
		internal bool CanMerge(Point cliPoint, bool isPane)
		{
			if(this.Parent is SDockForm)
			{
				Rectangle rr = RectangleToClient(this.Parent.Bounds);
				return rr.Contains(cliPoint);
			}
					
			if(DockParentBay == null)
			{
				return this.ClientRectangle.Contains(cliPoint);
			}
			else
			{
				SDockBay.MergeCondition condi = DockParentBay.CanMergeWithoutHelper;

				switch(condi)
				{
					case SDockBay.MergeCondition.Always:
						return this.ClientRectangle.Contains(cliPoint);

					case SDockBay.MergeCondition.OnlyTabPage:

						if(!isPane)
						{
							Rectangle rr = this.ClientRectangle;
							return rr.Contains(cliPoint);
						}
					
						if(!_rectTabs.Contains(cliPoint))
						{
							if(_tabbar.Visible)
								return _tabbar.Bounds.Contains(cliPoint);

							return false;
						}

						return true;


					case SDockBay.MergeCondition.OnlyPane:

						if(isPane)
						{
							Rectangle rr = this.ClientRectangle;

							return rr.Contains(cliPoint);
						}

						if(!_rectTabs.Contains(cliPoint))
							return _tabbar.Bounds.Contains(cliPoint);

						return true;

					default:

						if(!_rectTabs.Contains(cliPoint))
						{
							if(_tabbar.Visible)
								return _tabbar.Bounds.Contains(cliPoint);

							return false;
						}

						return true;

				}

			}


		}

		/// <summary>
		/// True only when the pane is not suspended, sits in a bay or a floating form, is not the
		/// main pane and is not in design mode.
		/// </summary>
		internal bool EnabledOnPage()
		{
			

			if(!_suspendAll && (DockParentBay != null || this.Parent is SDockForm) && !IsMainPane && !DesignMode)
				return true;

			return false;
		}

		/// <summary>
		/// Runs when the pane has no pages left. A non-primary pane in a bay is taken out of it,
		/// and a pane in a floating form closes that form; EBeforeClosePane can cancel either step.
		/// A primary pane of a bay stays where it is.
		/// </summary>
		internal void OnPageZero()
		{
			if(!_suspendAll)
			{
				if(DockParentBay != null || this.Parent is SDockForm)
				{
					if(!IsMainPane && !DesignMode)
					{
						if(DockParentBay != null && !DockParentBay.Panes.IsPrimaryPane(this))
						{
							if(EBeforeClosePane != null)
							{
								CancelAndDisposeEventArgs e = new CancelAndDisposeEventArgs();
								EBeforeClosePane(this, e);

								if(e.Cancel)
									return;
								else
								{
									RemoveThis();

									// The pane is disposed only when a handler sets DoDispose;
									// with no handler it is removed but not disposed.
									if(e.DoDispose)
										base.Dispose();

									return;
								}

							}
							else
							{
								RemoveThis();
							}

							return;

						}
						else
							if(this.Parent is SDockForm)
						{

							SDockForm orgForm = (this.Parent as SDockForm);

							if(EBeforeClosePane != null)
							{
								CancelAndDisposeEventArgs e = new CancelAndDisposeEventArgs();
								EBeforeClosePane(this, e);

								if(e.Cancel)
									return;
							}

							orgForm.Close();

							return;
						}

					}
					

				}

			}

		}

		/// <summary>
		/// Moves every tab page of pane into this pane and takes pane out of its container. Returns
		/// false for null, or when pane is this pane or one of its ancestors. Otherwise it closes
		/// pane's old floating form if it had one, raises EAfterMergedPane and returns true.
		/// </summary>
		public bool MergePane(SDockPane pane)
		{
			if(pane == null)
				return false;
		
			Control c = this;

			bool alreadyProcessed = false;

			do
			{
				if(c.Equals(pane))
				{
					alreadyProcessed = true;
					break;
				}

				c = c.Parent;
			}
			while(c != null);

			if(!alreadyProcessed)
			{
				SDockForm oldBayForm = pane.Parent as SDockForm;

				pane.RemoveThis();

				// The array is sized from TabCount so that CopyTo fills it exactly; the source is
				// emptied before AddRange hands the pages to this pane.
				SDockTabPage[] stps = new SDockTabPage[pane.TabCount];

				pane.BeginUpdate();
				pane.TabPages.CopyTo(stps , 0);
	
				pane.ClearTabPages();

				BeginUpdate();

				if(HideStatus == SDockHideStatus.Hiding)
					AutoShowStopTick = Environment.TickCount;

				this.AddRange(stps);

				pane.EndUpdate(false);
				EndUpdate();

				if(oldBayForm != null)
				{
					oldBayForm.Close();
				}

				if(EAfterMergedPane != null)
				{
					EAfterMergedPane(this, new ChangedPaneCompositionEventArgs(this, pane));
				}


				return true;
			}
			else
				return false;
		}

		/// <summary>
		/// Takes this pane out of its bay and shows it in a new SDockForm at screenPoint. Returns
		/// false when there is no bay, no top-level control, or EnabledBar is false. The form's
		/// owner is the bay, or the top-level control when no bay is found.
		/// </summary>
		public bool FloatThis(Point screenPoint)
		{
			if(DockParentBay == null || TopLevelControl == null)
				return false;

			if(!EnabledBar)
				return false;

			BeginUpdate();

			// Read before RemoveThis: once the parent is no longer a bay, OnParentChanged clears
			// _dockParentBay.
			SDockBay nowBay = GetParentBay();

			Control c = nowBay != null? nowBay : (Control)TopLevelControl;

			RemoveThis();


			SDockForm newForm = new SDockForm(this);
			if(nowBay != null)
				newForm.RootBay = nowBay;

			newForm.DoDisposeSDockPane = false;
		
			// The form's title comes from the selected tab, and is empty when no tab is selected.
			newForm.Text = (SelectedTab != null ? SelectedTab.Text : "");

			PointToScreen(Location);

			// A bay with UseIWin32Window false shows the form through ShowNoOwner; otherwise Show
			// is used with c as the owner.
			if(nowBay != null && !nowBay.UseIWin32Window)
				newForm.ShowNoOwner(c, screenPoint);
			else
				newForm.Show(c, screenPoint);

			EndUpdate();
			return true;
		}
		/// <summary>
		/// Floats the pane at its current screen position, the screen point of its client origin.
		/// </summary>
		public bool FloatThis()
		{
			if(TopLevelControl != null)
			{
				Point screenPoint = PointToScreen(new Point(0, 0));
			
				return FloatThis(screenPoint);
			}

			return false;
		}

		/// <summary>
		/// Floats one page of this pane. GetNewTabPane moves the page into a new pane, which the
		/// new form hosts, and that pane is released after this one. Unlike FloatThis, no bay is
		/// needed: without one the top-level control owns the form. Returns false for a null page
		/// or one that is not in this pane.
		/// </summary>
		public bool FloatPage(SDockTabPage page, Point screenPoint)
		{
			if(TopLevelControl == null || page == null || !_tps.Contains(page))
				return false;

			SDockBay nowBay = GetParentBay();
			Control c = nowBay != null? nowBay : (Control)TopLevelControl;

			BeginUpdate();
			SDockPane newPane = GetNewTabPane(page, true, false);

			SDockForm newForm = new SDockForm(newPane);

			EndUpdate();
			newPane.EndUpdate();

			newForm.Text = page.Text;

			if(nowBay != null)
				newForm.RootBay = nowBay;

			if(nowBay != null && !nowBay.UseIWin32Window)
				newForm.ShowNoOwner(c, screenPoint);
			else
				newForm.Show(c, screenPoint);

			return true;
		}
		public bool FloatPage(SDockTabPage page)
		{
			if(TopLevelControl != null)
			{
				Point screenPoint = PointToScreen(new Point(0, 0));
	
				return FloatPage(page, screenPoint);
			}

			return false;
		}

		void InitializeDockBay(SDockBay bay)
		{

		}
		/// <summary>
		/// The bay that directly parents this pane, kept up by OnParentChanged; null while floating
		/// or outside a bay.
		/// </summary>
		[Browsable(false)]
		public SDockBay DockParentBay
		{
			get
			{
				return _dockParentBay;
			}
		}

		/// <summary>
		/// Falls back to the floating form's RootBay when the pane's parent is not a bay.
		/// </summary>
		public SDockBay GetParentBay()
		{
			if(_dockParentBay != null)
				return _dockParentBay;


			if(this.Parent is SDockForm)
				return (this.Parent as SDockForm).RootBay;

			return null;
		}

		/// <summary>
		/// CalcMainRect is rerun only when the pane enters or leaves a bay; a move from one bay to
		/// another only swaps the reference.
		/// </summary>
		protected override void OnParentChanged(EventArgs e)
		{
			SDockBay setParent = this.Parent as SDockBay;

			if(_dockParentBay == null && setParent != null)
			{
				_dockParentBay = setParent;
				
				CalcMainRect();
	
			}
			else if(_dockParentBay != null && setParent == null)
			{
				_dockParentBay = null;

				CalcMainRect();

			}
			else
				_dockParentBay = setParent;

			base.OnParentChanged (e);
		}

		/// <summary>
		/// Clears the layout links and the design rectangle; the root argument changes nothing.
		/// </summary>
		void InitializeDockItems(SDockPane root)
		{
			_dockRoot = null;
			_dockRectInitialized = false;

			_dockNodeBottom = null;
			_dockNodeRight = null;
			_dockNodeBottom = null;

			_dockRectForDesign = Rectangle.Empty;

			if(root == null)
			{

			}

		}

		/// <summary>
		/// Drops the bay reference and the layout links; unlike InitializeDockItems, it leaves
		/// _dockRectForDesign as it is.
		/// </summary>
		void DisposeDockItems()
		{
			_dockParentBay = null;
			_dockRoot = null;
			_dockRectInitialized = false;

			_dockNodeBottom = null;
			_dockNodeRight = null;


		}


		/// <summary>
		/// The pane this one hangs from in the layout tree. DockRootDirection Top means this pane
		/// is its root's bottom child; Left means it is its root's right child. Setting null marks
		/// DockRect as uninitialized.
		/// </summary>
		[Browsable(false)]
		public SDockPane DockRoot
		{
			get
			{
				return _dockRoot;
			}
			internal set
			{
				_dockRoot = value;

				if(value == null)
					_dockRectInitialized = false;
			}
		}

		[Browsable(false)]
		public SDockDirection DockRootDirection
		{
			get
			{
				return _dockRootDirection;
			}
			internal set
			{
				_dockRootDirection = value;
			}
		}
		
		
		/// <summary>
		/// The child pane to the right of this one; DockPaneBottom is the child below it.
		/// </summary>
		[Browsable(false)]
		public SDockPane DockPaneRight
		{
			get
			{
				return _dockNodeRight;
			}
			internal set
			{
				_dockNodeRight = value;
			}
		}

		[Browsable(false)]
		public SDockPane DockPaneBottom
		{
			get
			{
				return _dockNodeBottom;
			}
			internal set
			{
				_dockNodeBottom = value;
			}
		}

		/// <summary>
		/// The side of the child attached most recently; DockRemoveThis uses it to choose which
		/// child to try first.
		/// </summary>
		[Browsable(false)]
		public SDockDirection DockPaneLastDirection
		{
			get
			{
				return _dockPaneLastDirection;
			}
			internal set
			{
				_dockPaneLastDirection = value;
			}
		}

		/// <summary>
		/// Any assignment, even Rectangle.Empty, marks the rectangle as initialized.
		/// </summary>
		internal Rectangle DockRect
		{
			get
			{
				return _dockRect;
			}
			set
			{
				_dockRect = value;
				_dockRectInitialized = true;
			}
		}

		public Rectangle DockRectForDesign
		{
			get
			{
				return _dockRectForDesign;
			}
			set
			{
				_dockRectForDesign = value;
			}
		}

		/// <summary>
		/// The design rectangle is serialized only when both its width and height are positive.
		/// </summary>
		public bool ShouldSerializeDockRectForDesign()
		{
			return !_dockRectForDesign.IsEmpty && (_dockRectForDesign.Width > 0 && _dockRectForDesign.Height > 0);
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[RefreshProperties(RefreshProperties.All)]
		public SDockDirection DockDireWithMainPane
		{
			get
			{
				return _dockDireWithMainPane;
			}
			set
			{
				_dockDireWithMainPane = value;
			}
		}

		/// <summary>
		/// Serialized only for a non-main pane that sits in a bay.
		/// </summary>
		public bool ShouldSerializeDockDireWithMainPane()
		{
			return !_isMainPane && DockParentBay!=null;
		}

		internal SDockDirection DDWMPane
		{
			get
			{
				return _dockDireWithMainPane;
			}
			set
			{
				_dockDireWithMainPane = value;
			}
		}

		internal bool DockRectInitialized
		{
			get
			{
				return _dockRectInitialized;
			}
			set
			{
				_dockRectInitialized = value;
			}
		}

		/// <summary>
		/// Inside a bay the pane is removed through the bay's Remove; otherwise it is removed from
		/// its parent's Controls. With no parent nothing happens.
		/// </summary>
		public void RemoveThis()
		{
			if(this.Parent is SDockBay)
			{
				(this.Parent as SDockBay).Remove(this);
			}
			else
				if(this.Parent != null)
				this.Parent.Controls.Remove(this);
		}


		internal Size GetInitPaneSize(SDockPane pane)
		{
			return GetInitPaneSize(pane, DockRect);
		}

		/// <summary>
		/// Caps each side at bounds times the rate, with the int cast cutting off the fraction. For
		/// example, with bounds 800 wide and rate 0.5 the cap is 400: a pane 300 wide keeps 300,
		/// and a pane 0 wide gets 400.
		/// </summary>
		internal Size GetInitPaneSize(SDockPane pane, Rectangle bounds, double DockInsertMaxRate)
		{
			int pw = pane.Width;
			int ph = pane.Height;

			if(pw == 0)
				pw = (int)(bounds.Width * DockInsertMaxRate);
			else
				pw = Math.Min(pw, (int)(bounds.Width * DockInsertMaxRate));
				
			if(ph == 0)
				ph = (int)(bounds.Height * DockInsertMaxRate);
			else
				ph = Math.Min(ph, (int)(bounds.Height * DockInsertMaxRate));

			return new Size(pw, ph);

		}


		/// <summary>
		/// Same as the overload above, but the rate is read from DockParentBay, so the pane must be
		/// in a bay.
		/// </summary>
		internal Size GetInitPaneSize(SDockPane pane, Rectangle bounds)
		{
			int pw = pane.Width;
			int ph = pane.Height;

			if(pw == 0)
				pw = (int)(bounds.Width * DockParentBay.DockInsertMaxRate);
			else
				pw = Math.Min(pw, (int)(bounds.Width * DockParentBay.DockInsertMaxRate));
				

			if(ph == 0)
				ph = (int)(bounds.Height * DockParentBay.DockInsertMaxRate);
			else
				ph = Math.Min(ph, (int)(bounds.Height * DockParentBay.DockInsertMaxRate));


			return new Size(pw, ph);

		}

	

		/// <summary>
		/// Rectangle for a new pane placed on side align inside DockRect. It leaves this pane its
		/// minimum size plus a splitter, and is never negative. Example: height 500, minimum 50,
		/// splitter 4 and initial height 600 give min(446, 600) = 446; Bottom then starts at
		/// DockRect.Bottom - 446. Any other align value returns Rectangle.Empty.
		/// </summary>
		internal Rectangle GetInitPaneRect(SDockPane pane, SDockDirection align)
		{
			Size initsize = GetInitPaneSize(pane);

			switch(align)
			{
				case SDockDirection.Top:
					int ph = Math.Max(0, Math.Min(DockRect.Height - MinimumSize.Height - DockParentBay.DockSplitWidth, initsize.Height));

					return new Rectangle(DockRect.X, DockRect.Y, DockRect.Width, ph);

				case SDockDirection.Left:
					int pw = Math.Max(0, Math.Min(DockRect.Width  - MinimumSize.Width  - DockParentBay.DockSplitWidth, initsize.Width));

					return new Rectangle(DockRect.X, DockRect.Y, pw, DockRect.Height);

				case SDockDirection.Bottom:
					int ph2 = Math.Max(0, Math.Min(DockRect.Height - MinimumSize.Height - DockParentBay.DockSplitWidth, initsize.Height));

					return new Rectangle(DockRect.X, DockRect.Bottom - ph2, DockRect.Width, ph2);

				case SDockDirection.Right:
					int pw2 = Math.Max(0, Math.Min(DockRect.Width  - MinimumSize.Width  - DockParentBay.DockSplitWidth, initsize.Width));

					return new Rectangle(DockRect.Right - pw2, DockRect.Y, pw2, DockRect.Height);
			}


			return Rectangle.Empty;
		}


		/// <summary>
		/// Largest size along ori (width for Horizontal, height otherwise) that still leaves the
		/// minimum, the splitter and one more pixel, with 1 as the floor. Example: width 400,
		/// minimum 100, splitter 4 give 295.
		/// </summary>
		internal static int GetMaxRangeSize(SDockPane pane, Orientation ori)
		{
			if(ori == Orientation.Horizontal)
			{
				return Math.Max(1, pane.DockRect.Width - pane.MinimumSize.Width - pane.DockParentBay.DockSplitWidth - 1);
			}
			else
			{
				return Math.Max(1, pane.DockRect.Height - pane.MinimumSize.Height - pane.DockParentBay.DockSplitWidth - 1);
			}

		}

		/// <summary>
		/// Puts pane into the tree on side align of this pane and splits DockRect between them. For
		/// Top or Left, pane takes this pane's place under its root, or becomes the bay's
		/// TopLeftPane, and this pane becomes pane's bottom or right child. For Bottom or Right,
		/// pane becomes this pane's child on that side.
		/// </summary>
		internal void DockInsertPane(SDockPane pane, SDockDirection align)
		{

			switch(align)
			{
				case SDockDirection.Top:
					SDockDirection myDir = this.DockRootDirection;

					pane.DockRoot = this.DockRoot;
					pane.DockRootDirection = myDir;
					pane.DockPaneBottom = this;

				
					if(DockRoot == null)
					{
						DockParentBay.TopLeftPane = pane;
					}
					else if(myDir == SDockDirection.Top)
					{
						DockRoot.DockPaneBottom = pane;
					}
					else
					{
						DockRoot.DockPaneRight = pane;
					}
			
					DockRoot = pane;
					DockRootDirection = SDockDirection.Top;

					// This pane's right child moves to the new pane, re-rooted with direction
					// Left.
					if(DockPaneRight != null)
					{
						pane.DockPaneRight = DockPaneRight;
						DockPaneRight.DockRoot = pane;
						DockPaneRight.DockRootDirection = SDockDirection.Left;

						DockPaneRight = null;
					}

					pane.DockPaneLastDirection = SDockDirection.Bottom;

					Rectangle orientR1 = GetInitPaneRect(pane, SDockDirection.Top);
					pane.DockRect = orientR1;
					// Example: DockRect (0,0,400,300) and a new pane 100 high leave this pane at
					// (0,100,400,200).
					DockRect = new Rectangle(DockRect.X, DockRect.Y + orientR1.Height, DockRect.Width, DockRect.Height - orientR1.Height);

					

					break;

				case SDockDirection.Left:
					SDockDirection myDir2 = this.DockRootDirection;

					pane.DockRoot = this.DockRoot;
					pane.DockRootDirection = myDir2;
					pane.DockPaneRight = this;
				
					if(DockRoot == null)
					{
						DockParentBay.TopLeftPane = pane;
					}
					else if(myDir2 == SDockDirection.Top)
					{
						DockRoot.DockPaneBottom = pane;
					}
					else
					{
						DockRoot.DockPaneRight = pane;
					}
			
					DockRoot = pane;
					DockRootDirection = SDockDirection.Left;

					// This pane's bottom child moves to the new pane, re-rooted with direction
					// Top.
					if(DockPaneBottom != null)
					{
						pane.DockPaneBottom = DockPaneBottom;
						DockPaneBottom.DockRoot = pane;
						DockPaneBottom.DockRootDirection = SDockDirection.Top;

						DockPaneBottom = null;
					}

					pane.DockPaneLastDirection = SDockDirection.Right;

					Rectangle orientR2 = GetInitPaneRect(pane, SDockDirection.Left);
					pane.DockRect = orientR2;
					DockRect = new Rectangle(DockRect.X + orientR2.Width, DockRect.Y, DockRect.Width - orientR2.Width, DockRect.Height);

					break;

				case SDockDirection.Bottom:

					// An existing bottom child is re-rooted under the new pane, which also takes
					// this pane's last direction.
					if(DockPaneBottom != null)
					{
						pane.DockPaneBottom = DockPaneBottom;
						pane.DockPaneLastDirection = DockPaneLastDirection;
						DockPaneBottom.DockRoot = pane;
						DockPaneBottom.DockRootDirection = SDockDirection.Top;
					}
				
					DockPaneBottom = pane;
					DockPaneLastDirection = SDockDirection.Bottom;

					pane.DockRoot = this;
					pane.DockRootDirection = SDockDirection.Top;

					Rectangle orientR3 = GetInitPaneRect(pane, SDockDirection.Bottom);
					
					// The new rectangle was worked out from the old DockRect, so shrinking this
					// pane afterwards does not change it.
					DockRect = new Rectangle(DockRect.X, DockRect.Y, DockRect.Width, DockRect.Height - orientR3.Height);
					pane.DockRect = orientR3;

					break;

				case SDockDirection.Right:

					if(DockPaneRight != null)
					{
						pane.DockPaneRight = DockPaneRight;
						pane.DockPaneLastDirection = DockPaneLastDirection;
						DockPaneRight.DockRoot = pane;
						DockPaneRight.DockRootDirection = SDockDirection.Left;
					}
				
					DockPaneRight = pane;
					DockPaneLastDirection = SDockDirection.Right;

					pane.DockRoot = this;
					pane.DockRootDirection = SDockDirection.Left;
				

					Rectangle orientR4 = GetInitPaneRect(pane, SDockDirection.Right);
					DockRect = new Rectangle(DockRect.X, DockRect.Y, DockRect.Width - orientR4.Width, DockRect.Height);
					pane.DockRect = orientR4;

					break;

			}
			
		}

		/// <summary>
		/// True only when pane has no root and no children and is neither this pane nor one of its
		/// ancestors.
		/// </summary>
		internal bool DockCheckCanInsert(SDockPane pane)
		{
			if(pane == null || pane.DockRoot != null || pane.DockPaneBottom != null || pane.DockPaneRight != null)
				return false;



			Control c = this;

			bool b = true;

			do
			{
				if(c.Equals(pane))
				{
					b = false;
					break;
				}

				c = c.Parent;
			}
			while(c != null);

			return b;
		}

		/// <summary>
		/// The same ancestor walk without the link checks: false when pane is this pane or one of
		/// its ancestors.
		/// </summary>
		private bool DockCheckIsNotMyParent(SDockPane pane)
		{
			Control c = this;

			bool b = true;

			do
			{
				if(c.Equals(pane))
				{
					b = false;
					break;
				}

				c = c.Parent;

			}while(c != null);

			return b;
		}

		/// <summary>
		/// A pane can float only inside a bay, and only when the bay allows AllowRemoveFiller or
		/// the pane CanHide.
		/// </summary>
		internal bool CanFloat
		{
			get
			{
				if(DockParentBay == null)
					return false;
			
				if(!DockParentBay.AllowRemoveFiller && !CanHide)
					return false;
			
				return true;
			}
		}

		/// <summary>
		/// Takes this pane out of the tree and returns the panes whose DockRect grew to fill its
		/// space. It first tries the children through FindAndResetRight and FindAndResetBottom, in
		/// the order set by DockPaneLastDirection. If neither returns a list, the neighbours along
		/// its root's side grow instead. Returns null when the pane has no root and no children.
		/// </summary>
		internal List<SDockPane> DockRemoveThis()
		{
			if(DockPaneLastDirection == SDockDirection.Right)
			{

				if(DockPaneRight != null)
				{
					List<SDockPane> lstpn = FindAndResetRight();

					if(lstpn != null)
						return lstpn;
				}

				if(DockPaneBottom != null)
				{
					List<SDockPane> lstpn = FindAndResetBottom();

					if(lstpn != null)
						return lstpn;
				}
			}
			else
			{

				if(DockPaneBottom != null)
				{
					List<SDockPane> lstpn = FindAndResetBottom();

					if(lstpn != null)
					{

						return lstpn;
					}
				}

				if(DockPaneRight != null)
				{
					List<SDockPane> lstpn = FindAndResetRight();

					if(lstpn != null)
					{
						return lstpn;
					}
				}



			}



			if(DockRoot == null)
			{
				// With no root, any remaining child means the links do not agree, and an exception
				// is thrown.
				if(DockPaneRight != null || DockPaneBottom != null)
					throw new Exception("アルゴリズムミス");

				return null;
			}



			if(DockRootDirection == SDockDirection.Top)
			{
				if(DockPaneRight != null)
					throw new Exception("アルゴリズムミス");

				int thisLeft = Left;
				int thisRight = Right;
				int thisTop = Top;

				List<SDockPane> lst = new List<SDockPane>();
				// Collects the panes under the root along this pane's top edge, from thisLeft to
				// thisRight; the last one must end at this pane's right edge.
				DockRoot.GetInflatableListForRoot(ref lst, thisLeft, thisRight, thisTop, Orientation.Horizontal);

				if(lst.Count == 0)
					throw new Exception("アルゴリズムミス");

				if(lst[lst.Count-1].Right != Right)
					throw new Exception("アルゴリズムミス");

				for(int i = 0 ; i < lst.Count; i++)
				{
					SDockPane p = lst[i];

					// Each neighbour grows by this pane's height; for example, 100 high plus 80
					// gives 180.
					Rectangle r = new Rectangle(p.Left, p.Top, p.Width, this.Height + p.Height);
					p.DockRect = r;
				}

				if(DockPaneBottom != null)
				{
					DockRoot.DockPaneBottom = DockPaneBottom;
					DockPaneBottom.DockRoot = DockRoot;
					DockPaneBottom.DockRootDirection = SDockDirection.Top;
					DockPaneBottom = null;
				}
				else
				{

					// With no bottom child left, the root's bottom link is cleared and its last
					// direction becomes Right.
					DockRoot.DockPaneBottom = null;
					DockRoot.DockPaneLastDirection = SDockDirection.Right;
				}

				DockRoot = null;

				return lst;
			}

			if(DockRootDirection == SDockDirection.Left)
			{
				if(DockPaneBottom != null)
					throw new Exception("アルゴリズムミス");

				int thisTop = Top;
				int thisBottom = Bottom;
				int thisLeft = Left;
			
				List<SDockPane> lst = new List<SDockPane>();
				// The mirror of the Top case: neighbours along the left edge grow by this pane's
				// width, and the last must end at this pane's bottom.
				DockRoot.GetInflatableListForRoot(ref lst, thisTop, thisBottom, thisLeft, Orientation.Vertical);

				if(lst.Count == 0)
					throw new Exception("アルゴリズムミス");
			
				if(lst[lst.Count-1].Bottom != Bottom)
					throw new Exception("アルゴリズムミス");

				for(int i = 0 ; i < lst.Count; i++)
				{
					SDockPane p = lst[i];

					Rectangle r = new Rectangle(p.Left, p.Top, p.Width + this.Width, p.Height);
					p.DockRect = r;
				}

				if(DockPaneRight != null)
				{
					DockRoot.DockPaneRight = DockPaneRight;
					DockPaneRight.DockRoot = DockRoot;
					DockPaneRight.DockRootDirection = SDockDirection.Left;
					DockPaneRight = null;
				}
				else
				{

					DockRoot.DockPaneRight = null;
					DockRoot.DockPaneLastDirection = SDockDirection.Bottom;
				}
		
				DockRoot = null;

				return lst;
			}



			// Any other root direction cannot be handled, so an exception is thrown.
			throw new Exception("アルゴリズムミス");
		}
		
	}


}
