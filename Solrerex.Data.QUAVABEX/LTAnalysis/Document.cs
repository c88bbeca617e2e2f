using System;
using Solrerex.Data.Entity.LTAnalysis;

namespace Solrerex.Data.QUAVABEX.LTAnalysis
{
    public class Error
    {
    }

    public class SQLStatement
    {
    }

	/// <summary>
	/// Counterpart of the ESAnalysis manager. It opens its connection at construction and counts
	/// changes to decide whether Close should vacuum.
	/// </summary>
	public class DecsDocFileManager
	{
		#region 成员
		public string mTreeExcelExePath;
		public string mBaseDBPath;
		public string mMainDBTempateFile;
		public string mFilename;
        public string mHashPassword = "";

		private string mDecsFileNamePath;
        private string mThisDocumentHashPassword = "";
		
		internal string mMainDBConnectionString;

		public bool IsPublishVersion = false;
				
		internal object lockObject_Main = new object();
		internal object lockObject_Log = new object();
		#endregion

		/// <summary>
		/// Raised by 1 per EndTransaction() and by 100 per EndTransaction(true). Close(true)
		/// vacuums only above 50, so one flagged change or 51 plain ones suffice.
		/// </summary>
		int ChangeCount = 0;

		public event Action<string> DBChanged;

		private string mMainDB;
		private System.Data.SQLite.SQLiteConnection mSQLiteConnection;
        private bool mIsHaveEncrypt = false;


		#region GetRGUIDHash
		/// <summary>
		/// The input string is rGUID_tRowExcel followed by docID1; swapping the arguments changes
		/// the result.
		/// </summary>
		public static string GetRGUIDHash(string docID1, string rGUID_tRowExcel)
		{
			return Solrerex.EvneVan.Utility.Utility.GetHash_MD5_Unicode_Base64String(rGUID_tRowExcel + docID1);
		}

		#endregion
		
        #region 属性
			public string DecsFullFileName
			{
				get { return mMainDB; }
			}
			
			public string DecsFileName
			{
				get { return mFilename; }
			}
			
			public string DecsFilePath
			{
				get { return mDecsFileNamePath; }
			}

        /// <summary>
        /// mTreeExcelExePath must be set first; the template lives at &lt;exe
        /// path&gt;\Data\Template\main.db.
        /// </summary>
        public void IniDBTempateFile()
        {
            mMainDBTempateFile = System.IO.Path.Combine(mTreeExcelExePath, "Data", "Template", "main.db");
            CreateDBTempateFile(mMainDBTempateFile);
        }

        /// <summary>
        /// 模板文档不存在或旧于同目录的架构脚本（main.sql）时，由该脚本建立。
        /// </summary>
        public static void CreateDBTempateFile(string TempateFile)
        {
            // Nothing is done without main.sql, or when the template is at least as new as the
            // script. For example, a script edited after main.db was written triggers a rebuild.
            string SqlFile = System.IO.Path.ChangeExtension(TempateFile, ".sql");
            if (!System.IO.File.Exists(SqlFile) || (System.IO.File.Exists(TempateFile)
                && System.IO.File.GetLastWriteTimeUtc(TempateFile) >= System.IO.File.GetLastWriteTimeUtc(SqlFile)))
            {
                return;
            }
            // The script runs into a uniquely named scratch file. That file is copied over the
            // template only after the script succeeds, so a failing script leaves the existing
            // template untouched.
            string TempFile = TempateFile + "." + System.Guid.NewGuid().ToString("N");
            // Pooling=false and the using block release the scratch file so it can be copied and
            // deleted.
            using (System.Data.SQLite.SQLiteConnection connection = new System.Data.SQLite.SQLiteConnection("Data Source=" + TempFile + ";Pooling=false;"))
            {
                connection.Open();
                // ExecuteNonQuery runs every statement in the script text.
                System.Data.SQLite.SQLiteCommand sqlitecommand = new System.Data.SQLite.SQLiteCommand(System.IO.File.ReadAllText(SqlFile), connection);
                sqlitecommand.ExecuteNonQuery();
            }
            System.IO.File.Copy(TempFile, TempateFile, true);
            System.IO.File.Delete(TempFile);
        }

