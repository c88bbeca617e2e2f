-- Schema of PinCourseDAL / CourseDAL (SQLite)
CREATE TABLE tCourseKnowlege (
  RID           integer PRIMARY KEY AUTOINCREMENT,
  CatalogGUID   nvarchar(24),
  KnowlegeTitle nvarchar(35),
  KnowlegeHTML  nvarchar(150),
  DSort         smallint,
  Rstatus       tinyint,
  CreateDate    datetime,
  ModifyDate    datetime
);
CREATE TABLE tKnowlegeQA (
  RID        integer PRIMARY KEY AUTOINCREMENT,
  KnowlegeID int,
  QATarget   nvarchar(30),
  QAType     tinyint,
  Q          nvarchar(200),
  A          nvarchar(200),
  Dsort      smallint,
  Rstatus    tinyint NOT NULL DEFAULT 0,
  CreateDate datetime,
  ModifyDate datetime
);
CREATE TABLE tDBVersion (
  DBVersion nvarchar(5)
);
