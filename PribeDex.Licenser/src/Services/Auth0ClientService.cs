/*
 * Signs a user in against Auth0 for a WPF desktop app, either silently by exchanging a stored
 * refresh token or interactively through a sign-in window that hosts WebView2. Each operation
 * builds a fresh Auth0Client whose browser is CustomBrowser, which creates the window on the
 * dispatcher thread, watches navigations for the end URL and completes a task with the redirect
 * URI or a cancel result. Both login methods return the access token plus the "sub" claim as user
 * id, or null on any error, and refresh tokens persist through IEncryptedStorage until logout
 * clears them.
 */
using Auth0.OidcClient;

using Duende.IdentityModel.OidcClient;
using Duende.IdentityModel.OidcClient.Browser;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Threading;
using System.IdentityModel.Tokens.Jwt;

using Microsoft.Web.WebView2.Wpf;

namespace PribeDex.Licenser.Services
{
    public class Auth0ClientService : IAuthorizationClientService
    {
        private IEncryptedStorage encryptedStorage;

        public Auth0ClientService(IEncryptedStorage encryptedStorage)
        {
            this.encryptedStorage = encryptedStorage;
        }

        /// <summary>
        /// A new client and browser are built on every call, so no client state is shared between
        /// refresh, login and logout; domain and client id are decrypted from storage each time.
        /// </summary>
        private Auth0Client GetClient()
        {
            CustomBrowser browser = new CustomBrowser();
            return new Auth0Client(new Auth0ClientOptions()
            {
                Browser = browser,
                Domain = encryptedStorage.AES_Decrypt(""),
                ClientId = encryptedStorage.AES_Decrypt(""),
                Scope = "openid profile offline_access"
            });
        }

        private Dictionary<string, string> GetExtraParameters()
        { 
            // The audience selects the API the access token is issued for, and prompt=login makes
            // the server show its login screen even when a session already exists.
            return new Dictionary<string, string>()
            {
                { "audience", encryptedStorage.AES_Decrypt("") },
                { "prompt", "login" }
            };
        }

        public async Task<CommonLoginResult> SilentLoginAsync()
        {
            try
            {
                var refreshToken = encryptedStorage.LoadRefreshToken();
                // With no stored token a silent login cannot happen, so null is returned without
                // contacting the server.
                if (string.IsNullOrEmpty(refreshToken))
                {
                    return null;
                }

                var client = GetClient();
                var result = await client.RefreshTokenAsync(refreshToken);

                if (result.IsError)
                {
                    return null;
                }

                // Access token læses for at finde brugerens id
                var tokenHandler = new JwtSecurityTokenHandler();
                // ReadJwtToken only parses the token and does not check its signature; it is used
                // solely to read the "sub" claim.
                var jwtToken = tokenHandler.ReadJwtToken(result.AccessToken);
                var userId = jwtToken.Claims.FirstOrDefault(c => c.Type == "sub")?.Value;
                // When the server sends no new refresh token, the old one is kept, so storage is
                // never overwritten with an empty value.
                var newRefreshToken = !string.IsNullOrEmpty(result.RefreshToken) ? result.RefreshToken : refreshToken;

                if (string.IsNullOrEmpty(userId))
                { return null; }

                // The token is stored only after a user id was found, so a refresh that yields no
                // user leaves storage unchanged.
                encryptedStorage.SaveRefreshToken(newRefreshToken);

                return new CommonLoginResult
                {
                    UserId = userId,
                    AccessToken = result.AccessToken
                };
            }
            catch (Exception)
            {
                // Any exception, such as a network or token parsing failure, ends as null, the
                // same result as a refused refresh.
                return null;
            }
        }

        public async Task<CommonLoginResult> LoginAsync(CancellationToken cancellationToken)
        {
            try
            {
                var client = GetClient();
                var extraParameters = GetExtraParameters();

                var result = await client.LoginAsync(extraParameters, cancellationToken);
                if (result.IsError)
                {
                    return null;
                }

                // The refresh token is stored before the user id is checked, so it stays saved
                // even when null is returned below.
                encryptedStorage.SaveRefreshToken(result.RefreshToken);

                // Here the user id comes from the claims the client puts on result.User rather
                // than from parsing the access token.
                var userId = result.User.Claims.FirstOrDefault(c => c.Type == "sub")?.Value;

                if (string.IsNullOrEmpty(userId)) { return null; }

                return new CommonLoginResult
                {
                    AccessToken = result.AccessToken,
                    UserId = userId
                };
            }
            catch (Exception)
            {
                return null;
            }
        }

