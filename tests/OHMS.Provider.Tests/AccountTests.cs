/*
 * Drives the portal's account pages through HTTP clients from the shared fixture, then checks the
 * rendered HTML, the portal's database rows and the mail that was recorded. Sign-in, registration,
 * password and user-name recovery, and login refusals all go through form posts built by Post.
 * SignIn and Register supply signed-in clients and new providers. Every class in the Portal
 * collection shares one portal, database, back-end host and mail recorder, so each test that
 * registers uses its own user name and licence, and counts are compared before and after rather
 * than assumed. The last test builds SendMail directly from configuration, without the portal.
 */
using System.Net;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging.Abstractions;
using OHMS.Provider.Models;
using Xunit;
using static OHMS.Provider.Tests.PortalFixture;

namespace OHMS.Provider.Tests;

/// <summary>
/// Puts the class in the Portal collection, so xUnit gives it the one shared PortalFixture and does
/// not run its tests in parallel with the others in that collection.
/// </summary>
[Collection("Portal")]
public class AccountTests(PortalFixture fixture)
{
    [Fact]
    public async Task SignedOutRequestGoesToLoginAndSignInOpensDashboard()
    {
        // Redirects are not followed here, so the 302 to the login page can itself be checked;
        // clients from SignIn use default options and do follow them.
        var signedOut = fixture.Portal.CreateClient(new WebApplicationFactoryClientOptions { AllowAutoRedirect = false });
        var response = await signedOut.GetAsync("/");
        Assert.Equal(HttpStatusCode.Redirect, response.StatusCode);
        Assert.StartsWith("/Account/Login", response.Headers.Location.OriginalString);

        // The count is read first because the database is shared with earlier tests; a successful
        // sign-in is expected to add exactly one UserSession row.
        var sessions = fixture.Db(db => db.UserSession.Count());
        var client = await fixture.SignIn();
        Assert.Contains("Maria Lopez", await client.GetStringAsync("/"));
        Assert.Equal(sessions + 1, fixture.Db(db => db.UserSession.Count()));
    }

    [Fact]
    public async Task RegisteredProviderCanSignIn()
    {
        // Registration must create both the Identity user and an AspnetUsersType row found by that
        // user's Id; the licence is new to the back-end host, so it is accepted.
        Assert.Contains("Your registration is complete", await fixture.Register("drjones", "NY-2002"));
        var userId = fixture.Db(db => db.Users.Single(u => u.UserName == "drjones").Id);
        Assert.NotNull(fixture.Db(db => db.AspnetUsersType.Find(userId)));

        var client = await fixture.SignIn("drjones");
        // BackendApiHost gives a new provider the highest ProviderId plus one, so this provider
        // owns none of the seeded leave requests and the dashboard is empty.
        Assert.Contains("No leave requests found.", await client.GetStringAsync("/"));
    }

    [Fact]
    public async Task ForgotPasswordMailsALinkThatResetsThePassword()
    {
        await fixture.Register("drreset", "TX-3003");
        var client = fixture.Portal.CreateClient();
        await Post(client, "/Account/ForgotPassword", ("Email", "drreset@example.com"));
        var mail = fixture.Mail.Sent.Last(m => m.To == "drreset@example.com");
        // The reset link is taken from the mail's first href and its HTML entities are decoded;
        // only the path and query are kept, so the test client serves it rather than a real host.
        var link = new Uri(Text(Regex.Match(mail.Message, "href=\"([^\"]+)\"").Groups[1].Value)).PathAndQuery;

        var form = await client.GetStringAsync(link);
        // Reads a hidden input's decoded value from the reset form, so the reset code and user id
        // can be posted back unchanged.
        string Hidden(string name) => Text(Regex.Match(form, $"name=\"{name}\" value=\"([^\"]*)\"").Groups[1].Value);
        var fields = new (string, string)[] { ("Code", Hidden("Code")), ("UserId", Hidden("UserId")), ("Password", "N3w!Secret") };
        // Three posts in order: a mismatched confirmation, then a short password sent without the
        // code and user id, then the matching pair that completes the reset.
        Assert.Contains("do not match", await Post(client, "/Account/ResetPassword", [.. fields, ("ConfirmPassword", "Other!123")]));
        Assert.Contains("must be at least 8 characters", await Post(client, "/Account/ResetPassword", ("Password", "S!1a"), ("ConfirmPassword", "S!1a")));
        Assert.Contains("Your password has been reset", await Post(client, "/Account/ResetPassword", [.. fields, ("ConfirmPassword", "N3w!Secret")]));

        // Signing in with the new password shows the reset took effect; the page then names the
        // signed-in user.
        Assert.Contains("Sign out drreset", await (await fixture.SignIn("drreset", "N3w!Secret")).GetStringAsync("/"));
    }

    [Fact]
    public async Task ForgotUsernameMailsTheUserName()
    {
        // The address comes from the fixture's Register, which forms it as the user name plus
        // @example.com.
        var page = await Post(fixture.Portal.CreateClient(), "/Account/ForgotUsername", ("Email", "drsmith@example.com"));
        Assert.Contains("your user name has been sent", page);
        Assert.Contains(fixture.Mail.Sent, m => m.To == "drsmith@example.com" && m.Message.Contains("drsmith"));
    }

    [Fact]
    public async Task LoginRefusesAWrongPasswordAndADisabledAccount()
    {
        var page = await Post(fixture.Portal.CreateClient(), "/Account/Login", ("UserName", "drsmith"), ("Password", "Wrong!123"));
        Assert.Contains("Invalid user name or password.", page);

        await fixture.Register("drgone", "TX-4004");
        fixture.Db(db =>
        {
            // Disables the account by setting AccountDisabledDate directly in the database;
            // SaveChanges is returned only so the lambda gives Db a value.
            db.AspnetUsersType.Single(t => t.UserID == db.Users.Single(u => u.UserName == "drgone").Id).AccountDisabledDate = DateTime.Now;
            return db.SaveChanges();
        });
        page = await Post(fixture.Portal.CreateClient(), "/Account/Login", ("UserName", "drgone"), ("Password", Password));
        Assert.Contains("This account has been disabled.", page);
    }

    [Fact]
    public async Task RegisterRefusesALicenceAlreadyRegistered()
    {
        // The lower case is deliberate: the back-end host compares licence and state ignoring case
        // and surrounding spaces, so this matches drsmith's TX-1001 in state TX, and the user must
        // not be created.
        Assert.Contains("This licence is already registered.", await fixture.Register("drcopy", "tx-1001"));
        Assert.False(fixture.Db(db => db.Users.Any(u => u.UserName == "drcopy")));
    }

    [Fact]
    public void SendEmailReturnsFalseWithoutEmailServerOrSender()
    {
        // Builds SendMail over an in-memory configuration that holds only the given settings, then
        // sends one mail; each call below leaves out either EmailServer or FromEmailAddress.
        bool Send(params (string, string)[] settings) => new SendMail(
            new ConfigurationBuilder().AddInMemoryCollection(settings.ToDictionary(s => s.Item1, s => s.Item2)).Build(),
            NullLogger<SendMail>.Instance).SendEmail("a@example.com", "subject", "message");

        Assert.False(Send(("FromEmailAddress", "portal@example.com")));
        Assert.False(Send(("EmailServer", "127.0.0.1")));
    }
}
