/*
 * A navigation entry with a fixed key, title and glyph, plus a mutable Count that notifies bound
 * views when it changes; the key constants name the special entries.
 */
using System.ComponentModel;

namespace WinKey.Models;

public sealed class NavEntry : INotifyPropertyChanged
{
    public const string FavoritesKey = "fav";
    public const string RecentKey = "recent";
    public const string AllKey = "all";
    public const string AboutKey = "about";

    public NavEntry(string key, string title, string glyph)
    {
        Key = key;
        Title = title;
        Glyph = glyph;
    }

    public string Key { get; }
    public string Title { get; }
    public string Glyph { get; }

    private int _count;
    public int Count
    {
        get => _count;
        set
        {
            // Equal values are skipped so no notification fires, and a real change also announces
            // CountText because it is derived from Count.
            if (_count == value) return;
            _count = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Count)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(CountText)));
        }
    }

    /// <summary>
    /// A count of zero or below shows as an empty string, so nothing appears instead of "0".
    /// </summary>
    public string CountText => Count <= 0 ? "" : Count.ToString();

    public event PropertyChangedEventHandler? PropertyChanged;
}
