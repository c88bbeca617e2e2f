-- Schema of MainMES / MainMESDAL (SQLite)
CREATE TABLE tWorkClass (
  RID       integer PRIMARY KEY AUTOINCREMENT,
  ClassName nvarchar(5)
);
CREATE TABLE tProducts (
  RID           integer PRIMARY KEY AUTOINCREMENT,
  ProductName   nvarchar(10),
  ProductDetail nvarchar(12)
);
CREATE TABLE tWorker (
  RID      integer PRIMARY KEY AUTOINCREMENT,
  WorkName nvarchar(3)
);
CREATE TABLE tDBVersion (
  DBVersion nvarchar(5)
);
