using Microsoft.Win32;

namespace WinKey.Services;

/// <summary>Starts WinKey at sign-in through the per-user Run key — no admin, no Task Scheduler entry.</summary>
/// <remarks>
/// 1. <c>HKCU\...\Run</c>, not <c>HKLM</c> — per-user needs no elevation.
/// 2. <c>--tray</c> on the command line — otherwise every boot pops the window open.
/// </remarks>
public static class StartupManager
{
    private const string RunKey = @"Software\Microsoft\Windows\CurrentVersion\Run";
    private const string ValueName = "WinKey";
    public const string TrayArg = "--tray";

    /// <summary>
    /// When ProcessPath is null, the stored value becomes an empty quoted path followed by --tray.
    /// </summary>
    private static string ExePath => Environment.ProcessPath ?? "";

    public static bool IsEnabled
    {
        get
        {
            using var key = Registry.CurrentUser.OpenSubKey(RunKey);
            // A missing value, a non-string value or an empty string all count as disabled.
            return key?.GetValue(ValueName) is string s && s.Length > 0;
        }
    }

    public static void SetEnabled(bool enabled)
    {
        // CreateSubKey opens the key writable and creates it if it is absent.
        using var key = Registry.CurrentUser.CreateSubKey(RunKey)!;
        // The path is quoted so spaces in the install folder don't split the command line.
        if (enabled)
            key.SetValue(ValueName, $"\"{ExePath}\" {TrayArg}");
        else if (key.GetValue(ValueName) is not null)
            key.DeleteValue(ValueName);
    }

    /// <summary>Rewrites the stored path when enabled, so a moved exe is picked up; harmless when disabled.</summary>
    public static void RefreshPathIfEnabled()
    {
        // Registry failures are swallowed, so this never throws.
        try { if (IsEnabled) SetEnabled(true); } catch { /* never worth a crash */ }
    }
}
