/*
 * Checks the provider profile and licence upload pages for providers signed in through the shared
 * fixture. Upload builds the multipart body that the licence form posts, and each test reads the
 * page the portal answers with.
 */
using System.Net.Http.Headers;
using Xunit;

namespace OHMS.Provider.Tests;

[Collection("Portal")]
public class ProviderTests(PortalFixture fixture)
{
    private static MultipartFormDataContent Upload(string name, byte[] content)
    {
        var file = new ByteArrayContent(content);
        file.Headers.ContentType = new MediaTypeHeaderValue("application/pdf");
        // The part is named LicenseFile and is always labelled application/pdf, whatever its bytes
        // are.
        return new MultipartFormDataContent { { file, "LicenseFile", name } };
    }

    [Fact]
    public async Task ProfileShowsTheRegisteredProvider()
    {
        var page = await (await fixture.SignIn()).GetStringAsync("/Provider/Profile");
        Assert.Contains("drsmith@example.com", page);
        Assert.Contains("TX-1001", page);
    }

    [Fact]
    public async Task UploadedPdfIsShownAsTheCurrentLicence()
    {
        var client = await fixture.SignIn();
        var response = await client.PostAsync("/Provider/License", Upload("licence.pdf", "%PDF-1.7 licence"u8.ToArray()));
        var page = await response.Content.ReadAsStringAsync();
        Assert.Contains("Your licence has been uploaded.", page);
        Assert.Contains("Current licence: <strong>licence.pdf</strong>", page);
    }

    [Fact]
    public async Task RefusedUploadSavesNothing()
    {
        // Uses a provider of its own, because drsmith may already have a licence from the other
        // upload test sharing this fixture. The bytes lack a PDF header, although the name ends in
        // .pdf.
        await fixture.Register("drnolicence", "TX-5005");
        var client = await fixture.SignIn("drnolicence");
        var response = await client.PostAsync("/Provider/License", Upload("licence.pdf", "not a pdf"u8.ToArray()));
        Assert.Contains("only pdf files are allowed", await response.Content.ReadAsStringAsync());
        Assert.Contains("No licence has been uploaded yet.", await client.GetStringAsync("/Provider/License"));
    }
}
