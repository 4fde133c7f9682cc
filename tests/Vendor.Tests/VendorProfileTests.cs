/*
 * Checks a vendor's dashboard summary, its review list and its profile XML against rows each test
 * puts in. The Vendors script rebuilds vendors 1 to 3 with their service areas, addresses and one
 * answer. Reviews adds review rows for vendor 1 when a test asks for them.
 */
using Vendor;

public class VendorProfileTests
{
    /// <summary>
    /// Vendor 1 has a service area, an address and an answer. Vendor 3 has a service area and an
    /// address, and vendor 2 has only a service area.
    /// </summary>
    const string Vendors = @"
        DELETE FROM Vendor; DELETE FROM VendorServiceArea; DELETE FROM VendorAddress; DELETE FROM VendorReview;
        DELETE FROM VendorAnswer; DELETE FROM QuestionMaster; DELETE FROM Category;
        INSERT INTO Category (Id, Category_Name) VALUES (10, 'Venues');
        INSERT INTO QuestionMaster (Id, Category_Id, Question, Question_Flag) VALUES (100, 10, 'Style', 1);
        INSERT INTO Vendor (Id, Vendor_Email, Comany_Name, First_Name, Last_Name, Category_Id, WebSite, Mobile_No, Country_Code)
        VALUES (1, 'hall@example.com', 'Acme Hall', 'Ann', 'Lee', 10, 'acme.example', '0123', '44'),
               (2, 'b@example.com', 'B', 'Bo', 'Ng', 10, '', '1', '44'),
               (3, 'c@example.com', 'C', 'Cy', 'Ng', 10, '', '1', '44');
        INSERT INTO VendorServiceArea (Vendor_Id, Distance, DistanceType, Logitude, Latitude)
        VALUES (1, 12.5, 1, -0.12, 51.5), (2, 5, 1, 1.5, 50.1), (3, 5, 1, 1.5, 50.1);
        INSERT INTO VendorAddress (Vendor_Id, Building_Name, Building_Road, Locality, Country, PostTown, PostCode, Logitude, Latitude)
        VALUES (1, 'The Hall', 'High Road', 'Islington', 'UK', 'London', 'N1', -0.1, 51.4), (3, 'C', '', '', 'UK', '', '', 1, 50);
        INSERT INTO VendorAnswer (Vendor_Id, Question_Id, Answer_Id) VALUES (1, 100, 1001);";

    /// <summary>
    /// Review i has a star of 4.5 when i is even and 3 when i is odd. The month is built as a
    /// single zero followed by i, so count must stay at most 9.
    /// </summary>
    static string Reviews(int count)
    {
        string rows = string.Join(",", Enumerable.Range(1, count).Select(i =>
            $"({i}, 1, {100 + i}, 'Review {i}', {(i % 2 == 0 ? "4.5" : "3")}, 'Guest {i}', '2026-0{i}-01')"));
        return "INSERT INTO VendorReview (Id, Vendor_Id, SendRevReqId, Message, Star, Name, CreatedOn) VALUES " + rows + ";";
    }

    [Fact]
    public void GetDashBordDataSumsUpTheVendor()
    {
        Db.Run(Vendors + Reviews(6));

        var doc = Db.Xml(path => new VendorXML().GetDashBordData(path, 1, 10));

        // Three 3s and three 4.5s average 22.5 / 6 = 3.75, which is written with one decimal as
        // 3.8.
        Assert.Equal("3.8", Db.Texts(doc, "/DeshBordData/RatingAverage")[0]);
        Assert.Equal("6", Db.Texts(doc, "/DeshBordData/TotalRating")[0]);
        Assert.Equal("3", Db.Texts(doc, "/DeshBordData/CompletedStep")[0]);
        // The top five are taken newest first, reviews 6 down to 2, so review 1 is dropped.
        Assert.Equal(new[] { "6", "5", "4", "3", "2" }, Db.Texts(doc, "/DeshBordData/Top5Review/VendorReviews/Id"));
        Assert.Equal("Review 6", Db.Texts(doc, "/DeshBordData/Top5Review/VendorReviews/Message")[0]);
    }

