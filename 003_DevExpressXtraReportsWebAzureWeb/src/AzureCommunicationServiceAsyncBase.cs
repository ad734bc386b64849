/*
 * Carries report actions between web nodes over Azure Service Bus. A requester sends a message to
 * the request queue, using the document id as the session id and, when it wants an answer, a fresh
 * reply session id. A listener accepts that document's session, runs the matching TypedAction and
 * pushes the result back under the reply session id, where the requester collects and decodes it.
 * Long JSON results are split across message properties and then across several messages, while
 * byte results go to file storage with only their path in the message. Broadcasts go through a
 * topic and are filtered by an entity id property, and the useAsync flag picks async or blocking
 * client calls throughout.
 */
using DevExpress.Data.Browsing;
using DevExpress.XtraReports.Web.Extensions;
using DevExpress.XtraReports.Web.Native.ClientControls;
using DevExpress.XtraReports.Web.Native.ClientControls.Services;
using Microsoft.ServiceBus.Messaging;
using Microsoft.WindowsAzure.Storage.Blob;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.ServiceModel;
using System.Text;
using System.Threading.Tasks;


namespace DevExpress.XtraReports.Web.Azure.WebDocumentViewer.Native {
	public abstract class AzureCommunicationServiceAsyncBase<TThis> : IAzureCommunicationServiceAsync where TThis : AzureCommunicationServiceAsyncBase<TThis> {
		static DevExpress.XtraReports.Web.ClientControls.LoggerService Logger { get { return DefaultLoggerService.LoggerInstance; } }

		/// <summary>
		/// Caps how long the listener loops run, measured from their stopwatch start, and is the
		/// default time-to-live for request messages when the caller passes none.
		/// </summary>
		private TimeSpan longServerBuildTimeOut = TimeSpan.FromHours(1);

		readonly IServiceBusItemsProvider serviceBusItemsProvider;
		readonly IServiceBusQueueClientProvider serviceBusQueueClientProvider;
#pragma warning disable DX0018 // Component disposal is incorrect
		readonly IAzureFileStorageManagerAsync fileStorageManager;
#pragma warning restore DX0018 // Component disposal is incorrect
		readonly IGuidGenerator guidGenerator;
		/// <summary>
		/// Chosen once at construction; every send, receive, lock renewal and close in this class
		/// branches on it.
		/// </summary>
		readonly bool useAsync;

		public AzureCommunicationServiceAsyncBase(IServiceBusItemsProvider serviceBusItemsProvider, IServiceBusQueueClientProvider serviceBusQueueClientProvider, IAzureFileStorageManagerAsync fileStorageManager, IGuidGenerator guidGenerator, bool useAsync) {
			this.serviceBusItemsProvider = serviceBusItemsProvider;
			this.serviceBusQueueClientProvider = serviceBusQueueClientProvider;
			this.fileStorageManager = fileStorageManager;
			this.guidGenerator = guidGenerator;
			this.useAsync = useAsync;
		}

		/// <summary>
		/// The stopwatch starts here, so the one-hour cap counts from this call. Listening starts
		/// only when sessionActions has at least one entry, and the returned task is already
		/// completed, so it does not track the listener loop.
		/// </summary>
		public Task ProcessIncomingSessionRequestsAsync(string id, Func<Task<bool>> stopPredicate, Dictionary<string, TypedAction> sessionActions, Dictionary<string, TypedAction> broadcastActions) {		
			var stopWatch = Stopwatch.StartNew();
			if (sessionActions != null && sessionActions.Count > 0)
				ProcessIncomeQueueRequestsAsync(id, stopPredicate, sessionActions, stopWatch);
			return ActionHelper.CompletedTask;
		}

