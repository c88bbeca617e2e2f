/*
 * Wraps one SQLite document database, the main file whose path is passed to the constructor,
 * behind a single connection that is built there and shared by every caller of GetNewDbConnection.
 * Password changes hash the supplied old password with ESAnalysisDAL.GetPassword and check it
 * against the cached document hash before ESAnalysisDAL rewrites the database; each change is then
 * confirmed with a read test. BeginTransaction and EndTransaction must be called as a pair on one
 * thread; they hold a writer lock and raise DBChanged after it is released. Document IDs map to
 * nested folders under mBaseDBPath, and files are copied between two such folders.
 */
using Solrerex.EvneVan.Utility;
using System;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.IO;
using System.Threading;

namespace Solrerex.Data.QUAVABEX.ESAnalysis
{
    public class DecsDocFileManager
    {

        /// <summary>
        /// mTreeExcelExePath must be set first, because Path.Combine throws ArgumentNullException
        /// on a null part; the combined Data\Template\main.db path is stored and then passed to the
        /// LTAnalysis helper of the same name.
        /// </summary>
        public void IniDBTempateFile()
        {
            mMainDBTempateFile = Path.Combine(mTreeExcelExePath, "Data", "Template", "main.db");
            Solrerex.Data.QUAVABEX.LTAnalysis.DecsDocFileManager.CreateDBTempateFile(mMainDBTempateFile);
            
        }

        /// <summary>
        /// Raised only by EndTransaction with the main database path, after the writer lock has
        /// been released, so handlers run without holding it.
        /// </summary>
        public event Action<string> DBChanged;


        public string mTreeExcelExePath;                                  //TreeExcel.exe路径
        public string mBaseDBPath;                              //基础数据文档的路径
        public string mMainDBTempateFile;                                  //总的数据库模板文件名
        public string mFilename;                                            //文档路径（相对路径，包含主文档名称如：\2013\05\23\xxx.decs）
        public string mDecsFileName;                                         //有主文档名称解密得到的decs文档主文档名称
        public string mRelativePath;                                        //由主文档名称解密得到的decs文档主文档名称的相对路径
        internal string mMainDBConnectionString;                            //慧析主文档连接字符串
        private string mMainDB;                                             //慧析主文档路径
        private string mDecsFileNamePath;                                   //主文档所在文件夹路径
        private bool mIsHaveEncrypt;                                        //主文档是否加密
        /// <summary>
        /// TestCachedPassword tries this value only when it is non-empty and copies it into
        /// mThisDocumentHashPassword when the read test passes.
        /// </summary>
        public string mHashPassword = "";                                   //缓存的数据库打开密码
        /// <summary>
        /// IsCheckPasswordOK treats an empty value as an unencrypted document and accepts any old
        /// password.
        /// </summary>
        private string mThisDocumentHashPassword = "";                      //本文档的数据库打开密码oldHashPassword
        /// <summary>
        /// Used only by BeginTransaction and EndTransaction in this class.
        /// </summary>
        private ReaderWriterLock readerWriterLock = new ReaderWriterLock(); //读写锁
        /// <summary>
        /// For example, mainDB "C:\data\x.decs" gives mDecsFileNamePath "C:\data" and the
        /// connection string "Data Source=C:\data\x.decs;Pooling=false;". The connection is not
        /// opened here, and ESAnalysisDAL.UpdateDB runs last so it sees these fields already set.
        /// </summary>
        public DecsDocFileManager(string mainDB)
        {
            mMainDB = mainDB;
            mDecsFileNamePath = System.IO.Path.GetDirectoryName(mainDB);
            mMainDBConnectionString = "Data Source=" + mMainDB + ";Pooling=false;";
            mSQLiteConnection = new SQLiteConnection();
            mSQLiteConnection.ConnectionString = mMainDBConnectionString;
            mSQLiteConnection.DefaultTimeout = 2000;
            ESAnalysisDAL.UpdateDB(this);


        }

        public string DecsFileNamePath
        {
            get { return mDecsFileNamePath; }
        }

