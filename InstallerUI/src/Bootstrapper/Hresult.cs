namespace InstallerUI.Bootstrapper
{
    /// <summary>
    /// HRESULT values as the engine reports them in its status codes.
    /// </summary>
    public static class Hresult
    {
        /// <summary>
        /// HRESULT_FROM_WIN32(ERROR_CANCELLED): the engine's code for an operation the user cancelled.
        /// </summary>
        public const int E_CANCELLED = unchecked((int)0x800704C7);

        /// <summary>
        /// An HRESULT succeeds when its severity bit is clear, that is when it is not negative.
        /// </summary>
        public static bool Succeeded(int status)
        {
            return status >= 0;
        }
    }
}
