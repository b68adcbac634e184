/*
 * Outcome of one limitation consumption in a license check; NortaroService stores Guid.Empty for
 * missing ids and sets Success true.
 */
namespace LicenseSystemLibrary.Desktop.Models
{
    public class LimitationResult        
    {
        public Guid LimitationId { get; set; }
        public string LimitationName { get; set; }
        public Guid CurrentUserTransactionId { get; set; }
        public bool Success { get; set; }
    }
}
