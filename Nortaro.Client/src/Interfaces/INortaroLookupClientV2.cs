using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Nortaro.Client.Interfaces
{
    /// <summary>
    /// Lookup contract for turning identifying numbers into Guids the other clients accept. License
    /// lookup can match several licenses and so returns a collection of Guids, which may be empty
    /// when nothing matches. Customer and product lookup each return a single Guid, which leaves no
    /// way in this signature to report more than one match. Like the license client, every member
    /// has a paired overload that takes a CancellationToken, and each result comes wrapped in
    /// ApiResponse rather than as a bare value.
    /// </summary>
    public interface INortaroLookupClientV2
    {
        /// <summary>
        /// Lookup for licenses in the NORTARO system by license number, serial number, vin number, EAN or PZN for default, RW or external templates names with any identificatoin number.
        /// <para>Eg. Driver1, Driver2, Driver3</para>
        /// </summary>
        /// <param name="lookupDto"></param>
        /// <returns></returns>
        Task<ApiResponse<ICollection<Guid>>> LookupLicensesAsync(LookupDto lookupDto);

        /// <summary>
        /// Lookup for licenses in the NORTARO system by license number, serial number, vin number, EAN or PZN for default, RW or external templates names with any identificatoin number.
        /// <para>Eg. Driver1, Driver2, Driver3</para>
        /// </summary>
        /// <param name="lookupDto"></param>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <returns></returns>
        Task<ApiResponse<ICollection<Guid>>> LookupLicensesAsync(LookupDto lookupDto, CancellationToken cancellationToken);


        /// <summary>
        /// Lookup for a customer in the NORTARO system by his/her custom number or RW template  "ID".
        /// </summary>
        /// <param name="lookupDto"></param>
        /// <returns></returns>
        Task<ApiResponse<Guid>> LookupCustomerAsync(LookupCustomerDto lookupDto);

        /// <summary>
        /// Lookup for a customer in the NORTARO system by his/her custom number or RW template  "ID".
        /// </summary>
        /// <param name="lookupDto"></param>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <returns></returns>
        Task<ApiResponse<Guid>> LookupCustomerAsync(LookupCustomerDto lookupDto, CancellationToken cancellationToken);


        /// <summary>
        /// Lookup for a product in the NORTARO system by custom number or RW template  "ID".
        /// </summary>
        /// <param name="lookupDto"></param>
        /// <returns></returns>
        Task<ApiResponse<Guid>> LookupProductAsync(LookupProductDto lookupDto);

        /// <summary>
        /// Lookup for a product in the NORTARO system by custom number or RW template  "ID".
        /// </summary>
        /// <param name="lookupDto"></param>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <returns></returns>
        Task<ApiResponse<Guid>> LookupProductAsync(LookupProductDto lookupDto, CancellationToken cancellationToken);
    }
}
