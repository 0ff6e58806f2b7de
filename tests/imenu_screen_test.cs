using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;

// IMENU runs a screen program chosen from the menu (behind the licence check): the job MENU010003 (menu entry 03 of I_MENU.TXT) is an
// INPUT program over the test table i_sys_r_m_zzzz.TITEM_TABLE; its menu row, program lines and records are loaded here.
[Collection("IMENU windows")]
public class imenu_screen_test
{
	const string TABLE_S = "i_sys_r_m_zzzz.TITEM_TABLE";
	static readonly string[] PROGRAM_SX = {
		"* TITEM: item master (key, name, quantity); a page of 5 lines",
		"PROGRAM=INPUT,M," + TABLE_S,
		"LINE=5",
		"FORM=             コード 品名                 数量",
		"FORM=@@@@@@ @@@@@@@@@@@@@@@@@@@@ @@@@@@@",
		"DATA={K}ITEM_CODE{6}",
		"DATA=ITEM_NAME{20}",
		"DATA=ITEM_QTY{6,0,+}",
		"START",
		"=SET{#PICK=ITEM_CODE};",
		"STOP_BEFORE",
		"=IF{ITEM_QTY>999999};ERROR{too many};END_IF;",
		"STOP_AFTER",
		"=SET{#LAST=ITEM_CODE};",
	};

	ii_menu_l menu_n;
	ii_z_mt_l z_mt { get { return menu_n.z_mt_n; } }
	ii_program_l pr { get { return z_mt.program_p; } }

	List<string> select_a(string sql_si) {
		List<string> s_a = new List<string>();
		Assert.True(0 == z_mt.sql_n.sql_dbo_zzzz2(s_a, sql_si), z_mt.z_p.err_s);
		return s_a;
	}

	// the test rows loaded (the job of menu entry no_si: program_sx of kind_si), then the window behind the licence check
	// (the option fields of system SYS, behind_check), the menu shown
	void start_v(string no_si = "03", string kind_si = "INPUT", string[] program_sx = null) {
		program_sx = program_sx ?? PROGRAM_SX;
		const string M_S = "i_sys_r_m_zzzz.ZZZZZZ";
		string program_s = "";
		for (int i = 0; program_sx.Length > i; i++) program_s += (0 < i ? "," : "") + "('MENU0100" + no_si + "'," + (i + 1) + ",'" + program_sx[i].Replace("'", "''") + "')";
		string item_s = "";
		for (int i = 1; 8 >= i; i++) item_s += (1 < i ? "," : "") + "('T00" + i + "','品目" + i + "'," + (i * 10) + ")";
		behind_check.sql_a("DELETE FROM " + M_S + "_I_MENU_TABLE WHERE SYSTEM_LANG='JA' AND SYSTEM_MENU0='MENU' AND SYSTEM_MENU1='01' AND SYSTEM_MENU3='" + no_si + "'",
			"INSERT INTO " + M_S + "_I_MENU_TABLE(SYSTEM_LANG,SYSTEM_MENU0,SYSTEM_MENU1,SYSTEM_MENU2,SYSTEM_MENU3,SYSTEM_MENU,SYSTEM_PERMISSION,SYSTEM_PART,SYSTEM_SECURITY,SYSTEM_PROGRAM_KIND) VALUES('JA','MENU','01','00','" + no_si + "','品目マスター','ZZZZ','ZZ','X','" + kind_si + "')",
			"DELETE FROM " + M_S + "_I_PROGRAM_TABLE WHERE SYSTEM_JOB='MENU0100" + no_si + "'",
			"INSERT INTO " + M_S + "_I_PROGRAM_TABLE(SYSTEM_JOB,SYSTEM_SEQ,SYSTEM_PROGRAM) VALUES" + program_s,
			"CREATE TABLE IF NOT EXISTS " + TABLE_S + "(ITEM_CODE CHAR(6) DEFAULT ' ' NOT NULL,ITEM_NAME VARCHAR(40) DEFAULT ' ' NOT NULL,ITEM_QTY INT DEFAULT 0 NOT NULL," + behind_check.z_mt("MYSQL").z_create_s() + ",PRIMARY KEY(ITEM_CODE)) COLLATE utf8mb4_general_ci",
			"DELETE FROM " + TABLE_S,
			"INSERT INTO " + TABLE_S + "(ITEM_CODE,ITEM_NAME,ITEM_QTY) VALUES" + item_s);
		menu_n = imenu_t.start_n(new string[] { "JA", "30/600", "I_LOCALHOST_SYS.I", "", "REAL" }, z_mt_n => behind_check.option_v(z_mt_n, "MYSQL", "JA"));
	}

	void type_v(string s_si, Keys keys_ni) { imenu_t.type_v(menu_n, s_si, keys_ni); }

	bool painted_b(string s_si) { return imenu_t.painted_b(menu_n, s_si); }

	string painted_s() { return imenu_t.painted_s(menu_n); }

