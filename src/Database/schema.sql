-- The vendor directory's tables and the stored procedures that VendorDataHelper calls, in MariaDB's SQL.
-- Loaded into an empty database by stubs/start.sh. Column names differ from the procedures' parameter
-- names, which would hide them inside a procedure.

CREATE TABLE Category (
    Id BIGINT AUTO_INCREMENT PRIMARY KEY,
    Category_Name VARCHAR(100) NOT NULL
);

-- Question_Flag: 1 single choice, 2 multiple choice, 3 range. A sub-question has the ParentId of its
-- question; Open_Value > 0 ties it to the answers of that value, 0 shows it with the question.
CREATE TABLE QuestionMaster (
    Id BIGINT AUTO_INCREMENT PRIMARY KEY,
    Category_Id BIGINT NOT NULL,
    Question VARCHAR(500) NOT NULL,
    Question_Flag INT NOT NULL,
    ParentId BIGINT NOT NULL DEFAULT 0,
    Open_Value INT NOT NULL DEFAULT 0
);

CREATE TABLE AnswerBank (
    Id BIGINT AUTO_INCREMENT PRIMARY KEY,
    Question_Id BIGINT NOT NULL,
    Answer VARCHAR(500) NOT NULL,
    Ans_Value INT NOT NULL DEFAULT 0
);

CREATE TABLE Vendor (
    Id BIGINT AUTO_INCREMENT PRIMARY KEY,
    Vendor_Email VARCHAR(100) NOT NULL DEFAULT '',
    Comany_Name VARCHAR(200) NOT NULL DEFAULT '',
    First_Name VARCHAR(100) NOT NULL DEFAULT '',
    Last_Name VARCHAR(100) NOT NULL DEFAULT '',
    Category_Id BIGINT NOT NULL DEFAULT 0,
    WebSite VARCHAR(200) NOT NULL DEFAULT '',
    Mobile_No VARCHAR(50) NOT NULL DEFAULT '',
    Country_Code VARCHAR(10) NOT NULL DEFAULT '',
    Capacity_Id BIGINT
);

CREATE TABLE CapacityMaster (
    Id BIGINT AUTO_INCREMENT PRIMARY KEY,
    Capacity VARCHAR(100) NOT NULL
);

CREATE TABLE VendorAddress (
    Vendor_Id BIGINT PRIMARY KEY,
    Building_Name VARCHAR(200) NOT NULL DEFAULT '',
    Building_Road VARCHAR(200) NOT NULL DEFAULT '',
    Locality VARCHAR(200) NOT NULL DEFAULT '',
    Country VARCHAR(100) NOT NULL DEFAULT '',
    PostTown VARCHAR(100) NOT NULL DEFAULT '',
    PostCode VARCHAR(20) NOT NULL DEFAULT '',
    Logitude DOUBLE,
    Latitude DOUBLE
);

-- How far from its point (Logitude, Latitude) the vendor serves; DistanceType is the unit.
CREATE TABLE VendorServiceArea (
    Vendor_Id BIGINT PRIMARY KEY,
    Distance DECIMAL(10,2) NOT NULL,
    DistanceType INT NOT NULL,
    Logitude DOUBLE NOT NULL,
    Latitude DOUBLE NOT NULL
);

CREATE TABLE VendorReview (
    Id BIGINT AUTO_INCREMENT PRIMARY KEY,
    Vendor_Id BIGINT NOT NULL,
    SendRevReqId BIGINT NOT NULL DEFAULT 0,
    Message TEXT,
    Star DECIMAL(3,1) NOT NULL,
    Name VARCHAR(100) NOT NULL DEFAULT '',
    CreatedOn DATETIME NOT NULL
);

CREATE TABLE Promotion (
    Id BIGINT AUTO_INCREMENT PRIMARY KEY,
    Vendor_Id BIGINT NOT NULL,
    Promo_Name VARCHAR(200) NOT NULL,
    Promo_Type BIGINT NOT NULL,
    Valid_Till DATE NOT NULL,
    Discount DECIMAL(10,2) NOT NULL DEFAULT 0,
    Image_Name VARCHAR(200),
    Description TEXT
);

