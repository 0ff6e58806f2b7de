using System.Collections.Generic;
using System.Net.Http;
using Microsoft.Win32;
using System.Speech.Synthesis;
using System.Management;
using System.Net.Sockets;
using System.IO.Compression;
public partial class ii_section_l
{
	readonly int CONTINUE_NORMAL_0 = 0;
	readonly int CONTINUE_IF_M1 = -1;
	readonly int SKIP_NORMAL_1 = 1;
	readonly int SKIP_IF_2 = 2;
	readonly int IF_ERROR_3 = 3;
	private SpeechSynthesizer speak_n;
	ii_z_l z_p;
	ii_z_mt_l z_mt_p;
	ii_zz_l w_cmd_s_n;
	ii_data_l w_data_n;
	ii_read_l read_n;
	ii_zz_l w_s_n;
	string w_name_top_s = "";
	bool sw_e_program_b;
	bool sw_p_program_b;
	bool sw_n_program_b;
	bool sw_data_b;
	bool sw_0_program_b;
	int edit;
	string opt1_s = "";
	string opt2_s = "";
	string opt3_s = "";
	string opt4_s = "";
	string opt5_s = "";
	string opt6_s = "";
	string opt7_s = "";
	int prog_cmd;
	int sw_continue;
	int sw_if_error;
	int sw_jump_null;
	int cnt_back_null;
	char edit_c;
	string edit_s;
	List<string> s_work_key_a = new List<string>();
	List<string> s_work_data_a = new List<string>();
	List<string> s_work_a = new List<string>();
	string w_kind_s;
	List<string> s_key_a = new List<string>();
	List<string> s_data_a = new List<string>();
	List<ii_data_l> da_o_cursor_table_a = new List<ii_data_l>();
	string o_select_s = "";
	string o_order1_s = "";
	string o_order2_s = "";
	string o_declare_s = "";
	string o_into_s = "";
	string o_sql_key1_s = "";
	string o_sql_key2_s = "";
	string cmd2_s;
	string usr_s;
	ii_zz_l w_prog_edit_s_n;
	ii_zz_l w_prog_edit_org_s_n;
	int sw_error;
	int sw_set;
	int rc;
    int sw;
	string error_s;
	string property_s;
	string set_s;
	ii_zz_l w1_s_n;
	ii_zz_l w2_s_n;
	ii_zz_l w3_s_n;
	ii_zz_l w_type_c_n;
	bool sw_continue_b;
	bool sw_ok_password_b;
	string in_kind_s;
	ii_data_l in_data_n;
	int counter = 1;
	int counter_len_0 = 1;
    int counter_len_m = 1;
    int counter_len_p = 1;
	int counter_len_old_0 = 1;
    int counter_len_old_m = 1;
    int counter_len_old_p = 1;
	bool sw_counter_b = true;
	string[] opt1_sx;
	readonly int SKIP_LOOP_1 = 1;
	readonly int LOOP_2 = 2;
	readonly int COUNTER_SET_3 = 3;
	readonly int COUNTER_NOT_SET_4 = 4;
	readonly int IF_NOT_CHECK_5 = 5;
	readonly int SERVER_PROG_6 = 6;
	readonly int SQL_NEXT_8 = 8;
	readonly int CHECK_RC_10 = 10;
	readonly int ERROR_OPT1_NULL_11 = 11;
	readonly int ERROR_OPT2_NULL_12 = 12;
	readonly int ERROR_OPT3_NULL_13 = 13;
	readonly int ERROR_OPT4_NULL_14 = 14;
	readonly int ERROR_OPT5_NULL_15 = 15;
	readonly int CONTINUE_17 = 17;
	readonly int ABORT_SET_18 = 18;
	readonly int ABORT_PROGRAM_19 = 19;
	readonly int ABORT_CMD_20 = 20;
	readonly int ABORT_TABLE_SPACE_21 = 21;
	readonly int ABORT_OBJECT_SPACE_22 = 22;
	readonly int ABORT_MENU_23 = 23;
	readonly int ABORT_24 = 24;
	readonly int ABORT2_25 = 25;
	readonly int ERR_26 = 26;
	readonly int ERR_ERR_27 = 27;
	readonly int RETURN1_28 = 28;
	readonly int RETURN0_29 = 29;
	readonly int RETURN_RETURN_30 = 30;
	readonly string[] RESERV_SX = new string[]{"_DRIVE_FREE", "_DRIVE_TYPE", "_PART", "_JOB_PART", "_JOB_PERMISSION", "_SQL_PERMISSION", 
	"_WMI", "_CLICK", "_CODE", 
	"_CODE39", "_DATE", "_DATE_GOOD", "_DIGIT11", "_EDIT", "_DATETIME", "_DATETIME_GOOD", "_EDIT_ERROR", 
	"_ENVIRONMENT", "_SPACE", "_SPACE_ERASE", 
	"_ESC", "_RETURN_SQL", "_FULL_SIZE", "_JAN", "_NEXT", "_RANDOM", "_REAL_TEST", "_RESTORE_DB", "_TRACE", 
	"_JOB", "_JOB_CGI", "_HEAD", "_TITLE", "_PASSWORD", "_SQL_LIMIT", "_PAGE_SW", "_LOGIN_PASSWORD", "_LOGIN_ID", 
	"_UPPER", "_LOWER", "_X", "_SET", "_TRIM", "_HAVING", "_ARG", "_COMMAND", "_FIND_CHAR", "_FIND_CHAR_NOT", 
	"_FIND_CHAR_LAST", "_FIND_CHAR_LAST_NOT", "_FIND_COUNT", "_FIND_STRING", "_FIND_STRING_NOT", "_FIND_STRING_LAST", 
	"_FIND_STRING_LAST_NOT", "_AND_SPACE", 
	"_VARIABLE", "_URL_DECODE", "_URL_ENCODE", "_URL_ENCODE_DECODE", "_REGISTRY"
	};
	readonly string[] RESERV2_SX = new string[]{"_SETUP", "_DB_SOFT", "_INSTANCE", "_SYSTEM", "_SYSTEM_NAME", "_SERVER_NAME", 
	"_PASSWORD_LINK", "_PASSWORD_REAL", "_PASSWORD_TEST", "_PASSWORD64_CHECK", "_REGISTRY_WRITE", "_LANG_SYSTEM", "_PERSON"};
	
	
	char[] type_cx = new char[2];
	readonly string FILE_S = ":/\\";
	string public_link_s = "";
	string object_s = "";
    string lnk_s = "";
    string alias_s = "";
	string add_ot_s = "";
    string w_u_s = "";
    string encode_s = "";
    

