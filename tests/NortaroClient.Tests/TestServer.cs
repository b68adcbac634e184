/*
 * Answers HTTP on a free loopback port with one fixed status, JSON body and header set. A
 * background loop takes each request, reads its whole body, records method, raw URL, body and
 * headers under a lock, then writes the answer. Requests hands out a copy of that list. Dispose
 * closes the listener, which makes the pending wait throw and ends the loop.
 */
using System.Net;
using System.Net.Sockets;

namespace NortaroClient.Tests;

/// <summary>
/// An HTTP server on 127.0.0.1 that answers every request with one status, body and headers,
/// and records the requests.
/// </summary>
sealed class TestServer : IDisposable
{
    private readonly HttpListener _listener = new();
    private readonly List<(string Method, string Url, string Body, WebHeaderCollection Headers)> _requests = new();

    public TestServer(int status, string body = "", params (string Name, string Value)[] headers)
    {
        BaseUrl = $"http://127.0.0.1:{FreePort()}/";
        // HttpListener prefixes must end with '/', which the base URL does.
        _listener.Prefixes.Add(BaseUrl);
        _listener.Start();
        _ = Task.Run(async () =>
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                // After Dispose closes the listener, the pending wait throws and the loop returns.
                try { context = await _listener.GetContextAsync(); } catch { return; }
                using (var reader = new StreamReader(context.Request.InputStream))
                {
                    // RawUrl keeps both path and query, so tests can compare the full URL sent.
                    var request = (context.Request.HttpMethod, context.Request.RawUrl!, await reader.ReadToEndAsync(), (WebHeaderCollection)context.Request.Headers);
                    // The test thread reads the list while this loop adds to it.
                    lock (_requests) _requests.Add(request);
                }
                context.Response.StatusCode = status;
                context.Response.ContentType = "application/json";
                foreach (var (name, value) in headers) context.Response.Headers[name] = value;
                var bytes = System.Text.Encoding.UTF8.GetBytes(body);
                await context.Response.OutputStream.WriteAsync(bytes);
                context.Response.Close();
            }
        });
    }

    public string BaseUrl { get; }

    public IReadOnlyList<(string Method, string Url, string Body, WebHeaderCollection Headers)> Requests
    {
        // Returns a copy taken under the lock, so callers can index it while requests keep
        // arriving.
        get { lock (_requests) return _requests.ToList(); }
    }

    /// <summary>A port on 127.0.0.1 that nothing listens on.</summary>
    public static int FreePort()
    {
        // Port 0 lets the system pick a free port; stopping releases it, so nothing is left
        // listening on it.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    public void Dispose() => _listener.Close();
}
