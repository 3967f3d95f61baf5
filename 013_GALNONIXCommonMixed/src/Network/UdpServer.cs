/*
 * Listens for UDP datagrams and raises NewData for each one. The constructor binds to loopback or
 * any address, may join a multicast group, and posts the first asynchronous receive. OnReceive
 * copies each datagram out of the shared buffer, decodes it as ASCII, raises the event and posts
 * the next receive. The loop runs until Dispose clears serverSocket, which OnReceive checks.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using GALNONIX.Common.TCP;
using NLog;

namespace GALNONIX.Common.Mixed.Network {
	public class UdpServer : IDisposable {
		/// <summary>
		/// Shared by every receive, but only one receive is outstanding at a time, and the next is
		/// posted after the copy and the event, so data is not overwritten mid-use.
		/// </summary>
		private byte[] byteData;

		private Socket serverSocket;
		private bool disposed;
		private readonly IPAddress @interface;

		private static readonly NLog.Logger Log = GALNONIX.Core.MyNLogger.LogManager(typeof(UdpServer).FullName);

		public event EventHandler<UdpEventArgs>? NewData;

		public int ListenPort { get; }
		public IPAddress ListenAddress { get; }

		public UdpServer(int port, bool multiOnLoopback = true, int bufferSize = 8 * 1024)
			: this(port, null, multiOnLoopback, bufferSize) {
		}

		public UdpServer(int port, int bufferSize = 8 * 1024)
			: this(port, null, true, bufferSize) {
		}

		public UdpServer(int port, string ip, bool multiOnLoopback = true, int bufferSize = 8 * 1024) {
			@interface = IPAddress.Any;

			if (multiOnLoopback) {
				@interface = IPAddress.Loopback;
			}

			byteData = new byte[bufferSize];

			try {
				UdpClient uClient = new();
				serverSocket = uClient.Client;

				serverSocket.ReceiveBufferSize = bufferSize;
				// Must be set before Bind to take effect.
				serverSocket.ExclusiveAddressUse = false;

				serverSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.IpTimeToLive, true);

				serverSocket.ExclusiveAddressUse = false;

				IPEndPoint ipEndPoint = new IPEndPoint(@interface, port);

				serverSocket.Bind(ipEndPoint);

				// Read back after Bind, so port 0 reports the port the system chose.
				ListenPort = ((IPEndPoint?)serverSocket.LocalEndPoint)!.Port;
				ListenAddress = ((IPEndPoint?)serverSocket.LocalEndPoint)!.Address;

				// Join failures are only logged, and the socket still receives on the bound port.
				if (ip != null && UdpLib.IsMultiCastIP(ip)) {
					try {
						IPAddress mca = IPAddress.Parse(ip);
						TryJoinMulticastGroup(uClient, mca, @interface);
					}
					catch (Exception e) {
						Log.Error(e);
					}
				}

				EndPoint ep = new IPEndPoint(@interface, 0);

				serverSocket.BeginReceiveFrom(byteData, 0, byteData.Length, SocketFlags.None, ref ep
					, OnReceive, ep);

				Log.Debug("UDP Server init : Buffer size {Buffer}", bufferSize);
				Log.Debug("UDP Server init : Listening port {Port}", ListenPort);
				Log.Debug("UDP Server init : Listening address {Address}", ListenAddress);

			}
			catch (Exception e) {
				// Any setup failure is logged and rethrown to the caller.
				Log.Fatal(e, "UDP Server init : {0}", e.Message);
				throw;
			}
		}

		private static void TryJoinMulticastGroup(UdpClient uClient, IPAddress mca, IPAddress ipAddress) {
			try {
				uClient.JoinMulticastGroup(mca, ipAddress);
				Log.Debug("Join Multicast Group {0}, on {1}", mca, ipAddress);
			}
			catch (Exception e) {
				Log.Error(e);
			}
		}

		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		private void Dispose(bool disposing) {
			if (disposed) {
				return;
			}

			// OnReceive checks for null to stop re-arming the receive loop after dispose, so the
			// field is cleared before the socket is closed (a receive that ends on the close must
			// not re-arm on the closed socket).
			Socket socket = serverSocket;
			serverSocket = null;

			if (disposing) {
				Log.Warn($"Dispose {this}");

				try {
					// Any exception from Shutdown is swallowed, and Close runs regardless.
					socket.Shutdown(SocketShutdown.Both);
				}
				catch (Exception ) {
					// ignored
				}
				finally {
					socket.Close();
				}
			}

			disposed = true;
		}

		private void OnNewData(UdpEventArgs e) {
			NewData?.Invoke(this, e);
		}

		private void OnReceive(IAsyncResult iar) {
			if (serverSocket == null) {
				return;
			}
			EndPoint ep = new IPEndPoint(@interface, 0);

			try {
				// Fills ep with the sender's address and port.
				int len = serverSocket.EndReceiveFrom(iar, ref ep);

				// The return still passes through finally, so the next receive is posted.
				if (len <= 0) {
					HandleNoDataDisconnect(serverSocket);
					return;
				}

				byte[] data = new byte[len];

				HandleData(len);
				int port = ((IPEndPoint)ep).Port;

				Array.Copy(byteData, data, len);

				// Encoding.ASCII turns bytes above 127 into '?'.
				string message = Encoding.ASCII.GetString(data);

				// String hash codes are randomized per process on modern .NET, so HashCode is
				// comparable only within one run.
				OnNewData(new UdpEventArgs {
					Data = data,
					Text = message,
					EndPoint = ep,
					HashCode = $"{message.GetHashCode()}"
				});
			}
			catch (ObjectDisposedException oe) {
				// After any error the handler only logs, and finally re-arms the receive while the
				// socket is still set.
				Log.Error("Socket Closed: {0}", oe.Message);
				HandleDisconnect(serverSocket);
			}
			catch (SocketException se) {
				Log.Error("Socket Error: {0}: {1}", se.SocketErrorCode, se.Message);
				HandleDisconnect(serverSocket);
			}
			catch (Exception e) {
				Log.Error(e, "Receive : {0}", e.Message);
				HandleDisconnect(serverSocket);
			}
			finally {
				try {
					serverSocket?.BeginReceiveFrom(byteData, 0, byteData.Length, SocketFlags.None, ref ep
						, OnReceive, ep);
				}
				catch (ObjectDisposedException) {
					// socket closed by Dispose; the receive loop ends here
				}
			}
		}

		private void HandleDisconnect(Socket socket) {
			Log.Error("TODO HandleDisconnect : {0}", socket);
		}

		private void HandleNoDataDisconnect(Socket socket) {
			Log.Trace("Handle NoData : {0}", socket);
		}

		private void HandleData(int len) {
		}
	}
}
