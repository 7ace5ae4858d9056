/*
 * Shows the app in the notification area with a menu for showing the window, favorites, recent
 * commands and exiting. Both submenus are rebuilt from the supplied callbacks each time the menu
 * opens, so they reflect current data without the owner pushing updates. Clicking an entry hands
 * its command to the run callback. Showing and exiting are only raised as events for the owner to
 * act on.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Resources;
using WinKey.Models;
using Application = System.Windows.Application;

namespace WinKey.Services;

public sealed class TrayIcon : IDisposable
{
    private readonly NotifyIcon _icon;
    private readonly Func<IEnumerable<WinCommand>> _getFavorites;
    private readonly Func<IEnumerable<WinCommand>> _getRecent;
    private readonly Action<WinCommand> _run;
    private readonly ToolStripMenuItem _favorites = new("Favoriter");
    private readonly ToolStripMenuItem _recent = new("Senast använda");

    public event Action? ShowRequested;
    public event Action? ExitRequested;

    public TrayIcon(Func<IEnumerable<WinCommand>> getFavorites, Func<IEnumerable<WinCommand>> getRecent, Action<WinCommand> run)
    {
        _getFavorites = getFavorites;
        _getRecent = getRecent;
        _run = run;

        var show = new ToolStripMenuItem($"Visa WinKey   ({HotkeyService.Display})");
        show.Font = new Font(show.Font, System.Drawing.FontStyle.Bold);
        show.Click += (_, _) => ShowRequested?.Invoke();
        var exit = new ToolStripMenuItem("Avsluta WinKey");
        exit.Click += (_, _) => ExitRequested?.Invoke();

        var menu = new ContextMenuStrip();
        menu.Items.Add(show);
        menu.Items.Add(new ToolStripSeparator());
        menu.Items.Add(_favorites);
        menu.Items.Add(_recent);
        menu.Items.Add(new ToolStripSeparator());
        menu.Items.Add(exit);
        menu.Opening += (_, _) => RebuildSubmenus();

        _icon = new NotifyIcon { Icon = LoadIcon(), Text = "WinKey", ContextMenuStrip = menu, Visible = true };
        // A left click raises ShowRequested directly, and a right click falls through to the
        // context menu.
        _icon.MouseClick += (_, e) => { if (e.Button == MouseButtons.Left) ShowRequested?.Invoke(); };
    }

    private void RebuildSubmenus()
    {
        Fill(_favorites, _getFavorites(), "Inga favoriter ännu");
        Fill(_recent, _getRecent(), "Inget startat ännu");
    }

    private void Fill(ToolStripMenuItem parent, IEnumerable<WinCommand> commands, string emptyText)
    {
        parent.DropDownItems.Clear();
        // At most 20 commands are listed per submenu. A C# foreach variable is fresh on each
        // iteration, so each item's lambda runs its own command.
        foreach (var cmd in commands.Take(20))
        {
            var item = new ToolStripMenuItem(cmd.RequiresAdmin ? cmd.Name + "  (admin)" : cmd.Name);
            item.Click += (_, _) => _run(cmd);
            parent.DropDownItems.Add(item);
        }
        // When the callback yields nothing, a disabled placeholder carrying emptyText is shown
        // instead of an empty submenu.
        if (parent.DropDownItems.Count == 0)
        {
            parent.DropDownItems.Add(new ToolStripMenuItem(emptyText) { Enabled = false });
        }
    }

    public void ShowBalloon(string title, string text)
    {
        _icon.BalloonTipTitle = title;
        _icon.BalloonTipText = text;
        _icon.ShowBalloonTip(4000);
    }

    private static Icon LoadIcon()
    {
        var resource = Application.GetResourceStream(new Uri("pack://application:,,,/Assets/WinKey.ico"));
        // A null resource result falls back to the stock application icon.
        if (resource is null) return SystemIcons.Application;
        using var stream = resource.Stream;
        return new Icon(stream, SystemInformation.SmallIconSize);
    }

    public void Dispose()
    {
        // The icon is hidden before disposal so it is removed from the notification area.
        _icon.Visible = false;
        _icon.Dispose();
    }
}
