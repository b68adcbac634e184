// Stand-in for Auth0.OidcClient (the sign-in service's OpenID Connect client for desktop programs),
// which no package registry serves. Only the members that PribeDex.Licenser calls. Each call hands
// on to Duende's OidcClient with authority https://{Domain}; nothing is answered here.
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

using Duende.IdentityModel.Client;
using Duende.IdentityModel.OidcClient;
using Duende.IdentityModel.OidcClient.Browser;
using Duende.IdentityModel.OidcClient.Results;

namespace Auth0.OidcClient
{
    public class Auth0ClientOptions
    {
        public string Domain { get; set; }
        public string ClientId { get; set; }
        public string Scope { get; set; }
        public IBrowser Browser { get; set; }
    }

    public class Auth0Client
    {
        private readonly Duende.IdentityModel.OidcClient.OidcClient _oidcClient;

        public Auth0Client(Auth0ClientOptions options)
        {
            _oidcClient = new Duende.IdentityModel.OidcClient.OidcClient(new OidcClientOptions
            {
                Authority = $"https://{options.Domain}",
                ClientId = options.ClientId,
                Scope = options.Scope,
                Browser = options.Browser,
                RedirectUri = $"https://{options.Domain}/callback",
                PostLogoutRedirectUri = $"https://{options.Domain}/callback"
            });
        }

        public Task<LoginResult> LoginAsync(Dictionary<string, string> extraParameters, CancellationToken cancellationToken)
        {
            return _oidcClient.LoginAsync(new LoginRequest { FrontChannelExtraParameters = new Parameters(extraParameters) }, cancellationToken);
        }

        public Task<RefreshTokenResult> RefreshTokenAsync(string refreshToken)
        {
            return _oidcClient.RefreshTokenAsync(refreshToken);
        }

        public Task<LogoutResult> LogoutAsync()
        {
            return _oidcClient.LogoutAsync(new LogoutRequest());
        }
    }
}
