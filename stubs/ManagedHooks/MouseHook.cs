/*
 * Stand-in for the Kennedy.ManagedHooks library (a global Windows mouse hook; not on NuGet).
 * This plain stand-in installs no system hook: while hooked, a timer on the installing thread's
 * message loop polls the pointer's position (System.Windows.Forms.Cursor.Position) and raises
 * MouseEvent with MouseEvents.Move whenever the position has changed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Kennedy.ManagedHooks
{
    public enum MouseEvents
    {
        Move
    }

    public class MouseHook
    {
        public delegate void MouseEventHandler(MouseEvents mEvent, Point point);

        public event MouseEventHandler MouseEvent;

        private readonly IntPtr instance;
        private Timer poll;
        private Point last;

        public MouseHook(IntPtr instance)
        {
            this.instance = instance;
        }

        public bool IsHooked
        {
            get { return poll != null; }
        }

        public void InstallHook()
        {
            if (poll != null)
                return;
            last = Position();
            poll = new Timer();
            poll.Interval = 20;
            poll.Tick += new EventHandler(poll_Tick);
            poll.Start();
        }

        public void UninstallHook()
        {
            if (poll == null)
                return;
            poll.Stop();
            poll.Dispose();
            poll = null;
        }

        private void poll_Tick(object sender, EventArgs e)
        {
            Point p = Position();
            if (p == last)
                return;
            last = p;
            MouseEventHandler handler = MouseEvent;
            if (handler != null)
                handler(MouseEvents.Move, p);
        }

        private static Point Position()
        {
            try
            {
                return Cursor.Position;
            }
            catch (Exception)
            {
                return Point.Empty;
            }
        }
    }
}
