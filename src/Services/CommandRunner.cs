using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using WinKey.Models;

namespace WinKey.Services;

/// <summary>
/// Turns a WinCommand or a typed line into a shell-executed process, elevated through the runas
/// verb when asked.
/// </summary>
public static class CommandRunner
{
    /// <summary>ERROR_CANCELLED: the UAC prompt was declined (or similar).</summary>
    private const int ErrorCancelled = 1223;

    /// <returns>False when the user cancels the UAC prompt — not an error the UI should shout about.</returns>
    public static bool Run(WinCommand cmd, bool forceAdmin = false)
    {
        var admin = forceAdmin || cmd.RequiresAdmin;
        var psi = CreateStartInfo(cmd, admin);
        try
        {
            // Disposing only releases this app's handle to the process, so the started program
            // keeps running. A null result from Start is tolerated by using.
            using var _ = Process.Start(psi);
            return true;
        }
        catch (Win32Exception ex) when (ex.NativeErrorCode == ErrorCancelled)
        {
            // Only the cancelled UAC prompt is swallowed. Any other Win32Exception, such as a
            // target that isn't found, reaches the caller.
            return false;
        }
    }

    /// <summary>Runs a line typed into the command field: either a bare name, a path (which opens in
    /// Explorer as a folder if it exists) or something to hand to cmd.exe.</summary>
    public static bool RunLine(string line, bool inConsole, bool admin)
    {
        line = line.Trim();
        // A blank line starts nothing and still counts as success.
        if (line.Length == 0) return true;
        WinCommand cmd;
        if (inConsole)
        {
            cmd = new WinCommand { Command = line, Kind = CommandKind.Console };
        }
        else
        {
            var (exe, args) = SplitCommandLine(line);
            // Existence is checked on the expanded path, but the unexpanded text is stored because
            // CreateStartInfo expands it again. A folder followed by arguments is launched rather
            // than opened.
            cmd = Directory.Exists(Environment.ExpandEnvironmentVariables(exe)) && args.Length == 0
                ? new WinCommand { Command = exe, Kind = CommandKind.Folder }
                : new WinCommand { Command = exe, Arguments = args, Kind = CommandKind.Launch };
        }
        return Run(cmd, admin);
    }

    /// <summary>"notepad.exe file.txt" -> ("notepad.exe", "file.txt"); quoted executables keep their quotes-less path.</summary>
    public static (string exe, string args) SplitCommandLine(string line)
    {
        line = line.Trim();
        if (line.StartsWith('"'))
        {
            var close = line.IndexOf('"', 1);
            // "\"C:\Program Files\x.exe\" -a" gives ("C:\Program Files\x.exe", "-a"). With no
            // closing quote, the whole line becomes the exe with no arguments.
            if (close > 0) return (line[1..close], line[(close + 1)..].Trim());
            return (line.Trim('"'), "");
        }
        // Paths with spaces and no quotes still work as a whole.
        var expanded = Environment.ExpandEnvironmentVariables(line);
        if (File.Exists(expanded) || Directory.Exists(expanded))
            return (line, "");
        var space = line.IndexOf(' ');
        // "ping host -t" gives ("ping", "host -t").
        return space < 0 ? (line, "") : (line[..space], line[(space + 1)..].Trim());
    }

    private static ProcessStartInfo CreateStartInfo(WinCommand cmd, bool admin)
    {
        var command = Environment.ExpandEnvironmentVariables(cmd.Command.Trim());
        var args = Environment.ExpandEnvironmentVariables(cmd.Arguments?.Trim() ?? "");

        // Console and PowerShell pass the raw, unexpanded text, so the shell they start sees %VAR%
        // as typed. PowerShell's inner double quotes are backslash-escaped.
        ProcessStartInfo psi = cmd.Kind switch
        {
            // /k keeps the window open, which is what you want for ping/ipconfig/sfc.
            CommandKind.Console => new ProcessStartInfo("cmd.exe", "/k " + (string.IsNullOrWhiteSpace(cmd.Arguments) ? cmd.Command : cmd.Command + " " + cmd.Arguments)),
            CommandKind.Folder => new ProcessStartInfo("explorer.exe", Quote(command)),
            // -NoExit keeps the window open when the shown command finishes.
            CommandKind.PowerShell => new ProcessStartInfo("powershell.exe", "-NoExit -NoProfile -ExecutionPolicy Bypass -Command " + (string.IsNullOrWhiteSpace(cmd.Arguments) ? cmd.Command : cmd.Command + " " + cmd.Arguments).Replace("\"", "\\\"")),
            _ => new ProcessStartInfo(command, args),
        };

        psi.UseShellExecute = true;          // .msc/.cpl files and shell: targets don't work otherwise
        psi.WorkingDirectory = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
        // The runas verb only takes effect because UseShellExecute is on. Folders are never
        // elevated.
        if (admin && cmd.Kind != CommandKind.Folder)
            psi.Verb = "runas";
        return psi;
    }

    /// <summary>
    /// "C:\My Files" becomes "\"C:\My Files\"". Text already starting with a quote is left alone.
    /// </summary>
    private static string Quote(string s) => s.Contains(' ') && !s.StartsWith('"') ? $"\"{s}\"" : s;
}
