/*
 * Wraps the V2 data-exchange endpoints: adding and updating customers, contacts and licenses,
 * importing customers and licenses from CSV, and downloading CSV templates. As in the customer
 * client, each overload without a token forwards CancellationToken.None to a sibling that captures
 * one proxy call in a lambda and hands it to a base-class helper. Unlike there, most calls name an
 * error type specific to that operation. The license add, update and patch methods use
 * ExecuteFunctionForStructType with a Guid type argument while declaring ApiResponse<string>, so
 * that helper turns a Guid-typed call into a string payload.
 */
using Nortaro.Client.Interfaces;
using System;
using System.Threading.Tasks;
using System.Threading;

namespace Nortaro.Client.Implementation
{
    /// <summary>
    /// Internal, so code outside this assembly reaches it only through
    /// INortaroDataExchangeClientV2.
    /// </summary>
    internal class NortaroDataExchangeClientV2 : NortaroControllerClientBase, INortaroDataExchangeClientV2
    {
        public NortaroDataExchangeClientV2(Guid isvId, IApiProxiesV2 nortaroApiProxy) : base(isvId, nortaroApiProxy)
        {
        }

        /// <summary>
        /// Shares its name with the customer client's AddCustomerAsync but takes a
        /// DataExchangeAddCustomerDto and reports failures through
        /// DataExchangeAddCustomerResponseErrors.
        /// </summary>
        public Task<ApiResponse<CustomerDto>> AddCustomerAsync(DataExchangeAddCustomerDto customerDto)
        {
            return AddCustomerAsync(customerDto, CancellationToken.None);
        }
        public async Task<ApiResponse<CustomerDto>> AddCustomerAsync(DataExchangeAddCustomerDto customerDto, CancellationToken cancellationToken)
        {
            return await ExecuteFunction<CustomerDto, DataExchangeAddCustomerResponseErrors>(
async () => await _nortaroApiProxy.AddCustomerAsync(_isvId, customerDto, cancellationToken));
        }

        /// <summary>
        /// Awaits its sibling instead of returning the task directly; the result is the same
        /// ApiResponse&lt;string&gt;, at the cost of one more async state machine.
        /// </summary>
        public async Task<ApiResponse<string>> AddLicenseAsync(DataExchangeAddLicenseDto licenseDto)
        {
            return await AddLicenseAsync(licenseDto, CancellationToken.None);
        }

        public async Task<ApiResponse<string>> AddLicenseAsync(DataExchangeAddLicenseDto licenseDto, CancellationToken cancellationToken)
        {
            // Guid names the proxy call's result type, while this method's own return type is
            // ApiResponse<string>.
            return await ExecuteFunctionForStructType<Guid, DataExchangeAddLicenseResponseErrors>(
async () => await _nortaroApiProxy.AddLicenseAsync(_isvId, licenseDto, cancellationToken));
        }
        public async Task<ApiResponse<string>> AddLicenseByDetailsAsync(LicenseImportByDetailsDto licenseDto)
        {
            return await AddLicenseByDetailsAsync(licenseDto, CancellationToken.None);
        }

        /// <summary>
        /// Same pattern as AddLicenseAsync, but takes a LicenseImportByDetailsDto and uses its own
        /// error type.
        /// </summary>
        public async Task<ApiResponse<string>> AddLicenseByDetailsAsync(LicenseImportByDetailsDto licenseDto, CancellationToken cancellationToken)
        {
            return await ExecuteFunctionForStructType<Guid, DataExchangeAddLicenseByDetailsResponseErrors>(
async () => await _nortaroApiProxy.AddLicenseByDetailsAsync(_isvId, licenseDto, cancellationToken));
        }

        public Task<ApiResponse<CustomerContactDto>> AddOrUpdateCustomerContactAsync(DataExchangeAddOrUpdateCustomerContactDto customerContactDto)
        {
            return AddOrUpdateCustomerContactAsync(customerContactDto, CancellationToken.None);
        }

        /// <summary>
        /// One call covers both adding and updating a contact; this method does not decide which
        /// happens.
        /// </summary>
        public async Task<ApiResponse<CustomerContactDto>> AddOrUpdateCustomerContactAsync(DataExchangeAddOrUpdateCustomerContactDto customerContactDto, CancellationToken cancellationToken)
        {
            return await ExecuteFunction<CustomerContactDto, DataExchangeAddOrUpdateCustomerContactErrorResponse>(
async () => await _nortaroApiProxy.AddOrUpdateCustomerContactAsync(_isvId, customerContactDto, cancellationToken));
        }

        public Task<ApiResponse<CustomerDto>> UpdateCustomerAsync(DataExchangeUpdateCustomerDto customerDto)
        {
            return UpdateCustomerAsync(customerDto, CancellationToken.None);
        }

        /// <summary>
        /// The DataExchangeUpdateCustomerDto type picks this overload, and errors come back as
        /// DataExchangeUpdateCustomerResponseErrors.
        /// </summary>
        public async Task<ApiResponse<CustomerDto>> UpdateCustomerAsync(DataExchangeUpdateCustomerDto customerDto, CancellationToken cancellationToken)
        {
            return await ExecuteFunction<CustomerDto, DataExchangeUpdateCustomerResponseErrors>(
async () => await _nortaroApiProxy.UpdateCustomerAsync(_isvId, customerDto, cancellationToken));
        }

