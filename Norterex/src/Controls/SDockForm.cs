/*
 * A tool window that hosts one floating SDockPane and stretches it over its client area. Setting
 * RootBay registers the form in that bay's Panes and unregisters it from the previous one. Closing
 * the form unregisters it as well. Command and dialog keys go to the bay first and can be consumed
 * there, while ordinary key events are passed on after the form's own handlers. The pane events
 * are re-exposed so handlers attach straight to the pane.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Norterex.Controls
{
	/// <summary>
	/// フローティングしたSDockPaneを載せるフォームです。RootBayに登録され、キー操作をRootBayへ
	/// 中継します。閉じる時、DoDisposeSDockPaneがfalseならペインは破棄せずに外します。
	/// </summary>
	public class SDockForm : Form
	{
		private SDockPane _pane;
		private SDockBay _rootBay;
		private bool _doDisposeSDockPane = true;

		public SDockForm(SDockPane pane)
		{
			_pane = pane;
			// Layout stays suspended until the pane is added and sized, so OnLayout does not run
			// against a half-built form.
			this.SuspendLayout();
			this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.Manual;
			this.KeyPreview = true;
			// The pane's size is copied only when both dimensions are positive; otherwise the form
			// keeps its default client size.
			if (pane.Width > 0 && pane.Height > 0)
				this.ClientSize = pane.Size;
			// Added after the size is set, so the first layout stretches the pane to the final
			// client rectangle.
			this.Controls.Add(pane);
			// The caption shows the selected tab's text, or is empty when no tab is selected.
			this.Text = pane.SelectedTab != null ? pane.SelectedTab.Text : "";
			this.ControlBox = pane.UseCloseButton;
			this.ResumeLayout(false);
		}

		[Browsable(false)]
		public SDockPane Pane
		{
			get { return _pane; }
		}

		/// <summary>このフォームを管理するSDockBay。設定するとそのBayのFormsに登録されます。</summary>
		[Browsable(false)]
		public SDockBay RootBay
		{
			get { return _rootBay; }
			set
			{
				// The form is removed from the old bay before switching; a disposed bay is
				// skipped.
				if (_rootBay != null && !_rootBay.IsDisposed)
					_rootBay.Panes.Remove(this);
				_rootBay = value;
				// ContainsForm prevents a second registration when the bay already lists this
				// form.
				if (value != null && !value.Panes.ContainsForm(this))
					value.Panes.Add(this);
			}
		}

		[DefaultValue(true)]
		public bool DoDisposeSDockPane
		{
			get { return _doDisposeSDockPane; }
			set { _doDisposeSDockPane = value; }
		}

		public bool UseCloseButton
		{
			get { return ControlBox; }
			set { ControlBox = value; }
		}

		internal void ClearDragState()
		{
			// Drag state lives in the pane's bar, so clearing is delegated there.
			if (_pane != null) _pane.Bar.ClearDragState();
		}

		/// <summary>ownerのフォームを親としてscreenPointに表示します。</summary>
		public void Show(Control owner, Point screenPoint)
		{
			this.Location = screenPoint;
			// Always shows with activation.
			Show(owner, true);
		}

		/// <summary>ownerのフォームを親として表示します。activateがfalseなら親をアクティブに保ちます。</summary>
		public void Show(Control owner, bool activate)
		{
			Form fm = owner != null ? owner.FindForm() : null;
			// A form is never made its own owner.
			if (fm != null && !fm.Equals(this))
				this.Owner = fm;
			Show();
			// Show activates this form, so the owner is re-activated afterwards to keep focus
			// there.
			if (!activate && fm != null)
				fm.Activate();
		}

		/// <summary>親フォームを持たずにscreenPointに表示します。</summary>
		public void ShowNoOwner(Control c, Point screenPoint)
		{
			// Without an owner the icon is copied from the control's form.
			Form fm = c != null ? c.FindForm() : null;
			if (fm != null)
				this.Icon = fm.Icon;
			this.Location = screenPoint;
			Show();
		}

		protected override void OnLayout(LayoutEventArgs levent)
		{
			base.OnLayout(levent);
			// The pane is resized only while this form is still its parent, so a pane moved
			// elsewhere is left alone.
			if (_pane != null && this.Equals(_pane.Parent))
				_pane.Bounds = ClientRectangle;
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			// Taking the pane out of Controls before the base close keeps it out of the form's
			// disposal, so it can be reused.
			if (!_doDisposeSDockPane && _pane != null && Controls.Contains(_pane))
				Controls.Remove(_pane);
			// Unregistering here covers every way the form can close.
			if (_rootBay != null && !_rootBay.IsDisposed)
				_rootBay.Panes.Remove(this);
			base.OnFormClosed(e);
		}

		#region キー操作の中継
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// The bay sees the key first; when it sets Handled, the form's own processing is
			// skipped.
			if (_rootBay != null)
			{
				SDockFormKeyEventArgs e = new SDockFormKeyEventArgs(this, keyData);
				_rootBay.DoProcessCmdKey(e);
				if (e.Handled) return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		protected override bool ProcessDialogKey(Keys keyData)
		{
			if (_rootBay != null)
			{
				SDockFormKeyEventArgs e = new SDockFormKeyEventArgs(this, keyData);
				_rootBay.DoProcessDialogKey(e);
				if (e.Handled) return true;
			}
			return base.ProcessDialogKey(keyData);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			// The bay is told only after the form's own handlers have run, and it cannot cancel
			// the event.
			if (_rootBay != null) _rootBay.DoSDockFormKeyDown(new SDockFormKeyEventArgs(this, e.KeyData));
		}

		protected override void OnKeyUp(KeyEventArgs e)
		{
			base.OnKeyUp(e);
			if (_rootBay != null) _rootBay.DoSDockFormKeyUp(new SDockFormKeyEventArgs(this, e.KeyData));
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);
			if (_rootBay != null) _rootBay.DoSDockFormKeyPress(new SDockFormKeyPressEventArgs(this, e.KeyChar));
		}

		protected override void OnPreviewKeyDown(PreviewKeyDownEventArgs e)
		{
			base.OnPreviewKeyDown(e);
			if (_rootBay != null) _rootBay.DoSDockFormPreviewKeyDown(new SDockFormPreviewKeyDownEventArgs(this, e.KeyData));
		}
		#endregion

		#region ペインのイベント
		public event BeforeCloseTabPageEventHandler BeforeCloseTabPage
		{
			// Subscribing through the form is the same as subscribing on the pane, so handlers
			// move with the pane.
			add { _pane.BeforeCloseTabPage += value; }
			remove { _pane.BeforeCloseTabPage -= value; }
		}
		public event AfterCloseTabPageEventHandler AfterCloseTabPage
		{
			add { _pane.AfterCloseTabPage += value; }
			remove { _pane.AfterCloseTabPage -= value; }
		}
		public event CancelAndDisposeEventHandler BeforeClosePane
		{
			add { _pane.BeforeClosePane += value; }
			remove { _pane.BeforeClosePane -= value; }
		}
		public event EventHandler ChangedSelectedIndex
		{
			add { _pane.ChangedSelectedIndex += value; }
			remove { _pane.ChangedSelectedIndex -= value; }
		}
		public event ChangedPaneCompositionEventHandler AfterCreatePane
		{
			add { _pane.AfterCreatePane += value; }
			remove { _pane.AfterCreatePane -= value; }
		}
		public event ChangedPaneCompositionEventHandler AfterMergedPane
		{
			add { _pane.AfterMergedPane += value; }
			remove { _pane.AfterMergedPane -= value; }
		}
		public event ChangedPaneCompositionEventHandler AfterDockedPane
		{
			add { _pane.AfterDockedPane += value; }
			remove { _pane.AfterDockedPane -= value; }
		}
		#endregion
	}
}
