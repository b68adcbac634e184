/*
 * Implements part of an HTTP API client. It builds a GET request for one template history entry,
 * sends it through one shared HttpClient, and maps each status code to either a deserialized
 * HistoryDto or an ApiException. Around every request, the string overload of PrepareRequestAsync
 * adds a random nonce header and captures session-open POST bodies. ProcessResponseAsync then
 * checks the response signature and the signed nonce before the status is examined, and afterwards
 * stores license and session data for offline use. Signatures use an HMAC-SHA256 shared key in
 * mode 1 or an RSA public key in mode 2, and the same checks let GetOfflineLicense and
 * TryGetSessionStatus accept data read back from storage.
 */
namespace Nortaro.Client
{
#pragma warning disable 108 // Disable "CS0108 '{derivedDto}.ToJson()' hides inherited member '{dtoBase}.ToJson()'. Use the new keyword if hiding was intended."
#pragma warning disable 114 // Disable "CS0114 '{derivedDto}.RaisePropertyChanged(String)' hides inherited member 'dtoBase.RaisePropertyChanged(String)'. To make the current member override that implementation, add the override keyword. Otherwise add the new keyword."
#pragma warning disable 472 // Disable "CS0472 The result of the expression is always 'false' since a value of type 'Int32' is never equal to 'null' of type 'Int32?'
#pragma warning disable 1573 // Disable "CS1573 Parameter '...' has no matching param tag in the XML comment for ...
#pragma warning disable 1591 // Disable "CS1591 Missing XML comment for publicly visible type or member ..."

    using System.Linq;
    using System.Text;
    using System.Threading.Tasks;
    using System.Collections.Generic;
    using System.Collections.Concurrent;
    using System;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Globalization;
    using System.IO;
    using System.Net;
    using System.Runtime.Serialization;
    using System.Runtime.CompilerServices;
    using System.Reflection;
    using Newtonsoft.Json;
    using Nortaro.Client.DeviceInfos;
    using Nortaro.Client.Interfaces;
    using Nortaro.Client.Impl;
    using System.Xml;
    using System.Security.Cryptography.Xml;
    using System.Security.Cryptography;
    using System.Text.Json;

