using System;
using System.Net.Sockets;
using System.Text;

namespace GALNONIX.Core {
    /// <summary>
    /// One message received by SimpleTcpClient.
    /// </summary>
    public class TcpMessage {
        public TcpMessage(string messageString) {
            MessageString = messageString;
        }

        public string MessageString { get; }
    }

    /// <summary>
    /// A line-based TCP client: WriteLineAndGetReply sends text ending in '\n' and waits for the
    /// next line the server sends ('\n' ends a message), holding any later text for the next call.
    /// </summary>
    public class SimpleTcpClient : IDisposable {
        private TcpClient client;
        private NetworkStream stream;
        private readonly StringBuilder received = new StringBuilder();
        private readonly Decoder decoder = Encoding.UTF8.GetDecoder();

        /// <summary>
        /// Trims white space (such as the '\r' of "\r\n") from received messages.
        /// </summary>
        public bool AutoTrimStrings { get; set; }

        public void Connect(string host, int port) {
            client = new TcpClient();
            client.Connect(host, port);
            stream = client.GetStream();
        }

        /// <summary>
        /// Null when no whole message came back within the timeout.
        /// </summary>
        public TcpMessage WriteLineAndGetReply(string text, TimeSpan timeout) {
            byte[] data = Encoding.UTF8.GetBytes(text + "\n");
            stream.Write(data, 0, data.Length);

            DateTime deadline = DateTime.UtcNow + timeout;
            byte[] buffer = new byte[8192];
            while (true) {
                string all = received.ToString();
                int end = all.IndexOf('\n');
                if (end >= 0) {
                    received.Remove(0, end + 1);
                    string line = all.Substring(0, end);
                    return new TcpMessage(AutoTrimStrings ? line.Trim() : line);
                }
                TimeSpan left = deadline - DateTime.UtcNow;
                if (left <= TimeSpan.Zero) return null;
                if (!client.Client.Poll((int)Math.Min(int.MaxValue, left.Ticks / 10), SelectMode.SelectRead)) return null;
                int count = stream.Read(buffer, 0, buffer.Length);
                if (count == 0) return null;
                char[] chars = new char[decoder.GetCharCount(buffer, 0, count)];
                decoder.GetChars(buffer, 0, count, chars, 0);
                received.Append(chars);
            }
        }

        public void Disconnect() {
            stream?.Dispose();
            client?.Close();
            stream = null;
            client = null;
        }

        public void Dispose() {
            Disconnect();
        }
    }
}
