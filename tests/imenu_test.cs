using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Xunit;

// The IMENU window behind the licence check and the keys, clicks and paint of it (imenu_test, imenu_screen_test).
public static class imenu_t
{
	// the window of IMENU's arguments arg_sxi: option_v sets the fields option_b sets, then ii_menu_l.start2_b shows the menu
	public static ii_menu_l start_n(string[] arg_sxi, Action<ii_z_mt_l> option_v) {
		Directory.CreateDirectory("/home/I/TMP");
		ii_z_l z_n = new ii_z_l("IMENU", arg_sxi);
		z_n.bin_path_s = behind_check.root_s() + "IMENU/";
		imenu_l imenu_n = new imenu_l(z_n);
		ii_menu_l menu_n = (ii_menu_l)imenu_n.Controls[0];
		menu_n.arg_v();
		option_v(menu_n.z_mt_n);
		Assert.True(menu_n.start2_b(), z_n.err_s + " " + z_n.err2_s);
		imenu_n.Show();
		Application.DoEvents();
		return menu_n;
	}

	public static bool painted_b(ii_menu_l menu_n, string s_si) {
		foreach (IMENUWD.ii_paint_l paint_n in menu_n.z_mt_n.program_p.paint_list_n.pa_paint_a) {
			if (paint_n.data_s.Contains(s_si)) return true;
		}
		return false;
	}

	public static string painted_s(ii_menu_l menu_n) {
		string s = "";
		foreach (IMENUWD.ii_paint_l paint_n in menu_n.z_mt_n.program_p.paint_list_n.pa_paint_a) s += paint_n.y + "," + paint_n.x + ":" + paint_n.data_s + "|";
		return s;
	}

	public static void type_v(ii_menu_l menu_n, string s_si, Keys keys_ni) {
		foreach (char c in s_si) menu_n.z_mt_n.program_p.keyboard_n.key_char_v(c);
		menu_n.key_v(keys_ni, false, false);
		Application.DoEvents();
	}

	// a left click on the middle of cell x_ii, y_ii (as Mono raises it: OnMouseDown of ii_menu_l)
	public static void click_v(ii_menu_l menu_n, int x_ii, int y_ii) {
		ii_z_l z_n = menu_n.z_mt_n.z_p;
		typeof(Control).GetMethod("OnMouseDown", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(menu_n,
			new object[] { new MouseEventArgs(MouseButtons.Left, 1, (x_ii - 1) * z_n.lang_x_width + z_n.lang_x_mouse + z_n.lang_x_width / 2, (y_ii - 1) * z_n.lang_y_high + z_n.lang_y_mouse + z_n.lang_y_high / 2, 0) });
		Application.DoEvents();
	}

	// env_si=file.png (IMENU_SHOT, IMENU_SCREEN_SHOT): a screenshot of the display (ImageMagick's import)
	public static void shot_v(string env_si) {
		string file_s = Environment.GetEnvironmentVariable(env_si);
		if (string.IsNullOrEmpty(file_s)) return;
		for (int i = 0; 20 > i; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(50); }
		using (Process process_n = Process.Start("import", "-window root " + file_s)) process_n.WaitForExit(30000);
	}

	public static void end_v(ii_menu_l menu_n) {
		menu_n.z_mt_n.imenu_p.close_v();
		Application.DoEvents();
	}
}

// IMENU under Xvfb: the menu of I_MENU.TXT behind the licence check, keys into it; the real exe stops at the check.
[Collection("IMENU windows")]
public class imenu_test
{
	// the menu of option file I_TEST_TEST.I (system TEST on MRDB)
	static ii_menu_l start_n() {
		return imenu_t.start_n(new string[] { "JA", "30/600", "I_TEST_TEST.I" }, z_mt_n => {
			z_mt_n.z_p.lang_system_s = "JA";
			z_mt_n.z_p.system_s = "TEST";
			z_mt_n.z_p.system_name_s = "TEST";
			z_mt_n.z_p.db_soft_s = "MRDB";
			z_mt_n.z_p.db_c = 'L';
		});
	}

