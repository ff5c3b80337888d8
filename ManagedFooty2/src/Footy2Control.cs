/*
 * Wraps a native Footy2 editor created over this control's handle and addressed by the integer
 * _id, which is -1 while no editor exists. Text, selection text, shift lock and view mode set
 * before the handle exists are kept in fields and pushed into the editor in OnHandleCreated. When
 * the handle is destroyed, the current text is copied back so a recreated editor shows it again.
 * Native results pass through check, which turns negative codes into Footy2Exception, and native
 * edit notices surface as TextModified followed by TextChanged.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace ManagedFooty2
{
	/// <summary>
	/// Footy2 エディタを載せるコントロール。ハンドル作成前に設定された値は保持し、エディタ作成時に反映します。
	/// </summary>
	public class Footy2Control : UserControl
	{
		/// <summary>
		/// Member order fixes the integer each enum value casts to for the native calls, so
		/// reordering members changes what is sent.
		/// </summary>
		public enum EmpMode { Single, MultiDelimiter, Keyword, Delimiter }
		public enum EmpType { None, IgnoreCase }
		public enum IndependentFlags { FlagNone }
		public enum ColorPos { SPACE, ISPACE, TAB, EOL, CURSOR_UNDER, BACKGROUND, TEXT, EOF }
		public enum FontMode { USERDEFINE }
		public enum ViewMode { CR_NORMAL }

		private const int LM_AUTOMATIC = 0;

		public event TextModifiedEventHandler TextModified;

		private int _id = -1;
		private string _text = "";
		private string _selText;
		private bool _shiftLocked;
		private bool _autoRedraw = true;
		private ViewMode _viewState = ViewMode.CR_NORMAL;
		private Footy2FuncTextModified _textModified;	// ネイティブ側が呼ぶ間は参照を保持する

		#region エディタの作成
		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			// The editor is sized to fill the control, and _viewState is passed so a mode chosen
			// earlier applies from the start.
			_id = check(Module.Footy2Create(this.Handle, 0, 0, this.Width, this.Height, (int)_viewState));
			_textModified = new Footy2FuncTextModified(onTextModified);
			check(Module.Footy2SetFuncTextModified(_id, _textModified, IntPtr.Zero));
			check(Module.Footy2SetTextW(_id, _text));
			// The pending selection text is applied after the full text and then cleared, so a
			// later handle recreation does not apply it again.
			if (_selText != null)
			{
				check(Module.Footy2SetSelTextW(_id, _selText));
				_selText = null;
			}
			check(Module.Footy2ShiftLock(_id, _shiftLocked));
		}

		protected override void OnHandleDestroyed(EventArgs e)
		{
			// The text is read through the Text getter while _id is still valid, and only then is
			// _id reset; swapping these lines would just return the stale _text.
			if (_id >= 0)
			{
				_text = this.Text;
				_id = -1;
			}
			base.OnHandleDestroyed(e);
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			// Before the editor exists nothing is moved; Footy2Create picks up the current width
			// and height.
			if (_id >= 0)
			{
				check(Module.Footy2Move(_id, 0, 0, this.Width, this.Height));
			}
		}

		private void onTextModified(int nID, IntPtr pData, int nCause)
		{
			if (TextModified != null)
			{
				// nCause is cast directly, so the values of TextModifiedCause have to match the
				// codes the native side sends.
				TextModified(new TextModifiedEventArgs((TextModifiedEventArgs.TextModifiedCause)nCause));
			}
			// TextChanged is raised for every native edit, not only from the Text setter.
			OnTextChanged(EventArgs.Empty);
		}

		private static int check(int result)
		{
			// Any negative result is cast to an ErrCode and thrown. Zero or positive results, such
			// as an editor id or a text length, are returned unchanged.
			if (result < 0)
			{
				throw new Footy2Exception((Footy2Exception.ErrCode)result);
			}
			return result;
		}
		#endregion

		#region プロパティ
		public override string Text
		{
			get
			{
				if (_id < 0)
				{
					return _text;
				}
				// Queries the length first. Example: text "abc" gives a length of 3, so the buffer
				// capacity and the limit passed to the native call are both 4.
				int length = check(Module.Footy2GetTextLengthW(_id, LM_AUTOMATIC));
				StringBuilder buffer = new StringBuilder(length + 1);
				check(Module.Footy2GetTextW(_id, buffer, LM_AUTOMATIC, length + 1));
				return buffer.ToString();
			}
			set
			{
				// null is stored as an empty string, and TextChanged fires even when no editor
				// exists yet.
				_text = value ?? "";
				if (_id >= 0)
				{
					check(Module.Footy2SetTextW(_id, _text));
				}
				OnTextChanged(EventArgs.Empty);
			}
		}

		public string SelText
		{
			set
			{
				// Before creation only the latest value is kept, to be applied once in
				// OnHandleCreated.
				if (_id < 0)
				{
					_selText = value;
					return;
				}
				check(Module.Footy2SetSelTextW(_id, value));
			}
		}

		public int SelLength
		{
			// Returns 0 when there is no editor.
			get { return _id < 0 ? 0 : check(Module.Footy2GetSelLengthW(_id, LM_AUTOMATIC)); }
		}

		public bool IsEdited
		{
			// Returns false when there is no editor; this result is not passed through check.
			get { return _id >= 0 && Module.Footy2IsEdited(_id); }
		}

		/// <summary>
		/// Affects only later color, font and select-all calls, which pass it as their redraw flag.
		/// </summary>
		public bool AutoRedraw
		{
			get { return _autoRedraw; }
			set { _autoRedraw = value; }
		}

		public bool ShiftLocked
		{
			// Reads the live state from the editor when one exists, otherwise the stored value.
			get { return _id < 0 ? _shiftLocked : Module.Footy2IsShiftLocked(_id); }
			set
			{
				_shiftLocked = value;
				if (_id >= 0)
				{
					check(Module.Footy2ShiftLock(_id, value));
				}
			}
		}

		public ViewMode ViewState
		{
			get { return _viewState; }
			set
			{
				// Stored even when an editor exists, so a recreated editor starts in this mode.
				_viewState = value;
				if (_id >= 0)
				{
					check(Module.Footy2ChangeView(_id, (int)value));
				}
			}
		}
		#endregion

		#region 強調表示・色・フォント
		/// <summary>
		/// Unlike the properties, this and the following emphasis, color, font and edit calls do
		/// not test _id, so before handle creation they pass -1 to the native side.
		/// </summary>
		public void ClearEmphasis()
		{
			check(Module.Footy2ClearEmphasis(_id));
		}

		public void AddEmphasis(string word1, string word2, EmpMode mode, EmpType type, int level, PermitLevel permission, IndependentFlags independence, Color color)
		{
			// ColorTranslator.ToWin32 packs the color as 0x00BBGGRR, so Color.Red becomes
			// 0x0000FF; the permission mask comes from PermitLevel.Value.
			check(Module.Footy2AddEmphasisW(_id, word1, word2, (int)mode, (int)type, level, permission.Value, (int)independence, (uint)ColorTranslator.ToWin32(color)));
		}

		public void FlushEmphasis()
		{
			check(Module.Footy2FlushEmphasis(_id));
		}

		public void SetColor(ColorPos position, Color color)
		{
			check(Module.Footy2SetColor(_id, (int)position, (uint)ColorTranslator.ToWin32(color), _autoRedraw));
		}

		public void SetFontFace(FontMode mode, string face)
		{
			check(Module.Footy2SetFontFaceW(_id, (int)mode, face, _autoRedraw));
		}

		public void SetFontSize(int point)
		{
			check(Module.Footy2SetFontSize(_id, point, _autoRedraw));
		}

		public override void Refresh()
		{
			// Redraws the native editor as well as the managed control.
			if (_id >= 0)
			{
				check(Module.Footy2Refresh(_id));
			}
			base.Refresh();
		}
		#endregion

		#region 編集
		/// <summary>
		/// Of these commands, only SelectAll passes the AutoRedraw flag.
		/// </summary>
		public void Cut() { check(Module.Footy2Cut(_id)); }
		public void Copy() { check(Module.Footy2Copy(_id)); }
		public void Paste() { check(Module.Footy2Paste(_id)); }
		public void SelectAll() { check(Module.Footy2SelectAll(_id, _autoRedraw)); }
		public void Undo() { check(Module.Footy2Undo(_id)); }
		public void Redo() { check(Module.Footy2Redo(_id)); }
		#endregion
	}
}
