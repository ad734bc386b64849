using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Security.Cryptography;
using Alrizo.Remoting;
using Xunit;

namespace Alrizo.Tests.Hosting
{
    /// <summary> The object served over remoting in these tests. </summary>
    public class RemoteCalculator : MarshalByRefObject
    {
        public int Multiply(int a, int b) => a * b;
    }

    /// <summary>
    /// Loopback TCP servers with the IP filter and the encrypted sink in front of the formatter, and
    /// one client channel with the encrypted sink behind the formatter.
    /// </summary>
    public class RemotingSinkTests : IDisposable
    {
        private static readonly object _registrationLock = new object();
        private static bool _registered;
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "alrizo-remoting-" + Guid.NewGuid().ToString("N"));
        private readonly IChannel[] _channels;
        private readonly string _allowedUrl;
        private readonly string _filteredUrl;

        public RemotingSinkTests()
        {
            Directory.CreateDirectory(_folder);
            var hostKeyFile = Path.Combine(_folder, "host.private.xml");
            var hostPublicKeyFile = Path.Combine(_folder, "host.public.xml");
            using (var rsa = new RSACryptoServiceProvider(1024))
            {
                File.WriteAllText(hostKeyFile, rsa.ToXmlString(true));
                File.WriteAllText(hostPublicKeyFile, rsa.ToXmlString(false));
            }

            var allowedPort = FreePort();
            var filteredPort = FreePort();
            _channels = new IChannel[]
            {
                ServerChannel("allowed", allowedPort, hostKeyFile, "127.0.0.0", "255.0.0.0"),
                ServerChannel("filtered", filteredPort, hostKeyFile, "10.20.30.0", "255.255.255.0"),
                // a priority above the plain tcp client channels that other tests may have left registered
                new TcpClientChannel(new Hashtable { ["name"] = "client-" + allowedPort, ["priority"] = "100" },
                    new BinaryClientFormatterSinkProvider
                    {
                        Next = new EncryptedClientSinkProvider(new Hashtable { ["hostKey"] = hostPublicKeyFile, ["provider"] = "TripleDES" }, null)
                    })
            };
            foreach (var channel in _channels)
                ChannelServices.RegisterChannel(channel, false);
            lock (_registrationLock)
            {
                // A well-known URI can be registered once per application domain.
                if (!_registered)
                    RemotingConfiguration.RegisterWellKnownServiceType(typeof(RemoteCalculator), "calculator", WellKnownObjectMode.SingleCall);
                _registered = true;
            }
            _allowedUrl = "tcp://127.0.0.1:" + allowedPort + "/calculator";
            _filteredUrl = "tcp://127.0.0.1:" + filteredPort + "/calculator";
        }

