-- Rows of the base database that the program needs: the working database (Config.DBName) and a
-- document template for each type (1 = převod from the main warehouse to pick-up, 2 = příjem).
INSERT INTO Config (DBName) VALUES (N'LorleVex')
INSERT INTO DokladyConfig (Nazev, RefDokladType, RefFromSklad, RefToSklad) VALUES (N'Převod na pick-up', 1, 1, 2)
INSERT INTO DokladyConfig (Nazev, RefDokladType, RefFromSklad, RefToSklad) VALUES (N'Příjem na hlavní', 2, NULL, 1)
