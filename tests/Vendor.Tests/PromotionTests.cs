/*
 * Checks the promotion type list and the paging of one vendor's promotions. Each test puts in its
 * own rows first.
 */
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

    [Fact]
    public void GetPromotionDataWritesOnePageOfTheVendorsPromotions()
    {
        // Vendor 1 has three promotions and vendor 2 has one, so the paging must also filter by
        // vendor.
        Db.Run(@"DELETE FROM Promotion;
            INSERT INTO Promotion (Id, Vendor_Id, Promo_Name, Promo_Type, Valid_Till, Discount, Image_Name, Description)
            VALUES (1, 1, 'Spring', 1, '2026-04-30', 15.5, 'spring.png', 'Ten days'),
                   (2, 1, 'Summer', 2, '2026-08-31', 10, NULL, 'All summer'),
                   (3, 1, 'Autumn', 1, '2026-11-30', 5, 'autumn.png', ''),
                   (4, 2, 'Other', 1, '2026-11-30', 5, '', '');");
        VendorXML vendor = new VendorXML();

        // The arguments after the path are vendor 1, the page number and a page size of 2. Page 1
        // holds the first two promotions and page 2 only the third.
        var first = Db.Xml(path => vendor.GetPromotionData(path, 1, 1, 2));
        var second = Db.Xml(path => vendor.GetPromotionData(path, 1, 2, 2));

        Assert.Equal(new[] { "Spring", "Summer" }, Db.Texts(first, "/PromotionDetails/Data/PromoName"));
        Assert.Equal(new[] { "30/04/2026", "31/08/2026" }, Db.Texts(first, "/PromotionDetails/Data/ValidTill"));
        // Discount is written with two decimals, so 15.5 becomes 15.50.
        Assert.Equal(new[] { "15.50", "10.00" }, Db.Texts(first, "/PromotionDetails/Data/Discount"));
        // There is only one node because the promotion whose Image_Name is NULL gets no ImagePath
        // element at all.
        Assert.Equal(new[] { "http://127.0.0.1/files/Promotion//1//spring.png" }, Db.Texts(first, "/PromotionDetails/Data/ImagePath"));
        Assert.Equal(new[] { "Autumn" }, Db.Texts(second, "/PromotionDetails/Data/PromoName"));
    }
}
