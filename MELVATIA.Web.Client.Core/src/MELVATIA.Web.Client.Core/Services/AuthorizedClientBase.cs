using System.Net.Http.Json;

namespace MELVATIA.Web.Client.Core.Services;

/// <summary>
/// Calls the MELVATIA gateway over HTTP: each call answers the deserialized body, or the default value when the gateway answers with an error.
/// </summary>
public abstract class AuthorizedClientBase(HttpClient httpClient)
{
    /// <summary>
    /// Gets the body of a GET request.
    /// </summary>
    protected async Task<T?> Get<T>(string uri)
    {
        // The response is disposed only after Read has consumed its body.
        using var response = await httpClient.GetAsync(uri);
        return await Read<T>(response);
    }

    /// <summary>
    /// Posts the body as JSON and gets the answer's body.
    /// </summary>
    protected async Task<T?> Post<T>(string uri, object? body)
    {
        using var response = await httpClient.PostAsJsonAsync(uri, body);
        return await Read<T>(response);
    }

    /// <summary>
    /// Sends a DELETE request and gets the answer's body.
    /// </summary>
    protected async Task<T?> Delete<T>(string uri)
    {
        using var response = await httpClient.DeleteAsync(uri);
        return await Read<T>(response);
    }

    /// <summary>
    /// Only a success status is read. An error status answers default: null for reference types,
    /// false or 0 for value types. A caller therefore cannot tell a failed call from a null body.
    /// </summary>
    private static async Task<T?> Read<T>(HttpResponseMessage response) =>
        response.IsSuccessStatusCode ? await response.Content.ReadFromJsonAsync<T>() : default;
}
