/*
 * Declares the managed side of the native Footy2.dll editor control. The Module class binds each
 * export through platform invoke with UTF-16 string marshaling. Four stdcall delegate types
 * describe the native callbacks that the Footy2SetFunc* registrations accept, and the
 * ManagedFooty2 namespace adds public handler delegates that take a single event-argument object.
 * Apart from Footy2GetLineW, which wraps a private import to copy a returned native string, every
 * member is a direct extern binding, so argument checks, ids and buffer sizes are left to callers.
 * Imports with pointer parameters are unsafe and need an unsafe context at the call site.
 */
using System;
using System.Text;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Runtime.InteropServices;

#region class Module: DLL interface declaration
/// <summary>
/// Holds only static members, so callers use the Module.Footy2... names directly and nothing
/// depends on an instance. Plain bool parameters and results in these imports use default
/// marshaling as a 4-byte value where any nonzero counts as true. The callback delegates below
/// instead marshal their bool as a single byte.
/// </summary>
class Module
{
    /// <summary>
    /// hWnd is taken as a raw IntPtr window handle. The int result is returned as is, with no check
    /// here for a failure value.
    /// </summary>
    [DllImport("Footy2.dll", CharSet=CharSet.Unicode)]
    public static extern int Footy2Create (
        IntPtr hWnd,
        int x,int y,int dx,int dy,
        int nMode);

    /// <summary>
    /// pValue is a raw address: the caller passes the address of a local, or of pinned memory, from
    /// an unsafe block. Nothing here pins or copies it, so it must stay valid for the whole call.
    /// </summary>
    [DllImport("Footy2.dll", CharSet=CharSet.Unicode)]
    public static extern unsafe int Footy2GetMetrics(
        int nID,
        int nObject,
        int* pValue);

    [DllImport("Footy2.dll", CharSet=CharSet.Unicode)]
    public static extern int Footy2SetMetrics(
        int nID,
        int nObject,
        int nValue,
        bool bRefresh);

    /// <summary>
    /// nColor is passed as raw uint bits; nothing here converts from System.Drawing.Color, so
    /// callers pack the value themselves.
    /// </summary>
    [DllImport("Footy2.dll", CharSet=CharSet.Unicode)]
    public static extern int Footy2SetColor(
        int nID,
        int nPosition,
        uint nColor,
        bool bRefresh);

    [DllImport("Footy2.dll", CharSet=CharSet.Unicode)]
    public static extern int Footy2SetFontSize(
        int nID,
        int nPoint,
        bool bRefresh);

    [DllImport("Footy2.dll", CharSet=CharSet.Unicode)]
    public static extern int Footy2SetFontFaceW(
        int nID,
        int nFontMode,
        string pString,
        bool bRefresh);

    [DllImport("Footy2.dll", CharSet = CharSet.Unicode)]
    public static extern bool Footy2IsEdited(
        int nID);

    [DllImport("Footy2.dll", CharSet = CharSet.Unicode)]
    public static extern int Footy2GetLineCode(int nID);

    [DllImport("Footy2.dll", CharSet = CharSet.Unicode)]
    public static extern int Footy2GetCharSet(int nID);

    [DllImport("Footy2.dll", CharSet = CharSet.Unicode)]
    public static extern int Footy2GetLines(int nID);

    /// <summary>
    /// pIcons is a raw address like pValue in Footy2GetMetrics. nLine is unsigned, so casting a
    /// negative int wraps it, for example -1 becomes 4294967295.
    /// </summary>
    [DllImport("Footy2.dll", CharSet = CharSet.Unicode)]
    unsafe public static extern int Footy2GetLineIcon(int nID, uint nLine, int* pIcons);

    [DllImport("Footy2.dll", CharSet = CharSet.Unicode)]
    public static extern int GetFooty2BetaVer();

    [DllImport("Footy2.dll", CharSet = CharSet.Unicode)]
    public static extern int Footy2SetSel(
        int nID,
        uint nStartLine ,
        uint nStartPos,
        uint nEndLine,
        uint nEndPos, 
        bool bRefresh);

    [DllImport("Footy2.dll", CharSet = CharSet.Unicode)]
    public static extern int Footy2ChangeView(
        int nID,
        int nView);

    [DllImport("Footy2.dll", CharSet = CharSet.Unicode)]
    public static extern int Footy2GetLineLengthW(
        int nID,
        uint nLine);


