/*
 * Wraps one HttpClient per instance to call a books backend. GET methods cache parsed results per
 * instance, while the POST, PUT and DELETE methods return the raw response. Requests go to baseUrl
 * plus a relative uri, but cache keys use the static default URL plus uri. Apart from GetAsync1,
 * each sending method calls AddAuthorizationHeader, which rewrites the client's shared default
 * headers; the non-GET methods also call AddJsonAcceptHeader. Most methods swallow failures and
 * return null or default instead of throwing.
 */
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
    public class HttpServiceQuranwindosBooks
    {
        /// <summary>
        /// Holds parsed GetAsync results and raw GetJsonAsync strings as objects, and entries are
        /// never removed. A hit is cast back to the caller's type, so reading a key as a different
        /// type than it was stored with throws InvalidCastException.
        /// </summary>
        readonly Dictionary<string, object?> responseCache;
        readonly HttpClient client;
        /// <summary>
        /// Prefix for every request URL; unlike the cache keys, it follows the URL passed to the
        /// constructor.
        /// </summary>
        readonly string baseUrl;
        /// <summary>
        /// Read once per process from the MELROBEX_BOOKS_URL environment variable, with a built-in
        /// fallback; also the prefix of every cache key.
        /// </summary>
        public static readonly string _defaultBaseUrl = Environment.GetEnvironmentVariable("MELROBEX_BOOKS_URL") ?? "https://backend.books.example/api/v2/";
        /// <summary>
        /// The base address gets an extra '/' appended while baseUrl keeps the default unchanged;
        /// requests concatenate baseUrl and uri themselves.
        /// </summary>
        public HttpServiceQuranwindosBooks()
        {
            client = new HttpClient();
            if (!string.IsNullOrEmpty(_defaultBaseUrl))
            {
                client.BaseAddress = new Uri(_defaultBaseUrl + '/');
            }
            responseCache = new Dictionary<string, object?>();
            baseUrl = _defaultBaseUrl;
        }
        /// <summary>
        /// With an empty argument, BaseAddress stays unset and baseUrl falls back to the static
        /// default. Otherwise both get the argument plus '/', so argument X with uri books/7
        /// requests X/books/7.
        /// </summary>
        public HttpServiceQuranwindosBooks(string defaultBaseUrl = "")
        {
            client = new HttpClient();
            if (!string.IsNullOrEmpty(defaultBaseUrl))
            {
                client.BaseAddress = new Uri(defaultBaseUrl + "/");
            }
            responseCache = new Dictionary<string, object?>();
            baseUrl = string.IsNullOrEmpty(defaultBaseUrl) ? _defaultBaseUrl : defaultBaseUrl + "/";
        }
        /// <summary>
        /// Has no network check and no try, so request and parse failures reach the caller.
        /// </summary>
        public async Task<T?> GetAsync<T>(string uri, string? accessToken = null, bool forceRefresh = false)
        {
            T? value = default;
            if (forceRefresh || !responseCache.ContainsKey(_defaultBaseUrl + uri))
            {
                AddAuthorizationHeader(accessToken);

                // GetStringAsync throws on a non-success status, so only successful bodies are
                // parsed and cached.
                var response = await client.GetStringAsync(baseUrl + uri);
                var json = response;

                // Parsed on a thread-pool thread with default serializer settings, not the
                // settings used by the other overload.
                value = await Task.Run(() =>
                             JsonConvert.DeserializeObject<T>(json));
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
        /// Checks network availability, then fetches and parses. Results are cached under the same
        /// key as the other overload, so either overload may return the other's cached object. Any
        /// exception, including a type mismatch on a cache hit, yields default.
        /// </summary>
        public async Task<T?> GetAsync<T>(string uri, bool forceRefresh = false, string? accessToken = null)
        {
            T? value = default;
            try
            {
                if (!NetworkInterface.GetIsNetworkAvailable())
                    return default;
                if (forceRefresh || !responseCache.ContainsKey(_defaultBaseUrl + uri))
                {
                    AddAuthorizationHeader(accessToken);
                    // Result blocks until the body arrives; a failed request surfaces here as an
                    // AggregateException, caught below.
                    var stringResult = client.GetStringAsync(new Uri(baseUrl + uri));
                    if (stringResult.Result != null)
                    {
                        // Null values and unknown members are skipped, and dates are read with a
                        // fixed millisecond pattern ending in Z, as UTC. Parsing uses the en
                        // culture, so it does not depend on the machine's culture.
                        value = JsonConvert.DeserializeObject<T>(stringResult.Result, new JsonSerializerSettings()
                        {
                            NullValueHandling = NullValueHandling.Ignore,
                            MissingMemberHandling = MissingMemberHandling.Ignore,
                            DateFormatString = "yyyy-MM-ddTHH:mm:ss.fffZ",
                            DateTimeZoneHandling = DateTimeZoneHandling.Utc,
                            Culture = new CultureInfo("en")
                        });
                    }
                    //check response cache contains this uri added before
                    //then update it with new value or add new item
                    if (responseCache.ContainsKey(_defaultBaseUrl + uri))
                    {
                        // The value is cached even when it is default, so a later call without
                        // forceRefresh returns that default without sending a request.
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
            catch
            {
                return default;
            }
        }
        /// <summary>
        /// Returns the body text unparsed, cached under a "json:" prefixed key so it never collides
        /// with typed entries for the same uri. Requests go without a bearer token, and any failure
        /// returns null.
        /// </summary>
        public async Task<string?> GetJsonAsync<T>(string uri, bool forceRefresh = false)
        {
            string? value = null;
            try
            {
                if (!NetworkInterface.GetIsNetworkAvailable())
                    return null;
                var key = "json:" + _defaultBaseUrl + uri;
                if (forceRefresh || !responseCache.ContainsKey(key))
                {
                    AddAuthorizationHeader(null);
                    value = client.GetStringAsync(new Uri(baseUrl + uri)).Result;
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
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// The request is sent before the cache is checked, so every call hits the network, and a
        /// non-success status returns default. This method reads the cache but never writes to it,
        /// and has no try.
        /// </summary>
        public async Task<T?> GetAsync1<T>(string uri, bool forceRefresh = false)
        {
            T? value = default;
            HttpResponseMessage response = await client.GetAsync(baseUrl + uri);
            if (response.IsSuccessStatusCode)
            {
                if (forceRefresh || !responseCache.ContainsKey(_defaultBaseUrl + uri))
                {
                    var result = await response.Content.ReadAsStringAsync();
                    // Drops the first 8 characters and then the last one before parsing: a
                    // 20-character body leaves 12, and 11 are parsed. A body of fewer than 9
                    // characters makes Remove throw ArgumentOutOfRangeException.
                    result = result.Remove(0, 8);
                    var resultObject = JsonConvert.DeserializeObject<T?>(result.Remove(result.Length - 1));
                    value = resultObject;
                }
                else
                {
                    value = (T?)responseCache[_defaultBaseUrl + uri];
                }
            }

            return value;
        }
        /// <summary>
        /// Media type values compare by value, so repeated calls add the application/json Accept
        /// entry to the shared default headers only once.
        /// </summary>
        void AddJsonAcceptHeader()
        {
            var json = new MediaTypeWithQualityHeaderValue("application/json");
            if (!client.DefaultRequestHeaders.Accept.Contains(json))
                client.DefaultRequestHeaders.Accept.Add(json);
        }
        /// <summary>
        /// Changes the client's default headers, so its effect outlasts one request. API-KEY is
        /// added on first use and kept. Authorization becomes Bearer token, or is cleared on null
        /// or empty, until the next call changes it.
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
        /// <summary>
        /// Overwrites the caller's content type with application/x-www-form-urlencoded before
        /// sending. The Accept step sits outside the try, but failures while sending return null.
        /// </summary>
        public async Task<HttpResponseMessage?> PostAsync3<T>(string uri, HttpContent item, string? accessToken = null)
        {
            item.Headers.ContentType = MediaTypeHeaderValue.Parse("application/x-www-form-urlencoded");
            AddJsonAcceptHeader();
            try
            {
                AddAuthorizationHeader(accessToken);
                return client.PostAsync(baseUrl + uri, item).Result;
            }
            catch
            {
                return null;
            }
        }


        /// <summary>
        /// POST with no body; the response is returned whatever its status, and null only if
        /// sending throws.
        /// </summary>
        public async Task<HttpResponseMessage?> PostAsync<T>(string uri, string? accessToken = null)
        {
            try
            {
                AddJsonAcceptHeader();
                AddAuthorizationHeader(accessToken);
                return client.PostAsync(baseUrl + uri, null).Result;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// PUT with no body, with the same header handling and null-on-failure as the bodiless
        /// POST.
        /// </summary>
        public async Task<HttpResponseMessage?> PutAsync<T>(string uri, string? accessToken = null)
        {
            try
            {
                AddJsonAcceptHeader();
                AddAuthorizationHeader(accessToken);
                return client.PutAsync(baseUrl + uri, null).Result;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// DELETE request; the response is returned whatever its status, or null if sending throws.
        /// </summary>
        public async Task<HttpResponseMessage?> DeleteAsync<T>(string uri, string? accessToken = null)
        {
            try
            {
                AddJsonAcceptHeader();
                AddAuthorizationHeader(accessToken);
                return client.DeleteAsync(baseUrl + uri).Result;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Serializes item to JSON and sends it as one multipart part named file, with filename
        /// bookId plus .ktb, so bookId 42 uploads 42.ktb. The part itself is labeled
        /// multipart/form-data.
        /// </summary>
        public async Task<HttpResponseMessage?> PostFileAsync<T>(string uri, T? item, string bookId, string? accessToken = null)
        {
            try
            {
                var serializedItem = JsonConvert.SerializeObject(item);
                var byteContent = new ByteArrayContent(Encoding.UTF8.GetBytes(serializedItem));

                var formData = new MultipartFormDataContent();
                byteContent.Headers.ContentType = MediaTypeHeaderValue.Parse("multipart/form-data");
                formData.Add(byteContent, "file", $"{bookId}.ktb");

                AddJsonAcceptHeader();
                AddAuthorizationHeader(accessToken);

                return client.PostAsync(baseUrl + uri, formData).Result;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Serializes item as indented JSON with null properties omitted, then posts it as a UTF-8
        /// string body labeled multipart/form-data.
        /// </summary>
        public async Task<HttpResponseMessage?> PostAsync<T>(string uri, T? item, string? accessToken = null)
        {
            try
            {
                var serializedItem = JsonConvert.SerializeObject(item, Newtonsoft.Json.Formatting.Indented, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
                var byteContent = new StringContent(serializedItem, Encoding.UTF8, "multipart/form-data");

                AddJsonAcceptHeader();
                AddAuthorizationHeader(accessToken);
                return client.PostAsync(baseUrl + uri, byteContent).Result;
            }
            catch
            {
                return null;
            }
        }
    }
}
