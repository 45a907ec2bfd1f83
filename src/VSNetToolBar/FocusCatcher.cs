using System;
using System.Windows.Forms;

namespace Galtaza.VSNetToolBar;

/// <summary>
///     Invisible native child window used to catch keyboard focus
/// </summary>
internal class FocusCatcher : NativeWindow
{
    /// <summary>
    /// WS_CHILD ties the window to hParent, so it is clipped to the parent and destroyed with it.
    /// </summary>
    private const int WS_CHILD = 0x40000000;
    private const int WS_VISIBLE = 0x10000000;

    /// <summary>
    ///     Creates the focus catcher window as a child of the given window
    /// </summary>
    /// <param name="hParent">Parent window handle</param>
    public FocusCatcher(IntPtr hParent)
    {
        // Zero size at -1,-1 keeps it invisible while WS_VISIBLE still lets it hold keyboard
        // focus.
        var cp = new CreateParams
        {
            Caption = "NativeFocusCatcher",
            X = -1,
            Y = -1,
            Height = 0,
            Width = 0,
            Parent = hParent,
            Style = WS_CHILD | WS_VISIBLE
        };
        // A failed native create throws here, so a constructed catcher always has a handle.
        CreateHandle(cp);
    }
}
