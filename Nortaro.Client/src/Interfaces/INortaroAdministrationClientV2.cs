/*
 * Declares the custom-list operations of the administration facet. Each comes in a pair, with and
 * without a CancellationToken. Results come wrapped in ApiResponse, and the add, update, patch and
 * get calls carry a CustomListDto.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Nortaro.Client.Interfaces
{
    /// <summary>
    /// Custom lists of the ISV.
    /// </summary>
    public interface INortaroAdministrationClientV2
    {
        Task<ApiResponse<ICollection<CustomListDto>>> GetAllCustomListsAsync();
        Task<ApiResponse<ICollection<CustomListDto>>> GetAllCustomListsAsync(CancellationToken cancellationToken);
        Task<ApiResponse<CustomListDto>> AddCustomListAsync(CustomListDto custom_list);
        Task<ApiResponse<CustomListDto>> AddCustomListAsync(CustomListDto custom_list, CancellationToken cancellationToken);
        Task<ApiResponse<CustomListDto>> UpdateCustomListAsync(CustomListDto custom_list);
        Task<ApiResponse<CustomListDto>> UpdateCustomListAsync(CustomListDto custom_list, CancellationToken cancellationToken);
        Task<ApiResponse<CustomListDto>> PatchCustomListAsync(CustomListDto custom_list);
        Task<ApiResponse<CustomListDto>> PatchCustomListAsync(CustomListDto custom_list, CancellationToken cancellationToken);
        Task<ApiResponse<CustomListDto>> GetCustomListAsync(Guid custom_list_id);
        Task<ApiResponse<CustomListDto>> GetCustomListAsync(Guid custom_list_id, CancellationToken cancellationToken);
        /// <summary>
        /// These are the only members here that take an ISV id as an argument, and the only ones
        /// that return an ApiResponse without a result.
        /// </summary>
        Task<ApiResponse> DeleteCustomListAsync(Guid isv_id, Guid custom_list_id);
        Task<ApiResponse> DeleteCustomListAsync(Guid isv_id, Guid custom_list_id, CancellationToken cancellationToken);
    }
}
