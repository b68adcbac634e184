using System;
using System.Collections.Generic;
using System.Linq;

namespace PribeDex.Licenser.Models
{
    public class Auth : IAuth
    {
        private List<LimitationConsumption> LimitationConsumptions { get; } = new List<LimitationConsumption>();
        private Dictionary<string, DateTime> LimitationsMissing { get; } = new Dictionary<string, DateTime>();
        private readonly object lockObj = new object();

        /// <summary>
        /// Angiver hvorvidt brugeren for øjeblikket er logget ind i systemet.
        /// </summary>
        public bool IsLoggedIn { get; private set; }

        /// <summary>
        /// Indeholder UserId fra brugerens JWT Token.
        /// </summary>
        public string UserId { get; private set; }

        /// <summary>
        /// Sætter UserId tilhørende den for øjeblikket indloggede bruger.
        /// </summary>
        /// <param name="userId">Brugerens UserId</param>
        public void SetUserId(string userId)
        {
            lock (lockObj)
            {
                UserId = userId;
                IsLoggedIn = true;
            }
        }

        private void AddLimitationConsumption(NewLimitationConsumption limitationConsumption, string fdId)
        {
            // Hvis begrænsningen allerede er taget i brug, indsættes fd Id i listen over fd Id'er med forbrug af den pågældende begrænsning
            LimitationConsumption alreadyConsumedLimitation = LimitationConsumptions.Find(lc => lc.LimitationName == limitationConsumption.LimitationName);
            if (alreadyConsumedLimitation != null)
            {
                alreadyConsumedLimitation.FdIds.Add(fdId);
            }
            else
            {
                LimitationConsumptions.Add(LimitationConsumption.FromNewLimitationConsumption(limitationConsumption, fdId));
            }
        }

        /// <summary>
        /// Tilføjer begrænsningsforbrug for det angivne fd Id.
        /// </summary>
        /// <param name="limitationConsumptions">Begrænsningsforbrug</param>
        /// <param name="fdId">fd Id</param>
        public void AddLimitationConsumptions(IEnumerable<NewLimitationConsumption> limitationConsumptions, string fdId)
        {
            if (fdId is null)
            {
                throw new ArgumentNullException(nameof(fdId));
            }

            lock (lockObj)
            {
                // Alle limitations forsøges sat som taget i brug og opdateres i eksisterende begrænsningsforbrugs listen
                foreach (var limitationConsumption in limitationConsumptions)
                {
                    AddLimitationConsumption(limitationConsumption, fdId);

                    // Slet limitationen fra de manglende limitations da vi ikke længere har brug for at tjekke for den
                    if (LimitationsMissing.ContainsKey(limitationConsumption.LimitationName))
                    {
                        LimitationsMissing.Remove(limitationConsumption.LimitationName);
                    }
                }
            }
        }

        /// <summary>
        /// Fjerner det angivne fd Id fra alle begrænsningsforbrug og fjerner de begrænsningsforbrug, som derefter ikke har noget fd Id.
        /// </summary>
        /// <param name="fdId">fd Id</param>
        /// <returns>De fjernede begrænsningsforbrug</returns>
        public List<LimitationConsumption> RemoveLimitationConsumptions(string fdId)
        {
            if (fdId is null)
            {
                throw new ArgumentNullException(nameof(fdId));
            }

            lock (lockObj)
            {
                // Fd Id'er fjernes fra begrænsningsforbrug så fd Id ikke længere svarer til nogen forbrugte begrænsninger
                foreach (var limitationConsumption in LimitationConsumptions)
                {
                    limitationConsumption.FdIds.Remove(fdId);
                }

                // Alle begrænsningsforbrug uden fd Id fjernes
                IEnumerable<LimitationConsumption> limitationConsumptionsToRemove = LimitationConsumptions.FindAll(lc => !lc.FdIds.Any());

                List<LimitationConsumption> removed = limitationConsumptionsToRemove.ToList();
                foreach (var limitationConsumption in limitationConsumptionsToRemove)
                {
                    LimitationConsumptions.Remove(limitationConsumption);
                }

                return removed;
            }
        }

        public List<LimitationConsumption> RemoveAllLimitationConsumptions()
        {
            lock (lockObj)
            {
                List<LimitationConsumption> removedLimitationConsumptions = LimitationConsumptions.ToList();

                LimitationConsumptions.Clear();

                return removedLimitationConsumptions;
            }
        }

