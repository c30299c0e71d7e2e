// Stand-in for Ixvera.Proglibs.Ipc2, the maker's IPC2 bus, as a bus inside one process: a server
// registers under a service name, and each connection to that name on this machine gets a server
// end with the server's entry stub as id 0. Messages really reach the stub or receiver at the other
// end, and the replies come back from it.
using System;
using System.Collections.Generic;
using System.IO;

namespace Ixvera.Proglibs.Ipc2
{
    public interface IStub
    {
        int Id { get; }
        object Instance { get; }
        ByteStream Receive(ByteStream data, ConnectionHandler ch);
        void IncreaseReferenceCount();
        int DecreaseReferenceCount(int amount);
    }

    public interface IProxy
    {
        ConnectionHandler GetConnectionHandler();
        void IncreaseReferenceCount();
        void ReleaseReferences();
    }

    public interface IServer
    {
    }

    public interface IReceiver
    {
        ByteStream Receive(ByteStream data, ConnectionHandler connectionHandler);
        void Disconnected(ConnectionHandler connectionHandler);
    }

    public interface IModuleEndpoint
    {
        int GetModuleId(string moduleName);
    }

    public class ByteStream
    {
        public MemoryStream BaseStream { get; private set; }
        public BinaryWriter Writer { get; private set; }
        public BinaryReader Reader { get; private set; }

        internal ByteStream(MemoryStream stream)
        {
            BaseStream = stream;
            Writer = new BinaryWriter(stream);
            Reader = new BinaryReader(stream);
        }
    }

    public static class Ipc
    {
        /// <summary>
        /// Opens a connection to the server registered under serviceName on this machine and
        /// returns its server end, which the caller hands to a new client ConnectionHandler.
        /// </summary>
        public static ConnectionHandler CreateDataConnection(string serviceName)
        {
            return Connector.Accept(serviceName, null);
        }
    }

    public class Connector
    {
        private static readonly Dictionary<string, Connector> sServers = new Dictionary<string, Connector>();
        private readonly List<ConnectionHandler> mConnections = new List<ConnectionHandler>();
        private string mProtocolChksum;
        private string mServiceName;
        private List<string> mImports;
        private object mInstance;
        private Func<int, ConnectionHandler, object, IStub> mCreateEntryStub;

        protected void SetProtocolChksum(string chksum)
        {
            mProtocolChksum = chksum;
        }

        protected void RegisterServerImpl(string serviceName, bool allowRemote, Type type, object instance, Func<int, ConnectionHandler, object, IStub> createEntryStub, List<string> imports)
        {
            lock (sServers)
            {
                mServiceName = serviceName;
                mInstance = instance;
                mCreateEntryStub = createEntryStub;
                mImports = imports;
                sServers[serviceName] = this;
            }
            Dus.Dus.Trace1("Server " + type.Name + " registered as " + serviceName + ", protocol " + mProtocolChksum);
        }

        /// <summary>
        /// Removes the service and disconnects its connections, so their clients hear Disconnected.
        /// </summary>
        protected void UnregisterServerImpl()
        {
            List<ConnectionHandler> connections;
            lock (sServers)
            {
                sServers.Remove(mServiceName);
                connections = new List<ConnectionHandler>(mConnections);
                mConnections.Clear();
            }
            foreach (var connection in connections)
            {
                connection.Disconnect();
            }
        }

        protected ConnectionHandler ConnectImpl(string serviceName, string host, List<string> imports)
        {
            return new ConnectionHandler(Accept(serviceName, host), null, imports);
        }

        protected void DisconnectImpl(ConnectionHandler ch)
        {
            ch.Disconnect();
        }

        internal static ConnectionHandler Accept(string serviceName, string host)
        {
            if (host != null && host != "localhost" && host != "127.0.0.1" && host != Environment.MachineName)
            {
                throw new InvalidOperationException("The in-process bus reaches only this machine, not " + host);
            }
            lock (sServers)
            {
                Connector server;
                if (!sServers.TryGetValue(serviceName, out server))
                {
                    throw new InvalidOperationException("No server is registered as " + serviceName);
                }
                var ch = new ConnectionHandler(server.mImports, server.mCreateEntryStub, server.mInstance);
                server.mConnections.RemoveAll(c => !c.IsConnected);
                server.mConnections.Add(ch);
                return ch;
            }
        }
    }

    public class ConnectionHandler
    {
        private readonly List<string> mModules;
        private readonly IReceiver mReceiver;
        private ConnectionHandler mPeer;
        private readonly Dictionary<int, IStub> mStubs = new Dictionary<int, IStub>();
        private readonly Dictionary<IStub, Type> mStubTypes = new Dictionary<IStub, Type>();
        private readonly Dictionary<int, IProxy> mProxies = new Dictionary<int, IProxy>();
        private int mNextStubId = 1;

