using System;
using System.IO;
using System.Collections.Generic;
using Ixvera.Proglibs.Dus;
using Ixvera.Proglibs.Ipc2;
using System.Runtime.InteropServices;

namespace Ixvera.IFace.Accountsettings
{
    //! Binary Endpoint for module Accountsettings
    public class AccountsettingsBinaryEndpoint : System.Web.IHttpHandler, IReceiver, IModuleEndpoint
    {

        //! indicates if the web socket is connected or has to be severed
        private bool mConnected;
        //! object to generate unique call id
        private int mNextCallId;
        //! connection to ipc2 bus
        private ConnectionHandler mConnection;
        //! the web socket where remote interfaces can conntect 
        private System.Net.WebSockets.WebSocket mSocket;


        public AccountsettingsBinaryEndpoint()
        {
            if(!isDusInit)
            {
                lock(initLock)
                {
                    if(!isDusInit)
                    {
                        Dus.Init("W3WP_AccountsettingsEndpoint");
                        SetExceptionHandling();
                        // Set native debug handler
                        setNativeDebugHandler();

                        Dus.Trace1("Current working directory = " + Directory.GetCurrentDirectory());        

                        // set last, so no other thread passes the check before the library is initialized
                        isDusInit = true;
                    }
                    else
                    {
                        Dus.Trace1("Already initialized");
                    }
                }
            }
        }


        //! @brief Register global unhandled exception handler and process failfast request handler 
        private void SetExceptionHandling()
        {
            Dus.Trace1("");
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);            
            System.Threading.Tasks.TaskScheduler.UnobservedTaskException += TaskScheduler_UnobservedTaskException;       
        }


