/*
 * Runs SQL text against a DB2 database over one connection that the object keeps open between
 * calls. Result rows go either into a flat list of field strings or, as lines, into a file.
 * sql_sql opens the connection on first use and reopens it when the user or restore database
 * changes. It handles BEGIN TRAN, COMMIT and ROLLBACK itself, as control of one client-side
 * transaction. Apart from the login command path, every return passes through fin, directly or via
 * error. Counts and error texts are reported through fields of the shared ii_z_l object; only the
 * status code is returned.
 */
using System;
using System.Collections.Generic;
using IBM.Data.DB2.Core;

/***************************************************************
<<概　要>> Sqlクラス
<<機　能>>
  1.データベースに依存しないようにしています。
  2.DB2版です。
****************************************************************/
public class ii_sql2i_l
{	ii_z_l  sql2_z_p;
	ii_z_mt_l sql2_z_mt_p;
	/// <summary>
	/// 1 while ConnectionDb2_n is open. sql_sql builds a connection string and opens only when this
	/// is 0, and close_v sets it back to 0.
	/// </summary>
	int  sql2_sw_sql;
	/// <summary>
	/// 1 while TransactionDb2_n is active and bound to the command. transaction resets it to 0
	/// whether the commit or rollback succeeded or not.
	/// </summary>
	int  sql2_sw_transaction;
	/// <summary>
	/// Index of the next column to emit for the current row. It is held in a field so the loop in
	/// sql_sql can resume the row on its next pass.
	/// </summary>
	int  sql2_column;
	int  sql2_sw_file;
	private int SQL2_OFF_0 = 0;
	private int SQL2_ON_1 = 1;

	string sql2_user_id_s = "";
	/// <summary>
	/// Restore database remembered from the previous call. It is compared with the shared value to
	/// decide whether the connection must be reopened.
	/// </summary>
	string sql2_restore_db_s = "";
	
	string sql2_out_s;
	string sql2_connection1_s = "";
	string sql2_connection2_s = "";

	/// <summary>
	/// Name of the step in progress. It is prefixed to the message of any non-DB2 exception, so
	/// err_s shows which call failed.
	/// </summary>
	private string exception_s = "";
	private string sql_trace_s = "";

	IBM.Data.DB2.Core.DB2Connection ConnectionDb2_n;

	IBM.Data.DB2.Core.DB2Command CommandDb2_n;

	IBM.Data.DB2.Core.DB2Transaction TransactionDb2_n;

	IBM.Data.DB2.Core.DB2DataReader DataReaderDb2_n;

	ii_write_l sql2_write_n;

	int sql2_rc;

	public ii_sql2i_l( ii_z_l  z_ni, ii_z_mt_l  z_mt_ni )
	{	sql2_z_p = z_ni;
		sql2_z_mt_p = z_mt_ni;
		sql2_write_n = new ii_write_l( sql2_z_p );

		ConnectionDb2_n = new IBM.Data.DB2.Core.DB2Connection();
		if( SQL2_OFF_0 != sql2_sw_sql ) 
		{	this.close_v( sql2_z_p.COMMIT);
		}

		sql2_connection1_s = "Server=" + sql2_z_p.server_name_s + ";";
		// The text after the colon is instance_s, or a fixed default when instance_s is empty. The
		// database name is "I_" plus system_s, and sql_sql appends the restore database directly
		// after it.
		sql2_connection1_s = "Server=" + sql2_z_p.server_name_s + ":" + ( sql2_z_p.e2s_b( sql2_z_p.instance_s, "") ? "50000" : sql2_z_p.instance_s) + ";Database=I_" + sql2_z_p.system_s;
		sql2_connection2_s = ";Connect Timeout=" + sql2_z_p.timeout_connect.ToString() + ";";
		sql2_sw_sql = SQL2_OFF_0;
	}