        public bool IsServer { get; private set; }
        public bool IsConnected { get; private set; }

        /// <summary>
        /// The client end of the connection whose server end is given; what the server sends goes
        /// to receiver.
        /// </summary>
        public ConnectionHandler(ConnectionHandler server, IReceiver receiver, List<string> modules)
        {
            mPeer = server;
            mReceiver = receiver;
            mModules = modules;
            server.mPeer = this;
            IsConnected = true;
        }

        internal ConnectionHandler(List<string> modules, Func<int, ConnectionHandler, object, IStub> createEntryStub, object instance)
        {
            mModules = modules;
            IsServer = true;
            IsConnected = true;
            mStubs.Add(0, createEntryStub(0, this, instance));
        }

        public ByteStream Allocate(int size)
        {
            return new ByteStream(new MemoryStream(size));
        }

        public void Free(ByteStream data)
        {
            data.BaseStream.Dispose();
        }

        /// <summary>
        /// Frees toSend after handing its bytes to the other end, and returns that end's reply read
        /// from position 0. A server end passes a message to the stub whose id leads it, a client
        /// end to its receiver.
        /// </summary>
        public ByteStream Send(ByteStream toSend, bool waitForReply)
        {
            if (!IsConnected)
            {
                throw new InvalidOperationException("Send on a closed connection");
            }
            var message = new ByteStream(new MemoryStream(toSend.BaseStream.ToArray()));
            Free(toSend);
            ByteStream reply = mPeer.mReceiver != null ? mPeer.mReceiver.Receive(message, mPeer) : mPeer.GetStub(message.Reader.ReadInt32()).Receive(message, mPeer);
            var retVal = new ByteStream(new MemoryStream(reply.BaseStream.ToArray()));
            Free(reply);
            return retVal;
        }

        public IStub GetStub(int id)
        {
            lock (mStubs)
            {
                IStub stub;
                if (!mStubs.TryGetValue(id, out stub))
                {
                    throw new InvalidOperationException("No stub with id " + id);
                }
                return stub;
            }
        }

        /// <summary>
        /// The same object under the same type keeps its stub, counted up; a new one gets the next
        /// id from 1.
        /// </summary>
        public IStub GetOrCreateStub(object instance, Type type, Func<int, IStub> createStub)
        {
            lock (mStubs)
            {
                foreach (var entry in mStubTypes)
                {
                    if (ReferenceEquals(entry.Key.Instance, instance) && entry.Value == type)
                    {
                        entry.Key.IncreaseReferenceCount();
                        return entry.Key;
                    }
                }
                IStub stub = createStub(mNextStubId++);
                mStubs.Add(stub.Id, stub);
                mStubTypes.Add(stub, type);
                return stub;
            }
        }

        public void DecreaseStubReferenceCount(IStub stub, int amount, Type type)
        {
            lock (mStubs)
            {
                if (stub.DecreaseReferenceCount(amount) == 0)
                {
                    mStubs.Remove(stub.Id);
                    mStubTypes.Remove(stub);
                    Dus.Dus.Trace1("Stub " + stub.Id + " of " + type.Name + " released");
                }
            }
        }

        public IProxy GetOrCreateProxy(int id, Func<IProxy> createProxy)
        {
            lock (mProxies)
            {
                IProxy proxy;
                if (mProxies.TryGetValue(id, out proxy))
                {
                    proxy.IncreaseReferenceCount();
                }
                else
                {
                    proxy = createProxy();
                    mProxies.Add(id, proxy);
                }
                return proxy;
            }
        }

        public void RemoveProxy(int id)
        {
            lock (mProxies)
            {
                mProxies.Remove(id);
            }
        }

        public byte GetModuleId(string moduleName)
        {
            return (byte)mModules.IndexOf(moduleName);
        }

        /// <summary>
        /// Ends both ends; a receiver at the other end hears Disconnected.
        /// </summary>
        public void Disconnect()
        {
            if (Close() && mPeer.Close() && mPeer.mReceiver != null)
            {
                mPeer.mReceiver.Disconnected(mPeer);
            }
        }

        private bool Close()
        {
            lock (mStubs)
            {
                if (!IsConnected)
                {
                    return false;
                }
                IsConnected = false;
                foreach (var stub in mStubTypes.Keys)
                {
                    Dus.Dus.Trace1("Stub " + stub.Id + " dropped with its connection");
                }
                mStubs.Clear();
                mStubTypes.Clear();
                return true;
            }
        }
    }
}
