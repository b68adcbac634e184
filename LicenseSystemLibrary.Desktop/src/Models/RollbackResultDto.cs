/*
 * Result of rolling back a consumption: the rolled-back consumption if any, with status code and
 * message.
 */
using Nortaro.Client;

namespace LicenseSystemLibrary.Desktop.Models
{
    public class RollbackResultDto
    {
        public ConsumptionDto? Consumption { get; set; }
        public int StatusCode { get; set; }
        public string Message { get; set; }
    }
}