CREATE TABLE PromotionType (
    Id BIGINT AUTO_INCREMENT PRIMARY KEY,
    Name VARCHAR(100) NOT NULL
);

CREATE TABLE VendorAnswer (
    Id BIGINT AUTO_INCREMENT PRIMARY KEY,
    Vendor_Id BIGINT NOT NULL,
    Question_Id BIGINT NOT NULL,
    Answer_Id BIGINT NOT NULL
);

CREATE TABLE VendorAnswerRange (
    Id BIGINT AUTO_INCREMENT PRIMARY KEY,
    Vendor_Id BIGINT NOT NULL,
    Question_Id BIGINT NOT NULL,
    From_Range INT NOT NULL,
    To_Range INT NOT NULL,
    UNIQUE (Vendor_Id, Question_Id)
);

CREATE TABLE ImageType (
    Id BIGINT AUTO_INCREMENT PRIMARY KEY,
    Image_Type_Name VARCHAR(100) NOT NULL
);

CREATE TABLE VendorImage (
    Id BIGINT AUTO_INCREMENT PRIMARY KEY,
    Vendor_Id BIGINT NOT NULL,
    Vendor_Image VARCHAR(200) NOT NULL,
    Image_Type_Id BIGINT NOT NULL
);

CREATE TABLE UserMaster (
    Id BIGINT AUTO_INCREMENT PRIMARY KEY,
    FirstName VARCHAR(100) NOT NULL DEFAULT '',
    LastName VARCHAR(100) NOT NULL DEFAULT '',
    PhoneNumber VARCHAR(50) NOT NULL DEFAULT '',
    UserEmail VARCHAR(100) NOT NULL DEFAULT ''
);

CREATE TABLE EventMaster (
    Id BIGINT AUTO_INCREMENT PRIMARY KEY,
    Event_Name VARCHAR(200) NOT NULL DEFAULT '',
    Event_Date DATE
);

CREATE TABLE EventGuest (
    Id BIGINT AUTO_INCREMENT PRIMARY KEY,
    Event_Id BIGINT NOT NULL,
    User_Id BIGINT NOT NULL
);

-- The vendors a user shortlisted (EventVendor) and booked (EventVendorBook) for an event.
CREATE TABLE EventVendor (
    Id BIGINT AUTO_INCREMENT PRIMARY KEY,
    Event_Id BIGINT NOT NULL,
    Category_Id BIGINT NOT NULL,
    Vendor_Id BIGINT NOT NULL,
    CreatedBy BIGINT NOT NULL
);

CREATE TABLE EventVendorBook (
    Id BIGINT AUTO_INCREMENT PRIMARY KEY,
    Event_Id BIGINT NOT NULL,
    Category_Id BIGINT NOT NULL,
    Vendor_Id BIGINT NOT NULL,
    CreatedBy BIGINT NOT NULL
);

-- A vendor as the customer-side lists show it: details, address, capacity and main image.
CREATE VIEW VendorList AS
SELECT v.Id, v.Comany_Name, v.Category_Id, c.Category_Name, v.WebSite, v.Vendor_Email, v.Mobile_No, v.Country_Code,
       a.Building_Name, a.Building_Road, a.Locality, a.Country, a.PostTown, a.PostCode, a.Logitude, a.Latitude,
       m.Capacity, v.Capacity_Id,
       (SELECT i.Vendor_Image FROM VendorImage i WHERE i.Vendor_Id = v.Id ORDER BY i.Image_Type_Id, i.Id LIMIT 1) AS Vendor_Image
FROM Vendor v
LEFT JOIN Category c ON c.Id = v.Category_Id
LEFT JOIN VendorAddress a ON a.Vendor_Id = v.Id
LEFT JOIN CapacityMaster m ON m.Id = v.Capacity_Id;

DELIMITER $$

CREATE PROCEDURE sp_GetVendorDetailsByVendorId(IN VendorId BIGINT)
BEGIN
    SELECT v.Comany_Name, v.First_Name, v.Last_Name, v.Category_Id, v.Mobile_No, v.Country_Code,
           COALESCE(s.Distance, 0) AS Distance, COALESCE(s.DistanceType, 0) AS DistanceType,
           COALESCE(s.Latitude, 0) AS Latitude, COALESCE(s.Logitude, 0) AS Logitude
    FROM Vendor v LEFT JOIN VendorServiceArea s ON s.Vendor_Id = v.Id
    WHERE v.Id = VendorId;
