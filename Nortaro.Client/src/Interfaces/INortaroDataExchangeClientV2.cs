/*
 * Declares the client calls that import and export customers and licenses, each returning its
 * payload wrapped in ApiResponse. Every operation comes as a pair of overloads, the second adding
 * a CancellationToken. Single records go through add, update and patch calls that each take one
 * DTO. Whole CSV files go through the two import calls, and the two download calls give the
 * matching CSV templates.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Nortaro.Client.Interfaces
{
    /// <summary>
    /// Imports and exports of customers and licenses; each call reads its errors as its own error
    /// type.
    /// </summary>
    public interface INortaroDataExchangeClientV2
    {
        Task<ApiResponse<CustomerDto>> AddCustomerAsync(DataExchangeAddCustomerDto customerDto);
        Task<ApiResponse<CustomerDto>> AddCustomerAsync(DataExchangeAddCustomerDto customerDto, CancellationToken cancellationToken);
        /// <summary>
        /// License add and update calls answer with a plain string rather than a license DTO,
        /// unlike the customer calls, which answer with a CustomerDto.
        /// </summary>
        Task<ApiResponse<string>> AddLicenseAsync(DataExchangeAddLicenseDto licenseDto);
        Task<ApiResponse<string>> AddLicenseAsync(DataExchangeAddLicenseDto licenseDto, CancellationToken cancellationToken);
        Task<ApiResponse<string>> AddLicenseByDetailsAsync(LicenseImportByDetailsDto licenseDto);
        Task<ApiResponse<string>> AddLicenseByDetailsAsync(LicenseImportByDetailsDto licenseDto, CancellationToken cancellationToken);
        Task<ApiResponse<CustomerContactDto>> AddOrUpdateCustomerContactAsync(DataExchangeAddOrUpdateCustomerContactDto customerContactDto);
        Task<ApiResponse<CustomerContactDto>> AddOrUpdateCustomerContactAsync(DataExchangeAddOrUpdateCustomerContactDto customerContactDto, CancellationToken cancellationToken);
        Task<ApiResponse<CustomerDto>> UpdateCustomerAsync(DataExchangeUpdateCustomerDto customerDto);
        Task<ApiResponse<CustomerDto>> UpdateCustomerAsync(DataExchangeUpdateCustomerDto customerDto, CancellationToken cancellationToken);
        Task<ApiResponse<string>> UpdateLicenseAsync(DataExchangeUpdateLicenseDto licenseDto);
        Task<ApiResponse<string>> UpdateLicenseAsync(DataExchangeUpdateLicenseDto licenseDto, CancellationToken cancellationToken);
        /// <summary>
        /// Put and patch by details take distinct DTO types, so the two requests can carry
        /// different shapes.
        /// </summary>
        Task<ApiResponse<string>> UpdateLicenseByDetailsAsync(LicenseImportByDetailsPutDto licenseDto);
        Task<ApiResponse<string>> UpdateLicenseByDetailsAsync(LicenseImportByDetailsPutDto licenseDto, CancellationToken cancellationToken);
        Task<ApiResponse<string>> PatchLicenseByDetailsAsync(LicenseImportByDetailsPatchDto licenseDto);
        Task<ApiResponse<string>> PatchLicenseByDetailsAsync(LicenseImportByDetailsPatchDto licenseDto, CancellationToken cancellationToken);
        /// <summary>
        /// Each option is nullable, so a caller may leave any of them unset; the CSV travels as a
        /// FileParameter and the outcome comes back as an ImportResultDto.
        /// </summary>
        Task<ApiResponse<ImportResultDto>> ImportCustomersFromCsvAsync(string delimiter, bool? overwrite_existing, bool? resume_on_error, FileParameter file);
        Task<ApiResponse<ImportResultDto>> ImportCustomersFromCsvAsync(string delimiter, bool? overwrite_existing, bool? resume_on_error, FileParameter file, CancellationToken cancellationToken);
        /// <summary>
        /// Unlike the customer import, the license import takes an optional product_id and has no
        /// overwrite_existing option.
        /// </summary>
        Task<ApiResponse<ImportResultDto>> ImportLicensesFromCsvAsync(Guid? product_id, string delimiter, bool? resume_on_error, FileParameter file);
        Task<ApiResponse<ImportResultDto>> ImportLicensesFromCsvAsync(Guid? product_id, string delimiter, bool? resume_on_error, FileParameter file, CancellationToken cancellationToken);
        /// <summary>
        /// Both template downloads take no input besides the optional token and return a
        /// FileResponse.
        /// </summary>
        Task<ApiResponse<FileResponse>> DownloadCustomerCsvTemplateAsync();
        Task<ApiResponse<FileResponse>> DownloadCustomerCsvTemplateAsync(CancellationToken cancellationToken);
        Task<ApiResponse<FileResponse>> DownloadLicenseCsvTemplateAsync();
        Task<ApiResponse<FileResponse>> DownloadLicenseCsvTemplateAsync(CancellationToken cancellationToken);
    }
}
