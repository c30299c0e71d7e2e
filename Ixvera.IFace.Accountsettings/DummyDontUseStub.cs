/*
 * Server-side dispatcher that wraps one IDummyDontUse object under an id on a connection. Receive
 * expects the stream to be positioned after the stub id, reads the module byte and the method id,
 * and answers with a newly allocated buffer. The connect reply carries this object's id and the
 * server version, while REMOVE_REF and the interface call answer with empty buffers. The stub's
 * reference count mirrors the counts the proxies send, and decrements go through the connection
 * handler rather than straight to the field.
 */
using System;

namespace Ixvera.IFace.Accountsettings
{
// Generated
using Dus = Ixvera.Proglibs.Dus.Dus;
using ByteStream = Ixvera.Proglibs.Ipc2.ByteStream;
using ConnectionHandler = Ixvera.Proglibs.Ipc2.ConnectionHandler;
using IServer = Ixvera.Proglibs.Ipc2.IServer;
using IStub = Ixvera.Proglibs.Ipc2.IStub;

internal class DummyDontUseStub : IStub
{
    private IDummyDontUse mInstance;
    private ConnectionHandler mConnection;
    private const string SERVER_VERSION = "1.0.0";
    // This reference count is only an integer as it is only accessed internally where all
    // accesses are externally locked
    private int mReferenceCount = 1;
    public int Id { get; private set; }
    
    public Object Instance { get { return mInstance; } }

    internal DummyDontUseStub(IDummyDontUse instance, int id, ConnectionHandler ch)
    {
        mInstance = instance;
        mConnection = ch;
        Id = id;
    }
    
    public bool LogCall(int methodId)
    {
        return true;
    }
    
    public ByteStream Receive(ByteStream data, ConnectionHandler ch)
    {
        ByteStream retVal = null;
        // The module byte is read and discarded, which moves the reader on to the method id.
        ByteMarshaller.Decode(data.Reader, ch); // to make sure that the correct data was received
        int methodid = IntMarshaller.Decode(data.Reader, ch);
        MethodId methodId = (MethodId)methodid;
        
        switch (methodId)
        {
            case MethodId.DUMMYDONTUSE__CONNECT:
            {
                // The reply size is the 4-byte object id plus the 4-byte length and the UTF-8
                // bytes of the version, so 4 + 4 + 5 = 13 bytes for "1.0.0".
                int size = 0;
                size += DummyDontUseMarshaller.SizeOf(mInstance);
                size += StringMarshaller.SizeOf(SERVER_VERSION);
                retVal = ch.Allocate(size);
                // The request buffer is freed after its last read, and before the reply is
                // written.
                ch.Free(data);
                
                // Encoding this instance on the server side goes through GetOrCreateStub, so the
                // client receives a stub id for it.
                DummyDontUseMarshaller.Encode(retVal.Writer, mInstance, ch);
                StringMarshaller.Encode(retVal.Writer, SERVER_VERSION, ch);
            }
            break;
            case MethodId.DUMMYDONTUSE__ADD_REF:
            {
                // since referencecounthandling is locked externally we can not have a lock here since it will
                // then break that invariant
                Dus.Fatal("ADD_REF should not occur!", "C:\\agent03\\_work\\1\\b\\Release_x64\\interfaces\\InterMediates\\accountsettings.ifcodegen\\generated\\cs2\\accountsettings\\csharp2\\src\\DummyDontUseStub.cs", 65, "Receive");
            }
            break;
            case MethodId.DUMMYDONTUSE__REMOVE_REF:
            {
                // The amount is the proxy's whole reference count, so several receipts are
                // released at once.
                int decRefCount = IntMarshaller.Decode(data.Reader, ch);
                DecreaseReferenceCountLocked(decRefCount);
                retVal = ch.Allocate(0);
                ch.Free(data);
            }
            break;
            case MethodId.DUMMYDONTUSE_DUMMY_DONT_USE:
            {
                // Freed before calling into the implementation, since this call carries no
                // arguments to read.
                ch.Free(data);
                mInstance.DummyDontUse();
                retVal = ch.Allocate(0);
            }
            break;
            default:
            Dus.Fatal("Unsupported method: " + methodid, "C:\\agent03\\_work\\1\\b\\Release_x64\\interfaces\\InterMediates\\accountsettings.ifcodegen\\generated\\cs2\\accountsettings\\csharp2\\src\\DummyDontUseStub.cs", 95, "Receive");
            break;
        }
        
        return retVal;
    }
    
    public void IncreaseReferenceCount()
    {
        mReferenceCount++;
    }
    
    public int DecreaseReferenceCount(int amount)
    {
        // Subtracts the batched amount. For example, a count of 1 plus two increments is 3, and a
        // REMOVE_REF carrying 3 brings it to 0, which is returned to the caller.
        mReferenceCount -= amount;
        Dus.Assert(mReferenceCount >= 0, "Negative reference count", "C:\\agent03\\_work\\1\\b\\Release_x64\\interfaces\\InterMediates\\accountsettings.ifcodegen\\generated\\cs2\\accountsettings\\csharp2\\src\\DummyDontUseStub.cs", 113, "DecreaseReferenceCount");
        return mReferenceCount;
    }
    
    private void DecreaseReferenceCountLocked(int amount)
    {
        // Passes this stub, the amount and the interface type to the connection handler instead of
        // changing mReferenceCount directly.
        mConnection.DecreaseStubReferenceCount(this, amount, typeof(IDummyDontUse));
    }
}
} // Ixvera.IFace.Accountsettings