        public async Task LogoutAsync()
        {
            var client = GetClient();
            // Storage is cleared before the remote logout, so the stored token is gone even if
            // LogoutAsync throws; exceptions are not caught here.
            encryptedStorage.ClearRefreshToken();
            await client.LogoutAsync();
        }
    }

    public class CustomBrowser : IBrowser
    {
        public Task<BrowserResult> InvokeAsync(BrowserOptions options, CancellationToken cancellationToken = default)
        {
            // RunContinuationsAsynchronously keeps the awaiting code from running inline inside
            // the WPF event handlers that complete this task.
            var tcs = new TaskCompletionSource<BrowserResult>(TaskCreationOptions.RunContinuationsAsynchronously);

            // All window access must occur on WPF application's main thread
            Window window = null;
            var ctr = default(CancellationTokenRegistration);

            // Hook up cancellation request from the caller
            if (cancellationToken.CanBeCanceled)
            {
                // The cancellation callback can run on any thread, so it marshals to the
                // dispatcher; TrySetResult is used because navigation or the Closed handler may
                // already have completed the task.
                ctr = cancellationToken.Register(() =>
                {
                    Application.Current?.Dispatcher?.BeginInvoke(new Action(() =>
                    {
                        tcs.TrySetResult(new BrowserResult() { ResultType = BrowserResultType.UserCancel });
                        window?.Close();
                    }));
                });
            }

            // Invoke is synchronous, so window is assigned and shown before this method returns
            // its task.
            Application.Current.Dispatcher.Invoke(() =>
            {
                window = new Window
                {
                    // Window starts off screen and is centered once the page has loaded.
                    Width = 1200, Height = 800,
                    Title = "Sign In",
                    WindowStartupLocation = WindowStartupLocation.Manual,
                    Left = -20000, Top = -20000,
                    ShowInTaskbar = true
                };

                var webview = new WebView2();
                window.Content = webview;

                webview.NavigationCompleted += (s, e) =>
                {
                    // The window is centred in the work area on each successful load while still
                    // pending; for a 1920-wide work area at left 0, Left becomes (1920 - 1200) / 2
                    // = 360.
                    if (e.IsSuccess && !tcs.Task.IsCompleted && !cancellationToken.IsCancellationRequested)
                    {
                        var workArea = SystemParameters.WorkArea;
                        window.Left = ((workArea.Width - window.Width) / 2) + workArea.Left;
                        window.Top = ((workArea.Height - window.Height) / 2) + workArea.Top;
                    }
                };

                webview.NavigationStarting += (s, e) =>
                {
                    if (cancellationToken.IsCancellationRequested)
                    {
                        e.Cancel = true;
                        return;
                    }

                    // The redirect to the end URL is cancelled so WebView2 never loads it; the
                    // full URI carries the authorization response, and opacity 0 hides the window
                    // before it closes.
                    if (e.Uri.StartsWith(options.EndUrl))
                    {
                        e.Cancel = true;
                        window.Opacity = 0;
                        tcs.SetResult(new BrowserResult() { ResultType = BrowserResultType.Success, Response = e.Uri });
                        window.Close();
                    }
                };

                // Closing the window by any other path reports UserCancel to the client.
                window.Closed += (s, e) =>
                {
                    // Browser has been closed - WPF window is used, and user has closed it. 
                    if (!tcs.Task.IsCompleted)
                    {
                        tcs.SetResult(new BrowserResult() { ResultType = BrowserResultType.UserCancel });
                    }
                };

                window.Show();
                window.Topmost = true;
                webview.Source = new Uri(options.StartUrl);
            });

            // Unhook cancellation, after Task is cancelled, or user aborts task in WPF.
            return tcs.Task.ContinueWith(t =>
            {
                // The registration is released once the task finishes, whatever the outcome;
                // ExecuteSynchronously runs this on the completing thread.
                ctr.Dispose();
                return t.Result;
            },
            CancellationToken.None,
            TaskContinuationOptions.ExecuteSynchronously,
            TaskScheduler.Default);
        }
    }

	public class CommonLoginResult
	{
		public string AccessToken { get; set; }
		public string UserId { get; set; }
	}
}
