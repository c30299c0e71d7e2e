/*
 * Bridges a browser WebSocket to the accountsettings module over an IPC connection, with one
 * handler instance per connection. Each binary client frame holds a direction byte, a 4-byte call
 * id and a call body. The body goes to the module synchronously, and the reply goes back to the
 * client behind the same header. Messages handed to Receive are forwarded with the incoming
 * direction and a running id. All frames to the client pass through one queue drained by a single
 * sender task, and proxy ids seen in connect replies are counted so that DestructAll can release
 * what is left when the connection closes.
 */
using System;
using System.Net.WebSockets;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using Ixvera.Proglibs.Ipc2;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Ixvera.Proglibs.Dus;
using System.IO;

namespace Ixvera.IFace.Accountsettings
{
    public class AccountsettingsBinaryEndpoint : IHttpHandler, IReceiver, IModuleEndpoint
    {
        /// <summary>
        /// Direction byte at the start of every frame: 0 marks a client call and its reply, and 1
        /// marks a message that Receive forwards.
        /// </summary>
        private static byte OUTGOING = 0;
        private static byte INCOMING = 1;
        /// <summary>
        /// Upper bound of one client frame, 1 MiB. HandleWebSocket closes the socket with
        /// MessageTooBig when a frame would go beyond it.
        /// </summary>
        private const int MAX_MESSAGE_LEN = 1048576;
        private bool mConnected = false;
        private int mNextCallId = 0;
        private ConnectionHandler mConnection;
        private WebSocket mSocket;
        private Task mSender;
        /// <summary>
        /// Module names by position. The name added first in OnOpen gets id 0, and 0 is the only
        /// module id that the proxy bookkeeping acts on.
        /// </summary>
        private List<String> mUsedModules = new List<String>();
        /// <summary>
        /// Maps a proxy id to a list of reference count, module id and release method id.
        /// DestructAll also reads a fourth value when one is present.
        /// </summary>
        private Dictionary<int, List<int>> mProxies = new Dictionary<int, List<int>>();
        /// <summary>
        /// Frames waiting for the sender task. Sending them all from that one task keeps
        /// WebSocket.SendAsync calls from overlapping, which WebSocket does not allow.
        /// </summary>
        private BlockingCollection<ArraySegment<byte>> mSendQueue = new BlockingCollection<ArraySegment<byte>>();

        /// <summary>
        /// Static, so the tracing setup and the native debug handler run only for the first
        /// instance created.
        /// </summary>
        private static bool isDusInit = false;
        // Held for the life of the process, so the delegate that the native library keeps is not collected.
        private static ixvera_ipc2_debug_callbacks_t debugCallbacks;

        public AccountsettingsBinaryEndpoint()
        {
            if (!isDusInit)
            {
                isDusInit = true;
                Dus.Init("SI_AccountsettingsEndpoint");
                Dus.Trace1("Setting debug handlers for IPC2 Transport library");

                debugCallbacks = new ixvera_ipc2_debug_callbacks_t();
                debugCallbacks.debug_message = new ixvera_ipc2_debug_callbacks_t_debug_message((msg, fatal) =>
                {
                    if (fatal == 0)
                    {
                        Dus.Trace2(msg);
                    }
                    else
                    {
                        Dus.Fatal(msg);
                    }
                });

                ixvera_ipc2_set_debug_message_handler(ref debugCallbacks);
                Dus.Trace1("Setting debug handlers for IPC2 Transport library, done.");

                Dus.Trace1("Current working directory = " + Directory.GetCurrentDirectory());
            }
        }

        /// <summary>
        /// Returns -1 for a name not in mUsedModules, for example before OnOpen has run.
        /// </summary>
        public int GetModuleId(string moduleName)
        {
            return mUsedModules.IndexOf(moduleName);
        }

        public void ProcessRequest(HttpContext context)
        {
            // Only WebSocket upgrades get a handler; plain HTTP requests are answered with 400.
            if (context.IsWebSocketRequest)
            {
                context.AcceptWebSocketRequest(HandleWebSocket);
            }
            else
            {
                context.Response.StatusCode = 400;
            }
        }

