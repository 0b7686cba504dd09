/*
 * Declares gdi32 entry points, with the RECT- and LOGBRUSH-shaped structs they take, for clipping
 * a device context to rectangular regions and filling areas with a brush through a raster
 * operation. Under Win32 rules, regions and brushes created here must be freed with DeleteObject,
 * and a selected brush should first be swapped back out using the handle SelectObject returned.
 */
using System.Runtime.InteropServices;

/// <summary>
/// A RECT: left, top, right, bottom.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
internal struct NativeRect
{
    /// <summary>
    /// Sequential layout keeps these four 32-bit fields in RECT order, so the struct can be passed
    /// by ref to native code.
    /// </summary>
    internal int Left;
    internal int Top;
    internal int Right;
    internal int Bottom;
}

/// <summary>
/// A LOGBRUSH: style, colour, hatch.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
internal struct NativeBitmapInfo
{
    internal int Style;
    internal int Color;
    internal uint Hatch;
}

/// <summary>
/// P/Invoke declarations for the gdi32 region, brush and blit calls.
/// </summary>
internal class NativeGdi
{
    [DllImport("Gdi32.dll", EntryPoint = "CombineRgn")]
    internal static extern int CombineRgn(System.IntPtr dest, System.IntPtr src1, System.IntPtr src2, int mode);

    [DllImport("Gdi32.dll", EntryPoint = "DeleteObject")]
    internal static extern bool DeleteObject(System.IntPtr handle);

    /// <summary>
    /// Win32 clips with a copy of the region, so the caller still owns the handle passed here and
    /// must delete it.
    /// </summary>
    [DllImport("Gdi32.dll", EntryPoint = "SelectClipRgn")]
    internal static extern int SelectClipRgn(System.IntPtr hDC, System.IntPtr region);

    [DllImport("Gdi32.dll", EntryPoint = "GetClipBox")]
    internal static extern int GetClipBox(System.IntPtr hDC, ref NativeRect rect);

    [DllImport("Gdi32.dll", EntryPoint = "PatBlt")]
    internal static extern bool PatBlt(System.IntPtr hDC, int x, int y, int width, int height, int rop);

    [DllImport("Gdi32.dll", EntryPoint = "CreateRectRgnIndirect")]
    internal static extern System.IntPtr CreateRectRgnIndirect(ref NativeRect rect);

    [DllImport("Gdi32.dll", EntryPoint = "CreateBrushIndirect")]
    internal static extern System.IntPtr CreateBrushIndirect(ref NativeBitmapInfo brush);

    [DllImport("Gdi32.dll", EntryPoint = "SelectObject")]
    internal static extern System.IntPtr SelectObject(System.IntPtr hDC, System.IntPtr handle);
}
