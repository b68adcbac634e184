/*
 * Exercises the license service and the consumption manager as the container registration wires
 * them together. The server is a local test server that answers every request with one fixed
 * status and body, and the app data folder is a fresh temporary folder for the license files.
 * Server tests check the status and message the service maps a reply to, and the JSON each request
 * carried. File tests walk a license, an activation file or an offline license from missing
 * through unsigned to wrongly signed. Every signature is made with a key other than the one in the
 * settings, so no verification here can succeed.
 */
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Xml;
using Autofac;
using LicenseSystemLibrary.Desktop;
using LicenseSystemLibrary.Desktop.Models;
using LicenseSystemLibrary.Desktop.Services;
using Nortaro.Client;
using NortaroClient.Tests;
using Xunit;

namespace LicenseSystemLibraryDesktop.Tests;

public class NortaroServiceTests
{
    /// <summary>
    /// Fixed ids, so that the assertions can match the URLs and JSON bodies the service builds from
    /// them.
    /// </summary>
    private static readonly Guid IsvId = new("22222222-0000-4000-8000-000000000001");
    private static readonly Guid ProductId = new("22222222-0000-4000-8000-000000000002");
    private static readonly Guid LimitationA = new("22222222-0000-4000-8000-00000000000a");
    private static readonly Guid LimitationB = new("22222222-0000-4000-8000-00000000000b");
    /// <summary>
    /// A problem-details body; the rollback test expects its title at the start of the returned
    /// message.
    /// </summary>
    private const string ForbiddenBody = "{\"title\":\"Forbidden\",\"status\":403}";

    /// <summary>
    /// xUnit makes a new instance for each test, so each test gets its own folder and no files
    /// carry over between tests.
    /// </summary>
    private readonly string _folder = Directory.CreateTempSubdirectory().FullName;

    /// <summary>
    /// The library as RegisterLicenseSystemLibrary joins it. The signature key is the public half
    /// of a key made here, whose private half signs nothing.
    /// </summary>
    private IContainer Container(string baseUrl)
    {
        RSAParameters key;
        // Exporting with false yields only the modulus and exponent, which is all the settings
        // take.
        using (var rsa = RSA.Create(2048)) key = rsa.ExportParameters(false);
        var builder = new ContainerBuilder();
        builder.RegisterLicenseSystemLibrary(new NortaroSettings
        {
            ApiBaseUrl = baseUrl,
            IsvId = IsvId,
            ProvisioningKey = "test-key",
            ProductId = ProductId,
            Modulus = Convert.ToBase64String(key.Modulus!),
            Exponent = Convert.ToBase64String(key.Exponent!),
            AppDataFolder = _folder
        });
        return builder.Build();
    }

    /// <summary>
    /// Entitlements asking for a single feature and no limitations.
    /// </summary>
    private static Entitlements Export() => new() { Features = new List<string> { "Export" }, Limitations = new List<string>() };

    [Fact]
    public async Task CheckLicense_refused_by_the_server_is_not_found()
    {
        using var server = new TestServer(403, ForbiddenBody);
        using var container = Container(server.BaseUrl);

        var result = await container.Resolve<INortaroService>().CheckLicense("user-1", Export());

        // A 403 from the license list is expected to come back as 404 with no limitations, not as
        // the server's own status.
        Assert.Equal((404, "No licenses found."), (result.StatusCode, result.Message));
        Assert.Empty(result.Limitations);
        var request = server.Requests.Single();
        // The check posts to the provisioning licenses endpoint of the configured ISV, asking only
        // for active licenses of this product and user.
        Assert.Equal(("POST", $"/api/v2/isv/{IsvId}/provisioning/licenses"), (request.Method, request.Url));
        Assert.Contains($"\"product_id\":\"{ProductId}\",\"user_id\":\"user-1\",\"active_licenses_only\":true", request.Body);
    }

    [Fact]
    public async Task Transient_server_failures_are_retried_then_go_to_the_offline_check()
    {
        using var server = new TestServer(503, "Service Unavailable");
        using var container = Container(server.BaseUrl);
        // A wrongly signed offline license makes the fallback fail too, so the message reports
        // both the server and the offline check failing.
        WriteOfflineLicense(tampered: true);

        var result = await container.Resolve<INortaroService>().CheckLicense("user-1", Export());

        // Three requests, the first plus two retries, which is the same limit the resilience
        // helper tests pin down.
        Assert.Equal(3, server.Requests.Count);
        Assert.Equal((500, "Failed to connect to license system servers and could not verify offline license"), (result.StatusCode, result.Message));
    }

