using System.Runtime.InteropServices;

public static class DetectMode
{
    // Windows SM_CONVERTABLESLATEMODE
    // Source: https://msdn.microsoft.com/en-us/library/windows/desktop/ms724385(v=vs.85).aspx
    // Description: SM_CONVERTABLESLATEMODE - Reflects the state of the laptop or slate mode, 0 for Slate Mode and non-zero otherwise. 
    // When this system metric changes, the system sends a WM_SETTINGCHANGE message that includes "ConvertableSlateMode" in the 
    // LPCTSTR pointed to by the lParam parameter of the message.
    // On some operating systems, this metric is reported only when there is a keyboard or mouse present.
    
    // Windows SM_SYSTEMDOCKED
    // Source: https://msdn.microsoft.com/en-us/library/windows/desktop/ms724385(v=vs.85).aspx
    // Description: SM_SYSTEMDOCKED - Reflects the state of the docking mode, 0 for Undocked Mode and non-zero otherwise. 
    // When this system metric changes, the system sends a WM_SETTINGCHANGE message that includes "SystemDockMode" in the 
    // LPCTSTR pointed to by the lParam parameter of the message.

    // IsTabletMode works because acooring to MSDN
    // Source:
    // https://msdn.microsoft.com/en-us/library/windows/desktop/gg463385(v=vs.85).aspx#windows_continuum
    // Continuum
    // The ease of switching from Tablet Mode to Desktop Mode is called Continuum. When the user switches between Tablet Mode and 
    // Desktop Mode, event WM_SETTINGCHANGE is called on all the open windows. This is a good time for apps to evaluate the changed 
    // UI framework and adjust accordingly. Use the GetSystemMetrics function with the SM_CONVERTABLESLATEMODE value to determine if the 
    // user has changed modes.

    [DllImport("user32.dll")]
    static extern int GetSystemMetrics(SystemMetric smIndex);

    private static readonly int SLATE_MODE = 0;
    private static readonly int UNDOCKED_MODE = 0;

    enum SystemMetric
    {
        SM_CONVERTABLESLATEMODE = 0x2003,
        SM_SYSTEMDOCKED = 0x2004,
        SM_MAXIMUMTOUCHES = 95
    }

    public static bool isTouchScreen()
    {
        return GetSystemMetrics(SystemMetric.SM_MAXIMUMTOUCHES) == 0 ? false : true;
    }

    public static bool isTabletMode()
    {
        if (!isTouchScreen())
        {
            return false;
        }

        return GetSystemMetrics(SystemMetric.SM_CONVERTABLESLATEMODE) == SLATE_MODE ? true : false ;
    }

    public static bool isDocked()
    {
        if (!isTouchScreen())
        {
            return false;
        }

        return GetSystemMetrics(SystemMetric.SM_SYSTEMDOCKED) == UNDOCKED_MODE ? false : true;
    }

}
