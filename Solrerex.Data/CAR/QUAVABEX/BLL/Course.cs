/*
 * Inserts one row into tCRecitations from an entity's Recitation, CreateDate and ModifyDate
 * values. The two methods are near-identical and differ only in whether the connection and
 * transaction are held as MySQL-specific types or as base DbConnection/DbTransaction types. Each
 * method takes a fresh, unopened connection from CARDAL.GetNewDbConnection, so
 * CARDAL.ConnectionString must be set first. It then builds a parameterised command, opens the
 * connection only if it is closed, and runs the insert. The connection is closed in finally on
 * success and failure alike, and any exception is kept and rethrown afterwards, so callers get
 * either the affected-row count or the exception.
 */
using System;
using System.Data;
using System.Data.Common;
using Solrerex.Data.Entity.CAR;

using Solrerex.CAR.QUAVABEX.MySql;
using MySql.Data.MySqlClient;

namespace Solrerex.CAR.QUAVABEX.BLL
{
    public class Course
    {

		/// <summary>
		/// Insert所有字段
		/// <param name="cRecitationEntity">cRecitation対象</param>
		/// </summary>
		public static int tCRecitationsAdd(CRecitationEntity cRecitationEntity)
		{
			// Holds any exception from the try block so it is rethrown only after finally has
			// closed the connection.
			Exception excep=null;
			// Replaced by the driver's affected-row count on success; if the insert throws, this
			// value is never returned.
			Int32 functionReturnValue = -1;

			// A new connection object for each call, closed in finally, so no connection is shared
			// between calls.
			MySqlConnection cnntCRecitations = CARDAL.GetNewDbConnection();
		    // Timeout in seconds, written to the command only when the command's own value
		    // differs.
		    int commandTimeout = 30;
		    MySqlTransaction transaction =  null;

			try
            {
				MySqlCommand cmdCRecitations;
				cmdCRecitations = new MySqlCommand();
			            
				cmdCRecitations.CommandType = CommandType.Text;
			            
				// Values go through named parameters rather than being pasted into the SQL, so the
				// Recitation text is sent as data.
				cmdCRecitations.CommandText = "Insert into tCRecitations(Recitation,CreateDate,ModifyDate) Values (@Recitation,@CreateDate,@ModifyDate)";
			            
				MySqlParameterCollection cmdCRecitationsParameters = cmdCRecitations.Parameters;

				// Each parameter name must match an @ placeholder in CommandText exactly, or the
				// insert fails.
				MySqlParameter strRecitation	= new MySqlParameter("@Recitation", MySqlDbType.String);
				strRecitation.Value = cRecitationEntity.Recitation;
				cmdCRecitationsParameters.Add(strRecitation);           

				// The dates are typed DateTime so the driver sends them as date values, not as
				// text.
				MySqlParameter strCreateDate	= new MySqlParameter("@CreateDate", MySqlDbType.DateTime);
				strCreateDate.Value = cRecitationEntity.CreateDate;
				cmdCRecitationsParameters.Add(strCreateDate);           

				MySqlParameter strModifyDate	= new MySqlParameter("@ModifyDate", MySqlDbType.DateTime);
				strModifyDate.Value = cRecitationEntity.ModifyDate;
				cmdCRecitationsParameters.Add(strModifyDate);           

			
				        
			    cmdCRecitations.Connection = cnntCRecitations;
			    // The command joins a transaction only when one is present; otherwise the insert
			    // runs without an explicit transaction.
			    if (transaction != null)
			    cmdCRecitations.Transaction = transaction;
			    if (cmdCRecitations.CommandTimeout != commandTimeout) cmdCRecitations.CommandTimeout = commandTimeout;
			    // Opening only a closed connection lets the same steps work on a connection that
			    // is already open.
			    if (System.Data.ConnectionState.Closed == cnntCRecitations.State)
			    {
			        cnntCRecitations.Open();
			    }
			    int intRecordsAffected = cmdCRecitations.ExecuteNonQuery();
			    functionReturnValue = intRecordsAffected;

			}
            catch (System.Exception ex)
            {
				excep = ex;
                // A rollback is attempted only while the transaction still reports a connection.
                if (transaction != null)
                {
                    if (transaction.Connection != null)
                    {
                        transaction.Rollback();
                    }
                }
            }
            finally
            {
                // Runs on both paths, so the connection is released before the count is returned
                // or the exception is rethrown.
                cnntCRecitations.Close();
            }

            // Throwing only here, after finally, means the caller receives the exception once
            // cleanup is done.
            if (excep == null)
            {
                return functionReturnValue;
            }
            else
            {
                throw excep;
            }
		}
		