    /// <summary>
    /// The delegate is turned into a native function pointer that stays valid only while the
    /// delegate object is reachable. The caller must keep its own reference for as long as the
    /// control may call back, because a delegate created inline and then dropped can be garbage
    /// collected.
    /// </summary>
    [DllImport("Footy2.dll", CharSet = CharSet.Unicode)]
    public static extern int Footy2SetFuncMoveCaret(
        int nId, Footy2FuncMoveCaret pFunc, IntPtr pData);

    /// <summary>
    /// Each of the four pointers must address a separate uint owned by the caller; they are passed
    /// as raw addresses and are not checked for null here.
    /// </summary>
    [DllImport("Footy2.dll", CharSet = CharSet.Unicode)]
    public static extern unsafe int Footy2GetSel(
        int nID,
        uint* pStartLine,
        uint* pStartPos,
        uint* pEndLine,
        uint* pEndPos);



    [DllImport("Footy2.dll", CharSet = CharSet.Unicode)]
    public static extern int Footy2ShiftLock(int nID, bool bLocked);

    [DllImport("Footy2.dll", CharSet = CharSet.Unicode)]
    public static extern int Footy2Move(
        int nID,
        int x, 
        int y, 
        int dx, 
        int dy);

    /// <summary>
    /// Both pointers follow the same rule as Footy2GetSel: separate caller-owned uint locations
    /// that stay valid for the call.
    /// </summary>
    [DllImport("Footy2.dll", CharSet = CharSet.Unicode)]
    public static extern unsafe int Footy2GetCaretPosition(
        int nID,
        uint* pCaretLine,
        uint* pCaretPos);

    /// <summary>
    /// pFunc is subject to the same lifetime rule as in Footy2SetFuncMoveCaret: keep the delegate
    /// referenced while callbacks may arrive.
    /// </summary>
    [DllImport("Footy2.dll", CharSet = CharSet.Unicode)]
    public static extern int Footy2SetFuncInsertModeChanged(
        int nID, Footy2FuncInsertModeChanged pFunc, IntPtr pData);


    [DllImport("Footy2.dll", CharSet = CharSet.Unicode)]
    public static extern int Footy2SetCaretPosition(
        int nID, 
        uint nCaretLine,
        uint nCaretPos,
        bool bRefresh);

    [DllImport("Footy2.dll", CharSet = CharSet.Unicode)]
    public static extern int GetFooty2Ver();

    /// <summary>
    /// The focus callback delegate must likewise stay referenced by the caller for as long as the
    /// control may invoke it.
    /// </summary>
    [DllImport("Footy2.dll", CharSet = CharSet.Unicode)]
    public static extern int Footy2SetFuncFocus(
        int nID, Footy2FuncFocus pFunc, IntPtr pData);

    [DllImport("Footy2.dll", CharSet = CharSet.Unicode)]
    public static extern int Footy2Refresh(int nID);

    [DllImport("Footy2.dll", CharSet = CharSet.Unicode)]
    public static extern int Footy2GetTextLengthW(int nID, int nLineMode);




    [DllImport("Footy2.dll", CharSet=CharSet.Unicode)]
    public static extern int Footy2SetLineIcon(
        int nID, uint nLine, int nIcons, bool bRefresh);

    [DllImport("Footy2.dll", CharSet=CharSet.Unicode)]
    public static extern int Footy2SearchW(
        int nID,
        string szText,
        int nFlags);


    /// <summary>
    /// The text-modified callback follows the same lifetime rule; a collected delegate leaves the
    /// native side holding a dead function pointer.
    /// </summary>
    [DllImport("Footy2.dll", CharSet = CharSet.Unicode)]
    public static extern int Footy2SetFuncTextModified(
        int nId, Footy2FuncTextModified pFunc, IntPtr pData);

    [DllImport("Footy2.dll", CharSet = CharSet.Unicode)]
    public static extern int Footy2GetSelLengthW(int nID, int nLineMode);





    [DllImport("Footy2.dll", CharSet = CharSet.Unicode)]
    public static extern bool Footy2IsShiftLocked(int nID);

    [DllImport("Footy2.dll", CharSet = CharSet.Unicode)]
    public static extern int Footy2SelectAll(int nID, bool bRefresh);

    [DllImport("Footy2.dll", CharSet = CharSet.Unicode)]
    public static extern int Footy2Paste(int nID);

    [DllImport("Footy2.dll", CharSet = CharSet.Unicode)]
    public static extern int Footy2Cut(int nID);

    [DllImport("Footy2.dll", CharSet = CharSet.Unicode)]
    public static extern int Footy2Undo(int nID);


