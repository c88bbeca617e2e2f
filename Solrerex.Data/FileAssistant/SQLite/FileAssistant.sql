-- Schema of FileAssistantDAL (SQLite)
CREATE TABLE tBrowseHistory (
  RID        integer PRIMARY KEY AUTOINCREMENT,
  ModifyDate datetime,
  PageTitle  nvarchar(100),
  URL        nvarchar(400)
);
CREATE TABLE tAutoOpenDocument (
  DocType      int,
  FullFileName nvarchar(600)
);
CREATE TABLE tLearnQA (
  RID                integer PRIMARY KEY AUTOINCREMENT,
  FullFilePath       nvarchar(500),
  NearLearnDate      datetime,
  NearWeekUseMinutes int NOT NULL DEFAULT 0,
  Status             tinyint NOT NULL DEFAULT 0,
  CreateDate         datetime
);
CREATE TABLE tConfig2 (
  VKey   nvarchar(30) PRIMARY KEY,
  KValue nvarchar(100)
);
CREATE TABLE tDBVersion (
  DBVersion nvarchar(5)
);
