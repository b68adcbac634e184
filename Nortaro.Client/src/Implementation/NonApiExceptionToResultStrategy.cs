/*
 * Turns a non-API exception into a failed response: message "Source: Message", status -1, and an
 * ApiException wrapping the original exception.
 */
using System;
using Nortaro.Client.Interfaces;

namespace Nortaro.Client.Implementation
{
    internal class NonApiExceptionToResultStrategy : INonApiExceptionHandlingStrategy
    {
        public void HandleException<T>(Exception ex, ApiResponse<T> response)
        {
            response.Message = ex.Source + ": " + ex.Message;
            response.StatusCode = -1;
            response.ApiException = new ApiException(ex.Message, -1, string.Empty, null, ex);
        }
    }
}
