/*
 * A window's title, native handle and optional icon, shown in the list.
 */
using System.Windows.Media;

namespace JTAlert.WindowMover.Models;

public record WindowInfo(string Title, nint Hwnd, ImageSource? ImageSource);
