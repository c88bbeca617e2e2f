-- Schema of TDMSDAL (SQLite)
CREATE TABLE tTreeDocument (
  RID         integer PRIMARY KEY AUTOINCREMENT,
  ParentID    int,
  DisplaySort int,
  topic       nvarchar(100),
  Rstatus     tinyint,
  Memo255     nvarchar(250),
  CreateDate  datetime,
  ModifyDate  datetime,
  AttachCount tinyint,
  NodeType    tinyint,
  IsHaveRTF   tinyint
);
CREATE TABLE tDBVersion (
  DBVersion nvarchar(5)
);
