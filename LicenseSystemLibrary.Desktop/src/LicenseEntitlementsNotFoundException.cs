/*
 * Exception type that only passes its message to the base Exception.
 */
using System;

namespace LicenseSystemLibrary.Desktop;

public class LicenseEntitlementsNotFoundException : Exception
{
    public LicenseEntitlementsNotFoundException(string message) : base(message)
    {
    }
}
