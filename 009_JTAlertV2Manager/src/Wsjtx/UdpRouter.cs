/*
 * Receives UDP data through a UdpServer, reads each packet's ID and message number with
 * WsjtxUdpPacket, and raises NewWsjtxData with the endpoint, raw bytes and ID. It keeps a map from
 * each ID to the endpoint it was first seen on, and removes the ID when that ID sends a Close
 * message.
 */
using System;
using System.Collections.Generic;
using System.Net;
using GALNONIX.Common.Mixed.Network;

namespace JTAlertV2.Manager.Wsjtx
{
    internal class UdpRouter : IDisposable
    {
        private readonly UdpServer udpServer;
        private bool disposed;

        private Dictionary<string, EndPoint> wsjtxClientList;

        /// <summary>
        /// The given ip is used only when it is non-blank and multicast is true; otherwise the
        /// fixed address in the code is used. Both paths pass true as the third argument.
        /// </summary>
        public UdpRouter(int port, string ip, bool multicast)
        {
            wsjtxClientList = new Dictionary<string, EndPoint>();

            if (string.IsNullOrWhiteSpace(ip) || !multicast)
            {
                udpServer = new UdpServer(port, "239.255.0.0", true);
            }
            else
            {
                udpServer = new UdpServer(port, ip, true);
            }

            udpServer.NewData += OnNewWsjtxData;
        }

        public event EventHandler<WsjtxUdpEventArgs> NewWsjtxData;

        /// <summary>
        ///     Add endpoint when received, remove when closing
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnNewWsjtxData(object sender, UdpEventArgs e)
        {
            // get udp ID
            WsjtxPacketValues value = WsjtxUdpPacket.New(e.Data, e.Data.Length);

            // remove ID if close message, do no emit data packet
            if (value.MessageNo == (uint)WsjtxMessageTypes.Close
                && wsjtxClientList.ContainsKey(value.UdpID))
            {
                _ = wsjtxClientList.Remove(value.UdpID);
                return;
            }

            // store new ID/endpoint
            if (!wsjtxClientList.ContainsKey(value.UdpID))
            {
                // Only the first endpoint for an ID is kept, and later packets for that ID from
                // another endpoint are still raised. A Close from an ID not yet in the map is
                // stored here and raised like any other packet.
                wsjtxClientList.Add(value.UdpID, e.EndPoint);
            }

            // emit new data
            var arg = new WsjtxUdpEventArgs
            {
                Endpoint = e.EndPoint,
                Data = e.Data,
                UdpId = value.UdpID
            };

            NewWsjtxData?.Invoke(this, arg);
        }

        #region Cleanup
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The disposed flag makes repeat calls do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                udpServer?.Dispose();
            }

            disposed = true;
        }

        #endregion
    }
}
