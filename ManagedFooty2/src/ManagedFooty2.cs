/*
 * Defines the argument objects that carry editor event details and an exception type that carries
 * a numeric error code. The event details are the cause of a text change, the caret line and
 * column, insert mode, and a focus change for a given view. Each argument object takes its values
 * in the constructor and exposes them through get-only properties. Error codes are negative, with
 * zero meaning no error, and the exception turns its code into Japanese text when Message is read.
 */
using System;
using System.Windows.Forms;

using System.Runtime.InteropServices;


namespace ManagedFooty2
{
	//-------------------- イベント引数関係 ここから --------------------
	// 文字列変更イベントの引数
	public class TextModifiedEventArgs
	{
		// Text_ModifiedEventコード
		public enum TextModifiedCause : int
		{
			/// <summary>
			/// Values count up from 0, so CHAR is 0 and TAB is 11; casting an int cause to this
			/// enum depends on this order, and inserting a member shifts every later value.
			/// </summary>
			MODIFIED_CAUSE_CHAR = 0,
			MODIFIED_CAUSE_IME,
			MODIFIED_CAUSE_DELETE,
			MODIFIED_CAUSE_BACKSPACE,
			MODIFIED_CAUSE_ENTER,
			MODIFIED_CAUSE_UNDO,
			MODIFIED_CAUSE_REDO,
			MODIFIED_CAUSE_CUT,
			MODIFIED_CAUSE_PASTE,
			MODIFIED_CAUSE_INDENT,
			MODIFIED_CAUSE_UNINDENT,
			MODIFIED_CAUSE_TAB
		}
		
		// 任意のプロパティ
		protected TextModifiedCause	m_nCause;	// 文字列変更の原因
		
		public TextModifiedEventArgs(TextModifiedCause nCause) : base()
		{				
			m_nCause = nCause;
		}

		// 文字列の変更発生の原因
		public TextModifiedCause Cause
		{
			get
			{
				return m_nCause;
			}
		}
	}

	// キャレット移動イベントの引数
	public class MoveCaretEventArgs : System.EventArgs
	{
		// 任意のプロパティ
		protected uint m_nLine;		// キャレットの行位置
		protected uint m_nColumn;	// キャレットの列位置

		/// <summary>
		/// Line and column are unsigned, so a negative position cannot be passed in.
		/// </summary>
		public MoveCaretEventArgs(uint nLine, uint nColumn) : base()
		{				
			m_nLine   = nLine;
			m_nColumn = nColumn;
		}

		// キャレットの行位置
		public uint Line
		{
			get
			{
				return m_nLine;
			}
		}

		// キャレットの桁位置
		public uint Column
		{
			get
			{
				return m_nColumn;
			}
		}
	}

	// インサートモード変更の引数
	public class InsertModeChangedEventArgs : System.EventArgs
	{
		// 任意のプロパティ
		protected bool m_bIsInsertMode;	// インサートモードか？
		
		/// <summary>
		/// MarshalAs U1 makes the bool cross interop calls as a single byte instead of the default
		/// four-byte BOOL.
		/// </summary>
		public InsertModeChangedEventArgs([MarshalAs(UnmanagedType.U1)] bool bIsInsertMode) : base()
		{				
			m_bIsInsertMode = bIsInsertMode;
		}

		// インサートモードか？
		public uint IsInsertMode
		{
			get
			{
				// The flag is exposed as uint, 1 for insert mode and 0 otherwise, rather than as
				// bool.
				return (uint)(m_bIsInsertMode ? 1 : 0);
			}
		}
	}

	// フォーカスイベントの引数
	public class FocusEventArgs : System.EventArgs
	{
		// プロパティ
		protected int m_nView;
		protected bool m_bGotFocus;		// フォーカスを取得したか？
		
		/// <summary>
		/// The view number tells which view gained or lost focus; the bool is marshaled as one
		/// byte, as in InsertModeChangedEventArgs.
		/// </summary>
		public FocusEventArgs(int nView, [MarshalAs(UnmanagedType.U1)] bool bGotFocus) : base()
		{				
			m_bGotFocus = bGotFocus;
			m_nView     = nView;
		}

		// どちらのオブジェクトに対するフォーカスか？
		public int ViewID
		{
			get
			{
				return m_nView;
			}
		}

		// フォーカスを取得したか？
		public bool GotFocus
		{
			// The getter's return value is also marshaled as one byte, matching the constructor
			// parameter.
			[return : MarshalAs(UnmanagedType.U1)]
			get
			{
				return m_bGotFocus;
			}
		}
	}
	//------------------------- ここまで -------------------------

	//------------------- エラー関係 ここから --------------------
	// Footy2のエラーコード
	public class Footy2Exception : System.ApplicationException
	{
		public enum ErrCode : int
		{
			/// <summary>
			/// Every failure code is negative and FOOTY2ERR_NONE is 0, so any result below zero
			/// means an error.
			/// </summary>
			FOOTY2ERR_ENCODER  = -10,		// エンコーディングの異常エラー
			FOOTY2ERR_NOACTIVE = -9,		// アクティブなビューがありません
			FOOTY2ERR_404      = -8,		// ファイルまたは文字列が見つからない or 該当する内容がない
			FOOTY2ERR_NOTYET   = -7,		// 未実装の機能
			FOOTY2ERR_UNKNOWN  = -6,		// 未知のエラー
			FOOTY2ERR_NOTSELECTED = -5,		// 選択されていない
			FOOTY2ERR_NOUNDO   = -4,		// もうアンドゥ出来ない
			FOOTY2ERR_MEMORY   = -3,		// メモリが足りない
			FOOTY2ERR_NOID     = -2,		// ID未認証
			FOOTY2ERR_ARGUMENT = -1,		// パラメータがおかしい
			FOOTY2ERR_NONE     =  0         // エラー無し
		}

		// プロパティ
		protected ErrCode		m_nErrCode;

		/// <summary>
		/// Only the code is stored; the Message override below builds the text from it.
		/// </summary>
		public Footy2Exception(ErrCode nCode)
		{
			m_nErrCode = nCode;
		}

		// エラーコード
		public ErrCode Code
		{
			get
			{
				return m_nErrCode;
			}
		}

		// 例外メッセージ
		public override string Message
		{
			get
			{
				// Each negative code has its own text, while FOOTY2ERR_NONE and any value outside
				// the enum fall to the default message.
				switch(m_nErrCode)
				{
				case ErrCode.FOOTY2ERR_ENCODER:
					return "ファイルのエンコーディング形式が解読できません。";
				case ErrCode.FOOTY2ERR_NOACTIVE:
					return "アクティブなビューは存在しません。";
				case ErrCode.FOOTY2ERR_404:
					return "ファイルまたは文字列が見つかりません。";
				case ErrCode.FOOTY2ERR_NOTYET:
					return "この機能は未実装です。";
				case ErrCode.FOOTY2ERR_UNKNOWN:
					return "不明なエラーです。";
				case ErrCode.FOOTY2ERR_NOTSELECTED:
					return "選択されていません。";
				case ErrCode.FOOTY2ERR_NOUNDO:
					return "アンドゥまたはリドゥはこれ以上出来ません。";
				case ErrCode.FOOTY2ERR_MEMORY:
					return "メモリが足りません。";
				case ErrCode.FOOTY2ERR_NOID:
					return "IDが不正です。ManagedFooty2.dllの内部エラー";
				case ErrCode.FOOTY2ERR_ARGUMENT:
					return "引数が不正です。";
				default:
					return "未定義のエラーです。";
				}
			}
		}
	}
	//------------------------- ここまで -------------------------
}
