/*
 * One top-level window seen by the registry: its handle, its window class (read once, when the
 * item is made), whether it is visible, and whether an application of an activity has taken it.
 */
using System;
using Core.solmeren.utilities.Win32;

namespace Core.solmeren.state.manager {
    public class WindowsItem {
        public enum SOLMERENState { Free, Taken };

        private IntPtr handle;
        private string classname;
        private SOLMERENState state = SOLMERENState.Free;

        public WindowsItem(IntPtr handle) {
            this.handle = handle;
            this.classname = ResolveClassname(handle);
        }

        public IntPtr Handle { get { return handle; } }

        public string ClassName { get { return classname; } }

        public bool Visible { get { return User32.IsWindowVisible(handle); } }

        public SOLMERENState State {
            get { return state; }
            set { state = value; }
        }

        public static string ResolveClassname(IntPtr hWnd) {
            return User32.GetClassName(hWnd);
        }
    }
}
