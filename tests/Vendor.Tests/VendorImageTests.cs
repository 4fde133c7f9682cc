/*
 * Checks how vendor images move from an upload folder into the vendor's folder and the VendorImage
 * table, and how they are listed as XML and as JSON. The constructor gives every test a fresh
 * files root holding one upload, along with the two image types. The Images helper reads the
 * stored list back through GetVendorImageJson.
 */
using System.Text.Json;
using Vendor;

public class VendorImageTests
{
    /// <summary>
    /// The constructor points VENDOR_FILES_ROOT at this folder for the whole process.
    /// </summary>
    readonly string root = Path.Combine(Path.GetTempPath(), "VendorFilesTest");

    public VendorImageTests()
    {
        Environment.SetEnvironmentVariable("VENDOR_FILES_ROOT", root);
        // Deleting the folder drops files copied by earlier tests, so each test sees only the
        // Temp/s1 upload.
        if (Directory.Exists(root))
            Directory.Delete(root, true);
        Directory.CreateDirectory(Path.Combine(root, "Temp", "s1"));
        File.WriteAllText(Path.Combine(root, "Temp", "s1", "hall.png"), "picture");
        Db.Run(@"DELETE FROM VendorImage; DELETE FROM ImageType;
            INSERT INTO ImageType (Id, Image_Type_Name) VALUES (1, 'Main'), (2, 'Gallery');");
    }

    /// <summary>
    /// Returns "name:type name" for each of the vendor's images, in JSON order.
    /// </summary>
    static string[] Images(int vendorId)
    {
        using JsonDocument doc = JsonDocument.Parse(new VendorXML().GetVendorImageJson(vendorId));
        return doc.RootElement.GetProperty("VendorsImages").EnumerateArray()
            .Select(i => i.GetProperty("ImgName").GetString() + ":" + i.GetProperty("ImgTypeName").GetString()).ToArray();
    }

    [Fact]
    public void StoreVenderImageCopiesTheUploadAndRecordsIt()
    {
        // The arguments are the file name, the upload session, vendor 5 and image type 1. The file
        // lands under Vendor/5.
        Assert.True(new VendorXML().StoreVenderImage("hall.png", "s1", 5, 1));

        Assert.Equal("picture", File.ReadAllText(Path.Combine(root, "Vendor", "5", "hall.png")));
        Assert.Equal(new[] { "hall.png:Main" }, Images(5));
    }

    [Fact]
    public void StoreVenderImageIgnoresAnEmptyNameAndRefusesNamesThatLeaveTheirFolder()
    {
        VendorXML vendor = new VendorXML();

        // An empty name succeeds without storing anything.
        Assert.True(vendor.StoreVenderImage("", "s1", 5, 1));
        // Parent-folder steps in either the name or the session id are refused with the same
        // message, and nothing is recorded.
        Assert.False(vendor.StoreVenderImage("../../Vendor/5/x.png", "s1", 5, 1));
        Assert.Equal("StoreVenderImage :Invalid image name or session id", vendor.ErrorLog);
        Assert.False(vendor.StoreVenderImage("hall.png", "..", 5, 1));
        Assert.Equal("StoreVenderImage :Invalid image name or session id", vendor.ErrorLog);
        Assert.Empty(Images(5));
    }

    [Fact]
    public void GetVendorImageListsEachImage()
    {
        Db.Run("INSERT INTO VendorImage (Id, Vendor_Id, Vendor_Image, Image_Type_Id) VALUES (31, 5, 'a.png', 1), (32, 5, 'b.png', 2), (33, 6, 'c.png', 1);");

        var doc = Db.Xml(path => new VendorXML().GetVendorImage(path, 5));

        // Vendor 6's row is left out.
        Assert.Equal(new[] { "31", "32" }, Db.Texts(doc, "/Vendors/ImageId"));
        Assert.Equal(new[] { "a.png", "b.png" }, Db.Texts(doc, "/Vendors/ImgName"));
        Assert.Equal(new[] { "http://127.0.0.1/files/Vendor//5//a.png", "http://127.0.0.1/files/Vendor//5//b.png" }, Db.Texts(doc, "/Vendors/ImageURL"));
        Assert.Equal(new[] { "Main", "Gallery" }, Db.Texts(doc, "/Vendors/ImgTypeName"));
    }

    [Fact]
    public void GetVendorImageJsonListsEachImage()
    {
        Db.Run("INSERT INTO VendorImage (Id, Vendor_Id, Vendor_Image, Image_Type_Id) VALUES (31, 5, 'a.png', 2);");

        string json = new VendorXML().GetVendorImageJson(5);

        // Every value, ids included, is written as a JSON string.
        Assert.Equal("{\"VendorsImages\":[{\"ImageId\":\"31\",\"VendorId\":\"5\",\"ImgName\":\"a.png\","
            + "\"ImageURL\":\"http://127.0.0.1/files/Vendor//5//a.png\",\"ImgTypeId\":\"2\",\"ImgTypeName\":\"Gallery\"}]}", json);
    }

    [Fact]
    public void ProcessVendorImageStoresUpdatesAndDeletes()
    {
        Db.Run("INSERT INTO VendorImage (Id, Vendor_Id, Vendor_Image, Image_Type_Id) VALUES (41, 5, 'old.png', 2), (42, 5, 'gone.png', 2);");
        VendorXML vendor = new VendorXML();

        // Status 1 copies and records hall.png, status 2 renames row 41 and sets its type to 1,
        // and status 3 deletes row 42.
        Assert.True(vendor.ProcessVendorImage("s1", @"{""Image_array"": [
            {""Image_name"": ""hall.png"", ""Image_status"": 1, ""Image_type"": 1},
            {""Image_name"": ""new.png"", ""Image_status"": 2, ""Image_type"": 1, ""Image_id"": 41},
            {""Image_status"": 3, ""Image_id"": 42}]}", 5));

        Assert.True(File.Exists(Path.Combine(root, "Vendor", "5", "hall.png")));
        // Row 42 is gone, and both remaining images are type 1.
        Assert.Equal(new[] { "new.png:Main", "hall.png:Main" }, Images(5));
    }

    [Fact]
    public void ProcessVendorImageReportsAFailedUpdateOrDelete()
    {
        VendorXML vendor = new VendorXML();

        // With VendorImage renamed away, each update or delete fails, returns false and names its
        // procedure in ErrorLog.
        Db.WithoutTable("VendorImage", () =>
        {
            Assert.False(vendor.ProcessVendorImage("s1", @"{""Image_array"": [{""Image_name"": ""a.png"", ""Image_status"": 2, ""Image_id"": 41}]}", 5));
            Assert.Contains("DB_UpdateVendorImage", vendor.ErrorLog);
            Assert.False(vendor.ProcessVendorImage("s1", @"{""Image_array"": [{""Image_status"": 3, ""Image_id"": 41}]}", 5));
            Assert.Contains("DB_DeleteVendorImage", vendor.ErrorLog);
        });
    }
}
