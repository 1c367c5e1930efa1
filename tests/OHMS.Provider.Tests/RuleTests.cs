/*
 * Tests two rules without running the portal: the validation attributes on the licence file model,
 * and the parsing of the X-Pagination header, whose JSON shape matches what BackendApiHost writes
 * for the leave request list.
 */
using System.ComponentModel.DataAnnotations;
using CYRODOR.OHMS.Provider.Models;
using Microsoft.AspNetCore.Http;
using OHMS.Provider.Helpers;
using Xunit;

namespace OHMS.Provider.Tests;

public class RuleTests
{
    /// <summary>
    /// Rows two and three fail on the extension and on the file header. The last row adds 2 × 1024
    /// × 1024 zero bytes to the 8-byte header, 2,097,160 bytes in all, which is over the limit.
    /// </summary>
    [Theory]
    [InlineData("licence.pdf", "%PDF-1.7", 0, true)]
    [InlineData("licence.txt", "%PDF-1.7", 0, false)]
    [InlineData("licence.pdf", "GIF89a", 0, false)]
    [InlineData("licence.pdf", "%PDF-1.7", 2 * 1024 * 1024, false)]
    public void LicenceFileMustBeAPdfOfAtMostTwoMegabytes(string name, string head, int padding, bool valid)
    {
        var content = new MemoryStream([.. System.Text.Encoding.ASCII.GetBytes(head), .. new byte[padding]]);
        var model = new LicenseFileModel { LicenseFile = new FormFile(content, 0, content.Length, "LicenseFile", name) };
        // The final true makes Validator check every property's attributes, not only Required
        // ones.
        Assert.Equal(valid, Validator.TryValidateObject(model, new ValidationContext(model), null, true));
    }

    [Fact]
    public void HeaderParserReadsThePagingOfTheLeaveRequestList()
    {
        var response = new HttpResponseMessage();
        // With no header, the parser gives an empty result with TotalPages 0.
        Assert.Equal(0, HeaderParser.FindAndParsePagingInfo(response.Headers).TotalPages);

        response.Headers.Add("X-Pagination", "{\"CurrentPage\":2,\"PageSize\":5,\"TotalCount\":12,\"TotalPages\":3}");
        var paging = HeaderParser.FindAndParsePagingInfo(response.Headers);
        Assert.Equal((2, 5, 12, 3), (paging.CurrentPage, paging.PageSize, paging.TotalCount, paging.TotalPages));
    }
}
