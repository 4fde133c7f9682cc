using Vendor;

public class PromotionTests
{
    [Fact]
    public void GetPromotionTypeListsEveryType()
    {
        Db.Run("DELETE FROM PromotionType; INSERT INTO PromotionType (Id, Name) VALUES (1, 'Discount'), (2, 'Free gift');");
        VendorXML vendor = new VendorXML();

        var doc = Db.Xml(path => vendor.GetPromotionType(path));

        Assert.Equal(new[] { "1", "2" }, Db.Texts(doc, "/PromotionTypes/Type/Id"));
        Assert.Equal(new[] { "Discount", "Free gift" }, Db.Texts(doc, "/PromotionTypes/Type/Name"));
    }
}
