/*
 * Exception type carrying a message, thrown by HeartbeatManager on non-200 consumption responses.
 */
using System;

namespace LicenseSystemLibrary.Desktop;

public class ConsumptionHeartbeatException : Exception
{
    public ConsumptionHeartbeatException(string message) : base(message)
    {
    }
}
