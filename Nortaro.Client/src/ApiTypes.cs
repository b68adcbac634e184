namespace Nortaro.Client
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    /// <summary>
    /// The outcome of a call without a result: the HTTP status code, or -1 when no response came
    /// (see NonApiExceptionToResultStrategy), the message, the error of a 409 answer and the
    /// exception that ended the call.
    /// </summary>
    public class ApiResponse
    {
        public int StatusCode { get; set; }
        public string Message { get; set; }
        public ErrorResultObjects Error { get; set; }
        public ApiException ApiException { get; set; }
    }

    /// <summary>
    /// The outcome of a call with its result, which is set only on success.
    /// </summary>
    public class ApiResponse<T> : ApiResponse
    {
        public T Result { get; set; }
    }

    /// <summary>
    /// An error the server reports by id, as in the body of a 409 answer.
    /// </summary>
    public class ErrorResultObjects
    {
        public int Id { get; set; }
        public string Message { get; set; }
        public string Help { get; set; }
    }

    /// <summary>
    /// Base of the error types a call documents as its own; the body of a 409 answer is read as
    /// <see cref="CommonErrorResponse"/>.
    /// </summary>
    public class BaseErrorResponse
    {
    }

    public class CommonErrorResponse : BaseErrorResponse
    {
        [Newtonsoft.Json.JsonProperty("id")]
        public int Id { get; set; }

        [Newtonsoft.Json.JsonProperty("message", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Message { get; set; }

        [Newtonsoft.Json.JsonProperty("help", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Help { get; set; }
    }

    /// <summary>
    /// The body of a 401, 403, 422 or 429 answer.
    /// </summary>
    public class ProblemDetails
    {
    }

    public class AnalyticalHeartbeatResponseErrors : BaseErrorResponse { }
    public class ConsumptionHeartbeatResponseErrors : BaseErrorResponse { }
    public class ConsumptionRollbackResponseErrors : BaseErrorResponse { }
    public class UsageHeartbeatResponseErrors : BaseErrorResponse { }
    public class UsageHeartbeatByFeatureNameResponseErrors : BaseErrorResponse { }
    public class DataExchangeAddCustomerResponseErrors : BaseErrorResponse { }
    public class DataExchangeUpdateCustomerResponseErrors : BaseErrorResponse { }
    public class DataExchangeAddLicenseResponseErrors : BaseErrorResponse { }
    public class DataExchangeUpdateLicenseResponseErrors : BaseErrorResponse { }
    public class DataExchangeAddLicenseByDetailsResponseErrors : BaseErrorResponse { }
    public class DataExchangeUpdateLicenseByDetailsResponseErrors : BaseErrorResponse { }
    public class DataExchangeAddOrUpdateCustomerContactErrorResponse : BaseErrorResponse { }

    /// <summary>
    /// An answer of the server other than the expected one; the message carries the status code
    /// and the start of the response body.
    /// </summary>
    public class ApiException : Exception
    {
        public int StatusCode { get; private set; }
        public string Response { get; private set; }

        public ApiException(string message, int statusCode, string response, IReadOnlyDictionary<string, IEnumerable<string>> headers, Exception innerException)
            : base(message + "\n\nStatus: " + statusCode + "\nResponse: \n" + (response == null ? "(null)" : response.Substring(0, Math.Min(response.Length, 512))), innerException)
        {
            StatusCode = statusCode;
            Response = response;
        }
    }

    /// <summary>
    /// An answer whose body was read as <typeparamref name="TResult"/>.
    /// </summary>
    public class ApiException<TResult> : ApiException
    {
        public TResult Result { get; private set; }

        public ApiException(string message, int statusCode, string response, IReadOnlyDictionary<string, IEnumerable<string>> headers, TResult result, Exception innerException)
            : base(message, statusCode, response, headers, innerException)
        {
            Result = result;
        }
    }

    /// <summary>
    /// A file sent as a part of a multipart form.
    /// </summary>
    public class FileParameter
    {
        public FileParameter(Stream data, string fileName = null, string contentType = null)
        {
            Data = data;
            FileName = fileName;
            ContentType = contentType;
        }

        public Stream Data { get; private set; }
        public string FileName { get; private set; }
        public string ContentType { get; private set; }
    }

    /// <summary>
    /// A file the server sends; disposing it closes the stream and the response it is read from.
    /// </summary>
    public class FileResponse : IDisposable
    {
        private readonly IDisposable _response;

        public FileResponse(int statusCode, Stream stream, IDisposable response)
        {
            StatusCode = statusCode;
            Stream = stream;
            _response = response;
        }

        public int StatusCode { get; private set; }
        public Stream Stream { get; private set; }

        public void Dispose()
        {
            Stream.Dispose();
            _response?.Dispose();
        }
    }
}
