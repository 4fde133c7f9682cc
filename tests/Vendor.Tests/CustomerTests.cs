/*
 * Checks the VendorXML reports used while planning an event: category counts, shortlist and
 * booking counts, vendor lists, search, vendor details and the user's event summary. Each test
 * calls one method through Db.Xml, which hands it a temporary path, requires a true result and
 * loads the written XML. The assertions then read node texts by XPath in document order.
 */
using Vendor;

/// <summary>
/// The fixture also puts vendors 1 to 3 in category 10 with capacities 1 to 3, vendor 4 in category
/// 11 and vendor 5 in category 12. Only vendor 1 has an address and images.
/// </summary>
public class CustomerTests
{
    // User 7 shortlisted vendors 1 and 3 (Venues) and 4 (Caterers) for event 70, and booked 1 and 5 (Bands);
    // user 8 shortlisted vendor 2.
    const string Directory = @"
        DELETE FROM Category; DELETE FROM CapacityMaster; DELETE FROM Vendor; DELETE FROM VendorAddress; DELETE FROM VendorImage;
        DELETE FROM UserMaster; DELETE FROM EventMaster; DELETE FROM EventGuest; DELETE FROM EventVendor; DELETE FROM EventVendorBook;
        INSERT INTO Category (Id, Category_Name) VALUES (10, 'Venues'), (11, 'Caterers'), (12, 'Bands');
        INSERT INTO CapacityMaster (Id, Capacity) VALUES (1, '50-100'), (2, '100-200'), (3, '200+');
        INSERT INTO Vendor (Id, Vendor_Email, Comany_Name, Category_Id, WebSite, Mobile_No, Country_Code, Capacity_Id)
        VALUES (1, 'hall@example.com', 'Acme Hall', 10, 'acme.example', '0123', '44', 1), (2, '', 'Grand Hall', 10, '', '', '', 2),
               (3, '', 'Old Barn', 10, '', '', '', 3), (4, '', 'Tasty', 11, '', '', '', NULL), (5, '', 'Loud Band', 12, '', '', '', NULL);
        INSERT INTO VendorAddress (Vendor_Id, Building_Name, Building_Road, Locality, Country, PostTown, PostCode, Logitude, Latitude)
        VALUES (1, 'The Hall', 'High Road', 'Islington', 'UK', 'London', 'N1', -0.1, 51.4);
        INSERT INTO VendorImage (Vendor_Id, Vendor_Image, Image_Type_Id) VALUES (1, 'gallery.png', 2), (1, 'hall.png', 1);
        INSERT INTO UserMaster (Id, FirstName, LastName, PhoneNumber, UserEmail) VALUES (7, 'Ann', 'Lee', '0777', 'ann@example.com');
        INSERT INTO EventMaster (Id, Event_Name, Event_Date) VALUES (70, 'Wedding', '2026-06-20'), (71, 'Party', NULL);
        INSERT INTO EventGuest (Event_Id, User_Id) VALUES (70, 8), (70, 9), (70, 10);
        INSERT INTO EventVendor (Event_Id, Category_Id, Vendor_Id, CreatedBy) VALUES (70, 10, 1, 7), (70, 10, 3, 7), (70, 11, 4, 7), (70, 10, 2, 8);
        INSERT INTO EventVendorBook (Event_Id, Category_Id, Vendor_Id, CreatedBy) VALUES (70, 10, 1, 7), (70, 12, 5, 7);";

    public CustomerTests()
    {
        // xUnit makes a new instance for each test, so every test starts from this data whatever
        // earlier tests left behind.
        Db.Run(Directory);
    }

    [Fact]
    public void GetCategoryVendorCountsEachCategorysVendors()
    {
        var doc = Db.Xml(path => new VendorXML().GetCategoryVendor(path));

        Assert.Equal(new[] { "Venues", "Caterers", "Bands" }, Db.Texts(doc, "/Categories/Category/CategoryName"));
        // Vendors 1 to 3 give Venues a count of 3, and vendors 4 and 5 give the other two
        // categories one each.
        Assert.Equal(new[] { "3", "1", "1" }, Db.Texts(doc, "/Categories/Category/VendorCount"));
    }

    [Fact]
    public void GetEventUserVendorCountCountsShortlistedAndBookedVendorsIncludingBookingOnlyCategories()
    {
        var doc = Db.Xml(path => new VendorXML().GetEventUserVendorCount(70, 7, path));

        Assert.Equal(new[] { "Venues", "Caterers", "Bands" }, Db.Texts(doc, "/Vendors/Vendor/CategoryName"));
        // Only user 7's rows count. Vendor 2's shortlist row belongs to user 8, so Venues is 2.
        // Bands has no shortlist row but still appears because vendor 5 is booked.
        Assert.Equal(new[] { "2", "1", "0" }, Db.Texts(doc, "/Vendors/Vendor/VendorCount"));
        Assert.Equal(new[] { "1", "0", "1" }, Db.Texts(doc, "/Vendors/Vendor/VendorBook"));
    }

