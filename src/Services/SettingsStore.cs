/*
 * Persists UserData as indented JSON in settings.json under the application data folder. Load
 * replaces Data from the file and keeps the current Data when no file exists. Each of AddRecent,
 * AddRunHistory and SetFavorite edits Data in memory and then calls Save, so every change costs
 * one full file write.
 */
using System.IO;
using System.Text.Json;
using WinKey.Models;

namespace WinKey.Services;

public sealed class UserData
{
    public List<string> Favorites { get; set; } = [];
    public List<string> Recent { get; set; } = [];
    public List<WinCommand> CustomCommands { get; set; } = [];
    public List<string> RunHistory { get; set; } = [];
    public bool TrayHintShown { get; set; }
    public string ViewMode { get; set; } = "cards";
    public bool CloseToTray { get; set; } = true;
    public bool HotkeyEnabled { get; set; } = true;
}

public sealed class SettingsStore
{
    private static readonly JsonSerializerOptions Json = new() { WriteIndented = true };

    public static string Folder { get; } = Path.Combine(
        Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "WinKey");

    private static string FilePath => Path.Combine(Folder, "settings.json");

    public UserData Data { get; private set; } = new();

    public const int MaxRecent = 12;

    public void Load()
    {
        try
        {
            if (File.Exists(FilePath))
                Data = JsonSerializer.Deserialize<UserData>(File.ReadAllText(FilePath), Json) ?? new UserData();
        }
        catch
        {
            // Corrupt settings shouldn't cost anyone anything — start clean.
            try { File.Copy(FilePath, FilePath + ".trasig", overwrite: true); } catch { /* best effort */ }
            Data = new UserData();
        }
        // Category and IsCustom are not taken from the file: every loaded custom command is forced
        // into Custom and flagged as custom.
        foreach (var c in Data.CustomCommands) { c.IsCustom = true; c.Category = Categories.Custom; }
    }

    public void Save()
    {
        Directory.CreateDirectory(Folder);
        var tmp = FilePath + ".tmp";
        // The JSON is written to a temporary file and then moved over the real one, so a failed
        // write leaves the previous settings.json intact.
        File.WriteAllText(tmp, JsonSerializer.Serialize(Data, Json));
        File.Move(tmp, FilePath, overwrite: true);
    }

    public const int MaxRunHistory = 25;

    public void AddRecent(string id)
    {
        // Removing the id first keeps the list newest-first without repeats. Re-adding an existing
        // id moves it to the front, and a new thirteenth id pushes the oldest off through
        // RemoveRange.
        Data.Recent.Remove(id);
        Data.Recent.Insert(0, id);
        if (Data.Recent.Count > MaxRecent) Data.Recent.RemoveRange(MaxRecent, Data.Recent.Count - MaxRecent);
        Save();
    }

    /// <summary>What you typed into the Kör field, newest first — shown as quick-picks above it.</summary>
    public void AddRunHistory(string commandLine)
    {
        // Duplicates are matched ignoring case here, unlike Recent, so typing "Notepad" replaces
        // an earlier "notepad".
        Data.RunHistory.RemoveAll(h => h.Equals(commandLine, StringComparison.OrdinalIgnoreCase));
        Data.RunHistory.Insert(0, commandLine);
        if (Data.RunHistory.Count > MaxRunHistory) Data.RunHistory.RemoveRange(MaxRunHistory, Data.RunHistory.Count - MaxRunHistory);
        Save();
    }

    public void SetFavorite(string id, bool favorite)
    {
        // Removing before the optional Add means favoriting twice adds no second copy, and a
        // re-favorited id moves to the end.
        Data.Favorites.Remove(id);
        if (favorite) Data.Favorites.Add(id);
        Save();
    }
}
