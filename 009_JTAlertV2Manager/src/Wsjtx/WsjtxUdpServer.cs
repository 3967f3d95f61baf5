/*
 * Sealed disposable type with a static NLog logger, a NewData event carrying WsjtxUdpEventArgs,
 * and a Dispose guarded by a flag.
 */
using NLog;
using System;

namespace JTAlertV2.Manager.Wsjtx
{
    public sealed class WsjtxUdpServer : IDisposable
    {
        // Hook up logging
        private static readonly Logger Log = GALNONIX.Core.MyNLogger.LogManager(typeof(WsjtxUdpServer).FullName);

        private bool disposed;

        public WsjtxUdpServer(int port, string ip, bool multicast)
        {
        }

        public event EventHandler<WsjtxUdpEventArgs> NewData;

        #region Cleanup
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only sets the flag, so a second call returns at once.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            disposed = true;
        }

        #endregion
    }
}
