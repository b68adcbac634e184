/*
 * Forwards data-gathering calls (analytical, consumption and usage heartbeats, plus consumption
 * rollback) to the V2 API proxy through executors inherited from the base class. Each public
 * method receives a lambda that calls the proxy with _isvId, the DTO and a cancellation token.
 * Every operation has a token-free overload that delegates with CancellationToken.None, and a
 * second overload that does the work. The executor's generic arguments give the result type and
 * the error type specific to that endpoint. The two usage methods take an offlineSafe switch. When
 * it is set, they first fill in missing entry timestamps in place, then route through
 * ExecuteFunctionOfflineSafe instead of ExecuteFunction.
 */
using Nortaro.Client.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Nortaro.Client.Implementation
{
    /// <summary>
    /// The class is internal, so code outside the assembly reaches it only through
    /// INortaroDataGatheringClientV2. It declares no fields and uses _isvId and _nortaroApiProxy
    /// from the base class.
    /// </summary>
    internal class NortaroDataGatheringClientV2 : NortaroControllerClientBase, INortaroDataGatheringClientV2
    {
        /// <param name="isvId"></param>
        /// <param name="nortaroApiProxy"></param>
        public NortaroDataGatheringClientV2(Guid isvId, IApiProxiesV2 nortaroApiProxy) : base(isvId, nortaroApiProxy)
        {
        }

        ///<inheritdoc cref="INortaroDataGatheringClientV2.AddAnalyticalHeartbeatAsync(AnalyticalHeartbeatDto)"/>
        public Task<ApiResponse<string>> AddAnalyticalHeartbeatAsync(AnalyticalHeartbeatDto analyticalHeartbeat)
        { 
            // Passing CancellationToken.None means a call started through this overload cannot be
            // cancelled by the caller.
            return AddAnalyticalHeartbeatAsync(analyticalHeartbeat, CancellationToken.None); 
        }

        ///<inheritdoc cref="INortaroDataGatheringClientV2.AddAnalyticalHeartbeatAsync(AnalyticalHeartbeatDto, CancellationToken)" />
        public async Task<ApiResponse<string>> AddAnalyticalHeartbeatAsync(AnalyticalHeartbeatDto analyticalHeartbeat, CancellationToken cancellationToken)
        {
            // Only this method uses ExecuteFunctionEx. It passes the DTO as a separate argument,
            // and the lambda receives it as parameter ahb instead of capturing it. The type
            // arguments are input DTO, string result and AnalyticalHeartbeatResponseErrors.
            return await ExecuteFunctionEx<AnalyticalHeartbeatDto, string, AnalyticalHeartbeatResponseErrors>(analyticalHeartbeat
                , (AnalyticalHeartbeatDto ahb) =>
                {
                    // The token is captured by the closure, so it reaches the proxy whenever the
                    // executor invokes this lambda.
                    return _nortaroApiProxy.AddAnalyticalHeartbeatAsync(_isvId, ahb, cancellationToken);
                });
        }

        ///<inheritdoc cref="INortaroDataGatheringClientV2.AddConsumptionHeartbeatAsync(FullConsumptionHeartbeatDto)"/>
        public Task<ApiResponse<ICollection<ConsumptionDto>>> AddConsumptionHeartbeatAsync(FullConsumptionHeartbeatDto consumptionHeartbeat)
        {            
            return AddConsumptionHeartbeatAsync(consumptionHeartbeat, CancellationToken.None);
        }

        ///<inheritdoc cref="INortaroDataGatheringClientV2.AddConsumptionHeartbeatAsync(FullConsumptionHeartbeatDto, CancellationToken)"/>
        public async Task<ApiResponse<ICollection<ConsumptionDto>>> AddConsumptionHeartbeatAsync(FullConsumptionHeartbeatDto consumptionHeartbeat, CancellationToken cancellationToken)
        {
            // The lambda captures consumptionHeartbeat directly. The response carries a collection
            // of ConsumptionDto, with ConsumptionHeartbeatResponseErrors as the error type.
            return await ExecuteFunction<ICollection<ConsumptionDto>, ConsumptionHeartbeatResponseErrors>(() =>
            {
                return _nortaroApiProxy.AddConsumptionHeartbeatAsync(_isvId, consumptionHeartbeat, cancellationToken);
            });
        }

        ///<inheritdoc cref="INortaroDataGatheringClientV2.AddUsageHeartbeatAsync(FullUsageHeartbeatDto)"/>
        public Task<ApiResponse<string>> AddUsageHeartbeatAsync(FullUsageHeartbeatDto usageHeartbeat, bool offlineSafe = false)
        {
            // offlineSafe is passed through unchanged, so its default of false selects the plain
            // ExecuteFunction path.
            return AddUsageHeartbeatAsync(usageHeartbeat, CancellationToken.None, offlineSafe);
        }

        ///<inheritdoc cref="INortaroDataGatheringClientV2.AddUsageHeartbeatAsync(FullUsageHeartbeatDto, CancellationToken)"/>
        public async Task<ApiResponse<string>> AddUsageHeartbeatAsync(FullUsageHeartbeatDto usageHeartbeat, CancellationToken cancellationToken, bool offlineSafe = false)
        {
            // Only the offline-safe path changes the DTO before sending. With false, the entries
            // go out exactly as the caller built them, null timestamps included.
            if (offlineSafe)
            {
                // On this path the loop needs Usage_heartbeat to be non-null. The entries are
                // class instances owned by the caller, so the caller sees the added timestamps
                // afterwards.
                foreach (UsageHeartbeatValueDto usageHb in usageHeartbeat.Usage_heartbeat)
                {
                    if (usageHb.Timestamp_utc == null)
                    {
                        // Entries that already have a time keep it. UtcNow is read separately for
                        // each null entry, so two null entries can get slightly different times.
                        // Every entry handed to the offline-safe executor then carries a
                        // timestamp.
                        usageHb.Timestamp_utc = DateTimeOffset.UtcNow;
                    }
                }
                // Here the DTO follows the lambda, the reverse of ExecuteFunctionEx's argument
                // order. The lambda takes it as uhb rather than capturing usageHeartbeat.
                return await ExecuteFunctionOfflineSafe<FullUsageHeartbeatDto, string, UsageHeartbeatResponseErrors>(
                (FullUsageHeartbeatDto uhb) =>
                {
                    return _nortaroApiProxy.AddUsageHeartbeatAsync(_isvId, uhb, cancellationToken);
                }, usageHeartbeat);
            }
            else
            {
                return await ExecuteFunction<string, UsageHeartbeatResponseErrors>(() =>
                {
                    return _nortaroApiProxy.AddUsageHeartbeatAsync(_isvId, usageHeartbeat, cancellationToken);
                });
            }
        }

        ///<inheritdoc cref="INortaroDataGatheringClientV2.AddUsageHeartbeatByNameAsync(FullUsageHeartbeatByNameDto)"/>
        public Task<ApiResponse<string>> AddUsageHeartbeatByNameAsync(FullUsageHeartbeatByNameDto usageHeartbeat, bool offlineSafe = false)
        {
            return AddUsageHeartbeatByNameAsync(usageHeartbeat, CancellationToken.None, offlineSafe);
        }

        ///<inheritdoc cref="INortaroDataGatheringClientV2.AddUsageHeartbeatByNameAsync(FullUsageHeartbeatByNameDto, CancellationToken)"/>
        public async Task<ApiResponse<string>> AddUsageHeartbeatByNameAsync(FullUsageHeartbeatByNameDto usageHeartbeat, CancellationToken cancellationToken, bool offlineSafe = false)
        {
            if (offlineSafe)
            {
                // This mirrors the by-id path above, but with UsageFeatureNameDto entries; the
                // same in-place stamping of null timestamps applies.
                foreach (UsageFeatureNameDto usageHb in usageHeartbeat.Usage_heartbeat)
                {
                    if (usageHb.Timestamp_utc == null)
                    {
                        usageHb.Timestamp_utc = DateTimeOffset.UtcNow;
                    }
                }
                // The error type here is UsageHeartbeatByFeatureNameResponseErrors, which differs
                // from the by-id usage method.
                return await ExecuteFunctionOfflineSafe<FullUsageHeartbeatByNameDto, string, UsageHeartbeatByFeatureNameResponseErrors>(
                (FullUsageHeartbeatByNameDto uhb) =>
                {
                    return _nortaroApiProxy.AddUsageHeartbeatByNameAsync(_isvId, uhb, cancellationToken);
                }, usageHeartbeat);
            }
            else
            {
                return await ExecuteFunction<string, UsageHeartbeatByFeatureNameResponseErrors>(() =>
                {
                    return _nortaroApiProxy.AddUsageHeartbeatByNameAsync(_isvId, usageHeartbeat, cancellationToken);
                });
            }
        }

        ///<inheritdoc cref="INortaroDataGatheringClientV2.RollbackConsumptionHeartbeatAsync(ConsumptionTransactionDto)"/>
        public Task<ApiResponse<ConsumptionDto>> RollbackConsumptionHeartbeatAsync(ConsumptionTransactionDto consumptionTransactionDto)
        {            
            // As with the other token-free overloads, this call cannot be cancelled.
            return RollbackConsumptionHeartbeatAsync(consumptionTransactionDto, CancellationToken.None);
        }

        ///<inheritdoc cref="INortaroDataGatheringClientV2.RollbackConsumptionHeartbeatAsync(ConsumptionTransactionDto, CancellationToken)"/>
        public async Task<ApiResponse<ConsumptionDto>> RollbackConsumptionHeartbeatAsync(ConsumptionTransactionDto consumptionTransactionDto, CancellationToken cancellationToken)
        {
            // The response carries a single ConsumptionDto, with ConsumptionRollbackResponseErrors
            // as the error type.
            return await ExecuteFunction<ConsumptionDto, ConsumptionRollbackResponseErrors>(() =>
            {
                return _nortaroApiProxy.RollbackConsumptionHeartbeatAsync(_isvId, consumptionTransactionDto, cancellationToken);
            });
        }
    }
}
