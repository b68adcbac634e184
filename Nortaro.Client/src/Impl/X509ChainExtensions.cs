/*
 * Reads each element of an X509 chain into a CertificateInfoDto with subject, issuer, thumbprint
 * and expiry, and keeps the chain's element order.
 */
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using Nortaro.Client.DeviceInfos;

namespace Nortaro.Client.Impl
{
    internal static class X509ChainExtensions
    {
        /// <summary>
        /// The certificates of the chain, from the server's own to the root.
        /// </summary>
        public static IEnumerable<CertificateInfoDto> ChainOfTrustInfos(this X509Chain chain)
        {
            // ToList runs the projection during this call, so the result holds the values read
            // now. An empty chain gives an empty list.
            return chain.ChainElements.Select(e => new CertificateInfoDto
            {
                Subject = e.Certificate.Subject,
                Issuer = e.Certificate.Issuer,
                Thumbprint = e.Certificate.Thumbprint,
                NotAfter = e.Certificate.NotAfter
            }).ToList();
        }
    }
}
