using System.Collections.Generic;
using Xunit;

// ii_sql_l through ii_z_mt_l on the local MariaDB (ITIME/I_SYS.sql loaded), for db soft MYSQL, IBM_DB2 (DB2: db_c 'I') and ORACLE; rows keyed TSQL are the tests' own.
public class sql_test
{
	ii_z_mt_l z_mt;
	ii_sql_l sql;

	void open_v(string db_soft_si)
	{
		z_mt = behind_check.z_mt(db_soft_si);
		sql = z_mt.sql_n;
	}

	string table_s(string name_si) { return sql.m_real_dbo_zzzzzz_s() + name_si; }

	void run_v(string sql_si) { Assert.True(0 == sql.sql_dbo_zzzz1(sql_si), z_mt.z_p.err_s); }

	[Theory]
	[InlineData("MYSQL")]
	[InlineData("IBM_DB2")]
	[InlineData("ORACLE")]
	public void select_of_the_menu_table_returns_the_loaded_rows(string db_soft_si)
	{
		open_v(db_soft_si);
		run_v("DELETE FROM " + table_s("_I_MENU_TABLE") + " WHERE SYSTEM_MENU0='TSQL'");
		run_v("INSERT INTO " + table_s("_I_MENU_TABLE") + "(SYSTEM_LANG,SYSTEM_MENU0,SYSTEM_MENU1,SYSTEM_MENU2,SYSTEM_MENU3,SYSTEM_MENU) VALUES('JAU','TSQL','50','01','02','MENU B')");
		run_v("INSERT INTO " + table_s("_I_MENU_TABLE") + "(SYSTEM_LANG,SYSTEM_MENU0,SYSTEM_MENU1,SYSTEM_MENU2,SYSTEM_MENU3,SYSTEM_MENU) VALUES('JAU','TSQL','50','01','01','MENU A')");
		List<string> s_a = new List<string>();
		ii_db_l db = z_mt.db_n;
		Assert.Equal(0, sql.sql_dbo_zzzz2(s_a, "SELECT " + db.cl_s + "SYSTEM_MENU0" + db.c_s + "SYSTEM_MENU3" + db.cr_s + ",SYSTEM_MENU FROM " + table_s("_I_MENU_TABLE") + " WHERE SYSTEM_MENU0='TSQL' AND Z_CANCEL=' ' ORDER BY SYSTEM_MENU3"));
		Assert.Equal(new[] { "TSQL01", "MENU A", "TSQL02", "MENU B" }, s_a);
		Assert.Equal(2, z_mt.z_p.db_record_cnt);
	}

	[Theory]
	[InlineData("MYSQL")]
	[InlineData("IBM_DB2")]
	[InlineData("ORACLE")]
	public void commit_keeps_an_insert_and_update_and_rollback_drops_them(string db_soft_si)
	{
		open_v(db_soft_si);
		run_v("DELETE FROM " + table_s("_ETC_TABLE") + " WHERE SYSTEM_KEY1='TSQL'");
		foreach (string key_s in new[] { "COMMIT", "ROLLBACK" })
		{
			run_v("BEGIN TRANSACTION");
			run_v("INSERT INTO " + table_s("_ETC_TABLE") + "(SYSTEM_KEY1,SYSTEM_KEY2,SYSTEM_ETC) VALUES('TSQL','" + key_s + "','1')");
			run_v("UPDATE " + table_s("_ETC_TABLE") + " SET SYSTEM_ETC='2' WHERE SYSTEM_KEY1='TSQL' AND SYSTEM_KEY2='" + key_s + "'");
			sql.sql_close_v("COMMIT" == key_s ? z_mt.z_p.COMMIT : z_mt.z_p.ROLLBACK, 1);
		}
		run_v("SELECT SYSTEM_KEY2 FROM " + table_s("_ETC_TABLE") + " WHERE SYSTEM_KEY1='TSQL'");
		run_v("BEGIN TRANSACTION");
		run_v("INSERT INTO " + table_s("_ETC_TABLE") + "(SYSTEM_KEY1,SYSTEM_KEY2,SYSTEM_ETC) VALUES('TSQL','LOST','1')");
		run_v("SELECT CONNECTION_ID()");
		Assert.Equal(0, behind_check.z_mt(db_soft_si).sql_n.sql_dbo_zzzz1("KILL " + sql.s_sql_a[0]));
		Assert.Equal(5, sql.sql_dbo_zzzz1("COMMIT TRANSACTION"));
		Assert.StartsWith("Commit():", z_mt.z_p.err_s);
		open_v(db_soft_si);
		List<string> s_a = new List<string>();
		Assert.Equal(0, sql.sql_dbo_zzzz2(s_a, "SELECT SYSTEM_KEY2,SYSTEM_ETC FROM " + table_s("_ETC_TABLE") + " WHERE SYSTEM_KEY1='TSQL'"));
		Assert.Equal(new[] { "COMMIT", "2" }, s_a);
	}

