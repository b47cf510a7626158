using System;
using System.Text;
using System.Drawing;
using System.Collections;
using Core.solmeren.utilities.Win32;

namespace Core.solmeren.utilities {
  public class Windows {
    public static Hashtable all_active_windows = new Hashtable();
    public static string class_pattern = "";
    public static string title_pattern="";

    public Windows() { }
    
    public static Rectangle getWindowRectangle(int hwnd) {
      RECT rect = new RECT();
      User32.GetWindowRect(new System.IntPtr(hwnd), out rect);
      int width = rect.right - rect.left;
      int height = rect.bottom - rect.top;
      int x = rect.left;
      int y = rect.top;
      return new Rectangle(x, y, width, height);
    }

    public static void setWindowText(int hwnd, String t) {
      User32.SendMessage(new System.IntPtr(hwnd), WM.SETTEXT, (System.IntPtr)0, new StringBuilder(t));
    }

    public static void closeWindow(int hWnd) {
      User32.SendMessage((System.IntPtr)hWnd, WM.SYSCOMMAND, (System.IntPtr)SC.CLOSE, new System.IntPtr(4588519));
    }

    public static bool isMinimized(int hwnd) {
      return User32.IsIconic(new IntPtr(hwnd));
    }

    public static bool isMaximized(int hwnd) {
      return User32.IsZoomed(new IntPtr(hwnd));
    }

    public static bool windowExists(int hwnd) {
      return User32.IsWindow(new IntPtr(hwnd));
    }

    public static void showInATaskbar(int hwnd, bool visible) {
      if (visible) {
        User32.SetWindowLong(new System.IntPtr(hwnd), User32.GWL_EXSTYLE, User32.GetWindowLong(new IntPtr(hwnd), User32.GWL_EXSTYLE) & ~User32.WS_EX_TOOLWINDOW);
        User32.showWindow(new System.IntPtr(hwnd), (int)WinEvents.SW.SHOW);
        User32.SetForegroundWindow(new System.IntPtr(hwnd));
        return;
      }
      User32.showWindow(new System.IntPtr(hwnd), (int)WinEvents.SW.HIDE);
      User32.SetWindowLong(new System.IntPtr(hwnd), User32.GWL_EXSTYLE, User32.GetWindowLong(new IntPtr(hwnd), User32.GWL_EXSTYLE) | User32.WS_EX_TOOLWINDOW);
      User32.showWindow(new System.IntPtr(hwnd), (int)WinEvents.SW.SHOWNORMAL);
    }

    public static void showInAltTabChain(int hwnd, bool visible) {
      int mask_attr1 = User32.WS_EX_TOOLWINDOW;
      int notmask_attr1 = ~User32.WS_EX_TOOLWINDOW;
      int attr_to_add = User32.WS_EX_APPWINDOW;
      int attr_to_remove = ~User32.WS_EX_APPWINDOW;

      if (visible) {
        User32.showWindow(new System.IntPtr(hwnd), (int)WinEvents.SW.HIDE);

        User32.SetWindowLong(new System.IntPtr(hwnd), User32.GWL_EXSTYLE,
          (User32.GetWindowLong(new IntPtr(hwnd), User32.GWL_EXSTYLE) | attr_to_add) & notmask_attr1);

        User32.showWindow(new System.IntPtr(hwnd), (int)WinEvents.SW.SHOWNORMAL);
      }
      else {
        User32.showWindow(new System.IntPtr(hwnd), (int)WinEvents.SW.HIDE);
        User32.SetWindowLong(new System.IntPtr(hwnd), User32.GWL_EXSTYLE,
          (User32.GetWindowLong(new IntPtr(hwnd), User32.GWL_EXSTYLE) | mask_attr1) & attr_to_remove);
        User32.showWindow(new System.IntPtr(hwnd), (int)WinEvents.SW.SHOWNORMAL);
      }
    }

    public static void focus(int hwnd) {
      User32.showWindow(new IntPtr(hwnd), (int)WinEvents.SW.HIDE);
      User32.showWindow(new IntPtr(hwnd), (int)WinEvents.SW.RESTORE);
      User32.showWindow(new IntPtr(hwnd), (int)WinEvents.SW.SHOWNORMAL);
    }

    public static void setMaximized(int hwnd, bool val) {
      User32.showWindow(new IntPtr(hwnd), (int)(val ? WinEvents.SW.MAXIMIZE : WinEvents.SW.RESTORE));
    }

    public static void setMinimized(int hwnd, bool val) {
      User32.showWindow(new IntPtr(hwnd), (int)(val ? WinEvents.SW.SHOWMINIMIZED : WinEvents.SW.RESTORE));
    }

    public static String getClassName(int hwnd) {
      return User32.GetClassName(new System.IntPtr(hwnd));
    }

    public static String getWindowText(int hwnd) {
      return User32.GetWindowText(new System.IntPtr(hwnd));
    }

    public static void setWindowState(int windowid, int cmd) {
      User32.showWindow(new System.IntPtr(windowid), cmd);
    }

