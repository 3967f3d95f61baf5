namespace JTAlertV2.Manager.Windows;

/// <summary>
/// Tokens a WidowOperationMessage is sent under; the token says what the window asks for or is
/// asked to do. A record, because a messenger token must be equatable to its own type.
/// </summary>
public sealed record MessageToken(string Name)
{
    public static readonly MessageToken ConfigWrite = new(nameof(ConfigWrite));
    public static readonly MessageToken WindowClose = new(nameof(WindowClose));
    public static readonly MessageToken WindowOpen = new(nameof(WindowOpen));
    public static readonly MessageToken WindowMinimize = new(nameof(WindowMinimize));
    public static readonly MessageToken WindowRestore = new(nameof(WindowRestore));
}
