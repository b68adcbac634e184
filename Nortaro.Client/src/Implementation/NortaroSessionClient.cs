using Nortaro.Client.Interfaces;
using System;

namespace Nortaro.Client.Implementation
{
    /// <summary>
    /// Reads the session that the proxy kept when it was opened, checked like the offline license.
    /// </summary>
    internal class NortaroSessionClient : NortaroControllerClientBase, INortaroSessionClient
    {
        public NortaroSessionClient(Guid isvId, IApiProxiesV2 nortaroApiProxy) : base(isvId, nortaroApiProxy) { }

        public bool TryGetSessionStatus(out SessionRequestDto sessionRequest, out SessionStatusDto sessionStatus)
            => _nortaroApiProxy.TryGetSessionStatus(out sessionRequest, out sessionStatus);
    }
}
