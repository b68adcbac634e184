/*
 * Starts a pipe client from a pipe name and crypto guid, or starts logout.
 */
using System.Threading.Tasks;

namespace PribeDex.Licenser.Services
{
    public interface IPipeManager
    {
        Task StartNewClient(string pipeName, string cryptoGuid);
        Task StartLogout();
    }
}
