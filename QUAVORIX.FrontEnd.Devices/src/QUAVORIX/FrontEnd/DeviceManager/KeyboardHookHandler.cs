using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using QUAVORIX.Core.Debug;

namespace QUAVORIX.FrontEnd.DeviceManager
{
    /// <summary>
    /// Shows every key press to the registered handlers before any window gets it, through a
    /// low-level keyboard hook; a handler returning true swallows the key (system keys while the
    /// till runs, keyboard-wedge scans). Where the system has no such hook (Mono on Linux) the keys
    /// of this program's own windows are shown instead, through a message filter.
    /// </summary>
    public static class KeyboardHookHandler
    {
        private const int WH_KEYBOARD_LL = 13;

        private delegate IntPtr LowLevelKeyboardProc(int nCode, IntPtr wParam, IntPtr lParam);

        [StructLayout(LayoutKind.Sequential)]
        private struct KBDLLHOOKSTRUCT
        {
            public int vkCode;
            public int scanCode;
            public int flags;
            public int time;
            public IntPtr dwExtraInfo;
        }

        [DllImport("user32.dll", SetLastError = true)]
        private static extern IntPtr SetWindowsHookEx(int idHook, LowLevelKeyboardProc lpfn, IntPtr hMod, uint dwThreadId);

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool UnhookWindowsHookEx(IntPtr hhk);

        [DllImport("user32.dll")]
        private static extern IntPtr CallNextHookEx(IntPtr hhk, int nCode, IntPtr wParam, IntPtr lParam);

        [DllImport("kernel32.dll")]
        private static extern IntPtr GetModuleHandle(string lpModuleName);

        private static readonly List<ManageKeyboardHookEvent> handlers = new List<ManageKeyboardHookEvent>();
        // Kept in a field so the garbage collector leaves the callback alive while hooked.
        private static LowLevelKeyboardProc hookProc;
        private static IntPtr hook = IntPtr.Zero;
        private static KeyFilter filter;

        public static void RegisterHandler(ManageKeyboardHookEvent handler)
        {
            lock (handlers)
            {
                handlers.Add(handler);
            }
            if (hook != IntPtr.Zero || filter != null)
            {
                return;
            }
            try
            {
                hookProc = HookProcedure;
                hook = SetWindowsHookEx(WH_KEYBOARD_LL, hookProc, GetModuleHandle(System.Diagnostics.Process.GetCurrentProcess().MainModule.ModuleName), 0);
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                hook = IntPtr.Zero;
            }
            if (hook == IntPtr.Zero)
            {
                filter = new KeyFilter();
                Application.AddMessageFilter(filter);
                Trace.Trc("Keyboard hook not available: keys of this program's windows are filtered");
            }
        }

        /// <summary>
        /// Removes the hook (or filter) and every handler.
        /// </summary>
        public static void UnHookKeyboard()
        {
            if (hook != IntPtr.Zero)
            {
                UnhookWindowsHookEx(hook);
                hook = IntPtr.Zero;
            }
            if (filter != null)
            {
                Application.RemoveMessageFilter(filter);
                filter = null;
            }
            lock (handlers)
            {
                handlers.Clear();
            }
        }

        /// <summary>
        /// True when a handler takes the key.
        /// </summary>
        private static bool Dispatch(Message message)
        {
            ManageKeyboardHookEvent[] current;
            lock (handlers)
            {
                current = handlers.ToArray();
            }
            bool handled = false;
            foreach (ManageKeyboardHookEvent handler in current)
            {
                handled |= handler(message);
            }
            return handled;
        }

        private static IntPtr HookProcedure(int nCode, IntPtr wParam, IntPtr lParam)
        {
            if (nCode >= 0)
            {
                var data = (KBDLLHOOKSTRUCT)Marshal.PtrToStructure(lParam, typeof(KBDLLHOOKSTRUCT));
                // The key is passed on as the window message it becomes: wParam the virtual key,
                // lParam the scan code in bits 16 to 23 and the extended flag in bit 24.
                var message = Message.Create(IntPtr.Zero, (int)wParam, (IntPtr)data.vkCode, (IntPtr)(1 | (data.scanCode << 16) | ((data.flags & 1) << 24)));
                if (Dispatch(message))
                {
                    return (IntPtr)1;
                }
            }
            return CallNextHookEx(hook, nCode, wParam, lParam);
        }

        private class KeyFilter : IMessageFilter
        {
            public bool PreFilterMessage(ref Message m)
            {
                // WM_KEYDOWN, WM_KEYUP, WM_SYSKEYDOWN, WM_SYSKEYUP
                return (m.Msg == 0x100 || m.Msg == 0x101 || m.Msg == 0x104 || m.Msg == 0x105) && Dispatch(m);
            }
        }
    }
}