        private void OnOpen()
        {
            // Added first, so accountsettings has module id 0 in GetModuleId.
            mUsedModules.Add("accountsettings");

            mConnection = new ConnectionHandler(Ipc.CreateDataConnection(Defines.ModuleName), this, mUsedModules);

            mSender = Task.Factory.StartNew(() => {
                // The loop ends once CompleteAdding has been called and the queue is empty. If
                // that happens between this check and Take, Take throws InvalidOperationException,
                // which the first catch absorbs.
                while (!mSendQueue.IsCompleted)
                {
                    try
                    {
                        // Each frame is sent as one whole binary message and awaited before the
                        // next is taken, so frames leave in queue order.
                        mSocket.SendAsync(mSendQueue.Take(), WebSocketMessageType.Binary, true, CancellationToken.None).Wait();
                    }
                    catch (InvalidOperationException) { }
                    // The socket is closed or aborted: the message cannot reach the client.
                    catch (AggregateException) { };
                }
            });

            // Set last, so Receive and the call path only queue frames once the sender task
            // exists.
            mConnected = true;
        }

        /// <summary>
        /// Builds a frame from a 5-byte header followed by the stream's bytes. For direction 0, id
        /// 7 and a 3-byte body, the result is 8 bytes: 0, 7, 0, 0, 0 and then the body on a
        /// little-endian machine, since BitConverter uses machine byte order.
        /// </summary>
        private ArraySegment<byte> PrependDirectionAndId(byte direction, int id, ByteStream message)
        {
            byte[] buf = new byte[5 + message.BaseStream.Length];
            buf[0] = direction;
            Buffer.BlockCopy(BitConverter.GetBytes(id), 0, buf, 1, 4);
            message.Reader.Read(buf, 5, (int)message.BaseStream.Length);
            return new ArraySegment<byte>(buf);
        }

        private async Task OnClose()
        {
            // The flag makes repeated calls harmless: HandleWebSocket calls this both on a close
            // frame and in its finally block. Disconnected also clears the flag, after which
            // DestructAll and Disconnect are not run from here.
            if (mConnected)
            {
                try
                {
                    mConnected = false;
                    // Stops new frames and waits for the sender to drain the queue, so queued
                    // replies go out before the close handshake.
                    mSendQueue.CompleteAdding();
                    mSender.Wait();

                    await mSocket.CloseAsync(WebSocketCloseStatus.NormalClosure, string.Empty, CancellationToken.None);
                }
                catch (Exception e)
                {
                    Dus.NonFatalException(e);
                }
                finally {
                    // Runs even when closing the socket fails, so proxies are released and the IPC
                    // connection is dropped.
                    DestructAll();
                    mConnection.Disconnect();
                }
            }
        }

        /// <summary>
        /// Releases every tracked proxy before the connection drops, then clears the map. The
        /// 13-byte message has the same layout as a client call body: proxy id (4 bytes), module id
        /// (1), the stored method id (4) and the remaining count (4).
        /// </summary>
        private void DestructAll()
        {
            foreach (KeyValuePair<int, List<int>> proxy in mProxies)
            {
                // An entry holding a fourth value first gets a 9-byte message made of the proxy
                // id, the module id and that value.
                if (proxy.Value.Count == 4) {
                    ByteStream ackMessage = mConnection.Allocate(9);
                    ackMessage.Writer.Write(proxy.Key);
                    ackMessage.Writer.Write((byte)proxy.Value[1]);
                    ackMessage.Writer.Write(proxy.Value[3]);
                    mConnection.Free(mConnection.Send(ackMessage, true));
                }
                ByteStream message = mConnection.Allocate(13);
                message.Writer.Write(proxy.Key);
                message.Writer.Write((byte)proxy.Value[1]);
                message.Writer.Write(proxy.Value[2]);
                message.Writer.Write(proxy.Value[0]);
                mConnection.Free(mConnection.Send(message, true));
            }
            mProxies.Clear();
        }

