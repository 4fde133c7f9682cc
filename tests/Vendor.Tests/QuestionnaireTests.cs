using Vendor;
using Xunit;

public class QuestionnaireJsonTests
{
    [Fact]
    public void SaveVendorQuesAnsRefusesTextThatIsNotAJsonArray()
    {
        VendorXML vendor = new VendorXML();

        Assert.False(vendor.SaveVendorQuesAns("{\"QID\": 1}", 1));
        Assert.StartsWith("SaveVendorQuesAns", vendor.ErrorLog);
        Assert.False(vendor.SaveVendorQuesAns("not json", 1));
        Assert.StartsWith("SaveVendorQuesAns", vendor.ErrorLog);
    }

    [Fact]
    public void SaveVendorQuesAnsStoresNothingForItemsWithoutQuestionAndAnswer()
    {
        VendorXML vendor = new VendorXML();

        Assert.True(vendor.SaveVendorQuesAns("[{\"QuestionFlag\": 1, \"Status\": 1}, {}]", 1));
    }
}
