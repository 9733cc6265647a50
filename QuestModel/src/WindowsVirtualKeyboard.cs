/// <summary>
/// Shows and hides the Windows touch keyboard. A plain stand-in for that device: these machines
/// have no touch keyboard, so there is nothing to show or hide.
/// </summary>
public static class WindowsVirtualKeyboard
{
    public static void ShowTouchKeyboard()
    {
    }

    public static void HideTouchKeyboard()
    {
    }
}