        private void RemoveProxyIfNeeded(int proxyId, byte moduleId, int methodId, byte[] message)
        {
            if (moduleId == 0) {
                 RemoveProxyIfNeeded(proxyId, methodId, message, mProxies);
            }
        }

        /// <summary>
        /// Lowers a proxy's count when a client remove-ref call is seen. The count sits at bytes 14
        /// to 17 of the full frame, after the direction, call id, proxy id, module id and method
        /// id, hence the 18-byte minimum. For example, a count of 5 against a stored 3 drops it to
        /// 0 and removes the entry. Non-positive counts and unknown ids are ignored.
        /// </summary>
        public static void RemoveProxyIfNeeded(int proxyId, int methodId, byte[] message, Dictionary<int, List<int>> proxies) {
            switch ((MethodId)methodId)
                {
                    case MethodId.DUMMYDONTUSE__REMOVE_REF:
                        List<int> proxy;
                        if (message.Length < 18 || !proxies.TryGetValue(proxyId, out proxy))
                        {
                            break;
                        }
                        int count = BitConverter.ToInt32(message, 14);
                        if (count <= 0)
                        {
                            break;
                        }
                        proxy[0] -= Math.Min(count, proxy[0]);
                        if (proxy[0] == 0)
                        {
                            proxies.Remove(proxyId);
                        }
                        break;
                    default:
                        break;
                }
        }

        private void StoreProxyIfNeeded(byte moduleId, int methodId, ArraySegment<byte> buffer)
        {
            if (moduleId == 0) {
                StoreProxyIfNeeded(methodId, buffer, mProxies, this);
            }
        }

        /// <summary>
        /// Adds proxies returned by a connect reply. The offset of 5 skips the direction byte and
        /// call id that PrependDirectionAndId put in front of the reply.
        /// </summary>
        public static void StoreProxyIfNeeded(int methodId, ArraySegment<byte> buffer, Dictionary<int, List<int>> proxies, IModuleEndpoint endpoint)
        {
            int offset = 5;
            switch ((MethodId)methodId)
            {
                case MethodId.DUMMYDONTUSE__CONNECT:
                    DummyDontUseProxyFinder.FindProxies(buffer, ref offset, proxies, endpoint);
                    break;
                default:
                    break;
            }
        }

