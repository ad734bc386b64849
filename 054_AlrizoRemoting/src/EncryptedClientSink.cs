using System;
using System.IO;
using System.Collections;
using System.Security;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Configuration;
using System.Security.Cryptography;
using System.Runtime.Remoting.Messaging;
using Alrizo.Security;
using System.Text;

namespace Alrizo.Remoting
{
	/// <summary>
	/// Encrypted channel client side channel sink. 
	/// </summary>
	public class EncryptedClientSink: IClientChannelSink
	{
		/// <summary>
		/// securedHosts is a table of hosts that have already negotiated an 
		/// encrypted session.
		/// </summary>
		private static readonly IDictionary _securedHosts = new Hashtable(31, (float)0.95);

		/// <summary>
		/// nextChannelSink is there to hold the next sink in the remoting 
		/// sink chain.  Commonly this is the transport sink.
		/// </summary>
		private readonly IClientChannelSink _nextChannelSink = null;
		
		/// <summary>
		/// nextMessageSink is there to hold the message sink that should follow 
		/// this sink in the client side remoting sink chain.
		/// </summary>
		private readonly IMessageSink _nextMessageSink = null;
		/// <summary>
		/// symmetricEnum is the enumerated value of the symmetric encryption 
		/// method. 
		/// </summary>
		private readonly SymmetricMethod _symmetricEnum = SymmetricMethod.TripleDES;

		/// <summary>
		/// hostKey is the RSA key of the host this sink will communicate with.
		/// </summary>
		private readonly RSA _hostKey;

		/// <summary>
		/// Constructor for the EncryptedClientSink class. 
		/// </summary>
		/// <param name="hostKey">RSA key of the host this sink will communicate with</param>
		/// <param name="symmetricEnum">Enumerated symmetric encryption method</param>
		/// <param name="next">Next channel sink in the client sink chain</param>
		public EncryptedClientSink(RSA hostKey, 
			SymmetricMethod symmetricEnum, 
			IClientChannelSink next) {
			_hostKey = hostKey;
			_symmetricEnum = symmetricEnum;

			_nextChannelSink = next;

			// Set the next message sink if the next sink is one of those.
			if (next is IMessageSink) {
				_nextMessageSink = (IMessageSink)next;
			}
		}
		#region " IMessageSink Members "

		/// <summary>
		/// Returns the next client message sink that follows this client sink 
		/// in the message chain.
		/// </summary>
		public IMessageSink NextSink {
			get {
				return _nextMessageSink;
			}
		}

		/// <summary>
		/// AsyncProcessMessage handles calls to this sink if they are trying  
		/// to flow asynchronously through the sink chain.  
		/// </summary>
		/// <param name="message"></param>
		/// <param name="replySink"></param>
		/// <returns></returns>
		public IMessageCtrl AsyncProcessMessage(
			IMessage message, 
			IMessageSink replySink) {
			throw new ConfigurationErrorsException("EncryptedClientSink not " + 
				"capable of processing messages. This sink must appear after " + 
				"the formatter in the sink chain configuration.");
		}

		/// <summary>
		/// SyncProcessMessage handles calls to this sink if they are trying
		/// to flow synchronously through the sink chain.
		/// </summary>
		/// <param name="message"></param>
		public IMessage SyncProcessMessage(IMessage message) {
			throw new ConfigurationErrorsException("EncryptedClientSink not " + 
				"capable of processing messages. This sink must appear after " + 
				"the formatter in the sink chain configuration.");
		}

		#endregion // IMessageSink Members

		#region " IClientChannelSink Members "

		/// <summary>
		/// Returns the next client channel sink in the sink chain.
		/// </summary>
		public IClientChannelSink NextChannelSink {
			get {
				return _nextChannelSink;
			}
		}

