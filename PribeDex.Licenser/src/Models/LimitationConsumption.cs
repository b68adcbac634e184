/*
 * Records one consumption of a limitation, identified by limitation name, limitation id and
 * transaction id, together with a set of FD ids. Equality, hashing, ToString and Deconstruct use
 * only the three identity values. Two instances with different FdIds therefore compare equal.
 * Changing the contents of FdIds never changes an instance's hash code, so an instance stays
 * findable in hashed collections after it is modified.
 */
using System;
using System.Collections.Generic;

namespace PribeDex.Licenser.Models
{
    public sealed class LimitationConsumption : IEquatable<LimitationConsumption>
    {
        public string LimitationName { get; }
        public Guid LimitationId { get; }
        public Guid TransactionId { get; }

        /// <summary>
        /// The constructor replaces this initial set with one that holds only the fdId it is given.
        /// </summary>
        public HashSet<string> FdIds { get; } = new HashSet<string>();

        public LimitationConsumption(string limitationName, Guid limitationId, Guid transactionId, string fdId)
        {
            LimitationName = limitationName;
            LimitationId = limitationId;
            TransactionId = transactionId;
            FdIds = new HashSet<string>() { fdId };

        }

        /// <summary>
        /// Copies the three identity values from the NewLimitationConsumption and starts FdIds with
        /// the single fdId passed in.
        /// </summary>
        public static LimitationConsumption FromNewLimitationConsumption(NewLimitationConsumption newLimitationConsumption, string fdId)
        {
            return new LimitationConsumption
                (
                    limitationName: newLimitationConsumption.LimitationName,
                    limitationId: newLimitationConsumption.LimitationId,
                    transactionId: newLimitationConsumption.TransactionId,
                    fdId: fdId
                );
        }

        public bool Equals(LimitationConsumption? other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // FdIds is deliberately left out, and string == compares ordinally and
            // case-sensitively.
            return LimitationName == other.LimitationName && LimitationId == other.LimitationId && TransactionId == other.TransactionId;
        }

        public override bool Equals(object? obj) => Equals(obj as LimitationConsumption);

        /// <summary>
        /// Combines the fields as ((17*23 + h(name))*23 + h(id))*23 + h(tx) in unchecked int
        /// arithmetic, which wraps on overflow. For example, if all three hashes were 0, the steps
        /// give 391, then 8993, then 206839. A null name contributes 0.
        /// </summary>
        public override int GetHashCode()
        {
            int multiplier = 23;
            int hash = 17;
            hash = hash * multiplier + (LimitationName?.GetHashCode() ?? 0);
            hash = hash * multiplier + (LimitationId.GetHashCode());
            hash = hash * multiplier + (TransactionId.GetHashCode());

            return hash;
        }
        public override string ToString() =>
            $"LimitationConsumption {{ LimitationName = {LimitationName}, LimitationId = {LimitationId}, TransactionId = {TransactionId} }}";

        /// <summary>
        /// Yields only the identity values; FdIds is not deconstructed.
        /// </summary>
        public void Deconstruct(out string limitationName, out Guid limitationId, out Guid transactionId)
        {
            limitationName = LimitationName;
            limitationId = LimitationId;
            transactionId = TransactionId;
        }
    }

}
