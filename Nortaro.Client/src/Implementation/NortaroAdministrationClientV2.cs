/*
 * Exposes custom-list administration calls for one ISV. Each operation comes as a pair. The
 * overload without a token forwards to the one taking a CancellationToken, passing
 * CancellationToken.None. That overload wraps the matching proxy call in a lambda and hands it to
 * the base class's ExecuteFunction, whose result is returned as the ApiResponse. Every call except
 * delete uses the stored _isvId, and delete takes the ISV id as an argument.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Nortaro.Client.Interfaces;

namespace Nortaro.Client.Implementation
{
    internal class NortaroAdministrationClientV2 : NortaroControllerClientBase, INortaroAdministrationClientV2
    {
        /// <inheritdoc />
        public NortaroAdministrationClientV2(Guid isvId, IApiProxiesV2 nortaroApiProxy) : base(isvId, nortaroApiProxy)
        {
        }

        #region Implementation

        /// <inheritdoc />
        public Task<ApiResponse<ICollection<CustomListDto>>> GetAllCustomListsAsync()
        {
            // With CancellationToken.None the request cannot be cancelled; each token-less
            // overload below follows this pattern.
            return GetAllCustomListsAsync(CancellationToken.None);
        }

        /// <inheritdoc />
        public async Task<ApiResponse<ICollection<CustomListDto>>> GetAllCustomListsAsync(CancellationToken cancellationToken)
        {
            // The lambda defers the proxy call so that it runs inside ExecuteFunction rather than
            // here, and BaseErrorResponse is the error type parameter used by every call in this
            // class.
            return await ExecuteFunction<ICollection<CustomListDto>, BaseErrorResponse>(
                () => _nortaroApiProxy.GetAllCustomListsAsync(_isvId, cancellationToken), null);
        }

        /// <inheritdoc />
        public Task<ApiResponse<CustomListDto>> AddCustomListAsync(CustomListDto custom_list)
        {
            // Returning the task without awaiting it skips an extra state machine, and exceptions
            // still surface when the caller awaits.
            return AddCustomListAsync(custom_list, CancellationToken.None);
        }

        /// <inheritdoc />
        public async Task<ApiResponse<CustomListDto>> AddCustomListAsync(CustomListDto custom_list, CancellationToken cancellationToken)
        {
            // The DTO is passed to the proxy as given, with no null check here.
            return await ExecuteFunction<CustomListDto, BaseErrorResponse>(
                () => _nortaroApiProxy.AddCustomListAsync(_isvId, custom_list, cancellationToken), null);
        }

        /// <inheritdoc />
        public Task<ApiResponse<CustomListDto>> UpdateCustomListAsync(CustomListDto custom_list)
        {
            return UpdateCustomListAsync(custom_list, CancellationToken.None);
        }

        /// <inheritdoc />
        public async Task<ApiResponse<CustomListDto>> UpdateCustomListAsync(CustomListDto custom_list, CancellationToken cancellationToken)
        {
            return await ExecuteFunction<CustomListDto, BaseErrorResponse>(
                () => _nortaroApiProxy.UpdateCustomListAsync(_isvId, custom_list, cancellationToken), null);
        }

        /// <inheritdoc />
        public Task<ApiResponse<CustomListDto>> PatchCustomListAsync(CustomListDto custom_list)
        {
            return PatchCustomListAsync(custom_list, CancellationToken.None);
        }

        /// <inheritdoc />
        public async Task<ApiResponse<CustomListDto>> PatchCustomListAsync(CustomListDto custom_list, CancellationToken cancellationToken)
        {
            return await ExecuteFunction<CustomListDto, BaseErrorResponse>(
                () => _nortaroApiProxy.PatchCustomListAsync(_isvId, custom_list, cancellationToken), null);
        }

        /// <inheritdoc />
        public Task<ApiResponse<CustomListDto>> GetCustomListAsync(Guid custom_list_id)
        {
            return GetCustomListAsync(custom_list_id, CancellationToken.None);
        }

        /// <inheritdoc />
        public async Task<ApiResponse<CustomListDto>> GetCustomListAsync(Guid custom_list_id, CancellationToken cancellationToken)
        {
            return await ExecuteFunction<CustomListDto, BaseErrorResponse>(
                () => _nortaroApiProxy.GetCustomListAsync(_isvId, custom_list_id, cancellationToken), null);
        }

        /// <inheritdoc />
        public Task<ApiResponse> DeleteCustomListAsync(Guid isv_id, Guid custom_list_id)
        {
            return DeleteCustomListAsync(isv_id, custom_list_id, CancellationToken.None);
        }

        /// <inheritdoc />
        public async Task<ApiResponse> DeleteCustomListAsync(Guid isv_id, Guid custom_list_id, CancellationToken cancellationToken)
        {
            // The non-generic ExecuteFunction overload is used because deletion returns no payload
            // and yields a plain ApiResponse. The isv_id argument is passed through in place of
            // the stored _isvId.
            return await ExecuteFunction<BaseErrorResponse>(
                () => _nortaroApiProxy.DeleteCustomListAsync(isv_id, custom_list_id, cancellationToken));
        }

        #endregion


    }
}
