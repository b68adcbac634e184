using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Nortaro.Client.Implementation
{
    /// <summary>
    /// Base of the facet clients: runs a call of the proxy for the ISV given at construction and
    /// turns its outcome into an ApiResponse instead of an exception. TError names the error type
    /// that the call documents; the body of a 409 answer is read as CommonErrorResponse into Error.
    /// </summary>
    public abstract class NortaroControllerClientBase
    {
        protected readonly Guid _isvId;
        protected readonly IApiProxiesV2 _nortaroApiProxy;

        protected NortaroControllerClientBase(Guid isvId, IApiProxiesV2 nortaroApiProxy)
        {
            _isvId = isvId;
            _nortaroApiProxy = nortaroApiProxy;
        }

        /// <summary>
        /// Status 200 and the result, or the server's status code, message and exception; failures
        /// without an answer go to the strategy, by default NonApiExceptionToResultStrategy.
        /// </summary>
        protected async Task<ApiResponse<T>> ExecuteFunction<T, TError>(Func<Task<T>> function, INonApiExceptionHandlingStrategy nonApiExceptionHandlingStrategy = null)
        {
            var response = new ApiResponse<T>();
            try
            {
                response.Result = await function().ConfigureAwait(false);
                response.StatusCode = 200;
                response.Message = string.Empty;
            }
            catch (ApiException ex)
            {
                response.StatusCode = ex.StatusCode;
                response.Message = ex.Message;
                response.ApiException = ex;
                if (ex is ApiException<CommonErrorResponse> conflict)
                {
                    response.Error = new ErrorResultObjects
                    {
                        Id = conflict.Result.Id,
                        Message = conflict.Result.Message,
                        Help = conflict.Result.Help
                    };
                }
            }
            catch (Exception ex)
            {
                (nonApiExceptionHandlingStrategy ?? new NonApiExceptionToResultStrategy()).HandleException(ex, response);
            }

            return response;
        }

        /// <summary>
        /// For calls without a result.
        /// </summary>
        protected async Task<ApiResponse> ExecuteFunction<TError>(Func<Task> function, INonApiExceptionHandlingStrategy nonApiExceptionHandlingStrategy = null)
        {
            return await ExecuteFunction<object, TError>(async () =>
            {
                await function().ConfigureAwait(false);
                return null;
            }, nonApiExceptionHandlingStrategy).ConfigureAwait(false);
        }

        /// <summary>
        /// For calls whose result is a value type; the result is handed back as its string.
        /// </summary>
        protected async Task<ApiResponse<string>> ExecuteFunctionForStructType<TStruct, TError>(Func<Task<TStruct>> function) where TStruct : struct
        {
            return await ExecuteFunction<string, TError>(async () => (await function().ConfigureAwait(false)).ToString()).ConfigureAwait(false);
        }

        /// <summary>
        /// For calls that take their request as an argument rather than capturing it.
        /// </summary>
        protected Task<ApiResponse<T>> ExecuteFunctionEx<TRequest, T, TError>(TRequest request, Func<TRequest, Task<T>> function)
        {
            return ExecuteFunction<T, TError>(() => function(request));
        }

        /// <summary>
        /// Like ExecuteFunctionEx, but a request that gets no answer (status -1) is queued with the
        /// proxy's data storage strategy, under the request's type name, one JSON line each. Once a
        /// request of that type is answered, the queued ones are sent after it; those that again get
        /// no answer stay queued.
        /// </summary>
        protected async Task<ApiResponse<T>> ExecuteFunctionOfflineSafe<TRequest, T, TError>(Func<TRequest, Task<T>> function, TRequest request)
        {
            var response = await ExecuteFunction<T, TError>(() => function(request)).ConfigureAwait(false);
            var storage = _nortaroApiProxy.DataStorageStrategy;
            if (storage == null)
            {
                return response;
            }

            var typeName = typeof(TRequest).Name;
            if (response.StatusCode == -1)
            {
                storage.AppendLines(typeName, new[] { JsonConvert.SerializeObject(request) });
                return response;
            }

            var queued = storage.ReadLines(typeName).ToList();
            if (queued.Count == 0)
            {
                return response;
            }

            storage.ClearLines(typeName);
            var unanswered = new List<string>();
            foreach (var line in queued)
            {
                var queuedResponse = await ExecuteFunction<T, TError>(() => function(JsonConvert.DeserializeObject<TRequest>(line))).ConfigureAwait(false);
                if (queuedResponse.StatusCode == -1)
                {
                    unanswered.Add(line);
                }
            }

            if (unanswered.Count > 0)
            {
                storage.AppendLines(typeName, unanswered);
            }

            return response;
        }
    }
}
