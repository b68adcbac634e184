using System.Collections.Generic;

namespace PribeDex.Licenser.Models
{
    /// <summary>
    /// The signed-in user and the licenser's bookkeeping of limitation consumptions per fd id and
    /// of limitations recently found missing.
    /// </summary>
    public interface IAuth
    {
        bool IsLoggedIn { get; }
        string UserId { get; }
        void SetUserId(string userId);
        void AddLimitationConsumptions(IEnumerable<NewLimitationConsumption> limitationConsumptions, string fdId);
        List<LimitationConsumption> RemoveLimitationConsumptions(string fdId);
        List<LimitationConsumption> RemoveAllLimitationConsumptions();
        bool HasMissingLimitations(IEnumerable<string> limitationNames, int cooldownMinutes);
        void AddMissingLimitations(IEnumerable<string> limitationNames);
        List<string> GetConsumedLimitationNames();
        bool CheckConsumedLimitations(IEnumerable<string> limitationNames, string fdId);
        void Logout();
    }
}
