namespace InstallerUI
{
    /// <summary>
    /// The installer's state: Initializing until detection ends, then one of the Detected values,
    /// Applying while the engine applies the plan, and Applied, Failed or WaitingForReboot.
    /// </summary>
    public enum InstallationStatus
    {
        Initializing,
        DetectedAbsent,
        DetectedPresent,
        DetectedNewer,
        Applying,
        Applied,
        Failed,
        WaitingForReboot
    }
}
