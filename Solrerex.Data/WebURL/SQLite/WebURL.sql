-- Schema of WebURLDAL (SQLite)
CREATE TABLE tBrowseHistory (
  RID        integer PRIMARY KEY AUTOINCREMENT,
  ModifyDate datetime,
  PageTitle  nvarchar(100),
  URL        nvarchar(400)
);
CREATE TABLE tDBVersion (
  DBVersion  nvarchar(5)
);
