using System.Collections.Generic;

namespace PribeDex.Licenser.Models
{
    /// <summary>
    /// A message from the main program: Command is "login", "check", "release" or "logout"; FdId,
    /// Features and Limitations belong to "check" and "release".
    /// </summary>
    public sealed record PipeRequest(string Command, string FdId, List<string> Features, List<string> Limitations);

    /// <summary>
    /// The licenser's answer to one PipeRequest; StatusCode follows HTTP codes.
    /// </summary>
    public sealed record PipeResponse(bool Success, int StatusCode, string Message);
}
