using System.Diagnostics;
using System.IO;
using Xunit;

// The section language as ITIME runs it: program lines in z_p.s_program_a (file-no, seq, line), fetch_b, then the BEGIN section.
public class section_test
{
	ii_z_mt_l z_mt;
	ii_z_l z_p;

	int run_i(string real_test_si, params string[] line_sxi)
	{
		z_mt = behind_check.z_mt("MYSQL");
		z_p = z_mt.z_p;
		z_p.bin_path_s = behind_check.root_s() + "ITIME/bin/Debug/";
		z_mt.program_list_n = new ii_program_list_l(z_p, z_mt);
		z_mt.program_c = 'T';
		z_p.test_s = z_p.real_test_s = real_test_si;
		z_p.job_s = "TSEC500101";
		z_p.menu_permission_s = "ZZZZ";
		for (int i = 0; i < line_sxi.Length; i++) { z_p.add_s(z_p.s_program_a, "0"); z_p.add_s(z_p.s_program_a, (i + 1).ToString()); z_p.add_s(z_p.s_program_a, line_sxi[i]); }
		z_p.program_a_max = z_p.count_s_i(z_p.s_program_a);
		Assert.True(z_mt.program_p.fetch_b(), z_p.err_s);
		int rc_i = z_mt.program_p.section("BEGIN", z_mt.program_p.BEGIN_0);
		z_mt.read_write_all_close_v();
		return rc_i;
	}

	string v_s(string name_si) { Assert.True(z_mt.program_p.find_name_b(name_si), name_si); return z_mt.program_p.da_find_name_data_p.data_s; }

	[Fact]
	public void set_compute_read_write_if_and_loop_in_a_begin_section()
	{
		string dir_s = lib_t.tmp() + "/";
		File.WriteAllText(dir_s + "in.txt", "A1\tB1\nA2\tB2\n");
		Assert.Equal(0, run_i("TEST",
			"WORK=W_A{10}", "WORK=W_B{10}", "WORK=W_N{7,2,-}", "WORK=W_M{7,2,-}", "WORK=W_C{3,,-}", "WORK=W_E{5}", "WORK=W_R{5}",
			"=SET{W_A='AB'+'CD'};SET{W_A+='E',W_B@MARK3='>=',W_B@LENGTH1=4};SET{_UPPER='abc'};SET{W_R=_UPPER}",
			"=COMPUTE{W_N=2/3};COMPUTE{W_M=2/3}CUT;COMPUTE{W_N=1/0};IF_ERROR;SET{W_E='DIV'};END_IF",
			"=LOOP{};READ{" + dir_s + "in.txt,W_A,W_B};IF_ERROR;SKIP_LOOP;END_IF;WRITE{" + dir_s + "out.csv,W_B,W_A,'x,y'};LOOP_END",
			"=SET{W_C=0};LOOP{3};COMPUTE{W_C=W_C+_COUNTER};LOOP_END",
			"=IF{W_C=7};SET{W_E='BAD'};IF{W_C=6};SET{W_E='BAD2'};END_IF;ELSE;SET{W_B='SKIP'};END_IF",
			"=JUMP{L1};SET{W_E='JMP'};LABEL{L1}"));
		Assert.Equal("A2", v_s("W_A"));
		Assert.Equal(">=", z_mt.program_p.da_work_a[1].mark3_s);
		Assert.Equal(4, z_mt.program_p.da_work_a[1].length1);
		Assert.Equal("ABC", v_s("W_R"));
		Assert.Equal("0.67", v_s("W_N"));
		Assert.Equal("0.66", v_s("W_M"));
		Assert.Equal("DIV", v_s("W_E"));
		Assert.Equal("6", v_s("W_C"));
		Assert.Equal("SKIP", v_s("W_B"));
		Assert.Equal("B1,A1,\"x,y\"\nB2,A2,\"x,y\"\n", File.ReadAllText(dir_s + "out.csv"));
	}

	[Fact]
	public void a_bad_command_and_an_unhandled_division_stop_the_section()
	{
		Assert.Equal(9, run_i("TEST", "=SET{W_A=1};FOO{1}"));
		Assert.Equal("bad command \"FOO\"", z_p.err_s);
		Assert.Equal(5, run_i("TEST", "WORK=W_N{5,,-}", "=COMPUTE{W_N=1/0};SET{W_N=2}"));
		Assert.Equal("", z_mt.program_p.da_work_a[0].data_s);
	}

