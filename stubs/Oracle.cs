// A stand-in for Oracle.ManagedDataAccess.Client (Oracle's client), because that client is not served for net48.
// It holds only the members ii_sql2o_l calls and hands each call on to MySqlConnector and the local MariaDB in sql_mode ORACLE.
using System;
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace Oracle.ManagedDataAccess.Client
{
	public class OracleConnection
	{	internal MySqlConnection m = new MySqlConnection();

		// "Data Source=(DESCRIPTION=...(HOST = h)(PORT = 1521)...);Connect Timeout=N;User ID=u;Password=p;" -> MariaDB on h:3306,
		// database mysql as ii_sql2l_l uses (the tables are named with their schema I_<SYSTEM>_R_ ...)
		public string ConnectionString
		{	set
			{	DbConnectionStringBuilder a = new DbConnectionStringBuilder { ConnectionString = value };
				string host = Regex.Match( a["Data Source"].ToString(), @"HOST\s*=\s*([^)\s]*)", RegexOptions.IgnoreCase ).Groups[1].Value;
				m.ConnectionString = new MySqlConnectionStringBuilder
				{	Server = host == "" ? "localhost" : host,
					Database = "mysql",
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
				new MySqlCommand( "SET SESSION sql_mode='ORACLE'", m ).ExecuteNonQuery();
			}
			catch( MySqlException e ) { throw new OracleException( e ); }
		}

		public void Close() { m.Close(); }

		public OracleCommand CreateCommand() { return new OracleCommand { Connection = this }; }

		public OracleTransaction BeginTransaction()
		{	try { return new OracleTransaction { m = m.BeginTransaction() }; } catch( MySqlException e ) { throw new OracleException( e ); }
		}
	}

	public class OracleTransaction
	{	internal MySqlTransaction m;
		public void Commit() { m.Commit(); }
		public void Rollback() { m.Rollback(); }
	}

	public class OracleCommand
	{	MySqlCommand m = new MySqlCommand();
		public int CommandTimeout { set { m.CommandTimeout = value; } }
		public int InitialLONGFetchSize { set { } }		// MariaDB returns long columns whole
		public string CommandText { set { m.CommandText = value; } }
		public OracleConnection Connection { set { m.Connection = value.m; } }
		public OracleTransaction Transaction { set { m.Transaction = value.m; } }

		public IDataReader ExecuteReader()
		{	try { return m.ExecuteReader(); } catch( MySqlException e ) { throw new OracleException( e ); }
		}
	}

	// Message starts "ORA-NNNNN:" as ii_sql2o_l.sql_error reads it: 1 duplicate key, 955 exists, 942 does not exist ..., else the MySQL number.
	public class OracleException : Exception
	{	internal OracleException( MySqlException e ) : base( "ORA-" + ora( e.Number ).ToString( "00000" ) + ": " + e.Message, e ) { }

		static int ora( int n )
		{	return 1062 == n ? 1
				: 1050 == n || 1061 == n || 1359 == n ? 955
				: 1007 == n ? 1920
				: 1051 == n || 1146 == n ? 942
				: 1008 == n ? 1918
				: 1091 == n ? 1418
				: 1360 == n ? 4080
				: n;
		}
	}
}
