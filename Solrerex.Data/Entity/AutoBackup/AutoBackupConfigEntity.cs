/*
 * Holds one automatic backup configuration as a plain mutable record: an identifier, a name, a
 * source folder and a store folder, then three parallel slots of settings and run status whose
 * members end in 1, 2 and 3, a stop flag, a modification time and five string fields S1 to S5.
 * Every property only reads or writes its private backing field. The class therefore applies no
 * validation, defaults or cross-field rules, and any checks on cycles, file types or folders, and
 * any meaning of the status values, sit with the code that fills and reads these objects.
 */
namespace Solrerex.Data.Entity.AutoBackup
{
    public class AutoBackupConfigEntity
    {
        /// <summary>
        /// Each backing field keeps its type default until its property is set: null for strings,
        /// false for bools, zero for the byte and int fields, and DateTime.MinValue for dates.
        /// </summary>
        private int mRID;
        private string mBackupName;
        private string mSourceFolder;
        private string mStoreFolder;
        /// <summary>
        /// The slot 1 block has ten fields. The slot 2 and slot 3 blocks below each repeat nine of
        /// them, leaving out the stop flag, which exists once for all three slots.
        /// </summary>
        private bool mEableSyncBackup1;
        /// <summary>
        /// As a byte the cycle holds only 0 to 255, so with minute units the longest interval a
        /// slot can express is 255 minutes, a little over four hours. Assigning an int of 256 needs
        /// an explicit cast and wraps to 0 in an unchecked context, or throws in a checked one.
        /// </summary>
        private byte mBackupCycle1;
        private string mBackupFileType1;
        private string mNoBackupFileType1;
        private string mNoBackupSubFolderName1;
        private bool mIsStopAutoBackup;
        private string mParameterCheckResult1;
        /// <summary>
        /// A date that was never assigned reads as DateTime.MinValue, which a reader cannot tell
        /// apart from an explicit assignment of that same value.
        /// </summary>
        private System.DateTime mLastBackckSuccess1;
        private System.DateTime mStartBackupTime1;
        private string mLastRunResult1;
        private bool mEableSyncBackup2;
        private byte mBackupCycle2;
        private string mBackupFileType2;
        private string mNoBackupFileType2;
        private string mNoBackupSubFolderName2;
        private string mParameterCheckResult2;
        private System.DateTime mLastBackckSuccess2;
        private System.DateTime mStartBackupTime2;
        private string mLastRunResult2;
        private bool mEableSyncBackup3;
        private byte mBackupCycle3;
        private string mBackupFileType3;
        private string mNoBackupFileType3;
        private string mNoBackupSubFolderName3;
        private string mParameterCheckResult3;
        private System.DateTime mLastBackckSuccess3;
        private System.DateTime mStartBackupTime3;
        private string mLastRunResult3;
        /// <summary>
        /// Nothing in this class refreshes this value when other properties change, so callers must
        /// set it themselves for the running check to see a current time.
        /// </summary>
        private System.DateTime mModifyDate;
        private string mS1;
        private string mS2;
        private string mS3;
        private string mS4;
        private string mS5;

        public int RID { get => mRID; set => mRID = value; }

        public string BackupName { get => mBackupName; set => mBackupName = value; }

        public string SourceFolder { get => mSourceFolder; set => mSourceFolder = value; }

        public string StoreFolder { get => mStoreFolder; set => mStoreFolder = value; }

        public bool EableSyncBackup1 { get => mEableSyncBackup1;set => mEableSyncBackup1 = value; }

        /// <summary>
        /// 单位Minute，且大于等于间隔时间后的开始执行
        /// </summary>
        public byte BackupCycle1 { get => mBackupCycle1; set => mBackupCycle1 = value; }

        /// <summary>
        /// The file type and excluded folder settings are kept as single strings exactly as
        /// assigned; this class does not split, trim or normalise them.
        /// </summary>
        public string BackupFileType1 { get => mBackupFileType1; set => mBackupFileType1 = value; }

        public string NoBackupFileType1 { get => mNoBackupFileType1; set => mNoBackupFileType1 = value; }

