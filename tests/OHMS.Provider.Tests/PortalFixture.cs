/*
 * Hosts the back-end API and the portal together for every test class in the Portal collection. It
 * also gives them helpers to register, sign in, post forms, query the portal's database, and read
 * ids and text from pages. InitializeAsync must run before any test: it starts the API, points the
 * portal at the API's address and at a private SQLite file, replaces mail with a recorder, and
 * registers drsmith. What one test creates, such as users, uploads and certifications, stays in
 * place for the tests that follow.
 */
using System.Net;
using System.Text.RegularExpressions;
using BackendApi;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.AspNetCore.TestHost;
using Microsoft.Extensions.DependencyInjection;
using OHMS.Provider.Interface;
using OHMS.Provider.Models;
using Xunit;

namespace OHMS.Provider.Tests;

/// <summary>
/// The portal as Program.cs builds it, run against the back-end API stand-in on a free loopback
/// port, with its own SQLite file; mail is recorded instead of sent. The first provider it
/// registers, drsmith, is ProviderId 1, to whom the seed's leave requests belong.
/// </summary>
public sealed class PortalFixture : IAsyncLifetime
{
    public const string Password = "Passw0rd!";
    /// <summary>
    /// A new temporary file name for each fixture, so separate runs never share a database;
    /// DisposeAsync deletes the file.
    /// </summary>
    private readonly string _database = Path.Combine(Path.GetTempPath(), $"portal-tests-{Guid.NewGuid():N}.db");
    private WebApplication _api;

    public WebApplicationFactory<Program> Portal { get; private set; }
    public RecordingEmailService Mail { get; } = new();

    public async Task InitializeAsync()
    {
        // Port 0 lets the system choose a free port; the address actually bound is read from Urls
        // once the host has started.
        _api = BackendApiHost.Build(["--urls", "http://127.0.0.1:0"]);
        await _api.StartAsync();
        // Registering the recorder in ConfigureTestServices adds it after the portal's own
        // services, so it is the IEmailService that gets resolved.
        Portal = new WebApplicationFactory<Program>().WithWebHostBuilder(builder => builder
            .UseSetting("ApiBaseUrl", _api.Urls.First() + "/")
            .UseSetting("ConnectionStrings:DefaultConnection", $"Data Source={_database}")
            .ConfigureTestServices(services => services.AddSingleton<IEmailService>(Mail)));
        // Registered first, so BackendApiHost gives drsmith ProviderId 1: the highest of no ids
        // counts as 0, plus 1.
        await Register("drsmith", "TX-1001");
    }

    public async Task DisposeAsync()
    {
        // The portal is disposed before its database file is deleted.
        await Portal.DisposeAsync();
        await _api.DisposeAsync();
        File.Delete(_database);
    }

    public Task<string> Register(string userName, string licence) => Post(Portal.CreateClient(), "/Account/Register",
        ("HCPLoginName", userName), ("Password", Password), ("ConfirmPassword", Password), ("FirstName", "Ann"),
        ("LastName", userName), ("Email", userName + "@example.com"), ("ProviderLicense", licence), ("ProviderLicenseState", "TX"));

    /// <summary>
    /// The client keeps the login cookie, so its later requests are signed in. The login response
    /// is not checked, so a wrong password returns a signed-out client.
    /// </summary>
    public async Task<HttpClient> SignIn(string userName = "drsmith", string password = Password)
    {
        var client = Portal.CreateClient();
        await Post(client, "/Account/Login", ("UserName", userName), ("Password", password));
        return client;
    }

    public T Db<T>(Func<ApplicationDbContext, T> query)
    {
        // Each query gets a new scope and so a new context, which sees rows saved by earlier
        // requests and is disposed afterwards.
        using var scope = Portal.Services.CreateScope();
        return query(scope.ServiceProvider.GetRequiredService<ApplicationDbContext>());
    }

    public static async Task<string> Post(HttpClient client, string url, params (string Name, string Value)[] fields)
    {
        // ToDictionary throws on a repeated field name. The body is returned whatever the status,
        // and clients with default options follow redirects first.
        var response = await client.PostAsync(url, new FormUrlEncodedContent(fields.ToDictionary(f => f.Name, f => f.Value)));
        return await response.Content.ReadAsStringAsync();
    }

    /// <summary>
    /// The first cell of each table row: the ids that a list shows, in its order.
    /// </summary>
    public static int[] Ids(string html) =>
        Regex.Matches(html, @"<tr>\s*<td>(\d+)</td>").Select(m => int.Parse(m.Groups[1].Value)).ToArray();

    public static string Text(string html) => WebUtility.HtmlDecode(html);
}

[CollectionDefinition("Portal")]
public class PortalCollection : ICollectionFixture<PortalFixture>
{
}

public class RecordingEmailService : IEmailService
{
    public List<(string To, string Subject, string Message)> Sent { get; } = new();

    public Task SendEmailAsync(string email, string subject, string message)
    {
        SendEmail(email, subject, message);
        return Task.CompletedTask;
    }

    public bool SendEmail(string email, string subject, string message)
    {
        // Locked because the portal may send mail from requests handled at the same time; every
        // mail counts as sent.
        lock (Sent) Sent.Add((email, subject, message));
        return true;
    }
}
