/*
 * Exercises SettingsStore against a settings.json in the temporary folder set up by
 * SettingsFolder: a round trip through Save and Load, setting aside an unreadable file, and the
 * ordering and size limits of the recent, run-history and favorite lists. Each test gets a new
 * store and starts with neither settings.json nor its .trasig copy present.
 */
using WinKey.Models;
using WinKey.Services;

namespace WinKey.Tests;

public class SettingsStoreTests
{
    private static readonly string FilePath = Path.Combine(SettingsStore.Folder, "settings.json");
    private readonly SettingsStore _store = new();

    /// <summary>
    /// Runs before every test, since xUnit builds a new instance for each, so no test sees a file
    /// another one wrote.
    /// </summary>
    public SettingsStoreTests()
    {
        Directory.CreateDirectory(SettingsStore.Folder);
        File.Delete(FilePath);
        File.Delete(FilePath + ".trasig");
    }

    [SettingsFact]
    public void Save_then_Load_gives_everything_back_and_custom_commands_stay_custom()
    {
        _store.Data.Favorites.Add("regedit");
        _store.Data.Recent.Add("cmd");
        _store.Data.RunHistory.Add("ping host");
        _store.Data.ViewMode = "list";
        _store.Data.CloseToTray = false;
        _store.Data.HotkeyEnabled = false;
        // The command is saved with Category Folders, yet it must come back with Custom and with
        // IsCustom set, as asserted below.
        _store.Data.CustomCommands.Add(new WinCommand { Id = "custom-1", Name = "Skript", Command = "notepad.exe", Category = Categories.Folders });
        _store.Save();

        var loaded = new SettingsStore();
        loaded.Load();

        Assert.Equal(["regedit"], loaded.Data.Favorites);
        Assert.Equal(["cmd"], loaded.Data.Recent);
        Assert.Equal(["ping host"], loaded.Data.RunHistory);
        Assert.Equal("list", loaded.Data.ViewMode);
        Assert.False(loaded.Data.CloseToTray);
        Assert.False(loaded.Data.HotkeyEnabled);
        var custom = Assert.Single(loaded.Data.CustomCommands);
        Assert.Equal(("custom-1", "notepad.exe"), (custom.Id, custom.Command));
        Assert.True(custom.IsCustom);
        Assert.Equal(Categories.Custom, custom.Category);
    }

    [SettingsFact]
    public void A_corrupt_file_is_set_aside_and_the_defaults_are_used()
    {
        // Truncated JSON: Load must move these exact characters to settings.json.trasig and fall
        // back to the default values.
        File.WriteAllText(FilePath, "{ \"Favorites\": [");

        _store.Load();

        Assert.Equal("{ \"Favorites\": [", File.ReadAllText(FilePath + ".trasig"));
        Assert.Empty(_store.Data.Favorites);
        Assert.Equal("cards", _store.Data.ViewMode);
        Assert.True(_store.Data.CloseToTray);
        Assert.True(_store.Data.HotkeyEnabled);
    }

    [SettingsFact]
    public void AddRecent_moves_the_id_to_the_front_and_keeps_twelve()
    {
        // Adding id0 to id13 keeps the twelve newest, id13 down to id2; adding id5 again moves it
        // to the front without a second copy, so id2 stays last.
        for (var i = 0; i < 14; i++) _store.AddRecent("id" + i);
        _store.AddRecent("id5");

        Assert.Equal(SettingsStore.MaxRecent, _store.Data.Recent.Count);
        Assert.Equal(["id5", "id13"], _store.Data.Recent.Take(2));
        Assert.Single(_store.Data.Recent, "id5");
        Assert.Equal("id2", _store.Data.Recent[^1]);
    }

    [SettingsFact]
    public void AddRunHistory_keeps_the_newest_spelling_first_and_keeps_twentyfive()
    {
        _store.AddRunHistory("ping host");
        _store.AddRunHistory("cmd");
        // Matching ignores case: "PING HOST" replaces "ping host" and, being newest, goes first.
        _store.AddRunHistory("PING HOST");
        Assert.Equal(["PING HOST", "cmd"], _store.Data.RunHistory);

        for (var i = 0; i < 30; i++) _store.AddRunHistory("c" + i);
        Assert.Equal(SettingsStore.MaxRunHistory, _store.Data.RunHistory.Count);
        Assert.Equal("c29", _store.Data.RunHistory[0]);
    }

    [SettingsFact]
    public void SetFavorite_removes_and_adding_again_puts_it_last()
    {
        _store.SetFavorite("a", true);
        _store.SetFavorite("b", true);
        _store.SetFavorite("a", false);
        Assert.Equal(["b"], _store.Data.Favorites);

        _store.SetFavorite("a", true);
        _store.SetFavorite("b", true);
        Assert.Equal(["a", "b"], _store.Data.Favorites);
    }
}
