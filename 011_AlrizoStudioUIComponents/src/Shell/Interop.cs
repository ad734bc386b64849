using System;
using System.Runtime.InteropServices;

namespace Alrizo.Studio.UIComponents
{
    /// <summary>
    /// The Win32 calls, messages and structures of the tray icon (shell notify icon) and of the
    /// image button (BCM_SETIMAGELIST), and the measuring of a text drawn by tree nodes.
    /// </summary>
    public static class Interop
    {
        /// <summary>
        /// The size of <paramref name="text"/> drawn in <paramref name="font"/> by TextRenderer, without padding.
        /// </summary>
        public static System.Drawing.Size GetTextExtentPoint(System.Drawing.Graphics g, string text, System.Drawing.Font font)
        {
            return System.Windows.Forms.TextRenderer.MeasureText(g, text, font, new System.Drawing.Size(int.MaxValue, int.MaxValue), System.Windows.Forms.TextFormatFlags.NoPadding);
        }

        public const int WM_MOUSEMOVE = 0x0200;
        public const int WM_LBUTTONDOWN = 0x0201;
        public const int WM_LBUTTONUP = 0x0202;
        public const int WM_LBUTTONDBLCLK = 0x0203;
        public const int WM_RBUTTONDOWN = 0x0204;
        public const int WM_RBUTTONUP = 0x0205;
        public const int WM_RBUTTONDBLCLK = 0x0206;

        private const int WM_USER = 0x0400;
        public const int NIN_BALLOONSHOW = WM_USER + 2;
        public const int NIN_BALLOONHIDE = WM_USER + 3;
        public const int NIN_BALLOONTIMEOUT = WM_USER + 4;
        public const int NIN_BALLOONUSERCLICK = WM_USER + 5;

        public enum NIM
        {
            NIM_ADD = 0,
            NIM_MODIFY = 1,
            NIM_DELETE = 2,
        }

        [Flags]
        public enum NIF
        {
            NIF_MESSAGE = 0x01,
            NIF_ICON = 0x02,
            NIF_TIP = 0x04,
            NIF_INFO = 0x10,
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct NOTIFYICONDATA
        {
            public int cbSize;
            public IntPtr hWnd;
            public int uID;
            public NIF uFlags;
            public int uCallbackMessage;
            public IntPtr hIcon;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string szTip;
            public int dwState;
            public int dwStateMask;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string szInfo;
            public int uTimeout;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
            public string szInfoTitle;
            public int dwInfoFlags;
        }

        public static class Messages
        {
            public const int BCM_SETIMAGELIST = 0x1602;
        }

        public static class BUTTON_IMAGELIST_ALIGN
        {
            public const int LEFT = 0;
            public const int RIGHT = 1;
            public const int TOP = 2;
            public const int BOTTOM = 3;
            public const int CENTER = 4;
        }

        /// <summary>
        /// A class, so SendMessage passes a pointer to it as BCM_SETIMAGELIST expects.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class BUTTON_IMAGELIST
        {
            public IntPtr hImageList;
            public int marginLeft;
            public int marginTop;
            public int marginRight;
            public int marginBottom;
            public int align;
        }

        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        public static extern bool Shell_NotifyIcon(NIM dwMessage, ref NOTIFYICONDATA lpData);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int RegisterWindowMessage(string lpString);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SendMessage(HandleRef hWnd, int msg, IntPtr wParam, [In] BUTTON_IMAGELIST lParam);
    }
}
