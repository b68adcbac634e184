/*
 * Sends four kinds of calls through the client wrapper: consumption heartbeats that take
 * limitations for a user, usage heartbeats that record feature use, consumption rollbacks and
 * plain heartbeats. AddUsageHeartbeat buffers feature uses per feature and user in a concurrent
 * dictionary. The first use for a key is sent at once, and later ones are flushed by a timer every
 * three minutes. A buffer is emptied only after a 200 response. CreateConsumption sends the
 * consumption heartbeat first and then maps its response onto every limitation passed in.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using LicenseSystemLibrary.Desktop.Models;
using Nortaro.Client;

namespace LicenseSystemLibrary.Desktop.Services
{
    public class HeartbeatManager : IHeartbeatManager
    {
        private readonly INortaroClientWrapper _nortaroClient;
        private readonly Guid _productId;
        /// <summary>
        /// Held in a field so the timer stays referenced while the manager lives. The callback runs
        /// on a thread-pool thread.
        /// </summary>
        private readonly Timer _heartbeatTimer;
        /// <summary>
        /// Keyed by feature name and user id joined with a colon, so feature "Export" for user "u1"
        /// uses key "Export:u1". Entries are never removed; only their feature lists are cleared.
        /// </summary>
        private readonly ConcurrentDictionary<string, UsageHeartbeatEntry> _usageHeartbeats = new();

        public HeartbeatManager(INortaroClientWrapper nortaroClient, NortaroSettings settings)
        {
            _nortaroClient = nortaroClient;
            _productId = settings.ProductId;

            // The first flush fires three minutes after construction and then every three minutes.
            _heartbeatTimer = new Timer(SendBulkUsageHeartbeats, null, TimeSpan.FromMinutes(3), TimeSpan.FromMinutes(3));
        }

        /// <summary>
        /// Declared async void to fit the timer callback signature. Entries are sent one after
        /// another, and those with no pending uses are skipped. SendUsageHeartbeat catches its own
        /// exceptions, so a failed send does not stop the loop.
        /// </summary>
        private async void SendBulkUsageHeartbeats(object? state)
        {
            foreach (var kvp in _usageHeartbeats)
            {
                var entry = kvp.Value;

                if (!entry.UsageFeatures.Any())
                {
                    continue;
                }

                await SendUsageHeartbeat(entry).ConfigureAwait(false);
            }
        }

        public async Task<LimitationConsumptionResultDto> CreateConsumption(string userId, ICollection<LicenseLimitationDto> licenseLimitations, string clientId, Guid tokenKey)
        {
            // Only a 200 response reaches the mapping step, because CreateConsumptionHeartbeats
            // throws on any other status.
            return CreateLimitationConsumptionResult(
                await CreateConsumptionHeartbeats(userId, licenseLimitations, clientId, tokenKey).ConfigureAwait(false), licenseLimitations);
        }

        public async Task<ApiResponse<ICollection<ConsumptionDto>>> CreateConsumptionHeartbeats(string userId, ICollection<LicenseLimitationDto> licenseLimitations, string clientId, Guid tokenKey)
        {
            // Limitations that already hold a transaction id for the user are not consumed again.
            // For example, with A holding t1 and B holding null, only B is sent.
            var limitationsToConsume = licenseLimitations
                .Where(lf => lf.Current_user_transaction_id == null).ToList();

            if (!limitationsToConsume.Any())
            {
                // no limitations to consume
                return new ApiResponse<ICollection<ConsumptionDto>>()
                {
                    Error = null,
                    Message = "No consumptions required",
                    StatusCode = 200,
                    Result = null
                };
            }

            var createConsumptionRequest = new FullConsumptionHeartbeatDto
            {
                Client_id = clientId,
                Token_key = tokenKey,
                Consumption_heartbeat = new List<ConsumptionHeartbeatValueDto>()
            };

            // Each remaining limitation becomes one entry with value 1 for this user, all in a
            // single request.
            foreach (var limitation in
                     limitationsToConsume.Select(limitation => new ConsumptionHeartbeatValueDto
                         { Limitation_id = limitation.Limitation_id, User_id = userId, Value = 1 }))
            {
                createConsumptionRequest.Consumption_heartbeat.Add(limitation);
            }

            var featureHeartbeat = await _nortaroClient.AddConsumptionHeartbeatAsync(createConsumptionRequest).ConfigureAwait(false);

            if (featureHeartbeat.StatusCode == (int)HttpStatusCode.OK)
            {
                return featureHeartbeat;
            }

            // Any status other than 200 throws with the response's message.
            throw new ConsumptionHeartbeatException(featureHeartbeat.Message);
        }

        /// <summary>
        /// Sends one usage record at once, without user id or token, bypassing the buffer. The
        /// 60-second token source is disposed only after the awaited call ends.
        /// </summary>
        public async Task CreateUsageHeartbeat(string featureName, string clientId)
        {
            using var cts = new CancellationTokenSource(TimeSpan.FromSeconds(60));
            var cancellationToken = cts.Token;

            var addUsageHeartbeatRequest =
                new FullUsageHeartbeatByNameDto
                {
                    Client_id = clientId,
                    Product_id = _productId,
                    Usage_heartbeat = new List<UsageFeatureNameDto>(),
                    Create_usage_feature_if_not_exists = true
                };

            var usageFeature = new UsageFeatureNameDto
            {
                Usage_feature_name = featureName,
                Timestamp_utc = DateTimeOffset.UtcNow,
                Value = 1
            };

            addUsageHeartbeatRequest.Usage_heartbeat.Add(usageFeature);
            await _nortaroClient.AddUsageHeartbeatByNameAsync
                (addUsageHeartbeatRequest, cancellationToken).ConfigureAwait(false);
        }

        public void AddUsageHeartbeat(string featureName, string clientId, string userId, Guid tokenKey)
        {
            string key = featureName + ":" + userId;
            bool isFirst = false;

            // The factory runs only when the key is missing, which sets isFirst. Client id and
            // token from that first call stay with the entry. Later calls for the same key just
            // append uses.
            var entry = _usageHeartbeats.GetOrAdd(key, _ =>
            {
                isFirst = true;
                return new UsageHeartbeatEntry
                {
                    ClientId = clientId,
                    UserId = userId,
                    UsageFeatures = new List<UsageFeatureNameDto>(),
                    TokenKey = tokenKey
                };
            });

            var usageFeature = new UsageFeatureNameDto
            {
                Usage_feature_name = featureName,
                Timestamp_utc = DateTimeOffset.UtcNow,
                Value = 1
            };

            // Every call adds one use with value 1 and the current UTC time. A later flush sends
            // all of them together.
            entry.UsageFeatures.Add(usageFeature);

            if (isFirst)
            {
                // This call is not awaited, so the first use goes out in the background. Any
                // failure is caught inside, and the use stays in the buffer for the timer.
                SendUsageHeartbeat(entry);
            }
        }

        private async Task SendUsageHeartbeat(UsageHeartbeatEntry entry)
        {
            var request = new FullUsageHeartbeatByNameDto
            {
                Client_id = entry.ClientId,
                Product_id = _productId,
                Usage_heartbeat = entry.UsageFeatures.ToList(),
                Create_usage_feature_if_not_exists = true,
                User_id = entry.UserId,
                Token_key = entry.TokenKey
            };

            using var cts = new CancellationTokenSource(TimeSpan.FromSeconds(60));
            var cancellationToken = cts.Token;

            try
            {
                var response = await _nortaroClient.AddUsageHeartbeatByNameAsync(request, cancellationToken).ConfigureAwait(false);
                if (response.StatusCode == (int)HttpStatusCode.OK)
                {
                    // Uses are cleared only on 200. A failure or another status keeps them for the
                    // next timer tick.
                    entry.UsageFeatures.Clear();
                }
            }
            catch (Exception)
            {
                // ignore it since there is the next chance with the next heartbeat
            }
        }

        private static LimitationConsumptionResultDto CreateLimitationConsumptionResult(
            ApiResponse<ICollection<ConsumptionDto>> consumptionHeartbeatResponse,
            ICollection<LicenseLimitationDto> licenseLimitations)
        {


            // For 409 the message comes from the error object. A 200 later replaces it with the
            // response message, or "Limitation consumed" when that is null.
            var message = consumptionHeartbeatResponse.StatusCode == 409
                ? consumptionHeartbeatResponse.Error!.Message
                : consumptionHeartbeatResponse.Message;

            var consumptions = consumptionHeartbeatResponse.Result ?? new List<ConsumptionDto>();

            var statusCode = consumptionHeartbeatResponse.StatusCode;
            var limitationConsumptions = new List<LimitationConsumption>();
            foreach (var feature in licenseLimitations)
            {
                // A limitation keeps the transaction id it already had. Otherwise it takes the id
                // the response returned for the same limitation, or null if there is none. For
                // example, A with t1 and B with null, plus a response listing B as t2, gives A:t1
                // and B:t2.
                var consumption = feature.Current_user_transaction_id ?? consumptions?.FirstOrDefault(c => c.Limitation_id == feature.Limitation_id)?.Transaction_id; 


                var limitation = new LimitationConsumption
                {
                    LimitationName = feature.Limitation_name,
                    LimitationId = feature.Limitation_id,
                    CurrentUserTransactionId = consumption,
                };
                limitationConsumptions.Add(limitation);
            }

            if (consumptionHeartbeatResponse.StatusCode == (int)HttpStatusCode.OK)
            {
                message = consumptionHeartbeatResponse.Message ?? "Limitation consumed";
            }

            var result = new LimitationConsumptionResultDto
            {
                LimitationConsumptions = limitationConsumptions,
                StatusCode = statusCode,
                Message = message
            };
            return result;
        }

        /// <summary>
        /// Returns the server's status and message instead of throwing, so the caller decides how
        /// to treat a failed rollback.
        /// </summary>
        public async Task<RollbackResultDto> RollbackConsumption(Guid limitationId, Guid? transactionId)
        {
            using var cts = new CancellationTokenSource(TimeSpan.FromSeconds(60));
            var cancellationToken = cts.Token;

            var request = new ConsumptionTransactionDto
            {
                Limitation_id = limitationId,
                Transaction_id = transactionId ?? Guid.Empty
            };

            var consumptionHeartbeatResponse = await _nortaroClient.RollbackConsumptionHeartbeatAsync(request, cancellationToken).ConfigureAwait(false);

            var message = consumptionHeartbeatResponse.StatusCode == 409
                ? consumptionHeartbeatResponse.Error!.Message
                : consumptionHeartbeatResponse.Message;

            var result = new RollbackResultDto
            {
                Consumption = consumptionHeartbeatResponse.Result,
                StatusCode = consumptionHeartbeatResponse.StatusCode,
                Message = message
            };
            return result;
        }

        /// <summary>
        /// Builds an empty consumption result with the given status and message without calling the
        /// server.
        /// </summary>
        public LimitationConsumptionResultDto CreateErrorResult(int statusCode, string message)
        {
            var result = new LimitationConsumptionResultDto
            {
                LimitationConsumptions = new List<LimitationConsumption>(),
                StatusCode = statusCode,
                Message = message
            };
            return result;
        }

        /// <summary>
        /// Reports product, client, entry-assembly version, OS version string, token and user, then
        /// returns the response's Result without checking its status.
        /// </summary>
        public async Task<LicenseInfoDto> AddHeartbeat(string userId, string clientId, Guid tokenKey)
        {
            var addHeartbeat = new AddHeartbeatDto()
            {
                Product_id = _productId,
                Client_id = clientId,
                Software_version = Assembly.GetEntryAssembly()?.GetName().Version!.ToString(),
                Operating_system = Environment.OSVersion.VersionString,
                Token_key = tokenKey,
                User_id = userId
            };

            var response = await _nortaroClient.AddHeartbeatAsync(addHeartbeat);

            return response.Result;
        }
    }
}