        internal object lockObject_Main = new object();
        internal object lockObject_Log = new object();
        /// <summary>
        /// The only connection this instance creates; GetNewDbConnection hands out this same object
        /// rather than a new one.
        /// </summary>
        private SQLiteConnection mSQLiteConnection;



        /// <summary>
        /// The statement must run while the connection still exists, so it comes before ClearPool,
        /// Close and Dispose. Any exception in these steps is caught and discarded, so Close always
        /// returns normally, and the disposed connection must not be used afterwards.
        /// </summary>
        public void Close()
        {
            try
            {
                ExecuteNonQueryWithTransaction("PRAGMA VACUUM;", mSQLiteConnection);
                SQLiteConnection.ClearPool(mSQLiteConnection);
                mSQLiteConnection.Close();
                mSQLiteConnection.Dispose();
                GC.Collect();
            }
            catch (Exception)
            {
            }

        }


        /// <summary>
        /// 执行sql语句
        /// </summary>
        /// <param name="sql">脚本语句</param>
        private static void ExecuteNonQueryWithTransaction(string sql, SQLiteConnection connection)
        {


            // A failed Open or a failed statement is caught and dropped, so the caller gets no
            // signal that nothing ran; CommandTimeout is set to 1000.
            try
            {

                // Only the Closed state triggers Open, and the connection is left open afterwards;
                // an already open connection is reused as it is.
                if (connection.State == System.Data.ConnectionState.Closed)
                {
                    connection.Open();                    
                }
                SQLiteCommand cmd = new SQLiteCommand();
                cmd.Connection = connection;
                cmd.CommandType = System.Data.CommandType.Text;
                cmd.CommandText = sql;
                cmd.CommandTimeout = 1000;
                cmd.ExecuteNonQuery();

            }
            catch (Exception)
            {
            }


        }








       

        /// <summary>
        /// 查询语句
        /// </summary>
        /// <param name="connection">数据库</param>
        /// <param name="sql">sql语句</param>
        /// <returns>查询结果</returns>
        public static DataTable ExcuteTableSql(SQLiteConnection connection, string sql)
        {
            // The connection is not opened here: DbDataAdapter.Fill opens a closed connection and
            // closes it again itself. Unlike ExecuteNonQueryWithTransaction, errors propagate to
            // the caller, and a query with no matching rows returns a table that has columns but
            // no rows.
            SQLiteDataAdapter sda = new SQLiteDataAdapter();
            SQLiteCommand cmd = new SQLiteCommand();
            cmd.Connection = connection;
            cmd.CommandType = System.Data.CommandType.Text;
            cmd.CommandText = sql;
            sda.SelectCommand = cmd;
            DataTable dt = new DataTable();
            sda.Fill(dt);
            return dt;
        }

        /// <summary>
        /// 测试数据是否可读取
        /// </summary>
        /// <returns></returns>
        public bool TestIsReadDBOK()
        {
            return ESAnalysisDAL.TestIsReadDBOK(this);
        }

       

        ~DecsDocFileManager()
        {

        }

        /// <summary>
        /// 用缓存的数据库打开密码测试是否相符，相符则更改
        /// </summary>
        public bool TestCachedPassword()
        {
            // With an empty cache it returns false without touching the database. On success,
            // later IsCheckPasswordOK calls compare against the cached hash.
            bool mIsPasswordOK = false;
            if (this.mHashPassword != "")
            {
                ChangeDBConnectionStringForTest(true);
                if(ESAnalysisDAL.TestIsReadDBOK(this))
                {
                    mThisDocumentHashPassword = mHashPassword;
                    mIsPasswordOK = true;

                }
            }
            return mIsPasswordOK;

        }

        /// <summary>
        /// 测试输入的密码是否正确
        /// </summary>
        /// <param name="Password">解密后的密码</param>
        public bool TestNewPassword(string Password)
        {
            bool mTestNewPasswordOK = false;
           
            return mTestNewPasswordOK;
        }



