/*
 * Exception type that only passes its message to the base Exception.
 */
using System;

namespace LicenseSystemLibrary.Desktop;

public class AllowedSessionsReachedException : Exception
{
    public AllowedSessionsReachedException(string message) : base(message)
    {
    }
}