	/// <summary>
	/// Returns sql2_rc: 0, or SW_ERROR_5 after any failure. The login command path instead returns
	/// what command or command2 returns. With command_si "SQL" the output list is cleared first; a
	/// command starting with "FILE" sends rows to file_si instead of the list.
	/// </summary>
	public int sql_sql( List<string> s_data_ai, string command_si, string user_id_si, string passwd_si, string sql_si, string file_si, string add_si, string encode_si, string login_si )
	{	string value_s;
		int status_line;
		int STATUS_COLUMN_FIRST = 0;
		int STATUS_RUNNING = 1;
		int STATUS_FIELD = 2;
		int column_cnt_sw;
		ii_zz_l  csv_z_p;
	
		sql2_rc = 0;
		sql2_z_p.db_cancel = -1;
		sql2_z_p.db_error_s  = "";		// エラー取り消し
		sql2_z_p.db_i_error_s  = "";		// エラー取り消し

		try
		{	if( sql2_z_p.e2s_b( command_si, "SQL") )
			{	sql2_z_p.clear_s_v( s_data_ai);
			}


			// INotObj.php 3.59 対策
			if( SQL2_OFF_0 != sql2_sw_sql ) 
			{	if( ! sql2_z_p.e2s_b( user_id_si, sql2_user_id_s) ||
			  	  ( ( sql2_z_p.e3c_b( sql2_z_p.db_c, 'I', 'D') &&
			      	  ! sql2_z_p.e2s_b( sql2_z_mt_p.restore_db_s, sql2_restore_db_s)
			    	  )
			  	  )
			  	)
				{	this.close_v(  sql2_z_p.COMMIT, "(CHANGE USER)");
				}
			}

			// The trace copy puts "???" in place of the login part, so the text from password_s is
			// never written to the trace.
			sql_trace_s = sql_si + ( sql2_z_p.e2s_b(login_si, "") ? "" : "???" + add_si);

			sql2_user_id_s = user_id_si;
			// The shared restore_db_s is consumed here: it is copied, then cleared, so it affects
			// only this call. On the next call an empty shared value differs from a nonempty
			// remembered one, and that forces a reconnect.
			if( sql2_z_p.e3c_b( sql2_z_p.db_c, 'I', 'D') )
			{	sql2_restore_db_s = sql2_z_mt_p.restore_db_s;
				sql2_z_mt_p.restore_db_s = "";
			}

			sql2_z_mt_p.trace_v( 0,":sql_sql(" + ( sql2_z_p.e2s_b( sql2_restore_db_s, "" ) ? "" : "[RESTORE_DB=" + sql2_restore_db_s + "]" ) + sql2_user_id_s +  ")" + sql_trace_s );	// database名|user_id
			// With a login value and db_c 'I', the statement is not sent over the connection. It
			// runs as a command together with the password text, and its result is returned
			// without reaching fin.
			if( ! sql2_z_p.e2s_b( login_si, "" ) &&
			    sql2_z_p.e2c_b( sql2_z_p.db_c, 'I' )
			  )
			{	if( 'W' == sql2_z_p.os_c )
				{	return sql2_z_p.command( sql_si + sql2_z_mt_p.password_s( login_si ) + add_si );
				}
				else
				{	sql2_z_p.command( sql_si );
					return sql2_z_p.command2( add_si, sql2_z_mt_p.password_s( login_si ) );
				}
			}

			string connection_s = sql2_connection1_s + sql2_restore_db_s + sql2_connection2_s;
			// Credentials are added only when opening. The open connection, and the command with
			// its timeout set here once, are reused by later calls until close_v.
			if( SQL2_OFF_0 == sql2_sw_sql )
			{	connection_s = connection_s + "User ID=" + sql2_user_id_s + ";Password=" + sql2_z_mt_p.sql_char_s( passwd_si ) + ";";

				exception_s = "ConnectionString";
				ConnectionDb2_n.ConnectionString = connection_s;
				exception_s = "Open()";
				ConnectionDb2_n.Open();
				sql2_sw_sql = SQL2_ON_1;

				exception_s = "CreateComand()";
				CommandDb2_n = ConnectionDb2_n.CreateCommand();
				CommandDb2_n.CommandTimeout = sql2_z_p.timeout_sql;
			}

			if( sql2_z_p.starts_with_b( command_si, "FILE") )
			{	sql2_sw_file = SQL2_ON_1;
				if( ! sql2_write_n.open_b( file_si, add_si, encode_si) )
				{	return error( sql_si);
				}
			}
			else
			{	sql2_sw_file = SQL2_OFF_0;
			}

			string s = sql2_z_p.upper_s( sql_si);
			// Keywords are matched on the upper-cased text. The loop skips spaces after "BEGIN ",
			// so in "begin   tran" the keyword is found at index 8. Any word starting with TRAN,
			// such as TRANSACTION, qualifies, and a BEGIN TRAN while a transaction is already open
			// does nothing.
			if( sql2_z_p.starts_with_b( s, "BEGIN " ) )
			{	int i;
				for( i = 6; sql2_z_p.length( sql_si) > i; i++ )
				{	if( ' ' != sql2_z_p.at_s_c(sql_si, i) ) break;
				}
				if( sql2_z_p.starts_with_b( sql2_z_p.substring2_s(s, i), "TRAN") )
				{	if( sql2_sw_transaction == 0 )
					{	sql2_z_mt_p.trace_v( 0, ":#####(BEGIN TRANSACTION)#####:" );
						exception_s = "BeginTransaction()";
						TransactionDb2_n = ConnectionDb2_n.BeginTransaction();
						CommandDb2_n.Transaction = TransactionDb2_n;
						sql2_sw_transaction = 1;
					}

					return fin();
					
				}
			}

			// The prefix ends in a space, so a bare "COMMIT" or "ROLLBACK" is not caught here and
			// is sent to the database as ordinary SQL.
			if( sql2_z_p.starts_with_b(s, "COMMIT ") )
			{	if( 0 != transaction( sql2_z_p.COMMIT, "") )
				{	return error( sql_si);
				}
				return fin();
			}

			if( sql2_z_p.starts_with_b( s, "ROLLBACK ") )
			{	if( 0 != transaction( sql2_z_p.ROLLBACK, "") )
				{	return error( sql_si);
				}
				return fin();
			}

			sql2_z_p.sql_old_s = sql2_z_p.sql_s;
			sql2_z_p.sql_s = sql_si;
			CommandDb2_n.CommandText = sql_si + ( sql2_z_p.e2s_b( login_si, "") ? "" : sql2_z_mt_p.password_s( login_si) + add_si);
			CommandDb2_n.Connection = ConnectionDb2_n;

			exception_s = "ExecuteReader()";
			DataReaderDb2_n = CommandDb2_n.ExecuteReader();
			sql2_z_p.db_record_cnt = sql2_z_p.db_column_cnt = sql2_z_p.db_affected_cnt = 0 ;
			sql2_z_p.db_error_s  = "";		// エラー取り消し
			sql2_z_p.db_i_error_s  = "";		// エラー取り消し
			status_line = STATUS_COLUMN_FIRST;
			sql2_z_p.db_column_cnt = 0;
			column_cnt_sw = 0;
			// status_line drives the loop. COLUMN_FIRST reads result-set metadata, RUNNING reads
			// the next row, and FIELD emits the next column. Example with 2 columns and 1 row:
			// metadata, Read, field 0, field 1, column 2 switches back to RUNNING, Read fails,
			// NextResult fails, and the loop breaks.
			for(;;)
			{	if( STATUS_COLUMN_FIRST >= status_line )
				{	sql2_z_p.db_column_cnt = DataReaderDb2_n.FieldCount;
					// Each later result set must have the column count of the first set that had
					// columns; a mismatch ends the call with an error.
					if( 0 == column_cnt_sw )
					{	column_cnt_sw = sql2_z_p.db_column_cnt;
					}
					else if( column_cnt_sw != sql2_z_p.db_column_cnt )
					{	sql2_z_p.err_s = "column count error (" + sql2_z_p.to_i_s( column_cnt_sw) + "!=" + sql2_z_p.to_i_s( sql2_z_p.db_column_cnt) + ")";
						return error( sql_si);
					}
					exception_s = "getGetName(...)";

					sql2_z_p.db_cancel = -1;
					// db_cancel ends as the index of the last column named Z_CANCEL in any letter
					// case, or -1 when there is none.
					for( int i = 0; i < sql2_z_p.db_column_cnt; i++ )
					{	if( sql2_z_p.e2s_b( sql2_z_p.upper_s( DataReaderDb2_n.GetName( i )), "Z_CANCEL"))
						{	sql2_z_p.db_cancel = i;
						}
					}

					// A negative RecordsAffected adds 0, so the total sums only the nonnegative
					// counts across result sets.
					sql2_z_p.db_affected_cnt = sql2_z_p.db_affected_cnt + ( 0 > DataReaderDb2_n.RecordsAffected ? 0 : DataReaderDb2_n.RecordsAffected );
				}

				exception_s = "Read()";
				if( STATUS_RUNNING >= status_line ) 
				{	if( 0 != sql2_z_p.sql_limit && sql2_z_p.sql_limit <= sql2_z_p.db_record_cnt)
					{	return fin();
					}

					if( ! DataReaderDb2_n.Read() ) 
					{	exception_s = "NextResult()";
						if( DataReaderDb2_n.NextResult() ) 
						{	status_line = STATUS_COLUMN_FIRST;
							continue;
						}
						break;
					}

					sql2_z_p.db_record_cnt++;
					sql2_column = 0;
					sql2_out_s = "";
				}

				if( sql2_column >= sql2_z_p.db_column_cnt) 
				{	status_line = STATUS_RUNNING;
					continue;
				}

				if( DataReaderDb2_n.IsDBNull( sql2_column ) ) 
				{	value_s = "";
				}
				else 
				{	value_s = sql2_z_p.trim_end_s( DataReaderDb2_n.GetValue( sql2_column ).ToString() );
					// A byte array's ToString yields its type name, and that text marks a binary
					// value. The value is rebuilt by passing each byte through to1_i_s and joining
					// the results.
					if( sql2_z_p.e2s_b( value_s, "System.Byte[]" ) )
					{	value_s = "";
						byte[] ptr = (byte[])DataReaderDb2_n.GetValue( sql2_column );
						for( int j = 0; j < sql2_z_p.length( ptr ); j++ )
						{	value_s = value_s + sql2_z_p.to1_i_s( ptr[j]);
						}
					}
				}
				sql2_column++;

				if( SQL2_OFF_0 == sql2_sw_file )
				{	sql2_z_p.add_s(s_data_ai, value_s );
					status_line = STATUS_FIELD;
					continue;
				}

				csv_z_p = new ii_zz_l();
				// In file mode, the text csv_out_s leaves in csv_z_p.s is appended after every
				// field but the last. The whole row is written once its last column has been
				// added.
				sql2_out_s = sql2_out_s + sql2_z_p.csv_out_s( csv_z_p, value_s, file_si);
				string add_s = csv_z_p.s;
				if( sql2_column != sql2_z_p.db_column_cnt ) 
				{	sql2_out_s = sql2_out_s + add_s;
				}
				else 
				{	if ( ! sql2_write_n.write_b( sql2_out_s) )
					{	return error( sql_si);
					}
				}
				status_line = STATUS_FIELD;
			}

			return fin();
		}
		catch( IBM.Data.DB2.Core.DB2Exception e)
		{	sql_error(e);
			// error records sql_trace_s rather than the raw statement, so the login part stays
			// hidden.
			return error( sql_trace_s);
		}
		catch( System.Exception e )
		{	sql2_z_p.err_s = exception_s + ":" + sql2_z_p.message_s( e );
			return error( sql_trace_s);
		}
	}

