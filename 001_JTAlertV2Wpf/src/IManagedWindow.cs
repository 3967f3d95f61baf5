/*
 * Declares the open, close, minimize, restore and move operations a managed window exposes.
 */
using JTAlertV2.Interop;

namespace JTAlertV2.Wpf
{
    public interface IManagedWindow
    {
        void Open();
        void Close();
        void Minimize();
        void Restore();
        void Move(double left, double top);
    }
}
