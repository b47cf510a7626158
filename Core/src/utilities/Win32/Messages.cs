/*
 * Win32 message, system command and show-window values used with User32.
 */
namespace Core.solmeren.utilities.Win32 {
    public class WM {
        public const int SETTEXT = 0x000C;
        /// <summary>
        /// TitlebarParasite sends this with wParam 1, which makes the window repaint its whole
        /// frame and so erase the mark.
        /// </summary>
        public const int NCPAINT = 0x0085;
        public const int COMMAND = 0x0111;
        public const int SYSCOMMAND = 0x0112;
    }

    public class SC {
        /// <summary>
        /// Passed as wParam of a SYSCOMMAND message.
        /// </summary>
        public const int CLOSE = 0xF060;
    }

    public class WinEvents {
        /// <summary>
        /// Values for the nCmdShow argument of User32.showWindow.
        /// </summary>
        public enum SW {
            HIDE = 0,
            SHOWNORMAL = 1,
            SHOWMINIMIZED = 2,
            MAXIMIZE = 3,
            SHOWNOACTIVATE = 4,
            SHOW = 5,
            RESTORE = 9
        }
    }
}