        /// <summary>
        /// Bestemmer ud fra en liste af limitation navne, hvorvidt nogle af disse for nyligt er registreret som manglende. Hvis brugeren tidligere har fejlet <br/>
        /// i forhold til at finde de angivne begrænsninger i deres Bearer JWT Token, vil der være gemt en information om, at disse begrænsninger IKKE findes i Token.<br/>
        /// Dog vil informationen om begrænsningernes fravær være gemt med et timestamp, som gør at informationen er gyldig for den angivne <paramref name="cooldownMinutes"/>.
        /// </summary>
        /// <param name="limitationNames"></param>
        /// <param name="cooldownMinutes">Antal minutter informationen om manglende begrænsninger anses for at være sand</param>
        /// <returns>Hvorvidt nogle af de angivne begrænsninger er registreret som manglende inden for <paramref name="cooldownMinutes"/></returns>
        public bool HasMissingLimitations(IEnumerable<string> limitationNames, int cooldownMinutes)
        {
            lock (lockObj)
            {
                // Hvis der findes navne i vores ordbog over missing limitations med et nyligt tilføjet timestamp, returneres true
                return limitationNames.Any(name =>
                    LimitationsMissing.ContainsKey(name) &&
                    (DateTime.UtcNow - LimitationsMissing[name]).TotalMinutes < cooldownMinutes);
            }
        }

        /// <summary>
        /// Tilføjer manglende begrænsninger.<br/>
        /// Eksisterende begrænsninger opdateres med et nyt timestamp.
        /// </summary>
        /// <param name="limitationNames">Limitation names</param>
        public void AddMissingLimitations(IEnumerable<string> limitationNames)
        {
            lock (lockObj)
            {
                foreach (var name in limitationNames)
                {
                    LimitationsMissing[name] = DateTime.UtcNow;
                }
            }
        }

        /// <summary>
        /// Finder navnene på alle limitations som brugeren har forbrug af.
        /// </summary>
        /// <returns>Limitation navne</returns>
        public List<string> GetConsumedLimitationNames()
        {
            lock (lockObj)
            {
                return LimitationConsumptions.Select(lc => lc.LimitationName).ToList();
            }
        }

        /// <summary>
        /// Tjekker for forbrug af angivne begrænsninger.<br/>
        /// Hvis der findes forbrug af alle begrænsningerne, tilføjes det angivne fd Id til de tilhørende begrænsningsforbrug.
        /// </summary>
        /// <param name="limitationNames">Limitation navne</param>
        /// <param name="fdId">fdId</param>
        /// <returns>Hvis der var forbrug af alle begrænsningerne returneres true, ellers false</returns>
        public bool CheckConsumedLimitations(IEnumerable<string> limitationNames, string fdId)
        {
            if (fdId is null)
            {
                throw new ArgumentNullException(nameof(fdId));
            }

            HashSet<string> limitationNamesSet = new HashSet<string>(limitationNames);

            lock (lockObj)
            {
                bool areAllLimitationsConsumed = limitationNamesSet.All(limitationName =>
                    LimitationConsumptions.Any(lc => lc.LimitationName == limitationName)
                );

                // De effektive begrænsningsforbrugs fd Id opdateres, hvis der har været tilstrækkeligt med forbrug
                if (areAllLimitationsConsumed)
                {
                    foreach (LimitationConsumption limitationConsumption in LimitationConsumptions)
                    {
                        if (limitationNamesSet.Contains(limitationConsumption.LimitationName))
                        {
                            limitationConsumption.FdIds.Add(fdId);
                        }
                    }
                }

                return areAllLimitationsConsumed;
            }
        }

        public void Logout()
        {
            lock (lockObj)
            {
                IsLoggedIn = false;
                UserId = null;

                LimitationConsumptions.Clear();
                LimitationsMissing.Clear();
            }
        }
    }

    public sealed class NewLimitationConsumption
    {
        public string LimitationName { get; }

        public Guid LimitationId { get; }

        public Guid TransactionId { get; }

        public NewLimitationConsumption(string limitationName, Guid limitationId, Guid transactionId)
        {
            LimitationName = limitationName;
            LimitationId = limitationId;
            TransactionId = transactionId;
        }
    }
}
