/*
 * Wraps the template calls of the proxy for the ISV id fixed at construction. Each operation has
 * an overload without a token that forwards CancellationToken.None, and a token overload that runs
 * the proxy call with the stored ISV id through ExecuteFunction. Failures therefore return as an
 * ApiResponse with status code and message rather than as an exception. GetAllTemplatesAsync has
 * four overloads, and all of them end in the one that takes both name and token.
 */
using Nortaro.Client.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Nortaro.Client.Implementation
{
    /// <summary>
    /// Client for the license templates of the ISV given at construction.
    /// </summary>
    internal class NortaroTemplateClientV2 : NortaroControllerClientBase, INortaroTemplateClientV2
    {
        /// <summary>
        /// The ISV id given here is sent with every template call of this instance.
        /// </summary>
        public NortaroTemplateClientV2(Guid isvId, IApiProxiesV2 nortaroApiProxy) : base(isvId, nortaroApiProxy) { }

        public Task<ApiResponse<TemplateDto>> AddTemplateAsync(TemplateDto template)
            => AddTemplateAsync(template, CancellationToken.None);

        public async Task<ApiResponse<TemplateDto>> AddTemplateAsync(TemplateDto template, CancellationToken cancellationToken)
            => await ExecuteFunction<TemplateDto, BaseErrorResponse>(() => _nortaroApiProxy.AddTemplateAsync(_isvId, template, cancellationToken));

        /// <summary>
        /// Only the template id is passed in; the ISV id comes from the instance.
        /// </summary>
        public Task<ApiResponse<TemplateDto>> CloneTemplateAsync(Guid template_id)
            => CloneTemplateAsync(template_id, CancellationToken.None);

        public async Task<ApiResponse<TemplateDto>> CloneTemplateAsync(Guid template_id, CancellationToken cancellationToken)
            => await ExecuteFunction<TemplateDto, BaseErrorResponse>(() => _nortaroApiProxy.CloneTemplateAsync(_isvId, template_id, cancellationToken));

        public Task<ApiResponse<TemplateDto>> DeleteTemplateAsync(Guid template_id, Guid new_template_id)
            => DeleteTemplateAsync(template_id, new_template_id, CancellationToken.None);

        /// <summary>
        /// Both template ids go to the proxy in this order, after the ISV id. Swapping them changes
        /// which id the server receives in which place.
        /// </summary>
        public async Task<ApiResponse<TemplateDto>> DeleteTemplateAsync(Guid template_id, Guid new_template_id, CancellationToken cancellationToken)
            => await ExecuteFunction<TemplateDto, BaseErrorResponse>(() => _nortaroApiProxy.DeleteTemplateAsync(_isvId, template_id, new_template_id, cancellationToken));

        public Task<ApiResponse<TemplateDto>> UpdateTemplateAsync(TemplateDto template)
            => UpdateTemplateAsync(template, CancellationToken.None);

        public async Task<ApiResponse<TemplateDto>> UpdateTemplateAsync(TemplateDto template, CancellationToken cancellationToken)
            => await ExecuteFunction<TemplateDto, BaseErrorResponse>(() => _nortaroApiProxy.UpdateTemplateAsync(_isvId, template, cancellationToken));

        public Task<ApiResponse<TemplateDto>> GetTemplateAsync(Guid template_id)
            => GetTemplateAsync(template_id, CancellationToken.None);

        public async Task<ApiResponse<TemplateDto>> GetTemplateAsync(Guid template_id, CancellationToken cancellationToken)
            => await ExecuteFunction<TemplateDto, BaseErrorResponse>(() => _nortaroApiProxy.GetTemplateAsync(_isvId, template_id, cancellationToken));

        public Task<ApiResponse<ICollection<HistoryDto>>> GetTemplateHistoryAsync(Guid template_id)
            => GetTemplateHistoryAsync(template_id, CancellationToken.None);

        /// <summary>
        /// The result is a collection of HistoryDto. On failure Result stays null and StatusCode
        /// tells why.
        /// </summary>
        public async Task<ApiResponse<ICollection<HistoryDto>>> GetTemplateHistoryAsync(Guid template_id, CancellationToken cancellationToken)
            => await ExecuteFunction<ICollection<HistoryDto>, BaseErrorResponse>(() => _nortaroApiProxy.GetTemplateHistoryAsync(_isvId, template_id, cancellationToken));

        /// <summary>
        /// With no name filter, this passes null as the name together with CancellationToken.None.
        /// </summary>
        public Task<ApiResponse<ICollection<TemplateDto>>> GetAllTemplatesAsync(Guid product_id)
            => GetAllTemplatesAsync(product_id, null, CancellationToken.None);

        public Task<ApiResponse<ICollection<TemplateDto>>> GetAllTemplatesAsync(Guid product_id, CancellationToken cancellationToken)
            => GetAllTemplatesAsync(product_id, null, cancellationToken);

        /// <summary>
        /// Passes the given name with CancellationToken.None. A null name behaves like the overload
        /// without one.
        /// </summary>
        public Task<ApiResponse<ICollection<TemplateDto>>> GetAllTemplatesAsync(Guid product_id, string name)
            => GetAllTemplatesAsync(product_id, name, CancellationToken.None);

        /// <summary>
        /// The name is handed to the proxy as given, null included.
        /// </summary>
        public async Task<ApiResponse<ICollection<TemplateDto>>> GetAllTemplatesAsync(Guid product_id, string name, CancellationToken cancellationToken)
            => await ExecuteFunction<ICollection<TemplateDto>, BaseErrorResponse>(() => _nortaroApiProxy.GetAllTemplatesAsync(_isvId, product_id, name, cancellationToken));
    }
}
