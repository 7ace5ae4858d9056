/*
 * Shows one window listing built-in Windows tools and user-defined commands, and runs them either
 * from cards and rows or from a free-text run panel with its own history. The constructor loads
 * the settings store, marks favourites, builds the side menu, applies the saved view mode and
 * options, and wires the tray icon and global hotkey. Selecting a menu entry last triggers
 * Refresh. Refresh uses the selected entry and the search text to pick the visible panel and fill
 * the bound list. Launches, favourites, history and option changes write through SettingsStore and
 * save at once. Closing either hides the window to the tray or, through ExitApp, disposes the
 * hotkey and tray and shuts the application down.
 */
using System.Collections.ObjectModel;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using WinKey.Data;
using WinKey.Models;
using WinKey.Services;

namespace WinKey;

/// <summary>
/// En enda vy: till vänster verktygslådan (kategorier + egna genvägar), till höger
/// kortstapeln eller listan med verktyg – samt en panel för att köra kommandon.
/// Favoriter och egna kommandon sparas och öppnas även via
/// systemfältsikonen (Win+Shift+K från vilken app som helst).
/// </summary>
public partial class MainWindow : Window
{
    /// <summary>
    /// Key of the run-panel menu entry. It is not a command category, so UpdateCounts gives it 0
    /// and Refresh treats it as a panel rather than a list.
    /// </summary>
    private const string RunKey = "run";

    /// <summary>
    /// Holds all persisted state. Every method here that changes Data calls Save right after, so
    /// nothing waits for shutdown to be written.
    /// </summary>
    private readonly SettingsStore _store = new();
    private readonly TrayIcon _tray;
    private readonly HotkeyService _hotkey = new();
    /// <summary>
    /// The bound collections are filled from the store or from _visible. The UI never edits them
    /// directly.
    /// </summary>
    private readonly ObservableCollection<NavEntry> _nav = [];
    private readonly ObservableCollection<WinCommand> _items = [];
    private readonly ObservableCollection<string> _history = [];
    private readonly DispatcherTimer _statusTimer = new() { Interval = TimeSpan.FromSeconds(6) };
    /// <summary>
    /// Last list computed by Refresh. Enter in the search box runs its first item, and Ctrl+R reads
    /// its count. The about and run branches of Refresh return before touching it, so it keeps the
    /// previous search result.
    /// </summary>
    private List<WinCommand> _visible = [];
    /// <summary>
    /// Set only by ExitApp, so OnClosing lets a close through even when close-to-tray is on.
    /// </summary>
    private bool _exiting;
    /// <summary>
    /// True while LoadOptions sets the checkboxes, so the Checked/Unchecked events this raises do
    /// not save or re-register anything.
    /// </summary>
    private bool _loadingOptions;

    public MainWindow() : this(startHidden: false)
    {
    }

    public MainWindow(bool startHidden)
    {
        InitializeComponent();
        // Must run before anything reads _store.Data, including the favourite flags, the history,
        // the view mode and the options below.
        _store.Load();

        // IsFavorite lives on each command object, so it is set here from the stored ids.
        // ToggleFavorite later keeps the flag and the store in step.
        foreach (var c in AllCommands)
        {
            c.IsFavorite = _store.Data.Favorites.Contains(c.Id);
        }

        Title = "WinKey " + AppInfo.Version;
        SidebarVersion.Text = "v" + AppInfo.Version;
        AboutVersion.Text = "Version " + AppInfo.Version;
        DataFolderText.Text = SettingsStore.Folder;

        if (AppInfo.IsAdmin)
        {
            AdminIcon.Text = "\uEA18"; // sköld
            AdminIcon.Foreground = (Brush)FindResource("Shield");
            AdminText.Text = "Körs som administratör";
        }

        BuildNav();
        NavList.ItemsSource = _nav;
        CardList.ItemsSource = _items;
        HistoryList.ItemsSource = _history;
        foreach (var h in _store.Data.RunHistory)
        {
            _history.Add(h);
        }
        // save: false, because the mode was just read from the store and writing it back would
        // only rewrite the file.
        ApplyViewMode(_store.Data.ViewMode, save: false);
        LoadOptions();

        // Runs once per status message. SetStatus restarts the timer, so the text falls back to
        // the default six seconds after the latest message.
        _statusTimer.Tick += (_, _) =>
        {
            _statusTimer.Stop();
            StatusText.Text = "Klar";
        };

        // The tray calls these lambdas whenever it needs the lists, so it always sees the current
        // favourites and recent ids. OfType drops ids whose command no longer exists, because
        // FindById returns null for them.
        _tray = new TrayIcon(
            () => _store.Data.Favorites.Select(FindById).OfType<WinCommand>(),
            () => _store.Data.Recent.Select(FindById).OfType<WinCommand>(),
            cmd => Run(cmd));
        _tray.ShowRequested += ShowFromTray;
        _tray.ExitRequested += ExitApp;

        _hotkey.Pressed += ToggleFromHotkey;

        // The window handle exists only from SourceInitialized on, and RegisterHotkey returns
        // without doing anything while the handle is zero.
        SourceInitialized += (_, _) =>
        {
            UseDarkTitleBar();
            RegisterHotkey();
        };

        if (startHidden)
        {
            // Skapa fönsterhandtaget direkt så att snabbtangenten registreras även när fönstret är dolt.
            new System.Windows.Interop.WindowInteropHelper(this).EnsureHandle();
        }

        // Om programmet flyttas eller döps om: peka om autostarten till den nya sökvägen.
        StartupManager.RefreshPathIfEnabled();

        // This must come last. Selecting an entry raises SelectionChanged, which runs Refresh, and
        // that needs the store, the lists and the templates already set. BuildNav always adds
        // the favourites and all entries, so First cannot throw.
        NavList.SelectedItem = _store.Data.Favorites.Count > 0
            ? _nav.First(n => n.Key == NavEntry.FavoritesKey)
            : _nav.First(n => n.Key == NavEntry.AllKey);
    }

