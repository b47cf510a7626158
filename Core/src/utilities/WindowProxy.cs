using System;
using System.Drawing;
using System.Drawing.Imaging;
using Core.solmeren.utilities.Win32;


namespace Core.solmeren.utilities {
  public class WindowProxy {
    int hwnd = 0;
    int zorder = 0;
	bool away;
    public String ClassName { get { return Windows.getClassName(this.hwnd); } }
    public int ZOrder { get { return zorder; } set { this.zorder = value; } }
	public bool Away {
		get {
			if(!away){
		 	return (Rectangle.X>15000 && Rectangle.Y>15000)? true:false;
			}
		return true;
			}
		set {
			away=value;
			if(away){
			if(Rectangle.X<10000 && Rectangle.Y<10000){
				ShowInTaskbar=false;
				Rectangle = new Rectangle(new Point(Rectangle.X+20000, Rectangle.Y+20000), Rectangle.Size);
				}
			}else{
			if(Rectangle.X>10000 && Rectangle.Y>10000){
				ShowInTaskbar=true;
				Rectangle = new Rectangle(new Point(Rectangle.X-20000, Rectangle.Y-20000), Rectangle.Size);
				}
			}

		}
	}

    public String Title { get { return Windows.getWindowText(this.hwnd); } set { Windows.setWindowText(this.hwnd, value); } }
    public void closeWindow() { Windows.closeWindow(this.hwnd); }
    public void Focus() { Windows.focus(this.hwnd); }
    public void ShowNoFocus() { Windows.show_no_focus(this.hwnd); }
    public int WindowHandle { get { return this.hwnd; } set { this.hwnd = value; } }
    public bool Minimized { get { return Windows.isMinimized(this.hwnd); } set { Windows.setMinimized(this.hwnd, value); } }
    public bool Maximized { get { return Windows.isMaximized(this.hwnd); } set { Windows.setMaximized(this.hwnd, value); } }
    public Rectangle Rectangle { get { return Windows.getWindowRectangle(this.hwnd); } set { Windows.setPosition(this.hwnd, value.X, value.Y, value.Width, value.Height); } }
    public Image Screenshot {
      get {
        System.Drawing.Rectangle bounds = this.Rectangle;
        Image image = new System.Drawing.Bitmap(bounds.Width, bounds.Height);
        Graphics g = Graphics.FromImage(image);
        IntPtr hdc = g.GetHdc();
        Windows.Capture(new System.IntPtr(hwnd), 0, 0, bounds.Width, bounds.Height, hdc);
        g.ReleaseHdc(hdc);
        g.Dispose();
        return image;
      }
    }

    public bool IsAlive { get { return Windows.windowExists(this.hwnd); } }

    public bool ShowInTaskbar { set { Windows.showInAltTabChain(this.hwnd, value); } }

    public WindowProxy(int windowhandle) {
      this.hwnd = windowhandle;
    }

    public void Hide() {
      Windows.hide(this.hwnd);
    }
  }
}