END$$

CREATE PROCEDURE sp_GetVendorAddrDataByVendorId(IN VendorId BIGINT)
BEGIN
    SELECT Building_Name, Building_Road, Locality, Country, PostTown, PostCode, Logitude, Latitude
    FROM VendorAddress WHERE Vendor_Id = VendorId;
END$$

CREATE PROCEDURE sp_CheckVendor3Step(IN VendorId BIGINT, IN CategoryId BIGINT)
BEGIN
    SELECT (SELECT COUNT(*) FROM VendorAnswer a JOIN QuestionMaster q ON q.Id = a.Question_Id
            WHERE a.Vendor_Id = VendorId AND q.Category_Id = CategoryId)
         + (SELECT COUNT(*) FROM VendorAnswerRange r JOIN QuestionMaster q ON q.Id = r.Question_Id
            WHERE r.Vendor_Id = VendorId AND q.Category_Id = CategoryId);
END$$

CREATE PROCEDURE spGetVendorDetails(IN VendorId BIGINT)
BEGIN
    SELECT v.Id, v.Comany_Name, v.First_Name, v.Last_Name, v.Category_Id, c.Category_Name, v.WebSite,
           v.Mobile_No, v.Country_Code, a.Building_Name, a.Building_Road, a.Locality, a.Country, a.PostTown,
           a.PostCode, a.Logitude, a.Latitude, v.Vendor_Email, s.Distance, s.DistanceType AS distanceType,
           s.Logitude AS AreaLogitude, s.Latitude AS AreaLatitude
    FROM Vendor v
    LEFT JOIN Category c ON c.Id = v.Category_Id
    LEFT JOIN VendorAddress a ON a.Vendor_Id = v.Id
    LEFT JOIN VendorServiceArea s ON s.Vendor_Id = v.Id
    WHERE v.Id = VendorId;
END$$

CREATE PROCEDURE sp_GetStarByVendorId(IN VendorId BIGINT)
BEGIN
    SELECT Id, Star FROM VendorReview WHERE Vendor_Id = VendorId;
END$$

CREATE PROCEDURE sp_GetVendorRevDataByVendorId(IN VendorId BIGINT)
BEGIN
    SELECT Id AS id, SendRevReqId, Message, Star, Name, CreatedOn
    FROM VendorReview WHERE Vendor_Id = VendorId ORDER BY CreatedOn DESC, Id DESC;
END$$

CREATE PROCEDURE sp_GetPromotionData(IN VendorId BIGINT, IN `Limit` INT, IN PageNo INT)
BEGIN
    DECLARE skipped INT DEFAULT (GREATEST(PageNo, 1) - 1) * `Limit`;
    SELECT Id, Promo_Name, Promo_Type, Valid_Till, Discount, Image_Name, Description
    FROM Promotion WHERE Vendor_Id = VendorId ORDER BY Id LIMIT skipped, `Limit`;
END$$

CREATE PROCEDURE sp_GetQuesByCatId(IN catId BIGINT)
BEGIN
    SELECT Id, Question, Question_Flag, ParentId FROM QuestionMaster
    WHERE Category_Id = catId AND ParentId = 0 ORDER BY Id;
END$$

CREATE PROCEDURE sp_GetQuesByParentId(IN qId BIGINT)
BEGIN
    SELECT Id, Question, Question_Flag, ParentId FROM QuestionMaster WHERE ParentId = qId ORDER BY Id;
END$$

CREATE PROCEDURE sp_GetSubQues(IN QuesId BIGINT, IN AnsValue INT)
BEGIN
    SELECT Id AS VQueMastId, Question, Question_Flag, ParentId FROM QuestionMaster
    WHERE ParentId = QuesId AND AnsValue > 0 AND Open_Value = AnsValue ORDER BY Id;
END$$