    public static System.Drawing.Icon getIcon(int hwnd) {
      IntPtr img = IntPtr.Zero;
      User32.SendMessageTimeout(hwnd, User32.WM_GETICON, User32.ICON_SMALL2, 0, User32.SMTO_ABORTIFHUNG, 1000, ref img);

      if (IntPtr.Zero.Equals(img))
        User32.SendMessageTimeout(hwnd, User32.WM_GETICON, User32.ICON_SMALL, 0, User32.SMTO_ABORTIFHUNG, 1000, ref img);

      if (IntPtr.Zero.Equals(img))
        User32.SendMessageTimeout(hwnd, User32.WM_GETICON, User32.ICON_BIG, 0, User32.SMTO_ABORTIFHUNG, 1000, ref img);

      if (IntPtr.Zero.Equals(img))
        User32.SendMessageTimeout(hwnd, User32.WM_QUERYDRAGICON, 0, 0, 0, 1000, ref img);

      if (IntPtr.Zero.Equals(img))
        throw new Exception("Could not extract icon");

      Icon ic = System.Drawing.Icon.FromHandle(img);
      return ic;
    }

    public static RECT Capture(IntPtr previewWindowHandle, IntPtr targetDeviceContext) {
      RECT rect = new RECT();
      IntPtr windowDeviceContext = User32.GetWindowDC(previewWindowHandle);
      if (windowDeviceContext != IntPtr.Zero) {
        IntPtr compatibleDeviceContext = GDI32.CreateCompatibleDC(windowDeviceContext);
        if (compatibleDeviceContext != IntPtr.Zero) {
          User32.GetWindowRect(previewWindowHandle, out rect);
          IntPtr compatibleBitmap = GDI32.CreateCompatibleBitmap(windowDeviceContext, rect.right - rect.left, rect.bottom - rect.top);
          if (compatibleBitmap != IntPtr.Zero) {
            IntPtr oldBitmap = GDI32.SelectObject(compatibleDeviceContext, compatibleBitmap);
            User32.PrintWindow(previewWindowHandle, compatibleDeviceContext, 0);
            GDI32.BitBlt(targetDeviceContext, 0, 0, rect.right - rect.left, rect.bottom - rect.top, compatibleDeviceContext, 0, 0, GDI32.SRCCOPY);
            GDI32.SelectObject(compatibleDeviceContext, oldBitmap);
            GDI32.DeleteObject(compatibleBitmap);
          }
          GDI32.DeleteDC(compatibleDeviceContext);
        }
        User32.ReleaseDC(previewWindowHandle, windowDeviceContext);
      }
      return rect;
    }

    public static void Capture(IntPtr previewWindowHandle, int destinationX, int destinationY, int destinationWidth, int destinationHeight, IntPtr targetDeviceContext) {
      RECT rect = new RECT();
      IntPtr windowDeviceContext = User32.GetWindowDC(previewWindowHandle);
      if (windowDeviceContext != IntPtr.Zero) {
        IntPtr compatibleDeviceContext = GDI32.CreateCompatibleDC(windowDeviceContext);
        if (compatibleDeviceContext != IntPtr.Zero) {
          User32.GetWindowRect(previewWindowHandle, out rect);
          IntPtr compatibleBitmap = GDI32.CreateCompatibleBitmap(windowDeviceContext, rect.right - rect.left, rect.bottom - rect.top);
          if (compatibleBitmap != IntPtr.Zero) {
            IntPtr oldBitmap = GDI32.SelectObject(compatibleDeviceContext, compatibleBitmap);
            User32.PrintWindow(previewWindowHandle, compatibleDeviceContext, 0);
            GDI32.BitBlt(targetDeviceContext, 0, 0, rect.right - rect.left, rect.bottom - rect.top, compatibleDeviceContext, 0, 0, GDI32.SRCCOPY);
            GDI32.SelectObject(compatibleDeviceContext, oldBitmap);
            GDI32.DeleteObject(compatibleBitmap);
          }
          GDI32.DeleteDC(compatibleDeviceContext);
        }
        User32.ReleaseDC(previewWindowHandle, windowDeviceContext);
      }
    }

    public static void RefreshActiveWindows(string cpattern, string tpattern) {
      class_pattern = cpattern;
      title_pattern = tpattern;
      Windows.all_active_windows.Clear();
      User32.EnumWindows(new User32.WindCallBack(EnumWindowCallBack), 0);
      System.Threading.Thread.Sleep(1000);
    }

    private static bool EnumWindowCallBack(int hwnd, int lParam) {
      IntPtr wH = (IntPtr)hwnd;
      StringBuilder sb = new StringBuilder(1024);
      StringBuilder sbClass = new StringBuilder(256);
      User32.GetClassName(new System.IntPtr(hwnd), sbClass, sbClass.Capacity);
      User32.GetWindowText(wH, sb, sb.Capacity);
      string tmp = sb.ToString() + " " + sbClass.ToString() + " " + wH.ToString();
      
      if (sbClass.Length > 0 && sb.Length > 0) {
        if (class_pattern == "" || sbClass.ToString().IndexOf(class_pattern) != -1) {
          if (title_pattern == "" || sb.ToString().IndexOf(title_pattern) != -1) {
            Windows.all_active_windows.Add(wH.ToInt32(), new WindowProxy(hwnd));
          }
        }
      }
      return true;
    }

    public static void setPosition(int windowhandle, int x, int y, int width, int height) {
      User32.SetWindowPos(windowhandle, 0, x, y, width, height, 0);
    }

    internal static void show_no_focus(int hwnd) {
      User32.showWindow(new System.IntPtr(hwnd), (int)WinEvents.SW.HIDE);
      User32.showWindow(new System.IntPtr(hwnd), (int)WinEvents.SW.SHOWNOACTIVATE);
    }

    internal static void hide(int hwnd) {
      User32.showWindow(new System.IntPtr(hwnd), (int)WinEvents.SW.HIDE);
    }

  }
}