        /// <summary>
        /// 更改文档的加密算法
        /// </summary>
        /// <param name="OldPassword">解密后的老密码</param>
        /// <param name="NewPassword">解密后的新密码</param>
        /// <returns></returns>
        public bool ChangeEncrypt(string OldPassword, string NewPassword)
        {
            
            // The old password is hashed in the same way as the stored value, so the two hashes
            // can be compared directly.
            string OldHashPassword = ESAnalysisDAL.GetPassword(OldPassword);
            if (IsCheckPasswordOK(OldHashPassword))
            {
                string mNewHashPassword = ESAnalysisDAL.GetPassword(NewPassword);
                bool mChangeOk = ESAnalysisDAL.ChangeEncrypt(this, mNewHashPassword);
                if (mChangeOk)
                {
                    // The new hash is stored before the read test and stays stored even if that
                    // test fails.
                    this.mThisDocumentHashPassword = mNewHashPassword;
                    ChangeDBConnectionStringForTest(true);

                    mChangeOk = this.TestIsReadDBOK();
                    if (mChangeOk)
                    {
                        this.IsHaveEncrypt = true;                      
                    }
                }
                return mChangeOk;
            }
            else
            {                
                return false;
            }

        }

        /// <summary>
        /// 去除文档的加密算法
        /// </summary>
        /// <param name="OldPassword">解密后的老密码</param>
        /// <returns></returns>
        public bool RemoveEncrypt(string OldPassword)
        {
            // The same check as in ChangeEncrypt, so an unencrypted document accepts any old
            // password here too.
            string OldHashPassword = ESAnalysisDAL.GetPassword(OldPassword);
            if (IsCheckPasswordOK(OldHashPassword))
            {
                bool mChangeOk = ESAnalysisDAL.RemoveEncrypt(this);
                if (mChangeOk)
                {
                    this.ChangeDBConnectionStringForTest(false);
                    mChangeOk = this.TestIsReadDBOK();
                    if (mChangeOk)
                    {
                        this.IsHaveEncrypt = false;
                    }
                }
                return mChangeOk;
            }
            else
            {               
                return false;
            }
        }





        /// <summary>
        /// 测试文档修改密码是否和本文档的当前密码一致
        /// </summary>
        /// <param name="OldHashPassword"></param>
        /// <returns></returns>
        private bool  IsCheckPasswordOK(string OldHashPassword)
        {
            //主文档没加密获得的数据为空字符串
            if (mThisDocumentHashPassword == "")
            {
                // Example: with a current hash "" any input passes; with "abc", only an
                // OldHashPassword of "abc" passes.
                return true;
            }
            else
            {                
                return mThisDocumentHashPassword == OldHashPassword;
            }
        }


        public void BeginTransaction(int millisecondsTimeout)
        {
            // AcquireWriterLock throws ApplicationException when the timeout in milliseconds runs
            // out, and then EndTransaction must not be called. ReaderWriterLock is thread-affine,
            // so the release has to come from the same thread.
            readerWriterLock.AcquireWriterLock(millisecondsTimeout);
        }
        public void EndTransaction()
        {
            // ReleaseLock frees the lock whatever the nesting count, so nested BeginTransaction
            // calls are all released by one EndTransaction.
            readerWriterLock.ReleaseLock();
            if (DBChanged != null)
            {
                DBChanged(mMainDB);
            }
        }



        /// <summary>
        /// 获得数据库连接句柄
        /// </summary>
        /// <returns>数据库连接句柄</returns>
        public SQLiteConnection GetNewDbConnection()
        {

            return mSQLiteConnection;
        }

        /// <summary>
        /// 设置数据文档是否加密
        /// </summary>
        public bool IsHaveEncrypt
        {
            set { }
        }

 
        /// <summary>
        /// 修改数据库连接字符串前
        /// </summary>
        /// <param name="IsHaveEncrypt">是否加密</param>
        private void ChangeDBConnectionStringForTest(bool IsHaveEncrypt)
        {
            
          

        }

        /// <summary>
        /// 设置打开数据文档的密码
        /// </summary>
        public string ThisDocumentHashPassword
        {
            set
            {
                mThisDocumentHashPassword = value;

            }

        }

     



