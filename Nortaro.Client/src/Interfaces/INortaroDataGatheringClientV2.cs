/*
 * Declares the telemetry calls a client sends: analytical, consumption and usage heartbeats, plus
 * the rollback of a consumption. Each call is an async pair whose second overload adds a
 * CancellationToken. The usage calls also take an offlineSafe flag that defaults to false and
 * comes after the token.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Nortaro.Client.Interfaces
{
    /// <summary>
    /// Analytical, consumption and usage heartbeats. With offlineSafe, a usage heartbeat that can't
    /// be sent is kept by the offline data storage strategy and sent after the next one that goes
    /// through.
    /// </summary>
    public interface INortaroDataGatheringClientV2
    {
        Task<ApiResponse<string>> AddAnalyticalHeartbeatAsync(AnalyticalHeartbeatDto analyticalHeartbeat);
        Task<ApiResponse<string>> AddAnalyticalHeartbeatAsync(AnalyticalHeartbeatDto analyticalHeartbeat, CancellationToken cancellationToken);
        /// <summary>
        /// A consumption heartbeat answers with a collection of ConsumptionDto rather than a single
        /// status string.
        /// </summary>
        Task<ApiResponse<ICollection<ConsumptionDto>>> AddConsumptionHeartbeatAsync(FullConsumptionHeartbeatDto consumptionHeartbeat);
        Task<ApiResponse<ICollection<ConsumptionDto>>> AddConsumptionHeartbeatAsync(FullConsumptionHeartbeatDto consumptionHeartbeat, CancellationToken cancellationToken);
        Task<ApiResponse<string>> AddUsageHeartbeatAsync(FullUsageHeartbeatDto usageHeartbeat, bool offlineSafe = false);
        Task<ApiResponse<string>> AddUsageHeartbeatAsync(FullUsageHeartbeatDto usageHeartbeat, CancellationToken cancellationToken, bool offlineSafe = false);
        /// <summary>
        /// The ByName variant takes a DTO of its own, with the same offlineSafe flag as the plain
        /// usage heartbeat.
        /// </summary>
        Task<ApiResponse<string>> AddUsageHeartbeatByNameAsync(FullUsageHeartbeatByNameDto usageHeartbeat, bool offlineSafe = false);
        Task<ApiResponse<string>> AddUsageHeartbeatByNameAsync(FullUsageHeartbeatByNameDto usageHeartbeat, CancellationToken cancellationToken, bool offlineSafe = false);
        /// <summary>
        /// Rollback takes a ConsumptionTransactionDto and answers with a single ConsumptionDto.
        /// </summary>
        Task<ApiResponse<ConsumptionDto>> RollbackConsumptionHeartbeatAsync(ConsumptionTransactionDto consumptionTransactionDto);
        Task<ApiResponse<ConsumptionDto>> RollbackConsumptionHeartbeatAsync(ConsumptionTransactionDto consumptionTransactionDto, CancellationToken cancellationToken);
    }
}
