using System.Windows;
using WinKey.Services;

namespace WinKey;

public partial class App : Application
{
    /// <summary>
    /// With --tray (what the sign-in entry passes) the window is created but not shown: the tray
    /// icon and the hotkey are live and bring it up.
    /// </summary>
    private void App_Startup(object sender, StartupEventArgs e)
    {
        var startHidden = e.Args.Contains(StartupManager.TrayArg);
        var window = new MainWindow(startHidden);
        if (!startHidden)
        {
            window.Show();
        }
    }
}
