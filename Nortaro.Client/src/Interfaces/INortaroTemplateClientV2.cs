/*
 * Declares an asynchronous client contract for template operations: adding, cloning, deleting,
 * updating and fetching a template, reading its history, and listing templates by product. Each
 * operation has an overload without a CancellationToken and one with it, and every result is
 * wrapped in ApiResponse.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Nortaro.Client.Interfaces
{
    public interface INortaroTemplateClientV2
    {
        Task<ApiResponse<TemplateDto>> AddTemplateAsync(TemplateDto template);
        Task<ApiResponse<TemplateDto>> AddTemplateAsync(TemplateDto template, CancellationToken cancellationToken);
        Task<ApiResponse<TemplateDto>> CloneTemplateAsync(Guid template_id);
        Task<ApiResponse<TemplateDto>> CloneTemplateAsync(Guid template_id, CancellationToken cancellationToken);
        /// <summary>
        /// Takes a second id, new_template_id, besides the one being deleted, and still returns a
        /// TemplateDto rather than an empty response.
        /// </summary>
        Task<ApiResponse<TemplateDto>> DeleteTemplateAsync(Guid template_id, Guid new_template_id);
        Task<ApiResponse<TemplateDto>> DeleteTemplateAsync(Guid template_id, Guid new_template_id, CancellationToken cancellationToken);
        Task<ApiResponse<TemplateDto>> UpdateTemplateAsync(TemplateDto template);
        Task<ApiResponse<TemplateDto>> UpdateTemplateAsync(TemplateDto template, CancellationToken cancellationToken);
        Task<ApiResponse<TemplateDto>> GetTemplateAsync(Guid template_id);
        Task<ApiResponse<TemplateDto>> GetTemplateAsync(Guid template_id, CancellationToken cancellationToken);
        Task<ApiResponse<ICollection<HistoryDto>>> GetTemplateHistoryAsync(Guid template_id);
        Task<ApiResponse<ICollection<HistoryDto>>> GetTemplateHistoryAsync(Guid template_id, CancellationToken cancellationToken);
        Task<ApiResponse<ICollection<TemplateDto>>> GetAllTemplatesAsync(Guid product_id);
        Task<ApiResponse<ICollection<TemplateDto>>> GetAllTemplatesAsync(Guid product_id, CancellationToken cancellationToken);
        /// <summary>
        /// Same listing as the product-only overloads but with an extra name argument; the contract
        /// does not say how the name narrows the result.
        /// </summary>
        Task<ApiResponse<ICollection<TemplateDto>>> GetAllTemplatesAsync(Guid product_id, string name);
        Task<ApiResponse<ICollection<TemplateDto>>> GetAllTemplatesAsync(Guid product_id, string name, CancellationToken cancellationToken);
    }
}
