using System;
using System.Data;
using System.Data.Common;
using MySql.Data.MySqlClient;

namespace Solrerex.CAR.QUAVABEX.MySql
{
	public class tDBVersion_Update
	{
        #region 成员变量

        private MySqlCommand cmdtDBVersion;
        #endregion

        #region 构造函数和析构函数
		public tDBVersion_Update()
		{
            InitDBVersion();
        }
        #endregion

        #region public 公共方法

        public int ChangetDBVersion(MySqlConnection cnntDBVersion, int commandTimeout, DbTransaction transaction, object DBVersion)
        {

            cmdtDBVersion.Connection = cnntDBVersion;
#if(!PocketPC)
            if (transaction != null)
                cmdtDBVersion.Transaction = (MySqlTransaction)transaction;
            if (cmdtDBVersion.CommandTimeout != commandTimeout) cmdtDBVersion.CommandTimeout = commandTimeout;
#endif
            (cmdtDBVersion.Parameters["@DBVersion"]).Value = DBVersion;
            if (System.Data.ConnectionState.Closed == cnntDBVersion.State)
            {
                cnntDBVersion.Open();
            }
            int intRecordsAffected = cmdtDBVersion.ExecuteNonQuery();
            return intRecordsAffected;

        }
        #endregion

        #region private 内部方法   		
		private void InitDBVersion()
		{	
			this.cmdtDBVersion = new MySqlCommand();
            
            this.cmdtDBVersion.CommandType = CommandType.Text;
            
            this.cmdtDBVersion.CommandText = "Update tDBVersion Set DBVersion=@DBVersion";
            
            MySqlParameterCollection cmdtDBVersionParameters = this.cmdtDBVersion.Parameters;

            MySqlParameter strDBVersion	 = new MySqlParameter("@DBVersion", MySqlDbType.String, 5);
            
            cmdtDBVersionParameters.Add(strDBVersion);           

			
		}
		#endregion
	}//End class
}