		/// <summary>
		/// Insert所有字段
		/// <param name="cRecitationEntity">cRecitation対象</param>
		/// </summary>
        public static int tCRecitationsAdd2(CRecitationEntity cRecitationEntity)
		{
			Exception excep=null;
			Int32 functionReturnValue = -1;

			// Held as the base DbConnection; the cast below succeeds because GetNewDbConnection
			// returns a MySqlConnection.
			DbConnection cnntCRecitations = CARDAL.GetNewDbConnection();
		    int commandTimeout = 30;
		    DbTransaction transaction =  null;

			try
            {
				MySqlCommand cmdCRecitations;
				cmdCRecitations = new MySqlCommand();
			            
				cmdCRecitations.CommandType = CommandType.Text;
			            
				cmdCRecitations.CommandText = "Insert into tCRecitations(Recitation,CreateDate,ModifyDate) Values (@Recitation,@CreateDate,@ModifyDate)";
			            
				MySqlParameterCollection cmdCRecitationsParameters = cmdCRecitations.Parameters;

				MySqlParameter strRecitation	= new MySqlParameter("@Recitation", MySqlDbType.String);
				strRecitation.Value = cRecitationEntity.Recitation;
				cmdCRecitationsParameters.Add(strRecitation);           

				MySqlParameter strCreateDate	= new MySqlParameter("@CreateDate", MySqlDbType.DateTime);
				strCreateDate.Value = cRecitationEntity.CreateDate;
				cmdCRecitationsParameters.Add(strCreateDate);           

				MySqlParameter strModifyDate	= new MySqlParameter("@ModifyDate", MySqlDbType.DateTime);
				strModifyDate.Value = cRecitationEntity.ModifyDate;
				cmdCRecitationsParameters.Add(strModifyDate);           

			
				// The cast is needed because MySqlCommand.Connection accepts only a
				// MySqlConnection.
				MySqlConnection cnntMyCRecitations = (MySqlConnection)cnntCRecitations;        
		            cmdCRecitations.Connection = cnntMyCRecitations;
		            // The base-typed transaction must be cast to MySqlTransaction before the
		            // command can use it.
		            if (transaction != null)
		            cmdCRecitations.Transaction = (MySqlTransaction)transaction;
		            if (cmdCRecitations.CommandTimeout != commandTimeout) cmdCRecitations.CommandTimeout = commandTimeout;
		            if (System.Data.ConnectionState.Closed == cnntMyCRecitations.State)
		            {
		                cnntMyCRecitations.Open();
		            }
		            int intRecordsAffected = cmdCRecitations.ExecuteNonQuery();
		            functionReturnValue = intRecordsAffected;

			}
            catch (System.Exception ex)
            {
				excep = ex;
                if (transaction != null)
                {
                    if (transaction.Connection != null)
                    {
                        transaction.Rollback();
                    }
                }
            }
            finally
            {
                // Closes through the base reference, which points to the same object as the cast
                // connection above.
                cnntCRecitations.Close();
            }

            if (excep == null)
            {
                return functionReturnValue;
            }
            else
            {
                throw excep;
            }
		}


    }
}
