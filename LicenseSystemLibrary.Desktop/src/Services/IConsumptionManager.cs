/*
 * Declares per-user storage of limitation consumption results: NortaroService adds them once a
 * session is open, and they can be read, removed or rolled back by user id.
 */
using LicenseSystemLibrary.Desktop.Models;
namespace LicenseSystemLibrary.Desktop.Services
{
    public interface IConsumptionManager
    {
        ICollection<LimitationResult> GetConsumptions(string userId);
        void RemoveConsumptions(string userId);
        Task RollbackUserConsumptions(string userId, CancellationToken token);
        void AddConsumption(string userId, ICollection<LimitationResult> consumptions);
    }
}
