using System.Runtime.CompilerServices;

namespace WinKey.Tests;

internal static class SettingsFolder
{
    /// <summary>
    /// SettingsStore.Folder is read once, from the user's application data, which on Linux follows
    /// XDG_CONFIG_HOME. It is pointed at a new temporary folder before any test touches the store.
    /// The folder must exist, or the path comes back empty.
    /// </summary>
    [ModuleInitializer]
    internal static void UseTemporaryFolder()
        => Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Directory.CreateTempSubdirectory("winkey-tests-").FullName);
}

/// <summary>
/// A test that writes settings.json. Windows takes the application data folder from the shell,
/// not from XDG_CONFIG_HOME, so there these tests are skipped rather than write the user's own
/// settings.
/// </summary>
public sealed class SettingsFactAttribute : FactAttribute
{
    public SettingsFactAttribute()
    {
        if (OperatingSystem.IsWindows())
            Skip = "SettingsStore would write the user's own settings on Windows.";
    }
}