		public string DecsFileNamePath
		{
			get { return mDecsFileNamePath; }
		}
        #endregion

        public string DocID1 = "";
        private System.Threading.ReaderWriterLock readerWriterLock = new System.Threading.ReaderWriterLock();
        /// <summary>
        /// Opens the connection at once, so a locked or unreadable file fails here. DefaultTimeout
        /// is in seconds. UpdateDB runs before any caller can set the public path fields.
        /// </summary>
        public DecsDocFileManager(string mainDB, string strSQL0)
        {
            mMainDB = mainDB;
            mFilename = System.IO.Path.GetFileNameWithoutExtension(mainDB);
            mDecsFileNamePath = System.IO.Path.GetDirectoryName(mainDB);

            mMainDBConnectionString = "Data Source=" + mMainDB + ";Pooling=false;";

            mSQLiteConnection = new System.Data.SQLite.SQLiteConnection();
            mSQLiteConnection.ConnectionString = mMainDBConnectionString;
            mSQLiteConnection.DefaultTimeout = 20000;
            mSQLiteConnection.Open();
            LTAnalysisDAL.UpdateDB(this);
        }


        /// <summary>
        /// Vacuums only when asked and ChangeCount is over 50. Once Close completes, the connection
        /// field is null, and every failure is swallowed. The collect, 500 ms pause and second
        /// collect give finalizers time to release the file.
        /// </summary>
        public void Close(bool IsNeedvacuum)
        {
            try
            {
                if (IsNeedvacuum && ChangeCount > 50)
                {
                    ExecuteNonQueryWithTransaction
                    (
                      @"vacuum", mSQLiteConnection
                    );
                }
                System.Data.SQLite.SQLiteConnection.ClearPool(mSQLiteConnection);
                mSQLiteConnection.Close();
                mSQLiteConnection = null;
                System.GC.Collect();
                System.Threading.Thread.Sleep(500);
                System.GC.Collect();
            }
            catch (Exception)
            { }
        }
        public void CloseSQLiteConnection()
        {
        }

        /// <summary>
        /// Opens the connection if it is closed and leaves it open. 300 * 1000 gives a
        /// 300000-second timeout. Errors are swallowed.
        /// </summary>
        static void ExecuteNonQueryWithTransaction(string sql, System.Data.SQLite.SQLiteConnection connection)
        {
            try
            {
                if (connection.State == System.Data.ConnectionState.Closed)
                {
                    connection.Open();
                }
                System.Data.SQLite.SQLiteCommand sqlitecommand = new System.Data.SQLite.SQLiteCommand()
                {
                    Connection = connection,
                    CommandType = System.Data.CommandType.Text,
                    CommandText = sql,
                    CommandTimeout = 300 * 1000,

                };

                sqlitecommand.ExecuteNonQuery();
            }
            catch (Exception)
            {
            }
        }




        public static System.Data.DataTable ExcuteTableSql(System.Data.SQLite.SQLiteConnection connection, string sql)
        {
            System.Data.SQLite.SQLiteDataAdapter sqliteda = new System.Data.SQLite.SQLiteDataAdapter();
            System.Data.SQLite.SQLiteCommand sqlitecommand = new System.Data.SQLite.SQLiteCommand();
            sqlitecommand.Connection = connection;//构造SQLiteCommand
            sqlitecommand.CommandType = System.Data.CommandType.Text;//SQLiteCommand执行类型
            sqlitecommand.CommandText = sql;
            sqliteda.SelectCommand = sqlitecommand;
            System.Data.DataTable dt = new System.Data.DataTable();
            sqliteda.Fill(dt);
            return dt;
        }
        /// <summary>
        /// Uses the shared connection from GetNewDbConnection.
        /// </summary>
        public System.Data.DataTable ExcuteTableSql(string sql)
        {
            System.Data.SQLite.SQLiteConnection connection = GetNewDbConnection();
            System.Data.SQLite.SQLiteDataAdapter sqliteda = new System.Data.SQLite.SQLiteDataAdapter();
            System.Data.SQLite.SQLiteCommand sqlitecommand = new System.Data.SQLite.SQLiteCommand();
            sqlitecommand.Connection = connection;//构造SQLiteCommand
            sqlitecommand.CommandType = System.Data.CommandType.Text;//SQLiteCommand执行类型
            sqlitecommand.CommandText = sql;
            sqliteda.SelectCommand = sqlitecommand;
            System.Data.DataTable dt = new System.Data.DataTable();
            sqliteda.Fill(dt);
            return dt;
        }