CREATE PROCEDURE sp_GetAnsByQuesMastId(IN QuesId BIGINT)
BEGIN
    SELECT Id, Answer, Ans_Value AS AnsValue FROM AnswerBank WHERE Question_Id = QuesId ORDER BY Id;
END$$

CREATE PROCEDURE sp_CheckIsSelected(IN VendorId BIGINT, IN QuestionId BIGINT, IN AnsBankId BIGINT)
BEGIN
    SELECT COUNT(*) FROM VendorAnswer
    WHERE Vendor_Id = VendorId AND Question_Id = QuestionId AND Answer_Id = AnsBankId;
END$$

CREATE PROCEDURE spStoreVendorAnswer(IN vId BIGINT, IN vQuesId BIGINT, IN vAnsId BIGINT, IN QuestionFlag INT)
BEGIN
    IF QuestionFlag = 1 THEN
        DELETE FROM VendorAnswer WHERE Vendor_Id = vId AND Question_Id = vQuesId AND Answer_Id <> vAnsId;
    END IF;
    INSERT INTO VendorAnswer (Vendor_Id, Question_Id, Answer_Id)
    SELECT vId, vQuesId, vAnsId FROM DUAL
    WHERE NOT EXISTS (SELECT 1 FROM VendorAnswer
                      WHERE Vendor_Id = vId AND Question_Id = vQuesId AND Answer_Id = vAnsId);
END$$

CREATE PROCEDURE sp_DeleteVQuestionAnswer(IN vId BIGINT, IN vQuesId BIGINT, IN vAnsId BIGINT)
BEGIN
    DELETE FROM VendorAnswer WHERE Vendor_Id = vId AND Question_Id = vQuesId AND Answer_Id = vAnsId;
END$$

CREATE PROCEDURE sp_GetVQueAnsRange(IN VendorId BIGINT, IN VQueId BIGINT)
BEGIN
    SELECT Id, From_Range, To_Range FROM VendorAnswerRange WHERE Vendor_Id = VendorId AND Question_Id = VQueId;
END$$

CREATE PROCEDURE sp_StoreVQueAnsRange(IN VendorId BIGINT, IN VQueId BIGINT, IN FromRange INT, IN ToRange INT)
BEGIN
    INSERT INTO VendorAnswerRange (Vendor_Id, Question_Id, From_Range, To_Range)
    VALUES (VendorId, VQueId, FromRange, ToRange)
    ON DUPLICATE KEY UPDATE From_Range = FromRange, To_Range = ToRange;
END$$

CREATE PROCEDURE sp_DeleteVQueAnsRange(IN VendorId BIGINT, IN VQueId BIGINT)
BEGIN
    DELETE FROM VendorAnswerRange WHERE Vendor_Id = VendorId AND Question_Id = VQueId;
END$$

CREATE PROCEDURE spStoreVendorImage(IN VendorId BIGINT, IN ImageName VARCHAR(200), IN ImgTypeId INT)
BEGIN
    INSERT INTO VendorImage (Vendor_Id, Vendor_Image, Image_Type_Id) VALUES (VendorId, ImageName, ImgTypeId);
END$$

CREATE PROCEDURE spUpdateVendorImage(IN VendorId BIGINT, IN ImgId INT, IN ImageName VARCHAR(200), IN ImgTypeId INT)
BEGIN
    UPDATE VendorImage SET Vendor_Image = ImageName, Image_Type_Id = ImgTypeId
    WHERE Id = ImgId AND Vendor_Id = VendorId;
END$$

CREATE PROCEDURE spDeleteVendorImage(IN VendorId BIGINT, IN ImgId BIGINT)
BEGIN
    DELETE FROM VendorImage WHERE Id = ImgId AND Vendor_Id = VendorId;
END$$

CREATE PROCEDURE spGetVendorImg(IN VendorId BIGINT)
BEGIN
    SELECT i.Id, i.Vendor_Id, i.Vendor_Image, i.Image_Type_Id, t.Image_Type_Name
    FROM VendorImage i LEFT JOIN ImageType t ON t.Id = i.Image_Type_Id
    WHERE i.Vendor_Id = VendorId ORDER BY i.Id;
END$$

CREATE PROCEDURE sp_GetPromotionType()
BEGIN
    SELECT Id, Name AS name FROM PromotionType ORDER BY Id;
