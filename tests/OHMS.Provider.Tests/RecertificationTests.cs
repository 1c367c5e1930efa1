/*
 * Checks the recertification search, sort, paging and response pages against the six seeded
 * recertifications, whose leave requests belong to drsmith. Search sends the filter and page size
 * as query values. The Sort and Navigate requests that follow carry no filter, so they rely on the
 * portal remembering the last search made by the same signed-in client. The last test calls
 * ApiMethods directly from a service scope instead of through the pages.
 */
using Microsoft.Extensions.DependencyInjection;
using OHMS.Provider.Interface;
using OHMS.Provider.Models;
using Xunit;
using static OHMS.Provider.Tests.PortalFixture;

namespace OHMS.Provider.Tests;

[Collection("Portal")]
public class RecertificationTests(PortalFixture fixture)
{
    private static Task<string> Search(HttpClient client, string filterBy, string value, int statusId = 0, int pageSize = 10) =>
        client.GetStringAsync($"/Recertification/Search?Filter.FilterBy={filterBy}&Filter.FilterValue={value}&Filter.StatusId={statusId}&PageInfo.PageSize={pageSize}");

    [Fact]
    public async Task SearchNarrowsByEachFilterAndSortAndNavigateKeepIt()
    {
        var client = await fixture.SignIn();
        // The host matches the filter name ignoring case. It matches text in part, ignoring case,
        // and numbers only whole, as the next lines show.
        Assert.Equal(new[] { 1, 3, 5 }, Ids(await Search(client, "EIN", "1001")));
        Assert.Equal(new[] { 2 }, Ids(await Search(client, "EMPLOYEENAME", "khan")));
        Assert.Equal(new[] { 4 }, Ids(await Search(client, "LeaveId", "104")));
        Assert.Equal(new[] { 3 }, Ids(await Search(client, "Id", "3")));
        // NA names no property, so no text filter applies and only the status narrows the list.
        Assert.Equal(new[] { 5 }, Ids(await Search(client, "NA", "", statusId: 3)));

        var page = await Search(client, "EIN", "1001", pageSize: 2);
        Assert.Equal(new[] { 1, 3 }, Ids(page));
        Assert.Contains("class=\"page-link pager\" href=\"/Recertification/Navigate?pageIndex=2\"", page);
        // The remembered EIN filter and page size 2 still apply. Id descending gives 5, 3, 1, and
        // on the next line page 2 skips two rows to leave 1.
        Assert.Equal(new[] { 5, 3 }, Ids(await client.GetStringAsync("/Recertification/Sort?sortColumn=Id&sortOrder=DESC")));
        Assert.Equal(new[] { 1 }, Ids(await client.GetStringAsync("/Recertification/Navigate?pageIndex=2&sortColumn=Id&sortOrder=DESC")));
    }

    [Fact]
    public async Task SubmittedResponseShowsItsMessageAndTheNewStatus()
    {
        var client = await fixture.SignIn();
        var form = await client.GetStringAsync("/Recertification/Respond/6");
        Assert.Contains("James Chen, EIN 1002", form);
        // The earlier answer for this recertification is preselected in the form.
        Assert.Contains("<option selected=\"selected\" value=\"4\">Chronic condition</option>", form);

        var page = await Post(client, "/Recertification/Respond", ("RecertificationId", "6"), ("EpisodicFrequencyCount", "3"),
            ("EpisodicWeekOrMonth", "2"), ("ProviderRemarks", "Flare-ups have grown"), ("IsSubmit", "true"));
        Assert.Contains("The recertification request has been submitted.", page);
        // On submit, the host sets the status to its submitted id, and the list shows that status
        // by name.
        Assert.Matches(@"<td>6</td>\s*<td>110</td>\s*<td>1002</td>\s*<td>James Chen</td>\s*<td>Submitted by Provider</td>", page);
        Assert.Contains("Flare-ups have grown", await client.GetStringAsync("/Recertification/Respond/6"));
    }

    [Fact]
    public async Task ResetForgetsTheFilter()
    {
        var client = await fixture.SignIn();
        Assert.Equal(new[] { 4 }, Ids(await Search(client, "Id", "4")));
        // With no filter, all six come back, including 6, whatever status an earlier test gave it.
        Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, Ids(await client.GetStringAsync("/Recertification/Reset")));
    }

    [Fact]
    public async Task FailedUpdateShowsTheFailureMessage()
    {
        // No recertification has id 999, so the host answers NotFound.
        var page = await Post(await fixture.SignIn(), "/Recertification/Respond", ("RecertificationId", "999"), ("IsSubmit", "false"));
        Assert.Contains("The recertification request could not be updated", page);
    }

    [Fact]
    public async Task ListingTwiceInOneRequestScopeFindsTheProvidersRequestsBothTimes()
    {
        // Both calls use one ApiMethods resolved from the same scope. Six rows come back only when
        // the host finds a provider from the login in the request's X-UserId header.
        using var scope = fixture.Portal.Services.CreateScope();
        var api = scope.ServiceProvider.GetRequiredService<ApiMethods>();
        foreach (var _ in new[] { 1, 2 })
        {
            var list = await api.GetHCPRecertificationAsync(new RecertificationFilter(), new PageInfo(), null, null, "drsmith");
            Assert.Equal(6, list.Requests.Count());
        }
    }
}
