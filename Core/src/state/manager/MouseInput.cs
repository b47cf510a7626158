using System;
using System.Runtime.InteropServices;
using System.Reflection;
using Kennedy.ManagedHooks;

namespace Core.solmeren.state.manager{
	public class MouseInput:MouseHook{
		public MouseInput(IntPtr appinstance):base(appinstance){}
			

public static IntPtr GetApplicationInstance(object o)	{	
Assembly a = o.GetType().Assembly;
Module[] m = a.GetModules(false);
IntPtr pAssemblyModuleHandle = Marshal.GetHINSTANCE(m[0]);
return pAssemblyModuleHandle;
			}		

	}

	internal class messageWindow:System.Windows.Forms.Form{
		private const int WM_PAINT = 0x000F;
		private const int WM_COMMAND = 0x0111;
		private const int WM_NCPAINT = 0x0085;
		private const int WM_MOUSEMOVE = 0x0200;
		private const int FOCUS_SHIFT_MESSAGE = 0x8400;
		private const int FOCUS_SHIFT = 0xC0B2;

		private TitlebarParasite parasite; 
		
		public messageWindow(TitlebarParasite parasite_arg){
			
			parasite = parasite_arg;			
			Text = "Parasite hidden window";
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			ShowInTaskbar = false;
			ControlBox = false;
			Size = new System.Drawing.Size(0, 0);
			Visible = true;
			Location = new System.Drawing.Point(10000,10000);
			Core.solmeren.utilities.Windows.showInAltTabChain(Handle.ToInt32(),false);
		}

		protected override void WndProc(ref System.Windows.Forms.Message m){        
			switch( m.Msg ){
					
					case FOCUS_SHIFT_MESSAGE:
							string msgType = getMsgType((Int32) m.WParam);
							switch(msgType){
									case "FOCUS_SHIFT":
											try{ parasite.PaintFocusOff();}
											catch (Exception){}
											break;
							}
							break;

				default:
					base.WndProc( ref m );
					break;
			}
		}

		
		private string getMsgType(int i){
			switch(i){
				case WM_PAINT:return "WM_PAINT";
				case WM_COMMAND:return "WM_COMMAND";
				case WM_NCPAINT:return "WM_NCPAINT";
				case WM_MOUSEMOVE:return "WM_MOUSEMOVE";
				case FOCUS_SHIFT:return "FOCUS_SHIFT";
				default	:return "";
			}
		}

	}
}
