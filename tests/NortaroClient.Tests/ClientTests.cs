/*
 * Checks how the generated v2 API client turns HTTP outcomes into its response object. The
 * outcomes are a refusal, a conflict, a success and a failed connection; the fields are
 * StatusCode, Result, ApiException, Error and Message. It also checks which verb, path, query and
 * body each operation sends. A TestServer gives one canned answer and records the requests. The
 * file-based features are covered too: license and activation files, the offline heartbeat queue
 * and the offline license. Every client is built with the same ISV id and provisioning key.
 */
using System.Net.Http;
using Nortaro.Client;
using Nortaro.Client.Interfaces;
using Xunit;

namespace NortaroClient.Tests;

public class ClientTests
{
    private static readonly Guid IsvId = new("11111111-0000-4000-8000-000000000001");
    private static readonly Guid LicenseId = new("11111111-0000-4000-8000-000000000002");
    private static readonly Guid OtherId = new("11111111-0000-4000-8000-000000000003");
    /// <summary>
    /// A problem-details body; tests that only inspect requests use it so every call gets a quick
    /// refusal.
    /// </summary>
    private const string ForbiddenBody = "{\"title\":\"Forbidden\",\"status\":403}";

    /// <summary>
    /// The key passed here is sent with each request as the provisioning-key header.
    /// </summary>
    private static INortaroClientV2 Client(string baseUrl) => NortaroClientV2Factory.BuildClient(baseUrl, IsvId, "test-key");

    private static FullUsageHeartbeatByNameDto UsageHeartbeat() => new()
    {
        Client_id = "client-1",
        Usage_heartbeat = new List<UsageFeatureNameDto> { new() { Usage_feature_name = "Export", Value = 1 } }
    };

    [Fact]
    public async Task A_refusal_comes_back_as_its_status_and_exception()
    {
        // One refusal with a problem body gives status 403 and no result. The exception is typed
        // by that body, and the message starts with its title.
        using var server = new TestServer(403, ForbiddenBody);

        var response = await Client(server.BaseUrl).Customer.GetCustomerAsync(OtherId);

        Assert.Equal(403, response.StatusCode);
        Assert.Null(response.Result);
        Assert.IsType<ApiException<ProblemDetails>>(response.ApiException);
        Assert.StartsWith("Forbidden", response.Message);
        Assert.Equal("test-key", server.Requests.Single().Headers["x-nortaro-provisioning-key"]);
    }

    [Fact]
    public async Task A_transport_failure_comes_back_as_status_minus_one()
    {
        // The port has no listener, so the connection fails before any HTTP status exists and the
        // client reports -1.
        var response = await Client($"http://127.0.0.1:{TestServer.FreePort()}/").Provisioning.AddHeartbeatAsync(new AddHeartbeatDto());

        Assert.Equal(-1, response.StatusCode);
        Assert.IsType<HttpRequestException>(response.ApiException.InnerException);
        Assert.False(string.IsNullOrEmpty(response.Message));
    }

    [Fact]
    public async Task A_conflict_fills_the_error_id_and_message()
    {
        // A 409 body's id and message land in Error.
        using var server = new TestServer(409, "{\"id\":12006,\"message\":\"Allowed sessions reached\"}");

        var response = await Client(server.BaseUrl).Provisioning.OpenSessionAsync(new SessionRequestDto { License_id = LicenseId });

        Assert.Equal(409, response.StatusCode);
        Assert.Equal(12006, response.Error.Id);
        Assert.Equal("Allowed sessions reached", response.Error.Message);
    }

    [Fact]
    public async Task A_success_hands_back_the_result()
    {
        // snake_case JSON names map to the properties, and token_key parses back into the Guid
        // that was sent.
        using var server = new TestServer(200, "{\"license_key\":\"KEY-1\",\"token_key\":\"" + OtherId + "\",\"freeride\":7}");
        var client = Client(server.BaseUrl);

        var heartbeat = await client.Provisioning.AddHeartbeatAsync(new AddHeartbeatDto { Token_key = OtherId });

        Assert.Equal(200, heartbeat.StatusCode);
        Assert.Equal("KEY-1", heartbeat.Result.License_key);
        Assert.Equal(OtherId, heartbeat.Result.Token_key);
        Assert.Equal(7, heartbeat.Result.Freeride);
    }

    [Fact]
    public async Task Operations_send_their_verb_path_query_and_body()
    {
        using var server = new TestServer(403, ForbiddenBody);
        var client = Client(server.BaseUrl);
        var isv = "/api/v2/isv/" + IsvId;

        // Null arguments are left out of the query, true becomes "true", and each array item
        // repeats the parameter with its space encoded as %20.
        await client.License.GetLicenseAssignmentsAsync(LicenseId, null, true, null, new[] { "Windows", "Linux 6" }, null, 2, null);
        await client.License.DeleteLicenseUserGroupAsync(LicenseId, OtherId, false);
        await client.Customer.DeleteCustomerContactAsync(LicenseId, OtherId);
        await client.Template.CloneTemplateAsync(OtherId);
        await client.Provisioning.OpenSessionAsync(new SessionRequestDto { License_id = LicenseId, User_id = "user-1", Checkout_period = 5 });

        var requests = server.Requests;
        // The requests were awaited one by one, so the recorded order is the call order.
        Assert.Equal(("GET", $"{isv}/licenses/{LicenseId}/assignments?descending=true&operating_systems=Windows&operating_systems=Linux%206&page=2", ""),
            (requests[0].Method, requests[0].Url, requests[0].Body));
        Assert.Equal(("DELETE", $"{isv}/licenses/{LicenseId}/usergroups/{OtherId}?remove_users=false"), (requests[1].Method, requests[1].Url));
        // remove_b2c_identity=true is sent although the call did not pass it.
        Assert.Equal(("DELETE", $"{isv}/customers/{LicenseId}/contacts/{OtherId}?remove_b2c_identity=true"), (requests[2].Method, requests[2].Url));
        Assert.Equal(("POST", $"{isv}/templates/{OtherId}/clone", ""), (requests[3].Method, requests[3].Url, requests[3].Body));
        Assert.Equal(("POST", $"{isv}/provisioning/session/open"), (requests[4].Method, requests[4].Url));
        Assert.Contains($"\"license_id\":\"{LicenseId}\"", requests[4].Body);
        // The body uses snake_case names in the DTO's order.
        Assert.Contains("\"user_id\":\"user-1\",\"checkout_period\":5", requests[4].Body);
    }