		/// <summary>
		/// Task.Factory.StartNew with an async lambda returns a Task wrapping the inner task, so
		/// the returned task completes at the lambda's first await, not when listening ends. Every
		/// exception inside is logged with an empty message rather than rethrown.
		/// </summary>
		Task ProcessIncomeQueueRequestsAsync(string id, Func<Task<bool>> stopPredicate, Dictionary<string, TypedAction> sessionActions, Stopwatch stopWatch) {
			return Task.Factory.StartNew(async () => {
				try {
					var requestSessionQueueClient = serviceBusQueueClientProvider.GetRequestSessionClient();
					// Waits up to 10 seconds to lock the session named by the document id; a null
					// session ends the listener at once.
					var messageSession = await DoTaskWithRetriesAsync(_useAsync => {
						return _useAsync ? requestSessionQueueClient.AcceptMessageSessionAsync(id, TimeSpan.FromSeconds(10)) : Task.FromResult(requestSessionQueueClient.AcceptMessageSession(id, TimeSpan.FromSeconds(10)));
					}, useAsync);
					if (messageSession == null)
						return;
					BrokeredMessage message = null;
					var recieveTimeout = TimeSpan.FromSeconds(5);
					try {
						// While stopPredicate is false, each pass renews the lock and handles at
						// most one message, waiting up to 5 seconds for it. Once stopPredicate is
						// true, the queued messages are drained, renewing the lock before each
						// one, and the outer loop is left.
						while (stopWatch.Elapsed < longServerBuildTimeOut) {
							if (await stopPredicate().ConfigureAwait(false)) {
								message = (useAsync ? await messageSession.ReceiveAsync(recieveTimeout).ConfigureAwait(false) : messageSession.Receive(recieveTimeout));
								while (message != null) {
									if (useAsync) await messageSession.RenewLockAsync().ConfigureAwait(false);
									else messageSession.RenewLock();
									// The message received just above is processed before the
									// next one is received.
									await ProcessRequestAsync(message, sessionActions).ConfigureAwait(false);
									message = (useAsync ? await messageSession.ReceiveAsync(recieveTimeout).ConfigureAwait(false) : messageSession.Receive(recieveTimeout));
									if (message == null)
										break;
								}
								break;
							}
							else {
								if (useAsync) await messageSession.RenewLockAsync().ConfigureAwait(false);
								else messageSession.RenewLock();
							}
							message = useAsync ? await messageSession.ReceiveAsync(recieveTimeout).ConfigureAwait(false) : messageSession.Receive(recieveTimeout);
							if (message != null) {
								await ProcessRequestAsync(message, sessionActions).ConfigureAwait(false);
							}
						}
					}
					finally {
						// The session is closed on every path out, including exceptions, so its
						// lock is given up for other receivers.
						if (useAsync) await messageSession.CloseAsync().ConfigureAwait(false);
						else
							messageSession.Close();
					}
				}
				catch (Exception ex) {
					Logger.Error(ex, "");
				}
			}, TaskCreationOptions.LongRunning);
		}

		/// <summary>
		/// The reply session id is a new GUID, so only this call's response session receives the
		/// answer; the responder copies it into the SessionId of its reply. Returns null when the
		/// session is already closed or nothing arrives within timeoutSeconds.
		/// </summary>
		public async Task<T> RequestAsync<T>(string documentId, string actionName, string jsonArgs, int timeoutSeconds, TimeSpan? messageTimeToLive) where T : class {
			var requestSessionQueueClient = serviceBusQueueClientProvider.GetRequestQueueClient();
			var replyToSessionId = GetNewGuid();
			var requestMessage = new BrokeredMessage {
				TimeToLive = messageTimeToLive.HasValue ? messageTimeToLive.Value : longServerBuildTimeOut,
				SessionId = documentId,
				ReplyToSessionId = replyToSessionId,
				Label = "Request. " + actionName,
				MessageId = GetNewGuid()
			};
			var properties = GetMessageProperties(requestMessage);
			properties["jsonArguments"] = jsonArgs;
			properties["actionName"] = actionName;
			await RunTaskWithRetriesAsync(useAsyncLocal => {
				if (useAsyncLocal) return requestSessionQueueClient.SendAsync(requestMessage);
				requestSessionQueueClient.Send(requestMessage);
				return ActionHelper.CompletedTask;
			}, useAsync);

			var responseSessionQueueClient = serviceBusQueueClientProvider.GetResponseSessionClient();

			// Locking the reply session waits at most 10 seconds and, unlike the send, is not
			// retried.
			var responseMessageSession = await (useAsync ? responseSessionQueueClient.AcceptMessageSessionAsync(replyToSessionId, TimeSpan.FromSeconds(10)) : Task.FromResult(responseSessionQueueClient.AcceptMessageSession(replyToSessionId, TimeSpan.FromSeconds(10))));
		
			try {
			if (responseMessageSession.IsClosed) {
				return null;
			}
			// Takes up to 20 messages in one batch, enough for a reply split into several parts; a
			// null batch is not retried, and the retry loop stops early once the session is
			// closed.
			IEnumerable<BrokeredMessage> messages = await DoTaskWithRetriesAsync(async useAsyncLocal => {
				return await GetBatchMessagesAsync(responseMessageSession, 20, TimeSpan.FromSeconds(timeoutSeconds));
			}, useAsync, () => responseMessageSession.IsClosed);
			try {
				if (messages.Count() == 0) {
					return null;
				}
			}
			catch (Exception ex) {
                Logger.Error(ex, "Could not get the response from the remote node using Service Bus Queue.");
				return null;
			}

			// Both checks above guard ProcessResponseAsync, which reads the first message and so
			// needs at least one.
			return await ProcessResponseAsync<T>(messages);
			}
			finally {
				if (useAsync) await responseMessageSession.CloseAsync().ConfigureAwait(false);
				else
					responseMessageSession.Close();
			}
		}
		
