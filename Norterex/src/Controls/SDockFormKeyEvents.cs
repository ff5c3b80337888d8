/*
 * Delegates and argument types that wrap the standard key event arguments together with the
 * SDockForm where the key was pressed, so SDockBay can tell which floating form sent it.
 */
using System.Windows.Forms;

namespace Norterex.Controls
{
	public delegate void SDockFormKeyEventHandler(object sender, SDockFormKeyEventArgs e);
	public delegate void SDockFormKeyPressEventHandler(object sender, SDockFormKeyPressEventArgs e);
	public delegate void SDockFormPreviewKeyDownEventHandler(object sender, SDockFormPreviewKeyDownEventArgs e);

	/// <summary>SDockForm上のキー操作をSDockBayへ中継する引数</summary>
	public class SDockFormKeyEventArgs : KeyEventArgs
	{
		private SDockForm _form;
		/// <summary>
		/// Keys handling, including Handled, is inherited unchanged from KeyEventArgs; only Form is
		/// added.
		/// </summary>
		public SDockFormKeyEventArgs(SDockForm form, Keys keyData) : base(keyData) { _form = form; }
		public SDockForm Form { get { return _form; } }
	}

	public class SDockFormKeyPressEventArgs : KeyPressEventArgs
	{
		private SDockForm _form;
		public SDockFormKeyPressEventArgs(SDockForm form, char keyChar) : base(keyChar) { _form = form; }
		public SDockForm Form { get { return _form; } }
	}

	public class SDockFormPreviewKeyDownEventArgs : PreviewKeyDownEventArgs
	{
		private SDockForm _form;
		public SDockFormPreviewKeyDownEventArgs(SDockForm form, Keys keyData) : base(keyData) { _form = form; }
		public SDockForm Form { get { return _form; } }
	}
}