		/// <summary>
		/// A hashtable of client channel sink properties.
		/// </summary>
		public IDictionary Properties {
			get {
				IDictionary sinkProperties = null;
				if (_nextChannelSink == null) {
					sinkProperties = new Hashtable(3);
					sinkProperties.Add(
						RemotingSinkChainPropertyStoreEnum.IS_ENCRYPTED, 
						true);
				} else {
					sinkProperties = _nextChannelSink.Properties;
					if (sinkProperties == null) {
						sinkProperties = new Hashtable(3);
						sinkProperties.Add(
							RemotingSinkChainPropertyStoreEnum.IS_ENCRYPTED, 
							true);
					} else {
						if (!sinkProperties.Contains(
							RemotingSinkChainPropertyStoreEnum.IS_ENCRYPTED)) {
							sinkProperties.Add(
								RemotingSinkChainPropertyStoreEnum.IS_ENCRYPTED, 
								true);
						}
					}
				}
				return sinkProperties;
			}
		}

		/// <summary>
		/// AsyncProcessRequest is not supported and always throws.
		/// </summary>
		/// <param name="sinkStack"></param>
		/// <param name="msg"></param>
		/// <param name="headers"></param>
		/// <param name="stream"></param>
		public void AsyncProcessRequest(
			IClientChannelSinkStack sinkStack, 
			IMessage msg, 
			ITransportHeaders headers, 
			Stream stream) {
			throw new RemotingException("Asynchronous encryption " + 
				"processing not supported in this version.");
		}

		/// <summary>
		/// AsyncProcessResponse is not supported and always throws.
		/// </summary>
		/// <param name="sinkStack"></param>
		/// <param name="state"></param>
		/// <param name="headers"></param>
		/// <param name="stream"></param>
		public void AsyncProcessResponse(
			IClientResponseChannelSinkStack sinkStack, 
			object state, 
			ITransportHeaders headers, 
			Stream stream) {
			throw new RemotingException("Asynchronous encryption " + 
				"processing not supported in this version.");
		}

		/// <summary>
		/// GetRequestStream retrieves the stream the encrypted formatter will 
		/// serialize to prior to and any encryption.  As this sink is 
		/// responsible for encryption, it must return a null.  By returning 
		/// null it allows the formatter to use a default/implicit stream.
		/// </summary> 
		/// <param name="msg"></param>
		/// <param name="headers"></param>
		/// <returns></returns>
		public Stream GetRequestStream(IMessage msg, ITransportHeaders headers) {
			// Set random data to deter attacks on encrypted channel
			MessagePropertyStoreUtil.SetRandomData(
				msg, 
				System.Text.Encoding.Unicode.GetBytes(
					Convert.ToString(Environment.TickCount)));

			string hostUri = MessagePropertyStoreUtil.GetUri(msg);
			if (_securedHosts.Contains(hostUri)) {
				DisposableEncryptedSession session = 
					(DisposableEncryptedSession)_securedHosts[hostUri];

				MessagePropertyStoreUtil.SetSessionId(msg, session.SessionId);
			}

			// As the encrypted sink is responsible for encryption we must 
			// return null here so the formatter serializes its stream to an 
			// implicit/default stream.               
			return null;
		}

