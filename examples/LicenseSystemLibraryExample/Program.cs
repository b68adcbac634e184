// Registers the licensing library with RegisterLicenseSystemLibrary, its settings pointing at the
// licence server, resolves INortaroService and calls each of its operations, printing what comes
// back; the license, activation and offline license files are written here, unsigned.
// Argument: the server's base URL (default: the stand-in of stubs/LicenseServer on port 5080).
using System.Security.Cryptography;
using Autofac;
using LicenseSystemLibrary.Desktop;
using LicenseSystemLibrary.Desktop.Models;
using LicenseSystemLibrary.Desktop.Services;
using Nortaro.Client;

var baseUrl = args.Length > 0 ? args[0] : "http://127.0.0.1:5080/";
var folder = Path.Combine(Path.GetTempPath(), "LicenseSystemLibraryExample");
var productId = new Guid("6f1c2a40-0000-4000-8000-000000000002");

// The signature key: the public half of a key made for this run, whose private half signs nothing.
RSAParameters key;
using (var rsa = RSA.Create(2048)) key = rsa.ExportParameters(false);

var builder = new ContainerBuilder();
builder.RegisterLicenseSystemLibrary(new NortaroSettings
{
    ApiBaseUrl = baseUrl,
    IsvId = new Guid("6f1c2a40-0000-4000-8000-000000000001"),
    ProvisioningKey = "example-provisioning-key",
    ProductId = productId,
    Modulus = Convert.ToBase64String(key.Modulus!),
    Exponent = Convert.ToBase64String(key.Exponent!),
    AppDataFolder = folder
});
using var container = builder.Build();
var service = container.Resolve<INortaroService>();

var check = await service.CheckLicense("example-user", new Entitlements { Features = new List<string> { "Export" }, Limitations = new List<string> { "Concurrent_Users" } });
Console.WriteLine($"CheckLicense: {check.StatusCode} {check.Message}");
var rollback = await service.RollbackConsumptionHeartbeat(Guid.NewGuid(), null);
Console.WriteLine($"RollbackConsumptionHeartbeat: {rollback.StatusCode} {rollback.Message?.Split('\n')[0]}");

File.WriteAllText(Path.Combine(folder, "LicenseFile.xml"),
    $"<license><license_key>EXAMPLE-KEY</license_key><product_id>{productId}</product_id><expiration_date_utc>2030-12-31T00:00:00</expiration_date_utc></license>");
File.WriteAllText(Path.Combine(folder, "ActivationFile.xml"), "<activation><license_key>EXAMPLE-KEY</license_key><client_id>example-client</client_id></activation>");
File.WriteAllText(Path.Combine(folder, "license.json"), $"{{\"license_key\":\"EXAMPLE-KEY\",\"product_id\":\"{productId}\",\"expiration_date_utc\":\"2030-12-31T00:00:00Z\"}}");
File.WriteAllText(Path.Combine(folder, "license_signature.txt"), Convert.ToBase64String(new byte[256]));
var licenseInfo = new LicenseInfoDto { License_key = "EXAMPLE-KEY", Product_id = productId };

Print("ValidateLicenseFile", service.ValidateLicenseFile());
Print("ValidateActivationFile", service.ValidateActivationFile(licenseInfo));
Print("VerifyOfflineLicense", service.VerifyOfflineLicense());
Console.WriteLine($"GetActivationFileRequestUrl: {service.GetActivationFileRequestUrl(licenseInfo)}");

static void Print(string call, LicenseValidationResultDto result) => Console.WriteLine($"{call}: {result.StatusCode} {result.Message}");