	[Fact]
	public void insert_program_0_2_3_and_replace_all_on_mariadb()
	{
		string t_s = "i_sys_r_m_zzzz.TSEC_TABLE", in_s = "i_sys_r_m_zzzz.TSEC_IN", p2_s = "i_sys_r_m_zzzz.TSEC_P2";
		string z_s = "," + behind_check.z_mt("MYSQL").z_create_s() + ")";
		behind_check.sql_a("CREATE TABLE IF NOT EXISTS " + t_s + "(T_KEY CHAR(4) NOT NULL PRIMARY KEY,T_NAME VARCHAR(20) DEFAULT ' ' NOT NULL,T_QTY DECIMAL(7) DEFAULT 0 NOT NULL" + z_s,
			"CREATE TABLE IF NOT EXISTS " + in_s + "(T_KEY CHAR(4) NOT NULL PRIMARY KEY,T_NAME VARCHAR(20) DEFAULT ' ' NOT NULL" + z_s, "DELETE FROM " + t_s, "DELETE FROM " + in_s,
			"CREATE TABLE IF NOT EXISTS " + p2_s + "(T_NAME VARCHAR(20) NOT NULL,T_QTY DECIMAL(7) NOT NULL)", "DELETE FROM " + p2_s,
			"INSERT INTO " + in_s + "(T_KEY,T_NAME) VALUES('K1','NEW1'),('K3','THREE')");
		Assert.Equal(0, run_i("REAL", "WORK=T_KEY{4}", "WORK=T_NAME{20}", "WORK=T_QTY{7,,-}",
			"=SET{T_KEY='K1',T_NAME='ONE',T_QTY=5};INSERT{" + t_s + "}{T_KEY,T_NAME,T_QTY}",
			"=SET{T_KEY='K2',T_NAME='TWO',T_QTY=7};PROGRAM{2}{T_NAME,T_QTY}{" + t_s + "}{T_KEY};PROGRAM2{2}{T_NAME,T_QTY}{" + p2_s + "}{}",
			"=SET{T_KEY='K1',T_NAME='UNO'};PROGRAM{3}{T_NAME}{" + t_s + "}{T_KEY};SET{T_NAME='',T_QTY=0};PROGRAM{0}{T_NAME,T_QTY}{" + t_s + "}{T_KEY}",
			"=REPLACE_ALL{" + t_s + "}{" + in_s + "}{T_KEY}{T_NAME}"));
		Assert.Equal("UNO", v_s("T_NAME"));
		Assert.Equal("5", v_s("T_QTY"));
		Assert.Equal(0, z_mt.sql_n.sql_dbo_zzzz1("SELECT T_KEY,T_NAME,T_QTY FROM " + t_s + " WHERE Z_CANCEL=' ' ORDER BY T_KEY"));
		Assert.Equal(new[] { "K1", "NEW1", "5", "K3", "THREE", "0" }, z_mt.sql_n.s_sql_a);
		Assert.Equal(0, z_mt.sql_n.sql_dbo_zzzz1("SELECT T_NAME,T_QTY FROM " + p2_s));
		Assert.Equal(new[] { "TWO", "7" }, z_mt.sql_n.s_sql_a);
		z_mt.sql_n.sql_close_v(z_p.COMMIT, 0);
	}

	static string run_s(string file_si, string arg_si) {
		using (Process process_n = Process.Start(new ProcessStartInfo(file_si, arg_si) { UseShellExecute = false, RedirectStandardOutput = true })) {
			string s = process_n.StandardOutput.ReadToEnd();
			process_n.WaitForExit();
			return s;
		}
	}

	// ICHART{name}{}{file}{sql}: the chart table's rows (TEST main database) and the SQL's into files, ICHARTUD.EXE beside ITIME.exe shows them
	[Fact]
	public void ichart_writes_the_chart_files_and_starts_ichart()
	{
		string file_s = "/home/I/I.SYS/TMP_TEST/TSEC50010100ICHARTA";
		File.Delete(file_s + "1.TXT");
		ii_z_mt_l t_n = behind_check.z_mt("MYSQL");
		t_n.z_p.real_test_s = "TEST";
		foreach (string s in new[] { "DELETE FROM i_sys_t_m_zzzz.ZZZZZZ_CHART_TABLE WHERE SYSTEM_CHART='TSEC'",
			"INSERT INTO i_sys_t_m_zzzz.ZZZZZZ_CHART_TABLE(SYSTEM_CHART,SYSTEM_CHART_NO,SYSTEM_CHART_KEY1,SYSTEM_CHART_KEY2,SYSTEM_CHART_DATA1) VALUES('TSEC',1,'T','TEXT','Tsec chart'),('TSEC',1,' ','CHART_TYPE','Column'),('TSEC',1,' ','LEGEND_TEXT','Qty')" })
			Assert.True(0 == t_n.sql_n.sql_sql(t_n.sql_n.s_sql_a, "SQL", "TEST", "", "", s, "", "", "", ""), t_n.z_p.err_s);
		t_n.sql_n.sql_close_v(t_n.z_p.COMMIT, 0);
		Assert.Equal(0, run_i("TEST", "=ICHART{TSEC}{}{A}{SELECT 'Jan',10 UNION ALL SELECT 'Feb',20}"));
		Assert.Equal("CHART_TYPE=Column\nLEGEND_TEXT=Qty\nT.TEXT=Tsec chart\n", File.ReadAllText(file_s + "1.TXT"));
		Assert.Equal("Jan\t10\nFeb\t20\n", File.ReadAllText(file_s + "2.TXT"));
		string window_s = "";
		for (int i = 0; 60 > i && "" == window_s; i++) { System.Threading.Thread.Sleep(500); window_s = run_s("xdotool", "search --name \"^TSEC CHART$\""); }
		run_s("pkill", "-f ICHARTUD.EXE");
		Assert.NotEqual("", window_s);
	}
}
