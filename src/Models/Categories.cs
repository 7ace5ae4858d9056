/*
 * Defines the fixed category names that group commands and maps each one to an icon glyph.
 * GlyphFor switches on these same constants, so any category string not listed here gets the
 * default glyph.
 */
namespace WinKey.Models;

public static class Categories
{
    public const string Consoles = "Konsoler (MSC)";
    public const string SystemTools = "Systemverktyg";
    public const string ControlPanel = "Kontrollpanelen";
    public const string Network = "Nätverk & fjärr";
    public const string Repair = "Underhåll & reparation";
    public const string Settings = "Windows-inställningar";
    public const string Folders = "Mappar";
    public const string PowerShell = "PowerShell & winget";
    public const string Custom = "Egna kommandon";

    /// <summary>
    /// Custom is left out here; SettingsStore.Load assigns it to every user-added command instead.
    /// </summary>
    public static readonly string[] BuiltIn =
    [
        Consoles, SystemTools, ControlPanel, Network, Repair, PowerShell, Settings, Folders
    ];

    /// <summary>Segoe MDL2 Assets glyphs — Segoe Fluent has the same codepoints.</summary>
    public static string GlyphFor(string category) => category switch
    {
        Consoles => "\uE7F4",       // Monitor
        SystemTools => "\uE770",    // System
        ControlPanel => "\uE713",   // Settings cog
        Network => "\uE968",        // Network
        Repair => "\uE90F",         // Repair
        Settings => "\uE115",       // Settings gear
        Folders => "\uE8B7",        // Folder
        PowerShell => "\uE756",     // Command prompt
        Custom => "\uE710",         // Add
        _ => "\uE756",
    };
}
