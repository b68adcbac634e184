/*
 * Returned when consumptions are created: status, message and the consumed limitations, whose list
 * starts empty rather than null.
 */
namespace LicenseSystemLibrary.Desktop.Models
{
    public class LimitationConsumptionResultDto
    {
        public int StatusCode { get; set; }
        public string Message { get; set; }
        public List<LimitationConsumption> LimitationConsumptions { get; set; } = [];

    }
}
