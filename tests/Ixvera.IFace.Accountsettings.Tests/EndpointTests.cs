/*
 * Tests AccountsettingsBinaryEndpoint as LoopbackServer serves it on a free loopback port, with a
 * CountingDummyDontUse registered on the bus for every test. Each test opens a ClientWebSocket and
 * sends binary frames laid out as [0][call id][stub id][module][method][int arguments]. It then
 * checks the replies, the close status, or the trace lines written to Console.Error. The
 * constructor registers the server and starts the host. Dispose stops the host first and
 * unregisters the server after it.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using Ixvera.IFace.Accountsettings;
using Ixvera.Proglibs.Ipc2;
using Xunit;
using static Ixvera.IFace.Accountsettings.Tests.Records;

namespace Ixvera.IFace.Accountsettings.Tests
{
    /// <summary>
    /// xUnit does not run tests of the same collection in parallel. That matters here because the
    /// bus registration and Console.Error belong to the whole process.
    /// </summary>
    [Collection("Bus")]
    public class EndpointTests : IDisposable
    {
        private readonly CountingDummyDontUse mServer = new CountingDummyDontUse();
        /// <summary>
        /// The handler factory records every endpoint it creates, so a test can reach the endpoint
        /// that serves its socket.
        /// </summary>
        private readonly ConcurrentQueue<AccountsettingsBinaryEndpoint> mEndpoints = new ConcurrentQueue<AccountsettingsBinaryEndpoint>();
        private readonly LoopbackServer mHost;
        private readonly string mAddress;

        public EndpointTests()
        {
            DummyDontUseConnector.RegisterServer(mServer);
            // Port 0 makes the system pick a free port. The probe is stopped straight away so that
            // HttpListener can bind that port under the prefix.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            mAddress = "127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/accountsettings/";
            probe.Stop();
            mHost = new LoopbackServer("http://" + mAddress, () =>
            {
                var endpoint = new AccountsettingsBinaryEndpoint();
                mEndpoints.Enqueue(endpoint);
                return endpoint;
            });
        }

        public void Dispose()
        {
            mHost.Dispose();
            DummyDontUseConnector.UnregisterServer();
        }

        /// <summary>
        /// Each call gets its own 20-second token, so a socket that never answers fails the test
        /// instead of hanging it.
        /// </summary>
        private static CancellationToken Timeout()
        {
            return new CancellationTokenSource(TimeSpan.FromSeconds(20)).Token;
        }

        private async Task<ClientWebSocket> Open()
        {
            var ws = new ClientWebSocket();
            await ws.ConnectAsync(new Uri("ws://" + mAddress), Timeout());
            return ws;
        }

        /// <summary>
        /// With no arguments a frame is 1 + 4 + 4 + 1 + 4 = 14 bytes. BinaryWriter writes the ints
        /// little-endian, and each argument adds 4 more bytes.
        /// </summary>
        private static byte[] Frame(int callId, int stubId, byte module, MethodId method, params int[] arguments)
        {
            return Encode(w =>
            {
                w.Write((byte)0);
                w.Write(callId);
                w.Write(stubId);
                w.Write(module);
                w.Write((int)method);
                foreach (int argument in arguments)
                {
                    w.Write(argument);
                }
            });
        }

        private static Task Send(ClientWebSocket ws, byte[] frame)
        {
            return ws.SendAsync(new ArraySegment<byte>(frame), WebSocketMessageType.Binary, true, Timeout());
        }

        /// <summary>
        /// Gathers fragments until EndOfMessage. A close frame arrives with Count 0, so it returns
        /// empty data and a Result that carries CloseStatus.
        /// </summary>
        private static async Task<(WebSocketReceiveResult Result, byte[] Data)> Receive(ClientWebSocket ws)
        {
            var data = new MemoryStream();
            var buffer = new byte[4096];
            WebSocketReceiveResult result;
            do
            {
                result = await ws.ReceiveAsync(new ArraySegment<byte>(buffer), Timeout());
                data.Write(buffer, 0, result.Count);
            } while (!result.EndOfMessage);
            return (result, data.ToArray());
        }

        /// <summary>
        /// Sends CONNECT and checks its reply, [0][call id][stub id][version]; returns the stub id.
        /// </summary>
        private static async Task<int> Connect(ClientWebSocket ws, int callId, byte module = 0)
        {
            await Send(ws, Frame(callId, 0, module, MethodId.DUMMYDONTUSE__CONNECT));
            BinaryReader reply = Reader((await Receive(ws)).Data);
            Assert.Equal(0, reply.ReadByte());
            Assert.Equal(callId, reply.ReadInt32());
            int stubId = reply.ReadInt32();
            Assert.Equal("1.0.0", Encoding.UTF8.GetString(reply.ReadBytes(reply.ReadInt32())));
            Assert.Equal(reply.BaseStream.Length, reply.BaseStream.Position);
            return stubId;
        }

        /// <summary>
        /// LoopbackServer copies the handler's status code when no WebSocket function was accepted.
        /// So this asserts that the endpoint answers a plain GET with 400.
        /// </summary>
        [Fact]
        public async Task PlainHttpGets400()
        {
            using (var http = new HttpClient())
            {
                HttpResponseMessage response = await http.GetAsync("http://" + mAddress);
                Assert.Equal(HttpStatusCode.BadRequest, response.StatusCode);
            }
        }

        [Fact]
        public async Task CallsReachTheBusAndRepliesKeepTheCallId()
        {
            using (ClientWebSocket ws = await Open())
            {
                // Sends only 13 of CONNECT's 14 bytes. The next reply must still be the one for
                // call 41, so the short frame may not produce an earlier reply of its own.
                await Send(ws, Frame(40, 0, 0, MethodId.DUMMYDONTUSE__CONNECT).Take(13).ToArray());
                int stubId = await Connect(ws, 41);
                await Send(ws, Frame(42, stubId, 0, MethodId.DUMMYDONTUSE_DUMMY_DONT_USE));
                // A void call answers with [0] plus call id 42 as an int32: 0, 42, 0, 0, 0.
                Assert.Equal(new byte[] { 0, 42, 0, 0, 0 }, (await Receive(ws)).Data);
                Assert.Equal(1, mServer.Calls);
            }
        }

        /// <summary>
        /// For module 0, leaving by close, by an oversized message or by abort must release the
        /// connected stub through its reference count. That path writes "released". For module 1
        /// the stub must not be released that way, and only "dropped with its connection" is
        /// expected.
        /// </summary>
        [Theory]
        [InlineData(0, "close", "of IDummyDontUse released", "dropped with its connection")]
        [InlineData(1, "close", "dropped with its connection", "of IDummyDontUse released")]
        [InlineData(0, "too big", "of IDummyDontUse released", "dropped with its connection")]
        [InlineData(0, "abort", "of IDummyDontUse released", "dropped with its connection")]
        public async Task LeavingReleasesTheProxiesRecordedForTheModule(byte module, string leave, string trace, string otherTrace)
        {
            // Bus traces are written to Console.Error, so it is redirected into a StringWriter for
            // reading. The finally block restores it.
            var errors = new StringWriter();
            TextWriter savedError = Console.Error;
            Console.SetError(errors);
            try
            {
                int stubId;
                using (ClientWebSocket ws = await Open())
                {
                    stubId = await Connect(ws, 1, module);
                    if (leave == "close")
                    {
                        await ws.CloseAsync(WebSocketCloseStatus.NormalClosure, string.Empty, Timeout());
                    }
                    else if (leave == "too big")
                    {
                        // 1048576 + 1 bytes is one byte over 1 MiB. The test expects the endpoint
                        // to close with MessageTooBig.
                        await Send(ws, new byte[1048576 + 1]);
                        Assert.Equal(WebSocketCloseStatus.MessageTooBig, (await Receive(ws)).Result.CloseStatus);
                    }
                    else
                    {
                        ws.Abort();
                    }
                }
                string log = "";
                // The release happens only after the socket has ended, so the loop polls every 50
                // ms, 200 times at most, which is about 10 seconds.
                for (int i = 0; i < 200 && !log.Contains("Stub " + stubId + " " + trace); i++)
                {
                    await Task.Delay(50);
                    // Takes the lock of the synchronized writer that Console.SetError installs, so
                    // the StringWriter is not read in the middle of a write.
                    lock (Console.Error)
                    {
                        log = errors.ToString();
                    }
                }
                Assert.Contains("Stub " + stubId + " " + trace, log);
                Assert.DoesNotContain("Stub " + stubId + " " + otherTrace, log);
            }
            finally
            {
                Console.SetError(savedError);
            }
        }

        /// <summary>
        /// UnregisterServer disconnects every bus connection of the service. The endpoint's
        /// receiver hears Disconnected, and the client must then get a Close message.
        /// </summary>
        [Fact]
        public async Task UnregisteringTheServerClosesTheSocket()
        {
            using (ClientWebSocket ws = await Open())
            {
                await Connect(ws, 1);
                DummyDontUseConnector.UnregisterServer();
                Assert.Equal(WebSocketMessageType.Close, (await Receive(ws)).Result.MessageType);
            }
        }

        [Fact]
        public async Task BusMessagesGoToTheClientAsIncomingWithRisingIds()
        {
            using (ClientWebSocket ws = await Open())
            {
                await Connect(ws, 1);
                AccountsettingsBinaryEndpoint endpoint = mEndpoints.Single();
                // A second bus connection supplies a real ConnectionHandler to pass as the source.
                // The endpoint's Receive is then called directly, the way the bus would call it.
                ConnectionHandler bus = ((IProxy)DummyDontUseConnector.Connect()).GetConnectionHandler();
                for (int i = 0; i < 2; i++)
                {
                    ByteStream message = bus.Allocate(4);
                    message.Writer.Write(700 + i);
                    // Rewinds the message so the endpoint reads the int from its start.
                    message.BaseStream.Position = 0;
                    endpoint.Receive(message, bus);
                }
                // Each bus message must reach the client as [1][incoming id][payload]. The ids
                // start at 0 and rise in the order of sending.
                Assert.Equal(Encode(w => { w.Write((byte)1); w.Write(0); w.Write(700); }), (await Receive(ws)).Data);
                Assert.Equal(Encode(w => { w.Write((byte)1); w.Write(1); w.Write(701); }), (await Receive(ws)).Data);
            }
        }

        /// <summary>
        /// Maps every module name to 5, so the stored entries show where the module id came from.
        /// </summary>
        private class ModuleFive : IModuleEndpoint
        {
            public int GetModuleId(string moduleName)
            {
                return 5;
            }
        }

        /// <summary>
        /// Each entry, keyed by stub id, holds a reference count, a module id and the remove-ref
        /// method id. Two CONNECTs whose reply is [0][41][7] bring stub 7's count to 2, and an
        /// ordinary call leaves it alone. A REMOVE_REF with argument 1 lowers the count to 1. A
        /// REMOVE_REF without an argument changes nothing, and neither does a non-remove-ref
        /// method. A REMOVE_REF with argument 3 removes the entry.
        /// </summary>
        [Fact]
        public void ProxyTrackingFollowsConnectsAndRemoveRefs()
        {
            var proxies = new Dictionary<int, List<int>>();
            var connectReply = new ArraySegment<byte>(Encode(w => { w.Write((byte)0); w.Write(41); w.Write(7); }));
            int connect = (int)MethodId.DUMMYDONTUSE__CONNECT, removeRef = (int)MethodId.DUMMYDONTUSE__REMOVE_REF, call = (int)MethodId.DUMMYDONTUSE_DUMMY_DONT_USE;

            AccountsettingsBinaryEndpoint.StoreProxyIfNeeded(connect, connectReply, proxies, new ModuleFive());
            Assert.Equal(new List<int> { 1, 5, removeRef }, proxies[7]);
            AccountsettingsBinaryEndpoint.StoreProxyIfNeeded(connect, connectReply, proxies, new ModuleFive());
            AccountsettingsBinaryEndpoint.StoreProxyIfNeeded(call, connectReply, proxies, new ModuleFive());
            Assert.Equal(new List<int> { 2, 5, removeRef }, proxies[7]);

            AccountsettingsBinaryEndpoint.RemoveProxyIfNeeded(7, removeRef, Frame(1, 7, 0, MethodId.DUMMYDONTUSE__REMOVE_REF, 1), proxies);
            AccountsettingsBinaryEndpoint.RemoveProxyIfNeeded(7, removeRef, Frame(1, 7, 0, MethodId.DUMMYDONTUSE__REMOVE_REF), proxies);
            AccountsettingsBinaryEndpoint.RemoveProxyIfNeeded(7, call, Frame(1, 7, 0, MethodId.DUMMYDONTUSE_DUMMY_DONT_USE, 1), proxies);
            Assert.Equal(new List<int> { 1, 5, removeRef }, proxies[7]);
            AccountsettingsBinaryEndpoint.RemoveProxyIfNeeded(7, removeRef, Frame(1, 7, 0, MethodId.DUMMYDONTUSE__REMOVE_REF, 3), proxies);
            Assert.Empty(proxies);
        }
    }
}