    [Fact]
    public void CompletedStepCountsDetailsAddressAndAnswers()
    {
        // Vendor 4 has a vendor row with no email, service area, address or answer.
        Db.Run(Vendors + "INSERT INTO Vendor (Id, Comany_Name, First_Name, Last_Name, Category_Id, Mobile_No, Country_Code) VALUES (4, 'D', 'Di', 'Ng', 10, '1', '44');");
        VendorXML vendor = new VendorXML();

        string Step(int vendorId) => Db.Texts(Db.Xml(path => vendor.GetDashBordData(path, vendorId, 10)), "/DeshBordData/CompletedStep")[0];

        // Steps rise by one from vendor 4 to vendor 2 (email and service area), then to vendor 3
        // (address), then to vendor 1 (answer).
        Assert.Equal("0", Step(4));
        Assert.Equal("1", Step(2));
        Assert.Equal("2", Step(3));
        Assert.Equal("3", Step(1));
        // With category 11, vendor 1's answer to a category 10 question no longer counts, which
        // leaves 2.
        Assert.Equal("2", Db.Texts(Db.Xml(path => vendor.GetDashBordData(path, 1, 11)), "/DeshBordData/CompletedStep")[0]);
    }

    [Fact]
    public void GetDashBordDataReportsADatabaseErrorAndLogsIt()
    {
        // Logs go to a test folder for this test only, and the variable is cleared again
        // afterwards.
        string logs = Path.Combine(Path.GetTempPath(), "VendorLogsTest");
        Environment.SetEnvironmentVariable("VENDOR_LOG_DIR", logs);
        VendorXML vendor = new VendorXML();

        // VendorReview is renamed away so the database call fails and the method returns false.
        Db.WithoutTable("VendorReview", () => Assert.False(vendor.GetDashBordData(Path.GetTempFileName(), 1, 10)));
        Environment.SetEnvironmentVariable("VENDOR_LOG_DIR", null);

        Assert.StartsWith("GetDashBordData", vendor.ErrorLog);
        Assert.Contains("Table 'vendor.VendorReview' doesn't exist", vendor.ErrorLog);
        // The same ErrorLog text is appended to the ErrorLog_Wedding log.
        Assert.Contains(vendor.ErrorLog, File.ReadAllText(Path.Combine(logs, "ErrorLog_Wedding.log")));
    }

    [Fact]
    public void GetVendorRevDataByVendorIdListsEveryReview()
    {
        Db.Run(Vendors + Reviews(2));

        var doc = Db.Xml(path => new VendorXML().GetVendorRevDataByVendorId(path, 1));

        Assert.Equal("1", Db.Texts(doc, "/VendorReviews/VendorId")[0]);
        Assert.Equal("Acme Hall", Db.Texts(doc, "/VendorReviews/ComanyName")[0]);
        // Two reviews of 3 and 4.5 average 3.75, shown as 3.8. Stars carry one decimal here, so 3
        // reads 3.0.
        Assert.Equal("3.8", Db.Texts(doc, "/VendorReviews/RatingAverage")[0]);
        Assert.Equal("2", Db.Texts(doc, "/VendorReviews/TotalRating")[0]);
        // Reviews come newest first.
        Assert.Equal(new[] { "2", "1" }, Db.Texts(doc, "/VendorReviews/Review/Id"));
        Assert.Equal(new[] { "4.5", "3.0" }, Db.Texts(doc, "/VendorReviews/Review/Star"));
        Assert.Equal(new[] { "Guest 2", "Guest 1" }, Db.Texts(doc, "/VendorReviews/Review/Name"));
    }

    [Fact]
    public void GetVendorDetailsXMLWritesTheProfile()
    {
        Db.Run(Vendors);

        var doc = Db.Xml(path => new VendorXML().GetVendorDetailsXML(1, path));

        string Text(string name) => Db.Texts(doc, "/Vendors/" + name)[0];
        Assert.Equal("Acme Hall", Text("ComanyName"));
        Assert.Equal("Ann Lee", Text("FirstName") + " " + Text("LastName"));
        Assert.Equal("Venues", Text("CategoryName"));
        Assert.Equal("hall@example.com", Text("Email"));
        Assert.Equal("High Road", Text("BuildingRoad"));
        // Logitude comes from the address row, while AreaLatitude and the two-decimal Distance
        // come from the service area row.
        Assert.Equal("-0.1", Text("Logitude"));
        Assert.Equal("12.50", Text("Distance"));
        Assert.Equal("51.5", Text("AreaLatitude"));
    }
}