        ~DecsDocFileManager()
        {
        }

		#region 安全性
		
		public bool TestIsReadDBOK()
		{
			bool ret = LTAnalysisDAL.TestIsReadDBOK(this);
			return ret;
		}
		
		/// <summary>
		/// Only a non-empty cached password is tried. On a passing read test it becomes this
		/// document's password.
		/// </summary>
		public bool TestCachedPassword()
		{
			bool ret = false;
			if (mHashPassword != "")
			{
				ChangeDBConnectionStringForTest(true);
				if (LTAnalysisDAL.TestIsReadDBOK(this))
				{
					mThisDocumentHashPassword = mHashPassword;
					ret = true;
				}
			}
			return ret;
		}
		
		public bool TestNewPassword(string Password)
		{
			bool ret = false;
			return ret;
		}
		
		/// <summary>
		/// NewPassword is replaced by the GetPassword result. That value becomes the held password
		/// once the change call succeeds.
		/// </summary>
		public bool ChangeEncrypt(string OldPassword, string NewPassword)
		{
			string OldHashPassword = LTAnalysisDAL.GetPassword(OldPassword);
			if (IsCheckPasswordOK(OldHashPassword))
			{
				NewPassword = LTAnalysisDAL.GetPassword(NewPassword);
				bool OK = LTAnalysisDAL.ChangeEncrypt(this, NewPassword);
				if (OK)
				{
					mThisDocumentHashPassword = NewPassword;
					ChangeDBConnectionStringForTest(true);
					OK = TestIsReadDBOK();
					if (OK)
					{
						IsHaveEncrypt = true;
					}
				}
				return OK;
			}
			return false;
		}
		
		public bool RemoveEncrypt(string OldPassword)
		{
			string OldHashPassword = LTAnalysisDAL.GetPassword(OldPassword);
			if (IsCheckPasswordOK(OldHashPassword))
			{
				bool OK = LTAnalysisDAL.RemoveEncrypt(this);
				if (OK)
				{
					ChangeDBConnectionStringForTest(false);
					OK = TestIsReadDBOK();
					if (OK)
					{
						IsHaveEncrypt = false;
					}
				}
				return OK;
			}
			return false;
		}
		
		private bool IsCheckPasswordOK(string OldHashPassword)
		{
			// No held password means any old password is accepted.
			if (mThisDocumentHashPassword == "")
			{
				return true;
			}
			else
			{
				if (mThisDocumentHashPassword == OldHashPassword)
				{
					return true;
				}
				return false;
			}
		}		

		#endregion

        /// <summary>
        /// 启动并发锁
        /// </summary>
        /// <param name="BusyTimeout">超时毫秒数，如果指定 0，则测试 ReaderWriterLock 的状态并立即返回。</param>
        public void BeginTransaction(int BusyTimeout)
        {
            // AcquireWriterLock throws ApplicationException on timeout. Must be paired with
            // EndTransaction, whose ReleaseLock drops all nested holds of the thread at once.
            readerWriterLock.AcquireWriterLock(BusyTimeout);
        }

        public void EndTransaction()
        {
            EndTransaction(false);
        }

