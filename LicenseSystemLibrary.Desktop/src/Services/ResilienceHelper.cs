using System;
using System.Threading;
using System.Threading.Tasks;
using Nortaro.Client;

namespace LicenseSystemLibrary.Desktop.Services
{
    /// <summary>
    /// Each attempt gets its own 5-second timeout, linked to the caller's token.
    /// </summary>
    public static class ResilienceHelper
    {
        private static readonly Random Jitter = Random.Shared;
        /// <summary>
        /// Retries after the first try, so at most three attempts are made.
        /// </summary>
        private const int MaxRetryAttempts = 2;
        private const int InitialDelayMs = 100; // 100ms initial delay
        private const int TimeoutSeconds = 5; // 5 seconds timeout

        public static async Task<T> ExecuteWithRetryAsync<T>(
            Func<CancellationToken, Task<T>> operation,
            CancellationToken cancellationToken = default)
        {
            var attempt = 0;
            while (true)
            {
                // A new source each loop restarts the timeout for each attempt; `using` disposes
                // it before the next iteration.
                using var timeoutCts = new CancellationTokenSource(TimeSpan.FromSeconds(TimeoutSeconds));
                using var linkedCts = CancellationTokenSource.CreateLinkedTokenSource(
                    cancellationToken, 
                    timeoutCts.Token);

                try
                {
                    // Check if the original token was cancelled before executing
                    linkedCts.Token.ThrowIfCancellationRequested();
                    
                    // The token passed in combines caller cancellation and the per-attempt
                    // timeout.
                    var result = await operation(linkedCts.Token).ConfigureAwait(false);
                    
                    // Check if the original token was cancelled after executing
                    cancellationToken.ThrowIfCancellationRequested();
                    
                    // Check if the result represents a transient HTTP error
                    if (IsTransientResult(result))
                    {
                        var statusCode = GetStatusCode(result);
                        // Turns a transient status in a returned response into an exception so the
                        // retry filters below can handle it. On the last attempt this exception
                        // reaches the caller.
                        throw new TransientApiResponseException($"API returned a transient status code: {statusCode}");
                    }
                    
                    return result;
                }
                catch (OperationCanceledException) when (timeoutCts.IsCancellationRequested && !cancellationToken.IsCancellationRequested)
                {
                    // Timeout occurred
                    if (attempt >= MaxRetryAttempts)
                    {
                        var message = $"The operation timed out after {TimeoutSeconds} seconds.";
                        // After the third timeout, the result is an error response with status 500
                        // if T can be built that way; otherwise TimeoutException is thrown.
                        return CreateErrorResponse<T>(message, 500, new TimeoutException(message));
                    }
                }
                catch (OperationCanceledException ex) when (cancellationToken.IsCancellationRequested)
                {
                    // User cancellation
                    return CreateErrorResponse<T>("The operation was canceled.", 500, ex);
                }
                catch (TransientApiResponseException) when (attempt < MaxRetryAttempts)
                {
                    // Retry on transient status codes
                }
                catch (Exception ex) when (attempt < MaxRetryAttempts && ShouldRetry(ex))
                {
                    // Retry on transient exceptions
                }

                // Exponential backoff with jitter
                var delay = CalculateDelayWithJitter(attempt);
                
                // Respect user cancellation during delay
                await Task.Delay(delay, cancellationToken).ConfigureAwait(false);
                
                // A timeout below the limit falls through to the delay, so it is retried like a
                // transient error.
                attempt++;
            }
        }

        /// <summary>
        /// This overload ignores the linked token, so the timeout neither stops waiting nor cancels
        /// the operation itself.
        /// </summary>
        public static Task<T> ExecuteWithRetryAsync<T>(Func<Task<T>> operation) => 
            ExecuteWithRetryAsync(async _ => await operation().ConfigureAwait(false), CancellationToken.None);

        private static bool IsTransientResult(object result)
        {
            // A null result is never transient, so it is returned to the caller as is.
            if (result == null) return false;
            
            var statusCode = GetStatusCode(result);
            return statusCode.HasValue && IsTransientStatusCode(statusCode.Value);
        }

