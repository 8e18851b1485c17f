/*
 * Checks the sign-in page: an empty company name keeps the visitor on LogIn.aspx with a message
 * and no session, while a filled one lands on APIUpdate.aspx.
 */
namespace BackEnd.Tests;

public class LogInTests
{
    [Fact]
    public async Task EmptyCompanyNameShowsTheMessageAndSignsNobodyIn()
    {
        using var browser = new Browser();
        await browser.SignIn(company: "");
        Assert.EndsWith("/LogIn.aspx", browser.Address.AbsolutePath);
        Assert.Equal("Enter the company name.", browser.Text("MessageBox"));
        await browser.Open("APIUpdate.aspx");
        Assert.Equal("/LogIn.aspx", browser.Address.AbsolutePath);
    }

    [Fact]
    public async Task CompanyNameAndEmployeeIdRedirectToTheMasterDataPage()
    {
        using var browser = new Browser();
        await browser.SignIn();
        Assert.Equal("/APIUpdate.aspx", browser.Address.AbsolutePath);
    }
}
