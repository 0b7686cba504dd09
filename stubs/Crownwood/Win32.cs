// Stand-in for the Crownwood.Magic UI library's Win32 structures (third party; no registry serves
// it), as the program's P/Invoke declarations pass them.
using System.Runtime.InteropServices;

namespace Crownwood.Magic.Win32
{
    [StructLayout(LayoutKind.Sequential)]
    internal struct POINT
    {
        public int x;
        public int y;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct NativeSize
    {
        public int cx;
        public int cy;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct MSG
    {
        public System.IntPtr hwnd;
        public int message;
        public System.IntPtr wParam;
        public System.IntPtr lParam;
        public int time;
        public int pt_x;
        public int pt_y;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct PaintStruct
    {
        public System.IntPtr hdc;
        public int fErase;
        public int rcLeft, rcTop, rcRight, rcBottom;
        public int fRestore;
        public int fIncUpdate;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] rgbReserved;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct TrackMouseEventInfo
    {
        public int cbSize;
        public int dwFlags;
        public System.IntPtr hWnd;
        public int dwHoverTime;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct BlendFunction
    {
        public byte BlendOp;
        public byte BlendFlags;
        public byte SourceConstantAlpha;
        public byte AlphaFormat;
    }
}