        private static int? GetStatusCode(object obj)
        {
            // Reflection lets any response type with a StatusCode property, including exceptions,
            // be inspected without a shared interface.
            var statusProp = obj?.GetType().GetProperty("StatusCode")?.GetValue(obj);
            
            if (statusProp is int code)
                return code;
                
            // Covers non-int status values: enums by their value, strings whose text is numeric.
            if (statusProp is Enum)
                return Convert.ToInt32(statusProp);
            if (statusProp != null && int.TryParse(statusProp.ToString(), out var parsedCode))
                return parsedCode;
                
            return default;
        }

        /// <summary>
        /// Retries only server errors 500, 502, 503, 504 and the client codes 408 and 429; all
        /// other codes return at once.
        /// </summary>
        private static bool IsTransientStatusCode(int statusCode)
        {
            return statusCode == 500 || statusCode == 502 || statusCode == 503 || 
                   statusCode == 504 || statusCode == 408 || statusCode == 429;
        }

        private static bool ShouldRetry(Exception exception)
        {
            // Retry on status code exceptions that are transient
            var statusCode = GetStatusCode(exception);
            // A readable status code on the exception decides the outcome, and the message and
            // type checks are skipped.
            if (statusCode.HasValue)
                return IsTransientStatusCode(statusCode.Value);
                
            // Check for proxy/network errors in various exception types
            return exception switch
            {
                // Network-related exceptions
                System.Net.Http.HttpRequestException httpEx => 
                    httpEx.Message?.ToLowerInvariant() is { } msg && 
                    (msg.Contains("500") || msg.Contains("502") || msg.Contains("503") || 
                     msg.Contains("504") || msg.Contains("408") || msg.Contains("429") ||
                     msg.Contains("timeout") || msg.Contains("connection") ||
                     msg.Contains("refused")),
                     
                // Timeout exceptions
                TimeoutException => true,
                TaskCanceledException canceledEx => canceledEx.InnerException is TimeoutException,
                
                // Network exceptions
                System.Net.Sockets.SocketException => true,
                
                // Recursively check inner exceptions
                _ => exception.InnerException != null && ShouldRetry(exception.InnerException)
            };
        }
        
        /// <summary>
        /// T needs a public parameterless constructor and a writable int or int? StatusCode;
        /// otherwise fallbackException is thrown.
        /// </summary>
        private static T CreateErrorResponse<T>(string message, int statusCode, Exception fallbackException)
        {
            // Try to find the API response type
            try 
            {
                // This is a best-effort approach to create an error response
                var instance = Activator.CreateInstance<T>();
                // Message is set only after StatusCode succeeds. A missing Message property still
                // returns the instance.
                if (instance != null)
                {
                    var type = typeof(T);
                    var statusProp = type.GetProperty("StatusCode");
                    if (statusProp != null && statusProp.CanWrite)
                    {
                        if (statusProp.PropertyType == typeof(int) || statusProp.PropertyType == typeof(int?))
                        {
                            statusProp.SetValue(instance, statusCode);
                            
                            // Try to set error message if there's a Message property
                            var errorProp = type.GetProperty("Message");
                            if (errorProp != null && errorProp.CanWrite && errorProp.PropertyType == typeof(string))
                            {
                                errorProp.SetValue(instance, message);
                            }
                            return instance;
                        }
                    }
                }
            }
            catch
            {
                // Ignore reflection errors and fall through to throw
            }
            
            // If we couldn't create an error response, throw the original exception
            throw fallbackException;
        }
        
        /// <summary>
        /// Calculates the delay for retry attempts with exponential backoff and jitter.
        /// </summary>
        /// <param name="attempt">The current attempt number.</param>
        /// <returns>The calculated delay as a TimeSpan.</returns>
        private static TimeSpan CalculateDelayWithJitter(int attempt)
        {
            // Calculate exponential backoff
            double exponentialDelay = InitialDelayMs * Math.Pow(2, attempt);
            
            // Add jitter to prevent thundering herd problem
            double jitterRange = exponentialDelay * 0.25; // 25% jitter range
            // For example, attempt 0 gives 100ms with jitter of ±25ms (75–125ms), and attempt 1
            // gives 200ms (150–250ms).
            double jitterDelay = (Jitter.NextDouble() * 2 - 1) * jitterRange; // Random value between -25% and +25%
            
            // Max guards against a negative delay, although a ±25% jitter range keeps the value
            // positive.
            return TimeSpan.FromMilliseconds(Math.Max(0, exponentialDelay + jitterDelay));
        }
    }
}