    /// <summary>
    /// Recomputed on every access, so custom commands added or removed later are included without a
    /// cache. Built-in commands come first.
    /// </summary>
    private IEnumerable<WinCommand> AllCommands => CommandCatalog.All.Concat(_store.Data.CustomCommands);

    /// <summary>
    /// Returns the first match by Id, or null when no command has that id.
    /// </summary>
    private WinCommand? FindById(string id) => AllCommands.FirstOrDefault(c => c.Id == id);

    // -- Vänstermenyn --------------------------------------------------------

    private void BuildNav()
    {
        _nav.Add(new NavEntry(NavEntry.FavoritesKey, "Favoriter", "\uE734"));
        _nav.Add(new NavEntry(NavEntry.RecentKey, "Senast använda", "\uE81C"));
        _nav.Add(new NavEntry(NavEntry.AllKey, "Alla verktyg", "\uE8FD"));
        _nav.Add(new NavEntry(RunKey, "Kör kommando", "\uE768"));
        foreach (var name in Categories.BuiltIn)
        {
            _nav.Add(new NavEntry(name, name, Categories.GlyphFor(name)));
        }
        _nav.Add(new NavEntry(Categories.Custom, "Egna kommandon", "\uE70F"));
        _nav.Add(new NavEntry(NavEntry.AboutKey, "Inställningar & om", "\uE946"));
        UpdateCounts();
    }

    /// <summary>
    /// Recomputes every badge from the current command set. For example, a category entry counts
    /// the commands whose Category equals its key, while the favourites entry counts the commands
    /// flagged IsFavorite.
    /// </summary>
    private void UpdateCounts()
    {
        foreach (var n in _nav)
        {
            n.Count = n.Key switch
            {
                NavEntry.FavoritesKey => AllCommands.Count(c => c.IsFavorite),
                NavEntry.RecentKey or NavEntry.AboutKey or RunKey => 0,
                NavEntry.AllKey => AllCommands.Count(),
                _ => AllCommands.Count(c => c.Category == n.Key)
            };
        }
    }

    private NavEntry? CurrentNav => NavList.SelectedItem as NavEntry;

    private void SelectNav(string key)
    {
        var entry = _nav.FirstOrDefault(n => n.Key == key);
        if (entry is null)
        {
            return;
        }
        // Re-selecting the current entry raises no SelectionChanged, so its handler is called
        // directly. It clears the search, as a new selection does, so the entry's own panel shows.
        if (NavList.SelectedItem == entry)
        {
            // Passing null is harmless here because the handler never reads its event arguments.
            NavList_SelectionChanged(NavList, null!);
        }
        else
        {
            NavList.SelectedItem = entry;
        }
    }

    private void NavList_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        if (CurrentNav is null)
        {
            return;
        }

        // Clearing the text raises TextChanged, and that handler already calls Refresh. The else
        // branch keeps Refresh from running twice.
        if (SearchBox.Text.Length > 0)
        {
            SearchBox.Text = "";
        }
        else
        {
            Refresh();
        }