        private async Task HandleWebSocket(WebSocketContext wsContext)
        {
            // One buffer per connection, reused for every frame.
            byte[] receiveBuffer = new byte[MAX_MESSAGE_LEN];
            mSocket = wsContext.WebSocket;
            
            // OnOpen gets called after the websocket handshake is completed.
            OnOpen();
            
            try
            {
                while (mSocket.State == WebSocketState.Open) {
                    WebSocketReceiveResult receiveResult = await mSocket.ReceiveAsync(new ArraySegment<byte>(receiveBuffer), CancellationToken.None);

                    if (receiveResult.MessageType == WebSocketMessageType.Close) {
                        await OnClose();
                    } else {
                        int offset = receiveResult.Count;
                        // Make sure we have read the entire message. This may take several steps.
                        while (!receiveResult.EndOfMessage) {
                            // Fragments are appended at offset. If the buffer is full while the
                            // frame is still unfinished, the socket is closed.
                            if (offset >= MAX_MESSAGE_LEN) {
                                // If the message is too long, close the connection.
                                string reason = string.Format("Maximum message size: {0} bytes.", MAX_MESSAGE_LEN);
                                await mSocket.CloseAsync(WebSocketCloseStatus.MessageTooBig, reason, CancellationToken.None);
                                return;
                            }
                            receiveResult = await mSocket.ReceiveAsync(new ArraySegment<byte>(receiveBuffer, offset, MAX_MESSAGE_LEN - offset), CancellationToken.None);
                            offset += receiveResult.Count;
                        }

                        // Copy the actual message to a new buffer - otherwise we would overwrite it with the next one.
                        byte[] message = new byte[offset];
                        Buffer.BlockCopy(receiveBuffer, 0, message, 0, offset);

                        // A call carries at least direction, call id, proxy id, module id and method id.
                        if (mConnected && message.Length >= 14 && message[0] == OUTGOING)
                        {
                            int id = BitConverter.ToInt32(message, 1);
                            int dataLength = message.Length - 5;

                            // The module gets the frame from byte 5 onward, without the direction
                            // byte and call id.
                            ByteStream outMsg = mConnection.Allocate(dataLength);
                            outMsg.Writer.Write(message, 5, dataLength);
                            int proxyId = BitConverter.ToInt32(message, 5);
                            byte moduleId = message[9];
                            int methodId = BitConverter.ToInt32(message, 10);

                            // Blocks until the module replies. The reply is framed with the same
                            // call id as the request.
                            ByteStream response = mConnection.Send(outMsg, true);
                            ArraySegment<byte> sendArray = PrependDirectionAndId(OUTGOING, id, response);

                            // Freed only after PrependDirectionAndId has copied its bytes.
                            mConnection.Free(response);
                            // Remove-ref bookkeeping reads the request, and connect bookkeeping
                            // reads the framed reply before it is queued.
                            this.RemoveProxyIfNeeded(proxyId, moduleId, methodId, message);
                            this.StoreProxyIfNeeded(moduleId, methodId, sendArray);
                            mSendQueue.Add(sendArray);
                        }
                    }
                }
            }
            finally
            {
                // Also when the message was too big or the client dropped the connection.
                await OnClose();
            }
        }

        // IReceiver functions

        public bool LogCall(int stubId, int methodId, ConnectionHandler connectionHandler)
        {
            return true;
        }

        /// <summary>
        /// Forwards a message to the client with direction 1 and an id counting up from 0. After
        /// close, Add on the completed queue throws InvalidOperationException, which is swallowed.
        /// The input is freed in every case, and an empty stream is returned.
        /// </summary>
        public ByteStream Receive(ByteStream data, ConnectionHandler connectionHandler)
        {
            if (mConnected)
            {
                try
                {
                    mSendQueue.Add(PrependDirectionAndId(INCOMING, mNextCallId < int.MaxValue ? mNextCallId++ : 0, data));
                }
                catch (InvalidOperationException) { };
            }

            mConnection.Free(data);
            return mConnection.Allocate(0);
        }

        //called when the disconnect function is called on the given transport
        public void Disconnected(ConnectionHandler connectionHandler)
        {
            // Runs when the IPC side goes away. It drains the sender as OnClose does, but closes
            // the socket without waiting and logs a failed close through the continuation.
            if (mConnected) {
                mConnected = false;
                mSendQueue.CompleteAdding();
                mSender.Wait();
                try
                {
                    mSocket.CloseAsync(WebSocketCloseStatus.NormalClosure, string.Empty, CancellationToken.None).ContinueWith(t => Dus.NonFatalException(t.Exception), TaskContinuationOptions.OnlyOnFaulted);
                }
                catch (Exception e)
                {
                    Dus.NonFatalException(e);
                }
            }
        }

        /// <summary>
        /// False, so each request gets its own instance, which the per-connection fields here rely
        /// on.
        /// </summary>
        public bool IsReusable
        {
            get { return false; }
        }

        // C# boilerplate

        private struct ixvera_ipc2_debug_callbacks_t
        {
            public ixvera_ipc2_debug_callbacks_t_debug_message debug_message;
        }

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void ixvera_ipc2_debug_callbacks_t_debug_message(string msg, int fatal);

        /// <summary>
        /// Registers the callbacks with the native library; this is called only from the first
        /// constructor.
        /// </summary>
        [DllImport("Ipc2.Connection.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void ixvera_ipc2_set_debug_message_handler(ref ixvera_ipc2_debug_callbacks_t callbacks);
    }
}
