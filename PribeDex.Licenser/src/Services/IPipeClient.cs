using System.Threading.Tasks;

namespace PribeDex.Licenser.Services
{
    public interface IPipeClient
    {
        /// <summary>
        /// Connects to the main program's pipe and answers its messages until the pipe closes.
        /// </summary>
        Task RunAsync();
    }
}
