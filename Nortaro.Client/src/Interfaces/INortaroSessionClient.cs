namespace Nortaro.Client.Interfaces
{
    /// <summary>
    /// The session kept for offline use when it was opened through the provisioning client.
    /// </summary>
    public interface INortaroSessionClient
    {
        /// <summary>
        /// False when no session is kept or its signature does not hold under the signature
        /// validation mode.
        /// </summary>
        bool TryGetSessionStatus(out SessionRequestDto sessionRequest, out SessionStatusDto sessionStatus);
    }
}