	private int error_set( string sql_si)
	{	sql2_z_p.db_error_s = sql2_z_p.to_c_s( sql2_z_p.db_c) + "?";
		sql2_z_p.db_i_error_s = "ERROR";
		return error(sql_si);
	}

	private int error( string sql_si)
	{	sql2_rc = sql2_z_p.SW_ERROR_5;
		if( 0 == sql2_z_p.sw_cgi )
		{	sql2_z_p.err3_s = sql_si;
		}
		else
		{	sql2_z_p.err3_s = "";
		}
		return fin();
	}

	private int fin()
	{	sql2_write_n.write_close_v();
		sql2_z_p.sql_limit = 0;

		try {
			DataReaderDb2_n.Close();
		}
		catch( System.Exception )
		{
		}

		return sql2_rc;
	}

	private void sql_error( IBM.Data.DB2.Core.DB2Exception e_ni )
	{	sql2_z_p.err_s = "";  // 未使用のためクリア
		sql2_z_p.db_i_error_s = "ERROR";
		sql2_z_p.err_s = e_ni.Message;
		if( 0 < e_ni.Errors.Count)
		{	sql2_z_p.db_error_s = sql2_z_p.to_c_s( sql2_z_p.db_c) + e_ni.Errors[0].NativeError.ToString();
		}

		if( sql2_z_p.e3s_b( sql2_z_p.db_error_s, "I-454", "I-601" ) )
		{	sql2_z_p.db_i_error_s = "EXIST";
		}
		else if( sql2_z_p.e2s_b( sql2_z_p.db_error_s, "I-204") )
		{	sql2_z_p.db_i_error_s = "NOT_EXIST";
		}
		else if( sql2_z_p.e2s_b( sql2_z_p.db_error_s, "I-803") )
		{	sql2_z_p.db_i_error_s = "DUPLICATE_KEY";
		}
		return;
	}