    public ii_section_l(ii_z_l z_ni, ii_z_mt_l z_mt_ni)
	{
		z_p = z_ni;
		z_mt_p = z_mt_ni;
		read_n = new ii_read_l(z_p);
		w_prog_edit_s_n = new ii_zz_l();
		w_prog_edit_org_s_n = new ii_zz_l();
		w_cmd_s_n = new ii_zz_l();
		w_s_n = new ii_zz_l();
		w1_s_n = new ii_zz_l();
		w2_s_n = new ii_zz_l();
		w3_s_n = new ii_zz_l();
		w_type_c_n = new ii_zz_l();
		z_p.add_s(s_work_key_a, "");
		z_p.add_s(s_work_data_a, "");
	}

	public bool next_operand_b()
	{
		ii_zz_l o_prog_n = new ii_zz_l();
		o_prog_n.i = z_p.prog_n.i;
		return z_p.e_left_b(o_prog_n, "{", z_p.prog_s_n.s);
	}

	public bool edit_e_left_b(string s1_si, string s2_si)
	{
		int i = edit;
		while (true) {
            if (z_p.length(s2_si) <= i) { return false; }
			if (' ' < z_p.at_s_c(s2_si, i)) { break; }
			++i;
        }
		string s = z_p.upper_s(z_p.substring2_s(s2_si, i));
		if (!z_p.starts_with_b(s, z_p.upper_s(s1_si))) { return false; }
		edit = i + z_p.length(s1_si);
		return true;
	}

	public string sql_insert_s(bool sw_program2_bi)
	{
		string s_sep_s = "";
		int i;
		string s = "(";
		if (sw_program2_bi) {
			s += z_mt_p.z_insert_name_s();
			s_sep_s = ",";
		}
		i = 0;
		for (; i < z_p.count_s_i(s_work_key_a); i++) {
			s = s + s_sep_s + z_p.dot_string_s(z_p.at_s(s_work_key_a, i));
			s_sep_s = ",";
		}
		if (sw_data_b) {
			i = 0;
			for (; i < z_p.count_s_i(s_work_data_a); i++) {
				s = s + s_sep_s + z_p.dot_string_s(z_p.at_s(s_work_data_a, i));
				s_sep_s = ",";
			}
		}
		s_sep_s = "";
		s += ")VALUES(";
		if (sw_program2_bi) {
			s += z_mt_p.z_insert_value_s();
			s_sep_s = ",";
		}
		i = 0;
		for (; i < z_p.count_s_i(s_key_a); i++) {
			s = s + s_sep_s + z_p.at_s(s_key_a, i);
			s_sep_s = ",";
		}
		if (sw_data_b) {
			i = 0;
			for (; i < z_p.count_s_i(s_data_a); i++) {
				s = s + s_sep_s + z_p.at_s(s_data_a, i);
				s_sep_s = ",";
			}
		}

		return s + ")";
	}

