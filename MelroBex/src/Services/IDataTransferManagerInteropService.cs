using System;
using System.Runtime.InteropServices;

namespace MelroBex.Services;

/// <summary>
/// The Windows IDataTransferManagerInterop COM interface: gives a desktop window its
/// DataTransferManager and opens the share UI for it.
/// </summary>
[ComImport]
[Guid("3A3DCD6C-3EAB-43DC-BCDE-45671CE800C8")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface IDataTransferManagerInteropService
{
    IntPtr GetForWindow([In] IntPtr appWindow, [In] ref Guid riid);

    void ShowShareUIForWindow(IntPtr appWindow);
}
