/*
 * Supplies a client id for this machine and makes sure that id holds an activated token for a
 * license. EnsureClientIsActivated first searches the license's assignments for an activated one
 * with the same client id and reuses its token. It sends an activation request only when no such
 * assignment is found. The client id comes from the caller or, when that is null or empty, from
 * GetClientId.
 */
using System;
using System.Linq;
using System.Management;
using System.Reflection;
using System.Threading.Tasks;
using LicenseSystemLibrary.Desktop.Models;
using Nortaro.Client;
using Nortaro.Client.DeviceInfos;

namespace LicenseSystemLibrary.Desktop.Services;

public class ClientManager : IClientManager
{
    private readonly INortaroClientWrapper _nortaroClient;
    private readonly Guid _productId;

    public ClientManager(INortaroClientWrapper nortaroClient, NortaroSettings settings)
    {
        _nortaroClient = nortaroClient;
        _productId = settings.ProductId;
    }

    public string EnsureClientId(string clientId)
    {
        if (!string.IsNullOrEmpty(clientId))
        {
            return clientId;
        }

        return GetClientId();
    }

    public async Task<Guid> EnsureClientIsActivated(LicenseDto licenseToUse, string clientId)
    {
        var licenseId = licenseToUse.Id;
        // A non-null value means the server already lists this client as activated, so no
        // activation is sent.
        var tokenFromLicensedClient = await IsClientActivated(licenseId, clientId).ConfigureAwait(false);

        if (tokenFromLicensedClient != null)
        {
            return tokenFromLicensedClient.Value;
        }

        var activateClientRequest = new ActivateClientDto
        {
            Product_id = _productId,
            License_key = licenseId.ToString(),
            Client_id = clientId,
            Software_version = Assembly.GetEntryAssembly()?.GetName().Version!.ToString()
        };

        var response = await _nortaroClient.ActivateLicenseAsync(activateClientRequest).ConfigureAwait(false);


        // Only status 409 with error id 1003 becomes InvalidSoftwareVersionException. Any other
        // failure falls through and throws InvalidOperationException if no token came back.
        if (response.StatusCode.Equals(409) && response.Error!.Id == 1003)
        {
            throw new InvalidSoftwareVersionException(response.Error!.Message);
        }

        var activatedToken = response.Result?.Token_key;
        if (activatedToken == null)
        {
            throw new InvalidOperationException("Token key is null");
        }
        
        return  activatedToken.Value;
    }

    private async Task<Guid?> IsClientActivated(Guid licenseId, string clientId)
    {
        var allAssignedDevices = await _nortaroClient.GetLicenseAssignmentsAsync(licenseId).ConfigureAwait(false);
        // Client ids match case-insensitively. An assignment that is not activated is skipped,
        // which leads to a new activation.
        var clientAssignment = allAssignedDevices.Result.FirstOrDefault(assignment =>
            string.Equals(assignment.Client_id, clientId, StringComparison.OrdinalIgnoreCase)
            && assignment.Activated
        );
        return clientAssignment?.Token_key;
    }

    public string GetClientId()
    {
        try
        {
            return WindowsDeviceInfos.ComputerSystemProductId;
        }
        catch (ManagementException)
        {
            // Each call on this path makes a new random id, so the id is not stable across calls.
            var clientId = Guid.NewGuid().ToString() + "-fallback";
            return clientId;
        }
    }
}
