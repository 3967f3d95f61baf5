// Stand-in for DdeNet.Client.DdeClient (the DDE client package is not served here). The DDE servers
// it talks to (the DXLab programs) are host programs outside this repo, so this plain stand-in only
// lets the callers run: it connects to nothing and records every command it would execute.
using System;
using System.Collections.Concurrent;

namespace DdeNet.Client
{
    public class DdeClient : IDisposable
    {
        /// <summary>Every command executed by any client, in order: (service, topic, command).</summary>
        public static ConcurrentQueue<(string Service, string Topic, string Command)> Executed { get; } =
            new ConcurrentQueue<(string, string, string)>();

        private readonly string service;
        private readonly string topic;

        public DdeClient(string service, string topic)
        {
            this.service = service;
            this.topic = topic;
        }

        public bool IsConnected { get; private set; }

        public void Connect()
        {
            IsConnected = true;
        }

        public void Disconnect()
        {
            IsConnected = false;
        }

        public void Execute(string command, int timeout)
        {
            if (!IsConnected)
                throw new InvalidOperationException("The client is not connected.");
            Executed.Enqueue((service, topic, command));
        }

        public void Dispose()
        {
            Disconnect();
        }
    }
}
