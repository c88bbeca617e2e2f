-- Schema of AutoBackupDAL (SQLite, file main.db in AutoBackupDAL.DatabasePath)
-- LastBackckSuccessN/StartBackupTimeN: seconds since 0001-01-01 (WyzCommon.GetSecondsForSecondFieldType)
-- ModifyDate: minutes since 0001-01-01 (WyzCommon.GetMinutesForDateTimeFieldType)
CREATE TABLE tAutoBackupConfig (
  RID                    integer PRIMARY KEY AUTOINCREMENT,
  BackupName             nvarchar(50),
  SourceFolder           nvarchar(500),
  StoreFolder            nvarchar(500),
  EableSyncBackup1       bit,
  BackupCycle1           tinyint,
  BackupFileType1        nvarchar(500),
  NoBackupFileType1      nvarchar(500),
  NoBackupSubFolderName1 nvarchar(2000),
  IsStopAutoBackup       bit,
  ParameterCheckResult1  nvarchar(500),
  LastBackckSuccess1     bigint,
  StartBackupTime1       bigint,
  LastRunResult1         nvarchar(200),
  EableSyncBackup2       bit,
  BackupCycle2           tinyint,
  BackupFileType2        nvarchar(500),
  NoBackupFileType2      nvarchar(500),
  NoBackupSubFolderName2 nvarchar(2000),
  ParameterCheckResult2  nvarchar(500),
  LastBackckSuccess2     bigint,
  StartBackupTime2       bigint,
  LastRunResult2         nvarchar(200),
  EableSyncBackup3       bit,
  BackupCycle3           tinyint,
  BackupFileType3        nvarchar(500),
  NoBackupFileType3      nvarchar(500),
  NoBackupSubFolderName3 nvarchar(2000),
  ParameterCheckResult3  nvarchar(500),
  LastBackckSuccess3     bigint,
  StartBackupTime3       bigint,
  LastRunResult3         nvarchar(200),
  ModifyDate             int,
  S1 nvarchar(500),
  S2 nvarchar(500),
  S3 nvarchar(500),
  S4 nvarchar(500),
  S5 nvarchar(500)
);
CREATE TABLE tFileExtensions (
  RID           integer PRIMARY KEY AUTOINCREMENT,
  FileExtension nvarchar(10),
  FileTypeName  nvarchar(20),
  DisplaySort   smallint
);
CREATE TABLE tConfig (
  VKey   nvarchar(30) PRIMARY KEY,
  KValue nvarchar(100)
);
CREATE TABLE tVIPNos (
  VIPNo  nvarchar(39),
  UserID int NOT NULL DEFAULT 0
);
CREATE TABLE tDBVersion (
  DBVersion nvarchar(5)
);
