using System;
using Nortaro.Client.Implementation;
using Nortaro.Client.Interfaces;

namespace Nortaro.Client
{
    public static class NortaroClientV2Factory
    {
        /// <summary>
        /// A client for the server at <paramref name="baseUrl"/> (its root, e.g.
        /// "https://host/"), for the ISV <paramref name="isvId"/>, that sends the provisioning key.
        /// </summary>
        public static INortaroClientV2 BuildClient(string baseUrl, Guid isvId, string provisioningKey)
        {
            return new NortaroClientV2(baseUrl, isvId, provisioningKey);
        }
    }
}