    [Fact]
    public void GetVendorsListListsTheCategorysVendorsOrThoseOfTheCapacityIds()
    {
        VendorXML vendor = new VendorXML();

        var all = Db.Xml(path => vendor.GetVendorsList(10, 70, 7, "", path));
        // An empty capacity string lists every category 10 vendor. The string "1, 3" keeps only
        // those with capacity 1 or 3, which drops vendor 2.
        var some = Db.Xml(path => vendor.GetVendorsList(10, 70, 7, "1, 3", path));

        Assert.Equal(new[] { "1", "2", "3" }, Db.Texts(all, "/Vendors/Vendor/VendorId"));
        Assert.Equal(new[] { "50-100", "100-200", "200+" }, Db.Texts(all, "/Vendors/Vendor/Capacity"));
        // Vendor 1's type 1 image is chosen over its type 2 image, and a vendor with no image row
        // gives empty text.
        Assert.Equal(new[] { "hall.png", "", "" }, Db.Texts(all, "/Vendors/Vendor/VendorImage"));
        // EndsWith is used so the check holds whatever VENDOR_FILES_URL is set to.
        Assert.EndsWith("/Vendor//1//hall.png", Db.Texts(all, "/Vendors/Vendor/ImageURL")[0]);
        // Vendor 2 was shortlisted only by user 8, so user 7 sees 0.
        Assert.Equal(new[] { "1", "0", "1" }, Db.Texts(all, "/Vendors/Vendor/LikeFlag"));
        Assert.Equal(new[] { "1", "0", "0" }, Db.Texts(all, "/Vendors/Vendor/BookFlag"));
        Assert.Equal(new[] { "Acme Hall", "Old Barn" }, Db.Texts(some, "/Vendors/Vendor/VendorName"));
    }

    [Fact]
    public void GetVendorSearchListsTheMatchingVendors()
    {
        var doc = Db.Xml(path => new VendorXML().GetVendorSearch(10, "Hall", 70, 7, path));

        // The search text is matched within company names, so vendor 3 is left out.
        Assert.Equal(new[] { "Acme Hall", "Grand Hall" }, Db.Texts(doc, "/Vendors/Vendor/VendorName"));
        Assert.Equal(new[] { "50-100", "100-200" }, Db.Texts(doc, "/Vendors/Vendor/Capacity"));
        // This exact match holds only while VENDOR_FILES_URL is unset. Vendor 2 has no image, so
        // its URL is empty.
        Assert.Equal(new[] { "http://127.0.0.1/files/Vendor//1//hall.png", "" }, Db.Texts(doc, "/Vendors/Vendor/ImageURL"));
        Assert.Equal(new[] { "1", "0" }, Db.Texts(doc, "/Vendors/Vendor/LikeFlag"));
        Assert.Equal(new[] { "1", "0" }, Db.Texts(doc, "/Vendors/Vendor/BookFlag"));
    }

    [Fact]
    public void GetVendorDetailsByIdWritesTheVendorWithItsFlags()
    {
        VendorXML vendor = new VendorXML();

        // The last argument comes back unchanged as the Flag element.
        var liked = Db.Xml(path => vendor.GetVendorDetailsById(1, 10, 70, 7, path, 2));
        var other = Db.Xml(path => vendor.GetVendorDetailsById(2, 10, 70, 7, path, 0));

        string[] Texts(System.Xml.XmlDocument doc) => new[] { "Flag", "VendorName", "Capacity", "PostTown", "LikeFlag", "BookFlag" }
            .Select(name => Db.Texts(doc, "/Vendor/" + name)[0]).ToArray();
        Assert.Equal(new[] { "2", "Acme Hall", "50-100", "London", "1", "1" }, Texts(liked));
        // Vendor 2 has no address row, so PostTown is empty.
        Assert.Equal(new[] { "0", "Grand Hall", "100-200", "", "0", "0" }, Texts(other));
    }

    [Fact]
    public void GetEventUserVendorDetailsListsTheShortlistedVendorsWithBookFlag()
    {
        var doc = Db.Xml(path => new VendorXML().GetEventUserVendorDetails(10, 70, 7, path));

        // Only user 7's category 10 shortlist rows count. Vendor 1 also has a booking row, which
        // gives it BookFlag 1.
        Assert.Equal(new[] { "Acme Hall", "Old Barn" }, Db.Texts(doc, "/Vendors/Vendor/VendorName"));
        Assert.Equal(new[] { "1", "0" }, Db.Texts(doc, "/Vendors/Vendor/BookFlag"));
    }

    [Fact]
    public void GetUserEventDetailsWritesTheUserAndTheEventDateWhenThereIsOne()
    {
        VendorXML vendor = new VendorXML();

        var dated = Db.Xml(path => vendor.GetUserEventDetails(7, 70, path));
        var undated = Db.Xml(path => vendor.GetUserEventDetails(7, 71, path));

        // The wildcard fixes the order of the six children: id, first and last name joined by a
        // space, phone, email, the guest count from three EventGuest rows, and the date as
        // day/month/year.
        Assert.Equal(new[] { "7", "Ann Lee", "0777", "ann@example.com", "3", "20/06/2026" },
            Db.Texts(dated, "/Userdetail/*"));
        // Event 71 has no guests and a NULL date, so UserTotal is 0 and EventDate is empty.
        Assert.Equal(new[] { "0", "" }, Db.Texts(undated, "/Userdetail/UserTotal|/Userdetail/EventDate"));
    }
}