	public int program(string opt1_si, string opt2_si, string opt3_si, string opt4_si, string opt5_si)
	{
		z_p.t_v(z_p.SE, "program(");
		string sql_cancel_0_s = z_p.e2s_b(opt5_si, "") ? "" : (z_p.e2s_b(opt4_si, "") ? " WHERE" : " AND") + z_p.DUMMY_S + " (" + opt5_si + ") ";
		string sql_s;
		string s_sep_s = "";
		int c = 3;
		bool program2_addcancel_b = true;
		if (z_p.e2s_b(cmd2_s, "PROGRAM2")) {
			program2_addcancel_b = false;
		}
		z_mt_p.program_p.sql_cnt_ix[c] = 0;
		sql_s = "SELECT " + ('0' == z_p.at_s_c(opt1_si, 0) && (!z_p.e2s_b(z_p.trim_s(z_p.at_s(s_work_data_a, 0)), "") || 1 != z_p.count_s_i(s_work_data_a)) ? sql_data_s("", ",", s_work_data_a) : (program2_addcancel_b ? "Z_CANCEL" : "' '")) + " FROM " + opt3_si + " "
		+ (sw_0_program_b ? "" : z_mt_p.db_n.lock1_s)
		+ (z_p.e2s_b(opt4_si, "") ? "" : sql_data_s(" WHERE ", " AND ", s_work_key_a, "=", s_key_a))
		+ sql_cancel_0_s 
		+ ((('0' == z_p.at_s_c(opt1_si, 0) || sw_p_program_b) & program2_addcancel_b ? (z_p.e2s_b(opt4_si, "") && z_p.e2s_b(opt5_si, "") ? " WHERE" : " AND") + z_p.DUMMY_S + " Z_CANCEL=' '" : ""))
		+ (sw_0_program_b ? "" : z_mt_p.db_n.lock2_s);
		if (z_mt_p.sql_n.sql_usr2(sql_s, usr_s) != 0) { return 1; }
		z_mt_p.program_p.sql_record_cnt_ix[c] = z_p.db_record_cnt;
		if ('0' == z_p.at_s_c(opt1_si, 0)) {
			if (z_p.e2s_b(z_p.trim_s(z_p.at_s(s_work_data_a, 0)), "") && 1 == z_p.count_s_i(s_work_data_a)) { return 0; }
			for (int i = 0; i < z_p.count_s_i(s_work_data_a); i++) {
				if (!w_set_name_b(z_p.trim_s(z_p.at_s(s_work_data_a, i)))) { return 9; }
				if (w_set_data(z_p.db_record_cnt == 0 ? "" : z_p.at_s(z_mt_p.sql_n.s_sql_a, i)) != 0) { return 9; }
			}
			return 0;
		}
		if (sw_n_program_b) {
			if (z_p.db_record_cnt == 0 || !z_p.e2s_b(z_p.at_s(z_mt_p.sql_n.s_sql_a, 0), "")) {
				if (z_p.e3c_b(z_p.at_s_c(opt1_si, 0), '1', '3')) { return 0; }
			}
			else if ('2' == z_p.at_s_c(opt1_si, 0)) { return 0; }
		}
		if (!sw_p_program_b) {
			if (1 < z_p.db_record_cnt || 0 < z_p.db_record_cnt && '2' == z_p.at_s_c(opt1_si, 0) && !sw_e_program_b && z_p.e2s_b(z_p.at_s(z_mt_p.sql_n.s_sql_a, 0), "")) {
				z_p.err_s = "bad (data count) \"" + z_p.to_i_s(z_p.db_record_cnt) + "\"";
				return 1;
			}
		}
		if (z_p.db_record_cnt == 0 || !z_p.e2s_b(z_p.at_s(z_mt_p.sql_n.s_sql_a, 0), "")) {
			if (z_p.e3c_b(z_p.at_s_c(opt1_si, 0), '1', '3')) {
				if (!sw_e_program_b) {
					z_p.err_s = "bad (data count is zero) \"0\"";
					return 1;
				}
				if ('1' == z_p.at_s_c(opt1_si, 0) || '3' == z_p.at_s_c(opt1_si, 0) && sw_p_program_b && sw_e_program_b) {
					return 0;
				}
			}
		}
		if ('1' == z_p.at_s_c(opt1_si, 0)) {
			if (program2_addcancel_b) { sql_s = "UPDATE " + opt3_si + " SET " + z_mt_p.z_update_s("CANCEL", "", "") + sql_data_s(" WHERE ", " AND ", s_work_key_a, "=", s_key_a) + sql_cancel_0_s + " AND Z_CANCEL=' '"; }
			else { sql_s = "DELETE FROM " + opt3_si + sql_data_s(" WHERE ", " AND ", s_work_key_a, "=", s_key_a) + sql_cancel_0_s; }
		}
		else {
			if (z_p.db_record_cnt == 0 && ('2' == z_p.at_s_c(opt1_si, 0) || '3' == z_p.at_s_c(opt1_si, 0) && sw_e_program_b)) {
				sql_s = "INSERT INTO " + opt3_si + sql_insert_s(program2_addcancel_b);
			}
			else if (sw_data_b || 0 < z_p.db_record_cnt && !z_p.e2s_b(z_p.at_s(z_mt_p.sql_n.s_sql_a, 0), "")) {
				sql_s = "UPDATE " + opt3_si + " SET ";
				if (program2_addcancel_b) {
					sql_s += z_mt_p.z_update_s("ADD_CHANGE_PROGRAM", "", "");
					s_sep_s = ",";
				}
				sql_s = sql_s + ((sw_data_b ? sql_data_s(s_sep_s, ",", s_work_data_a, "=", s_data_a) : ""))
				+ sql_data_s(" WHERE ", " AND ", s_work_key_a, "=", s_key_a) + sql_cancel_0_s
				+ ((('3' == z_p.at_s_c(opt1_si, 0) && sw_p_program_b) & program2_addcancel_b ? " AND Z_CANCEL=' '" : ""))
				+ ((sw_data_b ? sql_data_s(" AND(", " OR ", s_work_data_a, "<>", s_data_a) + (program2_addcancel_b ? " OR Z_CANCEL<>' '" : "") + ")" : ""));
			}
			else { return 0; }
		}
		int RC = z_mt_p.sql_n.sql_usr2(sql_s, usr_s);
		if (RC == 0) { z_mt_p.program_p.sql_record_cnt_ix[c] = z_p.db_affected_cnt; }
		return RC;
	}

	bool prog_edit1_b(bool b_bi)
	{
		bool sw = true;
		edit = 0;
		w_prog_edit_s_n.s = "";
		if (sw = z_p.prog_word_b(w_prog_edit_org_s_n, "}")) {
			sw = z_mt_p.edit_b(w_prog_edit_s_n, b_bi ? z_p.lower_s(w_prog_edit_org_s_n.s) : w_prog_edit_org_s_n.s);
		}
		edit_s = w_prog_edit_s_n.s;
		return sw;
	}

	bool prog_edit2_b()
	{
		bool sw = true;
		edit = 0;
		w_prog_edit_s_n.s = "";
		if (!(sw = z_p.prog_left_b("{"))) { z_p.err_s = "not found \"{\" or bad command \"" + w_cmd_s_n.s + "\""; }
		else if (sw = z_p.prog_word_b(w_prog_edit_org_s_n, "}")) { sw = z_mt_p.edit_b(w_prog_edit_s_n, w_prog_edit_org_s_n.s); }
		edit_s = w_prog_edit_s_n.s;
		return sw;
	}

	bool split_data_b(List<string> s_name_ai, List<string> s_value_ai, string s_si)
	{
		z_p.t_v(z_p.SE, "split_data_b(");
		z_p.clear_s_v(s_name_ai);
		z_p.clear_s_v(s_value_ai);
		z_p.split_comma_s_v(s_name_ai, z_p.replace_s_s(s_si, z_p.new_line_s(), ""));
		for (int i = 0; i < z_p.count_s_i(s_name_ai); i++) {
			if (!z_mt_p.program_p.find_name_b(z_p.trim_s(z_p.at_s(s_name_ai, i)))) { z_p.err_s = "not found (name) \"" + z_p.at_s(s_name_ai, i) + "\""; return false; }
			z_p.add_s(s_value_ai, z_mt_p.sql_data_s(z_mt_p.program_p.da_find_name_data_p, ""));
		}
		return true;
	}

	string sql_data_s(string sep1_si, string sep2_si, List<string> s_name_ai, string pat_si, List<string> s_data_ai)
	{ z_p.t_v(z_p.SE, "sql_data_s(1");
		int i;
		string sql_s = "";
		for (i = 0; i < z_p.count_s_i(s_name_ai); i++) { sql_s = sql_s + ((i == 0 ? sep1_si : sep2_si)) + z_p.dot_string_s(z_p.at_s(s_name_ai, i)) + pat_si + z_p.at_s(s_data_ai, i); }
		return sql_s;
	}

