/*
 * Exception type carrying a message, thrown by ClientManager on activation error 1003.
 */
using System;

namespace LicenseSystemLibrary.Desktop;

public class InvalidSoftwareVersionException : Exception
{
    public InvalidSoftwareVersionException(string message) : base(message)
    {
    }
}