        CardScroller.ScrollToTop();
        if (CurrentNav.Key == RunKey)
        {
            // Fokusera körrutan efter att området har visats.
            Dispatcher.InvokeAsync(() =>
            {
                RunBox.Focus();
                RunBox.SelectAll();
            }, DispatcherPriority.Input);
        }
    }

    // -- Innehåll i högerpanelen ---------------------------------------------

    private void Refresh()
    {
        var nav = CurrentNav;
        var query = SearchBox.Text.Trim();
        // Any search text overrides the about and run panels. Typing always shows results from all
        // categories, whatever menu entry is selected.
        var aboutVisible = query.Length == 0 && nav?.Key == NavEntry.AboutKey;
        var runVisible = query.Length == 0 && nav?.Key == RunKey;
        var gridVisible = !aboutVisible && !runVisible;

        AboutPanel.Visibility = aboutVisible ? Visibility.Visible : Visibility.Collapsed;
        RunPanel.Visibility = runVisible ? Visibility.Visible : Visibility.Collapsed;
        CardScroller.Visibility = gridVisible ? Visibility.Visible : Visibility.Collapsed;
        ViewSwitch.Visibility = gridVisible ? Visibility.Visible : Visibility.Collapsed;
        // The add button shows only on the custom-commands entry with an empty search.
        AddButton.Visibility = query.Length == 0 && nav?.Key == Categories.Custom ? Visibility.Visible : Visibility.Collapsed;

        if (aboutVisible || runVisible)
        {
            PageTitle.Text = aboutVisible ? "Inställningar & om" : "Kör kommando";
            PageSubtitle.Text = aboutVisible ? "" : "Som Win+R – men med historik och möjlighet att se resultatet";
            EmptyPanel.Visibility = Visibility.Collapsed;
            CountText.Text = "";
            if (runVisible)
            {
                UpdateHistoryEmpty();
            }
            return;
        }

        string emptyText = "";
        string emptyIcon = "\uE721";
        if (query.Length > 0)
        {
            // Search returns a lazy query. ToList fixes the result, so _visible[0] stays the first
            // hit that Enter will run.
            _visible = Search(query).ToList();
            PageTitle.Text = "Sökresultat";
            PageSubtitle.Text = $"”{query}” i alla kategorier – Enter startar första träffen";
            emptyText = "Inga verktyg matchar sökningen.\nTryck Ctrl+R för att köra det som ett kommando.";
        }
        else
        {
            switch (nav?.Key)
            {
                case NavEntry.FavoritesKey:
                    // Favourites and recent items keep the order the store holds them in. Only the
                    // all-tools list is sorted by name.
                    _visible = _store.Data.Favorites.Select(FindById).OfType<WinCommand>().ToList();
                    PageTitle.Text = "Favoriter";
                    PageSubtitle.Text = "Dina mest använda verktyg – finns även i systemfältets meny";
                    emptyIcon = "\uE734";
                    emptyText = "Inga favoriter ännu.\nKlicka på stjärnan på ett verktyg för att lägga till det här.";
                    break;
                case NavEntry.RecentKey:
                    _visible = _store.Data.Recent.Select(FindById).OfType<WinCommand>().ToList();
                    PageTitle.Text = "Senast använda";
                    PageSubtitle.Text = "De 12 senaste verktygen du startat";
                    emptyIcon = "\uE81C";
                    emptyText = "Du har inte startat något verktyg ännu.";
                    break;
                case Categories.Custom:
                    _visible = [.. _store.Data.CustomCommands];
                    PageTitle.Text = "Egna kommandon";
                    PageSubtitle.Text = "Egna program, skript och kommandon";
                    emptyIcon = "\uE70F";
                    emptyText = "Här kan du lägga till egna program, skript eller kommandon.\nKlicka på ”Lägg till kommando”.";
                    break;
                case NavEntry.AllKey:
                case null:
                    // A null selection falls back to the full list sorted by name under the
                    // current culture.
                    _visible = AllCommands.OrderBy(c => c.Name, StringComparer.CurrentCulture).ToList();
                    PageTitle.Text = "Alla verktyg";
                    PageSubtitle.Text = "Alla inbyggda verktyg och dina egna kommandon";
                    break;
                default:
                    // nav is not null here, because the null case is handled by the AllKey branch.
                    _visible = AllCommands.Where(c => c.Category == nav!.Key).ToList();
                    PageTitle.Text = nav!.Title;
                    PageSubtitle.Text = SubtitleFor(nav.Key);
                    break;
            }
        }

        // The bound collection is cleared and refilled, which updates the card or row view in
        // place.
        _items.Clear();
        foreach (var c in _visible)
        {
            _items.Add(c);
        }
        EmptyPanel.Visibility = _visible.Count == 0 ? Visibility.Visible : Visibility.Collapsed;
        EmptyText.Text = emptyText;
        EmptyIcon.Text = emptyIcon;
        CountText.Text = $"{_visible.Count} verktyg";
    }

    /// <summary>
    /// Only the listed built-in categories get a subtitle. Any other key gets an empty one.
    /// </summary>
    private static string SubtitleFor(string category) => category switch
    {
        Categories.Consoles => "Hanteringskonsoler (.msc) – samma som i Datorhantering",
        Categories.SystemTools => "Inbyggda program för system, felsökning och tillgänglighet",
        Categories.ControlPanel => "Klassiska kontrollpanelsobjekt (.cpl)",
        Categories.Network => "Fjärrskrivbord och nätverkskommandon – resultatet visas i ett kommandofönster",
        Categories.Repair => "Reparera Windows, kontrollera disk och skapa rapporter",
        Categories.PowerShell => "Färdiga PowerShell- och winget-kommandon – resultatet visas i ett fönster",
        Categories.Settings => "Genvägar direkt till rätt sida i appen Inställningar",
        Categories.Folders => "Specialmappar och dolda platser i Windows",
        _ => ""
    };

    private IEnumerable<WinCommand> Search(string query)
    {
        // Splits on single spaces and drops empty pieces, so "disk  clean" gives two words.
        // Refresh only calls Search with non-empty trimmed text, so there is always at least one
        // word.
        var words = query.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Keeps commands with a positive score, highest first. Ties are ordered by name.
        return AllCommands
            .Select(c => (c, score: Score(c, words)))
            .Where(x => x.score > 0)
            .OrderByDescending(x => x.score)
            .ThenBy(x => x.c.Name, StringComparer.CurrentCulture)
            .Select(x => x.c);
    }

    /// <summary>
    /// Each word takes the best of four tiers: 10 for a prefix of Name or DisplayCommand, 6 for a
    /// substring of either, 3 for a substring of Category, 2 for a substring of Description. The
    /// tier scores are added up. For example, a command named "Disk Cleanup" scores 10 for "disk"
    /// plus 6 for "clean", giving 16. Any word that matches nothing makes the whole score 0.
    /// </summary>
    private static int Score(WinCommand c, string[] words)
    {
        var total = 0;
        foreach (var word in words)
        {
            int s = 0;
            if (c.Name.StartsWith(word, StringComparison.CurrentCultureIgnoreCase) ||
                c.DisplayCommand.StartsWith(word, StringComparison.CurrentCultureIgnoreCase))
            {
                s = 10;
            }
            else if (c.Name.Contains(word, StringComparison.CurrentCultureIgnoreCase) ||
                     c.DisplayCommand.Contains(word, StringComparison.CurrentCultureIgnoreCase))
            {
                s = 6;
            }
            else if (c.Category.Contains(word, StringComparison.CurrentCultureIgnoreCase))
            {
                s = 3;
            }
            else if (c.Description.Contains(word, StringComparison.CurrentCultureIgnoreCase))
            {
                s = 2;
            }
            if (s == 0)
            {
                return 0; // alla angivna ord måste matcha någon del
            }
            total += s;
        }
        return total;
    }

    // -- Kortstapel / lista ---------------------------------------------------

    private void ApplyViewMode(string mode, bool save = true)
    {
        // Any mode string other than "list", including an unknown stored value, gives the card
        // layout.
        var isList = mode == "list";
        CardList.ItemTemplate = (DataTemplate)FindResource(isList ? "CommandRow" : "CommandCard");
        CardList.ItemsPanel = (ItemsPanelTemplate)FindResource(isList ? "ListPanel" : "CardsPanel");
        CardsToggle.IsChecked = !isList;
        ListToggle.IsChecked = isList;
        // Writes only when the mode actually changes, so clicking the toggle that is already
        // active does not save.
        if (save && _store.Data.ViewMode != (isList ? "list" : "cards"))
        {
            _store.Data.ViewMode = isList ? "list" : "cards";
            _store.Save();
        }
    }

    private void CardsToggle_Click(object sender, RoutedEventArgs e) => ApplyViewMode("cards");

    private void ListToggle_Click(object sender, RoutedEventArgs e) => ApplyViewMode("list");

    private void SearchBox_TextChanged(object sender, TextChangedEventArgs e)
    {
        SearchHint.Visibility = SearchBox.Text.Length == 0 ? Visibility.Visible : Visibility.Collapsed;
        Refresh();
    }

    private void SearchBox_KeyDown(object sender, KeyEventArgs e)
    {
        // Runs the top hit only while there is search text. Ctrl+Enter passes forceAdmin.
        if (e.Key == Key.Enter && _visible.Count > 0 && SearchBox.Text.Trim().Length > 0)
        {
            Run(_visible[0], (Keyboard.Modifiers & ModifierKeys.Control) != 0);
            e.Handled = true;
        }
    }

    private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
    {
        // Equality, not a bit test, so Ctrl+Shift or Ctrl+Alt combinations fall through to the
        // other branches.
        var ctrl = Keyboard.Modifiers == ModifierKeys.Control;

        if (ctrl && e.Key == Key.F)
        {
            SearchBox.Focus();
            SearchBox.SelectAll();
            e.Handled = true;
        }
        else if (ctrl && e.Key == Key.R)
        {
            // The query is read before SelectNav clears the search box. The run branch of Refresh
            // leaves _visible as it was, so a count of 0 here means the search had no match, and
            // only then is the text moved to the run box.
            var query = SearchBox.Text.Trim();
            SelectNav(RunKey);
            if (query.Length > 0 && _visible.Count == 0)
            {
                RunBox.Text = query;
            }
            e.Handled = true;
        }
        else if (ctrl && e.Key is Key.D1 or Key.NumPad1)
        {
            ApplyViewMode("cards");
            e.Handled = true;
        }
        else if (ctrl && e.Key is Key.D2 or Key.NumPad2)
        {
            ApplyViewMode("list");
            e.Handled = true;
        }
        else if (e.Key == Key.Escape)
        {
            // Escape clears a search first. With an empty search it hides to the tray only when
            // close-to-tray is on. The key is marked handled either way.
            if (SearchBox.Text.Length > 0)
            {
                SearchBox.Text = "";
            }
            else if (_store.Data.CloseToTray)
            {
                HideToTray();
            }
            e.Handled = true;
        }
        else if (!SearchBox.IsKeyboardFocused && !RunBox.IsKeyboardFocused &&
                 RunPanel.Visibility != Visibility.Visible && Keyboard.Modifiers == ModifierKeys.None &&
                 (e.Key is >= Key.A and <= Key.Z))
        {
            // Börja skriva direkt för att söka.
            SearchBox.Focus();
        }
    }

    /// <summary>
    /// CommandRunner.Run returning false is reported as declined elevation. Only a successful
    /// launch is added to the recent list.
    /// </summary>
    private void Run(WinCommand cmd, bool forceAdmin = false)
    {
        try
        {
            if (CommandRunner.Run(cmd, forceAdmin))
            {
                _store.AddRecent(cmd.Id);
                SetStatus($"Startade {cmd.Name}  ({cmd.DisplayCommand})");
                // The recent view is redrawn only when it is on screen without a search, so the
                // new launch shows at once.
                if (CurrentNav?.Key == NavEntry.RecentKey && SearchBox.Text.Length == 0)
                {
                    Refresh();
                }
            }
            else
            {
                SetStatus(cmd.Name + ": avbrutet – administratörsbehörighet gavs inte.");
            }
        }
        catch (Exception ex)
        {
            SetStatus("Kunde inte starta " + cmd.Name + ".");
            // The window is brought up first so the message box is visible when the launch came
            // from the tray while the window was hidden.
            ShowFromTray();
            MessageBox.Show(this,
                $"Det gick inte att starta ”{cmd.Name}”.\n\n{ex.Message}\n\n" +
                "Vissa verktyg (t.ex. gpedit.msc, secpol.msc, lusrmgr.msc och Hyper-V) finns bara i Windows Pro, Enterprise och Education eller måste aktiveras först.",
                "WinKey", MessageBoxButton.OK, MessageBoxImage.Warning);
        }
    }

    private void SetStatus(string text)
    {
        StatusText.Text = text;
        // Stop before Start restarts the six-second countdown from now.
        _statusTimer.Stop();
        _statusTimer.Start();
    }

    /// <summary>
    /// Card and menu handlers get the command from the DataContext of the element that raised the
    /// event. Anything else yields null, and the caller does nothing.
    /// </summary>
    private static WinCommand? CommandFrom(object sender)
        => (sender as FrameworkElement)?.DataContext as WinCommand;

    private void Card_Click(object sender, MouseButtonEventArgs e)
    {
        if (CommandFrom(sender) is { } cmd)
        {
            Run(cmd);
        }
    }

    private void Menu_Run(object sender, RoutedEventArgs e)
    {
        if (CommandFrom(sender) is { } cmd)
        {
            Run(cmd);
        }
    }

    private void Menu_RunAdmin(object sender, RoutedEventArgs e)
    {
        if (CommandFrom(sender) is { } cmd)
        {
            Run(cmd, forceAdmin: true);
        }
    }

    // -- Kör-panelen -----------------------------------------------------------

    private void RunBox_TextChanged(object sender, TextChangedEventArgs e)
    {
        RunHint.Visibility = RunBox.Text.Length == 0 ? Visibility.Visible : Visibility.Collapsed;
    }

    private void RunBox_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.Key == Key.Enter)
        {
            ExecuteRunBox((Keyboard.Modifiers & ModifierKeys.Control) != 0);
            e.Handled = true;
        }
        else if (e.Key == Key.Down && _history.Count > 0)
        {
            // Gå bakåt i historiken (äldre kommandon).
            var idx = _history.IndexOf(RunBox.Text.Trim());
            RunBox.Text = _history[Math.Min(idx + 1, _history.Count - 1)];
            RunBox.CaretIndex = RunBox.Text.Length;
            e.Handled = true;
        }
        else if (e.Key == Key.Up && _history.Count > 0)
        {
            // Gå framåt i historiken (nyare kommandon).
            var idx = _history.IndexOf(RunBox.Text.Trim());
            if (idx > 0)
            {
                RunBox.Text = _history[idx - 1];
            }
            RunBox.CaretIndex = RunBox.Text.Length;
            e.Handled = true;
        }
    }

    private void RunButton_Click(object sender, RoutedEventArgs e) => ExecuteRunBox(false);

    private void ExecuteRunBox(bool forceAdmin)
    {
        var text = RunBox.Text.Trim();
        if (text.Length == 0)
        {
            RunBox.Focus();
            return;
        }

        // The admin checkbox and Ctrl+Enter each force elevation on their own.
        var admin = forceAdmin || RunAsAdmin.IsChecked == true;
        try
        {
            if (CommandRunner.RunLine(text, RunInConsole.IsChecked == true, admin))
            {
                _store.AddRunHistory(text);
                // The list is rebuilt from the store after AddRunHistory, so the panel shows
                // whatever order and entries the store keeps instead of a guess made here.
                _history.Clear();
                foreach (var h in _store.Data.RunHistory)
                {
                    _history.Add(h);
                }
                UpdateHistoryEmpty();
                SetStatus("Körde: " + text);
                RunBox.SelectAll();
            }
            else
            {
                SetStatus("Avbrutet – administratörsbehörighet gavs inte.");
            }
        }
        catch (Exception ex)
        {
            SetStatus("Kunde inte köra kommandot.");
            MessageBox.Show(this,
                $"Windows hittar inte ”{text}”.\n\n{ex.Message}\n\n" +
                "Tips: kommandon som ipconfig, ping och netstat körs i kommandotolken – kryssa i ”Visa resultatet i kommandofönster”.",
                "WinKey", MessageBoxButton.OK, MessageBoxImage.Warning);
        }
        // Focus goes back to the run box after success, cancellation or error, ready for the next
        // command.
        RunBox.Focus();
    }

    private void UpdateHistoryEmpty()
    {
        HistoryEmpty.Visibility = _history.Count == 0 ? Visibility.Visible : Visibility.Collapsed;
    }

    private void HistoryList_Click(object sender, MouseButtonEventArgs e)
    {
        // Only clicks whose source carries a history string act. Clicks on empty list space do
        // nothing.
        if ((e.OriginalSource as FrameworkElement)?.DataContext is string s)
        {
            RunBox.Text = s;
            RunBox.CaretIndex = s.Length;
            RunBox.Focus();
        }
    }

    private void HistoryList_DoubleClick(object sender, MouseButtonEventArgs e)
    {
        if ((e.OriginalSource as FrameworkElement)?.DataContext is string s)
        {
            RunBox.Text = s;
            // A double click fills the box and runs it at once without elevation. A successful run
            // re-adds it to the history.
            ExecuteRunBox(false);
        }
    }

    private void ClearHistory_Click(object sender, RoutedEventArgs e)
    {
        // Clears both the stored list and the bound copy, so the panel and the file agree.
        _store.Data.RunHistory.Clear();
        _store.Save();
        _history.Clear();
        UpdateHistoryEmpty();
        SetStatus("Historiken rensades.");
    }

    // -- Favoriter & egna kommandon ------------------------------------------

    private void ToggleFavorite(WinCommand cmd)
    {
        // The flag is flipped first, and the store gets the new value, so both stay in step.
        cmd.IsFavorite = !cmd.IsFavorite;
        _store.SetFavorite(cmd.Id, cmd.IsFavorite);
        UpdateCounts();
        SetStatus(cmd.IsFavorite ? cmd.Name + " lades till i favoriter." : cmd.Name + " togs bort från favoriter.");
        if (CurrentNav?.Key == NavEntry.FavoritesKey && SearchBox.Text.Length == 0)
        {
            Refresh();
        }
    }

    private void Favorite_Click(object sender, RoutedEventArgs e)
    {
        // Marks the click handled so the card underneath is not launched too.
        e.Handled = true; // ska inte även starta kortet
        if (CommandFrom(sender) is { } cmd)
        {
            ToggleFavorite(cmd);
        }
    }

    private void Menu_Favorite(object sender, RoutedEventArgs e)
    {
        if (CommandFrom(sender) is { } cmd)
        {
            ToggleFavorite(cmd);
        }
    }

    private void CopyCommand(WinCommand cmd)
    {
        try
        {
            Clipboard.SetText(cmd.DisplayCommand);
            SetStatus("Kopierade: " + cmd.DisplayCommand);
        }
        catch
        {
            // Any clipboard exception only produces a status message, and nothing is copied.
            SetStatus("Urklipp är upptaget – försök igen.");
        }
    }

    private void Copy_Click(object sender, RoutedEventArgs e)
    {
        // As with the favourite button, handling the click keeps the card from launching.
        e.Handled = true;
        if (CommandFrom(sender) is { } cmd)
        {
            CopyCommand(cmd);
        }
    }

    private void Menu_Copy(object sender, RoutedEventArgs e)
    {
        if (CommandFrom(sender) is { } cmd)
        {
            CopyCommand(cmd);
        }
    }

    private void AddCustom_Click(object sender, RoutedEventArgs e)
    {
        // Passing null opens the dialog for a new command, and the new command is read from Result
        // after OK.
        var dialog = new EditCommandWindow(null);
        dialog.Owner = this;
        if (dialog.ShowDialog() != true)
        {
            return;
        }
        _store.Data.CustomCommands.Add(dialog.Result);
        _store.Save();
        UpdateCounts();
        Refresh();
        SetStatus(dialog.Result.Name + " lades till.");
    }

    private void Menu_Edit(object sender, RoutedEventArgs e)
    {
        var cmd = CommandFrom(sender);
        // Built-in commands cannot be edited or deleted, so the menu actions return for them.
        if (cmd is null || !cmd.IsCustom)
        {
            return;
        }
        var dialog = new EditCommandWindow(cmd);
        dialog.Owner = this;
        if (dialog.ShowDialog() != true)
        {
            return;
        }
        // Nothing is replaced in the list here. The store is saved as the command stands after the
        // dialog closes, then the view is redrawn.
        _store.Save();
        Refresh();
        SetStatus(cmd.Name + " sparades.");
    }

    private void Menu_Delete(object sender, RoutedEventArgs e)
    {
        var cmd = CommandFrom(sender);
        if (cmd is null || !cmd.IsCustom)
        {
            return;
        }
        var answer = MessageBox.Show(this, $"Ta bort ”{cmd.Name}”?", "WinKey",
            MessageBoxButton.YesNo, MessageBoxImage.Question);
        if (answer != MessageBoxResult.Yes)
        {
            return;
        }
        // The id is also taken out of favourites and recent, so neither those lists nor the tray
        // menus keep a reference to the deleted command.
        _store.Data.CustomCommands.Remove(cmd);
        _store.Data.Favorites.Remove(cmd.Id);
        _store.Data.Recent.Remove(cmd.Id);
        _store.Save();
        UpdateCounts();
        Refresh();
        SetStatus(cmd.Name + " togs bort.");
    }

    // -- Inställningar --------------------------------------------------------

    private void OpenDataFolder_Click(object sender, RoutedEventArgs e)
    {
        // The folder is created first, so Explorer opens an existing path even before anything has
        // been saved.
        Directory.CreateDirectory(SettingsStore.Folder);
        System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("explorer.exe", $"\"{SettingsStore.Folder}\"") { UseShellExecute = true });
    }

    private void LoadOptions()
    {
        _loadingOptions = true;
        OptHotkey.IsChecked = _store.Data.HotkeyEnabled;
        OptCloseToTray.IsChecked = _store.Data.CloseToTray;
        try
        {
            // Autostart state is read from StartupManager, not from the store. If reading it
            // throws, the box shows unchecked.
            OptStartup.IsChecked = StartupManager.IsEnabled;
        }
        catch
        {
            OptStartup.IsChecked = false;
        }
        _loadingOptions = false;
    }

    private void Options_Changed(object sender, RoutedEventArgs e)
    {
        if (_loadingOptions)
        {
            return;
        }

        // All options are saved together, whichever box raised the event, and the hotkey is then
        // registered or removed to match.
        _store.Data.HotkeyEnabled = OptHotkey.IsChecked == true;
        _store.Data.CloseToTray = OptCloseToTray.IsChecked == true;
        _store.Save();
        RegisterHotkey();

        try
        {
            // SetEnabled is called only when the checkbox and the actual state differ.
            if ((OptStartup.IsChecked == true) != StartupManager.IsEnabled)
            {
                StartupManager.SetEnabled(OptStartup.IsChecked == true);
            }
        }
        catch (Exception ex)
        {
            SetStatus("Kunde inte ändra autostart: " + ex.Message);
            // On failure the checkboxes are reloaded from the real state, and the success message
            // is skipped.
            LoadOptions();
            return;
        }
        SetStatus("Inställningarna sparades.");
    }

    private void RegisterHotkey()
    {
        // The handle is zero until SourceInitialized. Calls before then return, and the
        // SourceInitialized handler registers the hotkey later.
        var handle = new System.Windows.Interop.WindowInteropHelper(this).Handle;
        if (handle == IntPtr.Zero)
        {
            return;
        }
        if (_store.Data.HotkeyEnabled)
        {
            var ok = _hotkey.Register(handle);
            // The warning shows only when Register reports failure.
            HotkeyWarning.Visibility = ok ? Visibility.Collapsed : Visibility.Visible;
        }
        else
        {
            _hotkey.Unregister();
            HotkeyWarning.Visibility = Visibility.Collapsed;
        }
    }

    // -- Fönster, systemfältsikonen & avsluta ----------------------------------

    private void ToggleFromHotkey()
    {
        // The window hides only when it is visible, active and not minimized. In every other state
        // the hotkey brings it to the front.
        if (IsVisible && IsActive && WindowState != WindowState.Minimized)
        {
            HideToTray();
        }
        else
        {
            ShowFromTray();
        }
    }

    public void ShowFromTray()
    {
        Show();
        if (WindowState == WindowState.Minimized)
        {
            WindowState = WindowState.Normal;
        }
        Activate();
        // Ta fokus även om ett annat program är öppet (t.ex. genom Win+Shift+K).
        Topmost = true;
        Topmost = false;
        Focus();
        // Focus lands in the input box of the current panel, with its text selected for
        // overtyping.
        if (CurrentNav?.Key == RunKey)
        {
            RunBox.Focus();
            RunBox.SelectAll();
        }
        else
        {
            SearchBox.Focus();
            SearchBox.SelectAll();
        }
    }

    private void HideToTray()
    {
        Hide();
        // The balloon shows only the first time the window is hidden. The flag is saved, so it
        // stays shown-once across restarts.
        if (!_store.Data.TrayHintShown)
        {
            _store.Data.TrayHintShown = true;
            _store.Save();
            _tray.ShowBalloon("WinKey ligger kvar här",
                "Tryck Win+Shift+K eller klicka på ikonen för att ta fram WinKey igen. Högerklicka för favoriter och Avsluta.");
        }
    }

    protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
    {
        // When close-to-tray is on, a normal close is cancelled and becomes a hide. Only ExitApp
        // gets past this check.
        if (!_exiting && _store.Data.CloseToTray)
        {
            e.Cancel = true;
            HideToTray();
        }
        else
        {
            base.OnClosing(e);
        }
    }

    protected override void OnClosed(EventArgs e)
    {
        // Disposes the hotkey and tray icon, then shuts down the whole application, even when the
        // window was closed with close-to-tray off.
        _hotkey.Dispose();
        _tray.Dispose();
        base.OnClosed(e);
        Application.Current.Shutdown();
    }

    private void ExitApp_Click(object sender, RoutedEventArgs e) => ExitApp();

    public void ExitApp()
    {
        // Must be set before Close so OnClosing does not turn the close into a hide.
        _exiting = true;
        Close();
    }

    // -- Mörk titelrad (Windows 11) -------------------------------------------

    [DllImport("dwmapi.dll", PreserveSig = true)]
    private static extern int DwmSetWindowAttribute(IntPtr hwnd, int attr, ref int value, int size);

    private void UseDarkTitleBar()
    {
        try
        {
            var handle = new System.Windows.Interop.WindowInteropHelper(this).Handle;
            // 20 is the DWM attribute for the dark title bar, and a value of 1 turns it on. The
            // returned HRESULT is ignored.
            const int DWMWA_USE_IMMERSIVE_DARK_MODE = 20;
            var on = 1;
            DwmSetWindowAttribute(handle, DWMWA_USE_IMMERSIVE_DARK_MODE, ref on, sizeof(int));
        }
        catch
        {
            // Bara en kosmetisk detalj – ignorera.
        }
    }
}
