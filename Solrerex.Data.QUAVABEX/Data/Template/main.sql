-- Template of a new document (main.db), for LTAnalysisDAL and ESAnalysisDAL.
-- DecsDocFileManager.IniDBTempateFile creates Data/Template/main.db from this file when it is missing.
-- Tables and columns are those the DALs read and write; the rest (tRowMemoForDiagram, tConfig2,
-- tConfigForExcelSheet, tCellControlForExcelSheet, tRTFDocument2, tVideos, tVideoDatas, tRTFDocument.RTFFile2,
-- tRowExcel.IsDeleted, tCellControl.IsUseText, tConfig.TreeExcelRootID) are added by the DALs' UpdateDB.

CREATE TABLE [tDBVersion]([DBVersion] INT NOT NULL DEFAULT 0);
INSERT INTO [tDBVersion]([DBVersion]) VALUES (1);

CREATE TABLE [tTreeDocument](
  [RID] INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL,
  [ParentID] INT NOT NULL DEFAULT 0,
  [RGUID] CHAR(39) DEFAULT '',
  [RowVersion] CHAR(39) DEFAULT '',
  [DisplaySort] INT NOT NULL DEFAULT 0,
  [Topic] NCHAR(100) DEFAULT '',
  [DecisionStatus] BYTE NOT NULL DEFAULT 0,
  [DecisionStage] BYTE NOT NULL DEFAULT 0,
  [Judgement] BYTE NOT NULL DEFAULT 0,
  [Holder] NCHAR(20) DEFAULT '',
  [Helper] NCHAR(20) DEFAULT '',
  [Memo255] NCHAR(250) DEFAULT '',
  [DataSQL] NCHAR(2048) DEFAULT '',
  [ColA] NCHAR(20) DEFAULT '', [ColB] NCHAR(20) DEFAULT '', [ColC] NCHAR(20) DEFAULT '', [ColD] NCHAR(20) DEFAULT '',
  [ColE] NCHAR(20) DEFAULT '', [ColF] NCHAR(20) DEFAULT '', [ColG] NCHAR(20) DEFAULT '', [ColH] NCHAR(20) DEFAULT '',
  [ColI] NCHAR(20) DEFAULT '', [ColJ] NCHAR(20) DEFAULT '', [ColK] NCHAR(20) DEFAULT '', [ColL] NCHAR(20) DEFAULT '',
  [ColM] NCHAR(20) DEFAULT '', [ColN] NCHAR(20) DEFAULT '', [ColO] NCHAR(20) DEFAULT '', [ColP] NCHAR(20) DEFAULT '',
  [ColQ] NCHAR(20) DEFAULT '', [ColR] NCHAR(20) DEFAULT '', [ColS] NCHAR(20) DEFAULT '', [ColT] NCHAR(20) DEFAULT '',
  [ColU] NCHAR(20) DEFAULT '', [ColV] NCHAR(20) DEFAULT '', [ColW] NCHAR(20) DEFAULT '', [ColX] NCHAR(20) DEFAULT '',
  [ColY] NCHAR(20) DEFAULT '', [ColZ] NCHAR(20) DEFAULT '',
  [IsLockEdit] BYTE NOT NULL DEFAULT 0,
  [IsAlarm] BYTE NOT NULL DEFAULT 0,
  [IsHaveAttach] BYTE NOT NULL DEFAULT 0,
  [AttachCount] BYTE NOT NULL DEFAULT 0,
  [NodeType] BYTE NOT NULL DEFAULT 0,
  [IsHaveRTF] BYTE NOT NULL DEFAULT 0,
  [Creator] NCHAR(100) DEFAULT '',
  [CreateDate] DATETIME,
  [Modifier] NCHAR(10) DEFAULT '',
  [ModifyDate] DATETIME,
  [Rstatus] BYTE NOT NULL DEFAULT 0);
CREATE INDEX [idxtTreeDocument_ParentID] ON [tTreeDocument]([ParentID], [DisplaySort]);

