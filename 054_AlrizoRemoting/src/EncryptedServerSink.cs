using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Runtime.Remoting.Channels;
using System.Security;
using System.Security.Permissions;
using System.Security.Cryptography;
using System.Collections;
using Alrizo.Security;

namespace Alrizo.Remoting
{
	/// <summary>
	/// Encrypted channel server side channel sink. 
	/// </summary>
	public class EncryptedServerSink: IServerChannelSink
	{
		/// <summary>
		/// A hashtable containing the client IP addresses and associated 
		/// encrypted security sessions.
		/// </summary>
		private readonly IDictionary _clientSessions = 
			new Hashtable(19, (float)0.90);

		/// <summary>
		/// Interval the reaper thread waits between checks for stale sessions.
		/// </summary>
		private readonly TimeSpan _reaperInterval;

		/// <summary>
		/// Connection timeout in seconds.
		/// </summary>
		private readonly double _connectionTimeout = 0;

		/// <summary>
		/// Next channel sink in the sink chain.
		/// </summary>
		private readonly IServerChannelSink _next;

		/// <summary>
		/// The enumerated symmetric encyption method.
		/// </summary>
		private readonly SymmetricMethod _symmetricEnum = SymmetricMethod.TripleDES;

		/// <summary>
		/// RSA key used to identify the host.
		/// </summary>
		private readonly RSAPrivateKey _hostKey;

		/// <summary>
		/// Server's encryption key
		/// </summary>
		private readonly RSAPrivateKey _serverKey;

		/// <summary>
		/// Reaper thread that removes stale encrypted sessions based on 
		/// their LastUsed and the connectionTimeout field.
		/// </summary>
		private readonly Thread _reaper;

		/// <summary>
		/// Constructor for the EncryptedServerSink class.
		/// </summary>
		/// <param name="hostKey">RSA key used to identify the host</param>
		/// <param name="symmetricEnum">Enumerated symmetric encryption method</param>
		/// <param name="timeout">The number of seconds to wait before a connection is dropped</param>
		/// <param name="reaperInterval">The time to wait before 
		/// checking for stale sessions</param>
		/// <param name="next">The next ServerSink in the ServerSink chain.</param>
		public EncryptedServerSink(
			RSAPrivateKey hostKey, 
			SymmetricMethod symmetricEnum,
			double timeout,
			TimeSpan reaperInterval, 
			IServerChannelSink next) {

			_reaperInterval = reaperInterval;
			_next = next;
			_connectionTimeout = timeout;
			_hostKey = hostKey;
			_symmetricEnum = symmetricEnum;

			// Create Server's RSA Key
			_serverKey = new RSAPrivateKey();

			// Start the session reaper.
			_reaper = new Thread(new ThreadStart(ReapConnections));
			_reaper.IsBackground = true;
			_reaper.Name = GetReaperThreadName();
			_reaper.Start();
		}

		#region " IServerChannelSink Members "
		/// <summary>
		/// The next IServerChannelSink in the Chain.
		/// </summary>
		public IServerChannelSink NextChannelSink {
			get {
				return _next;
			}
		}

