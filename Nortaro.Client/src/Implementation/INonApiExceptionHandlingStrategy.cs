/*
 * Declares a strategy that handles an exception alongside its typed ApiResponse.
 */
using System;

namespace Nortaro.Client.Implementation
{
    public interface INonApiExceptionHandlingStrategy
    {
        void HandleException<T>(Exception ex, ApiResponse<T> response);
    }
}
