/*2017-07-06AM*/
using System;
using System.Collections.Generic;
using Microsoft.Data.SqlClient;

/// <summary>
/// Keeps one SQL Server connection that sql_sql opens on first use and reuses across calls, with at
/// most one explicit transaction and one output writer; close_v ends the transaction and closes the
/// connection.
/// </summary>
public class ii_sql2m_l {
    /// <summary>
    /// sql2_sw_sql is SQL2_ON_1 while Connection_n is open, sql2_sw_transaction is 1 while
    /// Transaction_n is pending, sql2_column is the next column to emit in the row loop, and
    /// sql2_sw_file selects file output over the list.
    /// </summary>
    int                     sql2_sw_sql, sql2_sw_transaction, sql2_column, sql2_sw_file;
    int                     SQL2_ON_1 = 1, SQL2_OFF_0 = 0;
    int                     sql2_rc = 0;
    /// <summary>
    /// sql2_user_id_s and sql2_restore_db_s record what the open connection was built with, so
    /// sql_sql can detect a change; exception_s names the step in progress and prefixes the generic
    /// error message.
    /// </summary>
    string                  sql2_user_id_s = "", sql2_restore_db_s = "",  sql2_out_s, sql2_connection1_s = "", sql2_connection2_s =  "",  exception_s="", sql_trace_s="";
    ii_z_l                  sql2_z_p;                       //[i_sql_a[3]]
    ii_z_mt_l               sql2_z_mt_p;
 
    System.Data.IDbConnection          Connection_n;                   //[2wldblib[48]]
    System.Data.IDbCommand             Command_n;                      //[2wldblib[48]]
    System.Data.IDbTransaction         Transaction_n;                  //[2wldblib[61]]
    System.Data.IDataReader            DataReader_n;                   //[2wldblib[42]]

    ii_write_l              sql2_write_n;                   //[2wldblib[]

    //--ii_sql2m_l[(ii_z_l-ii_z_l-z_n)(ii_z_mt_l-ii_z_mt_l-z_mt_n)]--
    public ii_sql2m_l( ii_z_l z_ni, ii_z_mt_l z_mt_ni ) {
        sql2_z_p = z_ni;
        sql2_z_mt_p = z_mt_ni;
        sql2_write_n = new ii_write_l(sql2_z_p);
        Connection_n = new SqlConnection();
        if( SQL2_OFF_0 != sql2_sw_sql) { this.close_v(sql2_z_p.COMMIT); }

        sql2_connection1_s = "Server=" + sql2_z_p.server_name_s + ";";
        // The prefix holds the server, a "\instance" suffix only when instance_s is non-empty, and
        // the connect timeout; e.g. server "db1", instance "" and timeout 15 give "Data
        // Source=db1;Connect Timeout=15;".
        sql2_connection1_s = "Data Source=" + sql2_z_p.server_name_s + (sql2_z_p.e2s_b(sql2_z_p.instance_s, "") ? "" : "\\" + sql2_z_p.instance_s) + ";Connect Timeout=" + sql2_z_p.timeout_connect.ToString() + ";";
        // Appended after the restore database part, so every connection asks for encryption with a
        // validated server certificate.
        sql2_connection2_s = "Encrypt=true;TrustServerCertificate=false;";
        sql2_sw_sql = SQL2_OFF_0;
    }

