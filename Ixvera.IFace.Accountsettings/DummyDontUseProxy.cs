using System;

namespace Ixvera.IFace.Accountsettings
{
// Generated
using Dus = Ixvera.Proglibs.Dus.Dus;
using ByteStream = Ixvera.Proglibs.Ipc2.ByteStream;
using ConnectionHandler = Ixvera.Proglibs.Ipc2.ConnectionHandler;
using IProxy = Ixvera.Proglibs.Ipc2.IProxy;
using IStub = Ixvera.Proglibs.Ipc2.IStub;

internal class DummyDontUseProxy : IDummyDontUse, IProxy
{
    private bool mDisposed;
    private ConnectionHandler mConnectionHandler;
    private byte mModuleId;
    /// <summary>
    /// Starts at 1 for the receipt that created this proxy, and IncreaseReferenceCount adds one for
    /// each further receipt, so the whole total goes out in a single REMOVE_REF.
    /// </summary>
    private int mReferenceCount = 1;
    internal int StubId { get; private set; }

    internal DummyDontUseProxy(int stubId, ConnectionHandler connectionHandler)
    {
        StubId = stubId;
        mConnectionHandler = connectionHandler;
        mModuleId = mConnectionHandler.GetModuleId("accountsettings");
    }
    
    ~DummyDontUseProxy()
    {
        try
        {
            if (!mDisposed)
            {
                ReleaseReferences();
            }
        }
        catch (Exception) 
        {}
    }

    public void ReleaseReferences()
    {
        // Set before any network call, so the finalizer skips the release even if sending below
        // throws.
        mDisposed = true;
        if (mConnectionHandler.IsConnected)
        {
            
            // 13 bytes are the 9-byte header plus the 4-byte reference count. Nothing is sent
            // while disconnected, but the proxy is still removed from the handler's cache.
            var toSend = mConnectionHandler.Allocate(13);
            IntMarshaller.Encode(toSend.Writer, StubId, mConnectionHandler);
            ByteMarshaller.Encode(toSend.Writer, mModuleId, mConnectionHandler);
            IntMarshaller.Encode(toSend.Writer, (int)MethodId.DUMMYDONTUSE__REMOVE_REF, mConnectionHandler);
            IntMarshaller.Encode(toSend.Writer, mReferenceCount, mConnectionHandler);
        
            var data = mConnectionHandler.Send(toSend, true);
            mConnectionHandler.Free(data);
        }
        mConnectionHandler.RemoveProxy(StubId);
    }
    
    public void IncreaseReferenceCount()
    {
        // Use a thread safe way to increase reference count to cambat race conditions when receiving proxys from different threads
        lock(this)
        {
            mReferenceCount++;
        }
    }

    public ConnectionHandler GetConnectionHandler()
    {
        return mConnectionHandler;
    }

    public void DummyDontUse()
    {
        // compute max size of buffer
        int maxSize = 9;

        // allocate buffer to fit all data
        var toSend = mConnectionHandler.Allocate(maxSize);

        // write data to buffer
        IntMarshaller.Encode(toSend.Writer, StubId, mConnectionHandler);
        ByteMarshaller.Encode(toSend.Writer, mModuleId, mConnectionHandler);
        IntMarshaller.Encode(toSend.Writer, (int)MethodId.DUMMYDONTUSE_DUMMY_DONT_USE, mConnectionHandler);

        // send buffer (will be deallocated internally)
        var data = mConnectionHandler.Send(toSend, true);
        
        mConnectionHandler.Free(data);
        // Keeps the proxy reachable until the reply has arrived, so the finalizer cannot release
        // the remote reference in the middle of a call.
        GC.KeepAlive(this);
    }
}
} // Ixvera.IFace.Accountsettings
