/*
 * Pins down the resilience helper's retry policy by scripting one answer per attempt and counting
 * the attempts. Transient statuses and network or timeout failures are tried up to three times,
 * while other statuses and exceptions end at the first attempt. A slow answer is kept. A call
 * whose token is already cancelled never runs and comes back as status 500.
 */
using System.Net;
using System.Net.Http;
using LicenseSystemLibrary.Desktop;
using LicenseSystemLibrary.Desktop.Services;
using Nortaro.Client;
using Xunit;

namespace LicenseSystemLibraryDesktop.Tests;

public class ResilienceHelperTests
{
    /// <summary>Runs the operation through the helper, answering attempt n with answers[n].</summary>
    private static async Task<(ApiResponse<string> Response, Exception Thrown, int Attempts)> Run(params Func<ApiResponse<string>>[] answers)
    {
        var attempts = 0;
        try
        {
            // The post-increment picks this attempt's answer and counts it in one step. The
            // counter lives outside the try, so the count survives a throw.
            var response = await ResilienceHelper.ExecuteWithRetryAsync(() => Task.FromResult(answers[attempts++]()));
            return (response, null, attempts);
        }
        catch (Exception ex)
        {
            return (null, ex, attempts);
        }
    }

    private static Func<ApiResponse<string>> Status(int code) => () => new ApiResponse<string> { StatusCode = code, Result = code.ToString() };
    private static Func<ApiResponse<string>> Throw(Exception ex) => () => throw ex;

    [Fact]
    public async Task Transient_statuses_and_network_failures_are_retried_up_to_three_attempts()
    {
        // A 503 and a refused connection are both retried, and the third attempt's 200 is
        // returned.
        var recovered = await Run(Status(503), Throw(new HttpRequestException("Connection refused (127.0.0.1:1)")), Status(200));
        Assert.Equal(("200", 3), (recovered.Response.Result, recovered.Attempts));

        // An HttpRequestException carrying the 503 status is retried like a plain 503 response.
        var unavailable = await Run(Throw(new HttpRequestException("Service Unavailable", null, HttpStatusCode.ServiceUnavailable)), Status(200));
        Assert.Equal(("200", 2), (unavailable.Response?.Result, unavailable.Attempts));

        // After three transient statuses the helper throws TransientApiResponseException instead
        // of returning the last response, and the fourth answer is never asked for.
        var throttled = await Run(Status(429), Status(500), Status(504), Status(200));
        Assert.IsType<TransientApiResponseException>(throttled.Thrown);
        Assert.Equal(3, throttled.Attempts);

        // When the last attempt throws, that attempt's own exception is rethrown.
        var unreachable = await Run(Throw(new TimeoutException()), Throw(new TimeoutException()), Throw(new TimeoutException()), Status(200));
        Assert.IsType<TimeoutException>(unreachable.Thrown);
        Assert.Equal(3, unreachable.Attempts);
    }

    [Fact]
    public async Task Other_statuses_and_failures_end_at_the_first_attempt()
    {
        // A 403 is returned as it is, without a retry.
        var refused = await Run(Status(403), Status(200));
        Assert.Equal(("403", 1), (refused.Response.Result, refused.Attempts));

        // Without a status, a request failure whose message names no connection problem is not
        // retried, unlike the refused connection above.
        var badRequest = await Run(Throw(new HttpRequestException("Bad request")), Status(200));
        Assert.IsType<HttpRequestException>(badRequest.Thrown);
        Assert.Equal(1, badRequest.Attempts);

        var fault = await Run(Throw(new InvalidOperationException()), Status(200));
        Assert.IsType<InvalidOperationException>(fault.Thrown);
        Assert.Equal(1, fault.Attempts);
    }

    [Fact]
    public async Task An_answer_that_comes_after_the_timeout_is_kept()
    {
        // The answer takes 5.2 seconds, past the timeout the test name refers to, and is still
        // returned from the first attempt without a retry.
        var late = await Run(() => { Thread.Sleep(5200); return Status(200)(); });
        Assert.Equal(("200", 1), (late.Response?.Result, late.Attempts));
    }

    [Fact]
    public async Task A_cancelled_call_comes_back_as_status_500()
    {
        var attempts = 0;
        using var cancelled = new CancellationTokenSource();
        // The token is cancelled before the call, so the operation is never invoked. The
        // cancellation comes back as a 500 response with the exception's message rather than being
        // thrown.
        cancelled.Cancel();

        var response = await ResilienceHelper.ExecuteWithRetryAsync(_ => { attempts++; return Task.FromResult(new ApiResponse<string> { StatusCode = 200 }); }, cancelled.Token);

        Assert.Equal((500, "The operation was canceled.", 0), (response.StatusCode, response.Message, attempts));
    }
}
