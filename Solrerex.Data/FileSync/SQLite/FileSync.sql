-- Schema of FileSyncDAL (SQLite)
CREATE TABLE tBrowseHistory (
  RID        integer PRIMARY KEY AUTOINCREMENT,
  FileName   nvarchar(500),
  FileSize   bigint,
  ModifyDate datetime,
  PageTitle  nvarchar(100),
  URL        nvarchar(400)
);
CREATE TABLE tDBVersion (
  DBVersion nvarchar(5)
);