		async Task<IEnumerable<BrokeredMessage>> GetBatchMessagesAsync(MessageSession messageSession, int maxMessageCount, TimeSpan timeoutValue) {
			return useAsync ? await messageSession.ReceiveBatchAsync(maxMessageCount, timeoutValue) : messageSession.ReceiveBatch(maxMessageCount, timeoutValue);
		}
		/// <summary>
		/// No ReplyToSessionId is set, so the listener runs the action but sends back no reply.
		/// </summary>
		public async Task RequestAsync(string documentId, string actionName, string jsonArgs, TimeSpan? messageTimeToLive) {			
			var requestSessionQueueClient = serviceBusQueueClientProvider.GetRequestQueueClient();
			var requestMessage = new BrokeredMessage {
				TimeToLive = messageTimeToLive.HasValue ? messageTimeToLive.Value : longServerBuildTimeOut,
				MessageId = GetNewGuid(),
				SessionId = documentId
			};
			var properties = GetMessageProperties(requestMessage);
			properties["jsonArguments"] = jsonArgs;
			properties["actionName"] = actionName;
			await RunTaskWithRetriesAsync(_useAsync => {
				if(_useAsync) return requestSessionQueueClient.SendAsync(requestMessage);
				requestSessionQueueClient.Send(requestMessage);
				return ActionHelper.CompletedTask;
			}, useAsync);
		}

		/// <summary>
		/// Every subscriber gets every topic message; only those whose "entityid" property equals
		/// entityId are handled. The inner loop keeps receiving with 10-second waits until one
		/// comes back empty, and only then are stopPredicate and the one-hour cap checked again.
		/// </summary>
		public Task ProcessIncomingBroadcastMessages(string entityId, Func<bool> stopPredicate, Dictionary<string, TypedAction> broadcastActions) {
			var stopWatch = Stopwatch.StartNew();
			return Task.Factory.StartNew(async () => {
				try {
					var topicSubscription = serviceBusItemsProvider.GetTopicSubscription();
					while (stopWatch.Elapsed < longServerBuildTimeOut) {
						if (stopPredicate()) break;

						BrokeredMessage message = null;
						while ((message = useAsync ? await topicSubscription.ReceiveAsync(TimeSpan.FromSeconds(10)).ConfigureAwait(false) : topicSubscription.Receive(TimeSpan.FromSeconds(10))) != null) {
							if (message.Properties.TryGetValue("entityid", out object identity) && (string)identity == entityId)
								await ProcessBroadcastRequestCoreAsync(message, broadcastActions).ConfigureAwait(false);

						}
					}
				}
				catch (Exception ex) {
					Logger.Error(ex, "");
				}
			}, TaskCreationOptions.LongRunning);
		}
		/// <summary>
		/// Errors are logged and swallowed, so a failed broadcast does not reach the caller.
		/// </summary>
		public async Task SendBroadcastMessageAsync(string id, string actionName, string jsonArgs, TimeSpan? timeToLive) {
			try {
				var topicClient = serviceBusItemsProvider.GetTopicClient();
				var message = new BrokeredMessage();
				var properties = GetMessageProperties(message);
				properties["entityid"] = id;
				properties["jsonArguments"] = jsonArgs;
				properties["actionName"] = actionName;
				if(timeToLive.HasValue)
					message.TimeToLive = timeToLive.Value;
				if(useAsync)	await topicClient.SendAsync(message);
				else			topicClient.Send(message);
			}
			catch(Exception ex) {
				Logger.Error(ex, "");
			}
		}

