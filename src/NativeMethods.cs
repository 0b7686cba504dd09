/*
 * Declares User32 functions for calling from managed code through platform invoke. They cover
 * window styles and placement, painting and device contexts, focus, caret and cursor, mouse
 * tracking, layered windows and the message loop. Each is a static extern with CharSet.Auto, so
 * functions with ANSI and Unicode forms bind to the Unicode form on NT-based Windows. Struct
 * parameters passed by ref are read or filled in place by the native side.
 */
using System;
using System.Runtime.InteropServices;

using Crownwood.Magic.Docking;
using Crownwood.Magic.Win32;
using System.Diagnostics.SymbolStore;

class NativeMethods
{
	/// <summary>
	/// GetWindowLong returns, and SetWindowLong replaces, the 32-bit value at index nIndex;
	/// SetWindowLong returns the value it replaced.
	/// </summary>
	[DllImport("User32.dll", CharSet = CharSet.Auto)]
	static internal extern int GetWindowLong( IntPtr hWnd, int nIndex );

	[DllImport("User32.dll", CharSet = CharSet.Auto)]
	static internal extern int SetWindowLong( IntPtr hWnd, int nIndex, int dwNewLong );

	/// <summary>
	/// pvParam is a single int passed by reference, so only settings that read or write one int fit
	/// this signature.
	/// </summary>
	[DllImport("User32.dll", CharSet = CharSet.Auto)]
	static internal extern bool SystemParametersInfo( uint uAction, uint uParam, ref int pvParam, uint fWinInfo  );

	[DllImport("User32.dll", CharSet = CharSet.Auto)]
	static internal extern bool AnimateWindow( IntPtr hWnd, uint dwTime, uint dwFlags );

	[DllImport("User32.dll", CharSet = CharSet.Auto)]
	static internal extern bool InvalidateRect( IntPtr hWnd, ref NativeRect lpRect, bool bErase );

	/// <summary>
	/// lpCursorName is passed as a number, so this form loads cursors by resource identifier rather
	/// than by name.
	/// </summary>
	[DllImport("User32.dll", CharSet = CharSet.Auto)]
	static internal extern IntPtr LoadCursor( IntPtr hInstance, uint lpCursorName );

	[DllImport("User32.dll", CharSet = CharSet.Auto)]
	static internal extern IntPtr SetCursor( IntPtr hCursor );

	[DllImport("User32.dll", CharSet = CharSet.Auto)]
	static internal extern IntPtr GetFocus();
			
	[DllImport("User32.dll", CharSet = CharSet.Auto)]
	static internal extern IntPtr SetFocus( IntPtr hWnd );

	[DllImport("User32.dll", CharSet = CharSet.Auto)]
	static internal extern bool ReleaseCapture();

	[DllImport("User32.dll", CharSet = CharSet.Auto)]
	static internal extern bool WaitMessage();

	/// <summary>
	/// TranslateMessage and DispatchMessage take the MSG filled by GetMessage or PeekMessage, as in
	/// a hand-written message loop.
	/// </summary>
	[DllImport("User32.dll", CharSet = CharSet.Auto)]
	static internal extern bool TranslateMessage( ref MSG m );

	[DllImport("User32.dll", CharSet = CharSet.Auto)]
	static internal extern bool DispatchMessage( ref MSG m );

	[DllImport("User32.dll", CharSet = CharSet.Auto)]
	static internal extern bool PostMessage( IntPtr hWnd, int msg, uint wParam, uint lParam );

	/// <summary>
	/// SendMessage waits until the window has handled the message, while PostMessage queues it and
	/// returns.
	/// </summary>
	[DllImport("User32.dll", CharSet = CharSet.Auto)]
	static internal extern uint SendMessage( IntPtr hWnd, int msg, uint wParam, uint lParam );

	[DllImport("User32.dll", CharSet = CharSet.Auto)]
	static internal extern bool GetMessage( ref MSG msg, int hWnd, uint wFilterMin, uint wFilterMax );

