/*
 * A typed client for the v2 HTTP API, in which every public operation is one line that hands
 * SendAsync an HTTP method, a path template, an optional body and the values for the template.
 * SendAsync builds the content with CreateContent and the URL from BaseUrl and
 * AppendOperationPath, lets two PrepareRequestAsync hooks adjust the request, sends it on the one
 * shared HttpClient and passes the reply to ProcessResponseAsync before it reads the status.
 * Values bind to placeholders by position, path first and then query, so each operation's value
 * list must follow its template's order. Every call shares the client's default headers, the base
 * URL and the JSON settings.
 */
namespace Nortaro.Client
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Security.Cryptography;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Threading.Tasks;
    using Nortaro.Client.DeviceInfos;
    using Nortaro.Client.Interfaces;

    /// <summary>
    /// The state the other parts of ApiProxiesV2 share, and the operations that they don't hold.
    /// Each operation here goes through SendAsync, which builds, sends and reads the request as
    /// the generated operations in the other parts do.
    /// </summary>
    internal partial class ApiProxiesV2
    {
        /// <summary>
        /// RemoveAllAuthorizationHeaders strips the first three of these names from the shared
        /// client's default headers. So a credential set under any of them goes with every request
        /// of this instance until that call.
        /// </summary>
        private const string provisioningKeyHeader = "x-nortaro-provisioning-key";
        private const string adminKeyHeader = "x-nortaro-admin-key";
        private const string authorizationHeader = "Authorization";
        private const string lastModifiedByHeader = "x-nortaro-last-modified-by";
        private readonly string _nortaroSignatureHeader = "x-nortaro-signature";
        private readonly string _nonceHeader = "x-nortaro-nonce";
        private readonly string _nonceSignatureHeader = "x-nortaro-nonce-signature";

        /// <summary>
        /// The one client that every operation sends through. Its DefaultRequestHeaders are shared
        /// state: a header added or removed there affects each later request made by this instance.
        /// </summary>
        private readonly HttpClient _httpClient;
        /// <summary>
        /// The Lazy means the settings object is made on the first read of JsonSerializerSettings,
        /// and that same instance then serializes every JSON body CreateContent writes.
        /// </summary>
        private readonly Lazy<Newtonsoft.Json.JsonSerializerSettings> _settings;
        /// <summary>
        /// SendAsync uses this as the URL prefix exactly as stored. Setting it through BaseUrl is
        /// what guarantees the trailing slash that the relative operation paths rely on.
        /// </summary>
        private string _baseUrl;
        private int _signatureValidationMode;
        private RSA _signaturePublicKeyRsa;
        private string _symmetricEncryptionKey;
        private ITemporaryOfflineDataStorageStrategy _dataStorageStrategy;
        private bool _checkHttpsCertificate;
        private List<CertificateInfoDto> _httpsChainOfTrustInfos;

        // Typed as IDictionary: the code removes entries with Remove(key) and Remove(pair).
        private readonly IDictionary<HttpRequestMessage, (byte[] requestMessage, DateTime timestamp)> _openSessionRequests;
        private readonly IDictionary<HttpRequestMessage, (byte[] nonce, DateTime timestamp)> _nonces;
        private DateTime _lastNoncesEvaluationTimestamp;

        /// <summary>
        /// The root of the server; a missing trailing slash is added.
        /// </summary>
        public string BaseUrl
        {
            get { return _baseUrl; }
            set
            {
                // Stored before the check, so null or "" is kept as given; SendAsync then skips
                // the prefix and sends the operation path alone as a relative URI.
                _baseUrl = value;
                if (!string.IsNullOrEmpty(_baseUrl) && !_baseUrl.EndsWith("/"))
                    _baseUrl += '/';
            }
        }

        /// <summary>
        /// Reading this forces the Lazy. CreateContent reads it for each body it serializes, so all
        /// JSON bodies use one settings object.
        /// </summary>
        protected Newtonsoft.Json.JsonSerializerSettings JsonSerializerSettings { get { return _settings.Value; } }

        private static Newtonsoft.Json.JsonSerializerSettings CreateSerializerSettings()
        {
            // Plain Newtonsoft.Json defaults: no converters or naming strategy are added, so
            // properties go out under their declared or attribute names, and null properties are
            // written as well.
            return new Newtonsoft.Json.JsonSerializerSettings();
        }

        /// <summary>
        /// Clears all three credential headers at once. HttpHeaders.Remove returns false and
        /// changes nothing for a name that is absent, so calling this when no credential is set has
        /// no effect.
        /// </summary>
        private void RemoveAllAuthorizationHeaders()
        {
            _httpClient.DefaultRequestHeaders.Remove(provisioningKeyHeader);
            _httpClient.DefaultRequestHeaders.Remove(adminKeyHeader);
            _httpClient.DefaultRequestHeaders.Remove(authorizationHeader);
        }

        /// <summary>
        /// Pairs the deserialized object with the raw text it came from, so a reply that parses to
        /// null can still put the server's text into the ApiException that SendAsync and
        /// ReadApiExceptionAsync build.
        /// </summary>
        protected readonly struct ObjectResponseResult<T>
        {
            public ObjectResponseResult(T responseObject, string responseText)
            {
                Object = responseObject;
                Text = responseText;
            }

            public T Object { get; }
            public string Text { get; }
        }

        /// <exception cref="ApiException">A server side error occurred.</exception>
        public virtual Task<MigrateDatabaseInfoDto> MigrateDatabaseAsync(Guid isv_id, CancellationToken cancellationToken)
            => SendAsync<MigrateDatabaseInfoDto>("PUT", "api/v2/isv/{isv_id}/administration/migratedatabase", null, cancellationToken, isv_id);

        /// <exception cref="ApiException">A server side error occurred.</exception>
        public virtual Task<ICollection<EmailTemplateDto>> GetAllEmailTemplatesAsync(Guid isv_id, Guid product_id, CancellationToken cancellationToken)
            => SendAsync<ICollection<EmailTemplateDto>>("GET", "api/v2/isv/{isv_id}/products/{product_id}/emailtemplates", null, cancellationToken, isv_id, product_id);

        /// <summary>
        /// Sends one operation. <paramref name="operationPath"/> is the operation's path and query,
        /// whose placeholders take <paramref name="values"/> in their order; a query parameter
        /// whose value is null is left out, and one with a collection is repeated per item. The
        /// body is sent as JSON, a ("name", FileParameter) pair as a multipart form, and a PUT,
        /// POST or PATCH without body as an empty JSON content. A result of type object stands for
        /// none: 200 and 204 are success. A FileResponse is handed back open on 200 and 206;
        /// anything else is read as JSON on 200. Other status codes throw the ApiException of the
        /// generated operations.
        /// </summary>
        private async Task<T> SendAsync<T>(string method, string operationPath, object body, CancellationToken cancellationToken, params object[] values)
        {
            var client_ = _httpClient;
            // Disposing the request at the end of the using block also disposes its content,
            // including a multipart file stream. The response has its own lifetime, handled by the
            // finally block below.
            using (var request_ = new HttpRequestMessage())
            {
                // Content is decided from the method and body alone. For GET or DELETE without a
                // body it stays null; every other request carries some content, at least an empty
                // JSON one.
                request_.Content = CreateContent(method, body);
                request_.Method = new HttpMethod(method);
                // A call without a result (T is object) sends no Accept header at all.
                // FileResponse asks for octet-stream and every other result type for JSON,
                // matching how the reply is read below.
                if (typeof(T) != typeof(object))
                    request_.Headers.Accept.Add(MediaTypeWithQualityHeaderValue.Parse(typeof(T) == typeof(FileResponse) ? "application/octet-stream" : "application/json"));

                var urlBuilder_ = new StringBuilder();
                // Without a base URL only the operation path is written, for example
                // "api/v2/isv/<guid>/customers", which stays relative.
                if (!string.IsNullOrEmpty(_baseUrl)) urlBuilder_.Append(_baseUrl);
                // Appends the path with its placeholders filled and then the query, consuming
                // values in order. A value list shorter than the template makes values[next_++]
                // throw IndexOutOfRangeException.
                AppendOperationPath(urlBuilder_, operationPath, values);

                // This hook gets the builder before it becomes a string, so any text it appends or
                // rewrites ends up in the RequestUri set just below.
                await PrepareRequestAsync(client_, request_, urlBuilder_, cancellationToken).ConfigureAwait(false);

                var url_ = urlBuilder_.ToString();
                // RelativeOrAbsolute lets a relative URL through when no base URL is set;
                // HttpClient then resolves it against its BaseAddress, and without one the send
                // fails.
                request_.RequestUri = new Uri(url_, UriKind.RelativeOrAbsolute);

                // The second hook sees the finished URL as a string, which it cannot change, but
                // it can still alter the request itself, such as its headers or content, before
                // the send.
                await PrepareRequestAsync(client_, request_, url_, cancellationToken).ConfigureAwait(false);

                // ResponseHeadersRead makes the await return as soon as the headers arrive and
                // leaves the body unread. That is what lets a FileResponse stream a download
                // instead of buffering it whole.
                var response_ = await client_.SendAsync(request_, HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                // Stays true unless the body is handed out as a FileResponse. The finally uses it
                // so that an unread or partly read body is released on every other path.
                var disposeResponse_ = true;
                try
                {
                    // Gathered once from the response headers and then the content headers; a name
                    // in both keeps the content header's values because that loop runs second.
                    // Every ApiException built below carries this dictionary.
                    var headers_ = new Dictionary<string, IEnumerable<string>>();
                    foreach (var item_ in response_.Headers)
                        headers_[item_.Key] = item_.Value;
                    if (response_.Content != null && response_.Content.Headers != null)
                    {
                        foreach (var item_ in response_.Content.Headers)
                            headers_[item_.Key] = item_.Value;
                    }

                    // Runs for every reply, error replies included, before the status is read. If
                    // it throws, SendAsync ends there and the finally disposes the response.
                    await ProcessResponseAsync(client_, response_, cancellationToken).ConfigureAwait(false);

                    var status_ = (int)response_.StatusCode;
                    // 206 counts as success only for file results. For any other result type a 206
                    // reaches the unexpected-status exception further down.
                    if (typeof(T) == typeof(FileResponse) && (status_ == 200 || status_ == 206))
                    {
                        // A reply without content yields Stream.Null, so the caller always gets a
                        // stream object to read.
                        var responseStream_ = response_.Content == null ? Stream.Null : await ReadAsStreamAsync(response_.Content, cancellationToken).ConfigureAwait(false);
                        // The response is left open here because its body is the stream being
                        // returned; disposing it in the finally would close that stream under the
                        // caller.
                        disposeResponse_ = false;
                        return (T)(object)new FileResponse(status_, responseStream_, response_);
                    }
                    // Any body sent with a 200 or 204 is left unread and disposed. A 201 or 202
                    // for such an operation does not count as success and ends in the
                    // unexpected-status exception.
                    if (typeof(T) == typeof(object) && (status_ == 200 || status_ == 204))
                    {
                        return default(T);
                    }
                    // Only 200 yields a value for other result types, so a 201 or 204 for an
                    // operation that expects a DTO also ends in an exception below.
                    if (status_ == 200)
                    {
                        var objectResponse_ = await ReadObjectResponseAsync<T>(response_, headers_, cancellationToken).ConfigureAwait(false);
                        // For value-type results such as Guid this test is never true, because an
                        // unconstrained T compared with null is false for value types; only
                        // reference results can raise this exception.
                        if (objectResponse_.Object == null)
                            throw new ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null);
                        return objectResponse_.Object;
                    }
                    // These five codes have a typed error body: 409 is read as
                    // CommonErrorResponse, the others as ProblemDetails. ReadApiExceptionAsync
                    // only builds the exception, and the throw here raises it, so its stack trace
                    // starts in SendAsync.
                    switch (status_)
                    {
                        case 401: throw await ReadApiExceptionAsync<ProblemDetails>("Unauthorized", response_, headers_, cancellationToken).ConfigureAwait(false);
                        case 403: throw await ReadApiExceptionAsync<ProblemDetails>("Forbidden", response_, headers_, cancellationToken).ConfigureAwait(false);
                        case 409: throw await ReadApiExceptionAsync<CommonErrorResponse>("Conflict", response_, headers_, cancellationToken).ConfigureAwait(false);
                        case 422: throw await ReadApiExceptionAsync<ProblemDetails>("Unprocessable Content", response_, headers_, cancellationToken).ConfigureAwait(false);
                        case 429: throw await ReadApiExceptionAsync<ProblemDetails>("Too Many Requests", response_, headers_, cancellationToken).ConfigureAwait(false);
                    }
                    // Every remaining code gets a fixed message. Only 500, 503 and 504 have names
                    // of their own; a 404, for example, gives "The HTTP status code of the
                    // response was not expected (404)."
                    var message_ = status_ == 500 ? "Internal server error" : status_ == 503 ? "Service unavailable" : status_ == 504 ? "Gateway timeout"
                        : "The HTTP status code of the response was not expected (" + status_ + ").";
                    // With content the body is read whole as text for the exception. Without
                    // content, codes of 500 and above get "" and all others get null.
                    var responseText_ = response_.Content == null ? (status_ >= 500 ? string.Empty : null) : await ReadAsStringAsync(response_.Content, cancellationToken).ConfigureAwait(false);
                    throw new ApiException(message_, status_, responseText_, headers_, null);
                }
                finally
                {
                    // Reached on every exit: a returned result, any thrown ApiException, or a
                    // failure in ProcessResponseAsync or while reading the body. Only the
                    // FileResponse branch skips the dispose.
                    if (disposeResponse_)
                        response_.Dispose();
                }
            }
        }

        /// <summary>
        /// Builds the exception for a status that has a typed error body but does not throw it; the
        /// caller throws. A body that reads as null gives a plain ApiException with the generic
        /// null message and not the status's own message.
        /// </summary>
        private async Task<ApiException> ReadApiExceptionAsync<TBody>(string message, HttpResponseMessage response_, Dictionary<string, IEnumerable<string>> headers_, CancellationToken cancellationToken)
        {
            var status_ = (int)response_.StatusCode;
            var typedBody_ = await ReadObjectResponseAsync<TBody>(response_, headers_, cancellationToken).ConfigureAwait(false);
            if (typedBody_.Object == null)
                return new ApiException("Response was null which was not expected.", status_, typedBody_.Text, headers_, null);
            // The typed exception carries both the parsed body and its raw text, so a caller can
            // catch ApiException<ProblemDetails> or ApiException<CommonErrorResponse> and still
            // log what the server sent.
            return new ApiException<TBody>(message, status_, typedBody_.Text, headers_, typedBody_.Object, null);
        }

        /// <summary>
        /// Chooses the request content from the body's runtime type, checked in this order: a boxed
        /// (string, FileParameter) pair, any other non-null object, or no body at all.
        /// </summary>
        private HttpContent CreateContent(string method, object body)
        {
            // Checked before the general case, which would otherwise serialize the tuple to JSON
            // like any object. The operations pass it as ("file", file) or ("product", product),
            // and its first item is the form field name.
            if (body is ValueTuple<string, FileParameter> form)
            {
                var multipart_ = new MultipartFormDataContent();
                // The FileParameter's Data stream is wrapped, not copied. It is read during the
                // send, and StreamContent disposes it when the request is disposed at the end of
                // SendAsync.
                var file_ = new StreamContent(form.Item2.Data);
                // A FileParameter without ContentType sends its part with no content type header.
                if (!string.IsNullOrEmpty(form.Item2.ContentType))
                    file_.Headers.ContentType = MediaTypeHeaderValue.Parse(form.Item2.ContentType);
                // The file name falls back to the field name, so a FileParameter without FileName
                // goes with filename "file" or "product".
                multipart_.Add(file_, form.Item1, form.Item2.FileName ?? form.Item1);
                return multipart_;
            }
            if (body != null)
            {
                // The body is serialized with the shared settings. The content type set next
                // replaces StringContent's own "text/plain; charset=utf-8", so JSON bodies go as
                // bare "application/json".
                var content_ = new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(body, JsonSerializerSettings));
                content_.Headers.ContentType = MediaTypeHeaderValue.Parse("application/json");
                return content_;
            }
            // The empty body carries "application/json; charset=utf-8", as with
            // ToggleLicenseStateAsync or CloneTemplateAsync. Only GET and DELETE are excluded by
            // name, so any other method without a body, such as HEAD, would get this content too.
            return method == "GET" || method == "DELETE" ? null : new StringContent(string.Empty, Encoding.UTF8, "application/json");
        }

        /// <summary>
        /// next_ is shared by the path step and the query loop, so values are taken left to right
        /// across the whole template. The Regex.Replace lambda raises it once per match, in the
        /// order the matches occur.
        /// </summary>
        private void AppendOperationPath(StringBuilder urlBuilder_, string operationPath, object[] values)
        {
            var next_ = 0;
            // Only the part before the first '?' is treated as the path, and the part after it as
            // the query.
            var pathAndQuery_ = operationPath.Split('?');
            // The placeholder's name is never read: the n-th {...} takes the next value. Values
            // are escaped as data, so a customer_number "A/1" becomes "A%2F1" and stays a single
            // path segment.
            urlBuilder_.Append(Regex.Replace(pathAndQuery_[0], "{[^}]+}", m => Uri.EscapeDataString(ConvertToString(values[next_++], CultureInfo.InvariantCulture))));
            // A template without '?' needs exactly its path placeholders; no query is written.
            if (pathAndQuery_.Length == 1)
                return;

            // Example: GetAllTemplatesAsync with name null builds "templates?product_id=<guid>&"
            // and nothing for name; the final trim then leaves "templates?product_id=<guid>".
            // UpdateLicenseAsync with a null flag builds "licenses?", which is trimmed to
            // "licenses".
            urlBuilder_.Append('?');
            foreach (var parameter_ in pathAndQuery_[1].Split('&'))
            {
                // Only the name left of '=' is used and escaped; the {...} on the right is
                // ignored, and the parameter simply takes the next value in order.
                var name_ = Uri.EscapeDataString(parameter_.Substring(0, parameter_.IndexOf('=')));
                var value_ = values[next_++];
                // Strings are IEnumerable of char, so they are excluded and sent whole. A null
                // value is wrapped in a one-item array and filtered out, which drops the parameter
                // entirely. Example: operating_systems ["a", "b"] appends
                // "operating_systems=a&operating_systems=b&", while an empty list appends nothing.
                var items_ = value_ is IEnumerable collection_ && !(value_ is string) ? collection_.Cast<object>() : new[] { value_ };
                foreach (var item_ in items_.Where(i => i != null))
                {
                    // A DateTimeOffset? boxes as a plain DateTimeOffset, so nullable dates match
                    // too. "s" writes yyyy-MM-ddTHH:mm:ss of the value's own clock time with no
                    // offset and no fraction. Other values go through ConvertToString with the
                    // invariant culture and are then escaped.
                    var text_ = item_ is DateTimeOffset date_ ? date_.ToString("s", CultureInfo.InvariantCulture) : ConvertToString(item_, CultureInfo.InvariantCulture);
                    // Every pair ends with '&'. The trim after the loop removes the last one, or
                    // the '?' when no pair was written.
                    urlBuilder_.Append(name_).Append('=').Append(Uri.EscapeDataString(text_)).Append('&');
                }
            }
            // Drops the last '&', or the '?' when no parameter has a value.
            urlBuilder_.Length--;
        }

        // Administration: custom lists
        public virtual Task<ICollection<CustomListDto>> GetAllCustomListsAsync(Guid isv_id, CancellationToken cancellationToken)
            => SendAsync<ICollection<CustomListDto>>("GET", "api/v2/isv/{isv_id}/customlists", null, cancellationToken, isv_id);
        /// <summary>
        /// The whole DTO goes as the JSON body. Only a 200 with a non-null body succeeds, so a 201
        /// Created reply ends in an ApiException, as for every Add operation here.
        /// </summary>
        public virtual Task<CustomListDto> AddCustomListAsync(Guid isv_id, CustomListDto custom_list, CancellationToken cancellationToken)
            => SendAsync<CustomListDto>("POST", "api/v2/isv/{isv_id}/customlists", custom_list, cancellationToken, isv_id);
        public virtual Task<CustomListDto> UpdateCustomListAsync(Guid isv_id, CustomListDto custom_list, CancellationToken cancellationToken)
            => SendAsync<CustomListDto>("PUT", "api/v2/isv/{isv_id}/customlists", custom_list, cancellationToken, isv_id);
        /// <summary>
        /// PATCH sends the same full CustomListDto as the PUT above. With default Newtonsoft
        /// settings its null properties are written too, not left out.
        /// </summary>
        public virtual Task<CustomListDto> PatchCustomListAsync(Guid isv_id, CustomListDto custom_list, CancellationToken cancellationToken)
            => SendAsync<CustomListDto>("PATCH", "api/v2/isv/{isv_id}/customlists", custom_list, cancellationToken, isv_id);
        public virtual Task<CustomListDto> GetCustomListAsync(Guid isv_id, Guid custom_list_id, CancellationToken cancellationToken)
            => SendAsync<CustomListDto>("GET", "api/v2/isv/{isv_id}/customlists/{custom_list_id}", null, cancellationToken, isv_id, custom_list_id);
        /// <summary>
        /// Returns no value: 200 and 204 both succeed, and any body the server sends is not read.
        /// </summary>
        public virtual Task DeleteCustomListAsync(Guid isv_id, Guid custom_list_id, CancellationToken cancellationToken)
            => SendAsync<object>("DELETE", "api/v2/isv/{isv_id}/customlists/{custom_list_id}", null, cancellationToken, isv_id, custom_list_id);

        // Customers
        public virtual Task<ICollection<CustomerDto>> GetAllCustomersAsync(Guid isv_id, string name, CancellationToken cancellationToken)
            => SendAsync<ICollection<CustomerDto>>("GET", "api/v2/isv/{isv_id}/customers?name={name}", null, cancellationToken, isv_id, name);
        /// <summary>
        /// Same path as UpdateCustomerAsync but POST. The customer is identified only inside the
        /// body, since the URL carries nothing but isv_id.
        /// </summary>
        public virtual Task<CustomerDto> AddCustomerAsync(Guid isv_id, CustomerDto customer, CancellationToken cancellationToken)
            => SendAsync<CustomerDto>("POST", "api/v2/isv/{isv_id}/customers", customer, cancellationToken, isv_id);
        public virtual Task<CustomerDto> UpdateCustomerAsync(Guid isv_id, CustomerDto customer, CancellationToken cancellationToken)
            => SendAsync<CustomerDto>("PUT", "api/v2/isv/{isv_id}/customers", customer, cancellationToken, isv_id);
        public virtual Task<ICollection<CustomerLightDto>> GetAllCustomersLightAsync(Guid isv_id, CancellationToken cancellationToken)
            => SendAsync<ICollection<CustomerLightDto>>("GET", "api/v2/isv/{isv_id}/customers/light", null, cancellationToken, isv_id);
        /// <summary>
        /// A query sent as POST: the filter travels as a JSON body, and one lazy-load DTO comes
        /// back rather than a list.
        /// </summary>
        public virtual Task<CustomerLazyLoadDto> GetFilteredCustomersAsync(Guid isv_id, CustomerFilterDto customerFilter, CancellationToken cancellationToken)
            => SendAsync<CustomerLazyLoadDto>("POST", "api/v2/isv/{isv_id}/customers/filter", customerFilter, cancellationToken, isv_id);
        public virtual Task<CustomerDto> GetCustomerAsync(Guid isv_id, Guid customer_id, CancellationToken cancellationToken)
            => SendAsync<CustomerDto>("GET", "api/v2/isv/{isv_id}/customers/{customer_id}", null, cancellationToken, isv_id, customer_id);
        /// <summary>
        /// Unlike DeleteProductAsync, this delete expects the removed customer back. Only a 200
        /// with a body succeeds, so a 204 reply ends in an ApiException.
        /// </summary>
        public virtual Task<CustomerDto> DeleteCustomerAsync(Guid isv_id, Guid customer_id, CancellationToken cancellationToken)
            => SendAsync<CustomerDto>("DELETE", "api/v2/isv/{isv_id}/customers/{customer_id}", null, cancellationToken, isv_id, customer_id);
        /// <summary>
        /// customer_number is free text placed in the path. It is escaped as one segment, so a
        /// number that contains '/' or '?' does not split the route.
        /// </summary>
        public virtual Task<CustomerDto> GetCustomerByNumberAsync(Guid isv_id, string customer_number, CancellationToken cancellationToken)
            => SendAsync<CustomerDto>("GET", "api/v2/isv/{isv_id}/customers/number/{customer_number}", null, cancellationToken, isv_id, customer_number);
        public virtual Task<ICollection<CustomerContactDto>> GetCustomerContactsAsync(Guid isv_id, Guid customer_id, CancellationToken cancellationToken)
            => SendAsync<ICollection<CustomerContactDto>>("GET", "api/v2/isv/{isv_id}/customers/{customer_id}/contacts", null, cancellationToken, isv_id, customer_id);
        public virtual Task<CustomerContactDto> AddCustomerContactAsync(Guid isv_id, Guid customer_id, CustomerContactDto contact, CancellationToken cancellationToken)
            => SendAsync<CustomerContactDto>("POST", "api/v2/isv/{isv_id}/customers/{customer_id}/contacts", contact, cancellationToken, isv_id, customer_id);
        public virtual Task<CustomerContactDto> UpdateCustomerContactAsync(Guid isv_id, Guid customer_id, CustomerContactDto contact, CancellationToken cancellationToken)
            => SendAsync<CustomerContactDto>("PUT", "api/v2/isv/{isv_id}/customers/{customer_id}/contacts", contact, cancellationToken, isv_id, customer_id);
        /// <summary>
        /// PUT without a body: CreateContent sends an empty application/json body, and the updated
        /// contact comes back in a 200.
        /// </summary>
        public virtual Task<CustomerContactDto> ToggleCustomerContactStateAsync(Guid isv_id, Guid customer_id, Guid contact_id, CancellationToken cancellationToken)
            => SendAsync<CustomerContactDto>("PUT", "api/v2/isv/{isv_id}/customers/{customer_id}/contacts/{contact_id}/toggle", null, cancellationToken, isv_id, customer_id, contact_id);
        /// <summary>
        /// remove_b2c_identity is a plain bool, so the query always carries it, whether true or
        /// false.
        /// </summary>
        public virtual Task<CustomerContactDto> DeleteCustomerContactAsync(Guid isv_id, Guid customer_id, Guid contact_id, bool remove_b2c_identity, CancellationToken cancellationToken)
            => SendAsync<CustomerContactDto>("DELETE", "api/v2/isv/{isv_id}/customers/{customer_id}/contacts/{contact_id}?remove_b2c_identity={remove_b2c_identity}", null, cancellationToken, isv_id, customer_id, contact_id, remove_b2c_identity);
        public virtual Task<ICollection<CustomerContactDto>> GetCustomerContactByUserIdAsync(Guid isv_id, CancellationToken cancellationToken)
            => SendAsync<ICollection<CustomerContactDto>>("GET", "api/v2/isv/{isv_id}/customers/contacts/user", null, cancellationToken, isv_id);
        public virtual Task<ICollection<string>> GetCustomerContactLanguagesAsync(Guid isv_id, CancellationToken cancellationToken)
            => SendAsync<ICollection<string>>("GET", "api/v2/isv/{isv_id}/customers/contacts/languages", null, cancellationToken, isv_id);
        /// <summary>
        /// A null name leaves the query out entirely, giving ".../customers/types" with no '?'.
        /// </summary>
        public virtual Task<ICollection<CustomerTypeDto>> GetCustomerTypesAsync(Guid isv_id, string name, CancellationToken cancellationToken)
            => SendAsync<ICollection<CustomerTypeDto>>("GET", "api/v2/isv/{isv_id}/customers/types?name={name}", null, cancellationToken, isv_id, name);
        public virtual Task<CustomerTypeDto> AddCustomerTypeAsync(Guid isv_id, CustomerTypeDto type, CancellationToken cancellationToken)
            => SendAsync<CustomerTypeDto>("POST", "api/v2/isv/{isv_id}/customers/types", type, cancellationToken, isv_id);
        public virtual Task<CustomerTypeDto> UpdateCustomerTypeAsync(Guid isv_id, CustomerTypeDto type, CancellationToken cancellationToken)
            => SendAsync<CustomerTypeDto>("PUT", "api/v2/isv/{isv_id}/customers/types", type, cancellationToken, isv_id);
        /// <summary>
        /// new_type_id is not nullable and is always sent. type_id comes first among the values
        /// because path placeholders are filled before the query.
        /// </summary>
        public virtual Task<CustomerTypeDto> RemoveCustomerTypeAsync(Guid isv_id, Guid type_id, Guid new_type_id, CancellationToken cancellationToken)
            => SendAsync<CustomerTypeDto>("DELETE", "api/v2/isv/{isv_id}/customers/types/{type_id}?new_type_id={new_type_id}", null, cancellationToken, isv_id, type_id, new_type_id);
        /// <summary>
        /// ICollection&lt;object&gt; is not object itself, so this call sends Accept:
        /// application/json and needs a 200 with a non-null body.
        /// </summary>
        public virtual Task<ICollection<object>> GetCustomerCountAsync(Guid isv_id, CancellationToken cancellationToken)
            => SendAsync<ICollection<object>>("GET", "api/v2/isv/{isv_id}/customers/count", null, cancellationToken, isv_id);

        // Data exchange
        public virtual Task<CustomerDto> AddCustomerAsync(Guid isv_id, DataExchangeAddCustomerDto customerDto, CancellationToken cancellationToken)
            => SendAsync<CustomerDto>("POST", "api/v2/isv/{isv_id}/dataexchange/customers", customerDto, cancellationToken, isv_id);
        /// <summary>
        /// This and the AddCustomerAsync above it overload the Customers operations by body type. A
        /// DataExchange DTO selects the dataexchange route, and overload resolution depends on the
        /// static type of the argument.
        /// </summary>
        public virtual Task<CustomerDto> UpdateCustomerAsync(Guid isv_id, DataExchangeUpdateCustomerDto customerDto, CancellationToken cancellationToken)
            => SendAsync<CustomerDto>("PUT", "api/v2/isv/{isv_id}/dataexchange/customers", customerDto, cancellationToken, isv_id);
        public virtual Task<CustomerContactDto> AddOrUpdateCustomerContactAsync(Guid isv_id, DataExchangeAddOrUpdateCustomerContactDto customerContactDto, CancellationToken cancellationToken)
            => SendAsync<CustomerContactDto>("POST", "api/v2/isv/{isv_id}/dataexchange/customercontacts", customerContactDto, cancellationToken, isv_id);
        /// <summary>
        /// Chosen over the LicenseDto overload of AddLicenseAsync by argument type. This one posts
        /// to dataexchange/licenses and returns only the Guid, not the stored license.
        /// </summary>
        public virtual Task<Guid> AddLicenseAsync(Guid isv_id, DataExchangeAddLicenseDto licenseDto, CancellationToken cancellationToken)
            => SendAsync<Guid>("POST", "api/v2/isv/{isv_id}/dataexchange/licenses", licenseDto, cancellationToken, isv_id);
        public virtual Task<Guid> UpdateLicenseAsync(Guid isv_id, DataExchangeUpdateLicenseDto licenseDto, CancellationToken cancellationToken)
            => SendAsync<Guid>("PUT", "api/v2/isv/{isv_id}/dataexchange/licenses", licenseDto, cancellationToken, isv_id);
        public virtual Task<Guid> AddLicenseByDetailsAsync(Guid isv_id, LicenseImportByDetailsDto licenseDto, CancellationToken cancellationToken)
            => SendAsync<Guid>("POST", "api/v2/isv/{isv_id}/dataexchange/licenses/details", licenseDto, cancellationToken, isv_id);
        public virtual Task<Guid> UpdateLicenseByDetailsAsync(Guid isv_id, LicenseImportByDetailsPutDto licenseDto, CancellationToken cancellationToken)
            => SendAsync<Guid>("PUT", "api/v2/isv/{isv_id}/dataexchange/licenses/details", licenseDto, cancellationToken, isv_id);
        /// <summary>
        /// PATCH on the same path as the PUT above but with its own DTO type, serialized whole like
        /// every body.
        /// </summary>
        public virtual Task<Guid> PatchLicenseByDetailsAsync(Guid isv_id, LicenseImportByDetailsPatchDto licenseDto, CancellationToken cancellationToken)
            => SendAsync<Guid>("PATCH", "api/v2/isv/{isv_id}/dataexchange/licenses/details", licenseDto, cancellationToken, isv_id);
        /// <summary>
        /// Multipart upload: the CSV goes as form field "file" and the options go in the query.
        /// Example: delimiter ";" with both flags null gives "...customers/import?delimiter=%3B",
        /// because the two null flags are left out.
        /// </summary>
        public virtual Task<ImportResultDto> ImportCustomersFromCsvAsync(Guid isv_id, string delimiter, bool? overwrite_existing, bool? resume_on_error, FileParameter file, CancellationToken cancellationToken)
            => SendAsync<ImportResultDto>("POST", "api/v2/isv/{isv_id}/dataexchange/customers/import?delimiter={delimiter}&overwrite_existing={overwrite_existing}&resume_on_error={resume_on_error}", ("file", file), cancellationToken, isv_id, delimiter, overwrite_existing, resume_on_error);
        /// <summary>
        /// product_id is a nullable Guid here, so when it is null the query starts with delimiter.
        /// </summary>
        public virtual Task<ImportResultDto> ImportLicensesFromCsvAsync(Guid isv_id, Guid? product_id, string delimiter, bool? resume_on_error, FileParameter file, CancellationToken cancellationToken)
            => SendAsync<ImportResultDto>("POST", "api/v2/isv/{isv_id}/dataexchange/licenses/import?product_id={product_id}&delimiter={delimiter}&resume_on_error={resume_on_error}", ("file", file), cancellationToken, isv_id, product_id, delimiter, resume_on_error);
        /// <summary>
        /// Sends Accept: application/octet-stream. The FileResponse wraps the still-open response
        /// and its stream, since SendAsync disposes neither on 200 or 206.
        /// </summary>
        public virtual Task<FileResponse> DownloadCustomerCsvTemplateAsync(Guid isv_id, CancellationToken cancellationToken)
            => SendAsync<FileResponse>("GET", "api/v2/isv/{isv_id}/dataexchange/customers/template", null, cancellationToken, isv_id);
        public virtual Task<FileResponse> DownloadLicenseCsvTemplateAsync(Guid isv_id, CancellationToken cancellationToken)
            => SendAsync<FileResponse>("GET", "api/v2/isv/{isv_id}/dataexchange/licenses/template", null, cancellationToken, isv_id);

        // Data gathering
        public virtual Task<string> AddAnalyticalHeartbeatAsync(Guid isv_id, AnalyticalHeartbeatDto analyticalHeartbeat, CancellationToken cancellationToken)
            => SendAsync<string>("POST", "api/v2/isv/{isv_id}/heartbeats/analytical", analyticalHeartbeat, cancellationToken, isv_id);
        public virtual Task<ICollection<ConsumptionDto>> AddConsumptionHeartbeatAsync(Guid isv_id, FullConsumptionHeartbeatDto consumptionHeartbeat, CancellationToken cancellationToken)
            => SendAsync<ICollection<ConsumptionDto>>("POST", "api/v2/isv/{isv_id}/heartbeats/consumption", consumptionHeartbeat, cancellationToken, isv_id);
        /// <summary>
        /// The rollback is a POST of the transaction DTO, not a DELETE, so the transaction travels
        /// in the body.
        /// </summary>
        public virtual Task<ConsumptionDto> RollbackConsumptionHeartbeatAsync(Guid isv_id, ConsumptionTransactionDto consumptionTransaction, CancellationToken cancellationToken)
            => SendAsync<ConsumptionDto>("POST", "api/v2/isv/{isv_id}/heartbeats/consumption/rollback", consumptionTransaction, cancellationToken, isv_id);
        public virtual Task<string> AddUsageHeartbeatAsync(Guid isv_id, FullUsageHeartbeatDto usageHeartbeat, CancellationToken cancellationToken)
            => SendAsync<string>("POST", "api/v2/isv/{isv_id}/heartbeats/usage", usageHeartbeat, cancellationToken, isv_id);
        public virtual Task<string> AddUsageHeartbeatByNameAsync(Guid isv_id, FullUsageHeartbeatByNameDto usageHeartbeat, CancellationToken cancellationToken)
            => SendAsync<string>("POST", "api/v2/isv/{isv_id}/heartbeats/usage/byname", usageHeartbeat, cancellationToken, isv_id);

        // Licenses
        public virtual Task<LicenseDto> AddLicenseAsync(Guid isv_id, LicenseDto license, CancellationToken cancellationToken)
            => SendAsync<LicenseDto>("POST", "api/v2/isv/{isv_id}/licenses", license, cancellationToken, isv_id);
        /// <summary>
        /// A null flag leaves the query out, and the URL ends in ".../licenses" because the lone
        /// '?' is trimmed.
        /// </summary>
        public virtual Task<LicenseDto> UpdateLicenseAsync(Guid isv_id, bool? addTemplatePropertiesWhenMissing, LicenseDto license, CancellationToken cancellationToken)
            => SendAsync<LicenseDto>("PUT", "api/v2/isv/{isv_id}/licenses?addTemplatePropertiesWhenMissing={addTemplatePropertiesWhenMissing}", license, cancellationToken, isv_id, addTemplatePropertiesWhenMissing);
        public virtual Task<LicenseDto> GetLicenseAsync(Guid isv_id, Guid license_id, CancellationToken cancellationToken)
            => SendAsync<LicenseDto>("GET", "api/v2/isv/{isv_id}/licenses/{license_id}", null, cancellationToken, isv_id, license_id);
        /// <summary>
        /// Like DeleteCustomerAsync, this needs the deleted license back in a 200; a 204 would
        /// throw.
        /// </summary>
        public virtual Task<LicenseDto> DeleteLicenseAsync(Guid isv_id, Guid license_id, CancellationToken cancellationToken)
            => SendAsync<LicenseDto>("DELETE", "api/v2/isv/{isv_id}/licenses/{license_id}", null, cancellationToken, isv_id, license_id);
        /// <summary>
        /// PUT without a body gets the empty JSON content, and the license comes back in a 200.
        /// </summary>
        public virtual Task<LicenseDto> ToggleLicenseStateAsync(Guid isv_id, Guid license_id, CancellationToken cancellationToken)
            => SendAsync<LicenseDto>("PUT", "api/v2/isv/{isv_id}/licenses/{license_id}/toggle", null, cancellationToken, isv_id, license_id);
        public virtual Task<ICollection<SessionDto>> GetOpenSessionsAsync(Guid isv_id, Guid license_id, CancellationToken cancellationToken)
            => SendAsync<ICollection<SessionDto>>("GET", "api/v2/isv/{isv_id}/licenses/{license_id}/sessions", null, cancellationToken, isv_id, license_id);
        public virtual Task<LicenseLazyLoadDto> GetLicensesByFilterSettingsAsync(Guid isv_id, LicenseFilterDto filter, CancellationToken cancellationToken)
            => SendAsync<LicenseLazyLoadDto>("POST", "api/v2/isv/{isv_id}/licenses/filtersettings", filter, cancellationToken, isv_id);
        public virtual Task<ICollection<LicenseDto>> GetLicensesByFilterAsync(Guid isv_id, LicenseFilterDto filter, CancellationToken cancellationToken)
            => SendAsync<ICollection<LicenseDto>>("POST", "api/v2/isv/{isv_id}/licenses/filter", filter, cancellationToken, isv_id);
        /// <summary>
        /// Values follow the query order exactly. Each null one is dropped, and operating_systems
        /// and version_number repeat once per item. Example: sort_option null, descending true, the
        /// two lists empty, page 2 and page_size null leave only descending and page in the query.
        /// </summary>
        public virtual Task<ICollection<DeviceLicenseAssignmentDto>> GetLicenseAssignmentsAsync(Guid isv_id, Guid license_id, DevicesSortEnum? sort_option, bool? descending, bool? include_analytical_heartbeats, IEnumerable<string> operating_systems, IEnumerable<string> version_number, int? page, int? page_size, CancellationToken cancellationToken)
            => SendAsync<ICollection<DeviceLicenseAssignmentDto>>("GET", "api/v2/isv/{isv_id}/licenses/{license_id}/assignments?sort_option={sort_option}&descending={descending}&include_analytical_heartbeats={include_analytical_heartbeats}&operating_systems={operating_systems}&version_number={version_number}&page={page}&page_size={page_size}", null, cancellationToken, isv_id, license_id, sort_option, descending, include_analytical_heartbeats, operating_systems, version_number, page, page_size);
        public virtual Task<DeviceLicenseAssignmentDto> UpdateAssignmentAsync(Guid isv_id, Guid license_id, DeviceLicenseAssignmentDto assignment, CancellationToken cancellationToken)
            => SendAsync<DeviceLicenseAssignmentDto>("PUT", "api/v2/isv/{isv_id}/licenses/{license_id}/assignments", assignment, cancellationToken, isv_id, license_id);
        public virtual Task<DeviceLicenseAssignmentDto> GetAssignmentAsync(Guid isv_id, Guid license_id, Guid assignment_id, CancellationToken cancellationToken)
            => SendAsync<DeviceLicenseAssignmentDto>("GET", "api/v2/isv/{isv_id}/licenses/{license_id}/assignments/{assignment_id}", null, cancellationToken, isv_id, license_id, assignment_id);
        public virtual Task<ICollection<DeviceLicenseAssignmentDto>> DeleteLicenseAssignmentAsync(Guid isv_id, Guid license_id, Guid assignment_id, CancellationToken cancellationToken)
            => SendAsync<ICollection<DeviceLicenseAssignmentDto>>("DELETE", "api/v2/isv/{isv_id}/licenses/{license_id}/assignments/{assignment_id}", null, cancellationToken, isv_id, license_id, assignment_id);
        public virtual Task<ICollection<LicenseUserGroupDto>> GetLicenseUserGroupsAsync(Guid isv_id, Guid license_id, CancellationToken cancellationToken)
            => SendAsync<ICollection<LicenseUserGroupDto>>("GET", "api/v2/isv/{isv_id}/licenses/{license_id}/usergroups", null, cancellationToken, isv_id, license_id);
        public virtual Task<LicenseUserGroupDto> AddLicenseUserGroupAsync(Guid isv_id, Guid license_id, LicenseUserGroupDto user_group, CancellationToken cancellationToken)
            => SendAsync<LicenseUserGroupDto>("POST", "api/v2/isv/{isv_id}/licenses/{license_id}/usergroups", user_group, cancellationToken, isv_id, license_id);
        public virtual Task<LicenseUserGroupDto> UpdateLicenseUserGroupAsync(Guid isv_id, Guid license_id, LicenseUserGroupDto user_group, CancellationToken cancellationToken)
            => SendAsync<LicenseUserGroupDto>("PUT", "api/v2/isv/{isv_id}/licenses/{license_id}/usergroups", user_group, cancellationToken, isv_id, license_id);
        /// <summary>
        /// The signature lists user_group_id before license_id, but the values go as license_id,
        /// user_group_id to follow the path's placeholder order. Swapping them would put each id in
        /// the other's segment.
        /// </summary>
        public virtual Task<LicenseUserGroupDto> DeleteLicenseUserGroupAsync(Guid isv_id, Guid user_group_id, Guid license_id, bool remove_users, CancellationToken cancellationToken)
            => SendAsync<LicenseUserGroupDto>("DELETE", "api/v2/isv/{isv_id}/licenses/{license_id}/usergroups/{user_group_id}?remove_users={remove_users}", null, cancellationToken, isv_id, license_id, user_group_id, remove_users);
        public virtual Task<ICollection<LicenseUserDto>> GetLicenseUsersAsync(Guid isv_id, Guid license_id, CancellationToken cancellationToken)
            => SendAsync<ICollection<LicenseUserDto>>("GET", "api/v2/isv/{isv_id}/licenses/{license_id}/users", null, cancellationToken, isv_id, license_id);
        /// <summary>
        /// license_id is a string here, not a Guid. It is escaped and placed in the path like any
        /// other value.
        /// </summary>
        public virtual Task<LicenseUserDto> AddLicenseUserAsync(Guid isv_id, string license_id, LicenseUserDto licenseUser, CancellationToken cancellationToken)
            => SendAsync<LicenseUserDto>("POST", "api/v2/isv/{isv_id}/licenses/{license_id}/users", licenseUser, cancellationToken, isv_id, license_id);
        public virtual Task<LicenseUserDto> UpdateLicenseUserAsync(Guid isv_id, string license_id, LicenseUserDto licenseUser, CancellationToken cancellationToken)
            => SendAsync<LicenseUserDto>("PUT", "api/v2/isv/{isv_id}/licenses/{license_id}/users", licenseUser, cancellationToken, isv_id, license_id);
        /// <summary>
        /// user_id comes before license_id in the signature, yet license_id goes first among the
        /// values because it comes first in the path.
        /// </summary>
        public virtual Task<LicenseUserDto> DeleteLicenseUserAsync(Guid isv_id, string user_id, Guid license_id, CancellationToken cancellationToken)
            => SendAsync<LicenseUserDto>("DELETE", "api/v2/isv/{isv_id}/licenses/{license_id}/users/{user_id}", null, cancellationToken, isv_id, license_id, user_id);
        public virtual Task<ICollection<LicenseTypeDto>> GetLicenseTypesAsync(Guid isv_id, string name, CancellationToken cancellationToken)
            => SendAsync<ICollection<LicenseTypeDto>>("GET", "api/v2/isv/{isv_id}/licenses/types?name={name}", null, cancellationToken, isv_id, name);
        public virtual Task<LicenseTypeDto> AddLicenseTypeAsync(Guid isv_id, LicenseTypeDto type, CancellationToken cancellationToken)
            => SendAsync<LicenseTypeDto>("POST", "api/v2/isv/{isv_id}/licenses/types", type, cancellationToken, isv_id);
        public virtual Task<LicenseTypeDto> UpdateLicenseTypeAsync(Guid isv_id, LicenseTypeDto type, CancellationToken cancellationToken)
            => SendAsync<LicenseTypeDto>("PUT", "api/v2/isv/{isv_id}/licenses/types", type, cancellationToken, isv_id);
        public virtual Task<LicenseTypeDto> RemoveLicenseTypeAsync(Guid isv_id, Guid type_id, Guid new_type_id, CancellationToken cancellationToken)
            => SendAsync<LicenseTypeDto>("DELETE", "api/v2/isv/{isv_id}/licenses/types/{type_id}?new_type_id={new_type_id}", null, cancellationToken, isv_id, type_id, new_type_id);
        public virtual Task<ICollection<ItemTagAssignmentDto>> GetLicenseTagAssignmentsAsync(Guid isv_id, Guid license_id, CancellationToken cancellationToken)
            => SendAsync<ICollection<ItemTagAssignmentDto>>("GET", "api/v2/isv/{isv_id}/licenses/{license_id}/tags", null, cancellationToken, isv_id, license_id);
        public virtual Task<ICollection<ItemTagAssignmentDto>> UpdateLicenseTagAssignmentsAsync(Guid isv_id, Guid license_id, ICollection<ItemTagAssignmentDto> tagAssignments, CancellationToken cancellationToken)
            => SendAsync<ICollection<ItemTagAssignmentDto>>("PUT", "api/v2/isv/{isv_id}/licenses/{license_id}/tags", tagAssignments, cancellationToken, isv_id, license_id);
        public virtual Task<ICollection<HistoryDto>> GetAllLicenseHistoryAsync(Guid isv_id, Guid license_id, CancellationToken cancellationToken)
            => SendAsync<ICollection<HistoryDto>>("GET", "api/v2/isv/{isv_id}/licenses/{license_id}/history", null, cancellationToken, isv_id, license_id);
        public virtual Task<HistoryDto> GetLicenseHistoryAsync(Guid isv_id, Guid license_id, Guid history_id, CancellationToken cancellationToken)
            => SendAsync<HistoryDto>("GET", "api/v2/isv/{isv_id}/licenses/{license_id}/history/{history_id}", null, cancellationToken, isv_id, license_id, history_id);
        /// <summary>
        /// date_from and date_to go in format "s" without their offset, so two values with
        /// different offsets but the same clock time are sent alike. limitations repeats once per
        /// Guid, and every null argument is left out.
        /// </summary>
        public virtual Task<ConsumptionHeartbeatLazyLoadDto> GetConsumptionHeartbeatsAsync(Guid isv_id, Guid license_id, Guid? transaction_id, string user_id, string client_id, DateTimeOffset? date_from, DateTimeOffset? date_to, IEnumerable<Guid> limitations, CancellationToken cancellationToken)
            => SendAsync<ConsumptionHeartbeatLazyLoadDto>("GET", "api/v2/isv/{isv_id}/licenses/{license_id}/consumptionheartbeats?transaction_id={transaction_id}&user_id={user_id}&client_id={client_id}&date_from={date_from}&date_to={date_to}&limitations={limitations}", null, cancellationToken, isv_id, license_id, transaction_id, user_id, client_id, date_from, date_to, limitations);
        public virtual Task<ICollection<ConsumptionBalanceDto>> GetConsumptionBalanceAsync(Guid isv_id, Guid license_id, CancellationToken cancellationToken)
            => SendAsync<ICollection<ConsumptionBalanceDto>>("GET", "api/v2/isv/{isv_id}/licenses/{license_id}/consumptionbalance", null, cancellationToken, isv_id, license_id);
        /// <summary>
        /// PUT with no body and no result: an empty JSON body is sent, and a 200 or 204 succeeds.
        /// </summary>
        public virtual Task ResetConsumptionBalanceAsync(Guid isv_id, Guid license_id, Guid limitation_id, CancellationToken cancellationToken)
            => SendAsync<object>("PUT", "api/v2/isv/{isv_id}/licenses/{license_id}/consumptionbalance/{limitation_id}/reset", null, cancellationToken, isv_id, license_id, limitation_id);
        public virtual Task RecalculateConsumptionBalanceAsync(Guid isv_id, Guid license_id, Guid limitation_id, CancellationToken cancellationToken)
            => SendAsync<object>("PUT", "api/v2/isv/{isv_id}/licenses/{license_id}/consumptionbalance/{limitation_id}/recalculate", null, cancellationToken, isv_id, license_id, limitation_id);

        // License bundles
        public virtual Task<ICollection<LicenseBundleDto>> GetLicenseBundlesAsync(Guid isv_id, Guid? customer_id, CancellationToken cancellationToken)
            => SendAsync<ICollection<LicenseBundleDto>>("GET", "api/v2/isv/{isv_id}/licensebundles?customer_id={customer_id}", null, cancellationToken, isv_id, customer_id);
        public virtual Task<LicenseBundleDto> AddLicenseBundleAsync(Guid isv_id, LicenseBundleDto licenseBundle, CancellationToken cancellationToken)
            => SendAsync<LicenseBundleDto>("POST", "api/v2/isv/{isv_id}/licensebundles", licenseBundle, cancellationToken, isv_id);
        public virtual Task<LicenseBundleDto> UpdateLicenseBundleAsync(Guid isv_id, LicenseBundleDto licenseBundle, CancellationToken cancellationToken)
            => SendAsync<LicenseBundleDto>("PUT", "api/v2/isv/{isv_id}/licensebundles", licenseBundle, cancellationToken, isv_id);
        public virtual Task<LicenseBundleDto> GetLicenseBundleAsync(Guid isv_id, Guid license_bundle_id, CancellationToken cancellationToken)
            => SendAsync<LicenseBundleDto>("GET", "api/v2/isv/{isv_id}/licensebundles/{license_bundle_id}", null, cancellationToken, isv_id, license_bundle_id);
        public virtual Task<LicenseBundleDto> DeleteLicenseBundleAsync(Guid isv_id, Guid license_bundle_id, CancellationToken cancellationToken)
            => SendAsync<LicenseBundleDto>("DELETE", "api/v2/isv/{isv_id}/licensebundles/{license_bundle_id}", null, cancellationToken, isv_id, license_bundle_id);

        // Lookup
        public virtual Task<Guid> LookupCustomerAsync(Guid isv_id, LookupCustomerDto lookupDto, CancellationToken cancellationToken)
            => SendAsync<Guid>("POST", "api/v2/isv/{isv_id}/lookup/customer", lookupDto, cancellationToken, isv_id);
        public virtual Task<ICollection<Guid>> LookupLicensesAsync(Guid isv_id, LookupDto lookupDto, CancellationToken cancellationToken)
            => SendAsync<ICollection<Guid>>("POST", "api/v2/isv/{isv_id}/lookup/licenses", lookupDto, cancellationToken, isv_id);
        public virtual Task<Guid> LookupProductAsync(Guid isv_id, LookupProductDto lookupDto, CancellationToken cancellationToken)
            => SendAsync<Guid>("POST", "api/v2/isv/{isv_id}/lookup/product", lookupDto, cancellationToken, isv_id);

        // Products
        public virtual Task<ICollection<ProductDto>> GetAllProductsAsync(Guid isv_id, string name, CancellationToken cancellationToken)
            => SendAsync<ICollection<ProductDto>>("GET", "api/v2/isv/{isv_id}/products?name={name}", null, cancellationToken, isv_id, name);
        public virtual Task<ProductDto> AddProductAsync(Guid isv_id, ProductDto productDto, CancellationToken cancellationToken)
            => SendAsync<ProductDto>("POST", "api/v2/isv/{isv_id}/products", productDto, cancellationToken, isv_id);
        public virtual Task<ProductDto> UpdateProductAsync(Guid isv_id, ProductDto productDto, CancellationToken cancellationToken)
            => SendAsync<ProductDto>("PUT", "api/v2/isv/{isv_id}/products", productDto, cancellationToken, isv_id);
        public virtual Task<ProductDto> GetProductAsync(Guid isv_id, Guid product_id, CancellationToken cancellationToken)
            => SendAsync<ProductDto>("GET", "api/v2/isv/{isv_id}/products/{product_id}", null, cancellationToken, isv_id, product_id);
        /// <summary>
        /// No result is expected, so unlike DeleteCustomerAsync a 204 reply succeeds here.
        /// </summary>
        public virtual Task DeleteProductAsync(Guid isv_id, Guid product_id, CancellationToken cancellationToken)
            => SendAsync<object>("DELETE", "api/v2/isv/{isv_id}/products/{product_id}", null, cancellationToken, isv_id, product_id);
        public virtual Task<ProductDetailsDto> GetProductDetailsAsync(Guid isv_id, Guid product_id, CancellationToken cancellationToken)
            => SendAsync<ProductDetailsDto>("GET", "api/v2/isv/{isv_id}/products/{product_id}/details", null, cancellationToken, isv_id, product_id);
        public virtual Task<ICollection<HistoryDto>> GetProductHistoryAsync(Guid isv_id, Guid product_id, CancellationToken cancellationToken)
            => SendAsync<ICollection<HistoryDto>>("GET", "api/v2/isv/{isv_id}/products/{product_id}/history", null, cancellationToken, isv_id, product_id);
        /// <summary>
        /// The export comes back as a stream. A 206 is also accepted, and then the stream holds the
        /// partial body.
        /// </summary>
        public virtual Task<FileResponse> ExportFullProductAsync(Guid isv_id, Guid product_id, CancellationToken cancellationToken)
            => SendAsync<FileResponse>("GET", "api/v2/isv/{isv_id}/products/{product_id}/export", null, cancellationToken, isv_id, product_id);
        /// <summary>
        /// Multipart with form field "product". The uploaded stream is disposed with the request
        /// when SendAsync ends, so it cannot be reused for a second call.
        /// </summary>
        public virtual Task<FullProductDto> ImportProductFromFileAsync(Guid isv_id, FileParameter product, CancellationToken cancellationToken)
            => SendAsync<FullProductDto>("POST", "api/v2/isv/{isv_id}/products/import", ("product", product), cancellationToken, isv_id);
        public virtual Task<ICollection<FeatureDto>> GetAllFeaturesAsync(Guid isv_id, Guid product_id, CancellationToken cancellationToken)
            => SendAsync<ICollection<FeatureDto>>("GET", "api/v2/isv/{isv_id}/products/{product_id}/features", null, cancellationToken, isv_id, product_id);
        public virtual Task<FeatureDto> GetFeatureByIdAsync(Guid isv_id, Guid product_id, Guid feature_id, CancellationToken cancellationToken)
            => SendAsync<FeatureDto>("GET", "api/v2/isv/{isv_id}/products/{product_id}/features/{feature_id}", null, cancellationToken, isv_id, product_id, feature_id);
        public virtual Task<FeatureDto> AddFeatureAsync(Guid isv_id, Guid product_id, FeatureDto featureDto, CancellationToken cancellationToken)
            => SendAsync<FeatureDto>("POST", "api/v2/isv/{isv_id}/products/{product_id}/features", featureDto, cancellationToken, isv_id, product_id);
        public virtual Task<FeatureDto> UpdateFeatureAsync(Guid isv_id, Guid product_id, FeatureDto featureDto, CancellationToken cancellationToken)
            => SendAsync<FeatureDto>("PUT", "api/v2/isv/{isv_id}/products/{product_id}/features", featureDto, cancellationToken, isv_id, product_id);
        public virtual Task DeleteFeatureAsync(Guid isv_id, Guid product_id, Guid feature_id, CancellationToken cancellationToken)
            => SendAsync<object>("DELETE", "api/v2/isv/{isv_id}/products/{product_id}/features/{feature_id}", null, cancellationToken, isv_id, product_id, feature_id);
        public virtual Task<ICollection<LimitationDto>> GetAllLimitationsAsync(Guid isv_id, Guid product_id, CancellationToken cancellationToken)
            => SendAsync<ICollection<LimitationDto>>("GET", "api/v2/isv/{isv_id}/products/{product_id}/limitations", null, cancellationToken, isv_id, product_id);
        public virtual Task<LimitationDto> GetLimitationByIdAsync(Guid isv_id, Guid product_id, Guid limitation_id, CancellationToken cancellationToken)
            => SendAsync<LimitationDto>("GET", "api/v2/isv/{isv_id}/products/{product_id}/limitations/{limitation_id}", null, cancellationToken, isv_id, product_id, limitation_id);
        public virtual Task<LimitationDto> AddLimitationAsync(Guid isv_id, Guid product_id, LimitationDto limitationDto, CancellationToken cancellationToken)
            => SendAsync<LimitationDto>("POST", "api/v2/isv/{isv_id}/products/{product_id}/limitations", limitationDto, cancellationToken, isv_id, product_id);
        public virtual Task<LimitationDto> UpdateLimitationAsync(Guid isv_id, Guid product_id, LimitationDto limitationDto, CancellationToken cancellationToken)
            => SendAsync<LimitationDto>("PUT", "api/v2/isv/{isv_id}/products/{product_id}/limitations", limitationDto, cancellationToken, isv_id, product_id);
        public virtual Task DeleteLimitationAsync(Guid isv_id, Guid product_id, Guid limitation_id, CancellationToken cancellationToken)
            => SendAsync<object>("DELETE", "api/v2/isv/{isv_id}/products/{product_id}/limitations/{limitation_id}", null, cancellationToken, isv_id, product_id, limitation_id);
        public virtual Task<ICollection<ConstrainedVariableDto>> GetAllConstrainedVariablesAsync(Guid isv_id, Guid product_id, CancellationToken cancellationToken)
            => SendAsync<ICollection<ConstrainedVariableDto>>("GET", "api/v2/isv/{isv_id}/products/{product_id}/constrainedvariables", null, cancellationToken, isv_id, product_id);
        public virtual Task<ConstrainedVariableDto> GetConstrainedVariableByIdAsync(Guid isv_id, Guid product_id, Guid variable_id, CancellationToken cancellationToken)
            => SendAsync<ConstrainedVariableDto>("GET", "api/v2/isv/{isv_id}/products/{product_id}/constrainedvariables/{variable_id}", null, cancellationToken, isv_id, product_id, variable_id);
        public virtual Task<ConstrainedVariableDto> AddConstrainedVariableAsync(Guid isv_id, Guid product_id, ConstrainedVariableDto constrainedVariableDto, CancellationToken cancellationToken)
            => SendAsync<ConstrainedVariableDto>("POST", "api/v2/isv/{isv_id}/products/{product_id}/constrainedvariables", constrainedVariableDto, cancellationToken, isv_id, product_id);
        public virtual Task<ConstrainedVariableDto> UpdateConstrainedVariableAsync(Guid isv_id, Guid product_id, ConstrainedVariableDto constrainedVariableDto, CancellationToken cancellationToken)
            => SendAsync<ConstrainedVariableDto>("PUT", "api/v2/isv/{isv_id}/products/{product_id}/constrainedvariables", constrainedVariableDto, cancellationToken, isv_id, product_id);
        public virtual Task DeleteConstrainedVariableAsync(Guid isv_id, Guid product_id, Guid variable_id, CancellationToken cancellationToken)
            => SendAsync<object>("DELETE", "api/v2/isv/{isv_id}/products/{product_id}/constrainedvariables/{variable_id}", null, cancellationToken, isv_id, product_id, variable_id);
        public virtual Task<ICollection<VariableDto>> GetAllVariablesAsync(Guid isv_id, Guid product_id, CancellationToken cancellationToken)
            => SendAsync<ICollection<VariableDto>>("GET", "api/v2/isv/{isv_id}/products/{product_id}/variables", null, cancellationToken, isv_id, product_id);
        public virtual Task<VariableDto> AddVariableAsync(Guid isv_id, Guid product_id, VariableDto variableDto, CancellationToken cancellationToken)
            => SendAsync<VariableDto>("POST", "api/v2/isv/{isv_id}/products/{product_id}/variables", variableDto, cancellationToken, isv_id, product_id);
        public virtual Task<EmailTemplateDto> GetEmailTemplateByIdAsync(Guid isv_id, Guid product_id, Guid email_template_id, CancellationToken cancellationToken)
            => SendAsync<EmailTemplateDto>("GET", "api/v2/isv/{isv_id}/products/{product_id}/emailtemplates/{email_template_id}", null, cancellationToken, isv_id, product_id, email_template_id);
        public virtual Task<EmailTemplateDto> AddEmailTemplateAsync(Guid isv_id, Guid product_id, EmailTemplateDto emailTemplateDto, CancellationToken cancellationToken)
            => SendAsync<EmailTemplateDto>("POST", "api/v2/isv/{isv_id}/products/{product_id}/emailtemplates", emailTemplateDto, cancellationToken, isv_id, product_id);
        public virtual Task<EmailTemplateDto> UpdateEmailTemplateAsync(Guid isv_id, Guid product_id, EmailTemplateDto emailTemplateDto, CancellationToken cancellationToken)
            => SendAsync<EmailTemplateDto>("PUT", "api/v2/isv/{isv_id}/products/{product_id}/emailtemplates", emailTemplateDto, cancellationToken, isv_id, product_id);
        public virtual Task DeleteEmailTemplateAsync(Guid isv_id, Guid product_id, Guid email_template_id, CancellationToken cancellationToken)
            => SendAsync<object>("DELETE", "api/v2/isv/{isv_id}/products/{product_id}/emailtemplates/{email_template_id}", null, cancellationToken, isv_id, product_id, email_template_id);
        public virtual Task<ICollection<AnalyticalFieldDto>> GetAllAnalyticalFieldsAsync(Guid isv_id, Guid product_id, CancellationToken cancellationToken)
            => SendAsync<ICollection<AnalyticalFieldDto>>("GET", "api/v2/isv/{isv_id}/products/{product_id}/analyticalfields", null, cancellationToken, isv_id, product_id);
        public virtual Task<AnalyticalFieldDto> GetAnalyticalFieldByIdAsync(Guid isv_id, Guid product_id, Guid analytical_field_id, CancellationToken cancellationToken)
            => SendAsync<AnalyticalFieldDto>("GET", "api/v2/isv/{isv_id}/products/{product_id}/analyticalfields/{analytical_field_id}", null, cancellationToken, isv_id, product_id, analytical_field_id);
        public virtual Task<AnalyticalFieldDto> AddAnalyticalFieldAsync(Guid isv_id, Guid product_id, AnalyticalFieldDto analyticalFieldDto, CancellationToken cancellationToken)
            => SendAsync<AnalyticalFieldDto>("POST", "api/v2/isv/{isv_id}/products/{product_id}/analyticalfields", analyticalFieldDto, cancellationToken, isv_id, product_id);
        public virtual Task<AnalyticalFieldDto> UpdateAnalyticalFieldAsync(Guid isv_id, Guid product_id, AnalyticalFieldDto analyticalFieldDto, CancellationToken cancellationToken)
            => SendAsync<AnalyticalFieldDto>("PUT", "api/v2/isv/{isv_id}/products/{product_id}/analyticalfields", analyticalFieldDto, cancellationToken, isv_id, product_id);
        public virtual Task DeleteAnalyticalFieldAsync(Guid isv_id, Guid product_id, Guid analytical_field_id, CancellationToken cancellationToken)
            => SendAsync<object>("DELETE", "api/v2/isv/{isv_id}/products/{product_id}/analyticalfields/{analytical_field_id}", null, cancellationToken, isv_id, product_id, analytical_field_id);
        public virtual Task<ICollection<UsageModuleDto>> GetAllUsageModulesAsync(Guid isv_id, Guid product_id, CancellationToken cancellationToken)
            => SendAsync<ICollection<UsageModuleDto>>("GET", "api/v2/isv/{isv_id}/products/{product_id}/usagemodules", null, cancellationToken, isv_id, product_id);
        public virtual Task<UsageModuleDto> GetUsageModuleByIdAsync(Guid isv_id, Guid product_id, Guid usage_module_id, CancellationToken cancellationToken)
            => SendAsync<UsageModuleDto>("GET", "api/v2/isv/{isv_id}/products/{product_id}/usagemodules/{usage_module_id}", null, cancellationToken, isv_id, product_id, usage_module_id);
        public virtual Task<UsageModuleDto> AddUsageModuleAsync(Guid isv_id, Guid product_id, UsageModuleDto usageModuleDto, CancellationToken cancellationToken)
            => SendAsync<UsageModuleDto>("POST", "api/v2/isv/{isv_id}/products/{product_id}/usagemodules", usageModuleDto, cancellationToken, isv_id, product_id);
        public virtual Task<UsageModuleDto> UpdateUsageModuleAsync(Guid isv_id, Guid product_id, UsageModuleDto usageModuleDto, CancellationToken cancellationToken)
            => SendAsync<UsageModuleDto>("PUT", "api/v2/isv/{isv_id}/products/{product_id}/usagemodules", usageModuleDto, cancellationToken, isv_id, product_id);
        public virtual Task DeleteUsageModuleAsync(Guid isv_id, Guid product_id, Guid usage_module_id, CancellationToken cancellationToken)
            => SendAsync<object>("DELETE", "api/v2/isv/{isv_id}/products/{product_id}/usagemodules/{usage_module_id}", null, cancellationToken, isv_id, product_id, usage_module_id);
        public virtual Task<ICollection<UsageFeatureDto>> GetAllUsageFeaturesAsync(Guid isv_id, Guid product_id, CancellationToken cancellationToken)
            => SendAsync<ICollection<UsageFeatureDto>>("GET", "api/v2/isv/{isv_id}/products/{product_id}/usagefeatures", null, cancellationToken, isv_id, product_id);
        public virtual Task<UsageFeatureDto> GetUsageFeatureByIdAsync(Guid isv_id, Guid product_id, Guid usage_feature_id, CancellationToken cancellationToken)
            => SendAsync<UsageFeatureDto>("GET", "api/v2/isv/{isv_id}/products/{product_id}/usagefeatures/{usage_feature_id}", null, cancellationToken, isv_id, product_id, usage_feature_id);
        public virtual Task<UsageFeatureDto> AddUsageFeatureAsync(Guid isv_id, Guid product_id, UsageFeatureDto usageFeatureDto, CancellationToken cancellationToken)
            => SendAsync<UsageFeatureDto>("POST", "api/v2/isv/{isv_id}/products/{product_id}/usagefeatures", usageFeatureDto, cancellationToken, isv_id, product_id);
        public virtual Task<UsageFeatureDto> UpdateUsageFeatureAsync(Guid isv_id, Guid product_id, UsageFeatureDto usageFeatureDto, CancellationToken cancellationToken)
            => SendAsync<UsageFeatureDto>("PUT", "api/v2/isv/{isv_id}/products/{product_id}/usagefeatures", usageFeatureDto, cancellationToken, isv_id, product_id);
        public virtual Task DeleteUsageFeatureAsync(Guid isv_id, Guid product_id, Guid usage_feature_id, CancellationToken cancellationToken)
            => SendAsync<object>("DELETE", "api/v2/isv/{isv_id}/products/{product_id}/usagefeatures/{usage_feature_id}", null, cancellationToken, isv_id, product_id, usage_feature_id);
        public virtual Task<ICollection<ProductSoftwareShipmentPropertyDto>> GetAllSoftwareShipmentPropertiesAsync(Guid isv_id, Guid product_id, CancellationToken cancellationToken)
            => SendAsync<ICollection<ProductSoftwareShipmentPropertyDto>>("GET", "api/v2/isv/{isv_id}/products/{product_id}/softwareshipmentproperties", null, cancellationToken, isv_id, product_id);
        public virtual Task<ProductSoftwareShipmentPropertyDto> GetSoftwareShipmentPropertyByIdAsync(Guid isv_id, Guid product_id, Guid property_id, CancellationToken cancellationToken)
            => SendAsync<ProductSoftwareShipmentPropertyDto>("GET", "api/v2/isv/{isv_id}/products/{product_id}/softwareshipmentproperties/{property_id}", null, cancellationToken, isv_id, product_id, property_id);
        /// <summary>
        /// defaultValue goes in the query, not in the DTO body; null leaves it out and the URL ends
        /// at "softwareshipmentproperties".
        /// </summary>
        public virtual Task<ProductSoftwareShipmentPropertyDto> AddSoftwareShipmentPropertyAsync(Guid isv_id, Guid product_id, string defaultValue, ProductSoftwareShipmentPropertyDto propertyDto, CancellationToken cancellationToken)
            => SendAsync<ProductSoftwareShipmentPropertyDto>("POST", "api/v2/isv/{isv_id}/products/{product_id}/softwareshipmentproperties?defaultValue={defaultValue}", propertyDto, cancellationToken, isv_id, product_id, defaultValue);
        public virtual Task<ProductSoftwareShipmentPropertyDto> UpdateSoftwareShipmentPropertyAsync(Guid isv_id, Guid product_id, ProductSoftwareShipmentPropertyDto propertyDto, CancellationToken cancellationToken)
            => SendAsync<ProductSoftwareShipmentPropertyDto>("PUT", "api/v2/isv/{isv_id}/products/{product_id}/softwareshipmentproperties", propertyDto, cancellationToken, isv_id, product_id);
        public virtual Task DeleteSoftwareShipmentPropertyAsync(Guid isv_id, Guid product_id, Guid property_id, CancellationToken cancellationToken)
            => SendAsync<object>("DELETE", "api/v2/isv/{isv_id}/products/{product_id}/softwareshipmentproperties/{property_id}", null, cancellationToken, isv_id, product_id, property_id);
        public virtual Task<ICollection<SoftwareReleaseLimitationDto>> GetAllSoftwareReleaseLimitationsAsync(Guid isv_id, Guid product_id, CancellationToken cancellationToken)
            => SendAsync<ICollection<SoftwareReleaseLimitationDto>>("GET", "api/v2/isv/{isv_id}/products/{product_id}/softwarereleaselimitations", null, cancellationToken, isv_id, product_id);
        public virtual Task<SoftwareReleaseLimitationDto> GetSoftwareReleaseLimitationByIdAsync(Guid isv_id, Guid product_id, Guid software_release_limitation_id, CancellationToken cancellationToken)
            => SendAsync<SoftwareReleaseLimitationDto>("GET", "api/v2/isv/{isv_id}/products/{product_id}/softwarereleaselimitations/{software_release_limitation_id}", null, cancellationToken, isv_id, product_id, software_release_limitation_id);
        public virtual Task<SoftwareReleaseLimitationDto> AddSoftwareReleaseLimitationAsync(Guid isv_id, Guid product_id, SoftwareReleaseLimitationDto softwareReleaseLimitationDto, CancellationToken cancellationToken)
            => SendAsync<SoftwareReleaseLimitationDto>("POST", "api/v2/isv/{isv_id}/products/{product_id}/softwarereleaselimitations", softwareReleaseLimitationDto, cancellationToken, isv_id, product_id);
        public virtual Task<SoftwareReleaseLimitationDto> UpdateSoftwareReleaseLimitationAsync(Guid isv_id, Guid product_id, SoftwareReleaseLimitationDto softwareReleaseLimitationDto, CancellationToken cancellationToken)
            => SendAsync<SoftwareReleaseLimitationDto>("PUT", "api/v2/isv/{isv_id}/products/{product_id}/softwarereleaselimitations", softwareReleaseLimitationDto, cancellationToken, isv_id, product_id);
        /// <summary>
        /// Both ids are required Guids: the first fills the path and the replacement goes in the
        /// query, so the query is never empty.
        /// </summary>
        public virtual Task DeleteSoftwareReleaseLimitationAsync(Guid isv_id, Guid product_id, Guid software_release_limitation_id, Guid new_software_release_limitation_id, CancellationToken cancellationToken)
            => SendAsync<object>("DELETE", "api/v2/isv/{isv_id}/products/{product_id}/softwarereleaselimitations/{software_release_limitation_id}?new_software_release_limitation_id={new_software_release_limitation_id}", null, cancellationToken, isv_id, product_id, software_release_limitation_id, new_software_release_limitation_id);
        public virtual Task<ICollection<SoftwareShipmentDto>> GetAllSoftwareShipmentsAsync(Guid isv_id, Guid product_id, Guid software_release_limitation_id, CancellationToken cancellationToken)
            => SendAsync<ICollection<SoftwareShipmentDto>>("GET", "api/v2/isv/{isv_id}/products/{product_id}/softwarereleaselimitations/{software_release_limitation_id}/softwareshipments", null, cancellationToken, isv_id, product_id, software_release_limitation_id);
        /// <summary>
        /// Four path placeholders are filled in order from the four Guids, and there is no query.
        /// </summary>
        public virtual Task<SoftwareShipmentDto> GetSoftwareShipmentByIdAsync(Guid isv_id, Guid product_id, Guid software_release_limitation_id, Guid software_shipment_id, CancellationToken cancellationToken)
            => SendAsync<SoftwareShipmentDto>("GET", "api/v2/isv/{isv_id}/products/{product_id}/softwarereleaselimitations/{software_release_limitation_id}/softwareshipments/{software_shipment_id}", null, cancellationToken, isv_id, product_id, software_release_limitation_id, software_shipment_id);
        public virtual Task<SoftwareShipmentDto> AddSoftwareShipmentAsync(Guid isv_id, Guid product_id, Guid software_release_limitation_id, SoftwareShipmentDto softwareShipmentDto, CancellationToken cancellationToken)
            => SendAsync<SoftwareShipmentDto>("POST", "api/v2/isv/{isv_id}/products/{product_id}/softwarereleaselimitations/{software_release_limitation_id}/softwareshipments", softwareShipmentDto, cancellationToken, isv_id, product_id, software_release_limitation_id);
        public virtual Task<SoftwareShipmentDto> UpdateSoftwareShipmentAsync(Guid isv_id, Guid product_id, Guid software_release_limitation_id, SoftwareShipmentDto softwareShipmentDto, CancellationToken cancellationToken)
            => SendAsync<SoftwareShipmentDto>("PUT", "api/v2/isv/{isv_id}/products/{product_id}/softwarereleaselimitations/{software_release_limitation_id}/softwareshipments", softwareShipmentDto, cancellationToken, isv_id, product_id, software_release_limitation_id);
        public virtual Task DeleteSoftwareShipmentAsync(Guid isv_id, Guid product_id, Guid software_release_limitation_id, Guid software_shipment_id, CancellationToken cancellationToken)
            => SendAsync<object>("DELETE", "api/v2/isv/{isv_id}/products/{product_id}/softwarereleaselimitations/{software_release_limitation_id}/softwareshipments/{software_shipment_id}", null, cancellationToken, isv_id, product_id, software_release_limitation_id, software_shipment_id);

        // Templates
        public virtual Task<ICollection<TemplateDto>> GetAllTemplatesAsync(Guid isv_id, Guid product_id, string name, CancellationToken cancellationToken)
            => SendAsync<ICollection<TemplateDto>>("GET", "api/v2/isv/{isv_id}/templates?product_id={product_id}&name={name}", null, cancellationToken, isv_id, product_id, name);
        public virtual Task<TemplateDto> AddTemplateAsync(Guid isv_id, TemplateDto template, CancellationToken cancellationToken)
            => SendAsync<TemplateDto>("POST", "api/v2/isv/{isv_id}/templates", template, cancellationToken, isv_id);
        public virtual Task<TemplateDto> UpdateTemplateAsync(Guid isv_id, TemplateDto template, CancellationToken cancellationToken)
            => SendAsync<TemplateDto>("PUT", "api/v2/isv/{isv_id}/templates", template, cancellationToken, isv_id);
        public virtual Task<TemplateDto> GetTemplateAsync(Guid isv_id, Guid template_id, CancellationToken cancellationToken)
            => SendAsync<TemplateDto>("GET", "api/v2/isv/{isv_id}/templates/{template_id}", null, cancellationToken, isv_id, template_id);
        /// <summary>
        /// new_template_id is not nullable, so the query always names a replacement, and the
        /// deleted template comes back in a 200.
        /// </summary>
        public virtual Task<TemplateDto> DeleteTemplateAsync(Guid isv_id, Guid template_id, Guid new_template_id, CancellationToken cancellationToken)
            => SendAsync<TemplateDto>("DELETE", "api/v2/isv/{isv_id}/templates/{template_id}?new_template_id={new_template_id}", null, cancellationToken, isv_id, template_id, new_template_id);
        /// <summary>
        /// POST without a body sends the empty JSON content, and the new template comes back in a
        /// 200.
        /// </summary>
        public virtual Task<TemplateDto> CloneTemplateAsync(Guid isv_id, Guid template_id, CancellationToken cancellationToken)
            => SendAsync<TemplateDto>("POST", "api/v2/isv/{isv_id}/templates/{template_id}/clone", null, cancellationToken, isv_id, template_id);
        public virtual Task<ICollection<HistoryDto>> GetTemplateHistoryAsync(Guid isv_id, Guid template_id, CancellationToken cancellationToken)
            => SendAsync<ICollection<HistoryDto>>("GET", "api/v2/isv/{isv_id}/templates/{template_id}/history", null, cancellationToken, isv_id, template_id);

        // Provisioning: ProcessResponseAsync keeps the answers of activations, heartbeats and session/open
        public virtual Task<LicenseInfoDto> ActivateLicenseAsync(Guid isv_id, ActivateClientDto activateClient, CancellationToken cancellationToken)
            => SendAsync<LicenseInfoDto>("POST", "api/v2/isv/{isv_id}/provisioning/activations", activateClient, cancellationToken, isv_id);
        public virtual Task<LicenseInfoDto> AddHeartbeatAsync(Guid isv_id, AddHeartbeatDto heartbeat, CancellationToken cancellationToken)
            => SendAsync<LicenseInfoDto>("POST", "api/v2/isv/{isv_id}/provisioning/heartbeats", heartbeat, cancellationToken, isv_id);
        public virtual Task<ICollection<LicenseDto>> GetLicensesByUserAsync(Guid isv_id, GetLicensesByUserDto licensesByUser, CancellationToken cancellationToken)
            => SendAsync<ICollection<LicenseDto>>("POST", "api/v2/isv/{isv_id}/provisioning/licenses", licensesByUser, cancellationToken, isv_id);
        /// <summary>
        /// Takes the same SessionRequestDto as CloseSessionAsync; only the path and the result type
        /// differ.
        /// </summary>
        public virtual Task<SessionStatusDto> OpenSessionAsync(Guid isv_id, SessionRequestDto sessionRequest, CancellationToken cancellationToken)
            => SendAsync<SessionStatusDto>("POST", "api/v2/isv/{isv_id}/provisioning/session/open", sessionRequest, cancellationToken, isv_id);
        /// <summary>
        /// The string result is read from the 200 body through ReadObjectResponseAsync, as other
        /// results are, and not taken from the raw text.
        /// </summary>
        public virtual Task<string> CloseSessionAsync(Guid isv_id, SessionRequestDto sessionRequest, CancellationToken cancellationToken)
            => SendAsync<string>("POST", "api/v2/isv/{isv_id}/provisioning/session/close", sessionRequest, cancellationToken, isv_id);
    }
}
