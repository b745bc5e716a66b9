using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using Xunit;

// The tests share the shipped database files and data/ folder: run them one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MelroBex.Tests;

/// <summary>
/// Runs stubs/ApiServer in this process on a free loopback port. The port and the two base URLs
/// 001 reads are set when the test assembly loads, before anything can touch HttpService.
/// </summary>
public sealed class ApiServerFixture
{
    public static string Url { get; private set; } = "";

    [ModuleInitializer]
    internal static void PointApisAtServer()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        Url = $"http://127.0.0.1:{((IPEndPoint)listener.LocalEndpoint).Port}";
        listener.Stop();
        Environment.SetEnvironmentVariable("MELROBEX_SYNC_URL", Url + "/v1/");
        Environment.SetEnvironmentVariable("MELROBEX_BOOKS_URL", Url + "/api/v2/");
    }

    public ApiServerFixture()
    {
        var main = Assembly.Load("ApiServer").EntryPoint!;
        new Thread(() => main.Invoke(null, [new[] { "--urls", Url, "--Logging:LogLevel:Default=Warning" }])) { IsBackground = true }.Start();
        using var http = new HttpClient();
        for (var i = 0; i < 100; i++)
        {
            try { http.GetStringAsync(Url + "/v1/faq").Wait(); return; }
            catch { Thread.Sleep(100); }
        }
        throw new TimeoutException("stubs/ApiServer did not start");
    }
}

[CollectionDefinition("api")]
public class ApiCollection : ICollectionFixture<ApiServerFixture> { }
