/*
 * Declares the customer facet: customers, their contacts and customer types. Each operation is
 * paired with an overload that adds a CancellationToken. Results come wrapped in ApiResponse;
 * single-item operations carry the DTO of the item and list operations an ICollection. Customers
 * can be read in full, in a light form, filtered into a CustomerLazyLoadDto, or found by id or by
 * customer number.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Nortaro.Client.Interfaces
{
    /// <summary>
    /// Customers, their contacts and customer types of the ISV.
    /// </summary>
    public interface INortaroCustomerClientV2
    {
        /// <summary>
        /// This pair requests the whole customer list; the overloads below add a name argument.
        /// </summary>
        Task<ApiResponse<ICollection<CustomerDto>>> GetAllCustomersAsync();
        Task<ApiResponse<ICollection<CustomerDto>>> GetAllCustomersAsync(CancellationToken cancellationToken);
        Task<ApiResponse<ICollection<CustomerDto>>> GetAllCustomersAsync(string name);
        Task<ApiResponse<ICollection<CustomerDto>>> GetAllCustomersAsync(string name, CancellationToken cancellationToken);
        Task<ApiResponse<CustomerDto>> AddCustomerAsync(CustomerDto customer);
        Task<ApiResponse<CustomerDto>> AddCustomerAsync(CustomerDto customer, CancellationToken cancellationToken);
        Task<ApiResponse<CustomerDto>> UpdateCustomerAsync(CustomerDto customer);
        Task<ApiResponse<CustomerDto>> UpdateCustomerAsync(CustomerDto customer, CancellationToken cancellationToken);
        Task<ApiResponse<ICollection<CustomerLightDto>>> GetAllCustomersLightAsync();
        Task<ApiResponse<ICollection<CustomerLightDto>>> GetAllCustomersLightAsync(CancellationToken cancellationToken);
        /// <summary>
        /// Takes its criteria as one CustomerFilterDto and returns a CustomerLazyLoadDto rather
        /// than a plain collection.
        /// </summary>
        Task<ApiResponse<CustomerLazyLoadDto>> GetFilteredCustomersAsync(CustomerFilterDto customerFilter);
        Task<ApiResponse<CustomerLazyLoadDto>> GetFilteredCustomersAsync(CustomerFilterDto customerFilter, CancellationToken cancellationToken);
        Task<ApiResponse<CustomerDto>> GetCustomerAsync(Guid customer_id);
        Task<ApiResponse<CustomerDto>> GetCustomerAsync(Guid customer_id, CancellationToken cancellationToken);
        /// <summary>
        /// Deleting answers with a CustomerDto, not an empty response.
        /// </summary>
        Task<ApiResponse<CustomerDto>> DeleteCustomerAsync(Guid customer_id);
        Task<ApiResponse<CustomerDto>> DeleteCustomerAsync(Guid customer_id, CancellationToken cancellationToken);
        Task<ApiResponse<CustomerDto>> GetCustomerByNumberAsync(string customer_number);
        Task<ApiResponse<CustomerDto>> GetCustomerByNumberAsync(string customer_number, CancellationToken cancellationToken);
        Task<ApiResponse<ICollection<CustomerContactDto>>> GetCustomerContactsAsync(Guid customer_id);
        Task<ApiResponse<ICollection<CustomerContactDto>>> GetCustomerContactsAsync(Guid customer_id, CancellationToken cancellationToken);
        Task<ApiResponse<CustomerContactDto>> AddCustomerContactAsync(Guid customer_id, CustomerContactDto contact);
        Task<ApiResponse<CustomerContactDto>> AddCustomerContactAsync(Guid customer_id, CustomerContactDto contact, CancellationToken cancellationToken);
        Task<ApiResponse<CustomerContactDto>> UpdateCustomerContactAsync(Guid customer_id, CustomerContactDto contact);
        Task<ApiResponse<CustomerContactDto>> UpdateCustomerContactAsync(Guid customer_id, CustomerContactDto contact, CancellationToken cancellationToken);
        /// <summary>
        /// Takes both the customer id and the contact id, and answers with the contact.
        /// </summary>
        Task<ApiResponse<CustomerContactDto>> ToggleCustomerContactStateAsync(Guid customer_id, Guid contact_id);
        Task<ApiResponse<CustomerContactDto>> ToggleCustomerContactStateAsync(Guid customer_id, Guid contact_id, CancellationToken cancellationToken);
        /// <summary>
        /// remove_b2c_identity defaults to true here, but the token overload below has no default,
        /// so a caller passing a token must state it.
        /// </summary>
        Task<ApiResponse<CustomerContactDto>> DeleteCustomerContactAsync(Guid customer_id, Guid contact_id, bool remove_b2c_identity = true);
        Task<ApiResponse<CustomerContactDto>> DeleteCustomerContactAsync(Guid customer_id, Guid contact_id, bool remove_b2c_identity, CancellationToken cancellationToken);
        /// <summary>
        /// Takes no user id argument, only an optional token.
        /// </summary>
        Task<ApiResponse<ICollection<CustomerContactDto>>> GetCustomerContactByUserIdAsync();
        Task<ApiResponse<ICollection<CustomerContactDto>>> GetCustomerContactByUserIdAsync(CancellationToken cancellationToken);
        Task<ApiResponse<ICollection<string>>> GetCustomerContactLanguagesAsync();
        Task<ApiResponse<ICollection<string>>> GetCustomerContactLanguagesAsync(CancellationToken cancellationToken);
        Task<ApiResponse<ICollection<CustomerTypeDto>>> GetCustomerTypesAsync();
        Task<ApiResponse<ICollection<CustomerTypeDto>>> GetCustomerTypesAsync(CancellationToken cancellationToken);
        Task<ApiResponse<ICollection<CustomerTypeDto>>> GetCustomerTypesAsync(string name);
        Task<ApiResponse<ICollection<CustomerTypeDto>>> GetCustomerTypesAsync(string name, CancellationToken cancellationToken);
        Task<ApiResponse<CustomerTypeDto>> AddCustomerTypeAsync(CustomerTypeDto type);
        Task<ApiResponse<CustomerTypeDto>> AddCustomerTypeAsync(CustomerTypeDto type, CancellationToken cancellationToken);
        Task<ApiResponse<CustomerTypeDto>> UpdateCustomerTypeAsync(CustomerTypeDto type);
        Task<ApiResponse<CustomerTypeDto>> UpdateCustomerTypeAsync(CustomerTypeDto type, CancellationToken cancellationToken);
        /// <summary>
        /// Takes the id of the type to remove and a second type id, in that order. Mixing them up
        /// sends the wrong id in each place.
        /// </summary>
        Task<ApiResponse<CustomerTypeDto>> RemoveCustomerTypeAsync(Guid type_id, Guid new_type_id);
        Task<ApiResponse<CustomerTypeDto>> RemoveCustomerTypeAsync(Guid type_id, Guid new_type_id, CancellationToken cancellationToken);
        /// <summary>
        /// The count arrives as a collection of object, not as a number, so callers must check the
        /// element type themselves.
        /// </summary>
        Task<ApiResponse<ICollection<object>>> GetCustomerCountAsync();
        Task<ApiResponse<ICollection<object>>> GetCustomerCountAsync(CancellationToken cancellationToken);
    }
}