		/// <summary>
		/// ProcessMessage handles the encryption of messages and performs 
		/// decryption on responses.
		/// </summary> 
		/// <param name="message"></param>
		/// <param name="requestHeaders"></param>
		/// <param name="requestStream"></param>
		/// <param name="responseHeaders"></param>
		/// <param name="responseStream"></param>
		public void ProcessMessage(
			IMessage message, 
			ITransportHeaders requestHeaders, 
			Stream requestStream, 
			out ITransportHeaders responseHeaders, 
			out Stream responseStream) {

			DisposableEncryptedSession session = null;
			try {
				// Get the hostUri
				string hostUri = MessagePropertyStoreUtil.GetUri(message);

				// Retrieve exisiting session
				if (_securedHosts.Contains(hostUri)) {
					session = (DisposableEncryptedSession)_securedHosts[hostUri];
				}

				// Check invalid connection
				if (session == null) {
					session = NegotiateSession(
						message,
						requestHeaders,
						requestStream,
						out responseHeaders,
						out responseStream);
				}
				if (session == null) {
					throw new RemotingException("Unable to derive encrypted " + 
						"session from cache or session negotiation.");
				}
			} catch (RemotingException) {
				throw;
			} catch (SecurityException) {
				throw;
			} catch (System.Net.Sockets.SocketException socketException) {
				throw new RemotingException("Failed to communicate with " + 
					"target service. The service may be unavialable or the " + 
					"client failed to connect.", 
					socketException);
			} catch (Exception exception) {
				throw new RemotingException("An exception occurred attempting" + 
					" to derive an encrypted session for the server.", 
					exception);
			}

			try {
				// Set the handshake status
				TransportHeadersUtil.SetHandshakeStatus(requestHeaders, 
					EncryptionHandshakeEnum.SendMessage);
                
				// Set proper session id for all future calls
				TransportHeadersUtil.SetSessionId(
					requestHeaders, 
					session.SessionId);

				_nextChannelSink.ProcessMessage(
					message,
					requestHeaders,
					new SymmetricKey(session.SessionKey).Encrypt(requestStream).ToTransportStream(),
					out responseHeaders,
					out responseStream);
                
				// If we cannot communicate with server handshake
				if (EncryptionHandshakeEnum.Handled != 
					TransportHeadersUtil.GetHandshakeStatus(responseHeaders)) {
					// As the error might be communication based we need to 
					// end our session; tell the server the handshake is over.
					DisconnectSession(
						message, 
						out responseHeaders, 
						out responseStream);
                    
					// As we are trying a second time to send we need to reset 
					// the position on the request stream.
					requestStream.Position = 0;

					// Negotiate another session
					session = NegotiateSession(
						message,
						requestHeaders,
						requestStream,
						out responseHeaders,
						out responseStream);
                    
					// No session round up
					if (session == null) {
						throw new RemotingException("Failed to negotiate new" +
							" encrypted session.");
					}
                    
					// Set handshake and send again
					TransportHeadersUtil.SetHandshakeStatus(requestHeaders, 
						EncryptionHandshakeEnum.SendMessage);
					TransportHeadersUtil.SetSessionId(
						requestHeaders, 
						session.SessionId);

					_nextChannelSink.ProcessMessage(
						message,
						requestHeaders,
						new SymmetricKey(session.SessionKey).Encrypt(requestStream).ToTransportStream(),
						out responseHeaders,
						out responseStream);

					// Server interaction failed, disconnect
					if (EncryptionHandshakeEnum.Handled != 
						TransportHeadersUtil.GetHandshakeStatus(
							responseHeaders)) {
						DisconnectSession(
							message, 
							out responseHeaders, 
							out responseStream);
						throw new RemotingException("Failed to receive " + 
							"MessageHandled status from server.");
					}
				}

				// Decrypt incoming stream
				responseStream = new SymmetricKey(session.SessionKey).Decrypt(responseStream);
			} catch (RemotingException) {
				throw;
			} catch (SecurityException) {
				throw;
			} catch (System.Net.Sockets.SocketException socketException) {
				throw new RemotingException("Failed to communicate with " + 
					"target service. The service may be unavialable or the " + 
					"client failed to connect.", 
					socketException);
			} catch (Exception exception) {
				throw new RemotingException("An exception occurred processing" + 
					" the message sink chain.", 
					exception);
			} finally {
				if (requestStream != null) {
					requestStream.Close();
				}
			}
		}

		#endregion IClientChannelSink Members 

		#region " Private Methods "

		/// <summary>
		/// Verify that the provided host key is valid and equals the 
		/// known host key.
		/// </summary>
		/// <param name="xml">XML string of the host public key</param>
		/// <returns>True if the provided string matches the known host key, 
		/// otherwise false.</returns>
		private bool CheckHostKey(string xml) {
			if (xml == null || xml.Length < 150) {
				return false;
			}

			string hostKeyXml = _hostKey.ToXmlString(false);
			return hostKeyXml.Equals(xml);
		}

