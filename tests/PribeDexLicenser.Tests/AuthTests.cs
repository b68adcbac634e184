/*
 * Tests Auth's bookkeeping. It covers limitation consumptions shared between fd ids, missing
 * limitations that count only within a cooldown in minutes, and logout. Each test feeds a sequence
 * of calls and checks what removal gives back.
 */
using Xunit;

using PribeDex.Licenser.Models;

namespace PribeDexLicenser.Tests;

public class AuthTests
{
    /// <summary>
    /// Every Seat carries the same limitation id; only the transaction id differs.
    /// </summary>
    private static NewLimitationConsumption Seat(Guid transactionId) => new("Seat", Guid.Parse("11111111-1111-1111-1111-111111111111"), transactionId);

    [Fact]
    public void A_limitation_shared_by_fd_ids_is_given_back_with_the_last_one()
    {
        var auth = new Auth();
        var first = Guid.NewGuid();
        auth.AddLimitationConsumptions(new[] { Seat(first) }, "fd1");
        // fd2's Seat does not replace fd1's consumption; fd2 joins it.
        auth.AddLimitationConsumptions(new[] { Seat(Guid.NewGuid()) }, "fd2");

        // fd1 gets nothing back while fd2 still holds the Seat; the last holder receives the first
        // transaction.
        Assert.Empty(auth.RemoveLimitationConsumptions("fd1"));
        var removed = Assert.Single(auth.RemoveLimitationConsumptions("fd2"));
        Assert.Equal(first, removed.TransactionId);
        Assert.Empty(auth.GetConsumedLimitationNames());
    }

    [Fact]
    public void Consumed_limitations_join_an_fd_id_only_when_all_are_held()
    {
        var auth = new Auth();
        auth.AddLimitationConsumptions(new[] { Seat(Guid.NewGuid()) }, "fd1");

        // Export is not held, so fd2 is refused and does not join; removing fd2 later gives
        // nothing.
        Assert.False(auth.CheckConsumedLimitations(new[] { "Seat", "Export" }, "fd2"));
        Assert.True(auth.CheckConsumedLimitations(new[] { "Seat" }, "fd3"));

        Assert.Empty(auth.RemoveLimitationConsumptions("fd1"));
        Assert.Empty(auth.RemoveLimitationConsumptions("fd2"));
        // fd3 joined the Seat, so once fd1 is gone fd3 is the last holder and gets it.
        Assert.Single(auth.RemoveLimitationConsumptions("fd3"));
    }

    [Fact]
    public void Missing_limitations_count_within_the_cooldown_until_consumed()
    {
        var auth = new Auth();
        auth.AddMissingLimitations(new[] { "Seat", "Export" });

        // Within a 5-minute cooldown Seat counts as missing; with a cooldown of 0 it does not, and
        // "Print" was never added.
        Assert.True(auth.HasMissingLimitations(new[] { "Seat" }, 5));
        Assert.False(auth.HasMissingLimitations(new[] { "Seat" }, 0));
        Assert.False(auth.HasMissingLimitations(new[] { "Print" }, 5));

        auth.AddLimitationConsumptions(new[] { Seat(Guid.NewGuid()) }, "fd1");
        // Consuming Seat clears it from the missing list, while Export stays.
        Assert.False(auth.HasMissingLimitations(new[] { "Seat" }, 5));
        Assert.True(auth.HasMissingLimitations(new[] { "Export" }, 5));
    }

    [Fact]
    public void Logout_forgets_the_user_and_the_bookkeeping()
    {
        var auth = new Auth();
        auth.SetUserId("user-1");
        auth.AddLimitationConsumptions(new[] { Seat(Guid.NewGuid()) }, "fd1");
        auth.AddMissingLimitations(new[] { "Export" });

        auth.Logout();

        Assert.False(auth.IsLoggedIn);
        Assert.Null(auth.UserId);
        Assert.Empty(auth.RemoveAllLimitationConsumptions());
        Assert.False(auth.HasMissingLimitations(new[] { "Export" }, 5));
    }
}
