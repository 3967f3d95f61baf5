using System.Net.Http;
using NLog;

namespace GALNONIX.Common.Mixed.Net;

/// <summary>
/// Requests on a shared HttpClient; the user agent goes on each request, not on the client. A
/// reply that is not a success status is logged with its body and thrown as an
/// HttpRequestException, as are transport failures.
/// </summary>
public static class HTTPLib
{
    /// <summary>
    /// The query is appended to the url as given, so it carries its own leading "?".
    /// </summary>
    public static async Task<string> HttpGetAsync(this HttpClient httpClient, string url, string query, string userAgent, Logger log)
    {
        using (var request = new HttpRequestMessage(HttpMethod.Get, url + query))
        {
            return await SendAsync(httpClient, request, userAgent, log).ConfigureAwait(false);
        }
    }

    public static async Task<string> HttpPostAsync(this HttpClient httpClient, string url, HttpContent content, string userAgent, Logger log)
    {
        using (var request = new HttpRequestMessage(HttpMethod.Post, url) { Content = content })
        {
            return await SendAsync(httpClient, request, userAgent, log).ConfigureAwait(false);
        }
    }

    private static async Task<string> SendAsync(HttpClient httpClient, HttpRequestMessage request, string userAgent, Logger log)
    {
        if (!string.IsNullOrWhiteSpace(userAgent))
        {
            request.Headers.TryAddWithoutValidation("User-Agent", userAgent);
        }

        using (var response = await httpClient.SendAsync(request).ConfigureAwait(false))
        {
            string body = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
            if (response.IsSuccessStatusCode)
            {
                return body;
            }

            // The query is left out of the log because it can hold a password.
            log?.Error("{Method} {Url} : {Status} {Reason} : {Body}", request.Method, request.RequestUri.GetLeftPart(UriPartial.Path),
                (int)response.StatusCode, response.ReasonPhrase, body);
            throw new HttpRequestException($"Response status code {(int)response.StatusCode} ({response.ReasonPhrase})");
        }
    }
}
