/*
 * The main thread's Update connects whenever Lua changes AppConst.SocketAddress or SocketPort.
 * Connect replaces the client and starts a background thread running Receive, which connects and
 * queues Connect, message, Disconnect or Exception events. Update then drains that queue and posts
 * each event. The static queue is the only state both threads write, always under its lock. The
 * client field tells a reading thread whether it is still the current one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

namespace LuaFramework
{
    /// <summary>
    /// The socket to the game server. It connects once Lua has set AppConst.SocketAddress and
    /// SocketPort; each message is a big-endian int length, then a big-endian int key and the body.
    /// Messages are queued from the reading thread and posted on the main thread as
    /// NotiConst.DISPATCH_MESSAGE with a KeyValuePair of key and body.
    /// </summary>
    public class NetworkManager : Manager
    {
        /// <summary>
        /// This queue is static, so it is shared by every instance and both threads. Each access
        /// locks on it.
        /// </summary>
        static readonly Queue<KeyValuePair<int, ByteBuffer>> mEvents = new Queue<KeyValuePair<int, ByteBuffer>>();
        TcpClient client;
        /// <summary>
        /// These hold the target of the last Connect, set even if connecting fails. A failed
        /// address is therefore not retried until AppConst changes.
        /// </summary>
        string connectedAddress;
        int connectedPort;

        public void OnInit()
        {
            Util.CallFunc("Network", "Start");
        }

        public void Unload()
        {
            if (client != null)
            {
                // Closing makes a blocked read in Receive throw. Because client is then no longer
                // that socket, the error is not logged.
                client.Close();
                client = null;
            }
        }

        public static void AddEvent(int key, ByteBuffer value)
        {
            lock (mEvents)
            {
                mEvents.Enqueue(new KeyValuePair<int, ByteBuffer>(key, value));
            }
        }

        void Update()
        {
            if (!string.IsNullOrEmpty(AppConst.SocketAddress) && AppConst.SocketPort > 0 &&
                (AppConst.SocketAddress != connectedAddress || AppConst.SocketPort != connectedPort))
            {
                Connect(AppConst.SocketAddress, AppConst.SocketPort);
            }
            // The lock is held only to dequeue, so posting runs outside it and the reading thread
            // can keep adding events.
            while (true)
            {
                KeyValuePair<int, ByteBuffer> e;
                lock (mEvents)
                {
                    if (mEvents.Count == 0)
                    {
                        break;
                    }
                    e = mEvents.Dequeue();
                }
                AppFacade.Instance.SendMessageCommand(NotiConst.DISPATCH_MESSAGE, e);
            }
        }

        void Connect(string address, int port)
        {
            Unload();
            connectedAddress = address;
            connectedPort = port;
            TcpClient tcp = new TcpClient();
            // Client is set before the thread starts, so Receive's client == tcp check sees this
            // socket as current.
            client = tcp;
            // The lambda captures locals, so a later Connect cannot change this thread's socket or
            // target.
            Thread thread = new Thread(() => Receive(tcp, address, port));
            thread.IsBackground = true;
            thread.Start();
        }

        void Receive(TcpClient tcp, string address, int port)
        {
            try
            {
                tcp.Connect(address, port);
                AddEvent(Protocal.Connect, new ByteBuffer(new byte[0]));
                BinaryReader reader = new BinaryReader(tcp.GetStream());
                while (true)
                {
                    // The length counts the 4-byte key too. For example, a length of 10 is
                    // followed by the key and then 6 body bytes.
                    int length = Converter.GetBigEndian(reader.ReadInt32());
                    int key = Converter.GetBigEndian(reader.ReadInt32());
                    AddEvent(key, new ByteBuffer(reader.ReadBytes(length - 4)));
                }
            }
            catch (EndOfStreamException)
            {
                // The server closing the stream ends the read here, and Disconnect is queued even
                // if this socket was replaced.
                AddEvent(Protocal.Disconnect, new ByteBuffer(new byte[0]));
            }
            catch (Exception e)
            {
                // A failed connect or other error is reported only for the current client. Sockets
                // closed by Unload or a newer Connect end silently.
                if (client == tcp)
                {
                    Debug.LogError("NetworkManager: " + e.Message);
                    AddEvent(Protocal.Exception, new ByteBuffer(new byte[0]));
                }
            }
        }
    }
}