	// the line of the text s_si; the texts painted on line y_ii
	int y_i(string s_si) { return pr.paint_list_n.pa_paint_a.Find(paint_n => s_si == paint_n.data_s).y; }
	string line_s(int y_ii) { return string.Join("|", pr.paint_list_n.pa_paint_a.FindAll(paint_n => y_ii == paint_n.y).ConvertAll(paint_n => paint_n.data_s)); }

	// the START field of record rec_ii (1..): Down from the first line of the page
	void record_v(int rec_ii) {
		while (pr.record_cnt < rec_ii) menu_n.key_v(Keys.Down, false, false);
		Assert.Equal(rec_ii, pr.record_cnt);
	}

	string row_s(string code_si) {
		return string.Join("|", select_a("SELECT ITEM_NAME,ITEM_QTY,CASE WHEN Z_CANCEL=' ' THEN '' ELSE 'X' END FROM " + TABLE_S + " WHERE ITEM_CODE='" + code_si + "'"));
	}

	[Fact]
	public void the_job_from_the_menu_lists_adds_changes_deletes_pages_and_esc_returns() {
		start_v();
		type_v("03", Keys.Return);
		Assert.Equal("INPUT", pr.program_s);
		Assert.Equal("START", pr.now_kind_s);
		Assert.Equal(8, pr.record_max);
		Assert.Equal(5, pr.form_max);
		Assert.True(painted_b("品目1") && painted_b("T005") && !painted_b("T006"), painted_s());
		imenu_t.shot_v("IMENU_SCREEN_SHOT");
		// page down (Left: the SET line, Down: the next page), back to the list (Left)
		menu_n.key_v(Keys.Left, false, false);
		Assert.Equal("SET", pr.now_kind_s);
		menu_n.key_v(Keys.Down, false, false);
		Assert.Equal(2, pr.page_now);
		Assert.True(painted_b("T006") && painted_b("品目8"), painted_s());
		menu_n.key_v(Keys.Left, false, false);
		Assert.Equal("START", pr.now_kind_s);
		Assert.Equal(6, pr.record_cnt);
		// add on the blank line after the last record
		record_v(9);
		type_v("2", Keys.Return);
		Assert.Equal("ITEM_CODE", pr.da_now_p.name_s);
		type_v("T100", Keys.Return);
		type_v("NEW ITEM", Keys.Return);
		type_v("12", Keys.Return);
		Assert.Equal("NEW ITEM|12|", row_s("T100"));
		Assert.True(painted_b("追加しました"), painted_s());
		Assert.Equal("START", pr.now_kind_s);
		// a wrong type in the numeric field: refused with NG_DATA of the language file, the field stays
		record_v(10);
		type_v("2", Keys.Return);
		type_v("T101", Keys.Return);
		type_v("X", Keys.Return);
		type_v("1-2", Keys.Return);
		Assert.True(painted_b("入力に誤りがあります"), painted_s());
		Assert.Equal("ITEM_QTY", pr.da_now_p.name_s);
		Assert.Equal("", row_s("T101"));
		menu_n.key_v(Keys.Escape, false, false);
		Assert.Equal("START", pr.now_kind_s);
		// change the quantity of T001 (page 1, line 1)
		menu_n.key_v(Keys.Left, false, false);
		menu_n.key_v(Keys.Up, false, false);
		menu_n.key_v(Keys.Left, false, false);
		Assert.Equal(1, pr.record_cnt);
		type_v("2", Keys.Return);
		Assert.Equal("T001", pr.da_now_p.data_s);
		type_v("", Keys.Return);
		type_v("", Keys.Return);
		for (int i = 0; 3 > i; i++) menu_n.key_v(Keys.Back, false, false);
		type_v("77", Keys.Return);
		Assert.Equal("品目1|77|", row_s("T001"));
		Assert.Equal("変更しました||T001|品目1|77", line_s(y_i("T001")));
		// delete T002: START 1, then 1 at the judge
		record_v(2);
		type_v("1", Keys.Return);
		Assert.Equal("JUDGE", pr.now_kind_s);
		type_v("1", Keys.Return);
		Assert.Equal("品目2|20|X", row_s("T002"));
		Assert.Equal("取り消しました||T002|品目2|20", line_s(y_i("T002")));
		// Esc: back to the menu
		menu_n.key_v(Keys.Escape, false, false);
		Application.DoEvents();
		Assert.Equal("NOT", pr.program_s);
		Assert.Equal("MENU_NO", pr.da_now_p.name_s);
		Assert.True(painted_b("Ｉ　メニュー"), painted_s());
		Assert.DoesNotContain("品目マスター", z_mt.imenu_p.Text);
		// 00 closes IMENU, as on a fresh menu
		type_v("00", Keys.Return);
		Assert.True(z_mt.imenu_p.IsDisposed);
	}