        private static IChannel ServerChannel(string name, int port, string hostKeyFile, string ip, string mask)
        {
            var filterEntry = new SinkProviderData("filter");
            filterEntry.Properties[RemotingConfigKeys.IP] = ip;
            filterEntry.Properties[RemotingConfigKeys.MASK] = mask;
            var provider = new IpFilterServerSinkProvider(new Hashtable { [RemotingConfigKeys.MODE_KEY] = RemotingConfigKeys.MODE_ALLOW }, new[] { filterEntry })
            {
                Next = new EncryptedServerSinkProvider(new Hashtable
                {
                    ["hostKey"] = hostKeyFile,
                    ["provider"] = "TripleDES",
                    ["reaperInterval"] = "00:01:00",
                    ["connectionTimeout"] = "600"
                }, null)
                {
                    Next = new BinaryServerFormatterSinkProvider()
                }
            };
            return new TcpServerChannel(new Hashtable { ["name"] = name + port, ["port"] = port, ["bindTo"] = "127.0.0.1" }, provider);
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public void Dispose()
        {
            foreach (var channel in _channels)
                ChannelServices.UnregisterChannel(channel);
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void Call_through_the_encrypted_sink_returns_its_value()
        {
            var calculator = (RemoteCalculator)Activator.GetObject(typeof(RemoteCalculator), _allowedUrl);

            Assert.Equal(42, calculator.Multiply(6, 7));
        }

        [Fact]
        public void Ip_filter_refuses_an_address_outside_its_list()
        {
            var calculator = (RemoteCalculator)Activator.GetObject(typeof(RemoteCalculator), _filteredUrl);

            // 127.0.0.1 is outside 10.20.30.0/24; Mono's TCP server drops the connection when a
            // sink refuses, so the client sees a transport error.
            Assert.Throws<RemotingException>(() => calculator.Multiply(6, 7));
        }

        [Fact]
        public void Ip_filter_passes_only_addresses_inside_its_mask()
        {
            var next = new CountingSink();
            var sink = new IpFilterServerSink(next, true);
            sink.AddFilter(IPAddress.Parse("10.20.30.0"), IPAddress.Parse("255.255.255.0"));

            Process(sink, "10.20.30.7");
            var ex = Assert.Throws<System.Security.SecurityException>(() => Process(sink, "10.20.31.7"));

            Assert.Equal(1, next.Calls);
            Assert.Contains("10.20.31.7", ex.Message);
        }

        [Fact]
        public void Session_key_waits_while_the_reaper_walks_the_session_table()
        {
            var hostKey = new Alrizo.Security.RSAPrivateKey();
            var sink = new EncryptedServerSink(hostKey, Alrizo.Encryption.SymmetricMethod.TripleDES, 600, TimeSpan.FromHours(1), new CountingSink());
            // the status arrives as text, as the TCP channel delivers it
            var headers = new TransportHeaders { ["__IPAddress"] = IPAddress.Loopback, ["S_SESSION"] = ((int)EncryptionHandshakeEnum.KeyExchangeRequest).ToString() };
            sink.ProcessMessage(null, null, headers, new MemoryStream(), out _, out var reply, out _);
            var host = hostKey.PublicKey;
            var server = Alrizo.Security.RSAPublicKey.FromXml(reply.GetServerKeyXml());
            var key = Alrizo.Encryption.SymmetricKey.CreateAlgorithm(Alrizo.Encryption.SymmetricMethod.TripleDES);
            headers = new TransportHeaders { ["__IPAddress"] = IPAddress.Loopback, ["S_SESSION"] = ((int)EncryptionHandshakeEnum.SessionKeyInit).ToString() };
            headers.SetSessionId(host.Encrypt(server.Encrypt(Guid.NewGuid().ToByteArray())));
            headers.SetSessionKey(host.Encrypt(server.Encrypt(key.Key)));
            headers.SetSessionIV(host.Encrypt(server.Encrypt(key.IV)));
            var sessions = (IDictionary)typeof(EncryptedServerSink).GetField("_clientSessions", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(sink);
            ITransportHeaders keyReply = null;
            var exchange = new System.Threading.Thread(() => sink.ProcessMessage(null, null, headers, new MemoryStream(), out _, out keyReply, out _));

            lock (sessions.SyncRoot) // as the reaper holds it while it walks the table
            {
                exchange.Start();
                Assert.False(exchange.Join(500));
            }

            Assert.True(exchange.Join(30000));
            Assert.NotNull(keyReply.GetSessionHash());
            Assert.Equal(1, sessions.Count);
        }

        private static void Process(IServerChannelSink sink, string clientAddress)
        {
            var headers = new TransportHeaders();
            headers["__IPAddress"] = IPAddress.Parse(clientAddress);
            headers["__RequestUri"] = "/calculator";
            sink.ProcessMessage(null, null, headers, new MemoryStream(), out _, out _, out _);
        }

        private class CountingSink : IServerChannelSink
        {
            public int Calls;

            public IServerChannelSink NextChannelSink => null;

            public IDictionary Properties => null;

            public ServerProcessing ProcessMessage(IServerChannelSinkStack sinkStack, System.Runtime.Remoting.Messaging.IMessage requestMsg, ITransportHeaders requestHeaders, Stream requestStream,
                out System.Runtime.Remoting.Messaging.IMessage responseMsg, out ITransportHeaders responseHeaders, out Stream responseStream)
            {
                Calls++;
                responseMsg = null;
                responseHeaders = new TransportHeaders();
                responseStream = null;
                return ServerProcessing.Complete;
            }

            public void AsyncProcessResponse(IServerResponseChannelSinkStack sinkStack, object state, System.Runtime.Remoting.Messaging.IMessage msg, ITransportHeaders headers, Stream stream) { }

            public Stream GetResponseStream(IServerResponseChannelSinkStack sinkStack, object state, System.Runtime.Remoting.Messaging.IMessage msg, ITransportHeaders headers) => null;
        }
    }
}