CREATE TABLE [tCellControl](
  [RID] INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL,
  [ColumnIndex] BYTE NOT NULL DEFAULT 0,
  [NodeRID] INT NOT NULL DEFAULT 0,
  [ControlType] SMALLINT NOT NULL DEFAULT 0,
  [BaseControlType] SMALLINT NOT NULL DEFAULT 0,
  [NodeType] BYTE NOT NULL DEFAULT 0,
  [ShowType] BYTE NOT NULL DEFAULT 0,
  [ItemContent] NTEXT DEFAULT '',
  [Column1Name] NCHAR(1) DEFAULT '',
  [Column1Value] NCHAR(20) DEFAULT '',
  [Column2Name] NCHAR(1) DEFAULT '',
  [Column2Value] NCHAR(20) DEFAULT '',
  [D1] INT NOT NULL DEFAULT 0,
  [S1] NCHAR(50) DEFAULT '',
  [ControlName] NCHAR(20) DEFAULT '',
  [Memo255] NCHAR(250) DEFAULT '',
  [WorksheetID] SMALLINT NOT NULL DEFAULT 0,
  [ControlNo] SMALLINT NOT NULL DEFAULT 0,
  [CellArea] NCHAR(20) DEFAULT '',
  [XCorrection] INT NOT NULL DEFAULT 0,
  [YCorrection] INT NOT NULL DEFAULT 0,
  [ItemData] NTEXT NOT NULL DEFAULT '',
  [CellValue] NTEXT NOT NULL DEFAULT '',
  [P1] NCHAR NOT NULL DEFAULT '',
  [P2] INT NOT NULL DEFAULT 0);
CREATE INDEX [idxtCellControl_NodeRID] ON [tCellControl]([D1], [NodeRID], [ColumnIndex], [NodeType]);

CREATE TABLE [tTreeColumnConfig](
  [FieldName] NCHAR(25) NOT NULL,
  [VisibleIndex] BYTE NOT NULL DEFAULT 0,
  [ColumnWidth] SMALLINT NOT NULL DEFAULT 0,
  [AlignType] BYTE NOT NULL DEFAULT 0,
  [ColumnCaption] NCHAR(50) DEFAULT '',
  [S1] NCHAR(50) DEFAULT '',
  [D1] INT NOT NULL DEFAULT 0,
  PRIMARY KEY([D1], [FieldName]));

CREATE TABLE [tTreeDictionaries](
  [Classification] INT NOT NULL,
  [ItemValue] BYTE NOT NULL,
  [ItemName] NCHAR(50) NOT NULL DEFAULT '',
  [Rstatus] BYTE NOT NULL DEFAULT 1,
  PRIMARY KEY([Classification], [ItemValue]));

CREATE TABLE [tRTFDocument]([RTFFile] BLOB NOT NULL);
INSERT INTO [tRTFDocument]([RTFFile]) VALUES (x'');

CREATE TABLE [tEvnevanSharp](
  [RGUID] CHAR(32) PRIMARY KEY NOT NULL,
  [SharpType] BYTE NOT NULL DEFAULT 0,
  [Data1] NTEXT NOT NULL DEFAULT '',
  [Value1] NTEXT NOT NULL DEFAULT '');

CREATE TABLE [tConfig]([VKey] NCHAR(30) NOT NULL, [KValue] NCHAR(100) NOT NULL, PRIMARY KEY([VKey]));

CREATE TABLE [tRowExcel](
  [NodeRID] INTEGER PRIMARY KEY NOT NULL,
  [RGUID] CHAR(32) DEFAULT '',
  [ExcelFile] BLOB NOT NULL);
-- An ESAnalysis document holds one workbook, updated in place (ESAnalysisDAL.tRowExcelUpdate);
-- LTAnalysis tree nodes start at RID 1, so NodeRID 0 is no node's.
INSERT INTO [tRowExcel]([NodeRID], [ExcelFile]) VALUES (0, x'');

CREATE TABLE [tRowMemo]([NodeRID] INTEGER PRIMARY KEY NOT NULL, [RTFFile] BLOB_TEXT NOT NULL, [RTFFile2] BLOB DEFAULT NULL);

CREATE TABLE [tWorksheets](
  [RID] INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL,
  [tRowExcelRID] INT NOT NULL DEFAULT 0,
  [WorksheetName] NCHAR(250) NOT NULL COLLATE NOCASE);
CREATE UNIQUE INDEX [idxtWorksheets_tRowExcelRIDWorksheetName] ON [tWorksheets]([tRowExcelRID], [WorksheetName] COLLATE NOCASE);
