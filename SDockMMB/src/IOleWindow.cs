/*
 * Declares the COM IOleWindow interface so managed code can get an OLE object's window handle;
 * PreserveSig hands back raw HRESULTs instead of throwing.
 */
using System;
using System.Runtime.InteropServices;

namespace SDockMMB
{
    [ComVisible(true), ComImport, Guid("00000114-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IOleWindow
    {
        [PreserveSig]
        int GetWindow([In, Out] ref IntPtr phwnd);
        [PreserveSig]
        int ContextSensitiveHelp([In, MarshalAs(UnmanagedType.Bool)] bool fEnterMode);
    }
}