END$$

CREATE PROCEDURE spGetCategoryMaster()
BEGIN
    SELECT Id, Category_Name FROM Category ORDER BY Id;
END$$

CREATE PROCEDURE spGetVendorByCateId(IN CategoryId BIGINT)
BEGIN
    SELECT * FROM VendorList WHERE Category_Id = CategoryId ORDER BY Id;
END$$

CREATE PROCEDURE spGetVendorCateIdCapacity(IN CategoryId BIGINT, IN CapacityIds VARCHAR(100))
BEGIN
    SELECT * FROM VendorList
    WHERE Category_Id = CategoryId AND FIND_IN_SET(Capacity_Id, REPLACE(CapacityIds, ' ', '')) > 0 ORDER BY Id;
END$$

CREATE PROCEDURE spGetVendorSearch(IN CategoryId BIGINT, IN SearchStr VARCHAR(100))
BEGIN
    SELECT * FROM VendorList
    WHERE Category_Id = CategoryId AND Comany_Name LIKE CONCAT('%', SearchStr, '%') ORDER BY Id;
END$$

CREATE PROCEDURE spGetVendorDetailsById(IN VendorId BIGINT)
BEGIN
    SELECT * FROM VendorList WHERE Id = VendorId;
END$$

CREATE PROCEDURE spGetEventUserVendor(IN EventId BIGINT, IN UserId BIGINT)
BEGIN
    SELECT e.Id, e.Event_Id, e.Vendor_Id, v.Comany_Name AS Vendor_Name, e.Category_Id, c.Category_Name, e.CreatedBy
    FROM EventVendor e JOIN Vendor v ON v.Id = e.Vendor_Id LEFT JOIN Category c ON c.Id = e.Category_Id
    WHERE e.Event_Id = EventId AND e.CreatedBy = UserId ORDER BY e.Id;
END$$

CREATE PROCEDURE spGetEventUserVendorBook(IN EventId BIGINT, IN UserId BIGINT)
BEGIN
    SELECT e.Id, e.Event_Id, e.Vendor_Id, v.Comany_Name AS Vendor_Name, e.Category_Id, c.Category_Name, e.CreatedBy
    FROM EventVendorBook e JOIN Vendor v ON v.Id = e.Vendor_Id LEFT JOIN Category c ON c.Id = e.Category_Id
    WHERE e.Event_Id = EventId AND e.CreatedBy = UserId ORDER BY e.Id;
END$$

CREATE PROCEDURE spGetEventUserVendorDetails(IN CategoryId BIGINT, IN EventId BIGINT, IN UserId BIGINT, IN StrSearch VARCHAR(100))
BEGIN
    SELECT l.* FROM EventVendor e JOIN VendorList l ON l.Id = e.Vendor_Id
    WHERE e.Category_Id = CategoryId AND e.Event_Id = EventId AND e.CreatedBy = UserId
      AND l.Comany_Name LIKE CONCAT('%', StrSearch, '%') ORDER BY e.Id;
END$$

CREATE PROCEDURE spGetEventUserBookVendor(IN CategoryId BIGINT, IN EventId BIGINT, IN UserId BIGINT)
BEGIN
    SELECT l.* FROM EventVendorBook e JOIN VendorList l ON l.Id = e.Vendor_Id
    WHERE e.Category_Id = CategoryId AND e.Event_Id = EventId AND e.CreatedBy = UserId ORDER BY e.Id;
END$$

CREATE PROCEDURE spGetUserDetailsNew(IN UserId BIGINT)
BEGIN
    SELECT Id, FirstName, LastName, PhoneNumber, UserEmail FROM UserMaster WHERE Id = UserId;
END$$

CREATE PROCEDURE spGetEventGuestTotal(IN EventId BIGINT)
BEGIN
    SELECT User_Id FROM EventGuest WHERE Event_Id = EventId;
END$$

CREATE PROCEDURE spGetTopEventDate(IN EventId BIGINT)
BEGIN
    SELECT COALESCE((SELECT Event_Date FROM EventMaster WHERE Id = EventId), DATE '1900-01-01');
END$$

DELIMITER ;
