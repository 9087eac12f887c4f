-- Base database (ConfigInfo.Database): the name of the working database and the document templates.
CREATE TABLE Config (DBName nvarchar(128) NOT NULL)
CREATE TABLE DokladyConfig (ID int IDENTITY(1,1) PRIMARY KEY, Nazev nvarchar(50) NOT NULL, RefDokladType int NOT NULL, RefFromSklad int NULL, RefToSklad int NULL)