		/// <summary>
		/// Notifies host that the session has ended
		/// </summary>
		/// <param name="requestMessage">Message that we are currently processing</param>
		/// <param name="responseHeaders">Response headers (from host)</param>
		/// <param name="responseStream">Response stream (from host)</param>
		private void DisconnectSession(
			IMessage requestMessage,
			out ITransportHeaders responseHeaders,
			out Stream responseStream) {
			// Get the host uri
			string hostUri = MessagePropertyStoreUtil.GetUri(requestMessage);
			// If session id is stored for thread, remove it
			if (_securedHosts.Contains(hostUri)) {
				lock (_securedHosts.SyncRoot) {
					if (_securedHosts.Contains(hostUri)) {
						_securedHosts.Remove(hostUri);
					}
				}
			}
			MemoryStream tempStream = new MemoryStream(0);
			try {
				TransportHeaders tempHeaders = new TransportHeaders();
				TransportHeadersUtil.SetHandshakeStatus(
					tempHeaders, 
					EncryptionHandshakeEnum.Disconnect);

				// This disconnect message tells the server it has not used this 
				// stream, it needs to "Pop" the sink stack.
				if (_nextChannelSink != null) {
					_nextChannelSink.ProcessMessage(
						requestMessage,
						tempHeaders,
						tempStream,
						out responseHeaders,
						out responseStream);
				}
			} catch (Exception) {
			} finally {
				// Close and clean up because the server should return a null stream 
				if (tempStream != null) {
					tempStream.Close();
				}
				tempStream.Dispose();

				// the server will have been terminated already
				responseHeaders = null;
				responseStream = null;
			}
		}

