/*
 * Changes native Win32 style bits of a WPF window to hide its minimize and maximize buttons, its
 * icon, or the whole system menu. The work is deferred to SourceInitialized because the window
 * handle does not exist before then.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace CD_Compare.Extensions
{
	internal static class WindowExtensions
	{
		// from winuser.h
		private const int GwlStyle = -16,
			WsSysMenu = 0x80000;

		private const int GwlExStyle = -20,
			WsExDlgmodalframe = 0x1;

		private const uint SwpNoSize = 0x0001,
			SwpNoMove = 0x0002,
			SwpNoZorder = 0x0004,
			SwpFramechanged = 0x0020;

		private const uint WmSeticon = 0x0080;

		[DllImport("user32.dll")]
		private static extern int GetWindowLong(IntPtr wnd, int index);

		[DllImport("user32.dll")]
		private static extern int SetWindowLong(IntPtr wnd, int index, int value);

		[DllImport("user32.dll")]
		private static extern bool SetWindowPos(IntPtr wnd, IntPtr wndInsertAfter, int x, int y, int width, int height,
			uint flags);

		[DllImport("user32.dll")]
		private static extern IntPtr SendMessage(IntPtr wnd, uint msg, IntPtr wparam, IntPtr lparam);

		private const int WsMaximizebox = 0x0001_0000;
		private const int WsMinimizebox = 0x0002_0000;

		public static void HideMinimizeAndMaximizeButtons(this Window window, bool hideMinimize = false,
			bool hideMaximize = false, bool hideIcon = false, bool hideAll = false)
		{
			// Must be called before the window is shown, because the handler only runs when
			// SourceInitialized fires, which happens once.
			window.SourceInitialized += (s, e) =>
			{
				var hwnd = new WindowInteropHelper(window).Handle;
				var value = GetWindowLong(hwnd, GwlStyle);
				if (hideAll)
				{
					// Removing the system menu removes the icon and all caption buttons together,
					// so the other flags are ignored in this case.
					value = value & ~WsSysMenu;
				}
				else
				{
					if (hideMaximize)
						value = value & ~WsMaximizebox;

					if (hideMinimize)
						value = value & ~WsMinimizebox;

					if (hideIcon)
					{
						// Adds the dialog-modal-frame extended style and forces a frame redraw
						// with SWP_FRAMECHANGED, then clears the big (1) and small (0) icons
						// through WM_SETICON.
						int exStyle = GetWindowLong(hwnd, GwlExStyle);
						SetWindowLong(hwnd, GwlExStyle, exStyle | WsExDlgmodalframe);
						SetWindowPos(hwnd, IntPtr.Zero, 0, 0, 0, 0, SwpNoSize | SwpNoMove | SwpNoZorder | SwpFramechanged);
						SendMessage(hwnd, WmSeticon, new IntPtr(1), IntPtr.Zero);
						SendMessage(hwnd, WmSeticon, IntPtr.Zero, IntPtr.Zero);
					}
				}

				// Both branches write the updated style back here in a single call.
				SetWindowLong(hwnd, GwlStyle, value);
			};
		}
	}
}
