// A stand-in for IBM.Data.DB2.Core (IBM's DB2 client), because that client is not served for net48.
// It holds only the members ii_sql2i_l calls and hands each call on to MySqlConnector and the local MariaDB,
// with the DB2 words of ii_db_l's SQL (CURRENT TIMESTAMP/DATE, CHAR() of them, SYSIBM.SYSDUMMY1, FOR UPDATE WITH RR) put in MariaDB's,
// and || concatenating as in DB2 (sql_mode PIPES_AS_CONCAT).
using System;
using System.Collections.Generic;
using System.Data.Common;
using MySqlConnector;

namespace IBM.Data.DB2.Core
{
	public class DB2Connection
	{	internal MySqlConnection m = new MySqlConnection();

		// "Server=host:port;Database=I_SYS..;Connect Timeout=N;User ID=u;Password=p;" -> MariaDB on host (port 3306 unless an explicit other port than DB2's 50000)
		public string ConnectionString
		{	set
			{	DbConnectionStringBuilder a = new DbConnectionStringBuilder { ConnectionString = value };
				string[] server = a["Server"].ToString().Split( ':' );
				uint port;
				m.ConnectionString = new MySqlConnectionStringBuilder
				{	Server = server[0] == "" ? "localhost" : server[0],
					Port = 1 < server.Length && uint.TryParse( server[1], out port ) && 50000 != port ? port : 3306,
					Database = a["Database"].ToString(),
					ConnectionTimeout = uint.Parse( a["Connect Timeout"].ToString() ),
					UserID = a["User ID"].ToString(),
					Password = a["Password"].ToString(),
					IgnoreCommandTransaction = true
				}.ConnectionString;
			}
		}

		public void Open()
		{	try
			{	m.Open();
				new MySqlCommand( "SET SESSION sql_mode=CONCAT(@@sql_mode,',PIPES_AS_CONCAT')", m ).ExecuteNonQuery();
			}
			catch( MySqlException e ) { throw new DB2Exception( e ); }
		}

		public void Close() { m.Close(); }

		public DB2Command CreateCommand() { return new DB2Command { Connection = this }; }

		public DB2Transaction BeginTransaction()
		{	try { return new DB2Transaction { m = m.BeginTransaction() }; } catch( MySqlException e ) { throw new DB2Exception( e ); }
		}
	}

	public class DB2Transaction
	{	internal MySqlTransaction m;
		public void Commit() { m.Commit(); }
		public void Rollback() { m.Rollback(); }
	}

	public class DB2Command
	{	MySqlCommand m = new MySqlCommand();
		public int CommandTimeout { set { m.CommandTimeout = value; } }
		public string CommandText
		{	set
			{	m.CommandText = value.Replace( "CHAR(CURRENT TIMESTAMP)", "DATE_FORMAT(NOW(6),'%Y-%m-%d-%H.%i.%s.%f')" )
					.Replace( "CHAR(CURRENT DATE)", "CAST(CURRENT_DATE AS CHAR(10))" ).Replace( "CURRENT TIMESTAMP", "CURRENT_TIMESTAMP" )
					.Replace( "CURRENT DATE", "CURRENT_DATE" ).Replace( "SYSIBM.SYSDUMMY1", "DUAL" )
					.Replace( " FOR UPDATE WITH RR", " FOR UPDATE" );
			}
		}
		public DB2Connection Connection { set { m.Connection = value.m; } }
		public DB2Transaction Transaction { set { m.Transaction = value.m; } }

		public DB2DataReader ExecuteReader()
		{	try { return new DB2DataReader { m = m.ExecuteReader() }; } catch( MySqlException e ) { throw new DB2Exception( e ); }
		}
	}

	public class DB2DataReader
	{	internal MySqlDataReader m;
		public int FieldCount { get { return m.FieldCount; } }
		public int RecordsAffected { get { return m.RecordsAffected; } }
		public string GetName( int i ) { return m.GetName( i ); }
		public bool IsDBNull( int i ) { return m.IsDBNull( i ); }
		public object GetValue( int i ) { return m.GetValue( i ); }
		public void Close() { m.Close(); }

		public bool Read()
		{	try { return m.Read(); } catch( MySqlException e ) { throw new DB2Exception( e ); }
		}

		public bool NextResult()
		{	try { return m.NextResult(); } catch( MySqlException e ) { throw new DB2Exception( e ); }
		}
	}

	public class DB2Error
	{	public int NativeError;
	}

	// NativeError is the DB2 SQLCODE ii_sql2i_l.sql_error checks: -601 exists, -204 does not exist, -803 duplicate key, else minus the MySQL number.
	public class DB2Exception : Exception
	{	public List<DB2Error> Errors { get; } = new List<DB2Error>();

		internal DB2Exception( MySqlException e ) : base( e.Message, e )
		{	int n = e.Number;
			Errors.Add( new DB2Error { NativeError = 1062 == n ? -803
				: 1007 == n || 1050 == n || 1061 == n || 1359 == n ? -601
				: 1008 == n || 1051 == n || 1091 == n || 1146 == n || 1360 == n ? -204
				: -n } );
		}
	}
}