		IDictionary<string, object> GetMessageProperties(BrokeredMessage message) {
			return message.Properties;
		}

		/// <summary>
		/// Blocking mode invokes the delegate once without awaiting or retrying; the blocking
		/// delegates here send before they return. Async mode retries on any exception: with
		/// retries = 5 that is one attempt plus five retries, six in all, before the exception is
		/// rethrown.
		/// </summary>
		async Task RunTaskWithRetriesAsync(Func<bool, Task> doAsync, bool useAsyncLocal, int retries = 5) {
			if (!useAsyncLocal) {
				doAsync?.Invoke(useAsyncLocal);
				return;
			}
			while (true) {
				try {
					await doAsync?.Invoke(useAsyncLocal);
					break;
				}
				catch (Exception) {
					if (retries == 0) throw;
					--retries;
				}
			}
		}
		/// <summary>
		/// Blocking mode waits on the task's Result once. In async mode only exceptions cause a
		/// retry; a null result ends the loop and returns null, and exitPredicate only makes that
		/// same exit explicit.
		/// </summary>
		async Task<T> DoTaskWithRetriesAsync<T>(Func<bool, Task<T>> doAsync, bool useAsyncLocal, Func<bool> exitPredicate = null, int retries = 5) where T : class {
			if (!useAsyncLocal) {
				return doAsync?.Invoke(useAsyncLocal).Result;
			}
			while (true) {
				try {
					var resTask = doAsync?.Invoke(useAsyncLocal);
					if (resTask != null) {
						var res = await resTask;
						if (res != null) {
							return res;
						}
						if (exitPredicate?.Invoke() == true) {
							return null;
						}
					}
					break;
				}
				catch (Exception) {
					if (retries == 0)
						throw;
					--retries;
				}
			}
			return null;
		}

		/// <summary>
		/// When either property is missing, PushResponseAsync is called with no result and returns
		/// at once, so the requester gets no reply and its wait ends by timeout.
		/// </summary>
		async Task ProcessRequestAsync(BrokeredMessage message, Dictionary<string, TypedAction> actions) {
			var replyToSessionId = message.ReplyToSessionId;
			var properties = GetMessageProperties(message);
			if (properties.TryGetValue("actionName", out object actionNameProp) && properties.TryGetValue("jsonArguments", out object jsonArgumentsProp)) {
				string actionName = actionNameProp as string;
				string jsonArguments = jsonArgumentsProp as string;
				await ProcessRequestCoreAsync(actionName, jsonArguments, replyToSessionId, actions);
			}
			else {
				await PushResponseAsync(null, null, actionNameProp as string, replyToSessionId);
			}
		}