        public Task<ApiResponse<string>> UpdateLicenseAsync(DataExchangeUpdateLicenseDto licenseDto)
        {
            return UpdateLicenseAsync(licenseDto, CancellationToken.None);
        }

        public async Task<ApiResponse<string>> UpdateLicenseAsync(DataExchangeUpdateLicenseDto licenseDto, CancellationToken cancellationToken)
        {
            // Like AddLicenseAsync, the Guid-typed call is exposed as ApiResponse<string>.
            return await ExecuteFunctionForStructType<Guid, DataExchangeUpdateLicenseResponseErrors>(
async () => await _nortaroApiProxy.UpdateLicenseAsync(_isvId, licenseDto, cancellationToken));
        }
        public async Task<ApiResponse<string>> UpdateLicenseByDetailsAsync(LicenseImportByDetailsPutDto licenseDto)
        {
            return await UpdateLicenseByDetailsAsync(licenseDto, CancellationToken.None);
        }

        public async Task<ApiResponse<string>> UpdateLicenseByDetailsAsync(LicenseImportByDetailsPutDto licenseDto, CancellationToken cancellationToken)
        {
            return await ExecuteFunctionForStructType<Guid, DataExchangeUpdateLicenseByDetailsResponseErrors>(
async () => await _nortaroApiProxy.UpdateLicenseByDetailsAsync(_isvId, licenseDto, cancellationToken));
        }

        public async Task<ApiResponse<string>> PatchLicenseByDetailsAsync(LicenseImportByDetailsPatchDto licenseDto)
        {
            return await PatchLicenseByDetailsAsync(licenseDto, CancellationToken.None);
        }

        /// <summary>
        /// Shares DataExchangeUpdateLicenseByDetailsResponseErrors with the put variant above, so
        /// both report errors in one shape.
        /// </summary>
        public async Task<ApiResponse<string>> PatchLicenseByDetailsAsync(LicenseImportByDetailsPatchDto licenseDto, CancellationToken cancellationToken)
        {
            return await ExecuteFunctionForStructType<Guid, DataExchangeUpdateLicenseByDetailsResponseErrors>(
async () => await _nortaroApiProxy.PatchLicenseByDetailsAsync(_isvId, licenseDto, cancellationToken));
        }

        /// <summary>
        /// overwrite_existing and resume_on_error are nullable, and null is forwarded unchanged
        /// rather than replaced by a default here.
        /// </summary>
        public Task<ApiResponse<ImportResultDto>> ImportCustomersFromCsvAsync(string delimiter, bool? overwrite_existing, bool? resume_on_error, FileParameter file)
        {
            return ImportCustomersFromCsvAsync(delimiter, overwrite_existing, resume_on_error, file, CancellationToken.None);
        }

        public async Task<ApiResponse<ImportResultDto>> ImportCustomersFromCsvAsync(string delimiter, bool? overwrite_existing, bool? resume_on_error, FileParameter file, CancellationToken cancellationToken)
        {
            // Errors are read as ProblemDetails here, not as BaseErrorResponse like the license
            // CSV import below.
            return await ExecuteFunction<ImportResultDto, ProblemDetails>(
async () => await _nortaroApiProxy.ImportCustomersFromCsvAsync(_isvId, delimiter, overwrite_existing, resume_on_error, file, cancellationToken));
        }

        public async Task<ApiResponse<ImportResultDto>> ImportLicensesFromCsvAsync(Guid? product_id, string delimiter, bool? resume_on_error, FileParameter file)
        {
            return await ImportLicensesFromCsvAsync(product_id, delimiter, resume_on_error, file, CancellationToken.None);
        }

        /// <summary>
        /// product_id is nullable and forwarded as given, alongside the delimiter, resume flag and
        /// file.
        /// </summary>
        public async Task<ApiResponse<ImportResultDto>> ImportLicensesFromCsvAsync(Guid? product_id, string delimiter, bool? resume_on_error, FileParameter file, CancellationToken cancellationToken)
        {
            return await ExecuteFunction<ImportResultDto, BaseErrorResponse>(
async () => await _nortaroApiProxy.ImportLicensesFromCsvAsync(_isvId, product_id, delimiter, resume_on_error, file, cancellationToken));
        }

        public async Task<ApiResponse<FileResponse>> DownloadCustomerCsvTemplateAsync()
        {
            return await DownloadCustomerCsvTemplateAsync(CancellationToken.None);
        }

        public async Task<ApiResponse<FileResponse>> DownloadCustomerCsvTemplateAsync(CancellationToken cancellationToken)
        {
            // The payload is a FileResponse holding the template, not a DTO.
            return await ExecuteFunction<FileResponse, BaseErrorResponse>(
async () => await _nortaroApiProxy.DownloadCustomerCsvTemplateAsync(_isvId, cancellationToken));
        }

        public Task<ApiResponse<FileResponse>> DownloadLicenseCsvTemplateAsync()
        {
            return DownloadLicenseCsvTemplateAsync(CancellationToken.None);
        }

        public async Task<ApiResponse<FileResponse>> DownloadLicenseCsvTemplateAsync(CancellationToken cancellationToken)
        {
            return await ExecuteFunction<FileResponse, BaseErrorResponse>(
async () => await _nortaroApiProxy.DownloadLicenseCsvTemplateAsync(_isvId, cancellationToken));
        }
    }
}
