namespace Lordador.NativeShell;

/// <summary>
/// The host capabilities a build can switch on or off, one bit each, in the order of the name table in
/// <see cref="ShellFeatureSwitches"/>.
/// </summary>
[Flags]
public enum ShellFeatures
{
    None = 0,
    Tray = 1,
    Notifications = 2,
    Print = 4,
    Camera = 8,
    Microphone = 16,
    UpdateNotice = 32,
    All = Tray | Notifications | Print | Camera | Microphone | UpdateNotice,
}