    //sql_sql((s_data_ai-s_data_ai)(command_si-s)(user_id_si-s)(passwd_si-s)(sql_si-s)(file_si-s)(add_si-s)(encode_si-s)(login_si-s))(rc_i)
    public int sql_sql( List<string> s_data_ai, string command_si, string user_id_si, string passwd_si, string sql_si, string file_si, string add_si, string encode_si, string login_si ) {
        sql2_rc = 0;
        sql2_z_p.db_cancel = -1;
        sql2_z_p.db_error_s = ""; sql2_z_p.db_i_error_s = "";
        try{
            // Only the "SQL" command clears the caller's list; other commands append to whatever
            // it already holds.
            if( sql2_z_p.e2s_b(command_si,"SQL") ) { sql2_z_p.clear_s_v(s_data_ai); }
            if( SQL2_OFF_0 != sql2_sw_sql ) {
                // An open connection is committed and closed when the user changes, or, when e3c_b
                // matches db_c against 'I' and 'D', when the pending restore database differs from
                // the one in use, so the code below reconnects with the new values.
                if( false == sql2_z_p.e2s_b(user_id_si,sql2_user_id_s)
                || sql2_z_p.e3c_b(sql2_z_p.db_c,'I','D') && false == sql2_z_p.e2s_b(sql2_z_mt_p.restore_db_s,sql2_restore_db_s) ) {
                    this.close_v(sql2_z_p.COMMIT,"(CHANGE USER)");      //CHANGE USER#[cut]
                }
            }
            // The trace shows "???" in place of the password_s(login_si) part, and both catch
            // blocks report this text rather than the full command.
            sql_trace_s = sql_si + (sql2_z_p.e2s_b(login_si,"") ? "" : "???" + add_si);
            sql2_user_id_s = user_id_si;
            // The restore database is moved out of sql2_z_mt_p, so unless it is set again, the
            // next call sees a difference and rebuilds the connection without it.
            if( sql2_z_p.e3c_b(sql2_z_p.db_c,'I','D') ) { sql2_restore_db_s = sql2_z_mt_p.restore_db_s; sql2_z_mt_p.restore_db_s = ""; }
            sql2_z_mt_p.trace_v( 0, ":sql_sql(" + (sql2_z_p.e2s_b(sql2_restore_db_s,"")?"":"[RESTORE_DB=" + sql2_restore_db_s + "]") + sql2_user_id_s + ")" + sql_trace_s );
            // With a login and db_c 'I', the statement runs as an external command instead of
            // through SqlClient: on os_c 'W' one command gets the SQL, the password text and
            // add_si; elsewhere the SQL runs first and command2 gets add_si and the password.
            // These returns skip fin, so sql_limit is not reset.
            if( !sql2_z_p.e2s_b(login_si,"") && sql2_z_p.e2c_b(sql2_z_p.db_c,'I') ) {       //i-insert->bcp|load/s_sql_i
                if( 'W' == sql2_z_p.os_c ) {
                    return sql2_z_p.command( sql_si+sql2_z_mt_p.password_s(login_si)+add_si );
                } else {
                    sql2_z_p.command( sql_si );
                    return sql2_z_p.command2( add_si, sql2_z_mt_p.password_s(login_si) );
                }
            } else {
                string s;
                s = sql2_connection1_s + sql2_restore_db_s + sql2_connection2_s;
                // The connection and its command are created once and reused, so passwd_si is only
                // read on the first call after close_v.
                if( SQL2_OFF_0 == sql2_sw_sql ) {
                    // The password passes through sql_char_s before it is placed in the connection
                    // string.
                    s += "User ID=" + sql2_user_id_s + ";Password=" + sql2_z_mt_p.sql_char_s(passwd_si) + ";";
                    exception_s = "ConnectionString";
                    Connection_n.ConnectionString = s;
                    exception_s = "Open()";
                    Connection_n.Open();
                    sql2_sw_sql = SQL2_ON_1;
                    exception_s = "CreateComand()";
                    Command_n = Connection_n.CreateCommand();
                    Command_n.CommandTimeout = sql2_z_p.timeout_sql;
                }

                // Any command starting with "FILE" sends rows to sql2_write_n instead of the list;
                // a failed open ends the call with SW_ERROR_5.
                if( sql2_z_p.starts_with_b(command_si, "FILE") ) {  //sql_c
                    sql2_sw_file = SQL2_ON_1;
                    if( false == sql2_write_n.open_b(file_si,add_si,encode_si) ) { return error(sql_si); }
                } else {
                    sql2_sw_file = SQL2_OFF_0;
                }

                s = sql2_z_p.upper_s(sql_si);

                //new Transaction
                if( sql2_z_p.starts_with_b(s,"BEGIN ") ) {       //SQL2_1
                    int i = 6;
                    for( ; sql2_z_p.length(sql_si) > i; i++ ) {
                        if( ' ' != sql2_z_p.at_s_c(sql_si,i) ) { break; }
                    }
                    if( sql2_z_p.starts_with_b(sql2_z_p.substring2_s(s,i), "TRAN") ) {
                        if( 0 == sql2_sw_transaction ) {
                            sql2_z_mt_p.trace_v( 0, ":#####(BEGIN TRANSACTION)#####:" );
                            exception_s = "BeginTransaction()";
                            Transaction_n = Connection_n.BeginTransaction();
                            // SqlClient rejects commands on a connection with a pending local
                            // transaction unless the command carries that transaction.
                            Command_n.Transaction = Transaction_n;
                            sql2_sw_transaction = 1;
                        }
                        return fin();
                    }
                }

                // COMMIT and ROLLBACK are matched with a trailing space and handled through
                // transaction(); a bare "COMMIT" goes to the server as ordinary SQL.
                if( sql2_z_p.starts_with_b(s,"COMMIT ") ) {       //SQL2_1
                    if( 0 != transaction(sql2_z_p.COMMIT, "") ) { return error(sql_si); }
                    return fin();
                }

                if( sql2_z_p.starts_with_b(s,"ROLLBACK ") ) {       //SQL2_1
                    if( 0 != transaction(sql2_z_p.ROLLBACK, "") ) { return error(sql_si); }
                    return fin();
                }

                //-----
                sql2_z_p.sql_old_s = sql2_z_p.sql_s;
                sql2_z_p.sql_s = sql_si;
                // The text sent to the server, unlike sql_s and the trace, includes the
                // password_s(login_si) part and add_si when a login is given.
                Command_n.CommandText = sql_si + (sql2_z_p.e2s_b(login_si,"") ? "" : sql2_z_mt_p.password_s(login_si)+ add_si);
                Command_n.Connection = Connection_n;
                exception_s = "ExecuteReader()";
                DataReader_n = Command_n.ExecuteReader();

                // Counters restart for each statement; db_affected_cnt sums RecordsAffected over
                // result sets, counting a negative value as 0.
                sql2_z_p.db_record_cnt = sql2_z_p.db_column_cnt = sql2_z_p.db_affected_cnt = 0;
                sql2_z_p.db_error_s=""; sql2_z_p.db_i_error_s = "";
                // The loop is a state machine: I_1 reads a result set's shape, I_2 reads the next
                // row, I_3 emits the next column, and the >= tests let a lower phase run the later
                // steps in the same pass. With 2 columns and 1 row: pass one reads FieldCount 2,
                // the row and column 0; pass two emits column 1; pass three finds sql2_column 2,
                // switches to I_2, Read and NextResult fail and fin returns 0.
                int I_1 = 0; int I_2 = 1; int I_3 = 2;      //phase1:=0<--phase2:=1<-->phase3:=2
                int phase_i = I_1;
                sql2_z_p.db_column_cnt = 0;
                int t_column_cnt_i = 0;
                for(;;) {   //bof_sw
                    if( I_1 >= phase_i ) {
                        sql2_z_p.db_column_cnt = DataReader_n.FieldCount;
                        // Every result set must match the column count of the first one with
                        // columns; a mismatch fails the call.
                        if( 0 == t_column_cnt_i ) { t_column_cnt_i = sql2_z_p.db_column_cnt; }
                        else if( t_column_cnt_i != sql2_z_p.db_column_cnt ) {
                            sql2_z_p.err_s = "column count error (" + sql2_z_p.to_i_s(t_column_cnt_i) + "!=" + sql2_z_p.to_i_s(sql2_z_p.db_column_cnt) + ")";
                            return error(sql_si);
                        }
                        exception_s = "getGetName(...)";
                        // db_cancel becomes the index of the last column named Z_CANCEL, compared
                        // in upper case, in the current result set, or -1.
                        sql2_z_p.db_cancel = -1;
                        for( int i = 0; i < sql2_z_p.db_column_cnt; i++ ) {
                            if( sql2_z_p.e2s_b(sql2_z_p.upper_s(DataReader_n.GetName(i)),"Z_CANCEL") ) { sql2_z_p.db_cancel = i; }
                        }
                        sql2_z_p.db_affected_cnt += (DataReader_n.RecordsAffected < 0 ? 0 : DataReader_n.RecordsAffected);
                    }
                    exception_s = "Read()";
                    if( I_2 >= phase_i ) {
                        // A non-zero sql_limit stops reading once that many rows were counted over
                        // all result sets; fin resets it to 0, so a limit covers one call.
                        if( 0 != sql2_z_p.sql_limit && sql2_z_p.sql_limit <= sql2_z_p.db_record_cnt ) { return fin(); }
                        if( false == DataReader_n.Read() ) {   //EOF
                            exception_s = "NextResult()";
                            // Returning to I_1 rereads FieldCount and Z_CANCEL for the next result
                            // set.
                            if( DataReader_n.NextResult() ) { phase_i = I_1; continue; }  //next_read
                            else { return fin(); }
                        }
                        sql2_z_p.db_record_cnt++;
                        sql2_column = 0;
                        sql2_out_s = "";
                    }

                    if( sql2_column < sql2_z_p.db_column_cnt ) {
                        if( DataReader_n.IsDBNull(sql2_column) ) {
                            s = "";
                        } else {
                            s = sql2_z_p.trim_end_s(DataReader_n.GetValue(sql2_column).ToString());
                            // A byte array's ToString yields its type name, so that text triggers
                            // reading the raw bytes and joining to1_i_s of each one.
                            if( sql2_z_p.e2s_b(s,"System.Byte[]") ) {
                                s = "";
                                byte[] b = (byte[])DataReader_n.GetValue(sql2_column);
                                for( int i = 0; i < sql2_z_p.length(b); i++ ) {
                                   s += sql2_z_p.to1_i_s(b[i]);
                                }
                            }
                        }
                        sql2_column++;
                        if( SQL2_OFF_0 == sql2_sw_file ) {
                            // In list mode each column value is one entry, so a row of n columns
                            // adds n entries in order.
                            sql2_z_p.add_s( s_data_ai, s ); phase_i = I_3;
                        } else {
                            // csv_out_s returns the field text and leaves in csv_p.s the text
                            // placed after every field but the last; the line is written after its
                            // last column, and a write failure ends the call with SW_ERROR_5.
                            ii_zz_l csv_p = new ii_zz_l();
                            sql2_out_s += sql2_z_p.csv_out_s(csv_p, s, file_si);
                            string t = csv_p.s;
                            if( sql2_column != sql2_z_p.db_column_cnt ) { sql2_out_s += t; }
                            else { if( !sql2_write_n.write_b(sql2_out_s) ) { return error(sql_si); } }
                            phase_i = I_3;
                         }
                    } else { phase_i = I_2; continue; }                     //next_read
                }   //eof_sw

            }
        } catch( SqlException e ){
            // Server errors go through sql_error; other failures get err_s prefixed with
            // exception_s.
            sql_error(e); return error(sql_trace_s);
        } catch( System.Exception e ) {
            sql2_z_p.err_s = exception_s + ":" + sql2_z_p.message_s(e); return error(sql_trace_s);
        }
    }

