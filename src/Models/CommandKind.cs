/*
 * Four kinds that the catalog helpers stamp on each WinCommand entry.
 */
namespace WinKey.Models;

public enum CommandKind { Launch, Console, Folder, PowerShell }
