/*
 * One created limitation consumption; all three values are nullable, and NortaroService maps
 * missing ids to Guid.Empty.
 */
namespace LicenseSystemLibrary.Desktop.Models
{
    public class LimitationConsumption
    {
        public Guid? LimitationId { get; set; }
        public string? LimitationName { get; set; }
        public Guid? CurrentUserTransactionId { get; set; }
    }
}
