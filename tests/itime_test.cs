using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using Xunit;

// ITIME behind the licence check: Main's path from the line after the check (begin_v, [cgi_b,] mid_v, what option_b sets, main2_i)
// on the local MariaDB, with the test's own menu, program, time and person rows; and the real exe, which stops at the check.
[Collection("itime_l")]   // itime_l's statics: its runs one at a time
public class itime_test
{
	const string T_S = "i_sys_r_m_zzzz.ZZZZZZ_I_", OUT_S = "i_sys_r_m_zzzz.TIME_OUT";

	static ii_z_mt_l z_mt_n() { return (ii_z_mt_l)typeof(itime_l).GetField("z_mt_n", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null); }

	static string menu_s(string m_s, string test_s, string security_s, string name_s) { return "('JA','" + m_s.Substring(0, 4) + "','" + m_s.Substring(4, 2) + "','" + m_s.Substring(6, 2) + "','" + m_s.Substring(8, 2) + "','" + test_s + "','" + name_s + "','ZZZZ','" + security_s + "')"; }
	static string prog_s(string job_s, params string[] line_sxi) { string s = ""; for (int i = 0; i < line_sxi.Length; i++) s += (0 < i ? "," : "") + "('" + job_s + "'," + (i + 1) + ",'" + line_sxi[i].Replace("'", "''") + "')"; return s; }

	// the rows of the tests: menu TIME5001 (two steps), TIME5002 (a failing step), TIME8001 (a CGI job, security P); times 23:59 and 23:58
	public itime_test()
	{
		behind_check.sql_a("CREATE TABLE IF NOT EXISTS " + OUT_S + "(T_KEY CHAR(4) NOT NULL PRIMARY KEY,T_NAME VARCHAR(20) DEFAULT ' ' NOT NULL," + behind_check.z_mt("MYSQL").z_create_s() + ")",
			"DELETE FROM " + OUT_S, "DELETE FROM " + T_S + "MENU_TABLE WHERE SYSTEM_MENU0='TIME'", "DELETE FROM " + T_S + "PROGRAM_TABLE WHERE SYSTEM_JOB LIKE 'TIME%'",
			"DELETE FROM " + T_S + "TIME_TABLE WHERE SYSTEM_HH='23'", "DELETE FROM " + T_S + "TIME_LOG_TABLE WHERE SYSTEM_MENU0='TIME'", "DELETE FROM " + T_S + "USE_TABLE WHERE SYSTEM_JOB LIKE 'TIME%'",
			"DELETE FROM " + T_S + "PERSON_TABLE WHERE SYSTEM_PERSON='TUSER'",
			"INSERT INTO " + T_S + "MENU_TABLE(SYSTEM_LANG,SYSTEM_MENU0,SYSTEM_MENU1,SYSTEM_MENU2,SYSTEM_MENU3,SYSTEM_TEST,SYSTEM_MENU,SYSTEM_PERMISSION,SYSTEM_SECURITY) VALUES"
			+ menu_s("TIME500101", " ", " ", "STEP ONE") + "," + menu_s("TIME500102", " ", " ", "STEP TWO") + "," + menu_s("TIME500201", " ", " ", "FAILS") + "," + menu_s("TIME800101", "TEST", "P", "CGI JOB"),
			"INSERT INTO " + T_S + "PROGRAM_TABLE(SYSTEM_JOB,SYSTEM_SEQ,SYSTEM_PROGRAM) VALUES"
			+ prog_s("TIME500101", "WORK=T_KEY{4}", "WORK=T_NAME{20}", "=SET{T_KEY='S1',T_NAME='ONE'};INSERT{" + OUT_S + "}{T_KEY,T_NAME}") + ","
			+ prog_s("TIME500102", "WORK=T_KEY{4}", "WORK=T_NAME{20}", "=SET{T_KEY='S2',T_NAME='TWO'};INSERT{" + OUT_S + "}{T_KEY,T_NAME}") + ","
			+ prog_s("TIME500201", "WORK=T_KEY{4}", "=SET{T_KEY='S3'};ERROR{STEP FAILED}") + ","
			+ prog_s("TIME800101", "WORK=T_A{40}", "=SET{T_A='<p>'+#A+'</p>'};WRITE{/dev/stdout,T_A}"),
			"INSERT INTO " + T_S + "TIME_TABLE(SYSTEM_HH,SYSTEM_MIN,SYSTEM_TEST,SYSTEM_MENU0,SYSTEM_MENU1,SYSTEM_MENU2) VALUES('23','59',' ','TIME','50','01'),('23','58',' ','TIME','50','02')",
			"INSERT INTO " + T_S + "PERSON_TABLE(SYSTEM_PERSON,SYSTEM_PASSWORD,SYSTEM_PERMISSION,SYSTEM_SECURITY,SYSTEM_PERSON_NAME) VALUES('TUSER','" + lib_t.z().password_n.pwd_s("TUSER", "SETUP", "PW") + "','ZZZZ','P','TEST USER')");
	}