    [Fact]
    public async Task RollbackConsumptionHeartbeat_refused_by_the_server_keeps_its_status()
    {
        using var server = new TestServer(403, ForbiddenBody);
        using var container = Container(server.BaseUrl);

        // Passing null as the transaction id: the body is expected to carry Guid.Empty in its
        // place.
        var result = await container.Resolve<INortaroService>().RollbackConsumptionHeartbeat(LimitationA, null);

        // Unlike CheckLicense, the rollback keeps the server's 403 and takes its message from the
        // body's title.
        Assert.Equal(403, result.StatusCode);
        Assert.StartsWith("Forbidden", result.Message);
        Assert.Null(result.Consumption);
        Assert.Contains($"\"limitation_id\":\"{LimitationA}\",\"transaction_id\":\"{Guid.Empty}\"", server.Requests.Single().Body);
    }

    [Fact]
    public void License_and_activation_files_missing_unsigned_or_tampered_are_refused()
    {
        // An address with nothing behind it, since only the files matter in this test.
        using var container = Container("http://127.0.0.1:1/");
        var service = container.Resolve<INortaroService>();
        // The service is expected to read both files under these fixed names in the app data
        // folder.
        var licenseFile = Path.Combine(_folder, "LicenseFile.xml");
        var activationFile = Path.Combine(_folder, "ActivationFile.xml");
        var licenseInfo = new LicenseInfoDto { License_key = "KEY-1" };
        // The license names the configured product and expires far ahead, so only its signature
        // can make it fail.
        var license = $"<license><license_key>KEY-1</license_key><product_id>{ProductId}</product_id><expiration_date_utc>2099-12-31T00:00:00</expiration_date_utc></license>";

        Assert.Equal((404, "License file not found"), Outcome(service.ValidateLicenseFile()));
        Assert.Equal((404, "Activation file not found"), Outcome(service.ValidateActivationFile(licenseInfo)));

        File.WriteAllText(licenseFile, license);
        // With no signature element at all, both files are refused with the same message as a
        // wrong signature.
        File.WriteAllText(activationFile, "<activation><license_key>KEY-1</license_key><client_id>client-1</client_id></activation>");
        Assert.Equal((400, "License file invalid: signature check failed!"), Outcome(service.ValidateLicenseFile()));
        Assert.Equal((400, "Activation file invalid: signature check failed!"), Outcome(service.ValidateActivationFile(licenseInfo)));

        // Signed with a key of its own and then altered, so both the key and the content differ
        // from what the settings accept.
        File.WriteAllText(licenseFile, SignedThenAltered(license));
        Assert.Equal((400, "License file invalid: signature check failed!"), Outcome(service.ValidateLicenseFile()));
        // A refused license file also yields no license info.
        Assert.Null(service.ValidateLicenseFile().LicenseInfo);
    }

    [Fact]
    public void An_offline_license_missing_unsigned_or_tampered_is_refused()
    {
        using var container = Container("http://127.0.0.1:1/");
        var service = container.Resolve<INortaroService>();

        // With no files at all, retrieving the offline license fails before any signature check,
        // giving 400.
        Assert.Equal((400, "Failed to retrieve offline license"), Outcome(service.VerifyOfflineLicense()));
        WriteOfflineLicense(tampered: false);
        // Removing only the signature file leaves the license JSON in place, and the result is the
        // same 400.
        File.Delete(Path.Combine(_folder, "license_signature.txt"));
        Assert.Equal((400, "Failed to retrieve offline license"), Outcome(service.VerifyOfflineLicense()));
        WriteOfflineLicense(tampered: true);
        // With both files present the signature check runs and fails, which is reported as 409
        // rather than 400.
        Assert.Equal((409, "Signature validation for offline license info failed."), Outcome(service.VerifyOfflineLicense()));
    }

