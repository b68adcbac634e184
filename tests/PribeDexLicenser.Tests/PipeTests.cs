/*
 * Tests the licenser by playing the main program at the other end of a named pipe. Each call to
 * SendAsync encrypts one JSON request with AES-GCM, writes it as a Base64 line, reads one Base64
 * line back and decrypts it into a PipeResponse. BuildContainer mirrors the licenser's service
 * registrations, so the tests resolve the real pipe manager. The constructor points the local data
 * folder at a new temporary folder and puts a refresh token there, which the logout checks expect
 * to be removed.
 */
using System.IO.Pipes;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

using Autofac;
using Autofac.Extensions.DependencyInjection;

using Microsoft.Extensions.DependencyInjection;

using PribeDex.Licenser.Models;
using PribeDex.Licenser.Services;

using Xunit;

namespace PribeDexLicenser.Tests;

/// <summary>
/// The pipe server stands in for the main program that starts the licenser. Sign-in can't be had
/// (its constants are blanked), so no user is ever signed in here.
/// </summary>
public class PipeTests
{
    /// <summary>
    /// Full path of the refresh token file inside this test's own data folder; both tests assert
    /// that it no longer exists.
    /// </summary>
    private readonly string refreshTokenPath;

    public PipeTests()
    {
        // The refresh token is kept under the local application data folder, which XDG_DATA_HOME
        // gives on Linux.
        string dataHome = Path.Combine(Path.GetTempPath(), "licenser-tests-" + Guid.NewGuid().ToString("N"));
        // xUnit makes a new instance for each test and runs the tests of one class one after
        // another, so each test sees its own folder even though the variable is process-wide.
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", dataHome);
        refreshTokenPath = Path.Combine(dataHome, "PribeDex", "Licenser", "refresh_token.bin");
        Directory.CreateDirectory(Path.GetDirectoryName(refreshTokenPath)!);
        // The content is arbitrary; only whether the file exists is checked.
        File.WriteAllText(refreshTokenPath, "kept refresh token");
    }

    /// <summary>The registrations of App.BuildContainer.</summary>
    internal static IContainer BuildContainer()
    {
        var services = new ServiceCollection();
        services.AddSingleton<IEncryptedStorage, EncryptedStorage>();
        services.AddSingleton<IAuthorizationClientService, Auth0ClientService>();
        services.AddHttpClient<ILsssService, LsssService>(client =>
        {
            client.BaseAddress = new Uri("https://license-system-settings-service.example/");
        });
        services.AddSingleton<IAuth, Auth>();
        services.AddSingleton<ILicenseInitializerService, LicenseInitializerService>();
        services.AddSingleton<ILicenseService, LicenseService>();
        services.AddSingleton<ILicenseManager, LicenseManager>();
        services.AddTransient<IPipeClient, PipeClient>();
        services.AddSingleton<IPipeManager, PipeManager>();

        var builder = new ContainerBuilder();
        builder.Populate(services);
        // PipeManager gets clients through this factory; each call resolves a new transient
        // PipeClient with pipeName and cryptoGuid passed as named constructor parameters. The
        // outer IComponentContext is captured because the ctx given to the lambda may only be used
        // while this registration is being resolved.
        builder.Register<Func<string, string, IPipeClient>>(ctx =>
        {
            var componentContext = ctx.Resolve<IComponentContext>();
            return (pipeName, cryptoGuid) =>
                componentContext.Resolve<IPipeClient>(
                    new NamedParameter("pipeName", pipeName),
                    new NamedParameter("cryptoGuid", cryptoGuid)
                );
        });
        return builder.Build();
    }

