/*
 * Tests how CommandRunner.SplitCommandLine divides a line into program and arguments, and that
 * RunLine treats a blank line as success.
 */
using WinKey.Services;

namespace WinKey.Tests;

public class CommandRunnerTests
{
    /// <summary>
    /// In the second case the quote never closes, so the rest of the line, quote dropped, is the
    /// program and there are no arguments.
    /// </summary>
    [Theory]
    [InlineData("\"C:\\Program Files\\App\\app.exe\" -a b", "C:\\Program Files\\App\\app.exe", "-a b")]
    [InlineData("\"C:\\Program Files\\app.exe -a", "C:\\Program Files\\app.exe -a", "")]
    [InlineData("ping host -t", "ping", "host -t")]
    public void SplitCommandLine_separates_program_and_arguments(string line, string exe, string args)
        => Assert.Equal((exe, args), CommandRunner.SplitCommandLine(line));

    [Fact]
    public void SplitCommandLine_keeps_an_existing_unquoted_path_with_a_space_whole()
    {
        var folder = Directory.CreateTempSubdirectory("winkey test ").FullName;
        Assert.Equal((folder, ""), CommandRunner.SplitCommandLine(folder));
    }

    [Fact]
    public void RunLine_with_a_blank_line_starts_nothing_and_succeeds()
        => Assert.True(CommandRunner.RunLine("   ", inConsole: false, admin: true));
}
