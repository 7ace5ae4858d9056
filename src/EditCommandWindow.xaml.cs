using System.Windows;
using WinKey.Models;

namespace WinKey;

/// <summary>
/// Adds a custom command (opened with null) or edits one in place (opened with the command).
/// </summary>
public partial class EditCommandWindow : Window
{
    private readonly WinCommand? _command;

    public EditCommandWindow(WinCommand? command)
    {
        InitializeComponent();
        _command = command;
        if (command is not null)
        {
            Title = "Redigera kommando";
            NameBox.Text = command.Name;
            CommandBox.Text = command.Command;
            ArgumentsBox.Text = command.Arguments;
            DescriptionBox.Text = command.Description;
            KindBox.SelectedIndex = (int)command.Kind;
            AdminBox.IsChecked = command.RequiresAdmin;
        }
    }

    /// <summary>
    /// The new or edited command. It is set only when the dialog closes with true.
    /// </summary>
    public WinCommand Result { get; private set; } = null!;

    private void Ok_Click(object sender, RoutedEventArgs e)
    {
        if (NameBox.Text.Trim().Length == 0 || CommandBox.Text.Trim().Length == 0)
        {
            MessageBox.Show(this, "Fyll i både namn och kommando.", "WinKey", MessageBoxButton.OK, MessageBoxImage.Warning);
            return;
        }
        // A new command gets what SettingsStore.Load would otherwise only set on the next start,
        // so it shows on Egna kommandon and in its count at once.
        var cmd = _command ?? new WinCommand
        {
            Id = "custom-" + Guid.NewGuid().ToString("N"),
            IsCustom = true,
            Category = Categories.Custom,
        };
        cmd.Name = NameBox.Text.Trim();
        cmd.Command = CommandBox.Text.Trim();
        cmd.Arguments = ArgumentsBox.Text.Trim();
        cmd.Description = DescriptionBox.Text.Trim();
        cmd.Kind = (CommandKind)KindBox.SelectedIndex;
        cmd.RequiresAdmin = AdminBox.IsChecked == true;
        Result = cmd;
        DialogResult = true;
    }
}