    [DllImport("Footy2.dll", CharSet = CharSet.Unicode)]
    public static extern int Footy2Redo(int nID);

    [DllImport("Footy2.dll", CharSet=CharSet.Unicode)]
    public static extern int Footy2Copy(int nID);


    [DllImport("Footy2.dll", CharSet=CharSet.Unicode)]
    public static extern int Footy2ClearEmphasis(int nID);

    /// <summary>
    /// Emphasised partition is added to Footy2.
    /// </summary>
    /// <param name="nID">The specified the Footy2 to add an emphasised partition  to.</param>
    /// <param name="pString1">Specify a string to search.</param>
    /// <param name="pString2">Specify a string handed over to graphics.</param>
    /// <param name="nType">
    /// One of the following types specifying the type of searching.
    /// <code>
    /// Footy2_EMPH_NORMAL, Footy2_EMPH_REGEXP, Footy2_EMPH_LINE
    /// </code>
    /// </param>
    /// <param name="nFlags">
    /// One of the followings for the pos of text paint.
    /// 
    ///  1: Footy2_EMPH_FRONT,  Footy2_EMPH_REAR, Footy2_EMPH_FCLEAR, 
    ///  2: Footy2_EMPH_FCASE, Footy2_EMPH_FREGEXP, Footy2_EMPH_FSTYLE,
    ///  3: Footy2_EMPH_FUPDATE,
    ///  4: Footy2_EMPH_FFILL, Footy2_EMPH_FSQUIGGLE, Footy2_EMPH_FUNDER.
    /// </param>
    /// <param name="nLevel">0: The score of highlighting.  Footy2_EMPH_MAXLEVEL is usable.</param>
    /// <param name="nPermission">0: The score of others highlighting can be rendered to shade a  part rendered.  Footy2_EMPH_MAXPERM is usable.</param>
    /// <param name="nIndependence">0: The score of  rendering within a section which you render.  Footy2_EMPH_MAXEMP is usable.</param>
    /// <param name="nColor">Color code of highlighting.</param>
    /// 
    [DllImport("Footy2.dll", CharSet = CharSet.Unicode)]
    public static extern int Footy2AddEmphasisW(
        int nID, string pString1, string pString2, int nType, int nFlags,
        int nLevel, int nPermission, int nIndependence, uint nColor);


    [DllImport("Footy2.dll", CharSet = CharSet.Unicode)]
    public static extern int Footy2FlushEmphasis(int nID);


    /// <summary>
    /// szPath is passed as a UTF-16 string, so paths containing non-ASCII characters reach the
    /// native side without an ANSI conversion.
    /// </summary>
    [DllImport("Footy2.dll", CharSet=CharSet.Unicode)]
    public static extern int Footy2SaveToFileW(
        int nID,
        string szPath,
        int  nCharSets,
        int nLineMode);

    [DllImport("Footy2.dll", CharSet=CharSet.Unicode)]
    public static extern int Footy2TextFromFileW(
        int nID,
        string szPath,
        int nCharSets);


    [DllImport("Footy2.dll", CharSet=CharSet.Unicode)]
    public static extern int Footy2CreateNew(int nID);

    /// <summary>
    /// The StringBuilder is marshaled as a writable UTF-16 buffer sized from its Capacity, and its
    /// contents are copied back after the call. nSize is passed as a separate int and nothing here
    /// ties it to that Capacity.
    /// </summary>
    [DllImport("Footy2.dll", CharSet=CharSet.Unicode)]
    public static extern int Footy2GetSelTextW(
        int nID,
        StringBuilder pString,
        int nLineMode,
        int nSize);

    [DllImport("Footy2.dll", CharSet = CharSet.Unicode)]
    public static extern int Footy2GetVisibleColumns(
        int nID,
        int nViewID);

    /// <summary>
    /// The pointer the native side receives for pString is only valid during this call.
    /// </summary>
    [DllImport("Footy2.dll", CharSet = CharSet.Unicode)]
    public static extern int Footy2SetLineW(
        int nID,
        uint nLine,
        string pString,
        bool bRedraw);

    /// <summary>
    /// The returned pointer is copied into a managed string right after the call returns; the
    /// buffer stays owned by the native side.
    /// </summary>
    public static string Footy2GetLineW(
        int nID,
        uint nLine)
    {
        // PtrToStringUni reads up to the first null character. If the native call returns a zero
        // pointer, the result is null rather than an empty string.
        return Marshal.PtrToStringUni(Footy2GetLineWPtr(nID, nLine));
    }