    [Fact]
    public void GetActivationFileRequestUrl_points_at_the_server_with_the_license_and_the_fallback_client_id()
    {
        // A fixed port, so that the whole URL can be matched.
        using var container = Container("http://127.0.0.1:5080/");

        // The space in the key checks that the key is URL-escaped, showing up as %20 in the
        // pattern.
        var url = container.Resolve<INortaroService>().GetActivationFileRequestUrl(new LicenseInfoDto { License_key = "KEY 1" });

        // WMI can't answer here, so the client id is a new one marked as a fallback.
        Assert.Matches($"^http://127.0.0.1:5080/api/v2/isv/{IsvId}/provisioning/activations/offline\\?product_id={ProductId}&license_key=KEY%201&file_name=LicenseActivation&client_id=[0-9a-f-]{{36}}-fallback$",
            url.AbsoluteUri);
    }

    [Fact]
    public async Task Consumptions_of_a_user_are_stored_once_each_and_all_rolled_back()
    {
        using var server = new TestServer(403, ForbiddenBody);
        using var container = Container(server.BaseUrl);
        // Resolved from the same container as the service, so its rollbacks reach the test server.
        var consumptions = container.Resolve<IConsumptionManager>();
        Guid transactionA = Guid.NewGuid(), transactionB = Guid.NewGuid();

        consumptions.AddConsumption("user-1", new List<LimitationResult> { new() { LimitationId = LimitationA, CurrentUserTransactionId = transactionA } });
        // The second batch repeats limitation A with a new transaction and adds B; the repeat is
        // expected to be dropped, keeping the first transaction of A.
        consumptions.AddConsumption("user-1", new List<LimitationResult>
        {
            new() { LimitationId = LimitationA, CurrentUserTransactionId = Guid.NewGuid() },
            new() { LimitationId = LimitationB, CurrentUserTransactionId = transactionB }
        });

        // One consumption per limitation in insertion order, and another user's list is empty.
        Assert.Equal(new[] { transactionA, transactionB }, consumptions.GetConsumptions("user-1").Select(c => c.CurrentUserTransactionId));
        Assert.Empty(consumptions.GetConsumptions("user-2"));

        // Every rollback request gets a 403 here, yet the user's list is still expected to be
        // empty afterwards.
        await consumptions.RollbackUserConsumptions("user-1", CancellationToken.None);

        // One request per stored consumption, in the same order, each body carrying the limitation
        // id and its transaction id.
        Assert.Equal(new[] { $"\"limitation_id\":\"{LimitationA}\",\"transaction_id\":\"{transactionA}\"", $"\"limitation_id\":\"{LimitationB}\",\"transaction_id\":\"{transactionB}\"" },
            server.Requests.Select(r => r.Body.Trim('{', '}')));
        Assert.Empty(consumptions.GetConsumptions("user-1"));
    }

    private static (int, string) Outcome(LicenseValidationResultDto result) => (result.StatusCode, result.Message);

    /// <summary>
    /// An offline license with a signature of other bytes, made with a key of its own.
    /// </summary>
    private void WriteOfflineLicense(bool tampered)
    {
        // Signed with a fresh key, so even the untampered pair fails against the configured key.
        var json = $"{{\"license_key\":\"KEY-1\",\"product_id\":\"{ProductId}\",\"expiration_date_utc\":\"2099-12-31T00:00:00Z\"}}";
        using var rsa = RSA.Create(2048);
        var signature = rsa.SignData(System.Text.Encoding.UTF8.GetBytes(json), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
        // Tampering rewrites the year after signing, so the signature also covers other bytes than
        // those written.
        File.WriteAllText(Path.Combine(_folder, "license.json"), tampered ? json.Replace("2099", "2199") : json);
        File.WriteAllText(Path.Combine(_folder, "license_signature.txt"), Convert.ToBase64String(signature));
    }

    /// <summary>
    /// The document with an enveloped XML signature, made with a key of its own, and then changed.
    /// </summary>
    private static string SignedThenAltered(string xml)
    {
        var document = new XmlDocument();
        document.LoadXml(xml);
        using var rsa = RSA.Create(2048);
        var signedXml = new SignedXml(document) { SigningKey = rsa };
        // An empty reference URI signs the whole document, and the enveloped transform leaves the
        // signature element itself out of the digest.
        var reference = new Reference("");
        reference.AddTransform(new XmlDsigEnvelopedSignatureTransform());
        signedXml.AddReference(reference);
        signedXml.ComputeSignature();
        // Appending the signature inside the root element makes it an enveloped signature.
        document.DocumentElement!.AppendChild(document.ImportNode(signedXml.GetXml(), true));
        // Changing the year after signing breaks the digest as well as the key match.
        return document.OuterXml.Replace("2099", "2199");
    }
}