    //error_set((sql_si-s))(rc_i)
    int error_set( string sql_si ) {
        sql2_z_p.db_error_s = sql2_z_p.to_c_s(sql2_z_p.db_c) + '?';
        sql2_z_p.db_i_error_s = "ERROR";
        return error(sql_si);
    }

    //error((sql_si-s))(rc_i)
    int error( string sql_si ) {
        // Each failure returns SW_ERROR_5; the statement text is kept in err3_s only when sw_cgi
        // is 0.
        sql2_rc = sql2_z_p.SW_ERROR_5;
        if( 0 == sql2_z_p.sw_cgi ) { sql2_z_p.err3_s = sql_si; } else { sql2_z_p.err3_s = ""; }
        return fin();
    }

    //fin()(rc_i)
    int fin() {
        // Common exit of sql_sql: closes any output file, clears sql_limit and closes the reader;
        // if no reader was created, Close throws and the exception is swallowed.
        sql2_write_n.write_close_v();
        sql2_z_p.sql_limit = 0;
        try { DataReader_n.Close(); } catch( System.Exception e )  { }
        return sql2_rc;
    }
    
    //sql_error((e_ni-SqlException))()
    private void sql_error( SqlException e_ni ) {
        // Joins every server error as "(line)message", then builds db_error_s from db_c and the
        // last error's number; e.g. 2627 with db_c 'M' gives "M2627", mapped to DUPLICATE_KEY.
        // Groups are tested in order EXIST, NOT_EXIST, DUPLICATE_KEY; an unlisted number stays
        // "ERROR".
        sql2_z_p.err_s = "";
        sql2_z_p.db_i_error_s = "ERROR";
        int I;
        for( I = 0; I < e_ni.Errors.Count; I++ ) {
            sql2_z_p.err_s += "(" + e_ni.Errors[I].LineNumber.ToString() + ")" + e_ni.Errors[I].Message;
        }
        sql2_z_p.db_error_s = sql2_z_p.db_c + e_ni.Errors[I-1].Number.ToString();
        if( sql2_z_p.e7s_b(sql2_z_p.db_error_s, "M2714", "M1801", "M15023", "M15025", "M15026", "M15061") ) { sql2_z_p.db_i_error_s = "EXIST"; return; }
        if( sql2_z_p.e4s_b(sql2_z_p.db_error_s, "M208", "M3701", "M3727") ||
            sql2_z_p.e8s_b(sql2_z_p.db_error_s, "M15001", "M15007", "M15008", "M15009", "M15010", "M15012", "M15015")
        ) { sql2_z_p.db_i_error_s = "NOT_EXIST"; return; }
        if( sql2_z_p.e3s_b(sql2_z_p.db_error_s, "M2627", "M3621") ) { sql2_z_p.db_i_error_s = "DUPLICATE_KEY"; return; }
    }

