-- The vendor directory's tables and the stored procedures that VendorDataHelper calls, in MariaDB's SQL.
-- Loaded into an empty database by stubs/start.sh. Column names differ from the procedures' parameter
-- names, which would hide them inside a procedure.

CREATE TABLE PromotionType (
    Id BIGINT AUTO_INCREMENT PRIMARY KEY,
    Name VARCHAR(100) NOT NULL
);

DELIMITER $$

CREATE PROCEDURE sp_GetPromotionType()
BEGIN
    SELECT Id, Name AS name FROM PromotionType ORDER BY Id;
END$$

DELIMITER ;