	[Theory]
	[InlineData("MYSQL", "L1146")]
	[InlineData("IBM_DB2", "I-204")]
	[InlineData("ORACLE", "O942")]
	public void a_bad_statement_sets_the_database_error(string db_soft_si, string error_si)
	{
		open_v(db_soft_si);
		string password_s = z_mt.z_p.password_real_s;
		z_mt.z_p.password_real_s = z_mt.z_p.password_n.pwddb_s("WRONG_PW", "_PASSWORD_REAL", "IN");
		Assert.Equal(5, sql.sql_dbo_zzzz1("SELECT SYSTEM_KEY1 FROM " + table_s("_ETC_TABLE")));
		z_mt.z_p.password_real_s = password_s;
		run_v("SELECT SYSTEM_KEY1 FROM " + table_s("_ETC_TABLE"));
		Assert.Equal(5, sql.sql_dbo_zzzz1("SELECT 1 FROM " + table_s("_NO_SUCH_TABLE")));
		Assert.Equal(error_si, z_mt.z_p.db_error_s);
		Assert.Equal("NOT_EXIST", z_mt.z_p.db_i_error_s);
		Assert.Contains("NO_SUCH_TABLE", z_mt.z_p.err_s);
	}

	[Theory]
	[InlineData("MYSQL")]
	[InlineData("IBM_DB2")]
	[InlineData("ORACLE")]
	public void select_etc_reads_the_switches(string db_soft_si)
	{
		open_v(db_soft_si);
		run_v("DELETE FROM " + table_s("_ETC_TABLE") + " WHERE SYSTEM_KEY1='ZZZZZZ_%' AND SYSTEM_KEY2 LIKE 'TSQL%'");
		run_v("INSERT INTO " + table_s("_ETC_TABLE") + "(SYSTEM_KEY1,SYSTEM_KEY2,SYSTEM_ETC) VALUES('ZZZZZZ_%','TSQL_SW','-')");
		Assert.Equal(0, sql.select_etc(z_mt.z_p.da_sw_a, "%"));
		Assert.True(z_mt.get_name_b(z_mt.z_p.da_sw_a, "TSQL_SW"));
		Assert.Equal("-", z_mt.get_name_data_n.data_s);
	}

	[Theory]
	[InlineData("MYSQL")]
	[InlineData("IBM_DB2")]
	[InlineData("ORACLE")]
	public void update_time_writes_the_time_row(string db_soft_si)
	{
		open_v(db_soft_si);
		ii_z_l z_p = z_mt.z_p;
		z_p.hh_s = "99"; z_p.mm_s = "59"; z_p.job_s = "TSQL500101"; z_p.job_name_s = "MENU A";
		run_v("DELETE FROM " + table_s("_I_TIME_TABLE") + " WHERE SYSTEM_HH='99'");
		run_v("INSERT INTO " + table_s("_I_TIME_TABLE") + "(SYSTEM_HH,SYSTEM_MIN,SYSTEM_MENU0) VALUES('99','59','TSQL')");
		Assert.Equal(0, z_mt.update_time("RUN", "step 1"));
		run_v("SELECT SYSTEM_REAL_STATUS,SYSTEM_REAL_END_JOB,SYSTEM_REAL_MESSAGE FROM " + table_s("_I_TIME_TABLE") + " WHERE SYSTEM_HH='99'");
		Assert.Equal(new[] { "RUN", "TSQL500101", "step 1" }, sql.s_sql_a);
	}

	[Theory]
	[InlineData("MYSQL")]
	[InlineData("IBM_DB2")]
	[InlineData("ORACLE")]
	public void insert_time_log_writes_a_log_row(string db_soft_si)
	{
		open_v(db_soft_si);
		ii_z_l z_p = z_mt.z_p;
		z_p.hh_s = "99"; z_p.mm_s = "59";
		run_v("DELETE FROM " + table_s("_I_TIME_LOG_TABLE") + " WHERE SYSTEM_HH='99'");
		Assert.Equal(0, z_mt.insert_time_log("", "TSQL500101", "START", "MENU A"));
		run_v("SELECT SYSTEM_MENU0,SYSTEM_JOB,SYSTEM_MARK,SYSTEM_LOG,Z_ADD_PERSON FROM " + table_s("_I_TIME_LOG_TABLE") + " WHERE SYSTEM_HH='99'");
		Assert.Equal(new[] { "TSQL", "TSQL500101", "START", "MENU A", " (TIME)" }, sql.s_sql_a);
	}

	[Theory]
	[InlineData("MYSQL")]
	[InlineData("IBM_DB2")]
	[InlineData("ORACLE")]
	public void use_job_counts_each_use(string db_soft_si)
	{
		open_v(db_soft_si);
		z_mt.z_p.job_s = "TSQL500101";
		run_v("DELETE FROM " + table_s("_I_USE_TABLE") + " WHERE SYSTEM_JOB='TSQL500101'");
		Assert.Equal(0, z_mt.use_job(1));
		Assert.Equal(0, z_mt.use_job(1));
		run_v("SELECT SYSTEM_USE FROM " + table_s("_I_USE_TABLE") + " WHERE SYSTEM_JOB='TSQL500101'");
		Assert.Equal(new[] { "2" }, sql.s_sql_a);
	}

	[Theory]
	[InlineData("MYSQL")]
	[InlineData("IBM_DB2")]
	[InlineData("ORACLE")]
	public void sql_time_is_the_database_time(string db_soft_si)
	{
		open_v(db_soft_si);
		string time_s = sql.sql_time_s();
		Assert.Equal("", z_mt.z_p.db_error_s);
		Assert.Matches("^[0-9]{17}$", time_s);
	}
}
