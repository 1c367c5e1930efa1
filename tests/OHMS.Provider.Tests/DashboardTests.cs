/*
 * Checks what a signed-in provider sees on the dashboard and on the medical certification pages,
 * using the shared fixture and the seed data that BackendApiHost serves for ProviderId 1. List
 * checks compare the ids that Ids reads from the first column, so they depend on the host's
 * filtering, sorting and paging. Certification tests post a form with Post and then read the same
 * page back. That round-trips the data through the host's store, which is keyed by leave id.
 */
using Microsoft.AspNetCore.Identity;
using Microsoft.Extensions.DependencyInjection;
using Xunit;
using static OHMS.Provider.Tests.PortalFixture;

namespace OHMS.Provider.Tests;

[Collection("Portal")]
public class DashboardTests(PortalFixture fixture)
{
    [Fact]
    public async Task DashboardListsTheProvidersRequestsAndFiltersNarrowThem()
    {
        var client = await fixture.SignIn();
        var page = await client.GetStringAsync("/");
        // The first page holds ten rows and links to page 2, because drsmith has twelve requests,
        // as the page-3 check below shows.
        Assert.Equal(Enumerable.Range(101, 10), Ids(page));
        Assert.Contains("Page=2", page);
        Assert.DoesNotContain("Legacy/Null", page);

        // EIN is a number, so only whole matches are kept. The host cuts the _desc suffix off the
        // sort name and reverses the order.
        Assert.Equal(new[] { 101, 105, 109 }, Ids(await client.GetStringAsync("/?FilterBy=EIN&FilterValue=1001")));
        Assert.Equal(new[] { 109, 105, 101 }, Ids(await client.GetStringAsync("/?FilterBy=EIN&FilterValue=1001&sort=LeaveId_desc")));
        // Keeps only the requests whose StatusId is 4.
        Assert.Equal(new[] { 105, 111 }, Ids(await client.GetStringAsync("/?RecordStatusFilterBy=4")));
        // Page 3 of size 5 skips (3 − 1) × 5 = 10 rows, which leaves the eleventh and twelfth.
        Assert.Equal(new[] { 111, 112 }, Ids(await client.GetStringAsync("/?PageSize=5&Page=3")));
    }

    [Fact]
    public async Task EmployeeCertificationIsSavedAndReadBack()
    {
        var client = await fixture.SignIn();
        // IsSubmit false saves a draft; the delivery date comes back in the T00:00 form that a
        // date-time input value uses.
        var page = await Post(client, "/MedicalFact/Employee/103", ("PatientName", "Aisha Khan"), ("IsPregnancy", "true"),
            ("PregnancyDeliveryDate", "2027-01-10"), ("IsSubmit", "false"));
        Assert.Contains("The certification has been saved.", page);

        page = await client.GetStringAsync("/MedicalFact/Employee/103");
        Assert.Contains("value=\"Aisha Khan\"", page);
        Assert.Contains("value=\"2027-01-10T00:00", page);
        Assert.Contains("Aisha Khan, EIN 1003, Engineer", page);
        // The provider's name is built by the fixture's Register: first name Ann, and the user
        // name as last name.
        Assert.Contains("Ann drsmith", page);
    }

    [Fact]
    public async Task FamilyCertificationIsSubmittedAndReadBackWithTheCareAskedFor()
    {
        var client = await fixture.SignIn();
        // Uses a different leave than the employee test, because certifications are stored per
        // leave id and the last post for a leave replaces the earlier one.
        var page = await Post(client, "/MedicalFact/Family/112", ("TypeOfPatientCare", "Daily wound care"), ("spouse", "true"), ("IsSubmit", "true"));
        Assert.Contains("The certification has been submitted.", page);

        page = await client.GetStringAsync("/MedicalFact/Family/112");
        Assert.Contains("value=\"Daily wound care\"", page);
        Assert.Contains("<option selected=\"selected\" value=\"true\">True</option>", page);
        // This text is not among the posted fields, so the page takes it from data already held
        // for leave 112.
        Assert.Contains("Help with meals", page);
    }

    [Fact]
    public async Task AFailedListCallShowsAMessage()
    {
        // The Identity user is created without registering, so the back-end host has no provider
        // with this login and its list route answers NotFound.
        using (var scope = fixture.Portal.Services.CreateScope())
        {
            var users = scope.ServiceProvider.GetRequiredService<UserManager<IdentityUser>>();
            await users.CreateAsync(new IdentityUser { UserName = "noprovider", Email = "noprovider@example.com" }, Password);
        }
        var page = await (await fixture.SignIn("noprovider")).GetStringAsync("/");
        Assert.Contains("The leave requests could not be loaded", page);
    }

    [Fact]
    public async Task TextOverItsLengthIsRefusedAndNotPosted()
    {
        var client = await fixture.SignIn();
        // 101 characters is one over the model's limit, so the post is refused; reading the page
        // back shows an empty field because nothing reached the host for leave 108.
        var page = await Post(client, "/MedicalFact/Employee/108", ("AbsentWorkTimes", new string('x', 101)), ("IsSubmit", "false"));
        Assert.Contains("The field AbsentWorkTimes must be a string with a maximum length of 100.", page);
        Assert.Contains("name=\"AbsentWorkTimes\" type=\"text\" value=\"\"", await client.GetStringAsync("/MedicalFact/Employee/108"));
    }

    [Fact]
    public async Task ErrorPageShowsTheRequestId()
    {
        Assert.Contains("Request ID:", await (await fixture.SignIn()).GetStringAsync("/Home/Error"));
    }
}