		/// <summary>
		/// IDictionary containing properties of this Channel
		/// </summary>
		public IDictionary Properties {
			get {
				IDictionary sinkProperties = null;
				if (_next == null) {
					sinkProperties = new Hashtable(3);
					sinkProperties.Add(
						RemotingSinkChainPropertyStoreEnum.IS_ENCRYPTED, 
						true);
				} else {
					sinkProperties = _next.Properties;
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
		/// AsyncProcessRequestthrows a RemotingException because this 
		/// EncryptedServerSink chain thread can not process asynchronous 
		/// requests.
		/// </summary>
		/// <param name="sinkStack"></param>
		/// <param name="msg"></param>
		/// <param name="headers"></param>
		/// <param name="stream"></param>
		public void AsyncProcessRequest(
			IServerChannelSinkStack sinkStack, 
			IMessage msg,
			ITransportHeaders headers, 
			Stream stream) {
			throw new RemotingException("Asynchronous encryption not " + 
				"supported in this version.");
		}

		/// <summary>
		/// AsyncProcessResponse throws an exception because this 
		/// EncryptedServerSink chain thread can not process asynchronous 
		/// response.
		/// </summary>
		/// <param name="sinkStack"></param>
		/// <param name="state"></param>
		/// <param name="message"></param>
		/// <param name="headers"></param>
		/// <param name="stream"></param>
		public void AsyncProcessResponse(
			IServerResponseChannelSinkStack sinkStack, 
			object state,
			IMessage message,	
			ITransportHeaders headers, 
			Stream stream) {
			throw new RemotingException("Asynchronous encryption not " + 
				"supported in this version.");
		}
		
		/// <summary>
		/// GetResponseStream returns null as the EncryptedServerSink uses a 
		/// default stream for its serialization.
		/// </summary>
		/// <param name="sinkStack"></param>
		/// <param name="state"></param>
		/// <param name="msg"></param>
		/// <param name="headers"></param>
		/// <returns>Always null</returns>
		public Stream GetResponseStream(
			IServerResponseChannelSinkStack sinkStack, 
			object state, 
			IMessage msg,
			ITransportHeaders headers) {
			// Return null as this sink does not serialize the response 
			// into a stream of its own.
			return null;
		}

		/// <summary>
		/// ProcessMessage prepares a response to the client side message.
		/// </summary>
		/// <param name="sinkStack"></param>
		/// <param name="requestMessage"></param>
		/// <param name="requestHeaders"></param>
		/// <param name="requestStream"></param>
		/// <param name="responseMessage"></param>
		/// <param name="responseHeaders"></param>
		/// <param name="responseStream"></param>
		/// <returns></returns>
		public ServerProcessing ProcessMessage(
			IServerChannelSinkStack sinkStack, 
			IMessage requestMessage,
			ITransportHeaders   requestHeaders, 
			Stream requestStream,
			out IMessage responseMessage,
			out ITransportHeaders responseHeaders, 
			out Stream responseStream) {
			// Get the IPAddress of the client
			IPAddress clientIp = TransportHeadersUtil.GetClientIp(requestHeaders);
			if (clientIp == null) {
				throw new RemotingException("Unable to determine client IP " + 
					"address.");
			}

			// Retrieve existing session based on ip or a new one
			DisposableEncryptedSession session = 
				(DisposableEncryptedSession)_clientSessions[clientIp];

			if (session != null) {
				return HandleEncryptedMessageStream(
					session,
					sinkStack,
					requestHeaders,
					requestStream,
					out responseMessage,
					out responseHeaders,
					out responseStream);
			} else {
				return HandleSessionNegotiation(
					clientIp,
					requestMessage,
					requestHeaders,
					requestStream,
					out responseMessage,
					out responseHeaders,
					out responseStream);
			}
		}
		#endregion

		#region " Virtual Protected Methods "

		/// <summary>
		/// Handle encrypted session negotiation with clients.
		/// </summary>
		/// <param name="clientIp">Client IP addresss</param>
		/// <param name="requestMessage">Inbound message</param>
		/// <param name="requestHeaders">Inbound transport headers</param>
		/// <param name="requestStream">Inbound stream</param>
		/// <param name="responseHeaders">Outbound transport stream</param>
		/// <param name="responseMessage">OUtbound message</param>
		/// <param name="responseStream">Outbound ecnryption stream</param>
		/// <returns></returns>
		private ServerProcessing HandleSessionNegotiation(
			IPAddress clientIp,
			IMessage requestMessage,
			ITransportHeaders requestHeaders, 
			Stream requestStream,
			out IMessage responseMessage,
			out ITransportHeaders responseHeaders, 
			out Stream responseStream) {
			try {
				switch (TransportHeadersUtil.GetHandshakeStatus(requestHeaders)) {
					case EncryptionHandshakeEnum.KeyExchangeInit:
						return InitializeHandshake(
							out responseHeaders,
							out responseMessage,
							out responseStream);
					case EncryptionHandshakeEnum.Disconnect:
						return Disconnect(
							clientIp,
							out responseHeaders,
							out responseMessage,
							out responseStream);
					case EncryptionHandshakeEnum.KeyExchangeRequest:
						return ExchangePublicKey(
							out responseHeaders,
							out responseMessage,
							out responseStream);
					case EncryptionHandshakeEnum.SessionKeyInit:
						return ReceiveSessionKey(
							clientIp,
							requestHeaders,
							requestMessage,
							out responseHeaders,
							out responseMessage,
							out responseStream);
					case EncryptionHandshakeEnum.SendMessage:
						return InitializeHandshake(
							out responseHeaders,
							out responseMessage,
							out responseStream);
					default:
						throw new RemotingException("Incorrect or unknown " + 
							"handshake sequence value.");
				}
			} catch (RemotingException) {
				throw;
			} catch (Exception exception) {
				throw new RemotingException("An unhandled exception " + 
					"occurred attempting to process the encrypted session " + 
					"negotiation sequence.", exception);
			}
		}

		/// <summary>
		/// Handles encrypted message stream once an encryption session has 
		/// been established.
		/// </summary>
		/// <param name="session">Encrypted session</param>
		/// <param name="sinkStack">Sink chain stack</param>
		/// <param name="requestHeaders">Inbound transport headers</param>
		/// <param name="requestStream">Inbound encrypted stream</param>
		/// <param name="responseMessage">Outbound message</param>
		/// <param name="responseHeaders">Outbound transport headers</param>
		/// <param name="responseStream">Outbound encrypted stream</param>
		/// <returns>The processing state of the next sink, or 
		/// ServerProcessing.Complete when the handshake is restarted.</returns>
		private ServerProcessing HandleEncryptedMessageStream(
			DisposableEncryptedSession session,
			IServerChannelSinkStack sinkStack,
			ITransportHeaders requestHeaders, 
			Stream requestStream,
			out IMessage responseMessage,
			out ITransportHeaders responseHeaders, 
			out Stream responseStream) {
			
			//update last used
			session.LastUsed = DateTime.Now;
            
			Stream decryptedStream;
			ServerProcessing processingState;
			try {
				// Verify session
				if (EncryptionHandshakeEnum.SendMessage != 
					TransportHeadersUtil.GetHandshakeStatus(requestHeaders)) {
					// Error in security sequence
					EndSession(session.IP);
                    
					if (EncryptionHandshakeEnum.KeyExchangeRequest == 
						TransportHeadersUtil.GetHandshakeStatus(requestHeaders)) {
						return ExchangePublicKey(
							out responseHeaders,
							out responseMessage,
							out responseStream);
					}

					return InitializeHandshake(
						out responseHeaders,
						out responseMessage,
						out responseStream);
				}                
                
				// Decrypt the request
				decryptedStream = new SymmetricKey(session.SessionKey).Decrypt(requestStream);
				requestStream.Close();
			} catch (RemotingException) {
				throw;
			} catch (SecurityException) {
				throw;
			} catch (Exception exception) {
				throw new SecurityException("Failed to decrypt encrypted " + 
					"request stream.",
					exception);
			}

			// Pass processing to next in chain
			try {
				processingState = _next.ProcessMessage(
					sinkStack,
					null,
					requestHeaders,
					decryptedStream,
					out responseMessage,
					out responseHeaders,
					out responseStream);
			} catch (RemotingException) {
				throw;
			} catch (SecurityException) {
				throw;
			} catch (Exception exception) {
				throw exception;
			}
            
			// Encrypt the output stream
			try {
				Stream oEncryptedStream = new SymmetricKey(session.SessionKey).Encrypt(responseStream).ToTransportStream();
				responseStream.Close();
				responseStream = oEncryptedStream;
                
				// Set handshake output to let client know the server finished
				TransportHeadersUtil.SetHandshakeStatus(
					responseHeaders, 
					EncryptionHandshakeEnum.Handled);

				return processingState;
			} catch (RemotingException) {
				throw;
			} catch (SecurityException) {
				throw;
			} catch (Exception exception) {
				throw new SecurityException("Failed to encrypt response " + 
					"stream.", exception);
			}
		}

		/// <summary>
		/// Disconnect from client who is using encrypted sessions
		/// </summary>
		/// <param name="client">Client IP Address</param>
		/// <param name="responseHeaders">Outbound transport headers</param>
		/// <param name="responseMessage">Outbound message</param>
		/// <param name="responseStream">Outbound crypto stream</param>
		/// <returns>ServerProcessing.Complete</returns>
		protected virtual ServerProcessing Disconnect(
			IPAddress client,
			out ITransportHeaders responseHeaders,
			out IMessage responseMessage,
			out Stream responseStream) {
			
			EndSession(client);
            
			// No message or stream, server handshake will be returned
			responseMessage = null;
			responseStream = new MemoryStream(0);
			responseHeaders = new TransportHeaders();
            
			// Set server status that we have completed
			TransportHeadersUtil.SetHandshakeStatus(
				responseHeaders,
				EncryptionHandshakeEnum.Disconnect);
            
			return ServerProcessing.Complete;
		}

		/// <summary>
		/// Init the handshake by constructing a blank transport header class 
		/// detailing to the requesting party that the server is ready 
		/// to exchange public keys.
		/// </summary>
		/// <param name="responseHeaders">Outbound transport headers</param>
		/// <param name="responseMessage">Outbound message</param>
		/// <param name="responseStream">Outbound crypto stream</param>
		/// <returns>ServerProcessing.Complete</returns>
		protected virtual ServerProcessing InitializeHandshake(
			out ITransportHeaders responseHeaders,
			out IMessage responseMessage,
			out Stream responseStream) {
			// No message or stream, server handshake will be returned
			responseHeaders = new TransportHeaders();
			TransportHeadersUtil.SetHandshakeStatus(
				responseHeaders,
				EncryptionHandshakeEnum.KeyExchangeInit);

			responseMessage = null;
			responseStream = new MemoryStream(0);
            
			// Session is ready
			return ServerProcessing.Complete;
		}

		/// <summary>
		/// Server side public key exchange to the requesting party. 
		/// The server's public key and the host's public key are sent.
		/// </summary>
		/// <param name="responseHeaders">Outbound transport headers</param>
		/// <param name="responseMessage">Outbound message</param>
		/// <param name="responseStream">Outbound crypto stream</param>
		/// <returns>ServerProcessing.Complete</returns>
		protected virtual ServerProcessing ExchangePublicKey(
			out ITransportHeaders responseHeaders,
			out IMessage responseMessage,
			out Stream responseStream) {
			// No message or stream, server handshake will be returned
			responseHeaders = new TransportHeaders();
			responseMessage = null;
			responseStream = new MemoryStream(0);
            
			TransportHeadersUtil.SetHostKey(
				responseHeaders,
				_hostKey.PublicKey.ToXml());
			TransportHeadersUtil.SetServerKey(
				responseHeaders,
				_serverKey.PublicKey.ToXml());
			TransportHeadersUtil.SetHandshakeStatus(
				responseHeaders,
				EncryptionHandshakeEnum.KeyExchangeReply);

			//Session is ready
			return ServerProcessing.Complete;
		}

		/// <summary>
		/// Receive the create session request using the inbound message header.
		/// </summary>
		/// <remarks>Messages are in the form of (Request ID) or (Response (Verification) ID).
		/// Verification ID = Hash(Request ID) encrypted using symmetric key
		/// </remarks>
		/// <param name="client">Client IP Address</param>
		/// <param name="requestHeaders">Inbound transport headers</param>
		/// <param name="requestMessage">Inbound message</param>
		/// <param name="responseHeaders">Outbound transport headers</param>
		/// <param name="responseMessage">Outbound message</param>
		/// <param name="responseStream">Outbound crypto stream</param>
		/// <returns>ServerProcessing.Complete</returns>
		protected virtual ServerProcessing ReceiveSessionKey(
			IPAddress client,
			ITransportHeaders requestHeaders,
			IMessage requestMessage,
			out ITransportHeaders responseHeaders,
			out IMessage responseMessage,
			out Stream responseStream) {
			try {
				// Inbound data
				byte[] session_key  = TransportHeadersUtil.GetSessionKey(requestHeaders);
				byte[] session_id   = TransportHeadersUtil.GetSessionId(requestHeaders);
				byte[] session_iv   = TransportHeadersUtil.GetSessionIV(requestHeaders);
				if (session_key == null || session_key.Length == 0) {
					return InitializeHandshake(
						out responseHeaders,
						out responseMessage,
						out responseStream);
				}
				if (session_id == null || session_id.Length == 0) {
					return InitializeHandshake(
						out responseHeaders,
						out responseMessage,
						out responseStream);
				}
				if (session_iv == null || session_iv.Length == 0) {
					return InitializeHandshake(
						out responseHeaders,
						out responseMessage,
						out responseStream);
				}

				// Decrypt the values
				byte[] secret_id = _serverKey.Decrypt(
					_hostKey.Decrypt(session_id));
				if (secret_id == null || secret_id.Length == 0) {
					throw new RemotingException("Failed to decrypt session id.");
				}

				byte[] session_key_iv = _serverKey.Decrypt(
					_hostKey.Decrypt(session_iv));
				if (session_key_iv == null || session_key_iv.Length == 0) {
					throw new RemotingException("Failed to decrypt session key " + 
						"initialization vector.");
				}

				// Create symmetric session key
				byte[] session_key_bytes = _serverKey.Decrypt(
					_hostKey.Decrypt(session_key));
				if (session_key_bytes == null || session_key_bytes.Length == 0) {
					throw new RemotingException("Failed to decrypt session key.");
				}

				// Create symmetric session key and initialization vector
				SymmetricAlgorithm key = 
					SymmetricKey.CreateAlgorithm(_symmetricEnum);
				key.Key = session_key_bytes;
				key.IV = session_key_iv;

				// Register the session
				DisposableEncryptedSession session = new DisposableEncryptedSession(
					secret_id, 
					key, 
					client);

				lock (_clientSessions.SyncRoot) {
					if (_clientSessions.Contains(session.IP)) {
						EndSession(session.IP);
					}
					_clientSessions[session.IP] = session;
				}

				// Construct session id using SHA1
				HashAlgorithm hashAlgor = 
					Hash.CreateAlgorithm(HashMethod.SHA1);
				byte[] session_hash = hashAlgor.ComputeHash(session.SessionId);
				hashAlgor.Dispose();

				// Convert hash to bytes and encrypt using symmetric session key
				MemoryStream sesStream = new MemoryStream(2048);
				CryptoStream crs = new CryptoStream(
					sesStream, 
					key.CreateEncryptor(), 
					CryptoStreamMode.Write);
				crs.Write(session_hash, 0, session_hash.Length);
				crs.FlushFinalBlock();
				crs.Close();
				crs.Dispose();
				sesStream.Flush();
				sesStream.Close();

				responseHeaders = new TransportHeaders();
				TransportHeadersUtil.SetSessionHash(responseHeaders, sesStream.ToArray());
				sesStream.Dispose();
				TransportHeadersUtil.SetHandshakeStatus(
					responseHeaders, 
					EncryptionHandshakeEnum.SessionKeyReply);

				// No message or stream, server handshake will be returned
				responseMessage = null;
				responseStream = new MemoryStream(0);
				return ServerProcessing.Complete;
			} catch (Exception) {
				return InitializeHandshake(
					out responseHeaders,
					out responseMessage,
					out responseStream);
			}
		}
		#endregion

		#region " Private Methods "

		/// <summary>
		/// End security session
		/// </summary>
		/// <param name="clientIp">Client IP Address</param>
		private void EndSession(IPAddress clientIp) {
			lock (_clientSessions.SyncRoot) {
				if (_clientSessions.Contains(clientIp)) {
					DisposableEncryptedSession session = 
						(DisposableEncryptedSession)_clientSessions[clientIp];
					if (session != null) {
						session.Dispose();
					}
					_clientSessions.Remove(clientIp);
				}
			}
		}

		/// <summary>
		/// A background thread that closes unused connections periodically.
		/// </summary>
		protected virtual void ReapConnections() {
			while (true) {
				Thread.Sleep(_reaperInterval);
				int total = 0;

				lock(_clientSessions.SyncRoot) {
					ArrayList staleSessions = new ArrayList();
					foreach(DictionaryEntry sessionItem in _clientSessions) {
						DisposableEncryptedSession session = 
							(DisposableEncryptedSession)sessionItem.Value;
						
						if ((DateTime.Now - session.LastUsed).TotalSeconds > _connectionTimeout) {
							staleSessions.Add(session);
						}
					}
					foreach(DisposableEncryptedSession session in staleSessions) {
						_clientSessions.Remove(session.IP);
						session.Dispose();
						total++;
					}
				}
			}
		}

		protected virtual string GetReaperThreadName() {
			return "Encrypted Connection Reaper Thread";
		}
		#endregion
	}
}