	// batch: ITIME lang timeouts REAL|TEST system - HH MM menu|/ ALL|ONE|..
	static int batch_i(params string[] arg_sxi)
	{
		itime_l.begin_v(arg_sxi);
		itime_l.mid_v();
		behind_check.option_v(z_mt_n(), "MYSQL", "JA");
		return itime_l.main2_i();
	}

	// the time table row of 23:MM: REAL status|begin job|end job|message|TEST status
	static string time_s(string mm_si) { return string.Join("|", behind_check.sql_a("SELECT SYSTEM_REAL_STATUS,SYSTEM_REAL_BEGIN_JOB,SYSTEM_REAL_END_JOB,SYSTEM_REAL_MESSAGE,SYSTEM_TEST_STATUS FROM " + T_S + "TIME_TABLE WHERE SYSTEM_HH='23' AND SYSTEM_MIN='" + mm_si + "'")); }

	[Fact]
	public void batch_all_one_and_a_failing_step()
	{
		Assert.Equal(0, batch_i("JA", "30", "600", "REAL", "SYS", "-", "23", "59", "/", "ALL"));
		Assert.Equal(new[] { "S1", "ONE", "S2", "TWO" }, behind_check.sql_a("SELECT T_KEY,T_NAME FROM " + OUT_S + " ORDER BY T_KEY"));
		Assert.Equal(new[] { "BEGIN:TIME5001", "START:TIME500101", "STOP:TIME500101", "START:TIME500102", "STOP:TIME500102", "END:TIME5001" },
			behind_check.sql_a("SELECT CONCAT(TRIM(SYSTEM_MARK),':',TRIM(SYSTEM_JOB)) FROM " + T_S + "TIME_LOG_TABLE WHERE SYSTEM_MENU0='TIME' ORDER BY SYSTEM_COUNT"));
		Assert.Equal("|TIME500101|TIME5001||", time_s("59"));
		Assert.Equal(new[] { "1", "1" }, behind_check.sql_a("SELECT SYSTEM_USE FROM " + T_S + "USE_TABLE WHERE SYSTEM_JOB LIKE 'TIME50010%' ORDER BY SYSTEM_JOB"));

		behind_check.sql_a("DELETE FROM " + OUT_S);
		Assert.Equal(0, batch_i("JA", "30", "600", "REAL", "SYS", "-", "23", "59", "TIME5001", "ONE"));
		Assert.Equal(new[] { "S1", "ONE" }, behind_check.sql_a("SELECT T_KEY,T_NAME FROM " + OUT_S));

		File.Delete("/home/I/I.SYS/TMP_TEST/_TRACE.TXT");
		Assert.Equal(0, batch_i("JA", "30", "600", "TEST", "SYS", "-", "23", "58", "/", "ALL"));
		Assert.Equal("||||ERROR", time_s("58"));
		Assert.Equal(new[] { "TIME500201", "STEP FAILED [BEGIN] ERROR{STEP FAILED}" }, behind_check.sql_a("SELECT SYSTEM_TEST_END_JOB,SYSTEM_TEST_MESSAGE FROM " + T_S + "TIME_TABLE WHERE SYSTEM_HH='23' AND SYSTEM_MIN='58'"));
		Assert.Contains("*?(ERROR)?*STEP FAILED", File.ReadAllText("/home/I/I.SYS/TMP_TEST/_TRACE.TXT"));
	}

