using System.Data;
using System.Data.Common;
using MySql.Data.MySqlClient;

namespace Solrerex.CAR.QUAVABEX.MySql
{
    public class  tDBVersion_Select
    {

		#region 成员变量		
        private MySqlDataAdapter dtptDBVersion;
        private MySqlCommand cmdtDBVersion;    		
		#endregion


        #region 构造函数和析构函数


        public tDBVersion_Select()
        {
           InitDBVersion();
        }

        ~tDBVersion_Select()
        {
            dtptDBVersion = null;
            cmdtDBVersion = null;
        }
        #endregion

        #region public公共方法

        public DataTable GetData(MySqlConnection cnntDBVersion, int commandTimeout, System.Data.Common.DbTransaction transaction)
        {

            cmdtDBVersion.Connection = cnntDBVersion;
#if(!PocketPC)
            if (cmdtDBVersion.CommandTimeout != commandTimeout) cmdtDBVersion.CommandTimeout = commandTimeout;
#endif
            DataTable dtReturn = new DataTable();
			int intRecordsAffected = dtptDBVersion.Fill(dtReturn);
            return dtReturn;

        }
       #endregion
        
        #region private内部方法    		
		private void  InitDBVersion()
        {
            
            this.cmdtDBVersion = new MySqlCommand();
            this.cmdtDBVersion.CommandType = CommandType.Text;
            this.cmdtDBVersion.CommandText = "select DBVersion From tDBVersion";
            MySqlParameterCollection cmdtDBVersionParameters = this.cmdtDBVersion.Parameters;
            
            this.dtptDBVersion = new MySqlDataAdapter();
            this.dtptDBVersion.SelectCommand = this.cmdtDBVersion;
		}
		
		#endregion
		
    }//End class
}
