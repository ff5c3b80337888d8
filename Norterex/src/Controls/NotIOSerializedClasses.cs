/*
 * Declares the event delegates and argument classes that an SDockBay and its panes raise when tab
 * pages are closed and when the pane layout changes. CancelAndDisposeEventArgs pairs the standard
 * cancel flag with a dispose flag. BeforeCloseTabPageEventArgs extends it with one cancel flag and
 * one dispose flag for each page being closed.
 */
namespace Norterex.Controls {

	public delegate void CancelAndDisposeEventHandler(object sender, CancelAndDisposeEventArgs e);
	public delegate void BeforeCloseTabPageEventHandler(object sender, BeforeCloseTabPageEventArgs e);
	public delegate void AfterCloseTabPageEventHandler(object sender, AfterCloseTabPageEventArgs e);
	public delegate void ChangedPaneCompositionEventHandler(object sender, ChangedPaneCompositionEventArgs e);

	public class CancelAndDisposeEventArgs : System.ComponentModel.CancelEventArgs {

		private bool _dodispose;

		public CancelAndDisposeEventArgs() : this(false) { }


		public CancelAndDisposeEventArgs(bool cancel) : base(cancel) {
			// Dispose starts as the opposite of cancel, so the parameterless constructor (cancel
			// false) yields DoDispose true, while cancel true yields DoDispose false.
			_dodispose = !cancel;
		}

		public bool DoDispose {
			get { return _dodispose; }
			set { _dodispose = value; }
		}
	}


	/// <summary>
	/// SDockBayのCloseTabPage中に発生するイベントの引数クラス
	/// </summary>
	public class BeforeCloseTabPageEventArgs : CancelAndDisposeEventArgs {
		private SDockTabPage[] tp;
		private bool[] _cancelItems;
		private bool[] _disposeItems;

		public BeforeCloseTabPageEventArgs(params SDockTabPage[] pages)
			: base(false) {
			tp = pages;
			// Both arrays run parallel to the page array, so index i in CancelPages and
			// DisposePages refers to Tab[i]; with no pages passed, params gives an empty array and
			// both flag arrays are empty.
			_cancelItems = new bool[tp.Length];
			_disposeItems = new bool[tp.Length];

			for(int i = 0; i < tp.Length; ++i) {
				_cancelItems[i] = false;
				_disposeItems[i] = true;
			}
		}

		public SDockTabPage[] Tab {
			get { return tp; }
		}

		/// <summary>
		/// The stored array itself is returned, so a handler sets entries in place, for example
		/// CancelPages[1] = true keeps only the second page open.
		/// </summary>
		public bool[] CancelPages {
			get { return _cancelItems; }
		}

		public bool[] DisposePages {
			get { return _disposeItems; }
		}
	}



	/// <summary>
	/// タブページを閉じた後のイベント引数クラス
	/// </summary>
	public class AfterCloseTabPageEventArgs : System.EventArgs {
		private string[] _keywords;


		public AfterCloseTabPageEventArgs(params string[] pages) {
			_keywords = pages;
		}

		/// <summary>
		/// Returns the strings given to the constructor, in the same order.
		/// </summary>
		public string[] TabKeywords {
			get { return _keywords; }
		}
	}



	/// <summary>
	/// SDockBayの<see cref="SDockBay.MainPane"/>以外のペインの構成が変更されたときのイベント引数クラス
	/// </summary>
	public class ChangedPaneCompositionEventArgs {
		private SDockPane _root;
		private SDockPane _newitem;

		public ChangedPaneCompositionEventArgs(SDockPane root, SDockPane newitem) {
			_root = root;
			_newitem = newitem;
		}

		public SDockPane Root {
			get { return _root; }
		}

		public SDockPane Target {
			get { return _newitem; }
		}
	}
}
