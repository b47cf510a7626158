/*
 * Collects the handles of visible desktop windows, or of a given window's children, by calling the
 * user32 enumeration functions with a managed callback. Each call to GetWindows replaces the
 * collection, and the callback then adds every handle it is given. The collection keeps only the
 * handles whose item reports itself as visible.
 */
using System;
using System.Runtime;
using System.Collections.Generic;
using Core.solmeren.state.manager.WFBasedOn;

namespace Core.solmeren.state.manager {
    public class EnumWindows {
        WindowsCollection items;

        public WindowsCollection Items {
            get { return items; }
        }

        public void GetWindows() {
            items = new WindowsCollection();
            EnumWindows.UnManagedMethods.EnumWindows(
                new EnumWindows.EnumWindowsProc(WindowEnum), 0);
        }

        public void GetWindows(IntPtr hWndParent) {
            items = new WindowsCollection();
            EnumWindows.UnManagedMethods.EnumChildWindows(
                hWndParent, new EnumWindows.EnumWindowsProc(WindowEnum), 0);
        }

        /// <summary>
        /// Turns the bool from OnWindowEnum into the Win32 convention, where a nonzero return lets
        /// enumeration continue and zero stops it.
        /// </summary>
        private int WindowEnum(IntPtr hWnd, int lParam) {
            if (OnWindowEnum(hWnd))
                return 1;
            else
                return 0;
        }

        /// <summary>
        /// Subclasses can override this to filter handles, or return false to end the enumeration
        /// early.
        /// </summary>
        protected virtual bool OnWindowEnum(IntPtr hWnd) {
            items.Add(hWnd);
            return true;
        }

        private delegate int EnumWindowsProc(IntPtr hwnd, int lParam);

        private class UnManagedMethods {
            [System.Runtime.InteropServices.DllImport("user32")]
            public static extern int EnumWindows(EnumWindows.EnumWindowsProc
              lpEnumFunc, int lParam);
            [System.Runtime.InteropServices.DllImport("user32")]
            public static extern int EnumChildWindows(IntPtr hWndParent, EnumWindows.EnumWindowsProc
              lpEnumFunc, int lParam);
        }
    }

    public class WindowsCollection : Dictionary<IntPtr, WindowsItem> {
        /// <summary>
        /// Hidden windows are dropped. A handle seen twice would make the dictionary Add throw.
        /// </summary>
        public void Add(IntPtr hWnd) {
            WindowsItem item = new WindowsItem(hWnd);
            if (item.Visible)
                this.Add(hWnd, item);
        }
    }
}
