/*
 * Declares the heartbeat operations NortaroService relies on: a license heartbeat, limitation
 * consumptions tied to a client and token key and their rollback, and usage heartbeats per feature
 * name, where AddUsageHeartbeat is synchronous and CreateUsageHeartbeat is awaited.
 */
using LicenseSystemLibrary.Desktop.Models;
using Nortaro.Client;

namespace LicenseSystemLibrary.Desktop.Services
{
    public interface IHeartbeatManager
    {        
        Task<LimitationConsumptionResultDto> CreateConsumption(string userId, ICollection<LicenseLimitationDto> licenseLimitations, string clientId, Guid tokenKey);
        Task CreateUsageHeartbeat(string featureName, string clientId);
        Task<RollbackResultDto> RollbackConsumption(Guid limitationId, Guid? transactionId);
        LimitationConsumptionResultDto CreateErrorResult(int statusCode, string message);
        Task<LicenseInfoDto> AddHeartbeat(string userId, string clientId, Guid tokenKey);
        void AddUsageHeartbeat(string featureName, string clientId, string userId, Guid tokenKey);
    }
}
