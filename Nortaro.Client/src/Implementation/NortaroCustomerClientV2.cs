/*
 * Exposes the customer, customer-contact and customer-type operations of the V2 API as pairs of
 * async methods, each pair making one call to the shared API proxy. Every overload without a
 * CancellationToken forwards to its sibling with CancellationToken.None, so all real work sits in
 * the token-taking versions. Each of those builds a lambda that calls the proxy with the ISV id
 * from the base class as its first argument. It hands that lambda to the base ExecuteFunction
 * along with the expected payload type and BaseErrorResponse as the error type, and that helper
 * yields the ApiResponse returned to the caller. The class declares no fields of its own; the only
 * state it uses is what the base constructor stores.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Threading;
using Nortaro.Client.Interfaces;

namespace Nortaro.Client.Implementation
{
    /// <summary>
    /// Internal, so code outside this assembly reaches it only through INortaroCustomerClientV2.
    /// </summary>
    internal class NortaroCustomerClientV2 : NortaroControllerClientBase, INortaroCustomerClientV2
    {
        /// <summary>
        /// Passes the ISV id and proxy straight to the base class; every method below reads them
        /// back as _isvId and _nortaroApiProxy.
        /// </summary>
        public NortaroCustomerClientV2(Guid isvId, IApiProxiesV2 nortaroApiProxy) : base(isvId, nortaroApiProxy)
        {
        }

        /// <summary>
        /// Cannot be cancelled by the caller, because it forwards CancellationToken.None to the
        /// token overload.
        /// </summary>
        public Task<ApiResponse<ICollection<CustomerDto>>> GetAllCustomersAsync()
        {
            return GetAllCustomersAsync(CancellationToken.None);
        }

        public async Task<ApiResponse<ICollection<CustomerDto>>> GetAllCustomersAsync(CancellationToken cancellationToken)
        {
            // Passes null for the name argument, so GetAllCustomersAsync() and
            // GetAllCustomersAsync((string)null) end in the same proxy call.
            return await ExecuteFunction<ICollection<CustomerDto>, BaseErrorResponse>(
async () => await _nortaroApiProxy.GetAllCustomersAsync(_isvId, null, cancellationToken));

        }
        public Task<ApiResponse<ICollection<CustomerDto>>> GetAllCustomersAsync(string name)
        {
            return GetAllCustomersAsync(name, CancellationToken.None);
        }

        public async Task<ApiResponse<ICollection<CustomerDto>>> GetAllCustomersAsync(string name, CancellationToken cancellationToken)
        {
            // The lambda is only created here, not run; ExecuteFunction decides when to invoke it,
            // and the name and token are captured by the closure.
            return await ExecuteFunction<ICollection<CustomerDto>, BaseErrorResponse>(
async () => await _nortaroApiProxy.GetAllCustomersAsync(_isvId, name, cancellationToken));

        }
        public Task<ApiResponse<CustomerDto>> AddCustomerAsync(CustomerDto customer)
        {
            return AddCustomerAsync(customer, CancellationToken.None);
        }

        /// <summary>
        /// Sends the whole CustomerDto; the ApiResponse carries a CustomerDto, the same type that
        /// was sent.
        /// </summary>
        public async Task<ApiResponse<CustomerDto>> AddCustomerAsync(CustomerDto customer, CancellationToken cancellationToken)
        {
            return await ExecuteFunction<CustomerDto, BaseErrorResponse>(
async () => await _nortaroApiProxy.AddCustomerAsync(_isvId, customer, cancellationToken));

        }
        public Task<ApiResponse<CustomerDto>> UpdateCustomerAsync(CustomerDto customer)
        {
            return UpdateCustomerAsync(customer, CancellationToken.None);
        }

        /// <summary>
        /// No separate id is passed, so the customer to change can only be identified by data
        /// inside the DTO.
        /// </summary>
        public async Task<ApiResponse<CustomerDto>> UpdateCustomerAsync(CustomerDto customer, CancellationToken cancellationToken)
        {
            return await ExecuteFunction<CustomerDto, BaseErrorResponse>(
async () => await _nortaroApiProxy.UpdateCustomerAsync(_isvId, customer, cancellationToken));

        }
        public Task<ApiResponse<ICollection<CustomerLightDto>>> GetAllCustomersLightAsync()
        {
            return GetAllCustomersLightAsync(CancellationToken.None);
        }

        /// <summary>
        /// Unlike GetAllCustomersAsync, this takes no name filter, and it yields CustomerLightDto
        /// items instead of full CustomerDto records.
        /// </summary>
        public async Task<ApiResponse<ICollection<CustomerLightDto>>> GetAllCustomersLightAsync(CancellationToken cancellationToken)
        {
            return await ExecuteFunction<ICollection<CustomerLightDto>, BaseErrorResponse>(
async () => await _nortaroApiProxy.GetAllCustomersLightAsync(_isvId, cancellationToken));

        }
        public Task<ApiResponse<CustomerLazyLoadDto>> GetFilteredCustomersAsync(CustomerFilterDto customerFilter)
        {
            return GetFilteredCustomersAsync(customerFilter, CancellationToken.None);
        }

        /// <summary>
        /// All criteria travel in one CustomerFilterDto, and the payload is a single
        /// CustomerLazyLoadDto rather than a collection.
        /// </summary>
        public async Task<ApiResponse<CustomerLazyLoadDto>> GetFilteredCustomersAsync(CustomerFilterDto customerFilter, CancellationToken cancellationToken)
        {
            return await ExecuteFunction<CustomerLazyLoadDto, BaseErrorResponse>(
async () => await _nortaroApiProxy.GetFilteredCustomersAsync(_isvId, customerFilter, cancellationToken));

        }
        public Task<ApiResponse<CustomerDto>> GetCustomerAsync(Guid customer_id)
        {
            return GetCustomerAsync(customer_id, CancellationToken.None);
        }

        /// <summary>
        /// Looks up one customer by Guid; the ISV id and customer_id go to the proxy in that order.
        /// </summary>
        public async Task<ApiResponse<CustomerDto>> GetCustomerAsync(Guid customer_id, CancellationToken cancellationToken)
        {
            return await ExecuteFunction<CustomerDto, BaseErrorResponse>(
async () => await _nortaroApiProxy.GetCustomerAsync(_isvId, customer_id, cancellationToken));

        }
        public Task<ApiResponse<CustomerDto>> DeleteCustomerAsync(Guid customer_id)
        {
            return DeleteCustomerAsync(customer_id, CancellationToken.None);
        }

        /// <summary>
        /// Delete yields an ApiResponse&lt;CustomerDto&gt;, the same payload type as
        /// GetCustomerAsync.
        /// </summary>
        public async Task<ApiResponse<CustomerDto>> DeleteCustomerAsync(Guid customer_id, CancellationToken cancellationToken)
        {
            return await ExecuteFunction<CustomerDto, BaseErrorResponse>(
async () => await _nortaroApiProxy.DeleteCustomerAsync(_isvId, customer_id, cancellationToken));

        }
        public Task<ApiResponse<CustomerDto>> GetCustomerByNumberAsync(string customer_number)
        {
            return GetCustomerByNumberAsync(customer_number, CancellationToken.None);
        }

        /// <summary>
        /// Looks up by the customer_number string rather than the Guid used by GetCustomerAsync;
        /// the string is forwarded unchanged.
        /// </summary>
        public async Task<ApiResponse<CustomerDto>> GetCustomerByNumberAsync(string customer_number, CancellationToken cancellationToken)
        {
            return await ExecuteFunction<CustomerDto, BaseErrorResponse>(
async () => await _nortaroApiProxy.GetCustomerByNumberAsync(_isvId, customer_number, cancellationToken));

        }
        public Task<ApiResponse<ICollection<CustomerContactDto>>> GetCustomerContactsAsync(Guid customer_id)
        {
            return GetCustomerContactsAsync(customer_id, CancellationToken.None);
        }

        /// <summary>
        /// Payload is the collection of contacts for the given customer_id.
        /// </summary>
        public async Task<ApiResponse<ICollection<CustomerContactDto>>> GetCustomerContactsAsync(Guid customer_id, CancellationToken cancellationToken)
        {
            return await ExecuteFunction<ICollection<CustomerContactDto>, BaseErrorResponse>(
async () => await _nortaroApiProxy.GetCustomerContactsAsync(_isvId, customer_id, cancellationToken));

        }
        public Task<ApiResponse<CustomerContactDto>> AddCustomerContactAsync(Guid customer_id, CustomerContactDto contact)
        {
            return AddCustomerContactAsync(customer_id, contact, CancellationToken.None);
        }

        /// <summary>
        /// The parent customer id is a separate argument from the contact DTO; both are forwarded
        /// in that order after the ISV id.
        /// </summary>
        public async Task<ApiResponse<CustomerContactDto>> AddCustomerContactAsync(Guid customer_id, CustomerContactDto contact, CancellationToken cancellationToken)
        {
            return await ExecuteFunction<CustomerContactDto, BaseErrorResponse>(
async () => await _nortaroApiProxy.AddCustomerContactAsync(_isvId, customer_id, contact, cancellationToken));

        }
        public Task<ApiResponse<CustomerContactDto>> UpdateCustomerContactAsync(Guid customer_id, CustomerContactDto contact)
        {
            return UpdateCustomerContactAsync(customer_id, contact, CancellationToken.None);
        }

        public async Task<ApiResponse<CustomerContactDto>> UpdateCustomerContactAsync(Guid customer_id, CustomerContactDto contact, CancellationToken cancellationToken)
        {
            return await ExecuteFunction<CustomerContactDto, BaseErrorResponse>(
async () => await _nortaroApiProxy.UpdateCustomerContactAsync(_isvId, customer_id, contact, cancellationToken));

        }
        public Task<ApiResponse<CustomerContactDto>> ToggleCustomerContactStateAsync(Guid customer_id, Guid contact_id)
        {
            return ToggleCustomerContactStateAsync(customer_id, contact_id, CancellationToken.None);
        }

        /// <summary>
        /// Addressed by customer and contact id only; the call carries no target state value.
        /// </summary>
        public async Task<ApiResponse<CustomerContactDto>> ToggleCustomerContactStateAsync(Guid customer_id, Guid contact_id, CancellationToken cancellationToken)
        {
            return await ExecuteFunction<CustomerContactDto, BaseErrorResponse>(
async () => await _nortaroApiProxy.ToggleCustomerContactStateAsync(_isvId, customer_id, contact_id, cancellationToken));

        }
        /// <summary>
        /// remove_b2c_identity defaults to true only on this overload; the token overload below has
        /// no default, so callers passing a token must give it explicitly.
        /// </summary>
        public Task<ApiResponse<CustomerContactDto>> DeleteCustomerContactAsync(Guid customer_id, Guid contact_id, bool remove_b2c_identity = true)
        {
            return DeleteCustomerContactAsync(customer_id, contact_id, remove_b2c_identity, CancellationToken.None);
        }

        public async Task<ApiResponse<CustomerContactDto>> DeleteCustomerContactAsync(Guid customer_id, Guid contact_id, bool remove_b2c_identity, CancellationToken cancellationToken)
        {
            return await ExecuteFunction<CustomerContactDto, BaseErrorResponse>(
async () => await _nortaroApiProxy.DeleteCustomerContactAsync(_isvId, customer_id, contact_id, remove_b2c_identity, cancellationToken));

        }
        public Task<ApiResponse<ICollection<CustomerContactDto>>> GetCustomerContactByUserIdAsync()
        {
            return GetCustomerContactByUserIdAsync(CancellationToken.None);
        }

        /// <summary>
        /// No user id is passed; only the ISV id and token reach the proxy, so this method does not
        /// choose which user is meant.
        /// </summary>
        public async Task<ApiResponse<ICollection<CustomerContactDto>>> GetCustomerContactByUserIdAsync(CancellationToken cancellationToken)
        {
            return await ExecuteFunction<ICollection<CustomerContactDto>, BaseErrorResponse>(
async () => await _nortaroApiProxy.GetCustomerContactByUserIdAsync(_isvId, cancellationToken));

        }
        public Task<ApiResponse<ICollection<string>>> GetCustomerContactLanguagesAsync()
        {
            return GetCustomerContactLanguagesAsync(CancellationToken.None);
        }

        /// <summary>
        /// Payload is a plain collection of strings.
        /// </summary>
        public async Task<ApiResponse<ICollection<string>>> GetCustomerContactLanguagesAsync(CancellationToken cancellationToken)
        {
            return await ExecuteFunction<ICollection<string>, BaseErrorResponse>(
async () => await _nortaroApiProxy.GetCustomerContactLanguagesAsync(_isvId, cancellationToken));

        }
        public Task<ApiResponse<ICollection<CustomerTypeDto>>> GetCustomerTypesAsync()
        {
            return GetCustomerTypesAsync(CancellationToken.None);
        }

        public async Task<ApiResponse<ICollection<CustomerTypeDto>>> GetCustomerTypesAsync(CancellationToken cancellationToken)
        {
            // Passes null as the name, matching the unfiltered GetAllCustomersAsync pattern;
            // GetCustomerTypesAsync((string)null) issues the same proxy call.
            return await ExecuteFunction<ICollection<CustomerTypeDto>, BaseErrorResponse>(
async () => await _nortaroApiProxy.GetCustomerTypesAsync(_isvId, null, cancellationToken));

        }
        public Task<ApiResponse<ICollection<CustomerTypeDto>>> GetCustomerTypesAsync(string name)
        {
            return GetCustomerTypesAsync(name, CancellationToken.None);
        }

        public async Task<ApiResponse<ICollection<CustomerTypeDto>>> GetCustomerTypesAsync(string name, CancellationToken cancellationToken)
        {
            return await ExecuteFunction<ICollection<CustomerTypeDto>, BaseErrorResponse>(
async () => await _nortaroApiProxy.GetCustomerTypesAsync(_isvId, name, cancellationToken));

        }
        public Task<ApiResponse<CustomerTypeDto>> AddCustomerTypeAsync(CustomerTypeDto type)
        {
            return AddCustomerTypeAsync(type, CancellationToken.None);
        }

        public async Task<ApiResponse<CustomerTypeDto>> AddCustomerTypeAsync(CustomerTypeDto type, CancellationToken cancellationToken)
        {
            return await ExecuteFunction<CustomerTypeDto, BaseErrorResponse>(
async () => await _nortaroApiProxy.AddCustomerTypeAsync(_isvId, type, cancellationToken));

        }
        public Task<ApiResponse<CustomerTypeDto>> UpdateCustomerTypeAsync(CustomerTypeDto type)
        {
            return UpdateCustomerTypeAsync(type, CancellationToken.None);
        }

        public async Task<ApiResponse<CustomerTypeDto>> UpdateCustomerTypeAsync(CustomerTypeDto type, CancellationToken cancellationToken)
        {
            return await ExecuteFunction<CustomerTypeDto, BaseErrorResponse>(
async () => await _nortaroApiProxy.UpdateCustomerTypeAsync(_isvId, type, cancellationToken));

        }
        public Task<ApiResponse<CustomerTypeDto>> RemoveCustomerTypeAsync(Guid type_id, Guid new_type_id)
        {
            return RemoveCustomerTypeAsync(type_id, new_type_id, CancellationToken.None);
        }

        /// <summary>
        /// Takes two type ids, type_id and new_type_id, and forwards both Guids to the proxy in
        /// that order.
        /// </summary>
        public async Task<ApiResponse<CustomerTypeDto>> RemoveCustomerTypeAsync(Guid type_id, Guid new_type_id, CancellationToken cancellationToken)
        {
            return await ExecuteFunction<CustomerTypeDto, BaseErrorResponse>(
async () => await _nortaroApiProxy.RemoveCustomerTypeAsync(_isvId, type_id, new_type_id, cancellationToken));

        }
        public Task<ApiResponse<ICollection<object>>> GetCustomerCountAsync()
        {
            return GetCustomerCountAsync(CancellationToken.None);
        }

        /// <summary>
        /// The payload is typed as a collection of object, so callers must cast or inspect each
        /// element themselves.
        /// </summary>
        public async Task<ApiResponse<ICollection<object>>> GetCustomerCountAsync(CancellationToken cancellationToken)
        {
            return await ExecuteFunction<ICollection<object>, BaseErrorResponse>(
async () => await _nortaroApiProxy.GetCustomerCountAsync(_isvId, cancellationToken));

        }
    }
}
