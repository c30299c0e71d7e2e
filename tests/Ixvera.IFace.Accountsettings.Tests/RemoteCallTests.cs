/*
 * Exercises the DummyDontUse remote-call path end to end. A counting server is registered for each
 * test, and proxies obtained from the connector call it. Raw messages sent through a proxy's
 * ConnectionHandler reach the stub directly. The counter shows which calls got through to the
 * server.
 */
using System;
using System.Threading;
using Ixvera.IFace.Accountsettings;
using Ixvera.Proglibs.Ipc2;
using Xunit;

namespace Ixvera.IFace.Accountsettings.Tests
{
    internal class CountingDummyDontUse : IDummyDontUse
    {
        public int Calls;

        public void DummyDontUse()
        {
            // Interlocked keeps the count exact even if calls arrive on several threads.
            Interlocked.Increment(ref Calls);
        }
    }

    /// <summary>
    /// Joins the Bus collection so that these tests do not overlap with other bus tests that
    /// register the same service names.
    /// </summary>
    [Collection("Bus")]
    public class RemoteCallTests : IDisposable
    {
        private readonly CountingDummyDontUse mServer = new CountingDummyDontUse();

        /// <summary>
        /// xUnit builds a new instance for each test, so each test starts with a fresh server whose
        /// counter is zero.
        /// </summary>
        public RemoteCallTests()
        {
            DummyDontUseConnector.RegisterServer(mServer);
        }

        public void Dispose()
        {
            DummyDontUseConnector.UnregisterServer();
        }

        private static ByteStream Send(ConnectionHandler ch, int stubId, MethodId method)
        {
            // Nine bytes: a four-byte stub id, a zero byte and a four-byte method id, written in
            // that order.
            ByteStream message = ch.Allocate(9);
            message.Writer.Write(stubId);
            message.Writer.Write((byte)0);
            message.Writer.Write((int)method);
            return ch.Send(message, true);
        }

        [Fact]
        public void CallsReachTheRegisteredObjectUntilUnregistered()
        {
            IDummyDontUse proxy = DummyDontUseConnector.Connect();
            proxy.DummyDontUse();
            Assert.Equal(1, mServer.Calls);
            proxy.DummyDontUse();
            Assert.Equal(2, mServer.Calls);

            DummyDontUseConnector.Disconnect(proxy);
            Assert.Throws<InvalidOperationException>(() => proxy.DummyDontUse());
            DummyDontUseConnector.UnregisterServer();
            // After unregistering, no new connection can be made, and the unchanged count shows
            // that no call got through after the disconnect.
            Assert.Throws<InvalidOperationException>(() => DummyDontUseConnector.Connect());
            Assert.Equal(2, mServer.Calls);
        }

        [Fact]
        public void ObjectHandedOutTwiceSharesOneProxyReleasedWithItsCount()
        {
            IDummyDontUse proxy = DummyDontUseConnector.Connect();
            ConnectionHandler ch = ((IProxy)proxy).GetConnectionHandler();

            ByteStream reply = Send(ch, 0, MethodId.DUMMYDONTUSE__CONNECT);
            // Asking stub 0 to connect again returns a reference that decodes to the proxy already
            // held, not to a new one.
            Assert.Same(proxy, DummyDontUseMarshaller.Decode(reply.Reader, ch));

            ((IProxy)proxy).ReleaseReferences();
            var e = Assert.Throws<InvalidOperationException>(() => proxy.DummyDontUse());
            Assert.Contains("No stub", e.Message);
            Assert.Equal(0, mServer.Calls);
        }

        [Fact]
        public void AddRefAndUnknownMethodsAreFatalAtTheStub()
        {
            ConnectionHandler ch = ((IProxy)DummyDontUseConnector.Connect()).GetConnectionHandler();
            // Both the ADD_REF and the unknown-id messages come back to the sender as
            // InvalidOperationException.
            var addRef = Assert.Throws<InvalidOperationException>(() => Send(ch, 0, MethodId.DUMMYDONTUSE__ADD_REF));
            Assert.Contains("ADD_REF should not occur", addRef.Message);
            var unknown = Assert.Throws<InvalidOperationException>(() => Send(ch, 0, (MethodId)99));
            Assert.Contains("Unsupported method: 99", unknown.Message);
        }
    }
}
