/*
 * Exposes three v2 lookups (customer, licenses and product), each as a pair of overloads that
 * forward to the API proxy supplied at construction, always scoped by the ISV id held in the base
 * class. Each token-taking overload hands the proxy call to the inherited ExecuteFunction as a
 * lambda, with ErrorResultObjects as the error type argument, and returns the resulting
 * ApiResponse. The overloads without a token only delegate to their token-taking twins, so each
 * lookup's request logic lives in one place.
 */
using Nortaro.Client.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Nortaro.Client.Implementation
{
    /// <summary>
    ///   Client implementation for the v2 lookup endpoints. 
    /// </summary>
    internal class NortaroLookupClientV2 : NortaroControllerClientBase, INortaroLookupClientV2
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public NortaroLookupClientV2(Guid isvId, IApiProxiesV2 nortaroApiProxy) : base(isvId, nortaroApiProxy) { }

        /// <summary> 
        /// Lookup CustomerId for isv
        /// </summary>
        public Task<ApiResponse<Guid>> LookupCustomerAsync(LookupCustomerDto lookupDto)
        {
            // Passing CancellationToken.None means callers of this overload cannot cancel the
            // request, though the proxy still receives a token.
            return LookupCustomerAsync(lookupDto, CancellationToken.None);
        }

        /// <summary> 
        /// Lookup CustomerId for isv
        /// </summary>
        public async Task<ApiResponse<Guid>> LookupCustomerAsync(LookupCustomerDto lookupDto, CancellationToken cancellationToken)
            => await ExecuteFunction<Guid, ErrorResultObjects>(() => _nortaroApiProxy.LookupCustomerAsync(_isvId, lookupDto, cancellationToken));

        /// <summary> 
        /// Lookup licenses 
        /// </summary>
        public Task<ApiResponse<ICollection<Guid>>> LookupLicensesAsync(LookupDto lookupDto)
        {
            // Same delegation, but this lookup yields a collection of Guids instead of a single
            // id.
            return LookupLicensesAsync(lookupDto, CancellationToken.None);
        }

        /// <summary> 
        ///     Lookup licenses  
        /// </summary>
        public async Task<ApiResponse<ICollection<Guid>>> LookupLicensesAsync(LookupDto lookupDto, CancellationToken cancellationToken)
            => await ExecuteFunction<ICollection<Guid>, ErrorResultObjects>(() => _nortaroApiProxy.LookupLicensesAsync(_isvId, lookupDto, cancellationToken));

        /// <summary> 
        /// Lookup ProductId for isv
        /// </summary>
        public Task<ApiResponse<Guid>> LookupProductAsync(LookupProductDto lookupDto)
        {
            // Delegates with CancellationToken.None, leaving the product lookup's proxy call to
            // the overload below.
            return LookupProductAsync(lookupDto, CancellationToken.None);
        }

        /// <summary> 
        /// Lookup ProductId for isv
        /// </summary>
        public async Task<ApiResponse<Guid>> LookupProductAsync(LookupProductDto lookupDto, CancellationToken cancellationToken)
            => await ExecuteFunction<Guid, ErrorResultObjects>(() => _nortaroApiProxy.LookupProductAsync(_isvId, lookupDto, cancellationToken));

    }
}