    //transaction((commit_ii-i)(s_i-s))(rc_i)
    public int transaction( int commit_ii, string s_i )
    {
        int rc = 0;
        // NOT_TRANSACTION leaves an open transaction untouched; with no open transaction the
        // result is also 0, and any value other than COMMIT rolls back.
        if( sql2_z_p.NOT_TRANSACTION == commit_ii ) { return rc; }

        if( 1 == sql2_sw_transaction ) {
            try {
                if( sql2_z_p.COMMIT == commit_ii ) {
                    sql2_z_mt_p.trace_v( 0, ":#####(COMMIT TRANSACTION)" + s_i + "#####:" );
                    Transaction_n.Commit();
                } else {
                    sql2_z_mt_p.trace_v( 0, ":#####(ROLLBACK TRANSACTION)" + s_i + "#####:" );
                    Transaction_n.Rollback();
                }
            } catch( System.Exception e ) { sql2_z_p.err_s = (sql2_z_p.COMMIT == commit_ii ? "Commit()" : "Rollback()") + ":" + sql2_z_p.message_s(e); rc = sql2_z_p.SW_ERROR_5; }
            // The flag clears even when Commit or Rollback throws, so the failure is reported once
            // and a later BEGIN TRAN can start anew.
            sql2_sw_transaction = 0;
        }
        return rc;
    }

    //close_v((commit_ii-i))()
    public void close_v( int commit_ii ) { this.close_v(commit_ii,""); }

    //close_v((commit_ii-i)(s_i-s))()
    public void close_v( int commit_ii, string s_i ) {
        // The transaction result is ignored; the connection closes anyway, close errors are
        // dropped, and the next sql_sql reconnects.
        transaction( commit_ii, s_i );
        if( SQL2_OFF_0 != sql2_sw_sql ) {
            try { Connection_n.Close(); } catch ( System.Exception e ) { /*no_log*/ }
        }
        sql2_sw_sql = SQL2_OFF_0;
    }
}
