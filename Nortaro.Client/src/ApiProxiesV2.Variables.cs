/*
 * Calls the variable endpoints under api/v2/isv/{isv}/products/{product}/variables: it updates
 * with PUT, fetches one variable by id with GET and deletes with DELETE, and it also has an
 * email-template overload that takes no token. Each token-taking method builds the URL from
 * _baseUrl and the escaped GUIDs. It passes the request through PrepareRequestAsync twice, first
 * with the StringBuilder and then with the final string, and sends it on the shared _httpClient.
 * It then gathers response and content headers into one dictionary, runs ProcessResponseAsync and
 * maps the status code to either a result or an ApiException. Overloads without a token forward
 * with CancellationToken.None.
 */
namespace Nortaro.Client
{
	using System = global::System;
	
	internal partial class ApiProxiesV2 : IApiProxiesV2
	{
		/// <exception cref="ApiException">A server side error occurred.</exception>
		public virtual async System.Threading.Tasks.Task<VariableDto> UpdateVariableAsync(System.Guid isv_id, System.Guid product_id, VariableDto variableDto, System.Threading.CancellationToken cancellationToken)
		{
			// The null check comes before any HTTP objects are created, so a null body throws
			// ArgumentNullException and nothing is sent.
			if (variableDto == null)
				throw new System.ArgumentNullException("variableDto");
		
			// The method borrows the shared _httpClient, and disposeClient_ is left false, so the
			// outer finally never disposes it and later calls can reuse it.
			var client_ = _httpClient;
			var disposeClient_ = false;
			try
			{
				// Disposing the request at the end of the using block also disposes the
				// StringContent attached to it.
				using (var request_ = new System.Net.Http.HttpRequestMessage())
				{
					// The body is serialized with the class-wide JsonSerializerSettings, so any
					// converters or naming rules set there shape the PUT payload.
					var content_ = new System.Net.Http.StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(
						variableDto, 
						JsonSerializerSettings));
					// StringContent defaults to text/plain, so the Content-Type is replaced with
					// application/json here.
					content_.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse("application/json");
					request_.Content = content_;
					request_.Method = new System.Net.Http.HttpMethod("PUT");
					// Asks the server for JSON, which is the form ReadObjectResponseAsync
					// deserializes below.
					request_.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("application/json"));
					
					var urlBuilder_ = new System.Text.StringBuilder();
					// _baseUrl is prepended only when it is non-empty, and no separator is added.
					// A base of "x/" gives "x/api/v2/isv/...", while a base without a trailing
					// slash would run straight into "api". An empty base leaves the URL relative.
					if (!string.IsNullOrEmpty(_baseUrl)) urlBuilder_.Append(_baseUrl);
					urlBuilder_.Append("api/v2/isv/");
					// Each id is turned to text with the invariant culture and escaped, so the
					// value cannot add extra path segments or query characters.
					urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(isv_id, System.Globalization.CultureInfo.InvariantCulture)));
					urlBuilder_.Append("/products/");
					urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(product_id, System.Globalization.CultureInfo.InvariantCulture)));
					// The PUT path stops at the variables collection and has no variable id
					// segment, unlike the GET and DELETE paths below.
					urlBuilder_.Append("/variables");
		
					// The first hook gets the builder while the URL is still mutable, so it can
					// append or rewrite parts before the string is fixed.
					await PrepareRequestAsync(client_, request_, urlBuilder_, cancellationToken).ConfigureAwait(false);
		
					var url_ = urlBuilder_.ToString();
					// RelativeOrAbsolute lets an empty _baseUrl produce a relative URI, which
					// HttpClient resolves against its BaseAddress when sending.
					request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);

                    // The second hook runs after RequestUri is set, so it sees the final string;
                    // changing the builder from here on has no effect.
                    await PrepareRequestAsync(client_, request_, url_, cancellationToken).ConfigureAwait(false);

					// ResponseHeadersRead returns as soon as headers arrive and leaves the body
					// unread. For that reason the response is kept alive until the status branches
					// below have read what they need.
					var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
					// This flag is never cleared, so the finally always disposes the response,
					// whether the method returns or throws.
					var disposeResponse_ = true;
					try
					{
						// Response headers are copied first and content headers second, so if a
						// key appears in both, the content header's values win.
						var headers_ = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.IEnumerable<string>>();
						foreach (var item_ in response_.Headers)
							headers_[item_.Key] = item_.Value;
						if (response_.Content != null && response_.Content.Headers != null)
						{
							foreach (var item_ in response_.Content.Headers)
								headers_[item_.Key] = item_.Value;
						}
		
						// The hook runs before the status code is checked, so it sees every
						// response, error ones included.
						await ProcessResponseAsync(client_, response_, cancellationToken).ConfigureAwait(false);
						
						var status_ = (int)response_.StatusCode;
						// Only 200 counts as success; any other 2xx code, such as 201 or 204,
						// falls through to the final else and throws.
						if (status_ == 200)
						{
							// ReadObjectResponseAsync gives both the deserialized Object and the
							// raw Text, and both are used in the exceptions below.
							var responseData_ = await ReadObjectResponseAsync<VariableDto>(response_, headers_, cancellationToken).ConfigureAwait(false);
							// A 200 whose body deserializes to null throws instead of returning
							// null, so callers of this method never get a null result.
							if (responseData_.Object == null)
								throw new ApiException("Response was null which was not expected.", status_, responseData_.Text, headers_, null);
							return responseData_.Object;
						}
						else
						if (status_ == 401)
						{
							// For 401, 403, 422 and 429 the body is read as ProblemDetails and
							// thrown as ApiException<ProblemDetails>, so callers can read the
							// typed error from the exception.
							var responseData_ = await ReadObjectResponseAsync<ProblemDetails>(response_, headers_, cancellationToken).ConfigureAwait(false);
							if (responseData_.Object == null)
								throw new ApiException("Response was null which was not expected.", status_, responseData_.Text, headers_, null);
							throw new ApiException<ProblemDetails>("Unauthorized", status_, responseData_.Text, headers_, responseData_.Object, null);
						}
						else
						if (status_ == 403)
						{
							var responseData_ = await ReadObjectResponseAsync<ProblemDetails>(response_, headers_, cancellationToken).ConfigureAwait(false);
							if (responseData_.Object == null)
								throw new ApiException("Response was null which was not expected.", status_, responseData_.Text, headers_, null);
							throw new ApiException<ProblemDetails>("Forbidden", status_, responseData_.Text, headers_, responseData_.Object, null);
						}
						else
						if (status_ == 409)
						{
							// 409 is the one status whose body is read as CommonErrorResponse
							// instead of ProblemDetails.
							var responseData_ = await ReadObjectResponseAsync<CommonErrorResponse>(response_, headers_, cancellationToken).ConfigureAwait(false);
							if (responseData_.Object == null)
								throw new ApiException("Response was null which was not expected.", status_, responseData_.Text, headers_, null);
							throw new ApiException<CommonErrorResponse>("Conflict", status_, responseData_.Text, headers_, responseData_.Object, null);
						}
						else
						if (status_ == 422)
						{
							var responseData_ = await ReadObjectResponseAsync<ProblemDetails>(response_, headers_, cancellationToken).ConfigureAwait(false);
							if (responseData_.Object == null)
								throw new ApiException("Response was null which was not expected.", status_, responseData_.Text, headers_, null);
							throw new ApiException<ProblemDetails>("Unprocessable content", status_, responseData_.Text, headers_, responseData_.Object, null);
						}
						else
						if (status_ == 429)
						{
							var responseData_ = await ReadObjectResponseAsync<ProblemDetails>(response_, headers_, cancellationToken).ConfigureAwait(false);
							if (responseData_.Object == null)
								throw new ApiException("Response was null which was not expected.", status_, responseData_.Text, headers_, null);
							throw new ApiException<ProblemDetails>("Too many requests", status_, responseData_.Text, headers_, responseData_.Object, null);
						}
						else
						if (status_ == 500)
						{
							// 500, 503 and 504 skip deserialization and carry only the raw body
							// text. When there is no content the text is an empty string.
							var responseText_ = ( response_.Content == null ) ? string.Empty : await ReadAsStringAsync(response_.Content, cancellationToken).ConfigureAwait(false);
							throw new ApiException("Internal server error", status_, responseText_, headers_, null);
						}
						else
						if (status_ == 503)
						{
							var responseText_ = ( response_.Content == null ) ? string.Empty : await ReadAsStringAsync(response_.Content, cancellationToken).ConfigureAwait(false);
							throw new ApiException("Service unavailable", status_, responseText_, headers_, null);
						}
						else
						if (status_ == 504)
						{
							var responseText_ = ( response_.Content == null ) ? string.Empty : await ReadAsStringAsync(response_.Content, cancellationToken).ConfigureAwait(false);
							throw new ApiException("Gateway timeout", status_, responseText_, headers_, null);
						}
						else
						{
							// Any unlisted status ends here with the code in the message. A 404,
							// for example, gives "...not expected (404).", and the text is null
							// rather than empty when there is no content.
							var responseText_ = ( response_.Content == null ) ? null : await ReadAsStringAsync(response_.Content, cancellationToken).ConfigureAwait(false);
							throw new ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseText_, headers_, null);
						}
					}
					finally
					{
						if (disposeResponse_)
							response_.Dispose();
					}
				}
			}
			finally
			{
				// disposeClient_ is never set to true in this method, so the shared client is left
				// open.
				if (disposeClient_)
					client_.Dispose();
			}
		}

		/// <exception cref="ApiException">A server side error occurred.</exception>
		public virtual System.Threading.Tasks.Task<VariableDto> GetVariableByIdAsync(System.Guid isv_id, System.Guid product_id, System.Guid variable_id)
		{
			// Forwards with CancellationToken.None, so this call cannot be cancelled by the
			// caller.
			return GetVariableByIdAsync(isv_id, product_id, variable_id, System.Threading.CancellationToken.None);
		}

		/// <exception cref="ApiException">A server side error occurred.</exception>
		public virtual async System.Threading.Tasks.Task<VariableDto> GetVariableByIdAsync(System.Guid isv_id, System.Guid product_id, System.Guid variable_id, System.Threading.CancellationToken cancellationToken)
		{
			// Same shared-client rule as the update: the client is borrowed and never disposed
			// here.
			var client_ = _httpClient;
			var disposeClient_ = false;
			try
			{
				using (var request_ = new System.Net.Http.HttpRequestMessage())
				{
					// GET sends no content, so no body or Content-Type is set; only the Accept
					// header is added.
					request_.Method = new System.Net.Http.HttpMethod("GET");
					request_.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("application/json"));
					
					var urlBuilder_ = new System.Text.StringBuilder();
					// Same base-URL rule as above: there is no separator and the base must end
					// with '/' to join cleanly.
					if (!string.IsNullOrEmpty(_baseUrl)) urlBuilder_.Append(_baseUrl);
					urlBuilder_.Append("api/v2/isv/");
					urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(isv_id, System.Globalization.CultureInfo.InvariantCulture)));
					urlBuilder_.Append("/products/");
					urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(product_id, System.Globalization.CultureInfo.InvariantCulture)));
					// Unlike the update path, this one ends with a slash followed by the escaped
					// variable id, so the request addresses a single variable.
					urlBuilder_.Append("/variables/");
					urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(variable_id, System.Globalization.CultureInfo.InvariantCulture)));
		
					// The builder hook can still change the URL here, before it becomes a string.
					await PrepareRequestAsync(client_, request_, urlBuilder_, cancellationToken).ConfigureAwait(false);
		
					var url_ = urlBuilder_.ToString();
					request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);

                    // The final-string hook runs after RequestUri is assigned.
                    await PrepareRequestAsync(client_, request_, url_, cancellationToken).ConfigureAwait(false);

					// Only headers are awaited here; the body is read later inside the try, before
					// the response is disposed.
					var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
					var disposeResponse_ = true;
					try
					{
						// Content headers overwrite response headers that share a key.
						var headers_ = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.IEnumerable<string>>();
						foreach (var item_ in response_.Headers)
							headers_[item_.Key] = item_.Value;
						if (response_.Content != null && response_.Content.Headers != null)
						{
							foreach (var item_ in response_.Content.Headers)
								headers_[item_.Key] = item_.Value;
						}
		
						// Runs for every status before branching.
						await ProcessResponseAsync(client_, response_, cancellationToken).ConfigureAwait(false);
						
						var status_ = (int)response_.StatusCode;
						// Only 200 returns a value; a 204 here would throw through the fallback
						// branch.
						if (status_ == 200)
						{
							var responseData_ = await ReadObjectResponseAsync<VariableDto>(response_, headers_, cancellationToken).ConfigureAwait(false);
							// A null deserialized object on 200 becomes an exception, not a null
							// return.
							if (responseData_.Object == null)
								throw new ApiException("Response was null which was not expected.", status_, responseData_.Text, headers_, null);
							return responseData_.Object;
						}
						else
						if (status_ == 401)
						{
							// Typed ProblemDetails errors for 401 are read from the body and
							// thrown with its raw text.
							var responseData_ = await ReadObjectResponseAsync<ProblemDetails>(response_, headers_, cancellationToken).ConfigureAwait(false);
							if (responseData_.Object == null)
								throw new ApiException("Response was null which was not expected.", status_, responseData_.Text, headers_, null);
							throw new ApiException<ProblemDetails>("Unauthorized", status_, responseData_.Text, headers_, responseData_.Object, null);
						}
						else
						if (status_ == 403)
						{
							var responseData_ = await ReadObjectResponseAsync<ProblemDetails>(response_, headers_, cancellationToken).ConfigureAwait(false);
							if (responseData_.Object == null)
								throw new ApiException("Response was null which was not expected.", status_, responseData_.Text, headers_, null);
							throw new ApiException<ProblemDetails>("Forbidden", status_, responseData_.Text, headers_, responseData_.Object, null);
						}
						else
						if (status_ == 409)
						{
							// 409 again uses CommonErrorResponse as its typed error body.
							var responseData_ = await ReadObjectResponseAsync<CommonErrorResponse>(response_, headers_, cancellationToken).ConfigureAwait(false);
							if (responseData_.Object == null)
								throw new ApiException("Response was null which was not expected.", status_, responseData_.Text, headers_, null);
							throw new ApiException<CommonErrorResponse>("Conflict", status_, responseData_.Text, headers_, responseData_.Object, null);
						}
						else
						if (status_ == 422)
						{
							var responseData_ = await ReadObjectResponseAsync<ProblemDetails>(response_, headers_, cancellationToken).ConfigureAwait(false);
							if (responseData_.Object == null)
								throw new ApiException("Response was null which was not expected.", status_, responseData_.Text, headers_, null);
							throw new ApiException<ProblemDetails>("Unprocessable content", status_, responseData_.Text, headers_, responseData_.Object, null);
						}
						else
						if (status_ == 429)
						{
							var responseData_ = await ReadObjectResponseAsync<ProblemDetails>(response_, headers_, cancellationToken).ConfigureAwait(false);
							if (responseData_.Object == null)
								throw new ApiException("Response was null which was not expected.", status_, responseData_.Text, headers_, null);
							throw new ApiException<ProblemDetails>("Too many requests", status_, responseData_.Text, headers_, responseData_.Object, null);
						}
						else
						if (status_ == 500)
						{
							// Server-side failures keep only the raw text, which is empty when
							// there is no content.
							var responseText_ = ( response_.Content == null ) ? string.Empty : await ReadAsStringAsync(response_.Content, cancellationToken).ConfigureAwait(false);
							throw new ApiException("Internal server error", status_, responseText_, headers_, null);
						}
						else
						if (status_ == 503)
						{
							var responseText_ = ( response_.Content == null ) ? string.Empty : await ReadAsStringAsync(response_.Content, cancellationToken).ConfigureAwait(false);
							throw new ApiException("Service unavailable", status_, responseText_, headers_, null);
						}
						else
						if (status_ == 504)
						{
							var responseText_ = ( response_.Content == null ) ? string.Empty : await ReadAsStringAsync(response_.Content, cancellationToken).ConfigureAwait(false);
							throw new ApiException("Gateway timeout", status_, responseText_, headers_, null);
						}
						else
						{
							// The fallback text is null when there is no content, unlike the empty
							// string used for 500, 503 and 504.
							var responseText_ = ( response_.Content == null ) ? null : await ReadAsStringAsync(response_.Content, cancellationToken).ConfigureAwait(false);
							throw new ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseText_, headers_, null);
						}
					}
					finally
					{
						// Always true, so the response is disposed on every path.
						if (disposeResponse_)
							response_.Dispose();
					}
				}
			}
			finally
			{
				// The shared client is never disposed by this method.
				if (disposeClient_)
					client_.Dispose();
			}
		}

		/// <exception cref="ApiException">A server side error occurred.</exception>
		public virtual System.Threading.Tasks.Task DeleteVariableAsync(System.Guid isv_id, System.Guid product_id, System.Guid variable_id)
		{
			// Forwards with CancellationToken.None.
			return DeleteVariableAsync(isv_id, product_id, variable_id, System.Threading.CancellationToken.None);
		}

		/// <exception cref="ApiException">A server side error occurred.</exception>
		public virtual async System.Threading.Tasks.Task DeleteVariableAsync(System.Guid isv_id, System.Guid product_id, System.Guid variable_id, System.Threading.CancellationToken cancellationToken)
		{
			// The shared client is borrowed here and never disposed.
			var client_ = _httpClient;
			var disposeClient_ = false;
			try
			{
				using (var request_ = new System.Net.Http.HttpRequestMessage())
				{
					// DELETE sets neither content nor an Accept header, because this method reads
					// no body on success.
					request_.Method = new System.Net.Http.HttpMethod("DELETE");
					
					var urlBuilder_ = new System.Text.StringBuilder();
					if (!string.IsNullOrEmpty(_baseUrl)) urlBuilder_.Append(_baseUrl);
					urlBuilder_.Append("api/v2/isv/");
					urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(isv_id, System.Globalization.CultureInfo.InvariantCulture)));
					urlBuilder_.Append("/products/");
					urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(product_id, System.Globalization.CultureInfo.InvariantCulture)));
					urlBuilder_.Append("/variables/");
					// The path is the same single-variable path that GET builds.
					urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(variable_id, System.Globalization.CultureInfo.InvariantCulture)));
		
					// This hook gets the URL as a builder while it can still change.
					await PrepareRequestAsync(client_, request_, urlBuilder_, cancellationToken).ConfigureAwait(false);
		
					var url_ = urlBuilder_.ToString();
					request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);

                    // This hook sees the final URL string.
                    await PrepareRequestAsync(client_, request_, url_, cancellationToken).ConfigureAwait(false);

					// Headers are read first; any error body is read in the branches below.
					var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
					var disposeResponse_ = true;
					try
					{
						// Content headers take precedence over response headers on a duplicate
						// key.
						var headers_ = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.IEnumerable<string>>();
						foreach (var item_ in response_.Headers)
							headers_[item_.Key] = item_.Value;
						if (response_.Content != null && response_.Content.Headers != null)
						{
							foreach (var item_ in response_.Content.Headers)
								headers_[item_.Key] = item_.Value;
						}
		
						// The hook sees the response before any status handling.
						await ProcessResponseAsync(client_, response_, cancellationToken).ConfigureAwait(false);
						
						var status_ = (int)response_.StatusCode;
						// Success is 204 only, so a 200 from the server falls to the final else
						// and throws "...not expected (200).".
						if (status_ == 204)
						{
							// Returns without reading a body; the finally still disposes the
							// response.
							return;
						}
						else
						if (status_ == 401)
						{
							// 401, 403, 422 and 429 are raised as ApiException<ProblemDetails>
							// built from the deserialized body.
							var responseData_ = await ReadObjectResponseAsync<ProblemDetails>(response_, headers_, cancellationToken).ConfigureAwait(false);
							if (responseData_.Object == null)
								throw new ApiException("Response was null which was not expected.", status_, responseData_.Text, headers_, null);
							throw new ApiException<ProblemDetails>("Unauthorized", status_, responseData_.Text, headers_, responseData_.Object, null);
						}
						else
						if (status_ == 403)
						{
							var responseData_ = await ReadObjectResponseAsync<ProblemDetails>(response_, headers_, cancellationToken).ConfigureAwait(false);
							if (responseData_.Object == null)
								throw new ApiException("Response was null which was not expected.", status_, responseData_.Text, headers_, null);
							throw new ApiException<ProblemDetails>("Forbidden", status_, responseData_.Text, headers_, responseData_.Object, null);
						}
						else
						if (status_ == 409)
						{
							// 409 carries a CommonErrorResponse, matching the other methods.
							var responseData_ = await ReadObjectResponseAsync<CommonErrorResponse>(response_, headers_, cancellationToken).ConfigureAwait(false);
							if (responseData_.Object == null)
								throw new ApiException("Response was null which was not expected.", status_, responseData_.Text, headers_, null);
							throw new ApiException<CommonErrorResponse>("Conflict", status_, responseData_.Text, headers_, responseData_.Object, null);
						}
						else
						if (status_ == 422)
						{
							var responseData_ = await ReadObjectResponseAsync<ProblemDetails>(response_, headers_, cancellationToken).ConfigureAwait(false);
							if (responseData_.Object == null)
								throw new ApiException("Response was null which was not expected.", status_, responseData_.Text, headers_, null);
							throw new ApiException<ProblemDetails>("Unprocessable content", status_, responseData_.Text, headers_, responseData_.Object, null);
						}
						else
						if (status_ == 429)
						{
							var responseData_ = await ReadObjectResponseAsync<ProblemDetails>(response_, headers_, cancellationToken).ConfigureAwait(false);
							if (responseData_.Object == null)
								throw new ApiException("Response was null which was not expected.", status_, responseData_.Text, headers_, null);
							throw new ApiException<ProblemDetails>("Too many requests", status_, responseData_.Text, headers_, responseData_.Object, null);
						}
						else
						if (status_ == 500)
						{
							// 500, 503 and 504 throw with raw text, or an empty string when there
							// is no content.
							var responseText_ = ( response_.Content == null ) ? string.Empty : await ReadAsStringAsync(response_.Content, cancellationToken).ConfigureAwait(false);
							throw new ApiException("Internal server error", status_, responseText_, headers_, null);
						}
						else
						if (status_ == 503)
						{
							var responseText_ = ( response_.Content == null ) ? string.Empty : await ReadAsStringAsync(response_.Content, cancellationToken).ConfigureAwait(false);
							throw new ApiException("Service unavailable", status_, responseText_, headers_, null);
						}
						else
						if (status_ == 504)
						{
							var responseText_ = ( response_.Content == null ) ? string.Empty : await ReadAsStringAsync(response_.Content, cancellationToken).ConfigureAwait(false);
							throw new ApiException("Gateway timeout", status_, responseText_, headers_, null);
						}
						else
						{
							// Any unlisted status throws with a null text when there is no
							// content.
							var responseText_ = ( response_.Content == null ) ? null : await ReadAsStringAsync(response_.Content, cancellationToken).ConfigureAwait(false);
							throw new ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseText_, headers_, null);
						}
					}
					finally
					{
						// Runs on both the return path and the throw paths.
						if (disposeResponse_)
							response_.Dispose();
					}
				}
			}
			finally
			{
				// Never true here, so the shared client stays open.
				if (disposeClient_)
					client_.Dispose();
			}
		}

		/// <exception cref="ApiException">A server side error occurred.</exception>
		public virtual System.Threading.Tasks.Task<System.Collections.Generic.ICollection<EmailTemplateDto>> GetAllEmailTemplatesAsync(System.Guid isv_id, System.Guid product_id)
		{
			// Forwards with CancellationToken.None, so the call can be cancelled only through the
			// token-taking overload.
			return GetAllEmailTemplatesAsync(isv_id, product_id, System.Threading.CancellationToken.None);
		}
    }
}