	string sql_data_s(string sep1_si, string sep2_si, List<string> s_name_ai)
	{ z_p.t_v(z_p.SE, "sql_data_s(2");
		int i;
		string sql_s = "";
		for (i = 0; i < z_p.count_s_i(s_name_ai); i++) { sql_s = sql_s + (i == 0 ? sep1_si : sep2_si) + z_p.dot_string_s(z_p.at_s(s_name_ai, i)); }
		return sql_s;
	}

	public bool edit_left_b(string s_si) { return edit_e_left_b(s_si, edit_s); }

	bool edit_word_b(ii_zz_l s_ni, string s_si)
	{
		ii_zz_l a_n = new ii_zz_l();
		ii_zz_l e_c_n = new ii_zz_l();
		a_n.i = edit;
		bool sw = z_p.word_b(s_ni, a_n, e_c_n, edit_s + "}", s_si, 1);
		edit = a_n.i;
		edit_c = e_c_n.c;
		return sw;
	}

	bool get_data_b(ii_zz_l s_ni, ii_zz_l c_ni, string s_si) { return z_mt_p.program_p.get_data_b(s_ni, c_ni, s_si); }

	bool w_set_name_b(string s_si)
	{
		z_p.t_v(z_p.SE, "w_set_name_b(");
		w_name_top_s = "";
		if (!z_p.e2s_b(s_si, "")) {
			if (z_p.e2s_b(s_si, "_COUNTER")) {
				sw_counter_b = true;
				w_data_n = z_p.at_da(z_p.da_common_a, 0);
				w_kind_s = "WORK";
				z_p.t_v(z_p.SE, "w_set_name_b)1");
				return true;
			}
			if (z_mt_p.program_p.find_name_b(s_si)) {
				w_data_n = z_mt_p.program_p.da_find_name_data_p;
				w_kind_s = z_mt_p.program_p.find_name_kind_s;
				z_p.t_v(z_p.SE, "w_set_name_b)2");
				return true;
			}
			if ('W' == z_p.to_upper_c(z_p.at_s_c(s_si, 0))) {
				z_p.add_da(z_mt_p.program_p.da_work_a, new ii_data_l(s_si, z_p));
				w_data_n = z_p.at_da(z_mt_p.program_p.da_work_a, z_p.count_da_i(z_mt_p.program_p.da_work_a) - 1);
				if (z_p.length(s_si) > 1) {
					if ('0' <= z_p.at_s_c(s_si, 1) && '9' >= z_p.at_s_c(s_si, 1)) {
						int p_i = 2;
						for (; z_p.length(s_si) > p_i && '0' <= z_p.at_s_c(s_si, p_i) && '9' >= z_p.at_s_c(s_si, p_i); p_i++) {  }
						w_data_n.length2 = z_p.to_int1s_i(z_p.substring3_s(s_si, 1, p_i - 1));
						w_data_n.type1_s = "-";
					}
					else if (z_p.e3c_b(z_p.at_s_c(s_si, 1), 'E', 'F')) { w_data_n.type1_s = z_p.to_c_s(z_p.at_s_c(s_si, 1)); }
					else if ('C' != z_p.at_s_c(s_si, 1)) { w_data_n.type1_s = "!"; }
				}
				w_kind_s = "WORK";
				z_p.t_v(z_p.SE, "w_set_name_b)3");
				return true;
			}
			if (z_p.length(s_si) >= 2) {
				if (z_p.starts_with_b(s_si, "#")) {
					if ('T' == z_mt_p.program_c && z_p.sw_cgi == 0) { z_p.err_s = "not use (data name time-job #..) \"" + s_si + "\""; z_p.t_v(z_p.SE, "w_set_name_b)4"); return false; }
					w_data_n = z_mt_p.common_set_data_n(s_si, "");
					w_kind_s = "COMMON";
					w_name_top_s = "#";
					z_p.console_write_v(s_si);
					z_p.t_v(z_p.SE, "w_set_name_b)5");
					return true;
				}
				if (z_p.starts_with_b(s_si, "%")) {
					z_mt_p.get_name_add_b(z_p.da_sw_a, z_p.substring2_s(s_si, 1));
					w_data_n = z_mt_p.get_name_data_n;
					w_kind_s = "SW";
					w_name_top_s = "%";
					z_p.t_v(z_p.SE, "w_set_name_b)6");
					return true;
				}
				if (z_p.starts_with_b(s_si, "!")) {
					if ('T' == z_mt_p.program_c) { z_p.err_s = "not use (data name time-job !..)  \"" + s_si + "\""; z_p.t_v(z_p.SE, "w_set_name_b)7"); return false; }
					if (z_p.starts_with_b(z_mt_p.program_p.now_kind_s, "STOP")) { z_p.err_s = "not use (data name STOP.. !..) \"" + s_si + "\""; z_p.t_v(z_p.SE, "w_set_name_b)8"); return false; }
					w_data_n = z_p.at_da(z_p.da_common_a, 1);
					w_data_n.name_s = s_si;
					w_kind_s = "KEEP";
					z_p.t_v(z_p.SE, "w_set_name_b)9");
					return true;
				}
				if (z_p.starts_with_b(s_si, "@")) { z_p.err_s = "not set (data name @..) \"" + s_si + "\""; z_p.t_v(z_p.SE, "w_set_name_b)10"); return false; }
			}
		}
		z_p.err_s = "not found (data name) \"" + s_si + "\"";
		z_p.t_v(z_p.SE, "w_set_name_b)11");
		return false;
	}

	public int section(int prog_i) { return section("?", z_p.at_da(z_mt_p.program_p.da_now_ap, z_mt_p.program_p.now_cnt), prog_i); }