		/// <summary>
		/// Sizes: a property holds at most 65535 &gt;&gt; 2 = 16383 characters and a message at
		/// most 12 of them, so 196596 characters. A result of 400000 characters exceeds that:
		/// 400000 / 196596 = 2 remainder 6808, giving partsCount = 3. Each part carries a
		/// "messagePartIndex" so the requester can restore their order.
		/// </summary>
		async Task PushResponseAsync(byte[] fileResult, string resultJson, string actionName, string replyToSessionId) {

			if (fileResult == null && resultJson == null) return;
			var responseSessionQueueClient = serviceBusQueueClientProvider.GetResponseQueueClient();
			var maxMessageSize = ushort.MaxValue >> 2;
			var maxRequestProps = 12;
			var jsonResultFragmentSize = maxMessageSize * maxRequestProps;
			var totalMessage = resultJson?.Length ?? 0;
			if (totalMessage > jsonResultFragmentSize) {
				try {
					var partsCount = totalMessage / jsonResultFragmentSize + (totalMessage % jsonResultFragmentSize == 0 ? 0 : 1);
					var responseMessages = new List<BrokeredMessage>();
					string fragmentedJsonResult = resultJson;
					for (int i = 0; i <= partsCount; i++) {
						var currentFragmentSegment = fragmentedJsonResult.Substring(0, Math.Min(fragmentedJsonResult.Length, jsonResultFragmentSize));
						fragmentedJsonResult = fragmentedJsonResult.Substring(Math.Min(fragmentedJsonResult.Length, jsonResultFragmentSize));
						var message = CreateMessageFromJson(null, currentFragmentSegment, replyToSessionId);
						GetMessageProperties(message)["messagePartIndex"] = i;
						responseMessages.Add(message);
					}

					if(useAsync)	await responseSessionQueueClient.SendBatchAsync(responseMessages).ConfigureAwait(false);
					else			responseSessionQueueClient.SendBatch(responseMessages);
				}
				catch(Exception ex) {
					Logger.Error(ex, "PushResponseAsync");
				}
				// The batch branch always returns here; an exception while building or sending it
				// is only logged, so no reply reaches the requester.
				return;
			}

			BrokeredMessage responseMessage;
			// A byte result is stored under a new GUID name, and the message only carries that
			// name in "blob-file-path", which the requester reads back.
			if (fileResult != null) {
				var filePath = GetNewGuid();
				using (var memoryStream = new MemoryStream(fileResult)) {
					await fileStorageManager.SaveFileAsync(filePath, memoryStream).ConfigureAwait(false);
				}

				responseMessage = CreateResponseMessage(replyToSessionId);
				responseMessage.Properties["blob-file-path"] = filePath;
			}
			else {
				responseMessage = CreateMessageFromJson(null, resultJson, replyToSessionId);
			}

			await RunTaskWithRetriesAsync(useAsyncLocal => {
				if (useAsyncLocal) return responseSessionQueueClient.SendAsync(responseMessage);
				responseSessionQueueClient.Send(responseMessage);
				return ActionHelper.CompletedTask;
			}, useAsync);
		}

		BrokeredMessage CreateMessageFromJson(BrokeredMessage message, string jsonResultFragment, string replyToSessionId) {
			if (message == null) {
				message = CreateResponseMessage(replyToSessionId);
			}
			var properties = GetMessageProperties(message);
			// Splits the text into numbered "jsonArguments" properties of at most 16383 characters
			// each. For 20000 characters steps = 1 + 1 = 2, so parts 0 and 1 hold the text and
			// "propertiesCount" = 2 tells GetChunkFromMessage how many parts to join.
			var fragmentSize = ushort.MaxValue >> 2;
			var totalSize = jsonResultFragment.Length;
			var steps = totalSize / fragmentSize + (totalSize % fragmentSize == 0 ? 0 : 1);
			var res = jsonResultFragment;
			for(int step = 0; step <= steps; ++step) {
				var currentFragmentSegment = res.Substring(0, Math.Min(res.Length, fragmentSize));
				properties["jsonArguments" + step] = currentFragmentSegment;
				res = res.Substring(Math.Min(res.Length, fragmentSize));
			}
			properties["propertiesCount"] = steps;
			return message;
		}

		BrokeredMessage CreateResponseMessage(string replyToSessionId) {
			var responseMessage = new BrokeredMessage();
			// Using the reply session id as the SessionId is what lets the requester's session
			// receiver pick this message up.
			responseMessage.SessionId = replyToSessionId;
			responseMessage.MessageId = GetNewGuid();
			responseMessage.Label = "Response.";
			// The key exists with a null value, which ProcessResponseAsync reads as no fault.
			responseMessage.Properties["faultMessage"] = null;
			return responseMessage;			
		}

		async Task ProcessBroadcastRequestCoreAsync(BrokeredMessage message, Dictionary<string, TypedAction> actions) {
			try {
				var properties = GetMessageProperties(message);
				if (properties.TryGetValue("actionName", out object actionNameProp) && properties.TryGetValue("jsonArguments", out object jsonArgumentsProp)) {
					string actionName = actionNameProp as string;
					string jsonArguments = jsonArgumentsProp as string;
					await ProcessBroadcastCoreAsync(actionName, jsonArguments, actions);
				}
			}
			catch(Exception ex) {
				Logger.Error(ex, "");
			}
		}

