/*
 * Keeps, for each user id, an in-memory list of limitation consumptions and can roll them back
 * through the client. AddConsumption creates the user's list on first use and adds only
 * consumptions whose limitation id is not already present. RollbackUserConsumptions sends a
 * rollback for each stored consumption and then drops the user's entry, so GetConsumptions
 * afterwards returns an empty list.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using LicenseSystemLibrary.Desktop.Models;
using Nortaro.Client;

namespace LicenseSystemLibrary.Desktop.Services
{
    public class ConsumptionManager : IConsumptionManager
    {
        private readonly INortaroClientWrapper _nortaroClient;
        private readonly ConcurrentDictionary<string, ICollection<LimitationResult>> _userConsumptions = new();

        public ConsumptionManager(INortaroClientWrapper nortaroClient)
        {
            _nortaroClient = nortaroClient;
        }

        public void AddConsumption(string userId, ICollection<LimitationResult> consumptions)
        {
            if (!_userConsumptions.ContainsKey(userId))
            {
                _userConsumptions[userId] = new List<LimitationResult>();
            }

            foreach (var consumption in consumptions)
            {
                // The first consumption stored for a limitation id wins. For example, with A
                // stored, adding A and B keeps the old A and adds B.
                if (_userConsumptions[userId].Any(c => c.LimitationId == consumption.LimitationId))
                {
                    continue;
                }

                _userConsumptions[userId].Add(consumption);
            }
        }

        public ICollection<LimitationResult> GetConsumptions(string userId)
        {
            if (!_userConsumptions.TryGetValue(userId, out var consumptions))
            {
                // This list is fresh and never stored, so adding to it does not register anything.
                return new List<LimitationResult>();
            }

            return consumptions;
        }

        public void RemoveConsumptions(string userId)
        {
            if (_userConsumptions.ContainsKey(userId))
            {
                _userConsumptions.TryRemove(userId, out _);
            }
        }

        /// <summary>
        /// Each rollback is attempted separately, and a failure is swallowed so the rest still run.
        /// The user's entry is removed whether or not the rollbacks succeed.
        /// </summary>
        public async Task RollbackUserConsumptions(string userId, CancellationToken token)
        {
            var consumptions = GetConsumptions(userId);

            foreach (var consumption in consumptions)
            {
                try
                {
                    await _nortaroClient.RollbackConsumptionHeartbeatAsync(
                        new ConsumptionTransactionDto
                        {
                            Limitation_id = consumption.LimitationId,
                            Transaction_id = consumption.CurrentUserTransactionId
                        }, token);
                }
                catch (Exception)
                {
                    // ignored
                }
            }

            RemoveConsumptions(userId);
        }
    }
}
