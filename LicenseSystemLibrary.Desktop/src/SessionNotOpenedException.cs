/*
 * Exception type that only passes its message to the base Exception.
 */
using System;

namespace LicenseSystemLibrary.Desktop;

public class SessionNotOpenedException : Exception
{
    public SessionNotOpenedException(string message) : base(message)
    {
    }
}