	[DllImport("User32.dll", CharSet = CharSet.Auto)]
	static internal extern bool PeekMessage( ref MSG msg, int hWnd, uint wFilterMin, uint wFilterMax, uint wFlag );

	/// <summary>
	/// BeginPaint and EndPaint are used in pairs on the same PaintStruct, as are GetDC and
	/// ReleaseDC on the same handle.
	/// </summary>
	[DllImport("User32.dll", CharSet = CharSet.Auto)]
	static internal extern IntPtr BeginPaint( IntPtr hWnd, ref PaintStruct lpPaint );

	[DllImport("User32.dll", CharSet = CharSet.Auto)]
	static internal extern bool EndPaint( IntPtr hWnd, ref PaintStruct lpPaint );

	[DllImport("User32.dll", CharSet = CharSet.Auto)]
	static internal extern IntPtr GetDC( IntPtr hWnd );
				
	[DllImport("User32.dll", CharSet = CharSet.Auto)]
	static internal extern int ReleaseDC( IntPtr hWnd, IntPtr hDC );

	[DllImport("User32.dll", CharSet = CharSet.Auto)]
	static internal extern int ShowWindow( IntPtr hWnd, short cmdShow );

	[DllImport("User32.dll", CharSet = CharSet.Auto)]
	static internal extern bool MoveWindow( IntPtr hWnd, int x, int y, int width, int height, bool bRepaint );

	[DllImport("User32.dll", CharSet = CharSet.Auto)]
	static internal extern int SetWindowPos( IntPtr hWnd, IntPtr hWndAfter, int x, int y, int width, int height, uint dwSWPFlags );

	/// <summary>
	/// Draws hdcSrc onto a layered window at pptDst, with crKey as the transparent color and pblend
	/// giving the alpha blending.
	/// </summary>
	[DllImport("User32.dll", CharSet = CharSet.Auto)]
	static internal extern bool UpdateLayeredWindow( IntPtr hWnd, IntPtr hdcDst, ref POINT pptDst, ref NativeSize psize, IntPtr hdcSrc, ref POINT pptSrc, int crKey, ref BlendFunction pblend, int dwFlags );

	[DllImport("User32.dll", CharSet = CharSet.Auto)]
	static internal extern bool GetWindowRect( IntPtr hWnd, ref NativeRect rect );

	[DllImport("User32.dll", CharSet = CharSet.Auto)]
	static internal extern bool ClientToScreen( IntPtr hWnd, ref POINT point );

	[DllImport("User32.dll", CharSet = CharSet.Auto)]
	static internal extern bool ScreenToClient( IntPtr hWnd, ref POINT point );

	/// <summary>
	/// Asks for hover or leave notifications as set in eventTrack.
	/// </summary>
	[DllImport("User32.dll", CharSet = CharSet.Auto)]
	static internal extern bool TrackMouseEvent( ref TrackMouseEventInfo eventTrack );

	[DllImport("User32.dll", CharSet = CharSet.Auto)]
	static internal extern bool SetWindowRgn( IntPtr hWnd, IntPtr hRgn, bool bRedraw );

	/// <summary>
	/// The high bit of the result is set while the key is down, and the low bit gives its toggle
	/// state.
	/// </summary>
	[DllImport("User32.dll", CharSet = CharSet.Auto)]
	static internal extern ushort GetKeyState( int vk );

	[DllImport("User32.dll", CharSet = CharSet.Auto)]
	static internal extern IntPtr GetParent( IntPtr hWnd );

	[DllImport("User32.dll", CharSet = CharSet.Auto)]
	static internal extern bool DrawFocusRect( IntPtr hWnd, ref NativeRect rect );

	[DllImport("User32.dll", CharSet = CharSet.Auto)]
	static internal extern bool HideCaret( IntPtr hWnd );

	[DllImport("User32.dll", CharSet = CharSet.Auto)]
	static internal extern bool ShowCaret( IntPtr hWnd );
}
