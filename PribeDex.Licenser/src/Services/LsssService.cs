using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Threading.Tasks;

using LicenseSystemLibrary.Desktop.Models;

namespace PribeDex.Licenser.Services
{
    public class LsssService : ILsssService
    {
        private readonly HttpClient httpClient;

        public LsssService(HttpClient httpClient)
        {
            this.httpClient = httpClient;
        }

        /// <summary>
        /// Fetches the licence settings of the user whose access token is given, as JSON from
        /// "nortaro-settings" under the client's base address.
        /// </summary>
        public async Task<NortaroSettings> GetNortaroSettingsAsync(string accessToken)
        {
            using var request = new HttpRequestMessage(HttpMethod.Get, "nortaro-settings");
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);

            using HttpResponseMessage response = await httpClient.SendAsync(request);
            response.EnsureSuccessStatusCode();

            return await response.Content.ReadFromJsonAsync<NortaroSettings>();
        }
    }
}