    [Fact]
    public async Task In_signature_mode_2_an_unsigned_answer_is_refused()
    {
        using var server = new TestServer(200, "{\"license_key\":\"KEY-1\"}");
        // Mode 2 demands a signed answer.
        var client = Client(server.BaseUrl).SetSignatureValidationMode(2);

        var response = await client.Provisioning.ActivateLicenseAsync(new ActivateClientDto());

        // Although the server said 200, the unsigned answer comes back as -1 with no result; the
        // request still carried a nonce header.
        Assert.Equal(-1, response.StatusCode);
        Assert.Null(response.Result);
        Assert.NotNull(server.Requests.Single().Headers["x-nortaro-nonce"]);
    }

    [Fact]
    public void License_files_are_read_but_an_unsigned_one_is_refused()
    {
        var folder = Directory.CreateTempSubdirectory().FullName;
        var licenseFile = Path.Combine(folder, "license.xml");
        // The expiry date is long past, and the release limit is 3.
        File.WriteAllText(licenseFile, $"<license><license_key>KEY-1</license_key><product_id>{OtherId}</product_id>"
            + "<expiration_date_utc>2001-01-31T00:00:00</expiration_date_utc><software_release_limitation><software_release>3</software_release></software_release_limitation>"
            + "<features><feature><name>Export</name><is_active>true</is_active></feature></features></license>");
        var activationFile = Path.Combine(folder, "activation.xml");
        File.WriteAllText(activationFile, "<activation><license_key>KEY-1</license_key><client_id>client-1</client_id></activation>");
        // Nothing listens on port 1; reading files needs no server.
        var client = Client("http://127.0.0.1:1/").SetSignatureValidationMode(2);

        var license = client.ReadLicenseFile(licenseFile);

        Assert.False(client.IsFileSignatureValid(licenseFile));
        Assert.Equal(("KEY-1", OtherId, "Export"), (license.License_key, license.Product_id, license.Features.Single().Name));
        Assert.True(license.Is_license_expired);
        Assert.False(license.Is_license_valid);
        // With a limit of 3, release "3.2.1" passes and "4.0" does not.
        Assert.True(client.IsReleaseCompliant(license, "3.2.1"));
        Assert.False(client.IsReleaseCompliant(license, "4.0"));
        Assert.Equal(("KEY-1", "client-1"), (client.ReadActivationFile(activationFile).License_key, client.ReadActivationFile(activationFile).Client_id));
    }

    [Fact]
    public async Task An_offline_safe_heartbeat_is_queued_without_answer_and_sent_with_the_next_one()
    {
        var folder = Directory.CreateTempSubdirectory().FullName;
        var queue = Path.Combine(folder, "FullUsageHeartbeatByNameDto.txt");

        // The connection fails, so offlineSafe writes the heartbeat to a queue file named after
        // the DTO type in the app data folder.
        var offline = await Client($"http://127.0.0.1:{TestServer.FreePort()}/").SetAppDataFolder(folder)
            .DataGathering.AddUsageHeartbeatByNameAsync(UsageHeartbeat(), offlineSafe: true);

        Assert.Equal(-1, offline.StatusCode);
        // The queued line gains a timestamp_utc after the feature name.
        Assert.Contains("\"usage_feature_name\":\"Export\",\"timestamp_utc\":", File.ReadAllLines(queue).Single());

        using var server = new TestServer(403, ForbiddenBody);
        // A client using the same folder sends the queued heartbeat before the new one: two byname
        // requests in all.
        var online = await Client(server.BaseUrl).SetAppDataFolder(folder)
            .DataGathering.AddUsageHeartbeatByNameAsync(UsageHeartbeat(), offlineSafe: true);

        Assert.Equal(403, online.StatusCode);
        Assert.Equal(2, server.Requests.Count(r => r.Url.EndsWith("/heartbeats/usage/byname")));
        // The queue file is removed although both answers were 403.
        Assert.False(File.Exists(queue));
    }

    [Fact]
    public void The_offline_license_is_refused_when_missing_or_unverified()
    {
        var folder = Directory.CreateTempSubdirectory().FullName;
        var client = Client("http://127.0.0.1:1/").SetAppDataFolder(folder);

        // No license file in the folder gives 400.
        Assert.Equal(400, client.GetOfflineLicense().StatusCode);

        File.WriteAllText(Path.Combine(folder, "license.json"), "{\"license_key\":\"KEY-1\"}");
        File.WriteAllText(Path.Combine(folder, "license_signature.txt"), "not-a-signature");
        // A license file with a signature that does not verify gives 409 with no result.
        var response = client.GetOfflineLicense();

        Assert.Equal(409, response.StatusCode);
        Assert.Equal(20000, response.Error.Id);
        Assert.Null(response.Result);
    }
}
