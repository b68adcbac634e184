/*
 * Immutable user record made of nickname, email, subject and role. Equality, hashing, ToString and
 * Deconstruct all cover the same four fields, so two User objects built from identical strings are
 * interchangeable as dictionary keys or set members.
 */
using System;

namespace PribeDex.Licenser.Models
{
    public sealed class User : IEquatable<User>
    {
        public string Nickname { get; }
        public string Email { get; }
        public string Subject { get; }
        public string Role { get; }

        public User(string nickname, string email, string subject, string role)
        {
            Nickname = nickname;
            Email = email;
            Subject = subject;
            Role = role;
        }

        public bool Equals(User? other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // String == is ordinal and case-sensitive, so emails that differ only in letter case
            // make two users unequal.
            return Nickname == other.Nickname && Email == other.Email && Subject == other.Subject && Role == other.Role;
        }

        public override bool Equals(object? obj) => Equals(obj as User);

        /// <summary>
        /// Folds each field into the running hash as hash*23 + h(field), with wrapping int
        /// arithmetic. A null field contributes 0. For example, with all four fields null the steps
        /// give 17, 391, 8993, 206839 and finally 4757297.
        /// </summary>
        public override int GetHashCode()
        {
            int multiplier = 23;
            int hash = 17;
            hash = hash * multiplier + (Nickname?.GetHashCode() ?? 0);
            hash = hash * multiplier + (Email?.GetHashCode() ?? 0);
            hash = hash * multiplier + (Subject?.GetHashCode() ?? 0);
            hash = hash * multiplier + (Role?.GetHashCode() ?? 0);

            return hash;
        }
        public override string ToString() =>
            $"User {{ Nickname = {Nickname}, Email = {Email}, Subject = {Subject}, Role = {Role} }}";

        /// <summary>
        /// Allows positional deconstruction, such as var (nick, email, sub, role) = user, in
        /// constructor parameter order.
        /// </summary>
        public void Deconstruct(out string nickname, out string email, out string subject, out string role)
        {
            nickname = Nickname;
            email = Email;
            subject = Subject;
            role = Role;
        }
    }
}