        public string NoBackupSubFolderName1 { get => mNoBackupSubFolderName1; set => mNoBackupSubFolderName1 = value; }

        /// <summary>
        /// 停止自动备份
        /// </summary>
        public bool IsStopAutoBackup { get => mIsStopAutoBackup; set => mIsStopAutoBackup = value; }

        public string ParameterCheckResult1 { get => mParameterCheckResult1; set => mParameterCheckResult1 = value; }

        public System.DateTime LastBackckSuccess1 { get => mLastBackckSuccess1; set => mLastBackckSuccess1 = value; }

        /// <summary>
        /// 记录执行备份器运行状态的开始状态
        /// </summary>
        public System.DateTime StartBackupTime1 { get => mStartBackupTime1; set => mStartBackupTime1 = value; }

        public string LastRunResult1 { get => mLastRunResult1; set => mLastRunResult1 = value; }

        public bool EableSyncBackup2 { get => mEableSyncBackup2; set => mEableSyncBackup2 = value; }

        /// <summary>
        /// 单位Minute，且大于等于间隔时间后的开始执行
        /// </summary>
        public byte BackupCycle2 { get => mBackupCycle2; set => mBackupCycle2 = value; }

        public string BackupFileType2 { get => mBackupFileType2; set => mBackupFileType2 = value; }

        public string NoBackupFileType2 { get => mNoBackupFileType2; set => mNoBackupFileType2 = value; }

        public string NoBackupSubFolderName2 { get => mNoBackupSubFolderName2; set => mNoBackupSubFolderName2 = value; }

        public string ParameterCheckResult2 { get => mParameterCheckResult2; set => mParameterCheckResult2 = value; }

        public System.DateTime LastBackckSuccess2 { get => mLastBackckSuccess2; set => mLastBackckSuccess2 = value; }

        /// <summary>
        /// 记录执行备份器运行状态的开始状态
        /// </summary>
        public System.DateTime StartBackupTime2 { get => mStartBackupTime2; set => mStartBackupTime2 = value; }

        public string LastRunResult2 { get => mLastRunResult2; set => mLastRunResult2 = value; }

        public bool EableSyncBackup3 { get => mEableSyncBackup3; set => mEableSyncBackup3 = value; }

        /// <summary>
        /// 单位Minute，且大于等于间隔时间后的开始执行
        /// </summary>
        public byte BackupCycle3 { get => mBackupCycle3; set => mBackupCycle3 = value; }

        public string BackupFileType3 { get => mBackupFileType3; set => mBackupFileType3 = value; }

        public string NoBackupFileType3 { get => mNoBackupFileType3; set => mNoBackupFileType3 = value; }

        public string NoBackupSubFolderName3 { get => mNoBackupSubFolderName3; set => mNoBackupSubFolderName3 = value; }

        public string ParameterCheckResult3 { get => mParameterCheckResult3; set => mParameterCheckResult3 = value; }

        public System.DateTime LastBackckSuccess3 { get => mLastBackckSuccess3; set => mLastBackckSuccess3 = value; }

        /// <summary>
        /// 记录执行备份器运行状态的开始状态
        /// </summary>
        public System.DateTime StartBackupTime3 { get => mStartBackupTime3; set => mStartBackupTime3 = value; }

        public string LastRunResult3 { get => mLastRunResult3; set => mLastRunResult3 = value; }

        /// <summary>
        /// 数据行最后一次的修改时间，用于判断是否在运行
        /// </summary>
        public System.DateTime ModifyDate { get => mModifyDate; set => mModifyDate = value; }

        public string S1 { get => mS1;set => mS1 = value; }

        public string S2 { get => mS2; set => mS2 = value; }

        public string S3 { get => mS3; set => mS3 = value; }

        public string S4 { get => mS4; set => mS4 = value; }

        public string S5 { get => mS5; set => mS5 = value; }

        /// <summary>
        /// The empty constructor assigns nothing, so a new instance has no name or folders and a
        /// zero cycle in every slot until a caller sets them.
        /// </summary>
        public AutoBackupConfigEntity() { }
    }
}
