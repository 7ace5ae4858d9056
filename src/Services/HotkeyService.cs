/*
 * Registers Win+Shift+K as a system-wide hotkey for one window and raises Pressed when it arrives.
 * Register first calls Unregister, then hooks WndProc into the window's HwndSource and calls
 * RegisterHotKey. This order keeps repeated calls from stacking hooks or registrations. The
 * HwndSource is captured on the first call and reused afterwards.
 */
using System.Runtime.InteropServices;
using System.Windows.Interop;

namespace WinKey.Services;

/// <summary>Registers a global hotkey through user32, the way every Windows utility does.</summary>
public sealed class HotkeyService : IDisposable
{
    private const int WM_HOTKEY = 0x0312;
    private const int HotkeyId = 0x574B;   // arbitrary per-window id

    private const uint MOD_SHIFT = 0x0004;
    private const uint MOD_WIN = 0x0008;
    private const uint MOD_NOREPEAT = 0x4000;

    private const uint VK_K = 0x4B;

    /// <summary>What the user should press — shown in the tray menu.</summary>
    public const string Display = "Win+Shift+K";

    [DllImport("user32.dll", SetLastError = true)]
    private static extern bool RegisterHotKey(nint hWnd, int id, uint fsModifiers, uint vk);

    [DllImport("user32.dll", SetLastError = true)]
    private static extern bool UnregisterHotKey(nint hWnd, int id);

    private HwndSource? _source;
    private bool _registered;

    public event Action? Pressed;
    public bool IsRegistered => _registered;

    /// <summary>Hooks the window message pump and registers the hotkey against it.</summary>
    public bool Register(nint hwnd)
    {
        Unregister();
        if (_source is null)
            _source = HwndSource.FromHwnd(hwnd);
        _source?.AddHook(WndProc);
        // MOD_NOREPEAT stops a held-down combination from sending repeated WM_HOTKEY messages. The
        // call returns false when another program already owns the combination.
        _registered = RegisterHotKey(hwnd, HotkeyId, MOD_WIN | MOD_SHIFT | MOD_NOREPEAT, VK_K);
        return _registered;
    }

    public void Unregister()
    {
        if (_source is null) return;
        if (_registered)
            UnregisterHotKey(_source.Handle, HotkeyId);
        _registered = false;
        _source.RemoveHook(WndProc);
    }

    private nint WndProc(nint hwnd, int msg, nint wParam, nint lParam, ref bool handled)
    {
        // Both the message and the id are checked, so other messages on the same window are left
        // unhandled.
        if (msg == WM_HOTKEY && wParam.ToInt32() == HotkeyId)
        {
            Pressed?.Invoke();
            handled = true;
        }
        return nint.Zero;
    }

    public void Dispose() => Unregister();
}