    /// <summary>
    /// Returning IntPtr instead of string keeps the marshaler from freeing the returned memory,
    /// which it does for string return types. EntryPoint binds this private name to the native
    /// Footy2GetLineW export.
    /// </summary>
    [DllImport("Footy2.dll", CharSet = CharSet.Unicode, EntryPoint = "Footy2GetLineW")]
    private static extern IntPtr Footy2GetLineWPtr(
        int nID,
        uint nLine);

    [DllImport("Footy2.dll", CharSet=CharSet.Unicode)]
    public static extern int Footy2GetVisibleLines(
        int nID,
        int nViewID);


    /// <summary>
    /// Uses the same buffer marshaling as Footy2GetSelTextW: allocate the StringBuilder with enough
    /// Capacity before the call, because the marshaler passes only that much space.
    /// </summary>
    [DllImport("Footy2.dll", CharSet=CharSet.Unicode)]
    public static extern int Footy2GetTextW(
        int nID,
        StringBuilder pString,
        int nLineMode,
        int nSize);


    [DllImport("Footy2.dll", CharSet=CharSet.Unicode)]
    public static extern int Footy2SetSelTextW(
        int nID,
        string pString);


    [DllImport("Footy2.dll", CharSet=CharSet.Unicode)]
    public static extern int Footy2SetTextW(
        int nID,
        string pString);

    [DllImport("Footy2.dll", CharSet = CharSet.Unicode)]
    public static extern int Footy2SetLapel(
        int nID,
        int nColumns,
        int nMode,
        bool bRefresh);
};
#endregion

#region Delegate definition
//***************************************************************************
// Delegate Footy2FuncFocus
//***************************************************************************

// FUNC_Footy2_FOCUS
[UnmanagedFunctionPointerAttribute(CallingConvention.StdCall, CharSet=CharSet.Unicode)]
 internal delegate void Footy2FuncFocus(
    int nID,
    IntPtr pData,
    int nView,
    [MarshalAs(UnmanagedType.U1)] bool bGotFocus);


//***************************************************************************
// Delegate Footy2FuncInsertModeChanged
//***************************************************************************

// FUNC_Footy2_INSERTMODECHANGED
[UnmanagedFunctionPointerAttribute(CallingConvention.StdCall, CharSet=CharSet.Unicode)]
 internal delegate void Footy2FuncInsertModeChanged(
    int nID,
    IntPtr pData,
    [MarshalAs(UnmanagedType.U1)] bool bInsertMode);


//***************************************************************************
// Delegate Footy2FuncMoveCaret
//***************************************************************************

// FUNC_Footy2_MOVECARET
[UnmanagedFunctionPointerAttribute(CallingConvention.StdCall, CharSet=CharSet.Unicode)]
 internal delegate void Footy2FuncMoveCaret(
    int nID,
    IntPtr pData,
    uint nCaretLine,
    uint nCaretColumn);

//***************************************************************************
// Delegate Footy2FuncTextModified
//***************************************************************************


// FUNC_Footy2_TEXTMODIFIED
[UnmanagedFunctionPointerAttribute(CallingConvention.StdCall, CharSet=CharSet.Unicode)]
    internal delegate void Footy2FuncTextModified(
    int nID,
    IntPtr pData,
    int nCause);

#endregion

namespace ManagedFooty2
{
    #region delegate and class for event handling

    #region Delegate Signature

    // To handle the MoveCaret event, you need an EventHandler delegate. In your
    // listener class you implement your event handler.
    public delegate void FocusEventHandler(FocusEventArgs e);        // FUNC_Footy2_FOCUS
    /// <summary>
    /// Takes one argument object instead of the separate nID, pData and bInsertMode parameters of
    /// the native Footy2FuncInsertModeChanged delegate.
    /// </summary>
    public delegate void InsertModeChangedEventHandler(InsertModeChangedEventArgs e);   // FUNC_Footy2_INSERTMODECHANGED
    /// <summary>
    /// Receives one argument object in place of the raw nID, pData, line and column values of
    /// Footy2FuncMoveCaret.
    /// </summary>
    public delegate void MoveCaretEventHandler(MoveCaretEventArgs e);   // FUNC_Footy2_MOVECARET
    /// <summary>
    /// Receives one argument object in place of the raw nID, pData and nCause values of
    /// Footy2FuncTextModified.
    /// </summary>
    public delegate void TextModifiedEventHandler(TextModifiedEventArgs e);   // FUNC_Footy2_TEXTMODIFIED

    #endregion
};
#endregion
