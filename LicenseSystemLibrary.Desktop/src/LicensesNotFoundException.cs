/*
 * Exception type that only passes its message to the base Exception.
 */
using System;

namespace LicenseSystemLibrary.Desktop;

public class LicensesNotFoundException : Exception
{
    public LicensesNotFoundException(string message) : base(message)
    {
    }
}