	[Fact]
	public void the_menu_is_fetched_and_painted() {
		ii_menu_l menu_n = start_n();
		ii_program_l program_n = menu_n.z_mt_n.program_p;
		Assert.Equal("NOT", program_n.program_s);
		Assert.Equal("DATA", program_n.now_kind_s);
		Assert.Equal("MENU_NO", program_n.da_now_p.name_s);
		Assert.True(imenu_t.painted_b(menu_n, "Ｉ　メニュー"), imenu_t.painted_s(menu_n));
		Assert.True(imenu_t.painted_b(menu_n, "01  販売入力"), imenu_t.painted_s(menu_n));
		Assert.True(imenu_t.painted_b(menu_n, "00  終了"), imenu_t.painted_s(menu_n));
		Assert.True(imenu_t.painted_b(menu_n, "番号を入れて"), imenu_t.painted_s(menu_n));
		// the window holds the last line (番号 @@) with its offset
		ii_z_l z_n = menu_n.z_mt_n.z_p;
		Assert.True(program_n.form_y_max * z_n.lang_y_high + z_n.lang_y_offset < menu_n.ClientSize.Height);
		imenu_t.shot_v("IMENU_SHOT");
		imenu_t.end_v(menu_n);
	}

	[Fact]
	public void a_menu_number_and_return_run_its_section_and_set_job() {
		ii_menu_l menu_n = start_n();
		imenu_t.type_v(menu_n, "02", Keys.Return);
		Assert.Equal("MENU010002", menu_n.z_mt_n.z_p.job_s);
		imenu_t.end_v(menu_n);
	}

	// 00 (typed, or Esc which types it) sets _JOB='' (I_MENU.TXT): the menu is popped and the window closes
	[Theory]
	[InlineData("00", Keys.Return)]
	[InlineData("0", Keys.Escape)]
	public void zero_zero_or_escape_closes_the_window(string s_si, Keys keys_ni) {
		ii_menu_l menu_n = start_n();
		imenu_t.type_v(menu_n, s_si, keys_ni);
		Assert.Equal("", menu_n.z_mt_n.z_p.job_s);
		Assert.Equal(9, menu_n.sw_start);
		Assert.True(menu_n.z_mt_n.imenu_p.IsDisposed);
	}

	[Fact]
	public void a_click_on_a_menu_line_runs_its_number() {
		ii_menu_l menu_n = start_n();
		IMENUWD.ii_paint_l line_n = menu_n.z_mt_n.program_p.paint_list_n.pa_paint_a.Find(paint_n => paint_n.data_s.Contains("02  在庫照会"));
		imenu_t.click_v(menu_n, line_n.x + line_n.data_s.IndexOf("02") + 1, line_n.y);
		Assert.Equal("02  在庫照会", menu_n.z_mt_n.mouse_paint_p.data_s.Trim());
		Assert.Equal("MENU010002", menu_n.z_mt_n.z_p.job_s);
		imenu_t.end_v(menu_n);
	}

	[Fact]
	public void a_wrong_entry_shows_the_message_of_the_language_file() {
		ii_menu_l menu_n = start_n();
		imenu_t.type_v(menu_n, "77", Keys.Return);
		Assert.True(imenu_t.painted_b(menu_n, "入力に誤りがあります"), imenu_t.painted_s(menu_n));
		Assert.Equal("MENU_NO", menu_n.z_mt_n.program_p.da_now_p.name_s);
		Assert.NotEqual("MENU010077", menu_n.z_mt_n.z_p.job_s);
		imenu_t.end_v(menu_n);
	}

	[Fact]
	public void the_exe_without_an_accepted_option_file_reports_the_error() {
		string exe_s = behind_check.root_s() + "IMENU/bin/Debug/IMENU.exe";
		Assert.True(File.Exists(exe_s), "build IMENU/IMENU.csproj first");
		ProcessStartInfo info_n = new ProcessStartInfo("mono", "\"" + exe_s + "\" JA 30/600 I_NOSERVER_NOSYSTEM.I") {
			UseShellExecute = false, RedirectStandardError = true, RedirectStandardOutput = true
		};
		using (Process process_n = Process.Start(info_n)) {
			string err_s = "";
			System.Threading.Tasks.Task line_n = System.Threading.Tasks.Task.Run(() => {
				for (string s; !err_s.Contains("I_NOSERVER_NOSYSTEM.I") && null != (s = process_n.StandardError.ReadLine()); ) { err_s += s; }
			});
			bool ok_b = line_n.Wait(60000);
			try { process_n.Kill(); } catch (Exception) { }
			Assert.True(ok_b, "no error reported");
			Assert.Contains("I_NOSERVER_NOSYSTEM.I", err_s);
		}
	}
}
