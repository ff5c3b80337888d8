/*
 * Windows Forms designer for SDockPane that keeps a pane inside an SDockBay locked in place,
 * accepts only SDockTabPage children and treats those pages as associated components. Initialize
 * subscribes to the pane's tab selection and to the component-change and selection services, and
 * Dispose removes the same handlers. Context verbs add, remove and cycle tabs; on the main pane
 * they also dock a new pane on one side, or select the bay's panes. When the pane itself is being
 * removed, the bay's layout is rebuilt around the main pane from the remaining panes. Design-time
 * hit testing lets clicks on tab buttons and split areas reach the pane.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Windows.Forms.Design.Behavior;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace Norterex.Controls {
	internal sealed class SDockPaneDesigner : ParentControlDesigner {

		DesignerVerbCollection varbs;
		DesignerVerb varbAdd, varbRemove, varbNext, varbPrev;
		DesignerVerb varbDockTop, varbDockLeft, varbDockRight, varbDockBottom;
		DesignerVerb varbsSelectPanes, varbSelectAll;
		IDesignerHost host;

		IComponentChangeService changeService;
		DesignerActionUIService actionUiService;
		ISelectionService selectionService;


		#region IDesier系初期化処理

		public override void Initialize(IComponent component)
		{

			base.Initialize(component);

			InitializeServices();
		}

		void InitializeServices()
		{
			if(Pane != null) {
				Pane.ChangedSelectedIndex += new EventHandler(Pane_ChangedSelectedIndex);
			}

			changeService = GetService(typeof(IComponentChangeService)) as IComponentChangeService;
			if(changeService != null) {
				changeService.ComponentChanged += new ComponentChangedEventHandler(ChangeService_ComponentChanged);
				changeService.ComponentAdded += new ComponentEventHandler(ChangeService_ComponentAdded);
				changeService.ComponentRemoved += new ComponentEventHandler(ChangeService_ComponentRemoved);
				changeService.ComponentRemoving += new ComponentEventHandler(changeService_ComponentRemoving);
			}

			actionUiService = GetService(typeof(DesignerActionUIService)) as DesignerActionUIService;
			selectionService = GetService(typeof(ISelectionService)) as ISelectionService;


			if(selectionService != null) {
				selectionService.SelectionChanged += new EventHandler(SelectionService_SelectionChanged);
			}

			host = GetService(typeof(IDesignerHost)) as IDesignerHost;
		}

		void Pane_ChangedSelectedIndex(object sender, EventArgs e)
		{
			// Moving the designer selection to the newly selected tab page happens only when the
			// pane has more than one tab.
			if(Pane != null && Pane.TabCount > 1 && ((Pane as SDockPane).SelectedTab != null) && selectionService != null) {
				selectionService.SetSelectedComponents(new Control[] { Pane.SelectedTab });
			}
		}

		void changeService_ComponentRemoving(object sender, ComponentEventArgs e)
		{
			if(Pane != null) {
				// The layout is rebuilt only when the pane being removed is this designer's own
				// pane.
				if(Pane.Equals(e.Component)) {
					SDockBay bay = Pane.DockParentBay;
					if(bay != null) {
						SDockPane basepane = bay.MainPane;
						Rectangle r = bay.ClientRectangle;
						List<SDockPane> p = new List<SDockPane>();
						foreach(Control c in bay.Controls) {
							if(c is SDockPane) {
								if(!c.Equals(Pane) && !c.Equals(basepane)) {
									p.Add(c as SDockPane);
								}
							}
						}
						// The main pane's DockRect is reset to the whole bay client area first, so
						// that each remaining pane is reinserted, in Controls order and at its
						// recorded DockDireWithMainPane, into the full area.
						basepane.DockRect = r;

						foreach(SDockPane i in p) {
							basepane.DockInsertPane(i, i.DockDireWithMainPane);
						}
						// Bounds are assigned only after all insertions, so every pane takes its
						// final DockRect.
						basepane.Bounds = basepane.DockRect;
						foreach(SDockPane p2 in p) {
							p2.Bounds = p2.DockRect;
						}
					}
				}
			}
		}


		protected override void Dispose(bool disposing)
		{
			if(disposing) {
				if(Pane != null) {
					// Removal with a new delegate works because delegate equality compares the
					// target and the method.
					Pane.ChangedSelectedIndex -= new EventHandler(Pane_ChangedSelectedIndex);
				}

				if(changeService != null) {
					changeService.ComponentChanged -= new ComponentChangedEventHandler(ChangeService_ComponentChanged);
					changeService.ComponentAdded -= new ComponentEventHandler(ChangeService_ComponentAdded);
					changeService.ComponentRemoved -= new ComponentEventHandler(ChangeService_ComponentRemoved);
					changeService.ComponentRemoving -= new ComponentEventHandler(changeService_ComponentRemoving);
				}

				if(varbs != null) {
					varbs.Clear();
				}

				if(selectionService != null) {
					selectionService.SelectionChanged -= new EventHandler(SelectionService_SelectionChanged);
				}
			}

			base.Dispose(disposing);
		}


		#endregion

		/// <summary>
		/// 選択ルール。ドック枠をデザイナ上移動・サイズ変更不能にするため。
		/// </summary>
		public override SelectionRules SelectionRules
		{
			get
			{
				// Inside a bay the pane can't be moved or resized in the designer; a pane placed
				// elsewhere keeps the default rules.
				if(Pane != null && Pane.DockParentBay != null) {
					return SelectionRules.Locked;
				}
				return base.SelectionRules;
			}
		}

		public override ICollection AssociatedComponents
		{
			get
			{
				// Only direct SDockTabPage children are reported; other child controls are left
				// out.
				if(Control != null) {
					List<Control> ctrls = new List<Control>();
					foreach(Control c in Control.Controls) {
						if(c is SDockTabPage) {
							ctrls.Add(c);
						}
					}
					return ctrls.ToArray();
				}
				return base.AssociatedComponents;
			}
		}

		public override bool CanParent(Control control)
		{
			return control is SDockTabPage;
		}

		public override bool CanParent(ControlDesigner controlDesigner)
		{
			return ( controlDesigner != null && controlDesigner.Control is SDockTabPage );
		}

		#region 右クリック

		public override DesignerVerbCollection Verbs
		{
			get
			{
				// The base verbs are built once. The dock and select verbs are appended once, on
				// the first read made while the pane is the main pane of a bay; the varbDockTop
				// null check keeps them from being added twice.
				if(varbs == null) {
					varbs = new DesignerVerbCollection();
					varbAdd = new DesignerVerb("タブの追加", new EventHandler(Varbs_AddPage));
					varbRemove = new DesignerVerb("タブの削除", new EventHandler(Varbs_RemovePage));
					varbNext = new DesignerVerb("次のタブを選択", new EventHandler(Varbs_NextPage));
					varbPrev = new DesignerVerb("前のタブを選択", new EventHandler(Varbs_PrevPage));
					varbs.Add(varbAdd);
					varbs.Add(varbRemove);
					varbs.Add(varbNext);
					varbs.Add(varbPrev);
				}
				if(Pane != null && Pane.DockParentBay != null && Pane.IsMainPane && varbDockTop == null) {
					varbDockTop = new DesignerVerb("新規Paneを上にドッキング", new EventHandler(Varbs_DockTop));
					varbDockLeft = new DesignerVerb("新規Paneを左にドッキング", new EventHandler(Varbs_DockLeft));
					varbDockBottom = new DesignerVerb("新規Paneを下にドッキング", new EventHandler(Varbs_DockBottom));
					varbDockRight = new DesignerVerb("新規Paneを右にドッキング", new EventHandler(Varbs_DockRight));
					varbsSelectPanes = new DesignerVerb("親SDockBay内のSDockPaneを全て選択", new EventHandler(Varbs_SelectAll));
					varbSelectAll = new DesignerVerb("親SDockBayを含めて全SDockPaneを選択", new EventHandler(Varbs_SelectAll2));
					varbs.Add(varbDockTop);
					varbs.Add(varbDockLeft);
					varbs.Add(varbDockRight);
					varbs.Add(varbDockBottom);
					varbs.Add(varbsSelectPanes);
					varbs.Add(varbSelectAll);
				}
				// Enabled states are recomputed on every read, because the selected tab and the
				// tab count change between menu openings.
				if(( Control as SDockPane ).SelectedTab == null) {
					varbRemove.Enabled = false;
				} else {
					varbRemove.Enabled = true;
				}

				// Next and previous need at least two tabs; with zero or one tab both stay
				// disabled.
				if(Pane != null && Pane.TabCount > 1) {
					varbNext.Enabled = true;
					varbPrev.Enabled = true;
				} else {
					varbNext.Enabled = false;
					varbPrev.Enabled = false;
				}
				return varbs;
			}
		}

		SDockPane Pane { get { return Control as SDockPane; } }

		bool CheckServiceAlive()
		{
			// Adding and removing tabs need the designer host and the change service; without them
			// the verbs do nothing.
			if(Pane == null || host == null || changeService == null) return false;
			return true;
		}

		void Varbs_AddPage(object sender, EventArgs e)
		{
			if(!CheckServiceAlive()) {
				return;
			}

			// The changing and changed notifications bracket the edit on both the pane and the new
			// page, so the designer records the change. The new page takes its generated component
			// name as its text.
			changeService.OnComponentChanging(Pane, null);
			SDockTabPage tp = null;
			tp = host.CreateComponent(typeof(SDockTabPage)) as SDockTabPage;
			changeService.OnComponentChanging(tp, null);
			tp.Text = tp.Name;
			Pane.TabPages.Add(tp);
			changeService.OnComponentChanged(tp, null, null, null);
			changeService.OnComponentChanged(Pane, null, null, null);
		}

		void Varbs_RemovePage(object sender, EventArgs e)
		{
			if(!CheckServiceAlive()) {
				return;
			}

			if(Pane.SelectedTab == null) return;

			SDockTabPage tp = Pane.SelectedTab;

			changeService.OnComponentChanging(Pane, null);


			// The page is detached from the pane before it is destroyed, and the selection moves
			// to the pane so that no destroyed component remains selected.
			Pane.Remove(tp);
			host.DestroyComponent(tp);
			selectionService.SetSelectedComponents(new object[] { Pane });

			changeService.OnComponentChanged(Pane, null, null, null);
		}

		void Varbs_NextPage(object sender, EventArgs e)
		{
			if(Pane != null) {
				if(Pane.TabCount > 1) {
					Pane.SelectNextTab(true);
				}
			}
		}

		void Varbs_PrevPage(object sender, EventArgs e)
		{
			if(Pane != null) {
				if(Pane.TabCount > 1) {
					Pane.SelectPrevTab(true);
				}
			}
		}

		void Varbs_SelectAll(object sender, EventArgs e)
		{
			if(Pane != null) {
				SDockBay bay = Pane.DockParentBay;
				if(bay != null) {
					if(selectionService != null) {
						List<System.Windows.Forms.Control> c = new List<Control>();
						foreach(Control ctrl in bay.Controls) {
							if(ctrl is SDockPane) {
								c.Add(ctrl as SDockPane);
							}
						}
						// The selection holds every SDockPane in the bay, including this one; the
						// smart-tag panel for this pane is then hidden.
						selectionService.SetSelectedComponents(c);
						if(actionUiService != null) {
							actionUiService.HideUI(Pane);
						}
					}
				}
			}
		}

		internal void Varbs_SelectAll2(object sender, EventArgs e)
		{
			if(Pane != null) {
				SDockBay bay = Pane.DockParentBay;
				if(bay != null) {
					if(selectionService != null) {
						List<System.Windows.Forms.Control> c = new List<Control>();
						// Unlike Varbs_SelectAll, the bay itself is placed first in the selection,
						// ahead of its panes.
						c.Add(bay);
						foreach(Control ctrl in bay.Controls) {
							if(ctrl is SDockPane) {
								c.Add(ctrl as SDockPane);
							}
						}
						selectionService.SetSelectedComponents(c);
						if(actionUiService != null) {
							actionUiService.HideUI(Pane);
						}
					}
				}
			}
		}

		void Varbs_DockTop(object sender, EventArgs e)
		{
			CreateAndAddNewPane(SDockDirection.Top);
		}

		void Varbs_DockLeft(object sender, EventArgs e)
		{
			CreateAndAddNewPane(SDockDirection.Left);
		}

		void Varbs_DockRight(object sender, EventArgs e)
		{
			CreateAndAddNewPane(SDockDirection.Right);
		}

		void Varbs_DockBottom(object sender, EventArgs e)
		{
			CreateAndAddNewPane(SDockDirection.Bottom);
		}

		void CreateAndAddNewPane(SDockDirection dire)
		{
			SDockPane basepane = Pane;
			if(basepane != null && basepane.DockParentBay != null) {
				// Every step runs inside one designer transaction so it commits as a single
				// change; if the host returns no transaction, no pane is created.
				DesignerTransaction tran = host.CreateTransaction();
				if(tran != null) {
					using(tran) {
						SDockBay bay = basepane.DockParentBay;
						bay.ResetUnDockingItems();
						changeService.OnComponentChanging(bay, null);
						SDockPane newpane = host.CreateComponent(typeof(SDockPane)) as SDockPane;
						// The new pane starts at the base pane's size and gets one tab page. It
						// records its direction, which the removal handler later uses to reinsert
						// it.
						newpane.Size = basepane.Size;
						newpane.InitalizeMainProperties(bay);
						SDockTabPage tp = host.CreateComponent(typeof(SDockTabPage)) as SDockTabPage;
						tp.Text = tp.Name;
						newpane.TabPages.Add(tp);
						newpane.DockDireWithMainPane = dire;
						bay.Controls.Add(newpane);
						// The pane is added to the bay's Controls before it is inserted into the
						// dock layout.
						basepane.DockInsertPane(newpane, dire);

						// Bounds are set after DockInsertPane, so both panes take the DockRect it
						// computed.
						basepane.Bounds = basepane.DockRect;
						newpane.Bounds = newpane.DockRect;

						changeService.OnComponentChanged(bay, null, null, null);
						tran.Commit();

						if(actionUiService != null) {
							actionUiService.HideUI(basepane);
						}
					}
				}
			}
		}
		#endregion

		#region Adorner

		public void Invalidate()
		{
			// Refreshes the selection glyphs and then repaints each adorner, so that the glyphs
			// follow layout changes.
			this.BehaviorService.SyncSelection();
			this.BehaviorService.Invalidate();
			BehaviorServiceAdornerCollection adorners = this.BehaviorService.Adorners;
			if(adorners != null) {
				foreach(Adorner adorner in adorners) {
					adorner.Invalidate();
				}
			}
		}
		#endregion

		#region Handling changes

		void ChangeService_ComponentAdded(object sender, ComponentEventArgs e)
		{
		}

		void ChangeService_ComponentRemoved(object sender, ComponentEventArgs e)
		{
		}

		void ChangeService_ComponentChanged(object sender, ComponentChangedEventArgs e)
		{
		}
		#endregion

		void SelectionService_SelectionChanged(object sender, EventArgs e)
		{
		}

		protected override void OnGiveFeedback(GiveFeedbackEventArgs e)
		{
			// Turning default cursors off stops drag feedback from overriding the cursor.
			e.UseDefaultCursors = false;
			base.OnGiveFeedback(e);
		}

		protected override void OnSetCursor()
		{

			if(Pane != null) {
				// While the pane is moving a splitter, the base cursor handling is skipped so the
				// cursor set by the pane stays.
				if(Pane.IsMovingSpliter) {
					return;
				}
			}
			base.OnSetCursor();
		}

		/// <summary>
		/// Returning true hands the mouse event to the pane at design time. For example, a click
		/// inside a visible tab button's bounds returns true, so the pane handles it instead of the
		/// designer.
		/// </summary>
		protected override bool GetHitTest(Point point)
		{
			SDockPane pane = Pane;
			if(pane != null) {
				Point clientpoint = pane.PointToClient(point);
				// The point arrives in screen coordinates and is converted to pane client
				// coordinates before the button bounds are tested.
				foreach(SDockTabPage tp in pane) {
					if(tp.Button.Visible) {
						if(tp.Button.Bounds.Contains(clientpoint)) {
							return true;
						}
					}
				}
				if(pane.HitTestForLButtonL(clientpoint)) {
					return true;
				}
				if(pane.HitTestForLButtonR(clientpoint)) {
					return true;
				}
				// Split areas are tested only for a pane inside a bay that has no undocking item.
				// A positive GetSplitType result means the point lies in a split area, and the out
				// direction is not used here.
				if(pane.Parent is SDockBay && !( pane.Parent as SDockBay ).HasUnDockingItem) {
					SDockDirection dire = SDockDirection.Top;
					int directype = pane.GetSplitType(clientpoint, out dire);
					if(directype > 0) {
						return true;
					}
				}
			}
			return base.GetHitTest(point);
		}
	}
}
