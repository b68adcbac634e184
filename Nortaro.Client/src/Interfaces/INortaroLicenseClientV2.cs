using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Nortaro.Client.Interfaces
{
    public interface INortaroLicenseClientV2
    {
        /// <summary>
        /// Add a new license. 
        /// </summary>
        /// <param name="license"></param>
        /// <returns></returns>
        Task<ApiResponse<LicenseDto>> AddLicenseAsync(LicenseDto license);

        /// <summary>
        /// Add a new license. 
        /// </summary>
        /// <param name="license"></param>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <returns></returns>
        Task<ApiResponse<LicenseDto>> AddLicenseAsync(LicenseDto license, CancellationToken cancellationToken);

        /// <summary>
        /// Get license by id. 
        /// </summary>
        /// <param name="license_id">License id.</param>
        /// <returns></returns>
        Task<ApiResponse<LicenseDto>> GetLicenseAsync(Guid license_id);

        /// <summary>
        /// Get license by id. 
        /// </summary>
        /// <param name="license_id">License id.</param>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <returns></returns>
        Task<ApiResponse<LicenseDto>> GetLicenseAsync(Guid license_id, CancellationToken cancellationToken);

        /// <summary>
        /// Update a given license. 
        /// </summary>
        /// <param name="license"></param>
        /// <returns></returns>
        Task<ApiResponse<LicenseDto>> UpdateLicenseAsync(LicenseDto license);

        /// <summary>
        /// Update a given license. 
        /// </summary>
        /// <param name="license"></param>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <returns></returns>
        Task<ApiResponse<LicenseDto>> UpdateLicenseAsync(LicenseDto license, CancellationToken cancellationToken);

        /// <summary>
        /// Update a given license. 
        /// </summary>
        /// <param name="license"></param>
        /// <param name="addTemplatePropertiesWhenMissing">True, if to be inserted missing template properties.</param>
        /// <returns></returns>
        Task<ApiResponse<LicenseDto>> UpdateLicenseAsync(LicenseDto license, bool? addTemplatePropertiesWhenMissing);

        /// <summary>
        /// Update a given license. 
        /// </summary>
        /// <param name="license"></param>
        /// <param name="addTemplatePropertiesWhenMissing">True, if to be inserted missing template properties.</param>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <returns></returns>
        Task<ApiResponse<LicenseDto>> UpdateLicenseAsync(LicenseDto license, bool? addTemplatePropertiesWhenMissing, CancellationToken cancellationToken);

        /// <summary>
        /// Delete a license by id. 
        /// </summary>
        /// <param name="license_id">License id.</param>
        /// <returns></returns>
        Task<ApiResponse<LicenseDto>> DeleteLicenseAsync(Guid license_id);

        /// <summary>
        /// Delete a license by id. 
        /// </summary>
        /// <param name="license_id">License id.</param>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <returns></returns>
        Task<ApiResponse<LicenseDto>> DeleteLicenseAsync(Guid license_id, CancellationToken cancellationToken);

        /// <summary>
        /// Toggles the state of the license. (Enable/Disable)
        /// </summary>
        /// <param name="license_id">License id.</param>
        /// <returns></returns>
        Task<ApiResponse<LicenseDto>> ToggleLicenseStateAsync(Guid license_id);

        /// <summary>
        /// Toggles the state of the license. (Enable/Disable)
        /// </summary>
        /// <param name="license_id">License id.</param>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <returns></returns>
        Task<ApiResponse<LicenseDto>> ToggleLicenseStateAsync(Guid license_id, CancellationToken cancellationToken);

        /// <summary>
        /// Get all open sessions of a license.
        /// </summary>
        /// <param name="license_id">License id.</param>
        /// <returns></returns>
        Task<ApiResponse<ICollection<SessionDto>>> GetOpenSessionsAsync(Guid license_id);

        /// <summary>
        /// Get all open sessions of a license.
        /// </summary>
        /// <param name="license_id">License id.</param>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <returns></returns>
        Task<ApiResponse<ICollection<SessionDto>>> GetOpenSessionsAsync(Guid license_id, CancellationToken cancellationToken);

        /// <summary>
        /// Get complete license filter with values from the database.
        /// </summary>
        /// <param name="filter"></param>
        /// <returns></returns>
        Task<ApiResponse<LicenseLazyLoadDto>> GetLicensesByFilterSettingsAsync(LicenseFilterDto filter);


        /// <summary>
        /// Get complete license filter with values from the database.
        /// </summary>
        /// <param name="filter"></param>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <returns></returns>
        Task<ApiResponse<LicenseLazyLoadDto>> GetLicensesByFilterSettingsAsync(LicenseFilterDto filter, CancellationToken cancellationToken);

        /// <summary>
        /// Get licenses.
        /// </summary>
        /// <param name="filter">License filter.</param>
        /// <returns></returns>
        Task<ApiResponse<ICollection<LicenseDto>>> GetLicensesByFilterAsync(LicenseFilterDto filter);


        /// <summary>
        /// Get licenses.
        /// </summary>
        /// <param name="filter">License filter.</param>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <returns></returns>
        Task<ApiResponse<ICollection<LicenseDto>>> GetLicensesByFilterAsync(LicenseFilterDto filter, CancellationToken cancellationToken);


        //Assignment

        /// <summary>
        /// Get assignments of a user.
        /// </summary>
        /// <param name="license_id">License id.</param>
        /// <param name="sort_option">Sort option.</param>
        /// <param name="descending">Sort descending (true) or ascending (false, default).</param>
        /// <param name="include_analytical_heartbeats">Include analytical heartbeats (true/false). Default = false.</param>
        /// <param name="operating_systems">Filter by operating systems.</param>
        /// <param name="version_number">Filter by version number.</param>
        /// <param name="page">Page number.</param>
        /// <param name="page_size">Page size.</param>
        /// <returns></returns>
        Task<ApiResponse<ICollection<DeviceLicenseAssignmentDto>>> GetLicenseAssignmentsAsync(Guid license_id, DevicesSortEnum? sort_option, bool? descending, bool? include_analytical_heartbeats, IEnumerable<string> operating_systems, IEnumerable<string> version_number, int? page, int? page_size);

        /// <summary>
        /// Get assignments of a user.
        /// </summary>
        /// <param name="license_id">License id.</param>
        /// <param name="sort_option">Sort option.</param>
        /// <param name="descending">Sort descending (true) or ascending (false, default).</param>
        /// <param name="include_analytical_heartbeats">Include analytical heartbeats (true/false). Default = false.</param>
        /// <param name="operating_systems">Filter by operating systems.</param>
        /// <param name="version_number">Filter by version number.</param>
        /// <param name="page">Page number.</param>
        /// <param name="page_size">Page size.</param>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <returns></returns>
        Task<ApiResponse<ICollection<DeviceLicenseAssignmentDto>>> GetLicenseAssignmentsAsync(Guid license_id, DevicesSortEnum? sort_option, bool? descending, bool? include_analytical_heartbeats, IEnumerable<string> operating_systems, IEnumerable<string> version_number, int? page, int? page_size, CancellationToken cancellationToken);

        /// <summary>
        /// Get license assignments.
        /// </summary>
        /// <param name="license_id">License id.</param>
        /// <param name="assignment_id">Assignment id.</param>
        /// <returns></returns>
        Task<ApiResponse<DeviceLicenseAssignmentDto>> GetAssignmentAsync(Guid license_id, Guid assignment_id);


        /// <summary>
        /// Get license assignments.
        /// </summary>
        /// <param name="license_id">License id.</param>
        /// <param name="assignment_id">Assignment id.</param>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <returns></returns>
        Task<ApiResponse<DeviceLicenseAssignmentDto>> GetAssignmentAsync(Guid license_id, Guid assignment_id, CancellationToken cancellationToken);

        /// <summary>
        /// Update license assignment.
        /// </summary>
        /// <param name="license_id">License id.</param>
        /// <param name="assignment">Assignment.</param>
        /// <returns></returns>
        Task<ApiResponse<DeviceLicenseAssignmentDto>> UpdateAssignmentAsync(Guid license_id, DeviceLicenseAssignmentDto assignment);

        /// <summary>
        /// Update license assignment.
        /// </summary>
        /// <param name="license_id">License id.</param>
        /// <param name="assignment">Assignment.</param>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <returns></returns>
        Task<ApiResponse<DeviceLicenseAssignmentDto>> UpdateAssignmentAsync(Guid license_id, DeviceLicenseAssignmentDto assignment, CancellationToken cancellationToken);

        /// <summary>
        /// Delete a license assignment.
        /// </summary>
        /// <param name="license_id">License id.</param>
        /// <param name="assignment_id">Assignment id.</param>
        /// <returns></returns>
        Task<ApiResponse<ICollection<DeviceLicenseAssignmentDto>>> DeleteLicenseAssignmentAsync(Guid license_id, Guid assignment_id);

        /// <summary>
        /// Delete a license assignment.
        /// </summary>
        /// <param name="license_id">License id.</param>
        /// <param name="assignment_id">Assignment id.</param>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <returns></returns>
        Task<ApiResponse<ICollection<DeviceLicenseAssignmentDto>>> DeleteLicenseAssignmentAsync(Guid license_id, Guid assignment_id, CancellationToken cancellationToken);



        /// <summary>
        /// Get the user groups of a license
        /// </summary>
        /// <param name="license_id">License id.</param>
        /// <returns></returns>
        Task<ApiResponse<ICollection<LicenseUserGroupDto>>> GetLicenseUserGroupsAsync(Guid license_id);

        /// <summary>
        /// Get the user groups of a license
        /// </summary>
        /// <param name="license_id">License id.</param>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <returns></returns>
        Task<ApiResponse<ICollection<LicenseUserGroupDto>>> GetLicenseUserGroupsAsync(Guid license_id, CancellationToken cancellationToken);

        /// <summary>
        /// Add a user group to a license.
        /// <para>If a none existing user is added, user are automatically created.</para>
        /// </summary>
        /// <param name="license_id">License id.</param>
        /// <param name="user_group">User group.</param>
        /// <returns></returns>
        Task<ApiResponse<LicenseUserGroupDto>> AddLicenseUserGroupAsync(Guid license_id, LicenseUserGroupDto user_group);

        /// <summary>
        /// Add a user group to a license.
        /// <para>If a none existing user is added, user are automatically created.</para>
        /// </summary>
        /// <param name="license_id">License id.</param>
        /// <param name="user_group">User group.</param>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <returns></returns>
        Task<ApiResponse<LicenseUserGroupDto>> AddLicenseUserGroupAsync(Guid license_id, LicenseUserGroupDto user_group, CancellationToken cancellationToken);

        /// <summary>
        /// Update a user group. 
        /// <para>
        /// - Add missing users to a user group. If a none existing user is added, user are automatically created.
        /// </para>
        /// <para>- Change the name of a user group and user ids</para>
        /// </summary>
        /// <param name="license_id">License id.</param>
        /// <param name="user_group">User group.</param>
        /// <returns></returns>
        Task<ApiResponse<LicenseUserGroupDto>> UpdateLicenseUserGroupAsync(Guid license_id, LicenseUserGroupDto user_group);

        /// <summary>
        /// Update a user group. 
        /// <para>
        /// - Add missing users to a user group. If a none existing user is added, user are automatically created.
        /// </para>
        /// <para>- Change the name of a user group and user ids</para>
        /// </summary>
        /// <param name="license_id">License id.</param>
        /// <param name="user_group">User group.</param>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <returns></returns>
        Task<ApiResponse<LicenseUserGroupDto>> UpdateLicenseUserGroupAsync(Guid license_id, LicenseUserGroupDto user_group, CancellationToken cancellationToken);

        /// <summary>
        /// Delete a user group from a license.
        /// </summary>
        /// <param name="license_id">License id.</param>
        /// <param name="user_group_id">User group id.</param>
        /// <param name="remove_users">true, removes users not assigned to another user group from this license.</param>
        /// <returns></returns>
        Task<ApiResponse<LicenseUserGroupDto>> DeleteLicenseUserGroupAsync(Guid license_id, Guid user_group_id, bool remove_users);

        /// <summary>
        /// Delete a user group from a license.
        /// </summary>
        /// <param name="license_id">License id.</param>
        /// <param name="user_group_id">User group id.</param>
        /// <param name="remove_users">true, removes users not assigned to another user group from this license.</param>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <returns></returns>
        Task<ApiResponse<LicenseUserGroupDto>> DeleteLicenseUserGroupAsync(Guid license_id, Guid user_group_id, bool remove_users, CancellationToken cancellationToken);


        /// <summary>
        /// Get assigned license users.
        /// </summary>
        /// <param name="license_id">License id.</param>
        /// <returns></returns>
        Task<ApiResponse<ICollection<LicenseUserDto>>> GetLicenseUsersAsync(Guid license_id);

        /// <summary>
        /// Get assigned license users.
        /// </summary>
        /// <param name="license_id">License id.</param>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <returns></returns>
        Task<ApiResponse<ICollection<LicenseUserDto>>> GetLicenseUsersAsync(Guid license_id, CancellationToken cancellationToken);

        /// <summary>
        /// Add a license user. If a none existing user is added, user are automatically created.
        /// </summary>
        /// <param name="license_id">License id.</param>
        /// <param name="licenseUserDto">License user.</param>
        /// <returns></returns>
        Task<ApiResponse<LicenseUserDto>> AddLicenseUserAsync(string license_id, LicenseUserDto licenseUserDto);

        /// <summary>
        /// Add a license user. If a none existing user is added, user are automatically created.
        /// </summary>
        /// <param name="license_id">License id.</param>
        /// <param name="licenseUserDto">License user.</param>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <returns></returns>
        Task<ApiResponse<LicenseUserDto>> AddLicenseUserAsync(string license_id, LicenseUserDto licenseUserDto, CancellationToken cancellationToken);

        /// <summary>
        /// Update the email address of a license user. If a none existing user is added, user are automatically created.
        /// </summary>
        /// <param name="license_id">License id.</param>
        /// <param name="licenseUserDto">License user.</param>
        /// <returns></returns>
        Task<ApiResponse<LicenseUserDto>> UpdateLicenseUserAsync(string license_id, LicenseUserDto licenseUserDto);

        /// <summary>
        /// Update the email address of a license user. If a none existing user is added, user are automatically created.
        /// </summary>
        /// <param name="license_id">License id.</param>
        /// <param name="licenseUserDto">License user.</param>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <returns></returns>
        Task<ApiResponse<LicenseUserDto>> UpdateLicenseUserAsync(string license_id, LicenseUserDto licenseUserDto, CancellationToken cancellationToken);

        /// <summary>
        /// Remove a license user.
        /// </summary>
        /// <param name="user_id">User id.</param>
        /// <param name="license_id">License id.</param>
        /// <returns></returns>
        Task<ApiResponse<LicenseUserDto>> DeleteLicenseUserAsync(string user_id, Guid license_id);

        /// <summary>
        /// Remove a license user.
        /// </summary>
        /// <param name="user_id">User id.</param>
        /// <param name="license_id">License id.</param>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <returns></returns>
        Task<ApiResponse<LicenseUserDto>> DeleteLicenseUserAsync(string user_id, Guid license_id, CancellationToken cancellationToken);


        /// <summary>
        /// Get all license types.
        /// </summary>
        /// <returns></returns>
        Task<ApiResponse<ICollection<LicenseTypeDto>>> GetLicenseTypesAsync();

        /// <summary>
        /// Get all license types.
        /// </summary>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <returns></returns>
        Task<ApiResponse<ICollection<LicenseTypeDto>>> GetLicenseTypesAsync(CancellationToken cancellationToken);

        /// <summary>
        /// Get license types by name.
        /// </summary>
        /// <param name="name">Type name.</param>
        /// <returns></returns>
        Task<ApiResponse<ICollection<LicenseTypeDto>>> GetLicenseTypesAsync(string name);


        /// <summary>
        /// Get license types by name.
        /// </summary>
        /// <param name="name">Type name.</param>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <returns></returns>
        Task<ApiResponse<ICollection<LicenseTypeDto>>> GetLicenseTypesAsync(string name, CancellationToken cancellationToken);

        /// <summary>
        /// Remove a license type.
        /// </summary>
        /// <param name="type_id">Type id.</param>
        /// <param name="new_type_id">New type id.</param>
        /// <returns></returns>
        Task<ApiResponse<LicenseTypeDto>> RemoveLicenseTypeAsync(Guid type_id, Guid new_type_id);

        /// <summary>
        /// Remove a license type.
        /// </summary>
        /// <param name="type_id">Type id.</param>
        /// <param name="new_type_id">New type id.</param>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <returns></returns>
        Task<ApiResponse<LicenseTypeDto>> RemoveLicenseTypeAsync(Guid type_id, Guid new_type_id, CancellationToken cancellationToken);

        /// <summary>
        /// Add a license type.
        /// </summary>
        /// <param name="type">License type.</param>
        /// <returns></returns>
        Task<ApiResponse<LicenseTypeDto>> AddLicenseTypeAsync(LicenseTypeDto type);

        /// <summary>
        /// Add a license type.
        /// </summary>
        /// <param name="type">License type.</param>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <returns></returns>
        Task<ApiResponse<LicenseTypeDto>> AddLicenseTypeAsync(LicenseTypeDto type, CancellationToken cancellationToken);

        /// <summary>
        /// Update a license type.
        /// </summary>
        /// <param name="type">License type.</param>
        /// <returns></returns>
        Task<ApiResponse<LicenseTypeDto>> UpdateLicenseTypeAsync(LicenseTypeDto type);

        /// <summary>
        /// Update a license type.
        /// </summary>
        /// <param name="type">License type.</param>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <returns></returns>
        Task<ApiResponse<LicenseTypeDto>> UpdateLicenseTypeAsync(LicenseTypeDto type, CancellationToken cancellationToken);


        /// <summary>
        /// Get tags assigned to a license.
        /// </summary>
        /// <param name="license_id">License id.</param>
        /// <returns></returns>
        Task<ApiResponse<ICollection<ItemTagAssignmentDto>>> GetLicenseTagAssignmentsAsync(Guid license_id);

        /// <summary>
        /// Get tags assigned to a license.
        /// </summary>
        /// <param name="license_id">License id.</param>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <returns></returns>
        Task<ApiResponse<ICollection<ItemTagAssignmentDto>>> GetLicenseTagAssignmentsAsync(Guid license_id, CancellationToken cancellationToken);

        /// <summary>
        /// Update tags of a license.
        /// </summary>
        /// <param name="license_id">License id.</param>
        /// <param name="tagAssignmentDtos">Tags.</param>
        /// <returns></returns>
        Task<ApiResponse<ICollection<ItemTagAssignmentDto>>> UpdateLicenseTagAssignmentsAsync(Guid license_id, ICollection<ItemTagAssignmentDto> tagAssignmentDtos);

        /// <summary>
        /// Update tags of a license.
        /// </summary>
        /// <param name="license_id">License id.</param>
        /// <param name="tagAssignmentDtos">Tags.</param>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <returns></returns>
        Task<ApiResponse<ICollection<ItemTagAssignmentDto>>> UpdateLicenseTagAssignmentsAsync(Guid license_id, ICollection<ItemTagAssignmentDto> tagAssignmentDtos, CancellationToken cancellationToken);



        /// <summary>
        /// Get all licenses history items.
        /// </summary>
        /// <param name="license_id">License id.</param>
        /// <returns></returns>
        Task<ApiResponse<ICollection<HistoryDto>>> GetAllLicenseHistoryAsync(Guid license_id);

        /// <summary>
        /// Get all licenses history items.
        /// </summary>
        /// <param name="license_id">License id.</param>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <returns></returns>
        Task<ApiResponse<ICollection<HistoryDto>>> GetAllLicenseHistoryAsync(Guid license_id, CancellationToken cancellationToken);

        /// <summary>
        /// Get license history by id.
        /// </summary>
        /// <param name="license_id">License id.</param>
        /// <param name="history_id">History id.</param>
        /// <returns></returns>
        Task<ApiResponse<HistoryDto>> GetLicenseHistoryAsync(Guid license_id, Guid history_id);

        /// <summary>
        /// Get license history by id.
        /// </summary>
        /// <param name="license_id">License id.</param>
        /// <param name="history_id">History id.</param>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <returns></returns>
        Task<ApiResponse<HistoryDto>> GetLicenseHistoryAsync(Guid license_id, Guid history_id, CancellationToken cancellationToken);


        /// <summary>
        /// Get license limitation heartbeats. Filter for overmax.
        /// </summary>
        /// <param name="license_id">License id.</param>
        /// <param name="date_from">Filter date from.</param>
        /// <param name="date_to">Filter date to.</param>
        /// <param name="limitations">Filter for limitations.</param>
        /// <returns></returns>
        Task<ApiResponse<ConsumptionHeartbeatLazyLoadDto>> GetConsumptionHeartbeatsAsync(Guid license_id, DateTimeOffset? date_from, DateTimeOffset? date_to, IEnumerable<Guid> limitations);

        /// <summary>
        /// Get license limitation heartbeats. Filter for overmax.
        /// </summary>
        /// <param name="license_id">License id.</param>
        /// <param name="date_from">Filter date from.</param>
        /// <param name="date_to">Filter date to.</param>
        /// <param name="limitations">Filter for limitations.</param>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <returns></returns>
        Task<ApiResponse<ConsumptionHeartbeatLazyLoadDto>> GetConsumptionHeartbeatsAsync(Guid license_id, DateTimeOffset? date_from, DateTimeOffset? date_to, IEnumerable<Guid> limitations, CancellationToken cancellationToken);

        /// <summary>
        /// Get license limitation heartbeats. Filter for overmax.
        /// </summary>
        /// <param name="license_id">License id.</param>
        /// <param name="transaction_id">Transaction id.</param>
        /// <param name="user_id">Filter by user.</param>
        /// <param name="client_id">Filter by client.</param>
        /// <param name="date_from">Filter date from.</param>
        /// <param name="date_to">Filter date to.</param>
        /// <param name="limitations">Filter for limitations.</param>
        /// <returns></returns>
        Task<ApiResponse<ConsumptionHeartbeatLazyLoadDto>> GetConsumptionHeartbeatsAsync(Guid license_id, Guid? transaction_id, string user_id, string client_id, DateTimeOffset? date_from, DateTimeOffset? date_to, IEnumerable<Guid> limitations);

        /// <summary>
        /// Get license limitation heartbeats. Filter for overmax.
        /// </summary>
        /// <param name="license_id">License id.</param>
        /// <param name="transaction_id">Transaction id.</param>
        /// <param name="user_id">Filter by user.</param>
        /// <param name="client_id">Filter by client.</param>
        /// <param name="date_from">Filter date from.</param>
        /// <param name="date_to">Filter date to.</param>
        /// <param name="limitations">Filter for limitations.</param>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <returns></returns>
        Task<ApiResponse<ConsumptionHeartbeatLazyLoadDto>> GetConsumptionHeartbeatsAsync(Guid license_id, Guid? transaction_id, string user_id, string client_id, DateTimeOffset? date_from, DateTimeOffset? date_to, IEnumerable<Guid> limitations, CancellationToken cancellationToken);


        /// <summary>
        /// Get consumption balances of a license.
        /// </summary>
        /// <param name="license_id">License id.</param>
        /// <returns></returns>
        Task<ApiResponse<ICollection<ConsumptionBalanceDto>>> GetConsumptionBalanceAsync(Guid license_id);

        /// <summary>
        /// Get consumption balances of a license.
        /// </summary>
        /// <param name="license_id">License id.</param>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <returns></returns>
        Task<ApiResponse<ICollection<ConsumptionBalanceDto>>> GetConsumptionBalanceAsync(Guid license_id, CancellationToken cancellationToken);

        /// <summary>
        /// Set consumption balance to zero to reset the consumption balance.
        /// </summary>
        /// <param name="license_id">License id.</param>
        /// <param name="limitation_id">Limitation id.</param>
        /// <returns></returns>
        Task<ApiResponse> ResetConsumptionBalanceAsync(Guid license_id, Guid limitation_id);

        /// <summary>
        /// Set consumption balance to zero to reset the consumption balance.
        /// </summary>
        /// <param name="license_id">License id.</param>
        /// <param name="limitation_id">Limitation id.</param>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <returns></returns>
        Task<ApiResponse> ResetConsumptionBalanceAsync(Guid license_id, Guid limitation_id, CancellationToken cancellationToken);

        /// <summary>
        /// Set consumption balance to zero to reset the consumption balance and recalculate it.
        /// </summary>
        /// <param name="license_id">License id.</param>
        /// <param name="limitation_id">Limitation id.</param>
        /// <returns></returns>
        Task<ApiResponse> RecalculateConsumptionBalanceAsync(Guid license_id, Guid limitation_id);

        /// <summary>
        /// Set consumption balance to zero to reset the consumption balance and recalculate it.
        /// </summary>
        /// <param name="license_id">License id.</param>
        /// <param name="limitation_id">Limitation id.</param>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <returns></returns>
        Task<ApiResponse> RecalculateConsumptionBalanceAsync(Guid license_id, Guid limitation_id, CancellationToken cancellationToken);
    }
}
