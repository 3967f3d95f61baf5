/*
 * The lifecycle and command contract the services share; IServiceEx adds a command overload that
 * also takes an instance number.
 */
using JTAlertV2.Core;

namespace JTAlertV2.Services
{
    public interface IService
    {
        void Close();
        void Start();
        void Stop();
        void Command(CmdType type, string value);
        void Debugging(in bool state);
        void FlushLogs();
        string GetStatus();
    }

    public interface IServiceEx : IService
    {
        void CommandEx(CmdType type, string value, int instance);
    }
}