    internal partial class ApiProxiesV2 : IApiProxiesV2
    {
        /// <summary>
        /// Fetches one history record. The three ids become escaped path segments appended directly
        /// after _baseUrl, with no separator added here. The method returns only on 200 with a
        /// non-null body. Every other status throws an ApiException, which carries the parsed error
        /// body for 401, 403, 409, 422 and 429.
        /// </summary>
        public virtual async Task<HistoryDto> GetTemplateHistoryDetailAsync(Guid isv_id, Guid template_id, Guid history_id, System.Threading.CancellationToken cancellationToken)
        {
            // The constructor's shared client is used, and disposeClient_ stays false, so the
            // finally block never disposes it and later calls keep its default headers.
            var client_ = _httpClient;
            var disposeClient_ = false;
            try
            {
                // This request instance is the key for the nonce and open-session dictionaries, so
                // ProcessResponseAsync must find its entries before the using block disposes it.
                using (var request_ = new HttpRequestMessage())
                {
                    request_.Method = new HttpMethod("GET");
                    request_.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("application/json"));

                    var urlBuilder_ = new System.Text.StringBuilder();
                    // When _baseUrl is null or empty, the URL stays relative, and sending it then
                    // needs a BaseAddress on the client.
                    if (!string.IsNullOrEmpty(_baseUrl)) urlBuilder_.Append(_baseUrl);
                    // Operation Path: "api/v2/isv/{isv_id}/templates/{template_id}/history/{history_id}"
                    urlBuilder_.Append("api/v2/isv/");
                    // A Guid goes through the final Convert.ToString branch of ConvertToString and
                    // comes out in hyphenated form; EscapeDataString leaves it unchanged because
                    // it contains only hex digits and hyphens.
                    urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(isv_id, System.Globalization.CultureInfo.InvariantCulture)));
                    urlBuilder_.Append("/templates/");
                    urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(template_id, System.Globalization.CultureInfo.InvariantCulture)));
                    urlBuilder_.Append("/history/");
                    urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(history_id, System.Globalization.CultureInfo.InvariantCulture)));

                    // This overload only completes a finished task; it runs while the URL is still
                    // a builder.
                    await PrepareRequestAsync(client_, request_, urlBuilder_, cancellationToken).ConfigureAwait(false);

                    var url_ = urlBuilder_.ToString();
                    request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);

                    // Runs after RequestUri is set because it inspects the final URL. It adds the
                    // nonce header and, for a POST to a path ending in provisioning/session/open,
                    // captures the body; for this GET only the nonce step applies.
                    await PrepareRequestAsync(client_, request_, url_, cancellationToken).ConfigureAwait(false);

                    // ResponseHeadersRead returns as soon as headers arrive, so the body is read
                    // later by the signature check, by ReadObjectResponseAsync or by
                    // ReadAsStringAsync.
                    var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    var disposeResponse_ = true;
                    try
                    {
                        // Response and content headers are merged into one dictionary for
                        // ApiException; a content header with the same name as a response header
                        // overwrites it.
                        var headers_ = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.IEnumerable<string>>();
                        foreach (var item_ in response_.Headers)
                            headers_[item_.Key] = item_.Value;
                        if (response_.Content != null && response_.Content.Headers != null)
                        {
                            foreach (var item_ in response_.Content.Headers)
                                headers_[item_.Key] = item_.Value;
                        }

                        // Runs before the status check, so a bad signature or nonce throws a plain
                        // Exception instead of an ApiException from the mapping below. On 200 it
                        // may also write license or session data.
                        await ProcessResponseAsync(client_, response_, cancellationToken).ConfigureAwait(false);

                        var status_ = (int)response_.StatusCode;
                        if (status_ == 200)
                        {
                            var objectResponse_ = await ReadObjectResponseAsync<HistoryDto>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            // A body that deserializes to null, such as the JSON literal null or
                            // an empty body, is an error even with status 200.
                            if (objectResponse_.Object == null)
                            {
                                throw new ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null);
                            }
                            return objectResponse_.Object;
                        }
                        else
                        if (status_ == 401)
                        {
                            // The 401 body is parsed as ProblemDetails; if it parses to null, the
                            // generic ApiException with the raw text is thrown instead of the
                            // typed one.
                            var objectResponse_ = await ReadObjectResponseAsync<ProblemDetails>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null);
                            }
                            throw new ApiException<ProblemDetails>("Unauthorized", status_, objectResponse_.Text, headers_, objectResponse_.Object, null);
                        }
                        else
                        if (status_ == 403)
                        {
                            var objectResponse_ = await ReadObjectResponseAsync<ProblemDetails>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null);
                            }
                            throw new ApiException<ProblemDetails>("Forbidden", status_, objectResponse_.Text, headers_, objectResponse_.Object, null);
                        }
                        else
                        if (status_ == 409)
                        {
                            // 409 is the only error status whose body is read as
                            // CommonErrorResponse, and, together with 200, the only status whose
                            // signature and nonce were verified.
                            var objectResponse_ = await ReadObjectResponseAsync<CommonErrorResponse>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null);
                            }
                            throw new ApiException<CommonErrorResponse>("Conflict", status_, objectResponse_.Text, headers_, objectResponse_.Object, null);
                        }
                        else
                        if (status_ == 422)
                        {
                            var objectResponse_ = await ReadObjectResponseAsync<ProblemDetails>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null);
                            }
                            throw new ApiException<ProblemDetails>("Unprocessable content", status_, objectResponse_.Text, headers_, objectResponse_.Object, null);
                        }
                        else
                        if (status_ == 429)
                        {
                            var objectResponse_ = await ReadObjectResponseAsync<ProblemDetails>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null);
                            }
                            throw new ApiException<ProblemDetails>("Too many requests", status_, objectResponse_.Text, headers_, objectResponse_.Object, null);
                        }
                        else
                        if (status_ == 500)
                        {
                            // For 500, 503 and 504 the body is kept as raw text, not parsed, with
                            // an empty string when there is no content.
                            var responseData_ = response_.Content == null ? string.Empty : await ReadAsStringAsync(response_.Content, cancellationToken).ConfigureAwait(false);
                            throw new ApiException("Internal server error", status_, responseData_, headers_, null);
                        }
                        else
                        if (status_ == 503)
                        {
                            var responseData_ = response_.Content == null ? string.Empty : await ReadAsStringAsync(response_.Content, cancellationToken).ConfigureAwait(false);
                            throw new ApiException("Service unavailable", status_, responseData_, headers_, null);
                        }
                        else
                        if (status_ == 504)
                        {
                            var responseData_ = response_.Content == null ? string.Empty : await ReadAsStringAsync(response_.Content, cancellationToken).ConfigureAwait(false);
                            throw new ApiException("Gateway timeout", status_, responseData_, headers_, null);
                        }
                        else
                        {
                            // Any unlisted status, including other 2xx codes, ends here; a missing
                            // body gives null text, not an empty string.
                            var responseData_ = response_.Content == null ? null : await ReadAsStringAsync(response_.Content, cancellationToken).ConfigureAwait(false);
                            throw new ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseData_, headers_, null);
                        }
                    }
                    finally
                    {
                        // disposeResponse_ is never cleared here, so the response is always
                        // disposed, whether the method returns or throws.
                        if (disposeResponse_)
                            response_.Dispose();
                    }
                }
            }
            finally
            {
                if (disposeClient_)
                    client_.Dispose();
            }
        }

        /// <summary>
        /// Both helpers call the HttpContent read methods that take no token, so cancellationToken
        /// does not affect the read itself.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        static private Task<string> ReadAsStringAsync(System.Net.Http.HttpContent content, System.Threading.CancellationToken cancellationToken)
        {
            return content.ReadAsStringAsync();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        static private Task<Stream> ReadAsStreamAsync(System.Net.Http.HttpContent content, System.Threading.CancellationToken cancellationToken)
        {
            return content.ReadAsStreamAsync();
        }

        /// <summary>
        /// Chooses how ReadObjectResponseAsync reads bodies. True reads the whole text first, so it
        /// can appear in ApiException and ObjectResponseResult.Text; false deserializes straight
        /// from the stream and leaves Text empty.
        /// </summary>
        public bool ReadResponseAsString { get; set; }

        /// <summary>
        /// Returns default(T) with empty text when there is no response or content, which the
        /// callers above turn into a "Response was null" ApiException. Json.NET errors are wrapped
        /// in an ApiException that carries the status code and the merged headers.
        /// </summary>
        protected virtual async Task<ObjectResponseResult<T>> ReadObjectResponseAsync<T>(HttpResponseMessage response, System.Collections.Generic.IReadOnlyDictionary<string, System.Collections.Generic.IEnumerable<string>> headers, System.Threading.CancellationToken cancellationToken)
        {
            if (response == null || response.Content == null)
            {
                return new ObjectResponseResult<T>(default(T), string.Empty);
            }

            if (ReadResponseAsString)
            {
                var responseText = await ReadAsStringAsync(response.Content, cancellationToken).ConfigureAwait(false);
                try
                {
                    // Uses the same JsonSerializerSettings property as the stream branch, so both
                    // modes deserialize alike.
                    var typedBody = Newtonsoft.Json.JsonConvert.DeserializeObject<T>(responseText, JsonSerializerSettings);
                    return new ObjectResponseResult<T>(typedBody, responseText);
                }
                catch (Newtonsoft.Json.JsonException exception)
                {
                    var message = "Could not deserialize the response body string as " + typeof(T).FullName + ".";
                    throw new ApiException(message, (int)response.StatusCode, responseText, headers, exception);
                }
            }
            else
            {
                try
                {
                    using (var responseStream = await ReadAsStreamAsync(response.Content, cancellationToken).ConfigureAwait(false))
                    using (var streamReader = new System.IO.StreamReader(responseStream))
                    using (var jsonTextReader = new Newtonsoft.Json.JsonTextReader(streamReader))
                    {
                        var serializer = Newtonsoft.Json.JsonSerializer.Create(JsonSerializerSettings);
                        // The stream, reader and JSON reader are all disposed by the using blocks
                        // once deserialization returns.
                        var typedBody = serializer.Deserialize<T?>(jsonTextReader);
                        return new ObjectResponseResult<T>(typedBody, string.Empty);
                    }
                }
                catch (Newtonsoft.Json.JsonException exception)
                {
                    var message = "Could not deserialize the response body stream as " + typeof(T).FullName + ".";
                    // The stream has already been consumed, so this exception carries an empty
                    // body text.
                    throw new ApiException(message, (int)response.StatusCode, string.Empty, headers, exception);
                }
            }
        }

        /// <summary>
        /// Turns a value into URL text. Null gives "", enums use their EnumMember value or
        /// otherwise their underlying number, bools are lowercase, byte arrays become Base64, other
        /// arrays are comma-joined element by element, and anything else uses Convert.ToString with
        /// the given culture.
        /// </summary>
        private string ConvertToString(object? value, System.Globalization.CultureInfo cultureInfo)
        {
            if (value == null)
            {
                return "";
            }

            if (value is System.Enum)
            {
                // GetName returns null for a numeric value with no named member; that case skips
                // this block and reaches the final Convert.ToString, which gives the number.
                string? name = System.Enum.GetName(value.GetType(), value);
                if (name != null)
                {
                    FieldInfo? field = System.Reflection.IntrospectionExtensions.GetTypeInfo(value.GetType()).GetDeclaredField(name);
                    if (field != null)
                    {
                        EnumMemberAttribute? customAttribute = System.Reflection.CustomAttributeExtensions.GetCustomAttribute(field, typeof(System.Runtime.Serialization.EnumMemberAttribute)) as EnumMemberAttribute;
                        if (customAttribute != null)
                        {
                            // An EnumMember attribute without a Value falls back to the member
                            // name.
                            if (customAttribute.Value == null)
                            {
                                return name;
                            }

                            return customAttribute.Value;
                        }
                    }

                    // Without EnumMember the underlying number is used, not the name; a member
                    // whose value is 3 becomes "3".
                    string? text = System.Convert.ToString(System.Convert.ChangeType(value, System.Enum.GetUnderlyingType(value.GetType()), cultureInfo));
                    if (text != null)
                    {
                        return text;
                    }

                    return string.Empty;
                }
            }
            else
            {
                if (value is bool)
                {
                    // Gives "true" or "false" instead of .NET's "True" or "False".
                    return System.Convert.ToString((bool)value, cultureInfo).ToLowerInvariant();
                }

                if (value is byte[])
                {
                    return System.Convert.ToBase64String((byte[])value);
                }

                // string[] is checked before the general array case and joined as is, without
                // per-element conversion.
                if (value is string[])
                {
                    return string.Join(",", (string[])value);
                }

                if (value.GetType().IsArray)
                {
                    Array array = (Array)value;
                    string[] valueTexts = new string[array.Length];
                    for (int i = 0; i < array.Length; i++)
                    {
                        // Each element is converted recursively with the same rules, so an int[]
                        // {1, 2} becomes "1,2" and an array of enums becomes their converted
                        // values.
                        valueTexts[i] = ConvertToString(array.GetValue(i), cultureInfo);
                    }

                    return string.Join(",", valueTexts);
                }
            }

            string? result = System.Convert.ToString(value, cultureInfo);
            if (result != null)
            {
                return result;
            }

            return "";
        }

        /// <summary>
        /// Sets up the single HttpClient that every request uses. The handler sends default
        /// credentials, the provisioning key becomes a default header, and the User-Agent carries
        /// the assembly's name and version. The nonce and open-session maps start empty, and JSON
        /// settings are created lazily on first use.
        /// </summary>
        public ApiProxiesV2(string baseUrl, string provisioningKey)
        {
            BaseUrl = baseUrl;

            var handler = new HttpClientHandler
            {
                UseDefaultCredentials = true,
                ServerCertificateCustomValidationCallback = (message, cert, chain, error) =>
                {
                    // Records the server's chain of trust once for each
                    // SetCheckHttpsCertificate(true). The flag is cleared on the first handshake
                    // after it is set, so HttpsChainOfTrust keeps that chain until the flag is set
                    // again.
                    if (_checkHttpsCertificate)
                    {
                        _checkHttpsCertificate = false;
                        _httpsChainOfTrustInfos = new List<CertificateInfoDto>(chain.ChainOfTrustInfos());
                    }

                    // A connection is allowed only when the handshake reported no SSL policy
                    // errors.
                    return error == System.Net.Security.SslPolicyErrors.None;
                }
            };

            // Both maps are keyed by HttpRequestMessage instance and hold a UTC timestamp used for
            // age-based pruning.
            _openSessionRequests = new ConcurrentDictionary<HttpRequestMessage, (byte[] requestMessage, DateTime timestamp)>();
            _nonces = new ConcurrentDictionary<HttpRequestMessage, (byte[] nonce, DateTime timestamp)>();
            // Starts the clock for the first five-minute nonce sweep in VerifySignedNonce.
            _lastNoncesEvaluationTimestamp = DateTime.UtcNow;

            var assembly = Assembly.GetAssembly(this.GetType());
            var assemblyName = assembly?.GetName();
            _httpClient = new HttpClient(handler);
            // Falls back to a fixed product name and version when the assembly or its name can't
            // be obtained.
            _httpClient.DefaultRequestHeaders.UserAgent.Add(new ProductInfoHeaderValue(assemblyName?.Name ?? "Nortaro.Client", assemblyName?.Version.ToString() ?? "2.1"));
            // The provisioning key starts as the default credential header; SetAdminKey and
            // SetBearer swap it out later.
            _httpClient.DefaultRequestHeaders.Add(provisioningKeyHeader, provisioningKey);

            _settings = new System.Lazy<Newtonsoft.Json.JsonSerializerSettings>(CreateSerializerSettings);
        }

        /// <summary>
        /// Only completes; the real preparation needs the finished URL string and happens in the
        /// other overload.
        /// </summary>
        private static async Task PrepareRequestAsync(HttpClient client, HttpRequestMessage request, System.Text.StringBuilder builder, System.Threading.CancellationToken token)
        {
            await Task.CompletedTask;
        }

        /// <summary>
        /// Adds a nonce to every request unless signature validation is off. Then, only when a
        /// storage strategy is set and the method is POST, it compares the last three URL segments
        /// with provisioning/session/open. On a match it stores the request body with the current
        /// time, so ProcessResponseAsync can pair it with the response.
        /// </summary>
        private async Task PrepareRequestAsync(HttpClient client, HttpRequestMessage request, string url, System.Threading.CancellationToken token)
        {
            AddNonce(request);

            if (_dataStorageStrategy == null)
            {
                return;
            }
            if (HttpMethod.Post != request.Method)
            {
                return;
            }
            // Splits the full URL, so only the final three segments matter; a query string
            // attached to the last segment prevents a match with "open".
            string[] splittedUrl = url.Split('/');
            if ("provisioning" == splittedUrl[splittedUrl.Length - 3] && "session" == splittedUrl[splittedUrl.Length - 2] && "open" == splittedUrl[splittedUrl.Length - 1])
            {
                // The body is read before SendAsync; these exact bytes later become the first part
                // of the stored session data.
                _openSessionRequests[request] = (await request.Content.ReadAsByteArrayAsync(), DateTime.UtcNow);
            }
        }

        /// <summary>
        /// The order matters. The signature is checked first and throws on mismatch, then the
        /// signed nonce for 200 and 409. Only after both checks, for a 200 answer to a POST with a
        /// storage strategy set, are provisioning results persisted.
        /// </summary>
        private async Task ProcessResponseAsync(HttpClient client, HttpResponseMessage response, System.Threading.CancellationToken token)
        {
            // test signature of response
            if (!await IsSignatureValid(response))
            {
                throw new Exception("The signature value is not valid!");
            }

            // verify signed nonce
            if (HttpStatusCode.OK == response.StatusCode || HttpStatusCode.Conflict == response.StatusCode)
            {
                VerifySignedNonce(response);
            }

            // Non-200 responses stop here, so a 409 is verified but never stored.
            if (HttpStatusCode.OK != response.StatusCode)
            {
                return;
            }

            // temp store
            if (_dataStorageStrategy == null)
            {
                return;
            }
            if (HttpMethod.Post == response.RequestMessage.Method)
            {
                // Uses only the unescaped path, so unlike the full-URL split in
                // PrepareRequestAsync, a query string does not affect the segment match.
                string[] splittedUri = response.RequestMessage.RequestUri.GetComponents(UriComponents.Path, UriFormat.Unescaped).Split('/');
                // Matches paths ending in provisioning/heartbeats or provisioning/activations. The
                // response body and its signature header are stored as license info, which
                // GetOfflineLicense later reads and verifies again.
                if ("provisioning" == splittedUri[splittedUri.Length - 2])
                {
                    if ("heartbeats" == splittedUri[splittedUri.Length - 1] || "activations" == splittedUri[splittedUri.Length - 1])
                    {
                        // Storage failures and a missing signature header are caught here, so a
                        // successful online call still returns normally.
                        try
                        {
                            byte[] responseBytes = await response.Content.ReadAsByteArrayAsync();
                            IEnumerable<string> signatureIeS;
                            response.Headers.TryGetValues("x-nortaro-signature", out signatureIeS);

                            DataStorageStrategy.WriteLicenseInfo(responseBytes, signatureIeS.First<string>());
                        }
                        catch (Exception)
                        {
                        }

                        // Returning here skips the session checks below for heartbeat and
                        // activation responses.
                        return;
                    }
                }
                // Handles paths ending in provisioning/session/open or provisioning/session/close.
                if ("provisioning" == splittedUri[splittedUri.Length - 3] && "session" == splittedUri[splittedUri.Length - 2])
                {
                    if ("open" == splittedUri[splittedUri.Length - 1])
                    {
                        try
                        {
                            // If no request was captured for this instance, TryGetValue leaves a
                            // default tuple with a null array. ToBase64String then throws, the
                            // catch handles it, and nothing is written.
                            _openSessionRequests.TryGetValue(response.RequestMessage, out var rawSessionRequest);
                            var rawSessionResponse = await response.Content.ReadAsByteArrayAsync();
                            IEnumerable<string> signatureIeS;
                            response.Headers.TryGetValues("x-nortaro-signature", out signatureIeS);

                            // Session data is three dot-separated parts: the Base64 request body,
                            // the Base64 response body, and the signature header as received.
                            // Request bytes {1, 2, 3}, for example, give "AQID" as the first part.
                            // TryGetSessionStatus splits on '.' and expects exactly three parts,
                            // which holds because neither Base64 nor hex signatures contain dots.
                            var sessionDataBuilder = new StringBuilder();
                            sessionDataBuilder.Append(Convert.ToBase64String(rawSessionRequest.requestMessage));
                            sessionDataBuilder.Append('.');
                            sessionDataBuilder.Append(Convert.ToBase64String(rawSessionResponse));
                            sessionDataBuilder.Append('.');
                            sessionDataBuilder.Append(signatureIeS.First<string>());
                            DataStorageStrategy.WriteSessionData(sessionDataBuilder.ToString());
                            // Drops the captured request only after the session data has been
                            // written.
                            _openSessionRequests.Remove(response.RequestMessage);
                        }
                        catch (Exception)
                        {
                        }
                        finally
                        {
                            // Every open-session response, whether storing succeeded or not, also
                            // prunes captured requests older than five minutes; one captured six
                            // minutes earlier is removed.
                            TimeSpan span = TimeSpan.FromMinutes(5);
                            DateTime utcNow = DateTime.UtcNow;

                            foreach (var kvp in _openSessionRequests.Where(s => utcNow - s.Value.timestamp > span).ToArray())
                            {
                                _openSessionRequests.Remove(kvp);
                            }
                        }
                    }
                    // A close response removes the stored session data, so TryGetSessionStatus
                    // returns false afterwards.
                    if ("close" == splittedUri[splittedUri.Length - 1])
                    {
                        try
                        {
                            DataStorageStrategy.RemoveSessionData();
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }

            return;
        }

        /// <summary>
        /// In the code below, 0 turns signature and nonce checks off, 1 selects the HMAC-SHA256
        /// shared key, and 2 selects the RSA public key.
        /// </summary>
        public void SetSignatureValidationMode(int signatureValidationMode)
        {
            _signatureValidationMode = signatureValidationMode;
        }

        public void SetDataStorageStrategy(ITemporaryOfflineDataStorageStrategy strategy)
        {
            _dataStorageStrategy = strategy;
        }

        public ITemporaryOfflineDataStorageStrategy? DataStorageStrategy
        {
            get { return _dataStorageStrategy; }
        }

        /// <summary>
        /// Takes ownership of the key: the previously set RSA instance is disposed, so callers must
        /// not keep using it.
        /// </summary>
        public void SetSignaturePublicKey(RSA signaturePublicKeyRsa)
        {
            _signaturePublicKeyRsa?.Dispose();
            _signaturePublicKeyRsa = signaturePublicKeyRsa;
        }

        /// <summary>
        /// The string's UTF-8 bytes become the HMAC-SHA256 key for every mode-1 check.
        /// </summary>
        public void SetSignatureSymmetricKey(string symmetricEncryptionKey)
        {
            _symmetricEncryptionKey = symmetricEncryptionKey;
        }

        /// <summary>
        /// RemoveAllAuthorizationHeaders runs before the new header is added. Like the admin and
        /// bearer setters, this changes the shared client's default headers, so it affects every
        /// later request from this instance.
        /// </summary>
        public void SetProvisioningKey(string provisioningKey)
        {
            RemoveAllAuthorizationHeaders();
            _httpClient.DefaultRequestHeaders.Add(provisioningKeyHeader, provisioningKey);
        }

        public void SetAdminKey(string adminKey)
        {
            RemoveAllAuthorizationHeaders();
            _httpClient.DefaultRequestHeaders.Add(adminKeyHeader, adminKey);
        }

        public void SetBearer(string bearer)
        {
            RemoveAllAuthorizationHeaders();
            _httpClient.DefaultRequestHeaders.Add(authorizationHeader, bearer);
        }

        /// <summary>
        /// A null or empty id only removes the header.
        /// </summary>
        public void SetLastModifiedById(string? lastModifiedById)
        {
            _httpClient.DefaultRequestHeaders.Remove(lastModifiedByHeader);
            if (!string.IsNullOrEmpty(lastModifiedById))
            {
                _httpClient.DefaultRequestHeaders.Add(lastModifiedByHeader, lastModifiedById);
            }
        }

        /// <summary>
        /// HttpClient allows changing Timeout only before its first request is sent; later calls
        /// throw InvalidOperationException.
        /// </summary>
        public void SetHttpClientTimeout(TimeSpan timeout)
        {
            _httpClient.Timeout = timeout;
        }

        /// <summary>
        /// Setting true arms a one-time capture of the next server certificate chain in the
        /// handshake callback.
        /// </summary>
        public void SetCheckHttpsCertificate(bool check)
        {
            _checkHttpsCertificate = check;
        }

        /// <summary>
        /// Stays null until a handshake has happened while the check flag was set.
        /// </summary>
        public IEnumerable<CertificateInfoDto>? HttpsChainOfTrust
        {
            get
            {
                return _httpsChainOfTrustInfos;
            }
        }

        /// <summary>
        /// Verifies an XML signature with the RSA key from SetSignaturePublicKey, using the first
        /// element named Signature anywhere in the document. It does not look at
        /// _signatureValidationMode.
        /// </summary>
        public bool IsFileSignatureValid(XmlDocument licenseXml)
        {
            SignedXml signedXml = new SignedXml(licenseXml);
            XmlNodeList nodeList = licenseXml.GetElementsByTagName("Signature");
            signedXml.LoadXml((XmlElement)nodeList[0]);

            return signedXml.CheckSignature(_signaturePublicKeyRsa);
        }

        /// <summary>
        /// Rebuilds license info from storage without a network call. A missing strategy or missing
        /// data gives 400, a failed signature gives 409, and a valid one gives 200 with the
        /// deserialized JSON. Only modes 1 and 2 can pass; with any other mode signatureValid stays
        /// false and the result is 409.
        /// </summary>
        public ApiResponse<LicenseInfoDto> GetOfflineLicense()
        {
            if (DataStorageStrategy == null)
            {
                return new ApiResponse<LicenseInfoDto>()
                {
                    StatusCode = 400,
                    Result = default(LicenseInfoDto),
                    Message = "Data storage strategy is not configured."
                };
            }

            (byte[]? licenseInfo, string? signature) = DataStorageStrategy.ReadLicenseInfo();
            if (licenseInfo == null || signature == null)
            {
                return new ApiResponse<LicenseInfoDto>()
                {
                    StatusCode = 400,
                    Result = default(LicenseInfoDto),
                    Message = "No offline license info available."
                };
            }

            bool signatureValid = false;
            switch (_signatureValidationMode)
            {
                case 1:
                    // In mode 1 the stored signature is compared as the uppercase hex HMAC of the
                    // stored bytes.
                    signatureValid = IsSignatureSymmetricKeyValid(licenseInfo, signature);
                    break;

                case 2:
                    // In mode 2 the stored signature is Base64. Malformed text throws
                    // FormatException, which this method does not catch.
                    byte[] signatureBytes = Convert.FromBase64String(signature);
                    signatureValid = IsSignatureAsymmetricKeyValid(licenseInfo, signatureBytes);
                    break;
            }

            if (!signatureValid)
            {
                return new ApiResponse<LicenseInfoDto>()
                {
                    StatusCode = 409,
                    Error = new ErrorResultObjects()
                    {
                        Id = 20000,
                        Message = "Signature validation for offline license info failed.",
                        Help = string.Empty,
                    },
                    Result = default(LicenseInfoDto),
                };
            }

            // The stored bytes are the raw response body, so they are decoded as UTF-8 JSON.
            var licenseInfoDto = (LicenseInfoDto?)JsonConvert.DeserializeObject((System.Text.Encoding.UTF8.GetString(licenseInfo)), typeof(LicenseInfoDto))!;
            return new ApiResponse<LicenseInfoDto>()
            {
                StatusCode = 200,
                Result = licenseInfoDto,
                Message = "",
            };
        }

        /// <summary>
        /// Reads the three-part string written on session open, checks the signature over the
        /// response part, and then deserializes both parts. Both outputs start as null, and any
        /// missing data, wrong part count, failed check or exception returns false. In mode 0 no
        /// signature check is made.
        /// </summary>
        public bool TryGetSessionStatus(out SessionRequestDto sessionRequest, out SessionStatusDto sessionStatus)
        {
            sessionRequest = null;
            sessionStatus = null;

            if (DataStorageStrategy == null)
            {
                return false;
            }

            string sessionData = DataStorageStrategy.ReadSessionData();
            if (sessionData == null)
            {
                return false;
            }

            // A string such as "AQID.BAUG.sig" splits into exactly three parts; any other count is
            // rejected.
            var splittedSessionData = sessionData.Split('.');
            if (3 != splittedSessionData.Length)
            {
                return false;
            }

            try
            {
                byte[] rawSessionRequest = Convert.FromBase64String(splittedSessionData[0]);
                byte[] rawSessionStatus = Convert.FromBase64String(splittedSessionData[1]);
                switch (_signatureValidationMode)
                {
                    case 1:
                        {
                            string signature = splittedSessionData[2];
                            // Mode 1 signatures are stored as hex, mode 2 signatures as Base64;
                            // both are checked against the response bytes only.
                            if (!IsSignatureSymmetricKeyValid(rawSessionStatus, signature))
                            {
                                return false;
                            }
                        }
                        break;

                    case 2:
                        {
                            byte[] signatureBytes = Convert.FromBase64String(splittedSessionData[2]);
                            if (!IsSignatureAsymmetricKeyValid(rawSessionStatus, signatureBytes))
                            {
                                return false;
                            }
                        }
                        break;
                }

                // The request part has no signature of its own; it is only decoded.
                sessionRequest = (SessionRequestDto)JsonConvert.DeserializeObject(Encoding.UTF8.GetString(rawSessionRequest), typeof(SessionRequestDto))!;
                sessionStatus = (SessionStatusDto)JsonConvert.DeserializeObject(Encoding.UTF8.GetString(rawSessionStatus), typeof(SessionStatusDto))!;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Exposes the shared client's default headers, so changes here apply to every later
        /// request.
        /// </summary>
        public System.Net.Http.Headers.HttpRequestHeaders DefaultRequestHeaders { get { return _httpClient.DefaultRequestHeaders; } }

        #region Signature Validation        
        /// <summary>
        /// Only 200 and 409 bodies are checked; every other status passes, so the caller's status
        /// mapping handles it. Reading the bytes here buffers the content, so the later
        /// deserialization can still read it.
        /// </summary>
        private async Task<bool> IsSignatureValid(HttpResponseMessage response)
        {
            if (0 == _signatureValidationMode)
            {
                return true;
            }

            if (HttpStatusCode.OK != response.StatusCode && HttpStatusCode.Conflict != response.StatusCode)
            {
                return true;
            }

            byte[] responseByteArray = await response.Content.ReadAsByteArrayAsync();
            if (1 == _signatureValidationMode)
            {
                return IsSignatureSymmetricKeyValid(responseByteArray, response);
            }

            if (2 == _signatureValidationMode)
            {
                return IsSignatureAsymmetricKeyValid(responseByteArray, response);
            }

            return true;
        }

        private bool IsSignatureSymmetricKeyValid(byte[] responseStream, HttpResponseMessage response)
        {
            // GetValues throws when the header is absent, so a missing header ends in an
            // exception, not false. The empty check covers a header that is present but empty.
            string signature = response.Headers.GetValues(this._nortaroSignatureHeader).FirstOrDefault<string>();
            if (string.IsNullOrEmpty(signature))
            {
                return false;
            }

            return IsSignatureSymmetricKeyValid(responseStream, signature);
        }

        private bool IsSignatureSymmetricKeyValid(byte[] responseStream, string signature)
        {
            byte[] key = Encoding.UTF8.GetBytes(_symmetricEncryptionKey);
            // The hash is uppercase hex without dashes; bytes 0x0A and 0xFF become "0AFF". Equals
            // compares ordinally and case-sensitively, so a lowercase hex signature never matches.
            string hash = BitConverter.ToString(new HMACSHA256 { Key = key }.ComputeHash(responseStream)).Replace("-", "");
            return signature.Equals(hash);
        }

        private bool IsSignatureAsymmetricKeyValid(byte[] responseByteArray, HttpResponseMessage response)
        {
            // In mode 2 the header holds Base64 of the RSA signature; the first value is used.
            string signature = response.Headers.GetValues(this._nortaroSignatureHeader).First<string>();
            byte[] signatureByteArray = Convert.FromBase64String(signature);

            return IsSignatureAsymmetricKeyValid(responseByteArray, signatureByteArray);
        }

        private bool IsSignatureAsymmetricKeyValid(byte[] responseByteArray, byte[] signature)
        {
            if (this._signaturePublicKeyRsa != null)
            {
                // Verifies a PKCS#1 v1.5 signature over the SHA-256 hash of the exact bytes.
                return this._signaturePublicKeyRsa.VerifyData(responseByteArray, signature, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            }

            // Mode 2 without a key set throws instead of returning false.
            throw new ArgumentException("No public key set for signature validation.");
        }
        #endregion

        #region Nonce
        /// <summary>
        /// A fresh 16-byte Guid value is sent Base64-encoded, 24 characters long, and kept with its
        /// send time under this request instance.
        /// </summary>
        private void AddNonce(HttpRequestMessage request)
        {
            if (0 == _signatureValidationMode)
            {
                return;
            }

            var nonceByteArray = Guid.NewGuid().ToByteArray();
            request.Headers.Add(_nonceHeader, Convert.ToBase64String(nonceByteArray));
            _nonces[request] = (nonceByteArray, DateTime.UtcNow);
        }

        /// <summary>
        /// Expects the server to return a signature over the exact nonce bytes. Responses whose
        /// request has no stored nonce, such as one sent while the mode was 0, are skipped.
        /// Otherwise the entry is always removed, and any failure throws only after cleanup.
        /// </summary>
        private void VerifySignedNonce(HttpResponseMessage response)
        {
            if (0 == _signatureValidationMode)
            {
                return;
            }

            if (!_nonces.TryGetValue(response.RequestMessage, out (byte[] nonce, DateTime timestamp) nonceEntry))
            {
                return;
            }

            var responseValid = false;
            var errorsInNonceSignatureValidation = string.Empty;
            try
            {
                if (response.Headers.TryGetValues(_nonceSignatureHeader, out var values))
                {
                    if (1 == _signatureValidationMode) // symmetric
                    {
                        var nonceSignatureBase64 = values.First<string>();
                        // In mode 1 the header value is compared as the uppercase hex HMAC of the
                        // nonce bytes.
                        responseValid = IsSignatureSymmetricKeyValid(nonceEntry.nonce, nonceSignatureBase64);
                    }
                    else if (2 == _signatureValidationMode) // asymmetric
                    {
                        var nonceSignatureBase64 = values.First<string>();
                        byte[] nonceSignature = Convert.FromBase64String(nonceSignatureBase64);
                        responseValid = IsSignatureAsymmetricKeyValid(nonceEntry.nonce, nonceSignature);
                    }

                    if (!responseValid)
                    {
                        errorsInNonceSignatureValidation = $"The nonce signature value is not valid!";
                    }
                }
                else
                {
                    responseValid = false;
                    errorsInNonceSignatureValidation = $"Nonce signature header is missing.";
                }
            }
            catch (Exception e)
            {
                responseValid = false;
                errorsInNonceSignatureValidation = $"Exception during nonce signature validation: {e.Message}";
            }
            finally
            {
                // Removed whatever the outcome, so each nonce is checked once.
                _nonces.Remove(response.RequestMessage);

                // timebased validation
                TimeSpan timeSpan = DateTime.UtcNow - _lastNoncesEvaluationTimestamp;
                // Sweeps at most once every five minutes and drops nonces older than ten minutes,
                // such as those whose responses never arrived; a sweep six minutes after the last
                // one drops an entry sent eleven minutes ago.
                if (TimeSpan.FromMinutes(5) < timeSpan)
                {
                    TimeSpan span = TimeSpan.FromMinutes(10);
                    DateTime utcNow = DateTime.UtcNow;

                    foreach (var kvp in _nonces.Where(s => utcNow - s.Value.timestamp > span).ToArray())
                    {
                        _nonces.Remove(kvp);
                    }

                    _lastNoncesEvaluationTimestamp = DateTime.UtcNow;
                }

                if (!responseValid)
                {
                    // Thrown from finally, so exceptions caught above reach the caller only as
                    // this message.
                    throw new Exception(errorsInNonceSignatureValidation);
                }
            }
        }

        #endregion
    }
}