		async Task ProcessBroadcastCoreAsync(string actionName, string jsonArguments, Dictionary<string, TypedAction> actions) {
			// The action name is looked up unchanged here, while request handling lowercases it
			// first.
			if (!actions.TryGetValue(actionName, out TypedAction managerAction)) {
				throw new ArgumentException("actionName");
			}
			var responseObj = await managerAction.ActionAsync(jsonArguments);
			// Broadcast actions are expected to return nothing; a non-null result throws, which
			// the caller logs.
			if (responseObj != null)
				throw new NotSupportedException();
		}
		async Task ProcessRequestCoreAsync(string actionName, string jsonArguments, string replyToSessionId, Dictionary<string, TypedAction> actions) {
			byte[] fileResponse = null;
			string responseJson = null;
			try {
				// The name is lowercased before the lookup, so the session action dictionary needs
				// lowercase keys.
				if (!actions.TryGetValue(actionName.ToLower(), out TypedAction managerAction)) {
					throw new ArgumentException("actionName");
				}
				// A null ReturnType skips the action entirely and leaves both results null, so no
				// reply is pushed.
				if (managerAction.ReturnType != null) {
					var responseObj = await managerAction.ActionAsync(jsonArguments);
					if (responseObj != null) {
						// Byte arrays are passed through as a file result; any other type is
						// serialized to UTF-8 JSON with DataContractJsonSerializer.
						if (managerAction.ReturnType == typeof(byte[])) {
							fileResponse = responseObj as byte[];
						}
						else {
							var responseJsonSerializer = new DataContractJsonSerializer(managerAction.ReturnType);
							using (var memoryStream = new MemoryStream()) {
								responseJsonSerializer.WriteObject(memoryStream, responseObj);
								memoryStream.Position = 0;
								using (var reader = new StreamReader(memoryStream, Encoding.UTF8)) {
									responseJson = reader.ReadToEnd();
								}
							}
						}
					}
				}
			}
			finally {
				// The reply is sent from finally so a failing action still answers, with an empty
				// reply; a request with no reply session gets no reply.
				if (!string.IsNullOrEmpty(replyToSessionId)) {
					await RunTaskWithRetriesAsync(_useAsync => PushResponseAsync(fileResponse, responseJson, actionName, replyToSessionId), useAsync);
				}
			}
		}

		async Task<T> ProcessResponseAsync<T>(IEnumerable<BrokeredMessage> messages) where T : class {
			T result;
			// Several messages mean a multipart reply: they are ordered by "messagePartIndex",
			// each one's property chunks are joined, and the whole text is deserialized at once.
			if (messages.Count() > 1) {
				var responseTextMultipart = messages.OrderBy(x => x.Properties["messagePartIndex"]).Select(x => GetChunkFromMessage(x));
				var jsonResponse = string.Join("", responseTextMultipart);
				return ActionHelper.Read<T>(jsonResponse);
			}
			var message = messages.First();
			string faultMessage = null;
			var properties = GetMessageProperties(message);
			if (properties.ContainsKey("faultMessage")) {
				faultMessage = properties["faultMessage"] as string;
			}
			// For a byte[] reply the payload is fetched from file storage by its path; a missing
			// file becomes the fault "File not found".
			if (typeof(T) == typeof(byte[])) {
				var blobId = properties["blob-file-path"] as string;
				using (var stream = new MemoryStream()) {
					if (await fileStorageManager.TryGetFileAsync(blobId, stream)) {
						return stream.ToArray() as T;
					}
					faultMessage = "File not found";
				}
			}
			// A non-empty fault text, whether sent by the responder or set above, is thrown as a
			// FaultException.
			if (!string.IsNullOrEmpty(faultMessage)) {
				throw new FaultException(faultMessage);
			}

			var responseText = GetChunkFromMessage(message);
			result = ActionHelper.Read<T>(responseText);
			return result;
		}

		string GetChunkFromMessage(BrokeredMessage message) {
			var properties = GetMessageProperties(message);
			// A null "propertiesCount" value counts as one chunk, so only "jsonArguments0" is
			// read.
			int chunksCount = (int)(properties["propertiesCount"] ?? 1);
			string readData = "";
			for(int i = 0; i < chunksCount; ++i) {
				readData += properties["jsonArguments" + i];
			}
			return readData;
		}

		string GetNewGuid() {
			// The "N" format gives 32 hex digits with no hyphens, used for message ids, reply
			// session ids and file names.
			return guidGenerator.CreateNew().ToString("N");
		}
	}
}
