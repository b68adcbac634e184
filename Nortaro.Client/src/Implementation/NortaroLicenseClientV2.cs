/*
 * Forwards each license operation to an API proxy, scoped to a fixed ISV id, and returns the
 * proxy's outcome as an ApiResponse. It covers licenses, device assignments, user groups, users,
 * license types, tag assignments, history and consumption data. Every operation comes as a pair:
 * an overload without a CancellationToken that passes CancellationToken.None to the full overload,
 * and the full overload that hands a lambda around one proxy call to the base class's
 * ExecuteFunction. The only shared state is the ISV id and proxy held by the base class; they are
 * set once in the constructor and only read afterwards, so calls need no particular order. Each
 * proxy call puts _isvId first, and the other arguments are forwarded unchanged except where a
 * method supplies a fixed null.
 */
using Nortaro.Client.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Nortaro.Client.Implementation
{
    /// <summary>
    /// Adds no fields of its own; every member reads only the _isvId and _nortaroApiProxy inherited
    /// from NortaroControllerClientBase. The class is internal, so code outside the assembly
    /// reaches it only through INortaroLicenseClientV2.
    /// </summary>
    internal class NortaroLicenseClientV2 : NortaroControllerClientBase, INortaroLicenseClientV2
    {
        /// <summary>
        /// Both arguments go straight to the base class, which holds them as _isvId and
        /// _nortaroApiProxy for every method below.
        /// </summary>
        public NortaroLicenseClientV2(Guid isvId, IApiProxiesV2 nortaroApiProxy) : base(isvId, nortaroApiProxy)
        {
        }

        /// <summary>
        /// Overloads without a token return the task of the full overload directly rather than
        /// awaiting it. CancellationToken.None can never be cancelled, so these calls run until the
        /// proxy finishes or fails.
        /// </summary>
        public Task<ApiResponse<LicenseDto>> AddLicenseAsync(LicenseDto license)
        {
            return AddLicenseAsync(license, CancellationToken.None);
        }

        public async Task<ApiResponse<LicenseDto>> AddLicenseAsync(LicenseDto license, CancellationToken cancellationToken)
        {
            // The proxy call is wrapped in a lambda, so it runs only when ExecuteFunction invokes
            // it, not when this line is evaluated. The type arguments tell ExecuteFunction that a
            // success carries a LicenseDto and a failure is described by BaseErrorResponse. The
            // same pattern, with only the payload type changed, appears in every full overload
            // below.
            return await ExecuteFunction<LicenseDto, BaseErrorResponse>(() => _nortaroApiProxy.AddLicenseAsync(_isvId, license, cancellationToken));
        }

        public Task<ApiResponse<LicenseDto>> GetLicenseAsync(Guid license_id)
        {
            return GetLicenseAsync(license_id, CancellationToken.None);
        }

        public async Task<ApiResponse<LicenseDto>> GetLicenseAsync(Guid license_id, CancellationToken cancellationToken)
        {
            // The license is looked up by license_id together with _isvId, so the same id is
            // always asked for within this client's ISV.
            return await ExecuteFunction<LicenseDto, BaseErrorResponse>(() => _nortaroApiProxy.GetLicenseAsync(_isvId, license_id, cancellationToken));
        }

        public Task<ApiResponse<LicenseDto>> UpdateLicenseAsync(LicenseDto license)
        {
            return UpdateLicenseAsync(license, CancellationToken.None);
        }

        public async Task<ApiResponse<LicenseDto>> UpdateLicenseAsync(LicenseDto license, CancellationToken cancellationToken)
        {
            // Passes null for the proxy's nullable addTemplatePropertiesWhenMissing flag, so this
            // call is the same as the three-argument overload with the flag set to null. The proxy
            // takes the flag before the license, while these methods take the license first.
            return await ExecuteFunction<LicenseDto, BaseErrorResponse>(() => _nortaroApiProxy.UpdateLicenseAsync(_isvId, null, license, cancellationToken));
        }

        public Task<ApiResponse<LicenseDto>> UpdateLicenseAsync(LicenseDto license, bool? addTemplatePropertiesWhenMissing)
        {
            // A true, false or null flag is passed through unchanged. Only the full overload below
            // reorders it for the proxy.
            return UpdateLicenseAsync(license, addTemplatePropertiesWhenMissing, CancellationToken.None);
        }

        public async Task<ApiResponse<LicenseDto>> UpdateLicenseAsync(LicenseDto license, bool? addTemplatePropertiesWhenMissing, CancellationToken cancellationToken)
        {
            // Note the reordering: this method's signature is (license, flag, token), but the
            // proxy gets (_isvId, flag, license, token). Keep that order if either signature
            // changes, because the compiler cannot catch a swap between a LicenseDto and a bool?.
            return await ExecuteFunction<LicenseDto, BaseErrorResponse>(() => _nortaroApiProxy.UpdateLicenseAsync(_isvId, addTemplatePropertiesWhenMissing, license, cancellationToken));
        }

        public Task<ApiResponse<LicenseDto>> DeleteLicenseAsync(Guid license_id)
        {
            return DeleteLicenseAsync(license_id, CancellationToken.None);
        }

        public async Task<ApiResponse<LicenseDto>> DeleteLicenseAsync(Guid license_id, CancellationToken cancellationToken)
        {
            // The delete call returns a typed ApiResponse<LicenseDto> rather than the untyped
            // ApiResponse used by the consumption-balance reset and recalculation at the end of
            // the class.
            return await ExecuteFunction<LicenseDto, BaseErrorResponse>(() => _nortaroApiProxy.DeleteLicenseAsync(_isvId, license_id, cancellationToken));
        }

        public Task<ApiResponse<LicenseDto>> ToggleLicenseStateAsync(Guid license_id)
        {
            return ToggleLicenseStateAsync(license_id, CancellationToken.None);
        }

        public async Task<ApiResponse<LicenseDto>> ToggleLicenseStateAsync(Guid license_id, CancellationToken cancellationToken)
        {
            // Only the license id is sent. No target state is passed, so this method has no
            // control over which state the license ends up in.
            return await ExecuteFunction<LicenseDto, BaseErrorResponse>(() => _nortaroApiProxy.ToggleLicenseStateAsync(_isvId, license_id, cancellationToken));
        }

        public Task<ApiResponse<ICollection<SessionDto>>> GetOpenSessionsAsync(Guid license_id)
        {
            return GetOpenSessionsAsync(license_id, CancellationToken.None);
        }

        public async Task<ApiResponse<ICollection<SessionDto>>> GetOpenSessionsAsync(Guid license_id, CancellationToken cancellationToken)
        {
            // The payload is an ICollection<SessionDto>, so a caller gets every session the proxy
            // returns for the license in one response. This method adds no paging of its own.
            return await ExecuteFunction<ICollection<SessionDto>, BaseErrorResponse>(() => _nortaroApiProxy.GetOpenSessionsAsync(_isvId, license_id, cancellationToken));
        }

        public Task<ApiResponse<LicenseLazyLoadDto>> GetLicensesByFilterSettingsAsync(LicenseFilterDto filter)
        {
            // Takes the same LicenseFilterDto as GetLicensesByFilterAsync, but with a different
            // result shape; see below.
            return GetLicensesByFilterSettingsAsync(filter, CancellationToken.None);
        }

        public async Task<ApiResponse<LicenseLazyLoadDto>> GetLicensesByFilterSettingsAsync(LicenseFilterDto filter, CancellationToken cancellationToken)
        {
            // Returns a single LicenseLazyLoadDto wrapper instead of a plain collection. That is
            // the difference between this method and GetLicensesByFilterAsync, which sends the
            // same filter to another proxy method.
            return await ExecuteFunction<LicenseLazyLoadDto, BaseErrorResponse>(() => _nortaroApiProxy.GetLicensesByFilterSettingsAsync(_isvId, filter, cancellationToken));
        }

        public Task<ApiResponse<ICollection<LicenseDto>>> GetLicensesByFilterAsync(LicenseFilterDto filter)
        {
            return GetLicensesByFilterAsync(filter, CancellationToken.None);
        }

        public async Task<ApiResponse<ICollection<LicenseDto>>> GetLicensesByFilterAsync(LicenseFilterDto filter, CancellationToken cancellationToken)
        {
            // Returns the matching licenses as an ICollection<LicenseDto>. The filter object goes
            // to the proxy as is, null or not.
            return await ExecuteFunction<ICollection<LicenseDto>, BaseErrorResponse>(() => _nortaroApiProxy.GetLicensesByFilterAsync(_isvId, filter, cancellationToken));
        }

        /// <summary>
        /// Unlike most token-less overloads, this one is async and awaits the full overload instead
        /// of returning its task. The caller sees the same ApiResponse either way.
        /// </summary>
        public async Task<ApiResponse<ICollection<DeviceLicenseAssignmentDto>>> GetLicenseAssignmentsAsync(Guid license_id, DevicesSortEnum? sort_option, bool? descending, bool? include_analytical_heartbeats, IEnumerable<string> operating_systems, IEnumerable<string> version_number, int? page, int? page_size)
        {
            return await GetLicenseAssignmentsAsync(license_id, sort_option, descending, include_analytical_heartbeats, operating_systems, version_number, page, page_size, CancellationToken.None);
        }

        public async Task<ApiResponse<ICollection<DeviceLicenseAssignmentDto>>> GetLicenseAssignmentsAsync(Guid license_id, DevicesSortEnum? sort_option, bool? descending, bool? include_analytical_heartbeats, IEnumerable<string> operating_systems, IEnumerable<string> version_number, int? page, int? page_size, CancellationToken cancellationToken)
        {
            // All eight query arguments go to the proxy in the same order as this signature: sort
            // option, descending, analytics flag, operating systems, version numbers, page and
            // page size. Nullable and enumerable arguments are forwarded as given, so a null means
            // "not supplied". For example, page = 2 and page_size = 50 reach the proxy unchanged,
            // and any meaning they have is decided there.
            return await ExecuteFunction<ICollection<DeviceLicenseAssignmentDto>, BaseErrorResponse>(() => _nortaroApiProxy.GetLicenseAssignmentsAsync(_isvId, license_id, sort_option, descending, include_analytical_heartbeats, operating_systems, version_number, page, page_size, cancellationToken));
        }

        public Task<ApiResponse<DeviceLicenseAssignmentDto>> UpdateAssignmentAsync(Guid license_id, DeviceLicenseAssignmentDto assignment)
        {
            return UpdateAssignmentAsync(license_id, assignment, CancellationToken.None);
        }

        public async Task<ApiResponse<DeviceLicenseAssignmentDto>> UpdateAssignmentAsync(Guid license_id, DeviceLicenseAssignmentDto assignment, CancellationToken cancellationToken)
        {
            // The assignment is updated under license_id. This method passes the license id and
            // the assignment as two separate arguments and does not compare them.
            return await ExecuteFunction<DeviceLicenseAssignmentDto, BaseErrorResponse>(() => _nortaroApiProxy.UpdateAssignmentAsync(_isvId, license_id, assignment, cancellationToken));
        }

        public Task<ApiResponse<DeviceLicenseAssignmentDto>> GetAssignmentAsync(Guid license_id, Guid assignment_id)
        {
            return GetAssignmentAsync(license_id, assignment_id, CancellationToken.None);
        }

        public async Task<ApiResponse<DeviceLicenseAssignmentDto>> GetAssignmentAsync(Guid license_id, Guid assignment_id, CancellationToken cancellationToken)
        {
            // Both ids are sent, so an assignment is read only in the context of the license given
            // here.
            return await ExecuteFunction<DeviceLicenseAssignmentDto, BaseErrorResponse>(() => _nortaroApiProxy.GetAssignmentAsync(_isvId, license_id, assignment_id, cancellationToken));
        }

        public Task<ApiResponse<ICollection<DeviceLicenseAssignmentDto>>> DeleteLicenseAssignmentAsync(Guid license_id, Guid assignment_id)
        {
            return DeleteLicenseAssignmentAsync(license_id, assignment_id, CancellationToken.None);
        }

        public async Task<ApiResponse<ICollection<DeviceLicenseAssignmentDto>>> DeleteLicenseAssignmentAsync(Guid license_id, Guid assignment_id, CancellationToken cancellationToken)
        {
            // The delete returns an ICollection<DeviceLicenseAssignmentDto> rather than the single
            // removed assignment, unlike the other delete methods in this class.
            return await ExecuteFunction<ICollection<DeviceLicenseAssignmentDto>, BaseErrorResponse>(() => _nortaroApiProxy.DeleteLicenseAssignmentAsync(_isvId, license_id, assignment_id, cancellationToken));
        }

        public Task<ApiResponse<ICollection<LicenseUserGroupDto>>> GetLicenseUserGroupsAsync(Guid license_id)
        {
            return GetLicenseUserGroupsAsync(license_id, CancellationToken.None);
        }

        public async Task<ApiResponse<ICollection<LicenseUserGroupDto>>> GetLicenseUserGroupsAsync(Guid license_id, CancellationToken cancellationToken)
        {
            // Every user group of the license comes back in one collection payload.
            return await ExecuteFunction<ICollection<LicenseUserGroupDto>, BaseErrorResponse>(() => _nortaroApiProxy.GetLicenseUserGroupsAsync(_isvId, license_id, cancellationToken));
        }

        public Task<ApiResponse<LicenseUserGroupDto>> AddLicenseUserGroupAsync(Guid license_id, LicenseUserGroupDto user_group)
        {
            return AddLicenseUserGroupAsync(license_id, user_group, CancellationToken.None);
        }

        public async Task<ApiResponse<LicenseUserGroupDto>> AddLicenseUserGroupAsync(Guid license_id, LicenseUserGroupDto user_group, CancellationToken cancellationToken)
        {
            // The new group is sent together with the license it belongs to. The response payload
            // is a single LicenseUserGroupDto.
            return await ExecuteFunction<LicenseUserGroupDto, BaseErrorResponse>(() => _nortaroApiProxy.AddLicenseUserGroupAsync(_isvId, license_id, user_group, cancellationToken));
        }

        public Task<ApiResponse<LicenseUserGroupDto>> UpdateLicenseUserGroupAsync(Guid license_id, LicenseUserGroupDto user_group)
        {
            return UpdateLicenseUserGroupAsync(license_id, user_group, CancellationToken.None);
        }

        public async Task<ApiResponse<LicenseUserGroupDto>> UpdateLicenseUserGroupAsync(Guid license_id, LicenseUserGroupDto user_group, CancellationToken cancellationToken)
        {
            // This mirrors AddLicenseUserGroupAsync with the same arguments, but calls the proxy's
            // update method.
            return await ExecuteFunction<LicenseUserGroupDto, BaseErrorResponse>(() => _nortaroApiProxy.UpdateLicenseUserGroupAsync(_isvId, license_id, user_group, cancellationToken));
        }

        public Task<ApiResponse<LicenseUserGroupDto>> DeleteLicenseUserGroupAsync(Guid license_id, Guid user_group_id, bool remove_users)
        {
            // remove_users is a plain bool, not nullable, so every caller must choose a value
            // explicitly.
            return DeleteLicenseUserGroupAsync(license_id, user_group_id, remove_users, CancellationToken.None);
        }

        public async Task<ApiResponse<LicenseUserGroupDto>> DeleteLicenseUserGroupAsync(Guid license_id, Guid user_group_id, bool remove_users, CancellationToken cancellationToken)
        {
            // Order differs here: this method takes (license_id, user_group_id, …), but the proxy
            // gets (_isvId, user_group_id, license_id, …). Both ids are Guids, so the compiler
            // would not catch a swap if either signature is edited.
            return await ExecuteFunction<LicenseUserGroupDto, BaseErrorResponse>(() => _nortaroApiProxy.DeleteLicenseUserGroupAsync(_isvId, user_group_id, license_id, remove_users, cancellationToken));
        }

        public Task<ApiResponse<ICollection<LicenseUserDto>>> GetLicenseUsersAsync(Guid license_id)
        {
            return GetLicenseUsersAsync(license_id, CancellationToken.None);
        }

        public async Task<ApiResponse<ICollection<LicenseUserDto>>> GetLicenseUsersAsync(Guid license_id, CancellationToken cancellationToken)
        {
            return await ExecuteFunction<ICollection<LicenseUserDto>, BaseErrorResponse>(() => _nortaroApiProxy.GetLicenseUsersAsync(_isvId, license_id, cancellationToken));
        }

        /// <summary>
        /// In this method and in UpdateLicenseUserAsync, license_id is a string, while the rest of
        /// the class uses a Guid. Callers holding a Guid must convert it themselves.
        /// </summary>
        public Task<ApiResponse<LicenseUserDto>> AddLicenseUserAsync(string license_id, LicenseUserDto licenseUserDto)
        {
            return AddLicenseUserAsync(license_id, licenseUserDto, CancellationToken.None);
        }

        public async Task<ApiResponse<LicenseUserDto>> AddLicenseUserAsync(string license_id, LicenseUserDto licenseUserDto, CancellationToken cancellationToken)
        {
            // The string license_id and the user DTO are forwarded unchanged; no parsing or
            // checking happens in this layer.
            return await ExecuteFunction<LicenseUserDto, BaseErrorResponse>(() => _nortaroApiProxy.AddLicenseUserAsync(_isvId, license_id, licenseUserDto, cancellationToken));
        }

        public Task<ApiResponse<LicenseUserDto>> UpdateLicenseUserAsync(string license_id, LicenseUserDto licenseUserDto)
        {
            return UpdateLicenseUserAsync(license_id, licenseUserDto, CancellationToken.None);
        }

        public async Task<ApiResponse<LicenseUserDto>> UpdateLicenseUserAsync(string license_id, LicenseUserDto licenseUserDto, CancellationToken cancellationToken)
        {
            // This follows AddLicenseUserAsync exactly, with the same string license id, but calls
            // the proxy's update method.
            return await ExecuteFunction<LicenseUserDto, BaseErrorResponse>(() => _nortaroApiProxy.UpdateLicenseUserAsync(_isvId, license_id, licenseUserDto, cancellationToken));
        }

        /// <summary>
        /// Parameter order here is user first, then license, the reverse of AddLicenseUserAsync and
        /// UpdateLicenseUserAsync.
        /// </summary>
        public Task<ApiResponse<LicenseUserDto>> DeleteLicenseUserAsync(string user_id, Guid license_id)
        {
            return DeleteLicenseUserAsync(user_id, license_id, CancellationToken.None);
        }

        public async Task<ApiResponse<LicenseUserDto>> DeleteLicenseUserAsync(string user_id, Guid license_id, CancellationToken cancellationToken)
        {
            // user_id and license_id reach the proxy in the same order as this signature, so no
            // reordering happens here.
            return await ExecuteFunction<LicenseUserDto, BaseErrorResponse>(() => _nortaroApiProxy.DeleteLicenseUserAsync(_isvId, user_id, license_id, cancellationToken));
        }

        public Task<ApiResponse<ICollection<LicenseTypeDto>>> GetLicenseTypesAsync()
        {
            return GetLicenseTypesAsync(CancellationToken.None);
        }

        public async Task<ApiResponse<ICollection<LicenseTypeDto>>> GetLicenseTypesAsync(CancellationToken cancellationToken)
        {
            // Passes null for the proxy's name argument. This produces the same proxy call as the
            // name overload given name = null.
            return await ExecuteFunction<ICollection<LicenseTypeDto>, BaseErrorResponse>(() => _nortaroApiProxy.GetLicenseTypesAsync(_isvId, null, cancellationToken));
        }

        public Task<ApiResponse<ICollection<LicenseTypeDto>>> GetLicenseTypesAsync(string name)
        {
            return GetLicenseTypesAsync(name, CancellationToken.None);
        }

        public async Task<ApiResponse<ICollection<LicenseTypeDto>>> GetLicenseTypesAsync(string name, CancellationToken cancellationToken)
        {
            // The name string is forwarded as given, including null or empty.
            return await ExecuteFunction<ICollection<LicenseTypeDto>, BaseErrorResponse>(() => _nortaroApiProxy.GetLicenseTypesAsync(_isvId, name, cancellationToken));
        }

        public Task<ApiResponse<LicenseTypeDto>> RemoveLicenseTypeAsync(Guid type_id, Guid new_type_id)
        {
            return RemoveLicenseTypeAsync(type_id, new_type_id, CancellationToken.None);
        }

        public async Task<ApiResponse<LicenseTypeDto>> RemoveLicenseTypeAsync(Guid type_id, Guid new_type_id, CancellationToken cancellationToken)
        {
            // Both type ids are forwarded in signature order, first the type being removed and
            // then new_type_id. Keep that order, because the two are indistinguishable Guids.
            return await ExecuteFunction<LicenseTypeDto, BaseErrorResponse>(() => _nortaroApiProxy.RemoveLicenseTypeAsync(_isvId, type_id, new_type_id, cancellationToken));
        }

        public Task<ApiResponse<LicenseTypeDto>> AddLicenseTypeAsync(LicenseTypeDto type)
        {
            return AddLicenseTypeAsync(type, CancellationToken.None);
        }

        public async Task<ApiResponse<LicenseTypeDto>> AddLicenseTypeAsync(LicenseTypeDto type, CancellationToken cancellationToken)
        {
            // A license type is not tied to a license id; it is scoped only by _isvId.
            return await ExecuteFunction<LicenseTypeDto, BaseErrorResponse>(() => _nortaroApiProxy.AddLicenseTypeAsync(_isvId, type, cancellationToken));
        }

        public Task<ApiResponse<LicenseTypeDto>> UpdateLicenseTypeAsync(LicenseTypeDto type)
        {
            return UpdateLicenseTypeAsync(type, CancellationToken.None);
        }

        public async Task<ApiResponse<LicenseTypeDto>> UpdateLicenseTypeAsync(LicenseTypeDto type, CancellationToken cancellationToken)
        {
            // As with AddLicenseTypeAsync, the DTO is the only argument beyond the ISV id. Any
            // identity of the type to update must therefore travel inside it.
            return await ExecuteFunction<LicenseTypeDto, BaseErrorResponse>(() => _nortaroApiProxy.UpdateLicenseTypeAsync(_isvId, type, cancellationToken));
        }

        public Task<ApiResponse<ICollection<ItemTagAssignmentDto>>> GetLicenseTagAssignmentsAsync(Guid license_id)
        {
            return GetLicenseTagAssignmentsAsync(license_id, CancellationToken.None);
        }

        public async Task<ApiResponse<ICollection<ItemTagAssignmentDto>>> GetLicenseTagAssignmentsAsync(Guid license_id, CancellationToken cancellationToken)
        {
            return await ExecuteFunction<ICollection<ItemTagAssignmentDto>, BaseErrorResponse>(() => _nortaroApiProxy.GetLicenseTagAssignmentsAsync(_isvId, license_id, cancellationToken));
        }

        public Task<ApiResponse<ICollection<ItemTagAssignmentDto>>> UpdateLicenseTagAssignmentsAsync(Guid license_id, ICollection<ItemTagAssignmentDto> tagAssignmentDtos)
        {
            return UpdateLicenseTagAssignmentsAsync(license_id, tagAssignmentDtos, CancellationToken.None);
        }

        public async Task<ApiResponse<ICollection<ItemTagAssignmentDto>>> UpdateLicenseTagAssignmentsAsync(Guid license_id, ICollection<ItemTagAssignmentDto> tagAssignmentDtos, CancellationToken cancellationToken)
        {
            // The whole collection of tag assignments is sent in one call, and a collection comes
            // back. The collection is passed by reference, not copied, so later changes by the
            // caller would be visible to the proxy call if made before it reads them.
            return await ExecuteFunction<ICollection<ItemTagAssignmentDto>, BaseErrorResponse>(() => _nortaroApiProxy.UpdateLicenseTagAssignmentsAsync(_isvId, license_id, tagAssignmentDtos, cancellationToken));
        }

        public Task<ApiResponse<ICollection<HistoryDto>>> GetAllLicenseHistoryAsync(Guid license_id)
        {
            return GetAllLicenseHistoryAsync(license_id, CancellationToken.None);
        }

        public async Task<ApiResponse<ICollection<HistoryDto>>> GetAllLicenseHistoryAsync(Guid license_id, CancellationToken cancellationToken)
        {
            // Every history entry of the license comes back as one collection.
            // GetLicenseHistoryAsync below fetches a single entry by id.
            return await ExecuteFunction<ICollection<HistoryDto>, BaseErrorResponse>(() => _nortaroApiProxy.GetAllLicenseHistoryAsync(_isvId, license_id, cancellationToken));
        }

        public Task<ApiResponse<HistoryDto>> GetLicenseHistoryAsync(Guid license_id, Guid history_id)
        {
            return GetLicenseHistoryAsync(license_id, history_id, CancellationToken.None);
        }

        public async Task<ApiResponse<HistoryDto>> GetLicenseHistoryAsync(Guid license_id, Guid history_id, CancellationToken cancellationToken)
        {
            // Both ids are sent, so a history entry is read only within the given license.
            return await ExecuteFunction<HistoryDto, BaseErrorResponse>(() => _nortaroApiProxy.GetLicenseHistoryAsync(_isvId, license_id, history_id, cancellationToken));
        }

        public Task<ApiResponse<ConsumptionHeartbeatLazyLoadDto>> GetConsumptionHeartbeatsAsync(Guid license_id, DateTimeOffset? date_from, DateTimeOffset? date_to, IEnumerable<Guid> limitations)
        {
            return GetConsumptionHeartbeatsAsync(license_id, date_from, date_to, limitations, CancellationToken.None);
        }

        public async Task<ApiResponse<ConsumptionHeartbeatLazyLoadDto>> GetConsumptionHeartbeatsAsync(Guid license_id, DateTimeOffset? date_from, DateTimeOffset? date_to, IEnumerable<Guid> limitations, CancellationToken cancellationToken)
        {
            // Passes null for transaction_id, user_id and client_id, so this overload equals the
            // longer one with those three arguments set to null. The date range and limitations
            // are forwarded unchanged.
            return await ExecuteFunction<ConsumptionHeartbeatLazyLoadDto, BaseErrorResponse>(() => _nortaroApiProxy.GetConsumptionHeartbeatsAsync(_isvId, license_id, null, null, null, date_from, date_to, limitations, cancellationToken));
        }

        public Task<ApiResponse<ConsumptionHeartbeatLazyLoadDto>> GetConsumptionHeartbeatsAsync(Guid license_id, Guid? transaction_id, string user_id, string client_id, DateTimeOffset? date_from, DateTimeOffset? date_to, IEnumerable<Guid> limitations)
        {
            return GetConsumptionHeartbeatsAsync(license_id, transaction_id, user_id, client_id, date_from, date_to, limitations, CancellationToken.None);
        }

        public async Task<ApiResponse<ConsumptionHeartbeatLazyLoadDto>> GetConsumptionHeartbeatsAsync(Guid license_id, Guid? transaction_id, string user_id, string client_id, DateTimeOffset? date_from, DateTimeOffset? date_to, IEnumerable<Guid> limitations, CancellationToken cancellationToken)
        {
            // All eight arguments reach the proxy in signature order, and any left null are sent
            // as null. For example, a call with only license_id and date_from set sends nulls for
            // the other five nullable or reference arguments.
            return await ExecuteFunction<ConsumptionHeartbeatLazyLoadDto, BaseErrorResponse>(() => _nortaroApiProxy.GetConsumptionHeartbeatsAsync(_isvId, license_id, transaction_id, user_id, client_id, date_from, date_to, limitations, cancellationToken));
        }

        public Task<ApiResponse<ICollection<ConsumptionBalanceDto>>> GetConsumptionBalanceAsync(Guid license_id)
        {
            return GetConsumptionBalanceAsync(license_id, CancellationToken.None);
        }

        public async Task<ApiResponse<ICollection<ConsumptionBalanceDto>>> GetConsumptionBalanceAsync(Guid license_id, CancellationToken cancellationToken)
        {
            // The payload is a collection of ConsumptionBalanceDto for the license.
            return await ExecuteFunction<ICollection<ConsumptionBalanceDto>, BaseErrorResponse>(() => _nortaroApiProxy.GetConsumptionBalanceAsync(_isvId, license_id, cancellationToken));
        }

        public Task<ApiResponse> ResetConsumptionBalanceAsync(Guid license_id, Guid limitation_id)
        {
            return ResetConsumptionBalanceAsync(license_id, limitation_id, CancellationToken.None);
        }

        public async Task<ApiResponse> ResetConsumptionBalanceAsync(Guid license_id, Guid limitation_id, CancellationToken cancellationToken)
        {
            // Uses the ExecuteFunction overload that takes only an error type, because the result
            // is an untyped ApiResponse with no payload. A caller can learn success or failure
            // from it, but no balance data.
            return await ExecuteFunction<BaseErrorResponse>(() => _nortaroApiProxy.ResetConsumptionBalanceAsync(_isvId, license_id, limitation_id, cancellationToken));
        }

        /// <summary>
        /// Like GetLicenseAssignmentsAsync, this token-less overload awaits the full overload
        /// instead of returning its task directly.
        /// </summary>
        public async Task<ApiResponse> RecalculateConsumptionBalanceAsync(Guid license_id, Guid limitation_id)
        {
            return await RecalculateConsumptionBalanceAsync(license_id, limitation_id, CancellationToken.None);
        }

        public async Task<ApiResponse> RecalculateConsumptionBalanceAsync(Guid license_id, Guid limitation_id, CancellationToken cancellationToken)
        {
            // Has the same shape as ResetConsumptionBalanceAsync: the license and limitation ids
            // go to the proxy in signature order, and an ApiResponse without a payload comes back.
            return await ExecuteFunction<BaseErrorResponse>(() => _nortaroApiProxy.RecalculateConsumptionBalanceAsync(_isvId, license_id, limitation_id, cancellationToken));
        }
    }
}