	// stdout (file descriptor 1: ii_cgi_l writes to Console.OpenStandardOutput) through a pipe, as a web server reads it
	[DllImport("libc")] static extern int pipe(int[] fd_ai);
	[DllImport("libc")] static extern int dup(int fd_i);
	[DllImport("libc")] static extern int dup2(int fd_i, int fd2_i);
	[DllImport("libc")] static extern int close(int fd_i);
	[DllImport("libc")] static extern IntPtr read(int fd_i, byte[] b_ai, IntPtr n_i);
	// method GET: QUERY_STRING; POST: CONTENT_LENGTH characters of stdin
	static string cgi_s(string path_info_si, string method_si, string query_si)
	{
		Environment.SetEnvironmentVariable("PATH_INFO", path_info_si);
		Environment.SetEnvironmentVariable("REQUEST_METHOD", method_si);
		Environment.SetEnvironmentVariable("QUERY_STRING", "GET" == method_si ? query_si : "");
		Environment.SetEnvironmentVariable("CONTENT_LENGTH", "GET" == method_si ? "" : query_si.Length.ToString());
		Console.SetIn(new StringReader(query_si));
		int[] fd_a = new int[2];
		pipe(fd_a);
		TextWriter out_n = Console.Out;
		int save_i = dup(1);
		dup2(fd_a[1], 1);
		close(fd_a[1]);
		System.Threading.Tasks.Task<string> text_n = System.Threading.Tasks.Task.Run(() => {
			MemoryStream m_n = new MemoryStream();
			byte[] b_a = new byte[4096];
			for (int n; 0 < (n = (int)read(fd_a[0], b_a, (IntPtr)b_a.Length)); ) m_n.Write(b_a, 0, n);
			close(fd_a[0]);
			return System.Text.Encoding.UTF8.GetString(m_n.ToArray());
		});
		try
		{
			itime_l.begin_v(new string[0]);
			z_mt_n().z_p.job_s = "CGI";
			behind_check.option_v(z_mt_n(), "MYSQL", "JA");
			if (itime_l.cgi_b()) { itime_l.mid_v(); itime_l.main2_i(); }
		}
		finally { Console.Out.Flush(); dup2(save_i, 1); close(save_i); Console.SetOut(out_n); }
		Assert.True(text_n.Wait(30000));
		return text_n.Result;
	}

	[Fact]
	public void cgi_runs_the_job_with_its_form_and_shows_the_error_box()
	{
		string s = cgi_s("/cgi-bin/test_ja_TIME800101.cgi", "GET", "a=Hello+%E3%81%82&_person=TUSER&_password=PW");
		Assert.StartsWith("Content-Type: text/html;\n\n<!DOCTYPE html><html lang=\"ja\">", s);
		Assert.Contains("</head><body>\n<div class=\"purple\">", s);
		Assert.Contains("</div>\n<p>Hello あ</p>\n<form action=\"test_ja_TIME800101.cgi\" method=\"post\">", s);
		Assert.Contains("<input type=\"hidden\" name=\"_job\" value=\"time800101\">", s);
		Assert.Contains("PASSWORD <input type=\"password\" name=\"_password\"", s);
		Assert.EndsWith("</body></html>\n", s);
		Assert.DoesNotContain("Hello", s = cgi_s("/cgi-bin/test_ja_TIME800101.cgi", "POST", "a=Hello&_person=TUSER&_password=NG"));
		Assert.Contains("*ERROR* PERSON OR PASSWORD", s);
		Assert.Contains(" value=\"TUSER\">", s);
		s = cgi_s("/cgi-bin/test_ja_TIME500101.cgi", "GET", "a=1");
		Assert.Contains("<div class=\"red\">", s);
		Assert.Contains("PATH_INFO(not found job)<br>", s);
		Assert.EndsWith("</body></html>\n", s);
	}

	[Fact]
	public void the_exe_stops_at_the_licence_check_with_rc_9_and_its_error_file()
	{
		string exe_s = behind_check.root_s() + "ITIME/bin/Debug/ITIME.exe", err_s = "/home/I/SHARE/MESSAGE/ERROR_ZZZZ000000.TXT";
		Assert.True(File.Exists(exe_s), "build ITIME/ITIME.csproj first");
		File.Delete(err_s);
		using (Process process_n = Process.Start(new ProcessStartInfo("mono", "\"" + exe_s + "\" JA 30 600 TEST NOSYS - 23 59 TIME5001 ALL") { UseShellExecute = false }))
		{
			Assert.True(process_n.WaitForExit(60000));
			Assert.Equal(9, process_n.ExitCode);
		}
		Assert.Contains("ERROR(ZZZZ000000)", File.ReadAllText(err_s));
		Assert.Contains("_NOSYS.I", File.ReadAllText(err_s));
		string dir_s = Path.Combine(lib_t.tmp(), "a b") + "/";   // installed in a folder whose path holds a blank: the option file is looked for there
		Directory.CreateDirectory(dir_s);
		foreach (string f in Directory.GetFiles(Path.GetDirectoryName(exe_s))) File.Copy(f, dir_s + Path.GetFileName(f));
		File.Delete(err_s);
		using (Process process_n = Process.Start(new ProcessStartInfo("mono", "\"" + dir_s + "ITIME.exe\" JA 30 600 TEST NOSYS - 23 59 TIME5001 ALL") { UseShellExecute = false }))
			Assert.True(process_n.WaitForExit(60000));
		Assert.Contains("\"" + dir_s + "I_", File.ReadAllText(err_s));
	}
}
