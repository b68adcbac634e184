/*
 * Exception type that only passes its message to the base Exception.
 */
using System;

namespace LicenseSystemLibrary.Desktop
{
    public class TransientApiResponseException : Exception
    {
        public TransientApiResponseException(string message) : base(message)
        {
        }
    }
}
