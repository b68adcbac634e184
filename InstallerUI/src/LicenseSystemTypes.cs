namespace InstallerUI
{
    /// <summary>
    /// The licence system the installed product uses; Install_LicenseSystem is "1" for Nortaro.
    /// </summary>
    public enum LicenseSystemTypes
    {
        FlexLM,
        Nortaro
    }
}
