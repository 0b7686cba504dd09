using System.Runtime.InteropServices;

/// <summary>
/// A RECT: left, top, right, bottom.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
internal struct NativeRect
{
    internal int _1;
    internal int _2;
    internal int _3;
    internal int _4;
}

/// <summary>
/// A LOGBRUSH: style, colour, hatch.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
internal struct NativeBitmapInfo
{
    internal int _1;
    internal int _2;
    internal uint _3;
}

/// <summary>
/// P/Invoke declarations for the gdi32 region, brush and blit calls.
/// </summary>
internal class NativeGdi
{
    [DllImport("Gdi32.dll", EntryPoint = "CombineRgn")]
    internal static extern int _1(System.IntPtr dest, System.IntPtr src1, System.IntPtr src2, int mode);

    [DllImport("Gdi32.dll", EntryPoint = "DeleteObject")]
    internal static extern bool _1(System.IntPtr handle);

    [DllImport("Gdi32.dll", EntryPoint = "SelectClipRgn")]
    internal static extern int _1(System.IntPtr hDC, System.IntPtr region);

    [DllImport("Gdi32.dll", EntryPoint = "GetClipBox")]
    internal static extern int _1(System.IntPtr hDC, ref NativeRect rect);

    [DllImport("Gdi32.dll", EntryPoint = "PatBlt")]
    internal static extern bool _1(System.IntPtr hDC, int x, int y, int width, int height, int rop);

    [DllImport("Gdi32.dll", EntryPoint = "CreateRectRgnIndirect")]
    internal static extern System.IntPtr _1(ref NativeRect rect);

    [DllImport("Gdi32.dll", EntryPoint = "CreateBrushIndirect")]
    internal static extern System.IntPtr _1(ref NativeBitmapInfo brush);

    [DllImport("Gdi32.dll", EntryPoint = "SelectObject")]
    internal static extern System.IntPtr _2(System.IntPtr hDC, System.IntPtr handle);
}