	//----------------------------------------
	// The section language: the text fetch_b left in section1_s + section2_s, run from prog_i (0, or modori_prog).
	// Commands "CMD{operand}{operand}..;" (';' or a new line between commands; ?name? in an operand is put in by edit_b):
	//   SET{NAME=value,NAME+=value,NAME@TYPE1=..,_RESERVED=..}  COMPUTE{W=A*B,..}[CUT] (rounds; CUT or COMPUTE_CUT cuts)
	//   READ{file,NAME,..} (a line of file into the names; rc 1 at its end)  WRITE{file,NAME,'text',..}
	//   REPLACE_ALL|REPLACE_ALL2|REPLACE_PART|REPLACE_PART2|REPLACE_PART_ADD|REPLACE_PART_ADD2|REPLACE_PART_CHANGE|REPLACE_PART_CHANGE2|
	//   REPLACE_PART_CANCEL{out table}{in table}{keys}{names}{out condition}{in condition}
	//   OUTPUT{NAME,..}  OUTPUT_CLEAR  INSERT{table}{names}
	//   PROGRAM|PROGRAM2{mode 0-3 + E,P,N,0}{data names}{table}{key names}{condition}  ICHART|IPRINT{name}{kind}{file}{sql}
	//   IF{A=B} (= <> < > <= >=) .. ELSE .. END_IF   IF_ERROR .. (the command before gave rc!=0) .. END_IF
	//   LOOP{count} .. LOOP_END (_COUNTER 1..count; LOOP{} until SKIP_LOOP)  SKIP_LOOP  CONTINUE  JUMP{label} .. LABEL{label}  JUMP{}
	//   EXIT|EXIT2|EXIT3{name} (z_mt_p.sw_exit, exit_cnt)  SKIP{name} (skip_cnt)  MSG{lang name} (sw_msg)
	//   RETURN  RETURN1  ERROR{message}  ABORT{message}
	// Returns 0, or rc (z_mt_p.sw_err SW_ERROR_5) / 9 (SW_ABORT_9) with z_p.err_s and z_p.err2_s = the command.
	//----------------------------------------
	List<int[]> frame_a = new List<int[]>();       // {0:IF|1:LOOP, start, max, saved _COUNTER}

