// Builds a client of the licence server with NortaroClientV2Factory, calls a few operations of its
// facets and reads a license and an activation file made here, printing what comes back.
// Argument: the server's base URL (default: the stand-in of stubs/LicenseServer on port 5080).
using Nortaro.Client;

// The first argument, when given, replaces the default server address.
var baseUrl = args.Length > 0 ? args[0] : "http://127.0.0.1:5080/";
var isvId = new Guid("6f1c2a40-0000-4000-8000-000000000001");
var productId = new Guid("6f1c2a40-0000-4000-8000-000000000002");
var folder = Path.Combine(Path.GetTempPath(), "NortaroClientExample");

// BuildClient and the two setters chain, each setter returning the client, so the folder and the
// ten-second timeout apply to every call below.
var client = NortaroClientV2Factory.BuildClient(baseUrl, isvId, "example-provisioning-key")
    .SetAppDataFolder(folder)
    .SetHttpClientTimeout(TimeSpan.FromSeconds(10));

// Each server call is awaited in turn; Print shows its status code and only the first line of its
// message, or nothing when the message is null.
Print("Provisioning.ActivateLicenseAsync", await client.Provisioning.ActivateLicenseAsync(
    new ActivateClientDto { Product_id = productId, License_key = "EXAMPLE-KEY", Client_id = "example-client" }));
Print("Provisioning.GetLicensesByUserAsync", await client.Provisioning.GetLicensesByUserAsync(
    new GetLicensesByUserDto { Product_id = productId, User_id = "example-user", Active_licenses_only = true }));
Print("Customer.GetAllCustomersAsync", await client.Customer.GetAllCustomersAsync("Example"));
Print("Product.GetProductAsync", await client.Product.GetProductAsync(productId));
Print("DataGathering.AddUsageHeartbeatByNameAsync (offline-safe)", await client.DataGathering.AddUsageHeartbeatByNameAsync(
    new FullUsageHeartbeatByNameDto
    {
        Product_id = productId,
        Client_id = "example-client",
        Usage_heartbeat = new List<UsageFeatureNameDto> { new UsageFeatureNameDto { Usage_feature_name = "Export", Value = 1 } }
    }, offlineSafe: true));
// GetOfflineLicense runs without awaiting and returns the same ApiResponse type as the server
// calls.
Print("GetOfflineLicense", client.GetOfflineLicense());
// Only the boolean result is printed; both out values are discarded.
Console.WriteLine($"Session.TryGetSessionStatus: {client.Session.TryGetSessionStatus(out _, out _)}");

var licenseFile = Path.Combine(folder, "LicenseFile.xml");
// In this raw interpolated string, the closing quotes' indentation is removed from every line, so
// the XML starts at column zero with productId filled in.
File.WriteAllText(licenseFile, $"""
    <license>
      <license_key>EXAMPLE-KEY</license_key>
      <license_name>Example license</license_name>
      <product_id>{productId}</product_id>
      <product_name>Example product</product_name>
      <expiration_date_utc>2030-12-31T00:00:00</expiration_date_utc>
      <software_release_limitation><software_release>3</software_release></software_release_limitation>
      <features><feature><name>Export</name><is_active>true</is_active></feature></features>
      <limitations><limitation><name>Concurrent_Users</name><value>5</value></limitation></limitations>
    </license>
    """);
var activationFile = Path.Combine(folder, "ActivationFile.xml");
File.WriteAllText(activationFile, "<activation><license_key>EXAMPLE-KEY</license_key><client_id>example-client</client_id></activation>");

// The license file was written above without any signature, and this prints what the signature
// check makes of it.
Console.WriteLine($"IsFileSignatureValid({licenseFile}): {client.IsFileSignatureValid(licenseFile)}");
var license = client.ReadLicenseFile(licenseFile);
// The expiration date prints as year-month-day; features list their names and limitations print as
// name=value, Concurrent_Users=5 here.
Console.WriteLine($"ReadLicenseFile: {license.License_key} '{license.License_name}' of {license.Product_name}, valid until {license.Expiration_date_utc:yyyy-MM-dd}: {license.Is_license_valid}, " +
    $"features {string.Join(", ", license.Features.Select(f => f.Name))}, limitations {string.Join(", ", license.Limitations.Select(l => $"{l.Name}={l.Value}"))}");
// Checks a version inside release 3 and one of release 4 against the software_release of 3 in the
// file.
Console.WriteLine($"IsReleaseCompliant(3.2.1): {client.IsReleaseCompliant(license, "3.2.1")}, (4.0): {client.IsReleaseCompliant(license, "4.0")}");
var activation = client.ReadActivationFile(activationFile);
Console.WriteLine($"ReadActivationFile: {activation.License_key} for {activation.Client_id}");

static void Print(string call, ApiResponse response)
    => Console.WriteLine($"{call}: {response.StatusCode} {response.Message?.Split('\n')[0]}");
