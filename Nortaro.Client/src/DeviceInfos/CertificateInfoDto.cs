using System;

namespace Nortaro.Client.DeviceInfos
{
    /// <summary>
    /// One certificate of the chain of trust of an HTTPS connection to the server.
    /// </summary>
    public class CertificateInfoDto
    {
        public string Subject { get; set; }
        public string Issuer { get; set; }
        public string Thumbprint { get; set; }
        public DateTime NotAfter { get; set; }
    }
}
