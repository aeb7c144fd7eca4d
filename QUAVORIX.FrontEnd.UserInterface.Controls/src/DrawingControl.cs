using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace QUAVORIX.FrontEnd.UserInterface.Controls;

/// <summary>
/// Derived from: https://stackoverflow.com/questions/487661/how-do-i-suspend-painting-for-a-control-and-its-children
/// </summary>
/// <remarks>
/// I have changed the original internal access to the public access.
/// Just to let it globally accessable from another project.
/// </remarks>
public class DrawingControl
{
    #region / Public>
    #region / Methods>
    /// <summary>
    /// Sends the specified message to a window.
    /// </summary>
    [DllImport("user32.dll")]
    public static extern int SendMessage(IntPtr hWnd, Int32 wMsg, bool wParam, Int32 lParam);
    #endregion
    #endregion /  Public>

    #region / Private>
    #region / Fields>
    /// <summary>
    /// With wParam false, WM_SETREDRAW makes the window skip repainting until it is sent again with
    /// true.
    /// </summary>
    private const int WM_SETREDRAW = 11;
    #endregion
    #endregion /  Private>

    #region / Public>
    #region / Methods>
    /// <summary>
    /// Stops the layout and painting logic for the given control.
    /// </summary>
    /// <param name="parent">Targeted control</param>
    public static void SuspendDrawing(Control parent)
    {
        // Reading Handle creates the window handle if it does not exist yet.
        SendMessage(parent.Handle, WM_SETREDRAW, false, 0);
    }

    /// <summary>
    /// Resumes the layout and painting logic for the control.
    /// </summary>
    /// <param name="parent"></param>
    public static void ResumeDrawing(Control parent)
    {
        // Redraw is turned back on, but the invalidated area is not repainted by itself, so
        // Refresh forces a full repaint.
        SendMessage(parent.Handle, WM_SETREDRAW, true, 0);
        parent.Refresh();
    }
    #endregion
    #endregion /  Public>
}