	public int section(string kind_si, ii_data_l data_ni, int prog_i)
	{
		z_p.t_v(z_p.SE, "section(");
		ii_program_l pr_p = z_mt_p.program_p;
		in_kind_s = z_p.e2s_b(kind_si, "?") ? pr_p.now_kind_s : kind_si;
		in_data_n = data_ni;
		usr_s = z_p.e4s_b(pr_p.sel_s, "", "INP", "OUT") ? "" : pr_p.sel_s;     // CONTROL=SQL_DBO/SQL_OUT/SQL_LOGIN
		if (0 == prog_i) { frame_a.Clear(); }
		z_p.prog_s_n.s = data_ni.section1_s + z_p.new_line_s() + data_ni.section2_s;
		z_p.prog_n.i = prog_i;
		sw_if_error = 0;
		int cmd_start = 0;
		while (true) {
			rc = 0;
			sw = CHECK_RC_10;
			sw_continue = CONTINUE_NORMAL_0;
			if (!cmd_b()) { break; }
			cmd_start = z_p.prog_n.i - z_p.length(w_cmd_s_n.s);
			string c = cmd2_s;
			if (z_p.e2s_b(c, "IF")) {
				if (!prog_edit2_b() || 9 == (rc = if_i())) { sw = ABORT_24; }
				else if (0 == rc) { frame_a.Add(new int[] { 0, 0, 0, 0 }); sw_continue = CONTINUE_IF_M1; }
				else { rc = 0; sw_continue = SKIP_IF_2; skip_v(true); }
			}
			else if (z_p.e2s_b(c, "IF_ERROR")) {
				if (0 != sw_if_error) { frame_a.Add(new int[] { 0, 0, 0, 0 }); }
				else { sw_continue = IF_ERROR_3; skip_v(true); }
			}
			else if (z_p.e2s_b(c, "ELSE")) { sw_continue = SKIP_NORMAL_1; skip_v(false); pop_v(0); }
			else if (z_p.e2s_b(c, "END_IF")) { pop_v(0); }
			else if (z_p.e2s_b(c, "LOOP")) {
				int max_i = 0;
				bool count_b = false;
				ii_zz_l v_n = new ii_zz_l();
				if (!prog_edit2_b()) { sw = ABORT_24; }
				else if ((count_b = !z_p.e2s_b(z_p.trim_s(edit_s), "")) && !get_data_b(v_n, w_type_c_n, edit_s)) { sw = ABORT_24; }
				else if (count_b && ((max_i = z_p.to_int_check(v_n.s, '+', 0, 1)) < 0 || !z_p.return_b)) { sw = ABORT_24; }
				else {
					semi_v();
					frame_a.Add(new int[] { 1, z_p.prog_n.i, max_i, z_p.to_int1s_i(z_p.at_da(z_p.da_common_a, 0).data_s) });
					sw_counter_b = false;
					sw = COUNTER_SET_3;
					z_p.at_da(z_p.da_common_a, 0).set_i("1");
					if (count_b && 1 > max_i) { sw = SKIP_LOOP_1; }
				}
			}
			else if (z_p.e3s_b(c, "LOOP_END", "CONTINUE")) {
				if (z_p.e2s_b(c, "CONTINUE")) { skip_loop_v(); cmd_b(); }
				int[] f = loop_frame_x();
				if (null == f) { z_p.err_s = "not after (LOOP)"; sw = ABORT_24; }
				else {
					counter = z_p.to_int1s_i(z_p.at_da(z_p.da_common_a, 0).data_s) + 1;
					if (0 == f[2] || counter <= f[2]) { sw = LOOP_2; z_p.at_da(z_p.da_common_a, 0).set_i(z_p.to_i_s(counter)); z_p.prog_n.i = f[1]; }
					else { pop_v(1); z_p.at_da(z_p.da_common_a, 0).set_i(z_p.to_i_s(f[3])); }
				}
			}
			else if (z_p.e2s_b(c, "SKIP_LOOP")) { sw = SKIP_LOOP_1; }
			else if (z_p.e2s_b(c, "JUMP")) {
				if (!prog_edit2_b()) { sw = ABORT_24; }
				else if (z_p.e2s_b(z_p.trim_s(edit_s), "")) { sw_jump_null = 1; sw = RETURN0_29; }
				else {
					int j = z_p.index2s_i(z_p.upper_s(z_p.prog_s_n.s), "LABEL{" + z_p.upper_s(z_p.trim_s(edit_s)) + "}");
					if (-1 == j) { z_p.err_s = "not found (LABEL) \"" + edit_s + "\""; sw = ABORT_24; }
					else { z_p.prog_n.i = j; }
				}
			}
			else if (z_p.e2s_b(c, "LABEL")) { if (!prog_edit2_b()) { sw = ABORT_24; } }
			else if (z_p.e2s_b(c, "SET")) {
				if (!prog_edit2_b()) { sw = ABORT_24; }
				else { set_set_b(true); }
			}
			else if (z_p.e3s_b(c, "COMPUTE", "COMPUTE_CUT")) {
				if (!prog_edit2_b()) { sw = ABORT_24; }
				else {
					int cut_i = z_p.e2s_b(c, "COMPUTE_CUT") || z_p.prog_left_b("CUT") ? 1 : 0;     // COMPUTE{..}CUT
					rc_v(compute(cut_i));
				}
			}
			else if (z_p.e3s_b(c, "READ", "WRITE")) {
				if (!prog_edit2_b()) { sw = ABORT_24; }
				else if (!edit_word_b(w1_s_n, ",}") || z_p.e2s_b(w1_s_n.s, "")) { z_p.err_s = "file name is null (" + c + ")"; sw = ERROR_OPT1_NULL_11; }
				else {
					string file_s = z_p.get_tmp_file_s(w1_s_n.s);
					edit = 0;
					if (z_p.e2s_b(c, "READ")) {
						int i = z_p.index2as_i(z_mt_p.s_read_name_a, file_s);
						if (-1 == i) {
							ii_read_l r_n = new ii_read_l(z_p);
							if (!r_n.open_b(file_s, "")) { rc = z_p.SW_ERROR_5; }
							else { r_n.read_name_s = file_s; z_p.add_re(z_mt_p.re_read_a, r_n); z_p.add_s(z_mt_p.s_read_name_a, file_s); i = z_p.count_re_i(z_mt_p.re_read_a) - 1; }
						}
						if (-1 != i) { rc_v(read(z_p.at_re(z_mt_p.re_read_a, i), 1)); if (1 == rc) { z_p.err_s = "end of file (READ) \"" + file_s + "\""; } }
					}
					else {
						int i = z_p.index2as_i(z_mt_p.s_write_name_a, file_s);
						if (-1 == i) {
							ii_write_l w_n = new ii_write_l(z_p);
							if (!w_n.open_b(file_s, "OT", "")) { rc = z_p.SW_ERROR_5; }
							else { w_n.write_name_s = file_s; z_p.add_wr(z_mt_p.wr_write_a, w_n); z_p.add_s(z_mt_p.s_write_name_a, file_s); i = z_p.count_wr_i(z_mt_p.wr_write_a) - 1; }
						}
						if (-1 != i) { rc_v(write(z_p.at_wr(z_mt_p.wr_write_a, i), 1)); }
					}
				}
			}
			else if (z_p.e10s_b(c, "REPLACE_ALL", "REPLACE_ALL2", "REPLACE_PART", "REPLACE_PART2", "REPLACE_PART_ADD", "REPLACE_PART_ADD2", "REPLACE_PART_CHANGE", "REPLACE_PART_CHANGE2", "REPLACE_PART_CANCEL")) {
				if (opt_b(3, 6)) { rc_v(replace(opt1_s, opt2_s, opt3_s, opt4_s, opt5_s, opt6_s)); }
			}
			else if (z_p.e2s_b(c, "OUTPUT")) {
				if (!prog_edit2_b()) { sw = ABORT_24; }
				else { rc_v(output()); }
			}
			else if (z_p.e2s_b(c, "OUTPUT_CLEAR")) { output_clear_v(); }
			else if (z_p.e2s_b(c, "INSERT")) {
				if (opt_b(2, 2)) { rc_v(insert(z_p.trim_s(opt1_s), z_p.replace_rn_s(opt2_s, ' '))); }
			}
			else if (z_p.e3s_b(c, "PROGRAM", "PROGRAM2")) {
				if (opt_b(3, 5)) {
					string m_s = z_p.upper_s(z_p.trim_s(opt1_s));
					sw_e_program_b = -1 != z_p.index2c_i(m_s, 'E');
					sw_p_program_b = -1 != z_p.index2c_i(m_s, 'P');
					sw_n_program_b = -1 != z_p.index2c_i(m_s, 'N');
					sw_0_program_b = -1 != z_p.index3c_i(m_s, '0', 1);
					sw_data_b = !z_p.e2s_b(z_p.trim_s(opt2_s), "");
					if (!z_p.e5c_b(z_p.at_s_c(m_s, 0), '0', '1', '2', '3')) { z_p.err_s = "bad (mode 0-3) \"" + opt1_s + "\" (" + c + ")"; sw = ABORT_24; }
					else if (!keys_b(m_s)) { sw = ABORT_24; }
					else { rc_v(program(m_s, opt2_s, z_p.trim_s(opt3_s), opt4_s, opt5_s)); }
				}
			}
			else if (z_p.e3s_b(c, "ICHART", "IPRINT")) {
				if (opt_b(1, 4)) { ichart_iprint_v(z_p.trim_s(opt1_s), z_p.upper_s(z_p.trim_s(opt2_s)), z_p.trim_s(opt3_s), opt4_s); }
			}
			else if (z_p.e5s_b(c, "EXIT", "EXIT2", "EXIT3", "SKIP")) {
				if (!prog_edit2_b()) { sw = ABORT_24; }
				else {
					int i = 0;
					for (; z_p.count_da_i(pr_p.da_now_ap) > i && !z_p.e2s_b(z_p.at_da(pr_p.da_now_ap, i).name_s, z_p.upper_s(z_p.trim_s(edit_s))); i++) { }
					if (z_p.count_da_i(pr_p.da_now_ap) == i) { z_p.err_s = "not found (data name) \"" + edit_s + "\" (" + c + ")"; sw = ABORT_24; }
					else if (z_p.e2s_b(c, "SKIP")) { pr_p.skip_cnt = i; }
					else { pr_p.exit_cnt = i; z_mt_p.sw_exit = z_p.e2s_b(c, "EXIT") ? 1 : z_p.e2s_b(c, "EXIT2") ? 2 : 3; sw = RETURN0_29; }
				}
			}
			else if (z_p.e2s_b(c, "MSG")) {
				if (!prog_edit2_b()) { sw = ABORT_24; }
				else if (-1 == (pr_p.sw_msg = z_p.index2as_i(z_p.s_lang_name_a, z_p.upper_s(z_p.trim_s(edit_s))))) { z_p.err_s = "not found (message) \"" + edit_s + "\""; sw = ABORT_24; }
			}
			else if (z_p.e2s_b(c, "RETURN")) { sw = RETURN0_29; }
			else if (z_p.e2s_b(c, "RETURN1")) { sw = RETURN1_28; }
			else if (z_p.e3s_b(c, "ERROR", "ABORT")) {
				if (prog_edit2_b()) { z_p.err_s = edit_s; }
				sw = z_p.e2s_b(c, "ERROR") ? ERR_26 : ABORT_24;
			}
			else {
				z_p.err_s = "bad command \"" + w_cmd_s_n.s + "\"";
				sw = ABORT_CMD_20;
			}
			//----- after the command
			if (SKIP_LOOP_1 == sw) {
				skip_loop_v();
				if (!cmd_b() || !z_p.e2s_b(cmd2_s, "LOOP_END")) { z_p.err_s = "not found (LOOP_END)"; sw = ABORT_24; }
				else { int[] f = loop_frame_x(); pop_v(1); if (null != f) { z_p.at_da(z_p.da_common_a, 0).set_i(z_p.to_i_s(f[3])); } sw = CHECK_RC_10; }
			}
			if (CHECK_RC_10 >= sw) {
				semi_v();
				sw_if_error = rc;
				if (0 == rc) { continue; }
				if (z_p.SW_ABORT_9 != rc && next_if_error_b()) { continue; }
				if (z_p.SW_ABORT_9 == rc) { sw = ABORT_24; }
				else { sw = ERR_26; }
			}
			if (RETURN1_28 == sw) { rc = 1; break; }
			if (RETURN0_29 == sw) { rc = 0; break; }
			if (ERR_26 == sw) { if (0 == rc) { rc = z_p.SW_ERROR_5; } z_mt_p.sw_err = z_p.SW_ERROR_5; }
			else { rc = z_p.SW_ABORT_9; z_mt_p.sw_err = z_p.SW_ABORT_9; }
			z_p.err2_s = "[" + in_kind_s + "] " + z_p.substring3_s(z_p.prog_s_n.s, cmd_start, z_p.prog_n.i - cmd_start);
			z_mt_p.trace_v(0, "*?(" + cmd2_s + ")?*" + z_p.err_s);
			break;
		}
		z_p.t_v(z_p.SE, "section)");
		return rc;
	}

