/*
 * Paints a pin mark on the title bar of the window that has the focus, and raises
 * ChangeRequestEvent with that window's handle when the left mouse button is pressed on the mark
 * (the registry then pins the window to the current activity, or unpins it). It watches the
 * foreground window and the mouse button on a background thread; where the Win32 calls are
 * missing (not Windows) it logs it and stops.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Core.solmeren.utilities.Win32;
using log4net;

namespace Core.solmeren.state.manager {
    public class TitlebarParasite {
        private static readonly ILog log = LogManager.GetLogger(typeof(TitlebarParasite));

        public delegate void ChangeRequestHandler(int hWnd);
        public event ChangeRequestHandler ChangeRequestEvent;

        private const int PollingInterval = 100;
        private const int MarkSize = 14;
        // distance of the mark's left edge from the window's right edge, left of the caption buttons
        private const int MarkRightOffset = 110;
        private const int MarkTop = 6;

        private int painted = 0;
        private bool buttonDown = false;
        private Thread thread;

        public TitlebarParasite() {
            thread = new Thread(new ThreadStart(this.run));
            thread.Name = "TitlebarParasite";
            thread.IsBackground = true;
            thread.Start();
        }

        private void run() {
            while (true) {
                try {
                    track();
                } catch (Exception e) when (e is DllNotFoundException || e is EntryPointNotFoundException) {
                    log.Warn("The title bar cannot be painted here; the titlebar parasite stops.", e);
                    return;
                } catch (Exception e) {
                    log.Error("Tracking the focused window failed.", e);
                }
                Thread.Sleep(PollingInterval);
            }
        }

        private void track() {
            int foreground = User32.GetForegroundWindow().ToInt32();
            if (foreground != painted) {
                PaintFocusOff();
            }
            if (foreground != 0) {
                paint(foreground);
            }
            bool down = (User32.GetAsyncKeyState(User32.VK_LBUTTON) & 0x8000) != 0;
            if (down && !buttonDown && painted != 0 && markBounds(painted).Contains(Cursor.Position)) {
                ChangeRequestHandler handler = ChangeRequestEvent;
                if (handler != null) {
                    handler(painted);
                }
            }
            buttonDown = down;
        }

        /// <summary>
        /// The mark's rectangle in screen coordinates.
        /// </summary>
        private Rectangle markBounds(int hWnd) {
            Rectangle window = Core.solmeren.utilities.Windows.getWindowRectangle(hWnd);
            return new Rectangle(window.Right - MarkRightOffset, window.Top + MarkTop, MarkSize, MarkSize);
        }

        private void paint(int hWnd) {
            Rectangle window = Core.solmeren.utilities.Windows.getWindowRectangle(hWnd);
            Rectangle mark = markBounds(hWnd);
            mark.Offset(-window.Left, -window.Top);
            IntPtr dc = User32.GetWindowDC(new IntPtr(hWnd));
            if (dc == IntPtr.Zero) {
                return;
            }
            try {
                using (Graphics g = Graphics.FromHdc(dc)) {
                    g.FillEllipse(Brushes.White, mark);
                    g.DrawEllipse(Pens.DarkRed, mark);
                    g.FillEllipse(Brushes.DarkRed, Rectangle.Inflate(mark, -4, -4));
                }
            } finally {
                User32.ReleaseDC(new IntPtr(hWnd), dc);
            }
            painted = hWnd;
        }

        /// <summary>
        /// Removes the mark from the window that had the focus by having it repaint its frame.
        /// </summary>
        public void PaintFocusOff() {
            if (painted == 0) {
                return;
            }
            int hWnd = painted;
            painted = 0;
            User32.SendMessage(new IntPtr(hWnd), WM.NCPAINT, new IntPtr(1), IntPtr.Zero);
        }
    }
}
