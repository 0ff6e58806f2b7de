using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

// The windows of IMENU and ICHART and the statics of itime_l do not bear parallel runs under Mono: the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// behind_check.z_mt("MYSQL"|"IBM_DB2"|"ORACLE"): ii_z_l + ii_z_mt_l built as ITIME's Main builds them, with the fields option_b sets (server localhost, system SYS, the passwords of ITIME/I_SYS.sql) set directly: the licence check is not passed.
// behind_check.option_v(z_mt, db_soft): only the fields option_b sets, on objects already built (itime_l.begin_v's).
// behind_check.sql_a(statements): runs them on MYSQL and commits; the rows of the last. behind_check.root_s(): the project's folder.
public static class behind_check
{
	public static ii_z_mt_l z_mt(string db_soft_si)
	{
		ii_z_l z_p = lib_t.z();
		ii_z_mt_l z_mt_p = new ii_z_mt_l(z_p);
		z_p.person_s = " (TIME)";
		z_mt_p.common_counter_v();
		z_p.lang_s = "JAU";
		option_v(z_mt_p, db_soft_si, "JAU");
		return z_mt_p;
	}

	public static void option_v(ii_z_mt_l z_mt_p, string db_soft_si, string lang_system_si)
	{
		ii_z_l z_p = z_mt_p.z_p;
		z_p.lang_system_s = lang_system_si;
		z_p.server_name_s = "localhost";
		z_p.system_s = "SYS";
		z_mt_p.set_db_soft_v(db_soft_si);
		z_p.setup_s = "SETUP";
		z_p.instance_s = "";
		z_p.system_name_s = "SYS";
		z_p.password_real_s = z_p.password_n.pwddb_s("SYS_REAL_PW", "_PASSWORD_REAL", "IN");
		z_p.password_test_s = z_p.password_n.pwddb_s("SYS_TEST_PW", "_PASSWORD_TEST", "IN");
		z_p.password_link_s = z_p.password_n.pwddb_s("SYS_LINK_PW", "_PASSWORD_LINK", "IN");
	}

	public static List<string> sql_a(params string[] sql_sxi)
	{
		ii_z_mt_l z_mt_p = z_mt("MYSQL");
		foreach (string s in sql_sxi) Assert.True(0 == z_mt_p.sql_n.sql_dbo_zzzz1(s), z_mt_p.z_p.err_s + " " + s);
		z_mt_p.sql_n.sql_close_v(z_mt_p.z_p.COMMIT, 0);
		return z_mt_p.sql_n.s_sql_a;
	}

	public static string root_s()
	{
		string s = AppDomain.CurrentDomain.BaseDirectory;
		while (!File.Exists(Path.Combine(s, "I.props"))) s = Path.GetDirectoryName(s.TrimEnd('/'));
		return s + "/";
	}
}

// The library tests build ii_z_l as Main does and work in a folder of their own under the temp path.
public static class lib_t
{
	public static ii_z_l z() { return new ii_z_l("ITIME", new string[0]); }
	public static string tmp()
	{
		string s = Path.Combine(Path.GetTempPath(), "lib_" + Path.GetRandomFileName());
		Directory.CreateDirectory(s);
		return s;
	}
}