	// the next command name -> w_cmd_s_n.s, cmd2_s (upper case); false at the end of the text
	bool cmd_b()
	{
		string s = z_p.prog_s_n.s;
		while (z_p.prog_n.i < z_p.length(s) && (' ' >= z_p.at_s_c(s, z_p.prog_n.i) || ';' == z_p.at_s_c(s, z_p.prog_n.i))) { z_p.prog_n.i++; }
		if (z_p.prog_n.i >= z_p.length(s)) { return false; }
		int i = z_p.prog_n.i;
		for (; i < z_p.length(s) && ' ' < z_p.at_s_c(s, i) && !z_p.e3c_b(z_p.at_s_c(s, i), '{', ';'); i++) { }
		w_cmd_s_n.s = z_p.substring3_s(s, z_p.prog_n.i, i - z_p.prog_n.i);
		z_p.prog_n.i = i;
		cmd2_s = z_p.upper_s(w_cmd_s_n.s);
		z_mt_p.trace_v(0, ">" + cmd2_s);
		return true;
	}

	// pass over the operands {..}{..} and the ';'
	void semi_v()
	{
		while (next_operand_b()) { z_p.prog_left_b("{"); z_p.prog_skip_b("}"); }
		z_p.prog_left_b(";");
	}

	// IF false (b_bi) / ELSE: pass over commands past the ELSE (b_bi: its END_IF closes a frame) or the END_IF of this IF
	void skip_v(bool b_bi)
	{
		int depth = 0;
		semi_v();
		while (true) {
			if (!cmd_b()) { return; }
			if (z_p.e3s_b(cmd2_s, "IF", "IF_ERROR")) { depth++; }
			else if (z_p.e2s_b(cmd2_s, "END_IF") && 0 == depth--) { semi_v(); return; }
			else if (b_bi && 0 == depth && z_p.e2s_b(cmd2_s, "ELSE")) { frame_a.Add(new int[] { 0, 0, 0, 0 }); semi_v(); return; }
			semi_v();
		}
	}

	// SKIP_LOOP, CONTINUE: pass over commands to the LOOP_END of this loop (left before it)
	void skip_loop_v()
	{
		int depth = 0;
		semi_v();
		while (true) {
			int i = z_p.prog_n.i;
			if (!cmd_b()) { return; }
			if (z_p.e2s_b(cmd2_s, "LOOP")) { depth++; }
			else if (z_p.e2s_b(cmd2_s, "LOOP_END") && 0 == depth--) { z_p.prog_n.i = i; return; }
			semi_v();
		}
	}

	// the innermost LOOP (the IF's opened in it are left)
	int[] loop_frame_x()
	{
		while (0 < frame_a.Count && 0 == frame_a[frame_a.Count - 1][0]) { frame_a.RemoveAt(frame_a.Count - 1); }
		return 0 < frame_a.Count ? frame_a[frame_a.Count - 1] : null;
	}

