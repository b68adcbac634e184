/*
 * Exception type that only passes its message to the base Exception.
 */
using System;

namespace LicenseSystemLibrary.Desktop;

public class AvailableLicenseNotFoundException : Exception
{
    public AvailableLicenseNotFoundException(string message) : base(message)
    {
    }
}