    [Fact]
    public async Task The_main_program_is_answered_over_its_pipe_until_it_closes()
    {
        var cryptoGuid = Guid.NewGuid();
        string pipeName = "licenser-" + Guid.NewGuid().ToString("N");
        using var container = BuildContainer();
        // The server must exist before StartNewClient runs, so the client has a pipe to connect
        // to; one instance and asynchronous options allow the awaited waits below.
        var server = new NamedPipeServerStream(pipeName, PipeDirection.InOut, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous);

        // Not awaited yet: the task keeps serving requests until the pipe closes, which the test
        // brings about at the end.
        Task served = container.Resolve<IPipeManager>().StartNewClient(pipeName, cryptoGuid.ToString());
        await server.WaitForConnectionAsync().WaitAsync(TimeSpan.FromSeconds(10));
        // The GUID's 16 bytes serve as the AES-128 key for both directions.
        var mainProgram = new MainProgram(server, cryptoGuid.ToByteArray());

        var check = await mainProgram.SendAsync(new { command = "check", fdId = "fd1", features = new[] { "Struct3D" }, limitations = new[] { "Seat" } });
        Assert.Equal(new PipeResponse(false, 401, "No user is signed in"), check);

        var release = await mainProgram.SendAsync(new { command = "release", fdId = "fd1" });
        Assert.Equal(new PipeResponse(true, 200, "0 consumption(s) given back"), release);

        // Encrypted with a different key, so the licenser can't authenticate the message; the test
        // expects a 400 failure rather than a dropped connection, and the next request still gets
        // an answer.
        var wrongKey = await mainProgram.SendAsync(new { command = "login" }, Guid.NewGuid().ToByteArray());
        Assert.Equal(400, wrongKey.StatusCode);
        Assert.False(wrongKey.Success);

        var logout = await mainProgram.SendAsync(new { command = "logout" });
        // The token is gone even though the logout itself reports 500.
        Assert.False(File.Exists(refreshTokenPath));
        Assert.Equal(500, logout.StatusCode);

        // Closing the main program's end is what lets the served task finish; the 10-second limit
        // turns a hang into a failure.
        server.Dispose();
        await served.WaitAsync(TimeSpan.FromSeconds(10));
    }

    [Fact]
    public async Task Logout_clears_the_refresh_token()
    {
        using var container = BuildContainer();

        // Logout fails because no sign-in is possible, but the assert below shows the token file
        // is deleted anyway.
        await Assert.ThrowsAnyAsync<Exception>(() => container.Resolve<IPipeManager>().StartLogout());

        Assert.False(File.Exists(refreshTokenPath));
    }

    /// <summary>The main program's end of the pipe, writing the messages as the README tells.</summary>
    private sealed class MainProgram(Stream pipe, byte[] key)
    {
        private readonly StreamReader reader = new(pipe);
        private readonly StreamWriter writer = new(pipe) { AutoFlush = true };

        public async Task<PipeResponse> SendAsync(object request, byte[]? messageKey = null)
        {
            byte[] plain = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(request));
            // Layout is a 12-byte nonce, then the ciphertext (same length as the plaintext), then
            // a 16-byte tag; a 20-byte JSON gives 12 + 20 + 16 = 48 bytes.
            byte[] message = new byte[12 + plain.Length + 16];
            RandomNumberGenerator.Fill(message.AsSpan(0, 12));
            using (var aes = new AesGcm(messageKey ?? key, 16))
            {
                aes.Encrypt(message.AsSpan(0, 12), plain, message.AsSpan(12, plain.Length), message.AsSpan(12 + plain.Length));
            }
            // One line per message, so the licenser can read it with ReadLine; AutoFlush sends it
            // at once.
            await writer.WriteAsync(Convert.ToBase64String(message) + "\n");

            byte[] answer = Convert.FromBase64String((await reader.ReadLineAsync().WaitAsync(TimeSpan.FromSeconds(30)))!);
            // Strips the 12-byte nonce and 16-byte tag, 28 bytes in all, to get the plaintext
            // length.
            byte[] answerPlain = new byte[answer.Length - 28];
            // The answer is always decrypted with the shared key, even when the request used
            // another one; Decrypt throws if the tag does not match.
            using (var aes = new AesGcm(key, 16))
            {
                aes.Decrypt(answer.AsSpan(0, 12), answer.AsSpan(12, answerPlain.Length), answer.AsSpan(12 + answerPlain.Length), answerPlain);
            }
            // Web defaults match camelCase property names case-insensitively onto PipeResponse.
            return JsonSerializer.Deserialize<PipeResponse>(answerPlain, new JsonSerializerOptions(JsonSerializerDefaults.Web))!;
        }
    }
}
