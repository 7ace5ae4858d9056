/*
 * A command entry whose plain properties are serialized, while DisplayCommand, Glyph and
 * IsFavorite are derived or runtime-only and kept out of JSON by JsonIgnore. Only IsFavorite
 * raises PropertyChanged, so bindings update when favorite state changes.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Text.Json.Serialization;

namespace WinKey.Models;

public sealed class WinCommand : INotifyPropertyChanged
{
    public string Id { get; set; } = "";
    public string Name { get; set; } = "";
    public string Command { get; set; } = "";
    public string Arguments { get; set; } = "";
    public string Description { get; set; } = "";
    public string Category { get; set; } = "";
    public CommandKind Kind { get; set; }
    public bool RequiresAdmin { get; set; }
    public bool IsCustom { get; set; }

    /// <summary>The text shown under the name and searched against — derived; never serialized.</summary>
    [JsonIgnore]
    public string DisplayCommand => Kind == CommandKind.PowerShell
        ? (string.IsNullOrWhiteSpace(Arguments) ? Command : $"{Command} {Arguments}")
        : Kind == CommandKind.Launch && Command.Equals("control.exe", StringComparison.OrdinalIgnoreCase)
          && Arguments.EndsWith(".cpl", StringComparison.OrdinalIgnoreCase)
            ? Arguments                         // applet name alone is what people search for ("ncpa.cpl")
            : string.IsNullOrWhiteSpace(Arguments) ? Command : $"{Command} {Arguments}";

    /// <summary>
    /// Glyph follows Category through Categories.GlyphFor, so an unknown category gets the fallback
    /// glyph.
    /// </summary>
    [JsonIgnore]
    public string Glyph => Categories.GlyphFor(Category);

    private bool _isFavorite;
    [JsonIgnore]
    public bool IsFavorite
    {
        get => _isFavorite;
        // Assigning the current value is ignored, so no change event fires for it.
        set { if (_isFavorite != value) { _isFavorite = value; OnPropertyChanged(); } }
    }

    public event PropertyChangedEventHandler? PropertyChanged;
    /// <summary>
    /// CallerMemberName fills in the calling property's name, so IsFavorite's setter reports
    /// "IsFavorite" without passing it.
    /// </summary>
    private void OnPropertyChanged([CallerMemberName] string? name = null) => PropertyChanged?.Invoke(this, new(name));
}