	// an OUTPUT program (menu entry 01): each record's key and fields on its own line under the FORM's header; Down moves the caret
	// to the next record, scrolling one record past the last line, without blanking any
	[Fact]
	public void an_output_program_lists_each_record_on_its_line_under_the_header() {
		start_v("01", "OUTPUT", new string[] { "PROGRAM=OUTPUT,S," + TABLE_S, "LINE=2", "FORM=CODE   NAME                  QTY",
			"FORM=@@@@@@ @@@@@@@@@@@@@@@@@@@@ @@@@@@@", "DATA={K}ITEM_CODE{6}", "DATA=ITEM_NAME{20}", "DATA=ITEM_QTY{6,0,+}" });
		type_v("01", Keys.Return);
		int y = y_i("T001");
		for (int i = 1; 3 >= i; i++) {
			Assert.Equal(i, pr.record_cnt);
			Assert.Equal("CODE   NAME                  QTY", line_s(y - 1));
			Assert.Equal(3 > i ? "T001|品目1|10" : "T002|品目2|20", line_s(y));
			Assert.Equal(3 > i ? "T002|品目2|20" : "T003|品目3|30", line_s(y + 1));
			menu_n.key_v(Keys.Down, false, false);
		}
		imenu_t.end_v(menu_n);
	}

	// _RETURN_SQL=1 set by STOP_AFTER: after the write the Return goes to the SET line, which reads the list again (the added T000 first)
	[Fact]
	public void return_sql_reads_the_list_again_after_the_write() {
		List<string> program_a = new List<string>(PROGRAM_SX) { "=SET{_RETURN_SQL=1};" };
		start_v("03", "INPUT", program_a.ToArray());
		type_v("03", Keys.Return);
		record_v(9);
		type_v("2", Keys.Return);
		type_v("T000", Keys.Return);
		type_v("NEW ITEM", Keys.Return);
		type_v("5", Keys.Return);
		Assert.Equal("NEW ITEM|5|", row_s("T000"));
		Assert.Equal("SET", pr.now_kind_s);
		Assert.Equal(y_i("T001") - 1, y_i("T000"));
		Assert.Equal("||T000|NEW ITEM|5", line_s(y_i("T000")));
		imenu_t.end_v(menu_n);
	}

	// clicks: on record line 3 of the list (the caret to it), on the key field from the name field (back to it), on the SET lines
	[Fact]
	public void clicks_choose_a_record_and_a_field() {
		start_v();
		type_v("03", Keys.Return);
		ii_data_l start_p = z_mt.z_p.at_da(pr.da_data_a, 0), code_p = z_mt.z_p.at_da(pr.da_data_a, 1);
		imenu_t.click_v(menu_n, code_p.column + pr.column_offset + 1, code_p.line + pr.line_start + 2 * pr.line_offset);
		Assert.Equal(3, pr.record_cnt);
		Assert.Equal("START", pr.now_kind_s);
		type_v("2", Keys.Return);
		type_v("", Keys.Return);
		Assert.Equal("ITEM_NAME", pr.da_now_p.name_s);
		imenu_t.click_v(menu_n, code_p.column + pr.column + 1, code_p.line + pr.line);
		Assert.Equal("ITEM_CODE", pr.da_now_p.name_s);
		Assert.Equal("T003", pr.da_now_p.data_s);
		imenu_t.end_v(menu_n);
	}

	// menu entry 02: a field whose dictionary is {LISTBOX}{table}{column} shows the names of TITEM_TABLE; Down twice, Return (or Tab) takes the third
	[Theory]
	[InlineData(Keys.Return)]
	[InlineData(Keys.Tab)]
	public void a_listbox_dictionary_offers_candidates_and_return_takes_the_chosen(Keys keys_ni) {
		start_v("02", "NOT", new string[] { "PROGRAM=NOT", "DATA=PICK{20}{}{}{品名}{LISTBOX}{" + TABLE_S + "}{ITEM_NAME}", "DATA=NOTE{10}" });
		type_v("02", Keys.Return);
		Assert.Equal("PICK", pr.da_now_p.name_s);
		Assert.Equal(2, z_mt.listbox_n.sw);
		Assert.Equal(8, z_mt.listbox_n.listbox2_n.Items.Count);
		Assert.True(z_mt.listbox_n.listbox2_n.Visible);
		Assert.True(menu_n.ClientRectangle.Contains(z_mt.listbox_n.listbox2_n.Bounds), z_mt.listbox_n.listbox2_n.Bounds.ToString());
		menu_n.key_v(Keys.Down, false, false);
		menu_n.key_v(Keys.Down, false, false);
		menu_n.key_v(keys_ni, false, false);
		Assert.Equal(0, z_mt.listbox_n.sw);
		Assert.Equal("NOTE", pr.da_now_p.name_s);
		Assert.Equal("品目3", z_mt.z_p.at_da(pr.da_data_a, 1).data_s);
		imenu_t.end_v(menu_n);
	}
}

// The IMENU window tests run one after the other and alone (two WinForms message loops at once hang under Mono).
[CollectionDefinition("IMENU windows", DisableParallelization = true)]
public class imenu_windows { }
