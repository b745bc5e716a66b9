using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.NetworkInformation;
using System.Text;
using System.Threading.Tasks;

#nullable enable

namespace MelroBex.APIs.Services
{
    /// <summary>
    /// Wraps one HttpClient and an in-memory response cache keyed by request URI; cached entries
    /// persist for the life of the instance.
    /// </summary>
    public class HttpService
    {
        readonly Dictionary<string, object?> responseCache;
        readonly HttpClient client;
        public static readonly string _defaultBaseUrl = Environment.GetEnvironmentVariable("MELROBEX_SYNC_URL") ?? "https://sync.service.example/v1/";
        public HttpService()
        {
            client = new HttpClient();
            if (!string.IsNullOrEmpty(_defaultBaseUrl))
            {
                // The default base URL already ends in "/", so it is used as the base address as is.
                client.BaseAddress = new Uri(_defaultBaseUrl);
            }
            responseCache = new Dictionary<string, object?>();
        }
        /// <summary>
        /// A call with no arguments binds to the parameterless constructor, so this one runs only
        /// when a URL is passed explicitly.
        /// </summary>
        public HttpService(string defaultBaseUrl = "")
        {
            client = new HttpClient();
            if (!string.IsNullOrEmpty(defaultBaseUrl))
            {
                client.BaseAddress = new Uri(defaultBaseUrl + "/");
            }
            responseCache = new Dictionary<string, object?>();
        }
        public async Task<T?> GetAsync<T>(string uri, string? accessToken = null, bool forceRefresh = false)
        {
            T? value = default;
            // Cache key is the uri exactly as given, so the same resource written two ways is
            // fetched and stored twice.
            if (forceRefresh || !responseCache.ContainsKey(uri))
            {
                // Headers are set on the shared client, so the token applies to every later
                // request until changed.
                AddAuthorizationHeader(accessToken);

                var response = await client.GetStringAsync(uri);
                var json = response;

                // Deserialization runs on the thread pool to keep large payloads off the caller's
                // thread.
                value = await Task.Run(() =>
                             JsonConvert.DeserializeObject<T>(json));
                //check response cache contains this uri added before
                //then update it with new value or add new item
                if (responseCache.ContainsKey(uri))
                {
                    responseCache[uri] = value;
                }
                else
                {
                    responseCache.Add(uri, value);
                }
            }
            else
            {
                // Cast throws if the same uri was earlier cached under a different T.
                value = (T?)responseCache[uri];
            }
            return value;
        }
        /// <summary>
        /// Returns default without touching the cache when no network interface is up, even if a
        /// cached value exists.
        /// </summary>
        public async Task<T?> GetAsync<T>(string uri, bool forceRefresh = false)
        {
            T? value = default;
            if (!NetworkInterface.GetIsNetworkAvailable())
                return default;
            // Keys here are prefixed with the default base URL, unlike the overload above that
            // keys on the raw uri.
            if (forceRefresh || !responseCache.ContainsKey(_defaultBaseUrl + uri))
            {
                AddAuthorizationHeader(null);
                // The request goes to the absolute default base URL, ignoring any base address set
                // in the constructor; the response is awaited synchronously via Result.
                value = JsonConvert.DeserializeObject<T>(client.GetStringAsync(new Uri(_defaultBaseUrl + uri)).Result, new JsonSerializerSettings()
                {
                    NullValueHandling = NullValueHandling.Ignore,
                    MissingMemberHandling = MissingMemberHandling.Ignore,
                    DateFormatString = "yyyy-MM-ddTHH:mm:ss.fffZ",
                    DateTimeZoneHandling = DateTimeZoneHandling.Utc,
                    Culture = new CultureInfo("en")
                });
                //check response cache contains this uri added before
                //then update it with new value or add new item
                if (responseCache.ContainsKey(_defaultBaseUrl + uri))
                {
                    responseCache[_defaultBaseUrl + uri] = value;
                }
                else
                {
                    responseCache.Add(_defaultBaseUrl + uri, value);
                }
            }
            else
            {
                value = (T?)responseCache[_defaultBaseUrl + uri];
            }
            return value;
        }
        /// <summary>
        /// Caches the raw JSON string in the same dictionary as typed values, under its own key
        /// so a typed GetAsync with the same uri does not read the string back.
        /// </summary>
        public async Task<string?> GetJsonAsync<T>(string uri, bool forceRefresh = false)
        {
            string? value = null;
            if (!NetworkInterface.GetIsNetworkAvailable())
                return null;
            var key = "json:" + _defaultBaseUrl + uri;
            if (forceRefresh || !responseCache.ContainsKey(key))
            {
                AddAuthorizationHeader(null);
                value = client.GetStringAsync(new Uri(_defaultBaseUrl + uri)).Result;
                //check response cache contains this uri added before
                //then update it with new value or add new item
                if (responseCache.ContainsKey(key))
                {
                    responseCache[key] = value;
                }
                else
                {
                    responseCache.Add(key, value);
                }
            }
            else
            {
                value = (string?)responseCache[key];
            }
            return value;
        }
        /// <summary>
        /// Never stores into the cache; unless forceRefresh is set, a cached value of type T is
        /// returned, otherwise the body is parsed.
        /// </summary>
        public async Task<T?> GetAsync1<T>(string uri, bool forceRefresh = false)
        {
            T? value = default;
            HttpResponseMessage response = await client.GetAsync(_defaultBaseUrl + uri);
            if (response.IsSuccessStatusCode)
            {
                if (forceRefresh || !(responseCache.TryGetValue(_defaultBaseUrl + uri, out var cached) && cached is T))
                {
                    var result = await response.Content.ReadAsStringAsync();
                    // Strips the first eight characters and the last one before parsing, so the
                    // body must be at least nine characters long or Remove throws.
                    result = result.Remove(0, 8);
                    var resultObject = JsonConvert.DeserializeObject<T?>(result.Remove(result.Length - 1));
                    value = resultObject;
                }
                else
                {
                    value = (T?)cached;
                }
            }

            return value;
        }
        void AddJsonAcceptHeader()
        {
            var json = new MediaTypeWithQualityHeaderValue("application/json");
            if (!client.DefaultRequestHeaders.Accept.Contains(json))
                client.DefaultRequestHeaders.Accept.Add(json);
        }
        /// <summary>
        /// The API key is added once per client; the bearer header is cleared when the token is
        /// null or empty so a previous caller's token does not leak into anonymous requests.
        /// </summary>
        void AddAuthorizationHeader(string? token)
        {
            if (!client.DefaultRequestHeaders.Contains("API-KEY"))
            {
                client.DefaultRequestHeaders.Add("API-KEY", "YOUR_API_KEY");
            }
            if (string.IsNullOrEmpty(token))
            {
                client.DefaultRequestHeaders.Authorization = null;
                return;
            }
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);


        }
        public async Task<HttpResponseMessage?> PostAsync<T>(string uri, HttpContent item, string? accessToken = null)
        {
            try
            {
                // The Accept entry is added to the shared default headers only once.
                AddJsonAcceptHeader();
                AddAuthorizationHeader(accessToken);
                return client.PostAsync(_defaultBaseUrl + uri, item).Result;
            }
            catch
            {
                return null;
            }
        }

        public async Task<HttpResponseMessage?> PostAsync<T>(string uri, string? accessToken = null)
        {
            AddJsonAcceptHeader();
            AddAuthorizationHeader(accessToken);
            return client.PostAsync(_defaultBaseUrl + uri, null).Result;
        }
        /// <summary>
        /// Body is sent as raw UTF-8 bytes with an application/json Content-Type header.
        /// </summary>
        public async Task<HttpResponseMessage?> PostAsync<T>(string uri, T? item, string? accessToken = null)
        {
            var serializedItem = JsonConvert.SerializeObject(item);
            var byteContent = new ByteArrayContent(Encoding.UTF8.GetBytes(serializedItem));
            byteContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");
            AddJsonAcceptHeader();
            AddAuthorizationHeader(accessToken);

            return client.PostAsync(_defaultBaseUrl + uri, byteContent).Result;
        }
    }
}
