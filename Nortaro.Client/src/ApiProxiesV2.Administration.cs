/*
 * Sends PUT requests to the administration endpoints under api/v2/isv/{isv_id}/administration and
 * turns each HTTP response into either a normal return or an ApiException. Each full method
 * follows the same path: it builds the URL from _baseUrl and the escaped ids, and lets
 * PrepareRequestAsync see first the URL builder and then the final string. It then sends through
 * the shared _httpClient, copies all headers, awaits ProcessResponseAsync and branches on the
 * status code. Only 200 completes normally; 401, 403, 422 and 429 parse ProblemDetails, 409 parses
 * CommonErrorResponse, and every other code throws with the raw body text. Overloads without a
 * token forward CancellationToken.None, and only the product variant sends a serialized body.
 */
namespace Nortaro.Client
{
    using System = global::System;
    
    internal partial class ApiProxiesV2 : IApiProxiesV2
    {
        /// <summary>
        /// Validation of all user assignments of an ISV. Remove all unallowed or expired assignments.
        /// </summary>
        /// <param name="isv_id">ISV ID</param>
        /// <returns>Operation successful</returns>
        /// <exception cref="Nortaro.Client.ApiException">A server side error occurred.</exception>
        public virtual async System.Threading.Tasks.Task ValidateAssignmentsAsync(System.Guid isv_id, System.Threading.CancellationToken cancellationToken)
        {
            // Uses the instance's shared _httpClient rather than creating a client for this call.
            var client_ = _httpClient;
            // Stays false for the whole method, so the outer finally never disposes _httpClient
            // and the client remains usable for later calls on this instance.
            var disposeClient_ = false;
            // The outer try/finally exists only to apply the disposeClient_ rule, whether the
            // method returns or throws.
            try
            {
                // Disposing the request message when this block exits also disposes its Content.
                // This happens on the 200 return and on every throw.
                using (var request_ = new global::System.Net.Http.HttpRequestMessage())
                {
                    // The PUT carries an empty body but still declares a JSON media type. This
                    // constructor sets the Content-Type to "application/json; charset=utf-8".
                    var content_ = new global::System.Net.Http.StringContent(
                        string.Empty, global::System.Text.Encoding.UTF8, "application/json");

                    request_.Content = content_;
                    // Built from the method name; this is equal to HttpMethod.Put.
                    request_.Method = new global::System.Net.Http.HttpMethod("PUT");

                    // The URL is kept in a StringBuilder so the first PrepareRequestAsync call can
                    // see it before it is turned into a string.
                    var urlBuilder_ = new global::System.Text.StringBuilder();
                    // _baseUrl is appended as is, with no separator added. It must end in '/' for
                    // the path to join correctly: a base ending in '/' yields
                    // ".../api/v2/isv/{id}/...". When _baseUrl is null or empty, the URL stays
                    // relative.
                    if (!string.IsNullOrEmpty(_baseUrl)) urlBuilder_.Append(_baseUrl);
                    // Operation Path: "api/v2/isv/{isv_id}/administration/autounassign"
                    urlBuilder_.Append("api/v2/isv/");
                    // The id is percent-escaped, so whatever ConvertToString produces stays inside
                    // one path segment.
                    urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(isv_id, global::System.Globalization.CultureInfo.InvariantCulture)));
                    // The finished path is "api/v2/isv/{escaped
                    // isv_id}/administration/autounassign", prefixed by _baseUrl when one is set.
                    urlBuilder_.Append("/administration/autounassign");

                    // This call receives the builder before ToString runs, so anything it appends
                    // or changes in urlBuilder_ becomes part of url_.
                    await PrepareRequestAsync(client_, request_, urlBuilder_, cancellationToken).ConfigureAwait(false);

                    var url_ = urlBuilder_.ToString();
                    // RelativeOrAbsolute accepts both cases. A relative URL (empty _baseUrl) is
                    // combined by HttpClient with its BaseAddress, and HttpClient throws
                    // InvalidOperationException if it has none.
                    request_.RequestUri = new global::System.Uri(url_, global::System.UriKind.RelativeOrAbsolute);

                    // The second call sees the final URL string and a request whose RequestUri is
                    // already set. It runs before SendAsync, so any headers it adds to request_
                    // are sent.
                    await PrepareRequestAsync(client_, request_, url_, cancellationToken).ConfigureAwait(false);

                    // With ResponseHeadersRead, SendAsync completes as soon as the headers arrive.
                    // The body stays unread until a branch below reads it, which is why the
                    // response must not be disposed before the branches finish.
                    var response_ = await client_.SendAsync(request_, global::System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    // Stays true, so the inner finally always disposes the response after the
                    // status branches. Any exception thrown below already holds the body text read
                    // before disposal.
                    var disposeResponse_ = true;
                    try
                    {
                        // Collects all response headers for the exceptions below. The dictionary
                        // uses the default case-sensitive string comparer.
                        var headers_ = new global::System.Collections.Generic.Dictionary<string, global::System.Collections.Generic.IEnumerable<string>>();
                        // Indexer assignment instead of Add, so a repeated key overwrites the
                        // earlier value rather than throwing.
                        foreach (var item_ in response_.Headers)
                            headers_[item_.Key] = item_.Value;
                        // Content headers are copied after the message headers, so a key present
                        // in both ends up with the content header's value.
                        if (response_.Content != null && response_.Content.Headers != null)
                        {
                            foreach (var item_ in response_.Content.Headers)
                                headers_[item_.Key] = item_.Value;
                        }

                        // Awaited after the headers are collected and before the status is
                        // inspected. If it throws, no status branch runs, but the inner finally
                        // still disposes the response.
                        await ProcessResponseAsync(client_, response_, cancellationToken).ConfigureAwait(false);

                        // Converts the numeric code to text for the comparisons below; for
                        // example, a 404 response gives "404".
                        var status_ = ((int)response_.StatusCode).ToString();
                        // Only exactly 200 counts as success, and its body is never read. Another
                        // 2xx code, such as 204, falls through to the last else and throws.
                        if (status_ == "200") 
                        {
                            return;
                        }
                        else
                        if (status_ == "401") 
                        {
                            // For 401, the body is deserialized as ProblemDetails; typedBody_
                            // carries both the parsed Object and the raw Text.
                            var typedBody_ = await ReadObjectResponseAsync<ProblemDetails>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            // If deserialization yields no object, an untyped ApiException is
                            // thrown instead, still carrying the status, raw text and headers.
                            if (typedBody_.Object == null)
                            {
                                throw new ApiException("Response was null which was not expected.", (int)response_.StatusCode, typedBody_.Text, headers_, null);
                            }
                            // The typed exception exposes the parsed ProblemDetails, so callers
                            // can inspect the server's problem description along with the status
                            // code.
                            throw new ApiException<ProblemDetails>("Unauthorized", (int)response_.StatusCode, typedBody_.Text, headers_, typedBody_.Object, null);
                        }
                        else
                        if (status_ == "403") 
                        {
                            // 403 follows the same two-step pattern as 401: a typed exception when
                            // the body parses, otherwise the untyped one.
                            var typedBody_ = await ReadObjectResponseAsync<ProblemDetails>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (typedBody_.Object == null)
                            {
                                throw new ApiException("Response was null which was not expected.", (int)response_.StatusCode, typedBody_.Text, headers_, null);
                            }
                            throw new ApiException<ProblemDetails>("Forbidden", (int)response_.StatusCode, typedBody_.Text, headers_, typedBody_.Object, null);
                        }
                        else
                        if (status_ == "409") 
                        {
                            // A 409 body uses a different shape, CommonErrorResponse. A catch for
                            // ApiException<ProblemDetails> does not catch it, because the two
                            // closed generic types are distinct.
                            var typedBody_ = await ReadObjectResponseAsync<CommonErrorResponse>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (typedBody_.Object == null)
                            {
                                throw new ApiException("Response was null which was not expected.", (int)response_.StatusCode, typedBody_.Text, headers_, null);
                            }
                            throw new ApiException<CommonErrorResponse>("Conflict", (int)response_.StatusCode, typedBody_.Text, headers_, typedBody_.Object, null);
                        }
                        else
                        if (status_ == "422") 
                        {
                            // 422 is parsed as ProblemDetails, like 401 and 403.
                            var typedBody_ = await ReadObjectResponseAsync<ProblemDetails>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (typedBody_.Object == null)
                            {
                                throw new ApiException("Response was null which was not expected.", (int)response_.StatusCode, typedBody_.Text, headers_, null);
                            }
                            throw new ApiException<ProblemDetails>("Unprocessable Content", (int)response_.StatusCode, typedBody_.Text, headers_, typedBody_.Object, null);
                        }
                        else
                        if (status_ == "429") 
                        {
                            // 429 is also parsed as ProblemDetails. The response headers are
                            // passed along in headers_, so the caller can read whatever the server
                            // returned with the rejection.
                            var typedBody_ = await ReadObjectResponseAsync<ProblemDetails>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (typedBody_.Object == null)
                            {
                                throw new ApiException("Response was null which was not expected.", (int)response_.StatusCode, typedBody_.Text, headers_, null);
                            }
                            throw new ApiException<ProblemDetails>("Too Many Requests", (int)response_.StatusCode, typedBody_.Text, headers_, typedBody_.Object, null);
                        }
                        else
                        if (status_ == "500") 
                        {
                            // The server error codes 500, 503 and 504 are not parsed. The raw text
                            // is captured instead, and an empty string is used when the response
                            // has no content.
                            var responseText_ = ( response_.Content == null ) ? string.Empty : await ReadAsStringAsync(response_.Content, cancellationToken).ConfigureAwait(false);
                            throw new ApiException("Internal server error", (int)response_.StatusCode, responseText_, headers_, null);
                        }
                        else
                        if (status_ == "503") 
                        {
                            // 503 handling matches 500 apart from the message.
                            var responseText_ = ( response_.Content == null ) ? string.Empty : await ReadAsStringAsync(response_.Content, cancellationToken).ConfigureAwait(false);
                            throw new ApiException("Service unavailable", (int)response_.StatusCode, responseText_, headers_, null);
                        }
                        else
                        if (status_ == "504") 
                        {
                            // 504 handling matches 500 apart from the message.
                            var responseText_ = ( response_.Content == null ) ? string.Empty : await ReadAsStringAsync(response_.Content, cancellationToken).ConfigureAwait(false);
                            throw new ApiException("Gateway timeout", (int)response_.StatusCode, responseText_, headers_, null);
                        }
                        else
                        {
                            // Unlike the 500, 503 and 504 branches, this one passes null rather
                            // than an empty string when there is no content. Callers reading the
                            // text must handle both.
                            var responseText_ = ( response_.Content == null ) ? null : await ReadAsStringAsync(response_.Content, cancellationToken).ConfigureAwait(false);
                            // The code is embedded in the message; a 404 produces "The HTTP status
                            // code of the response was not expected (404)."
                            throw new ApiException("The HTTP status code of the response was not expected (" + status_ + ").", (int)response_.StatusCode, responseText_, headers_, null);
                        }
                    }
                    finally
                    {
                        // Always true at this point, so the response and its body stream are
                        // released once the branch has returned or thrown.
                        if (disposeResponse_)
                            response_.Dispose();
                    }
                }
            }
            finally
            {
                // Never taken in this method, because disposeClient_ is never set to true.
                if (disposeClient_)
                    client_.Dispose();
            }
        }

