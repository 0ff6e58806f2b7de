// The windows of IMENU and ICHART and the statics of itime_l do not bear parallel runs under Mono: the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// behind_check.z_mt("MYSQL"|"IBM_DB2"|"ORACLE"): ii_z_l + ii_z_mt_l built as ITIME's Main builds them, with the fields option_b sets (server localhost, system SYS, the passwords of 002_part/I_SYS.sql) set directly: the licence check is not passed.
// behind_check.option_v(z_mt, db_soft): only the fields option_b sets, on objects already built (itime_l.begin_v's).
public static class behind_check
{
	public static ii_z_mt_l z_mt(string db_soft_si)
	{
		ii_z_l z_p = new ii_z_l("ITIME", new string[0]);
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
}
