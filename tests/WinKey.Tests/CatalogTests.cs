/*
 * Checks the built-in catalog's entries and how WinCommand.DisplayCommand renders an applet and a
 * PowerShell command.
 */
using WinKey.Data;
using WinKey.Models;

namespace WinKey.Tests;

public class CatalogTests
{
    [Fact]
    public void Every_entry_is_on_a_category_page_and_has_its_own_id()
    {
        Assert.All(CommandCatalog.All, c => Assert.Contains(c.Category, Categories.BuiltIn));
        // Any Id that occurs more than once shows up as a key here, so an empty sequence means
        // every Id is unique.
        var duplicates = CommandCatalog.All.GroupBy(c => c.Id).Where(g => g.Count() > 1).Select(g => g.Key);
        Assert.Empty(duplicates);
    }

    [Fact]
    public void DisplayCommand_shows_the_applet_alone_and_PowerShell_with_its_arguments()
    {
        Assert.Equal("ncpa.cpl", CommandCatalog.All.Single(c => c.Id == "ncpa").DisplayCommand);

        var ps = new WinCommand { Command = "Get-Process", Arguments = "-Name explorer", Kind = CommandKind.PowerShell };
        Assert.Equal("Get-Process -Name explorer", ps.DisplayCommand);
    }
}
