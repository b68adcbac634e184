/*
 * Exception type that only passes its message to the base Exception.
 */
using System;

namespace LicenseSystemLibrary.Desktop;

public class LicenseNotActiveException : Exception
{
    public LicenseNotActiveException(string message) : base(message)
    {
    }
}