		/// <summary>
		/// Performs encrypted session negotiation for servers that have not 
		/// been secured.
		/// 
		/// Negotiation Procedure            
		/// ----------------------------------------------------------------------------
		///****** KEX ******
		/// C->S:	Key Exchange Request - (Flag: KeyExchangeRequest)
		/// S->C:	Key Exchange Reply - (Flag: KeyExchangeReply)
		///****** SKINIT ******
		/// C->S:	Encrypted session key, IV and id - (Flag: SessionKeyInit)
		/// S->C:	Encrypted hash of the session id - (Flag: SessionKeyReply)
		/// ----------------------------------------------------------------------------
		/// </summary>
		/// <param name="message">IMessage to handle</param>
		/// <param name="requestHeaders">Transport headers containing message 
		/// information extracted from the request stream.</param>
		/// <param name="requestStream">Request stream</param>
		/// <param name="responseHeaders">Response transport headers</param>
		/// <param name="responseStream">Response stream.</param>
		/// <returns>DisposableEncryptedSession if security session 
		/// established, otherwise null.</returns>
		private DisposableEncryptedSession NegotiateSession(
			IMessage message,
			ITransportHeaders requestHeaders,
			Stream requestStream,
			out ITransportHeaders responseHeaders,
			out Stream responseStream) {

			// Session to return
			DisposableEncryptedSession session = null;
			// Get uri from message
			string uri = MessagePropertyStoreUtil.GetUri(message);
			// Create a temporary stream and headers to allow sink flow
			TransportHeaders tempHeaders = new TransportHeaders();
			MemoryStream tempStream = new MemoryStream(0);

			// KEX : Request the public keys
			TransportHeadersUtil.SetHandshakeStatus(
				tempHeaders, 
				EncryptionHandshakeEnum.KeyExchangeRequest);
			_nextChannelSink.ProcessMessage(
				message, 
				tempHeaders, 
				tempStream, 
				out responseHeaders, 
				out responseStream);

			// Validate response headers
			if (responseHeaders == null) {
				throw new RemotingException("Server response headers in key " + 
					"exchange were not complete, unable to continue.");
			}

			// Validate reply status
			EncryptionHandshakeEnum status = 
				TransportHeadersUtil.GetHandshakeStatus(responseHeaders);
			if (status != EncryptionHandshakeEnum.KeyExchangeReply) {
				throw new RemotingException("Invalid key exchange sequence. " + 
					"Expected KeyExchangeReply, received '" + 
					Convert.ToString(status) + "'.");
			}

			// Get keys from transport header property
			string serverKeyXml = TransportHeadersUtil.GetServerKeyXml(
				responseHeaders);
			string hostKeyXml = TransportHeadersUtil.GetHostKeyXml(
				responseHeaders);

			// Validate keys
			if (hostKeyXml == null || hostKeyXml.Length <= 0) {
				throw new RemotingException("Host public key not found in " + 
					"response headers.");
			}
			if (serverKeyXml == null || serverKeyXml.Length <= 0) {
				throw new RemotingException("Server public key not found in " +
					"response headers.");
			}
			if (!CheckHostKey(hostKeyXml)) {
				throw new RemotingException("Provided host key does not " + 
					"match known host key.");
			}

			// Host and server public keys
			RSAPublicKey pkHost = RSAPublicKey.FromXml(hostKeyXml);
			RSAPublicKey pkServer = RSAPublicKey.FromXml(serverKeyXml);

			// SKINIT Generate new session symmetric key and IV
			SymmetricAlgorithm session_key = 
				SymmetricKey.CreateAlgorithm(_symmetricEnum);
			session_key.GenerateKey();
			session_key.GenerateIV();

			// Encrypt symmetric keya and IV
			byte[] encrypted_session_key = 
				pkHost.Encrypt(pkServer.Encrypt(session_key.Key));
			byte[] encrypted_session_iv = 
				pkHost.Encrypt(pkServer.Encrypt(session_key.IV));

			// Generate session id and encrypt
			byte[] session_id = System.Guid.NewGuid().ToByteArray();
			byte[] encrypted_session_id = 
				pkHost.Encrypt(pkServer.Encrypt(session_id));

			// Create encrypted session object to return
			session = new DisposableEncryptedSession(
				session_id,
				session_key,
				uri);

			// SKINIT Send session key data to host
			tempHeaders = new TransportHeaders();
			TransportHeadersUtil.SetHandshakeStatus(
				tempHeaders, 
				EncryptionHandshakeEnum.SessionKeyInit);
			TransportHeadersUtil.SetSessionId(tempHeaders, encrypted_session_id);
			TransportHeadersUtil.SetSessionKey(
				tempHeaders, 
				encrypted_session_key);
			TransportHeadersUtil.SetSessionIV(tempHeaders, encrypted_session_iv);

			// SKINIT : Send with a fresh empty stream
			tempStream = new MemoryStream(0);
			_nextChannelSink.ProcessMessage(
				message, 
				tempHeaders, 
				tempStream, 
				out responseHeaders, 
				out responseStream);
			
			// Validate status
			if (responseHeaders == null) {
				throw new RemotingException("Server response in key exchange " + 
					"was not status complete, unable to continue.");
			}

			status = TransportHeadersUtil.GetHandshakeStatus(responseHeaders);
			if (status != EncryptionHandshakeEnum.SessionKeyReply) {
				throw new RemotingException("Invalid key exchange sequence. " + 
					"Expected SessionKeyReply, received '" + 
					Convert.ToString(status) + "'.");
			}

			// Extract hash from response headers
			byte[] session_hash = 
				TransportHeadersUtil.GetSessionHash(responseHeaders);
			// Ensure Session Id
			if (session_hash == null || session_hash.Length == 0) {
				throw new RemotingException("Session Id hash not found in " + 
					"response headers.");
			}

			// Recreate Session Id HASH using known secret id
			HashAlgorithm hashAlgor = 
				Hash.CreateAlgorithm(HashMethod.SHA1);
			byte[] computedSessionHash = hashAlgor.ComputeHash(session.SessionId);
			hashAlgor.Dispose();

			// Decrypt message to validate that is was sent by the host
			// and that the communication was secure
			MemoryStream hostMessageStream = new MemoryStream(2048);
			CryptoStream crs = new CryptoStream(
				hostMessageStream, 
				session.SessionKey.CreateDecryptor(), 
				CryptoStreamMode.Write);
			crs.Write(session_hash, 0, session_hash.Length);
			crs.FlushFinalBlock();
			crs.Flush();
			crs.Close();
			crs.Dispose();
			
			// Get message from stream
			hostMessageStream.Flush();
			byte[] hostMessage = hostMessageStream.ToArray();

			// Verify the hosts response was correct and came from the host
			if (hostMessage.Length != computedSessionHash.Length) {
				DisconnectSession(message, out responseHeaders, out responseStream);
				throw new RemotingException("The host Session Id hash does not " +
					"match the computed value. Unable to continue negotiation.");
			}

			for (int i = 0; i < computedSessionHash.Length; i++) {
				if (computedSessionHash[i] != hostMessage[i]) {
					DisconnectSession(message, out responseHeaders, out responseStream);
					throw new RemotingException("The host Session Id hash does not " +
						"match the computed value. Unable to continue negotiation.");
				}
			}

			// Negotiation successful, cache secure session
			lock (_securedHosts.SyncRoot) {
				_securedHosts[session.HostUri] = session;
			}

			return session;
		}
		#endregion // Private Methods 
	}
}