	void pop_v(int kind_ii)
	{
		if (0 < frame_a.Count && kind_ii == frame_a[frame_a.Count - 1][0]) { frame_a.RemoveAt(frame_a.Count - 1); }
	}

	// after a failing command: is IF_ERROR next?
	bool next_if_error_b()
	{
		int i = z_p.prog_n.i;
		bool b = cmd_b() && z_p.e2s_b(cmd2_s, "IF_ERROR");
		z_p.prog_n.i = i;
		return b;
	}

	// a command method's return: 0, 1 (not found, end of file), 5 (error), 9 (bad operand)
	void rc_v(int rc_ii)
	{
		rc = rc_ii;
		if (z_p.SW_ABORT_9 == rc) { sw = ABORT_24; }
	}

	// IF{A op B}: 0 true, 1 false, 9 bad
	int if_i()
	{
		if (!edit_word_b(w1_s_n, "=<>!}") || '}' == edit_c) { z_p.err_s = "not found (= <> < > <= >=) \"" + edit_s + "\""; return 9; }
		string op_s = z_p.to_c_s(edit_c);
		if (edit < z_p.length(edit_s) && z_p.e3c_b(z_p.at_s_c(edit_s, edit), '=', '>')) { op_s += z_p.to_c_s(z_p.at_s_c(edit_s, edit)); edit++; }
		if (!edit_word_b(w2_s_n, "}")) { return 9; }
		ii_zz_l t2_n = new ii_zz_l();
		if (!get_data_b(w1_s_n, w_type_c_n, w1_s_n.s) || !get_data_b(w2_s_n, t2_n, w2_s_n.s)) { return 9; }
		type_cx[0] = w_type_c_n.c;
		type_cx[1] = t2_n.c;
		char t = z_p.e4c_b(type_cx[0], '+', '-', 'F') ? type_cx[0] : z_p.e4c_b(type_cx[1], '+', '-', 'F') ? '-' : ' ';
		int[] gel = z_p.e2s_b(op_s, "=") ? new int[] { 0, 1, 0 } : z_p.e3s_b(op_s, "<>", "!=") ? new int[] { 1, 0, 1 } : z_p.e2s_b(op_s, "<") ? new int[] { 0, 0, 1 }
			: z_p.e2s_b(op_s, ">") ? new int[] { 1, 0, 0 } : z_p.e2s_b(op_s, "<=") ? new int[] { 0, 1, 1 } : z_p.e2s_b(op_s, ">=") ? new int[] { 1, 1, 0 } : null;
		if (null == gel) { z_p.err_s = "bad (compare) \"" + op_s + "\""; return 9; }
		ii_zz_l s_n = new ii_zz_l();
		int r = z_p.compare(s_n, w1_s_n.s, t, gel[0], gel[1], gel[2], w2_s_n.s);
		z_mt_p.trace_v(0, ":IF \"" + w1_s_n.s + "\"" + op_s + "\"" + w2_s_n.s + "\" " + (0 == r ? "TRUE" : "FALSE"));
		return r;
	}

	// from_ii..to_ii operands {..} -> opt1_s..opt7_s ("" when not given)
	bool opt_b(int from_ii, int to_ii)
	{
		string[] sx = new string[7];
		for (int i = 0; 7 > i; i++) {
			sx[i] = "";
			if (to_ii <= i || 0 < i && !next_operand_b()) { if (i < from_ii) { z_p.err_s = "not found operand " + z_p.to_i_s(i + 1) + " (" + cmd2_s + ")"; sw = ERROR_OPT1_NULL_11 + (4 < i ? 4 : i); } continue; }
			if (!prog_edit2_b()) { sw = ABORT_24; return false; }
			sx[i] = edit_s;
		}
		opt1_s = sx[0]; opt2_s = sx[1]; opt3_s = sx[2]; opt4_s = sx[3]; opt5_s = sx[4]; opt6_s = sx[5]; opt7_s = sx[6];
		return CHECK_RC_10 == sw;
	}

	// PROGRAM: the key names (opt4_s) and the data names (opt2_s) with their values
	bool keys_b(string m_si)
	{
		z_p.clear_s_v(s_work_key_a); z_p.clear_s_v(s_key_a);
		if (!z_p.e2s_b(z_p.trim_s(opt4_s), "") && !split_data_b(s_work_key_a, s_key_a, opt4_s)) { return false; }
		if ('0' == z_p.at_s_c(m_si, 0)) {
			z_p.clear_s_v(s_work_data_a);
			z_p.split_comma_s_v(s_work_data_a, z_p.replace_rn_s(opt2_s, ' '));
			if (0 == z_p.count_s_i(s_work_data_a)) { z_p.add_s(s_work_data_a, ""); }
			return true;
		}
		if (!sw_data_b) { z_p.clear_s_v(s_work_data_a); z_p.add_s(s_work_data_a, ""); z_p.clear_s_v(s_data_a); return true; }
		return split_data_b(s_work_data_a, s_data_a, opt2_s);
	}

	string shift_comma_s(string si, int ii)
	{ z_p.t_v(z_p.SE, "shift_comma_s(");
		int i = -1;
		int j = z_p.length(si) - 1;
		for (; 0 < ii; ii--) { if (-1 == (i = z_p.index3c_i(si, ',', i + 1))) { return ""; } }
		i++;
		for (; i < z_p.length(si); i++) { if (!z_p.e4c_b(z_p.at_s_c(si, i), ' ', '\n', '\r')) { break; } }
		while (0 < j && z_p.e4c_b(z_p.at_s_c(si, j), ' ', '\n', '\r')) { j--; }
		return z_p.substring3_s(si, i, j - i + 1);
	}

	void opt1_sx_v()
	{
		z_p.t_v(z_p.SE, "opt1_sx_v(");
		opt1_sx = z_p.split_sx(opt1_s, ',');
		for (int i = 0; i < z_p.count_sx_i(opt1_sx); i++) { opt1_sx[i] = z_p.trim_s(z_p.replace_rn_s(opt1_sx[i], ' ')); }
	}
}
