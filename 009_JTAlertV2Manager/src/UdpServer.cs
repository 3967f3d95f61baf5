/*
 * Listens for UDP datagrams on one port and raises an event for each one received. The constructor
 * binds the socket to loopback or to all interfaces, and joins a multicast group when a multicast
 * address is given. It then starts the first asynchronous receive. Each completed receive copies
 * the bytes out of the shared buffer, decodes them as ASCII and raises NewData. Only then does it
 * start the next receive, so just one receive is pending at any time. Dispose closes the socket
 * and clears it, which stops this receive loop.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using GALNONIX.Common.TCP;
using NLog;

namespace JTAlertV2.Manager;

/// <summary>
/// Gives each handler its own copy of the datagram bytes, so later receives into the shared buffer
/// cannot change it.
/// </summary>
public class UdpEventArgs
{
    public byte[] Data      { get; set; }
    public string Text      { get; set; }
    public EndPoint EndPoint { get; set; }
    /// <summary>
    /// The decimal text of the string hash of Text. On current .NET that hash is only stable within
    /// one process run.
    /// </summary>
    public string HashCode  { get; set; }
}

public class UdpServer : IDisposable
{
    private static readonly Logger Log = GALNONIX.Core.MyNLogger.LogManager(typeof(UdpServer).FullName);
    
    /// <summary>
    /// Receive buffer of bufferSize bytes, reused by every receive.
    /// </summary>
    private byte[] byteData;
    private Socket serverSocket = null!;
    private bool disposed;
    private readonly IPAddress @interface;

    public UdpServer(int port, bool multiOnLoopback = true, int bufferSize = 1024) : this(port, null, multiOnLoopback, bufferSize)
    {
        
    }

    public UdpServer(int port, int bufferSize = 1024) : this(port, null, true, bufferSize)
    {

    }

    /// <summary>
    /// ip is used only to join a multicast group; the bind address comes from multiOnLoopback
    /// alone, loopback when true and any interface when false.
    /// </summary>
    public UdpServer(int port, string ip, bool multiOnLoopback = true, int bufferSize = 1024)
    {
        @interface = IPAddress.Any;
        if (multiOnLoopback)
            @interface = IPAddress.Loopback;

        try
        {
            byteData = new byte[bufferSize];
            UdpClient uClient = new();
            serverSocket = uClient.Client;
            serverSocket.ReceiveBufferSize = bufferSize;
            // Turning off exclusive use lets other sockets share the same port.
            serverSocket.ExclusiveAddressUse = false;
            serverSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.IpTimeToLive, true);
            serverSocket.ExclusiveAddressUse = false;
            
            IPEndPoint listenAddr = new (@interface , port);
            serverSocket.Bind(listenAddr);

            // Read back after Bind so that port 0 reports the port the system actually assigned.
            ListenPort      = ((IPEndPoint)serverSocket.LocalEndPoint).Port;
            ListenAddress   = ((IPEndPoint)serverSocket.LocalEndPoint).Address;
            if (ip != null && UdpLib.IsMultiCastIP(ip))
            {
                try
                {
                    IPAddress mca = IPAddress.Parse(ip);
                    // A failed join is logged and the server keeps listening as a plain unicast
                    // receiver.
                    TryJoinMulticastGroup(uClient, mca, @interface);
                }
                catch (Exception e) { Log.Error(e); }
            }

            EndPoint newClientEp = new IPEndPoint(@interface, 0);
            serverSocket.BeginReceiveFrom(byteData, 0, byteData.Length, SocketFlags.None, ref newClientEp, OnReceive, newClientEp);
            
            Log.Debug("UDP Server init : Listening port {Port}", ListenPort); 
            Log.Debug("UDP Server init : Listening address {Address}", ListenAddress);
        }
        catch (Exception ex)
        {
            Log.Fatal(ex, "UDP Server init : {0}", ex.Message);
            // The exception is rethrown after logging, so a failed bind or setup means no instance
            // is returned.
            throw;
        }
    }

    private static void TryJoinMulticastGroup(UdpClient uClient, IPAddress mca, IPAddress ipAddress)
    {
        try
        {
            uClient.JoinMulticastGroup(mca, ipAddress);
            Log.Debug("Join Multicast Group {0}, on {1}", mca, ipAddress);
        }
        catch (Exception e)
        {
            Log.Error(e);
        }
    }
    public event EventHandler<UdpEventArgs> NewData;
    public int ListenPort { get; }
    public IPAddress ListenAddress { get; }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Sets serverSocket to null even when the shutdown throws; OnReceive checks for that null and
    /// stops.
    /// </summary>
    private void Dispose(bool disposing)
    {
        if (disposed) return;

        if (disposing)
        {
            Log.Warn($"Dispose {this}");
            try
            {
                serverSocket.Shutdown(SocketShutdown.Both);
            }
            catch (Exception)
            {
                // ignored
            }
            finally
            {
                serverSocket.Close();
            }
        }

        serverSocket = null!;
        
        disposed = true;
    }

    private void OnNewData(UdpEventArgs e)
    {
        NewData?.Invoke(this, e);
    }

    /// <summary>
    /// Runs on the socket's callback thread. NewData handlers run inline here, so a slow handler
    /// delays the next receive.
    /// </summary>
    private void OnReceive(IAsyncResult iar)
    {
        if (serverSocket == null)
        {
            return;
        }
        
        EndPoint receivedFrom = new IPEndPoint(@interface, 0);
        try
        {
            int dataRead            = serverSocket.EndReceiveFrom(iar, ref receivedFrom);
            byte[] data             = new byte[dataRead];
            int port                = ((IPEndPoint)receivedFrom).Port;
            // The bytes are copied out before the next receive is started, because the next
            // receive reuses byteData.
            Array.Copy(byteData, data, dataRead);
            string text             = Encoding.ASCII.GetString(data);
            OnNewData(new UdpEventArgs{Data = data, Text = text, EndPoint = receivedFrom, HashCode = $"{text.GetHashCode()}"});
        }
        catch (Exception)
        {
            // ignored
        }
        finally
        {
            try
            {
                // Started after the handlers return. The null-conditional covers a Dispose that
                // happened while handlers were running.
                serverSocket?.BeginReceiveFrom(byteData, 0, byteData.Length, SocketFlags.None, ref receivedFrom, OnReceive, receivedFrom);
            }
            catch (ObjectDisposedException)
            {
                // Socket was closed by Dispose; stop listening.
            }
        }
    }
}
