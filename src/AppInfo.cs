using System.Reflection;
using System.Security.Principal;

namespace WinKey;

/// <summary>
/// The program's version, taken from the assembly (the build file's Version), and whether the
/// process runs elevated.
/// </summary>
public static class AppInfo
{
    /// <summary>Three parts, such as "1.0.0".</summary>
    public static string Version { get; } = Assembly.GetExecutingAssembly().GetName().Version?.ToString(3) ?? "";

    public static bool IsAdmin
    {
        get
        {
            using var identity = WindowsIdentity.GetCurrent();
            return new WindowsPrincipal(identity).IsInRole(WindowsBuiltInRole.Administrator);
        }
    }
}
