using System.Threading;
using System.Threading.Tasks;

namespace PribeDex.Licenser.Services
{
    /// <summary>
    /// Sign-in: each login gives null when it fails.
    /// </summary>
    public interface IAuthorizationClientService
    {
        Task<CommonLoginResult> SilentLoginAsync();
        Task<CommonLoginResult> LoginAsync(CancellationToken cancellationToken);
        Task LogoutAsync();
    }
}
