using System;
using System.Runtime.InteropServices;

namespace velveTo.Threads
{
    /// <summary>
    /// COM import: the Guid and the order of the methods must match the native interface exactly.
    /// </summary>
    [ComVisible(true), ComImport(), Guid("3050f669-98b5-11cf-bb82-00aa00bdce0b"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    interface IHTMLElementRender //HTML元素
    {
        void DrawToDC([In]IntPtr hDC);
        void SetDocumentPrinter([In, MarshalAs(UnmanagedType.BStr)]string bstrPrinterName, [In]IntPtr hDC);
    }
}
