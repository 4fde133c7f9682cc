-- A few rows for the example to show: two categories, two vendors.
INSERT INTO Category (Id, Category_Name) VALUES (1, 'Venues'), (2, 'Caterers');
INSERT INTO CapacityMaster (Id, Capacity) VALUES (1, '50-100');
INSERT INTO Vendor (Id, Vendor_Email, Comany_Name, First_Name, Last_Name, Category_Id, WebSite, Mobile_No, Country_Code, Capacity_Id)
VALUES (1, 'hall@example.com', 'Acme Hall', 'Ann', 'Lee', 1, 'acme.example', '0123', '44', 1),
       (2, 'food@example.com', 'Tasty Food', 'Tom', 'Fry', 2, '', '0456', '44', NULL);
INSERT INTO VendorAddress (Vendor_Id, Building_Name, Building_Road, Locality, Country, PostTown, PostCode, Logitude, Latitude)
VALUES (1, 'The Hall', 'High Road', 'Islington', 'UK', 'London', 'N1', -0.1, 51.4);
