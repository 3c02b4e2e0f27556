-- Seed of the SQL Server stand-in: the tables that the shipped data map's SQL reports query.
CREATE TABLE SaleInvoice (ID INTEGER PRIMARY KEY, FiscalYear TEXT, Year INTEGER, InvoiceDate TEXT, CustomerName TEXT, ItemName TEXT, Amount INTEGER, Price REAL, Description TEXT);
INSERT INTO SaleInvoice VALUES
 (1, '951597510057', 1397, '1397/02/11', 'Sara Shop', 'Rice 10kg', 2, 95000, 'first'),
 (2, '951597510057', 1397, '1397/05/03', 'Nima Market', 'Oil 5L', 1, 105000, NULL),
 (3, '951597510058', 1398, '1398/01/15', 'Sara Shop', 'Rice 10kg', 3, 100000, 'spring'),
 (4, '951597510058', 1398, '1398/01/20', 'Dara Store', 'Tea', 10, 1500, NULL),
 (5, '951597510058', 1398, '1398/02/02', 'Nima Market', 'Oil 5L', 4, 110000, 'cash'),
 (6, '951597510058', 1398, '1398/02/18', 'Sara Shop', 'Cake', 6, 3500, NULL),
 (7, '951597510058', 1398, '1398/03/09', 'Dara Store', 'Rice 10kg', 1, 100000, 'cheque'),
 (8, '951597510058', 1398, '1398/03/30', 'Nima Market', 'Tea', 20, 1500, NULL),
 (9, '951597510058', 1398, '1398/04/12', 'Sara Shop', 'Salad', 5, 4000, 'late'),
 (10, '951597510058', 1398, '1398/04/22', 'Dara Store', 'Oil 5L', 2, 110000, NULL);

CREATE TABLE CustomerBalance (Code INTEGER, Year INTEGER, Name TEXT, City TEXT, Balance INTEGER);
INSERT INTO CustomerBalance VALUES
 (120001005, 1397, 'Sara Shop', 'Tehran', 40000),
 (120001006, 1397, 'Nima Market', 'Tabriz', -5000),
 (120001005, 1398, 'Sara Shop', 'Tehran', 250000),
 (120001006, 1398, 'Nima Market', 'Tabriz', 0),
 (120001007, 1398, 'Dara Store', 'Shiraz', 75000);