        /// <summary>
        /// Check if all alerts are configured correctly and come back to normal mode if necessary.
        /// </summary>
        /// <param name="isv_id">ISV ID</param>
        /// <returns>Operation successful</returns>
        /// <exception cref="Nortaro.Client.ApiException">A server side error occurred.</exception>
        public virtual System.Threading.Tasks.Task ValidateAlertsAsync(System.Guid isv_id)
        {
            // Forwards CancellationToken.None, so a call through this overload cannot be
            // cancelled.
            return ValidateAlertsAsync(isv_id, System.Threading.CancellationToken.None);
        }

        /// <summary>
        /// Check if all alerts are configured correctly and come back to normal mode if necessary.
        /// </summary>
        /// <param name="isv_id">ISV ID</param>
        /// <returns>Operation successful</returns>
        /// <exception cref="Nortaro.Client.ApiException">A server side error occurred.</exception>
        public virtual async System.Threading.Tasks.Task ValidateAlertsAsync(System.Guid isv_id, System.Threading.CancellationToken cancellationToken)
        {
            // As in ValidateAssignmentsAsync, the shared client is used and disposeClient_ remains
            // false, so the client is never disposed here.
            var client_ = _httpClient;
            var disposeClient_ = false;
            try
            {
                using (var request_ = new global::System.Net.Http.HttpRequestMessage())
                {
                    // Again an empty PUT body declared as "application/json; charset=utf-8".
                    var content_ = new global::System.Net.Http.StringContent(
                        string.Empty, global::System.Text.Encoding.UTF8, "application/json");

                    request_.Content = content_;
                    request_.Method = new global::System.Net.Http.HttpMethod("PUT");

                    var urlBuilder_ = new global::System.Text.StringBuilder();
                    // Same precondition: _baseUrl must end in '/' because no separator is inserted
                    // before "api/v2/isv/".
                    if (!string.IsNullOrEmpty(_baseUrl)) urlBuilder_.Append(_baseUrl);
                    // Operation Path: "api/v2/isv/{isv_id}/administration/alert"
                    urlBuilder_.Append("api/v2/isv/");
                    urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(isv_id, global::System.Globalization.CultureInfo.InvariantCulture)));
                    // The finished path is "api/v2/isv/{escaped isv_id}/administration/alert".
                    urlBuilder_.Append("/administration/alert");

                    // First hook, given the mutable builder; its changes are captured by the
                    // ToString on the next line.
                    await PrepareRequestAsync(client_, request_, urlBuilder_, cancellationToken).ConfigureAwait(false);

                    var url_ = urlBuilder_.ToString();
                    request_.RequestUri = new global::System.Uri(url_, global::System.UriKind.RelativeOrAbsolute);

                    // Second hook, given the final string after RequestUri is assigned and before
                    // the request is sent.
                    await PrepareRequestAsync(client_, request_, url_, cancellationToken).ConfigureAwait(false);

                    // The body is read lazily because of ResponseHeadersRead, so the response
                    // stays open until a branch below finishes.
                    var response_ = await client_.SendAsync(request_, global::System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    var disposeResponse_ = true;
                    try
                    {
                        var headers_ = new global::System.Collections.Generic.Dictionary<string, global::System.Collections.Generic.IEnumerable<string>>();
                        foreach (var item_ in response_.Headers)
                            headers_[item_.Key] = item_.Value;
                        // Message headers are copied first and content headers second, so content
                        // headers win on duplicate keys.
                        if (response_.Content != null && response_.Content.Headers != null)
                        {
                            foreach (var item_ in response_.Content.Headers)
                                headers_[item_.Key] = item_.Value;
                        }

                        // Runs before the status is checked; an exception here skips all branches
                        // but still triggers the response disposal below.
                        await ProcessResponseAsync(client_, response_, cancellationToken).ConfigureAwait(false);

                        var status_ = ((int)response_.StatusCode).ToString();
                        // 200 alone returns normally, without reading the body; any other success
                        // code lands in the final else and throws.
                        if (status_ == "200") 
                        {
                            return;
                        }
                        else
                        if (status_ == "401") 
                        {
                            // 401, 403, 422 and 429 all deserialize ProblemDetails and fall back
                            // to an untyped ApiException when the object is null.
                            var typedBody_ = await ReadObjectResponseAsync<ProblemDetails>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (typedBody_.Object == null)
                            {
                                throw new ApiException("Response was null which was not expected.", (int)response_.StatusCode, typedBody_.Text, headers_, null);
                            }
                            throw new ApiException<ProblemDetails>("Unauthorized", (int)response_.StatusCode, typedBody_.Text, headers_, typedBody_.Object, null);
                        }
                        else
                        if (status_ == "403") 
                        {
                            var typedBody_ = await ReadObjectResponseAsync<ProblemDetails>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (typedBody_.Object == null)
                            {
                                throw new ApiException("Response was null which was not expected.", (int)response_.StatusCode, typedBody_.Text, headers_, null);
                            }
                            throw new ApiException<ProblemDetails>("Forbidden", (int)response_.StatusCode, typedBody_.Text, headers_, typedBody_.Object, null);
                        }
                        else
                        if (status_ == "409") 
                        {
                            // 409 uses CommonErrorResponse instead of ProblemDetails, so a catch
                            // block for one typed exception does not see the other.
                            var typedBody_ = await ReadObjectResponseAsync<CommonErrorResponse>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (typedBody_.Object == null)
                            {
                                throw new ApiException("Response was null which was not expected.", (int)response_.StatusCode, typedBody_.Text, headers_, null);
                            }
                            throw new ApiException<CommonErrorResponse>("Conflict", (int)response_.StatusCode, typedBody_.Text, headers_, typedBody_.Object, null);
                        }
                        else
                        if (status_ == "422") 
                        {
                            var typedBody_ = await ReadObjectResponseAsync<ProblemDetails>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (typedBody_.Object == null)
                            {
                                throw new ApiException("Response was null which was not expected.", (int)response_.StatusCode, typedBody_.Text, headers_, null);
                            }
                            throw new ApiException<ProblemDetails>("Unprocessable Content", (int)response_.StatusCode, typedBody_.Text, headers_, typedBody_.Object, null);
                        }
                        else
                        if (status_ == "429") 
                        {
                            var typedBody_ = await ReadObjectResponseAsync<ProblemDetails>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (typedBody_.Object == null)
                            {
                                throw new ApiException("Response was null which was not expected.", (int)response_.StatusCode, typedBody_.Text, headers_, null);
                            }
                            throw new ApiException<ProblemDetails>("Too Many Requests", (int)response_.StatusCode, typedBody_.Text, headers_, typedBody_.Object, null);
                        }
                        else
                        if (status_ == "500") 
                        {
                            // For 500, 503 and 504, an absent body becomes an empty string in the
                            // exception's text.
                            var responseText_ = ( response_.Content == null ) ? string.Empty : await ReadAsStringAsync(response_.Content, cancellationToken).ConfigureAwait(false);
                            throw new ApiException("Internal server error", (int)response_.StatusCode, responseText_, headers_, null);
                        }
                        else
                        if (status_ == "503") 
                        {
                            var responseText_ = ( response_.Content == null ) ? string.Empty : await ReadAsStringAsync(response_.Content, cancellationToken).ConfigureAwait(false);
                            throw new ApiException("Service unavailable", (int)response_.StatusCode, responseText_, headers_, null);
                        }
                        else
                        if (status_ == "504") 
                        {
                            var responseText_ = ( response_.Content == null ) ? string.Empty : await ReadAsStringAsync(response_.Content, cancellationToken).ConfigureAwait(false);
                            throw new ApiException("Gateway timeout", (int)response_.StatusCode, responseText_, headers_, null);
                        }
                        else
                        {
                            // In the fallback branch an absent body becomes null, not an empty
                            // string.
                            var responseText_ = ( response_.Content == null ) ? null : await ReadAsStringAsync(response_.Content, cancellationToken).ConfigureAwait(false);
                            throw new ApiException("The HTTP status code of the response was not expected (" + status_ + ").", (int)response_.StatusCode, responseText_, headers_, null);
                        }
                    }
                    finally
                    {
                        // The response is disposed after every branch, including when an exception
                        // is thrown.
                        if (disposeResponse_)
                            response_.Dispose();
                    }
                }
            }
            finally
            {
                // Never true here, so _httpClient outlives the call.
                if (disposeClient_)
                    client_.Dispose();
            }
        }

        /// <summary>
        /// Check if all consumption balances are configured correctly and come back to normal mode if necessary.
        /// </summary>
        /// <param name="isv_id">ISV ID</param>
        /// <returns>Operation successful</returns>
        /// <exception cref="Nortaro.Client.ApiException">A server side error occurred.</exception>
        public virtual System.Threading.Tasks.Task ValidateConsumptionBalancesAsync(System.Guid isv_id)
        {
            // Passes CancellationToken.None; calls made through this overload run until the server
            // or HttpClient ends them.
            return ValidateConsumptionBalancesAsync(isv_id, System.Threading.CancellationToken.None);
        }

        /// <summary>
        /// Check if all consumption balances are configured correctly and come back to normal mode if necessary.
        /// </summary>
        /// <param name="isv_id">ISV ID</param>
        /// <returns>Operation successful</returns>
        /// <exception cref="Nortaro.Client.ApiException">A server side error occurred.</exception>
        public virtual async System.Threading.Tasks.Task ValidateConsumptionBalancesAsync(System.Guid isv_id, System.Threading.CancellationToken cancellationToken)
        {
            // As in the other methods, the shared client is used and never disposed here.
            var client_ = _httpClient;
            var disposeClient_ = false;
            try
            {
                using (var request_ = new global::System.Net.Http.HttpRequestMessage())
                {
                    // An empty JSON-typed body is sent, just as for the alert and assignment
                    // validations.
                    var content_ = new global::System.Net.Http.StringContent(
                        string.Empty, global::System.Text.Encoding.UTF8, "application/json");

                    request_.Content = content_;
                    request_.Method = new global::System.Net.Http.HttpMethod("PUT");

                    var urlBuilder_ = new global::System.Text.StringBuilder();
                    if (!string.IsNullOrEmpty(_baseUrl)) urlBuilder_.Append(_baseUrl);
                    // Operation Path: "api/v2/isv/{isv_id}/administration/consumptionbalance"
                    urlBuilder_.Append("api/v2/isv/");
                    urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(isv_id, global::System.Globalization.CultureInfo.InvariantCulture)));
                    // The finished path is "api/v2/isv/{escaped
                    // isv_id}/administration/consumptionbalance".
                    urlBuilder_.Append("/administration/consumptionbalance");

                    // The hook receives the builder before it becomes a string, so edits to
                    // urlBuilder_ reach the request.
                    await PrepareRequestAsync(client_, request_, urlBuilder_, cancellationToken).ConfigureAwait(false);

                    var url_ = urlBuilder_.ToString();
                    request_.RequestUri = new global::System.Uri(url_, global::System.UriKind.RelativeOrAbsolute);

                    // This runs after RequestUri is assigned, so it sees the exact URL that will
                    // be sent.
                    await PrepareRequestAsync(client_, request_, url_, cancellationToken).ConfigureAwait(false);

                    // Returns when the headers arrive; the body is consumed later, inside the
                    // branches.
                    var response_ = await client_.SendAsync(request_, global::System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    var disposeResponse_ = true;
                    try
                    {
                        var headers_ = new global::System.Collections.Generic.Dictionary<string, global::System.Collections.Generic.IEnumerable<string>>();
                        foreach (var item_ in response_.Headers)
                            headers_[item_.Key] = item_.Value;
                        // The Content and Content.Headers checks guard the copy; when there is no
                        // content, only the message headers are kept.
                        if (response_.Content != null && response_.Content.Headers != null)
                        {
                            foreach (var item_ in response_.Content.Headers)
                                headers_[item_.Key] = item_.Value;
                        }

                        // Awaited before the status branches; its exceptions bypass them.
                        await ProcessResponseAsync(client_, response_, cancellationToken).ConfigureAwait(false);

                        var status_ = ((int)response_.StatusCode).ToString();
                        // The only non-throwing outcome is status 200.
                        if (status_ == "200") 
                        {
                            return;
                        }
                        else
                        if (status_ == "401") 
                        {
                            var typedBody_ = await ReadObjectResponseAsync<ProblemDetails>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (typedBody_.Object == null)
                            {
                                throw new ApiException("Response was null which was not expected.", (int)response_.StatusCode, typedBody_.Text, headers_, null);
                            }
                            throw new ApiException<ProblemDetails>("Unauthorized", (int)response_.StatusCode, typedBody_.Text, headers_, typedBody_.Object, null);
                        }
                        else
                        if (status_ == "403") 
                        {
                            var typedBody_ = await ReadObjectResponseAsync<ProblemDetails>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (typedBody_.Object == null)
                            {
                                throw new ApiException("Response was null which was not expected.", (int)response_.StatusCode, typedBody_.Text, headers_, null);
                            }
                            throw new ApiException<ProblemDetails>("Forbidden", (int)response_.StatusCode, typedBody_.Text, headers_, typedBody_.Object, null);
                        }
                        else
                        if (status_ == "409") 
                        {
                            // Conflict bodies are parsed as CommonErrorResponse; a null result
                            // degrades to an untyped ApiException holding the raw text.
                            var typedBody_ = await ReadObjectResponseAsync<CommonErrorResponse>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (typedBody_.Object == null)
                            {
                                throw new ApiException("Response was null which was not expected.", (int)response_.StatusCode, typedBody_.Text, headers_, null);
                            }
                            throw new ApiException<CommonErrorResponse>("Conflict", (int)response_.StatusCode, typedBody_.Text, headers_, typedBody_.Object, null);
                        }
                        else
                        if (status_ == "422") 
                        {
                            var typedBody_ = await ReadObjectResponseAsync<ProblemDetails>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (typedBody_.Object == null)
                            {
                                throw new ApiException("Response was null which was not expected.", (int)response_.StatusCode, typedBody_.Text, headers_, null);
                            }
                            throw new ApiException<ProblemDetails>("Unprocessable Content", (int)response_.StatusCode, typedBody_.Text, headers_, typedBody_.Object, null);
                        }
                        else
                        if (status_ == "429") 
                        {
                            var typedBody_ = await ReadObjectResponseAsync<ProblemDetails>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (typedBody_.Object == null)
                            {
                                throw new ApiException("Response was null which was not expected.", (int)response_.StatusCode, typedBody_.Text, headers_, null);
                            }
                            throw new ApiException<ProblemDetails>("Too Many Requests", (int)response_.StatusCode, typedBody_.Text, headers_, typedBody_.Object, null);
                        }
                        else
                        if (status_ == "500") 
                        {
                            // 500, 503 and 504 keep the raw text, using an empty string when there
                            // is no content.
                            var responseText_ = ( response_.Content == null ) ? string.Empty : await ReadAsStringAsync(response_.Content, cancellationToken).ConfigureAwait(false);
                            throw new ApiException("Internal server error", (int)response_.StatusCode, responseText_, headers_, null);
                        }
                        else
                        if (status_ == "503") 
                        {
                            var responseText_ = ( response_.Content == null ) ? string.Empty : await ReadAsStringAsync(response_.Content, cancellationToken).ConfigureAwait(false);
                            throw new ApiException("Service unavailable", (int)response_.StatusCode, responseText_, headers_, null);
                        }
                        else
                        if (status_ == "504") 
                        {
                            var responseText_ = ( response_.Content == null ) ? string.Empty : await ReadAsStringAsync(response_.Content, cancellationToken).ConfigureAwait(false);
                            throw new ApiException("Gateway timeout", (int)response_.StatusCode, responseText_, headers_, null);
                        }
                        else
                        {
                            // The fallback keeps null for a missing body and names the unexpected
                            // code in the message.
                            var responseText_ = ( response_.Content == null ) ? null : await ReadAsStringAsync(response_.Content, cancellationToken).ConfigureAwait(false);
                            throw new ApiException("The HTTP status code of the response was not expected (" + status_ + ").", (int)response_.StatusCode, responseText_, headers_, null);
                        }
                    }
                    finally
                    {
                        // disposeResponse_ is never cleared, so disposal here is unconditional.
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

        /// <param name="isv_id">ISV ID</param>
        /// <param name="product_id">Product ID</param>
        /// <returns>Operation successful</returns>
        /// <exception cref="Nortaro.Client.ApiException">A server side error occurred.</exception>
        public virtual System.Threading.Tasks.Task ValidateAssignmentsByProductIdAsync(System.Guid isv_id, System.Guid product_id, ValidateAssignmentsDto aDto)
        {
            // Forwards CancellationToken.None along with both ids and the DTO.
            return ValidateAssignmentsByProductIdAsync(isv_id, product_id, aDto, System.Threading.CancellationToken.None);
        }

        /// <param name="isv_id">ISV ID</param>
        /// <param name="product_id">Product ID</param>
        /// <returns>Operation successful</returns>
        /// <exception cref="Nortaro.Client.ApiException">A server side error occurred.</exception>
        public virtual async System.Threading.Tasks.Task ValidateAssignmentsByProductIdAsync(System.Guid isv_id, System.Guid product_id, ValidateAssignmentsDto aDto, System.Threading.CancellationToken cancellationToken)
        {
            // A null DTO is rejected before any request is built or sent. The Guid ids are value
            // types and cannot be null, so Guid.Empty would still be sent as is.
            if (aDto == null)
                throw new System.ArgumentNullException("aDto");

            var client_ = _httpClient;
            var disposeClient_ = false;
            try
            {
                using (var request_ = new global::System.Net.Http.HttpRequestMessage())
                {
                    // The DTO is serialized with Newtonsoft.Json using the instance's
                    // JsonSerializerSettings, so those settings control the wire format of the
                    // body.
                    var json_ = Newtonsoft.Json.JsonConvert.SerializeObject(aDto, JsonSerializerSettings);
                    // Without an encoding or media type, StringContent defaults to UTF-8 and
                    // text/plain.
                    var content_ = new global::System.Net.Http.StringContent(json_);
                    // Replaces the whole text/plain Content-Type with "application/json". The
                    // default charset parameter is not carried over, so the header has no charset.
                    content_.Headers.ContentType = global::System.Net.Http.Headers.MediaTypeHeaderValue.Parse("application/json");

                    request_.Content = content_;
                    // Still a PUT, but unlike the other methods this one carries a JSON body.
                    request_.Method = new global::System.Net.Http.HttpMethod("PUT");

                    var urlBuilder_ = new global::System.Text.StringBuilder();
                    if (!string.IsNullOrEmpty(_baseUrl)) urlBuilder_.Append(_baseUrl);
                    // Operation Path: "api/v2/isv/{isv_id}/administration/product/{product_id}/autounassign"
                    urlBuilder_.Append("api/v2/isv/");
                    // Both ids are escaped separately, each into its own path segment.
                    urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(isv_id, global::System.Globalization.CultureInfo.InvariantCulture)));
                    urlBuilder_.Append("/administration/product/");
                    urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(product_id, global::System.Globalization.CultureInfo.InvariantCulture)));
                    // The finished path is "api/v2/isv/{escaped
                    // isv_id}/administration/product/{escaped product_id}/autounassign".
                    urlBuilder_.Append("/autounassign");

                    // As elsewhere, this first hook can still change the URL because ToString has
                    // not yet run.
                    await PrepareRequestAsync(client_, request_, urlBuilder_, cancellationToken).ConfigureAwait(false);

                    var url_ = urlBuilder_.ToString();
                    request_.RequestUri = new global::System.Uri(url_, global::System.UriKind.RelativeOrAbsolute);

                    // Second hook, with the final URL and the JSON content already attached to
                    // request_.
                    await PrepareRequestAsync(client_, request_, url_, cancellationToken).ConfigureAwait(false);

                    // Headers-only completion; the body is read by whichever branch handles the
                    // status.
                    var response_ = await client_.SendAsync(request_, global::System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    var disposeResponse_ = true;
                    try
                    {
                        var headers_ = new global::System.Collections.Generic.Dictionary<string, global::System.Collections.Generic.IEnumerable<string>>();
                        foreach (var item_ in response_.Headers)
                            headers_[item_.Key] = item_.Value;
                        if (response_.Content != null && response_.Content.Headers != null)
                        {
                            foreach (var item_ in response_.Content.Headers)
                                headers_[item_.Key] = item_.Value;
                        }

                        // ProcessResponseAsync sees the response before any status decision is
                        // made.
                        await ProcessResponseAsync(client_, response_, cancellationToken).ConfigureAwait(false);

                        var status_ = ((int)response_.StatusCode).ToString();
                        // 200 returns without reading a body; every other code throws.
                        if (status_ == "200") 
                        {
                            return;
                        }
                        else
                        if (status_ == "401") 
                        {
                            // 401, 403, 422 and 429 produce ApiException<ProblemDetails> when the
                            // body parses, and a plain ApiException otherwise.
                            var typedBody_ = await ReadObjectResponseAsync<ProblemDetails>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (typedBody_.Object == null)
                            {
                                throw new ApiException("Response was null which was not expected.", (int)response_.StatusCode, typedBody_.Text, headers_, null);
                            }
                            throw new ApiException<ProblemDetails>("Unauthorized", (int)response_.StatusCode, typedBody_.Text, headers_, typedBody_.Object, null);
                        }
                        else
                        if (status_ == "403") 
                        {
                            var typedBody_ = await ReadObjectResponseAsync<ProblemDetails>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (typedBody_.Object == null)
                            {
                                throw new ApiException("Response was null which was not expected.", (int)response_.StatusCode, typedBody_.Text, headers_, null);
                            }
                            throw new ApiException<ProblemDetails>("Forbidden", (int)response_.StatusCode, typedBody_.Text, headers_, typedBody_.Object, null);
                        }
                        else
                        if (status_ == "409") 
                        {
                            // 409 is the only code parsed as CommonErrorResponse.
                            var typedBody_ = await ReadObjectResponseAsync<CommonErrorResponse>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (typedBody_.Object == null)
                            {
                                throw new ApiException("Response was null which was not expected.", (int)response_.StatusCode, typedBody_.Text, headers_, null);
                            }
                            throw new ApiException<CommonErrorResponse>("Conflict", (int)response_.StatusCode, typedBody_.Text, headers_, typedBody_.Object, null);
                        }
                        else
                        if (status_ == "422") 
                        {
                            var typedBody_ = await ReadObjectResponseAsync<ProblemDetails>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (typedBody_.Object == null)
                            {
                                throw new ApiException("Response was null which was not expected.", (int)response_.StatusCode, typedBody_.Text, headers_, null);
                            }
                            throw new ApiException<ProblemDetails>("Unprocessable Content", (int)response_.StatusCode, typedBody_.Text, headers_, typedBody_.Object, null);
                        }
                        else
                        if (status_ == "429") 
                        {
                            var typedBody_ = await ReadObjectResponseAsync<ProblemDetails>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (typedBody_.Object == null)
                            {
                                throw new ApiException("Response was null which was not expected.", (int)response_.StatusCode, typedBody_.Text, headers_, null);
                            }
                            throw new ApiException<ProblemDetails>("Too Many Requests", (int)response_.StatusCode, typedBody_.Text, headers_, typedBody_.Object, null);
                        }
                        else
                        if (status_ == "500") 
                        {
                            // 500, 503 and 504 report the raw text, with an empty string when
                            // there is no content.
                            var responseText_ = ( response_.Content == null ) ? string.Empty : await ReadAsStringAsync(response_.Content, cancellationToken).ConfigureAwait(false);
                            throw new ApiException("Internal server error", (int)response_.StatusCode, responseText_, headers_, null);
                        }
                        else
                        if (status_ == "503") 
                        {
                            var responseText_ = ( response_.Content == null ) ? string.Empty : await ReadAsStringAsync(response_.Content, cancellationToken).ConfigureAwait(false);
                            throw new ApiException("Service unavailable", (int)response_.StatusCode, responseText_, headers_, null);
                        }
                        else
                        if (status_ == "504") 
                        {
                            var responseText_ = ( response_.Content == null ) ? string.Empty : await ReadAsStringAsync(response_.Content, cancellationToken).ConfigureAwait(false);
                            throw new ApiException("Gateway timeout", (int)response_.StatusCode, responseText_, headers_, null);
                        }
                        else
                        {
                            // The fallback uses null text for a missing body, unlike the empty
                            // string of the server error branches.
                            var responseText_ = ( response_.Content == null ) ? null : await ReadAsStringAsync(response_.Content, cancellationToken).ConfigureAwait(false);
                            throw new ApiException("The HTTP status code of the response was not expected (" + status_ + ").", (int)response_.StatusCode, responseText_, headers_, null);
                        }
                    }
                    finally
                    {
                        // The response is disposed whether the method returned or threw.
                        if (disposeResponse_)
                            response_.Dispose();
                    }
                }
            }
            finally
            {
                // Never true here, so _httpClient is left open.
                if (disposeClient_)
                    client_.Dispose();
            }
        }

        /// <param name="isv_id">ISV ID</param>
        /// <returns>Operation successful</returns>
        /// <exception cref="Nortaro.Client.ApiException">A server side error occurred.</exception>
        public virtual System.Threading.Tasks.Task<MigrateDatabaseInfoDto> MigrateDatabaseAsync(System.Guid isv_id)
        {
            // Forwards CancellationToken.None to the overload that takes a token, and returns its
            // Task<MigrateDatabaseInfoDto> unchanged.
            return MigrateDatabaseAsync(isv_id, System.Threading.CancellationToken.None);
        }
    }
}