        /// <summary>
        /// A flagged change adds 100 so it alone passes the vacuum threshold of 50. DBChanged fires
        /// after the lock is released.
        /// </summary>
        public void EndTransaction(bool IsNeedvacuum)
        {
            readerWriterLock.ReleaseLock();
           
            if (IsNeedvacuum)
            {
                ChangeCount += 100;
            }
            else
            {
                ChangeCount++;
            }
            if (DBChanged != null)
            {
                DBChanged(mMainDB);
            }
        }

		/// <summary>
		/// Same shared connection every time; null once Close has completed.
		/// </summary>
		public System.Data.SQLite.SQLiteConnection GetNewDbConnection()
		{
			return mSQLiteConnection;
        }
	
		public bool IsHaveEncrypt
		{
			set { 
				 return;
			}
		}

		private void ChangeDBConnectionStringForTest(bool IsHaveEncrypt)
		{
		}
		
		public string ThisDocumentHashPassword
		{
			set { 
				mThisDocumentHashPassword = value;
			}
		}
		
		#region 文件路径
		
		/// <summary>
		/// Same layout as in the ESAnalysis manager: mBaseDBPath\last char\second-to-last char\all
		/// but the last two, for IDs of 10 or more characters.
		/// </summary>
		private string GetDecsDocumentPath(string DocGUID)
		{
			int GUIDLength = DocGUID.Length;
			if (GUIDLength < 10)
			{
				throw new Exception("OpenID：" + DocGUID + "位数小于10异常");
			}
			string DocFilePath = mBaseDBPath;
			if (!System.IO.Directory.Exists(DocFilePath))
			{
				System.IO.Directory.CreateDirectory(DocFilePath);
			}
			string DocIDFirstName = DocGUID.Substring(GUIDLength - 1, 1);
			string DocIDSecond = DocGUID.Substring(GUIDLength - 2, 1);
			string DocIDLeft = DocGUID.Substring(0, GUIDLength - 2);
			DocFilePath = DocFilePath + "\\" + DocIDFirstName;
			if (!System.IO.Directory.Exists(DocFilePath))
			{
				System.IO.Directory.CreateDirectory(DocFilePath);
			}
			DocFilePath = DocFilePath + "\\" + DocIDSecond;
			if (!System.IO.Directory.Exists(DocFilePath))
			{
				System.IO.Directory.CreateDirectory(DocFilePath);
			}
			DocFilePath = DocFilePath + "\\" + DocIDLeft;
			if (!System.IO.Directory.Exists(DocFilePath))
			{
				System.IO.Directory.CreateDirectory(DocFilePath);
			}
			return DocFilePath;
		}
		
		#endregion
		
		#region 文件夹同步
		
		public void SyncDecsDocument(string SourceDocGUID, string TargetDocGUID)
		{
			string SourceDocPath = GetDecsDocumentPath(SourceDocGUID);
			string TargetDocPath = GetDecsDocumentPath(TargetDocGUID);
			CopyFiles(SourceDocPath, TargetDocPath);
		}
		
		static void CopyFiles(string soureFoder, string targetFoder)
		{
			string[] files = System.IO.Directory.GetFiles(soureFoder);    // 得到文件名数组
			string FoderName;
			foreach (string item in files)
			{
				FoderName = targetFoder + "\\" + System.IO.Path.GetFileName(item);
				// Throws IOException on an existing target file; earlier copies stay.
				System.IO.File.Copy(item, FoderName, false);
			}
		}
		
		/// <summary>
		/// Copies only files not yet in the target folder.
		/// </summary>
		static void CopySubFolder(string soureFoder, string targetFoder)
		{
			System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(soureFoder);
			string subTargetFoder;
			foreach (System.IO.FileInfo fsinfo in di.GetFiles())
			{
				subTargetFoder = targetFoder + "\\" + fsinfo.Name;
				string fullname = fsinfo.FullName;
				if (!System.IO.File.Exists(subTargetFoder))
				{
					System.IO.File.Copy(fullname, subTargetFoder);
				}
			}
		}
		#endregion  

	}

}
