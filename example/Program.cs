// Uses the library as a caller would: writes the categories, a category's vendors and a vendor's details
// into a folder and prints them.
// Usage: dotnet run --project example -- <categoryId> <vendorId> [folder]
using Vendor;

int categoryId = int.Parse(args[0]);
int vendorId = int.Parse(args[1]);
string folder = args.Length > 2 ? args[2] : "example-output";
Directory.CreateDirectory(folder);

VendorXML vendorXml = new VendorXML();
var jobs = new (string File, Func<string, bool> Write)[]
{
    ("Categories.xml", path => vendorXml.GetCategoryVendor(path)),
    ("CategoryVendors.xml", path => vendorXml.GetVendorsList(categoryId, 0, 0, "", path)),
    ("VendorDetails.xml", path => vendorXml.GetVendorDetailsXML(vendorId, path)),
};
foreach (var job in jobs)
{
    string path = Path.Combine(folder, job.File);
    if (!job.Write(path))
    {
        Console.Error.WriteLine(vendorXml.ErrorLog);
        return 1;
    }
    Console.WriteLine("== " + path);
    Console.WriteLine(File.ReadAllText(path));
}
return 0;