        //! @brief global unhandled app domain exception handler
        //! @details When called, writes current stack trace to a file and terminates the application.        
        [System.Security.SecurityCritical]
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // make the handler non-reentrant:
            if (System.Threading.Interlocked.Exchange(ref unhandledExceptionCount, 1) == 0)
            {            
                Exception ex = e.ExceptionObject as Exception;
                Dus.Trace1(string.Format("Unhandled domain exception:{0}", ex.Message));

                Dus.UnhandledException(sender, ex);
            }          
        }


        //! @brief Global unhandled task exception handler.
        [System.Security.SecurityCritical]
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        private void TaskScheduler_UnobservedTaskException(object sender, System.Threading.Tasks.UnobservedTaskExceptionEventArgs e)
        {
            // make the handler non-reentrant:
            if (System.Threading.Interlocked.Exchange(ref unhandledExceptionCount, 1) == 0)
            {
                Exception ex = e.Exception;
                Dus.Trace1(string.Format("Unobserved task exception:{0}", ex.Message));

                Dus.UnhandledException(sender, e.Exception);
            }
        }
        
        //! list to keep track of connected modules
        private List<string> mUsedModules = new List<string>();

        //! @brief returns the index of the moduleName in mUsedModules
        public int GetModuleId(string moduleName)
        {
            return mUsedModules.IndexOf(moduleName);
        }

        //! dictionary to keep track of proxies:
        private Dictionary<int, List<int>> mProxies = new Dictionary<int, List<int>>();
        //! stores the size of the mwssage buffers in case of remote to client messages
        const int BUFFERSIZE = 1024*1024*1; // 1MB
        //! queue to store messages to maintain messages ordering
        private System.Collections.Concurrent.BlockingCollection<ArraySegment<byte>> mSendQueue = new System.Collections.Concurrent.BlockingCollection<ArraySegment<byte>>();
        //! task to pass messages asynchronously to the remote clients
        private System.Threading.Tasks.Task mSender;
        //! marks an outgoing message
        static byte OUTGOING = 0;
        //! marks an incoming message
        static byte INCOMING = 1;
        //! interface method to set native debug handler
        [DllImport("Ipc2.ConnectionNativeDebugHandler.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern void setNativeDebugHandler();
        //! counter to count unhandled exceptions
        static int unhandledExceptionCount = 0;
        //! object used to ensure initialization
        static object initLock = new object();
        //! flags initialization
        static volatile bool isDusInit = false;

        //! @brief HttpHandler function to open a web socket to be used by remote clients
        public void ProcessRequest(System.Web.HttpContext context)
        {
            if (context.IsWebSocketRequest)
            {
                context.AcceptWebSocketRequest(this.HandleWebSocket);
            }
            else
            {
                context.Response.StatusCode = 400;
            }
        }

        //! @brief Create the connection to the ipc2 bus and starts a task that will send messages to the remote clients
        private void OnOpen()
        {
            mUsedModules.Add("accountsettings");
            mConnection = new ConnectionHandler(Ipc.CreateDataConnection(Defines.ModuleName), this, mUsedModules);
            mSender = System.Threading.Tasks.Task.Factory.StartNew(new System.Action(() =>
            {
                while (!mSendQueue.IsCompleted)
                {
                    try
                    {
                        mSocket.SendAsync(mSendQueue.Take(), System.Net.WebSockets.WebSocketMessageType.Binary, true, System.Threading.CancellationToken.None).Wait();
                    }
                    catch (InvalidOperationException)
                    {
                        // the collection is empty and has been marked as complete
                        // we don't need to do anything here, the while-condition will stop the loop soon,
                        // because it's the only place where the collection is read.
                    }
                    catch (AggregateException)
                    {
                        // the socket has been closed or aborted, the message cannot reach the client
                    }
                }
            }));
            mConnected = true;
        }

        //! @brief Prepend direction byte (outgoing or incoming) and callId to a message
        private System.ArraySegment<byte> PrependDirectionAndId(byte direction, int id, ByteStream message)
        {
            byte[] buffer = new byte[5+message.BaseStream.Length];
            buffer[0] = direction;
            Buffer.BlockCopy(BitConverter.GetBytes(id), 0, buffer, 1, 4);
            message.Reader.Read(buffer, 5, (int)message.BaseStream.Length);
            return new ArraySegment<byte>(buffer);
        }

        //! @brief Handle connection close. Destroy all remote objects that have not been destroyed and disconnect
        private async System.Threading.Tasks.Task OnClose()
        {
            if (mConnected)
            {
                try
                {
                    mConnected = false;
                    mSendQueue.CompleteAdding();
                    mSender.Wait();
                    await mSocket.CloseAsync(System.Net.WebSockets.WebSocketCloseStatus.NormalClosure, string.Empty, System.Threading.CancellationToken.None);
                }
                catch(Exception e)
                {
                    Dus.NonFatalException(e);
                }
                finally
                {
                    DestructAll();
                    mConnection.Disconnect();
                }
            }
        }

        //! @brief Destroy all remote objects when connection has been closed
        private void DestructAll()
        {
            foreach(KeyValuePair<int,List<int>> pair in mProxies)
            {
                // cancel call if any:
                if(pair.Value.Count == 4)
                {
                    ByteStream cbuf = mConnection.Allocate(9);
                    cbuf.Writer.Write(pair.Key);  // proxyId
                    cbuf.Writer.Write((byte)pair.Value[1]); // moduleId
                    cbuf.Writer.Write(pair.Value[3]); // callId
                    mConnection.Free(mConnection.Send(cbuf, true));
                }

                // destroy object:
                ByteStream buf = mConnection.Allocate(13);
                buf.Writer.Write(pair.Key);  // proxyId
                buf.Writer.Write((byte)pair.Value[1]); // moduleId
                buf.Writer.Write(pair.Value[2]); // methodId
                buf.Writer.Write(pair.Value[0]); // remoteProxyId
                mConnection.Free(mConnection.Send(buf, true));
            }
            mProxies.Clear();
        }

        //! @brief remove a proxy from the list if message contains method destructProxy
        private void RemoveProxyIfNeeded(int proxyId, byte moduleId, int methodId, byte[] message)
        {
            if(moduleId == 0)  // accountsettings module Id = 0
            {
                RemoveProxyIfNeeded(proxyId, methodId, message, mProxies);
            }
        }

        //! @brief remove a proxy from the list if message contains method destructProxy
        public static void RemoveProxyIfNeeded(int proxyId, int methodId, byte[] message, Dictionary<int, List<int>> proxies)
        {

        }

        //! @brief store a new proxy from the list if message contains method createProxy
        private void StoreProxyIfNeeded(byte moduleId, int methodId, ArraySegment<byte> buffer)
        {
            if(moduleId == 0)  // accountsettings module Id = 0
            {
                StoreProxyIfNeeded(methodId, buffer, mProxies, this);
            }
        }
                
        //! @brief store a new proxy from the list if message contains method createProxy
        static public void StoreProxyIfNeeded(int methodId, ArraySegment<byte> buffer, Dictionary<int, List<int>> proxies, IModuleEndpoint endpoint)
        {
        }

        //! @brief the main xof the web socket transports all messages 
        private async System.Threading.Tasks.Task HandleWebSocket(System.Net.WebSockets.WebSocketContext wsContext)
        {
            var receiveBuffer = new byte[BUFFERSIZE];
            mSocket = wsContext.WebSocket;
            OnOpen();
            try
            {
                while(mSocket.State == System.Net.WebSockets.WebSocketState.Open)
                {
                    var result = await mSocket.ReceiveAsync(new ArraySegment<byte>(receiveBuffer), System.Threading.CancellationToken.None); 
                    if(result.MessageType == System.Net.WebSockets.WebSocketMessageType.Close )
                    {
                        await OnClose();
                    }
                    else
                    {
                        int messageSize = result.Count;
                        while (!result.EndOfMessage)
                        {
                            if (messageSize >= BUFFERSIZE)
                            {
                                string closeMessage = string.Format("Maximum message size: {0} bytes.", BUFFERSIZE);
                                await mSocket.CloseAsync(System.Net.WebSockets.WebSocketCloseStatus.MessageTooBig, closeMessage, System.Threading.CancellationToken.None);
                                return;
                            }

                            result = await mSocket.ReceiveAsync(new ArraySegment<byte>(receiveBuffer, messageSize, BUFFERSIZE - messageSize), System.Threading.CancellationToken.None);
                            messageSize += result.Count;
                        }
                        byte[] message = new byte[messageSize];
                        Buffer.BlockCopy(receiveBuffer, 0, message, 0, messageSize);
                        if(mConnected)
                        {
                            if(message[0] == OUTGOING)  // we don't need to read the ids, just pass them back
                            {
                                int clientCallId = BitConverter.ToInt32(message, 1);
                                // forward to bus:
                                int dataLength = message.Length - 5;
                                ByteStream buffer = mConnection.Allocate(dataLength);
                                buffer.Writer.Write(message, 5, dataLength);
                                int proxyId = BitConverter.ToInt32(message, 5);
                                byte moduleId = message[9];
                                int methodId = BitConverter.ToInt32(message, 10);
                                ByteStream callResult = mConnection.Send(buffer, true);
                                ArraySegment<byte> computedMessage = PrependDirectionAndId(OUTGOING, clientCallId, callResult);
                                mConnection.Free(callResult);
                            
                                RemoveProxyIfNeeded(proxyId, moduleId, methodId, message);
                                StoreProxyIfNeeded(moduleId, methodId, computedMessage);
                                mSendQueue.Add(computedMessage);
                            }
                        }
                    }
                }
            }
            finally
            {
                // also when the message was too big or the client dropped the connection
                await OnClose();
            }
        }

        //! @brief calculate checksum over all spec files involved 
        public string GetProtocolChksum()
        {
            return "fea6295e9ed1dbeac7d4d89e76f498a3";
        }

        //! @brief log all calls and responses
        public bool LogCall(ByteStream data, ConnectionHandler connectionHandler)
        {
            return true;
        }
        
        //! @brief forwards a message to the remote client
        public ByteStream Receive(ByteStream data, ConnectionHandler connectionHandler)
        {
            // send to remote client:
            if(mConnected)
            {
                // get info of method:
                try
                {
                    mSendQueue.Add(PrependDirectionAndId(INCOMING, (mNextCallId == Int32.MaxValue) ? 0 : mNextCallId++, data));
                }
                catch (InvalidOperationException)
                {
                    // the connection has been closed meanwhile
                }
            }
            // everything is handled via sending to client -> send empty response to ipc2 to be conform:
            mConnection.Free(data);
            return mConnection.Allocate(0);
        }

        //! @brief disconnect under different circumstances:
        public void Disconnected(ConnectionHandler connectionHandler)
        {
            if(mConnected)
            {
                mConnected = false;
                mSendQueue.CompleteAdding();
                mSender.Wait();
                try
                {
                    mSocket.CloseAsync(System.Net.WebSockets.WebSocketCloseStatus.NormalClosure, string.Empty, System.Threading.CancellationToken.None).ContinueWith(t => Dus.NonFatalException(t.Exception), System.Threading.Tasks.TaskContinuationOptions.OnlyOnFaulted);
                }
                catch(Exception e)
                {
                    Dus.NonFatalException(e);
                }
            }
        }

        // only needed for asp.net
        public bool IsReusable 
        {
            get { return false; }
        }
    }
}