        /// <summary>
        /// 取得存放的decs文档的路径.
        /// </summary>
        /// <returns>存放当前开decs文档的路径</returns>
        private string GetDecsDocumentPath(string DocGUID)
        {
            // Document IDs shorter than 10 characters are rejected before any directory is
            // created.
            int len = DocGUID.Length;
            if (len < 10)
            {
                throw new Exception("OpenID：" + DocGUID + "位数小于10异常");
            }
            string BaseDataPath = mBaseDBPath;

            // mBaseDBPath must be set: Directory.Exists(null) returns false, and
            // CreateDirectory(null) then throws ArgumentNullException.
            if (!Directory.Exists(BaseDataPath))
            {
                Directory.CreateDirectory(BaseDataPath);
            }

            string lastChar = DocGUID.Substring(len - 1, 1);//年最后一位
            string secondChar = DocGUID.Substring(len - 2, 1);//月第二一位
            // Example: the ID "ABCDEFGHIJ" gives lastChar "J", secondChar "I" and ymdFolder
            // "ABCDEFGH", so the result is base\J\I\ABCDEFGH.
            string ymdFolder = DocGUID.Substring(0, len - 2);

            BaseDataPath = BaseDataPath + "\\" + lastChar;
            if (!Directory.Exists(BaseDataPath))
            {
                Directory.CreateDirectory(BaseDataPath);
            }
            BaseDataPath = BaseDataPath + "\\" + secondChar;
            if (!Directory.Exists(BaseDataPath))
            {
                Directory.CreateDirectory(BaseDataPath);
            }
            BaseDataPath = BaseDataPath + "\\" + ymdFolder;
            if (!Directory.Exists(BaseDataPath))
            {
                Directory.CreateDirectory(BaseDataPath);
            }
            // Every level is created on the way, so the returned folder always exists even for an
            // ID that has never been used.
            return BaseDataPath;
        }

       /// <summary>
        /// 转移文档
       /// </summary>
       /// <param name="SourceDocGUID"></param>
       /// <param name="TargetDocGUID"></param>
        public void SyncDecsDocument(string SourceDocGUID,string TargetDocGUID)
        {
            // Both folders are resolved and created before any copy, so an invalid target ID
            // throws before anything is copied.
            string mSourceFolder=this.GetDecsDocumentPath(SourceDocGUID);
            string mTargetFolder=this.GetDecsDocumentPath(TargetDocGUID);
            CopyFiles(mSourceFolder, mTargetFolder);

        }

        /// <summary>
        /// 拷贝目录下的所有文件
        /// </summary>
        /// <param name="soureFoder">源文件夹</param>
        /// <param name="targetFoder">目标文件夹（非子文件夹）</param>
        private static void CopyFiles(string soureFoder, string targetFoder)
        {
            string targetFile;
            // Only the top-level files are copied; subfolders and their contents are left out.
            string[] files = System.IO.Directory.GetFiles(soureFoder);
            foreach (string file in files)
            {
                targetFile = targetFoder + "\\" + Path.GetFileName(file);
                // With overwrite false, an existing target file raises IOException and stops the
                // loop, and the files already copied stay in place.
                System.IO.File.Copy(file, targetFile, false);

            }


        }

        /// <summary>
        /// 拷贝副本子文件目录下的所有文件
        /// </summary>
        /// <param name="soureFoder">源文件夹</param>
        /// <param name="targetFoder">目标文件夹（子文件夹）</param>
        private static void CopySubFolder(string soureFoder, string targetFoder)
        {
            System.IO.DirectoryInfo sourceDirectory = new System.IO.DirectoryInfo(soureFoder);
            System.IO.FileInfo[] subfiles = sourceDirectory.GetFiles();
            foreach (System.IO.FileInfo file in subfiles)
            {
                string tempName = targetFoder + "\\" + file.Name;
                string SourceFile = file.FullName;
                // Unlike CopyFiles, an existing target name is skipped instead of raising an
                // error; the target folder must already exist.
                if (!System.IO.File.Exists(tempName))
                {
                    System.IO.File.Copy(SourceFile, tempName);
                }

            }
        }
    }
}