	public int transaction( int commit_ii, string s_i)
	{	int rc = 0;
		// NOT_TRANSACTION does nothing, and so does any call while no transaction is active; both
		// return 0.
		if( sql2_z_p.NOT_TRANSACTION == commit_ii )
		{	return 0;
		}

		if( 1 == sql2_sw_transaction )
		{	try
			{	if( sql2_z_p.COMMIT == commit_ii)
				{	sql2_z_mt_p.trace_v( 0, ":#####(COMMIT TRANSACTION)" + s_i + "#####:" );
					TransactionDb2_n.Commit();
				}
				else
				{	sql2_z_mt_p.trace_v( 0, ":#####(ROLLBACK TRANSACTION)" + s_i + "#####:");
					TransactionDb2_n.Rollback();
				}
			}
			catch( System.Exception e)
			{	sql2_z_p.err_s = ( sql2_z_p.COMMIT == commit_ii ? "Commit()" : "Rollback()" ) + ":" + sql2_z_p.message_s( e );
				rc = sql2_z_p.SW_ERROR_5;
			}
			// Cleared even when Commit or Rollback threw, so a failed end still allows a new BEGIN
			// TRAN.
			sql2_sw_transaction = 0;
		}

		return rc;
	}

	public void close_v( int commit_ii)
	{	this.close_v( commit_ii, "");
	}

	public void close_v(  int commit_ii, string s_i)
	{	this.transaction( commit_ii, s_i );

		if( SQL2_OFF_0 != sql2_sw_sql)
		{	// mtk 3.53 get_import_directory対応
			try
			{	ConnectionDb2_n.Close();
			}
			#pragma warning disable CS0168
			catch( System.Exception e )
			{
			}
			#pragma warning restore CS0168
		}
		sql2_sw_sql = SQL2_OFF_0;
	}
}
