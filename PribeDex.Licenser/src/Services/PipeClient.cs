/*
 * Answers the main program's requests over a named pipe. RunAsync connects, reads one encrypted
 * line at a time and writes back one encrypted response before reading the next. AnswerAsync
 * decrypts and parses the line, runs the command against the licence manager and turns results and
 * caught failures into a PipeResponse. Encrypt and Decrypt share the key built in the constructor
 * and the nonce and tag sizes.
 */
using System;
using System.IO;
using System.IO.Pipes;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

using LicenseSystemLibrary.Desktop.Models;

using PribeDex.Licenser.Models;

namespace PribeDex.Licenser.Services
{
    /// <summary>
    /// The licenser's end of the main program's named pipe. Each message is one line: the base64
    /// of a 12-byte nonce, the AES-GCM cipher text of a JSON PipeRequest or PipeResponse (camel
    /// case) and its 16-byte tag, under the key of the crypto guid's 16 bytes.
    /// </summary>
    public class PipeClient : IPipeClient
    {
        private const int NonceSize = 12;
        private const int TagSize = 16;

        private static readonly JsonSerializerOptions jsonOptions = new JsonSerializerOptions(JsonSerializerDefaults.Web);

        private readonly string pipeName;
        private readonly byte[] key;
        private readonly ILicenseManager licenseManager;

        public PipeClient(string pipeName, string cryptoGuid, ILicenseManager licenseManager)
        {
            this.pipeName = pipeName;
            // Guid.Parse throws FormatException for text that is not a guid. ToByteArray gives 16
            // bytes, an AES-128 key, with the first three groups in little-endian order, so the
            // other end must build its key the same way from the same guid.
            key = Guid.Parse(cryptoGuid).ToByteArray();
            this.licenseManager = licenseManager;
        }

        public async Task RunAsync()
        {
            using var pipe = new NamedPipeClientStream(".", pipeName, PipeDirection.InOut, PipeOptions.Asynchronous);
            // With no timeout or cancellation, this waits until the main program's pipe server
            // exists and accepts the connection.
            await pipe.ConnectAsync();

            using var reader = new StreamReader(pipe);
            // AutoFlush sends each response as soon as it is written; otherwise it could stay in
            // the writer's buffer while the main program waits for it.
            using var writer = new StreamWriter(pipe) { AutoFlush = true };

            string line;
            // ReadLineAsync returns null once the other end closes the pipe, which ends the loop
            // and RunAsync.
            while ((line = await reader.ReadLineAsync()) != null)
            {
                PipeResponse response = await AnswerAsync(line);
                await writer.WriteAsync(Encrypt(JsonSerializer.Serialize(response, jsonOptions)) + "\n");
            }
        }

        private async Task<PipeResponse> AnswerAsync(string line)
        {
            PipeRequest request;
            try
            {
                request = JsonSerializer.Deserialize<PipeRequest>(Decrypt(line), jsonOptions);
            }
            catch (Exception ex) when (ex is FormatException or CryptographicException or JsonException)
            {
                // Bad base64 gives FormatException, a wrong key, altered bytes or a too-short
                // message give CryptographicException, and broken JSON gives JsonException; each
                // gets a 400 and the loop goes on.
                return new PipeResponse(false, 400, "The message does not decrypt with this pipe's key");
            }

            try
            {
                switch (request.Command)
                {
                    case "login":
                        bool isLoggedIn = await licenseManager.LoginAsync(CancellationToken.None);
                        return new PipeResponse(isLoggedIn, isLoggedIn ? 200 : 401, isLoggedIn ? "Signed in" : "Sign-in failed");
                    case "check":
                        // Missing feature or limitation lists are sent as empty ones, and the
                        // check counts as success only for status 200.
                        LicenseCheckResultDto result = await licenseManager.CheckLicenseAsync(request.FdId,
                            request.Features ?? new(), request.Limitations ?? new(), CancellationToken.None);
                        return new PipeResponse(result.StatusCode == 200, result.StatusCode, result.Message);
                    case "release":
                        int givenBack = await licenseManager.ReleaseAsync(request.FdId);
                        return new PipeResponse(true, 200, $"{givenBack} consumption(s) given back");
                    case "logout":
                        await licenseManager.LogoutAsync();
                        return new PipeResponse(true, 200, "Signed out");
                    default:
                        // A null Command also lands here and is answered as "Unknown command ''".
                        return new PipeResponse(false, 400, $"Unknown command '{request.Command}'");
                }
            }
            catch (Exception ex)
            {
                // A failing command becomes a 500 carrying the exception's message, so it does not
                // end the pipe session.
                return new PipeResponse(false, 500, ex.Message);
            }
        }

        private string Encrypt(string plainText)
        {
            byte[] plain = Encoding.UTF8.GetBytes(plainText);
            byte[] message = new byte[NonceSize + plain.Length + TagSize];
            Span<byte> nonce = message.AsSpan(0, NonceSize);
            // A fresh random nonce for each message, since AES-GCM must never reuse a nonce under
            // one key; it is sent in the clear at the start.
            RandomNumberGenerator.Fill(nonce);

            using var aes = new AesGcm(key, TagSize);
            // Cipher text is as long as the plain text: a 20-byte JSON text makes a message of 12
            // + 20 + 16 = 48 bytes, 64 base64 characters.
            aes.Encrypt(nonce, plain, message.AsSpan(NonceSize, plain.Length), message.AsSpan(NonceSize + plain.Length));

            return Convert.ToBase64String(message);
        }

        private string Decrypt(string line)
        {
            byte[] message = Convert.FromBase64String(line);
            // A message needs at least 28 bytes; exactly 28 means empty plain text, whose tag is
            // still checked.
            if (message.Length < NonceSize + TagSize)
            {
                throw new CryptographicException("The message is shorter than its nonce and tag.");
            }

            byte[] plain = new byte[message.Length - NonceSize - TagSize];
            using var aes = new AesGcm(key, TagSize);
            aes.Decrypt(message.AsSpan(0, NonceSize), message.AsSpan(NonceSize, plain.Length), message.AsSpan(NonceSize + plain.Length), plain);

            return Encoding.UTF8.GetString(plain);
        }
    }
}
