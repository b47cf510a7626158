/*
 * Declarations of the user32 functions and constants that the window helpers call. They are
 * Windows-only: elsewhere the first call throws DllNotFoundException or EntryPointNotFoundException.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace Core.solmeren.utilities.Win32 {
    public class User32 {
        /// <summary>
        /// Index for GetWindowLong and SetWindowLong that selects the extended style. The WS_EX_
        /// flags below are bits of that value.
        /// </summary>
        public const int GWL_EXSTYLE = -20;
        public const int WS_EX_TOOLWINDOW = 0x00000080;
        public const int WS_EX_APPWINDOW = 0x00040000;
        /// <summary>
        /// For WM_GETICON, wParam picks ICON_SMALL, ICON_BIG or ICON_SMALL2.
        /// </summary>
        public const int WM_GETICON = 0x007F;
        public const int WM_QUERYDRAGICON = 0x0037;
        public const int ICON_SMALL = 0;
        public const int ICON_BIG = 1;
        public const int ICON_SMALL2 = 2;
        /// <summary>
        /// Makes SendMessageTimeout return at once instead of waiting when the target window is
        /// hung.
        /// </summary>
        public const int SMTO_ABORTIFHUNG = 0x0002;
        /// <summary>
        /// GetAsyncKeyState sets the high bit (0x8000) of its result while this button is held
        /// down.
        /// </summary>
        public const int VK_LBUTTON = 0x01;

        /// <summary>
        /// Called by EnumWindows once for each top-level window; returning false ends the enumeration.
        /// </summary>
        public delegate bool WindCallBack(int hwnd, int lParam);

        /// <summary>
        /// CharSet.Auto selects the Unicode entry point on Windows, so the string arguments are
        /// marshalled as UTF-16.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll")]
        public static extern bool GetWindowRect(IntPtr hWnd, out RECT lpRect);

        [DllImport("user32.dll")]
        public static extern bool IsIconic(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern bool IsZoomed(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern bool IsWindow(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern bool IsWindowVisible(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll")]
        public static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        /// <summary>
        /// EntryPoint binds this lower-case managed name to the ShowWindow export.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "ShowWindow")]
        public static extern bool showWindow(IntPtr hWnd, int nCmdShow);

        [DllImport("user32.dll")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern IntPtr GetForegroundWindow();

        [DllImport("user32.dll")]
        public static extern short GetAsyncKeyState(int vKey);

        [DllImport("user32.dll")]
        public static extern bool SetWindowPos(int hWnd, int hWndInsertAfter, int X, int Y, int cx, int cy, int uFlags);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, StringBuilder lParam);

        /// <summary>
        /// Returns 0 when the call fails or times out; the message's result is written to
        /// lpdwResult.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int SendMessageTimeout(int hWnd, int Msg, int wParam, int lParam, int fuFlags, int uTimeout, ref IntPtr lpdwResult);

        /// <summary>
        /// Returns a DC for the whole window, title bar included. Each DC must be given back with
        /// ReleaseDC.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern IntPtr GetWindowDC(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

        [DllImport("user32.dll")]
        public static extern bool PrintWindow(IntPtr hwnd, IntPtr hdcBlt, int nFlags);

        /// <summary>
        /// The delegate must stay reachable until the call returns, because the callback runs
        /// during the call.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int EnumWindows(WindCallBack lpEnumFunc, int lParam);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int GetClassName(IntPtr hWnd, StringBuilder lpClassName, int nMaxCount);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int GetWindowText(IntPtr hWnd, StringBuilder lpString, int nMaxCount);

        /// <summary>
        /// Reads at most 256 characters, the terminator included. If the call fails, the buffer
        /// stays empty and "" is returned.
        /// </summary>
        public static string GetClassName(IntPtr hWnd) {
            StringBuilder sb = new StringBuilder(256);
            GetClassName(hWnd, sb, sb.Capacity);
            return sb.ToString();
        }

        /// <summary>
        /// nMaxCount counts the terminating null, so longer titles are cut to 1023 characters.
        /// </summary>
        public static string GetWindowText(IntPtr hWnd) {
            StringBuilder sb = new StringBuilder(1024);
            GetWindowText(hWnd, sb, sb.Capacity);
            return sb.ToString();
        }
    }
}
