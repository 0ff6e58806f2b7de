using System.Collections.Generic;
using System.Windows.Forms;

// The fields, constants and constructor of ii_program_l.
public partial class ii_program_l
{
    public readonly int BEGIN_0 = 0, C_0 = 0, C_1 = 1, C_2 = 2, C_3 = 3, C_JUDGE_8 = 8, C_MAX_9 = 9, C_PROGRAM_10 = 10, C_PROGRAM_ERROR_11 = 11, C_PROGRAM_TEST_12 = 12, C_SAME_13 = 13, C_SCROLL_14 = 14, C_SQL_DBO_16 = 16, C_SQL_D_17 = 17, C_SQL_OUT_18 = 18, C_SQL_O_19 = 19, C_SQL_LOGIN_20 = 20, C_SQL_TEST_21 = 21, C_WIDTH_22 = 22, C_HIGH_23 = 23, C_2_KEY_24 = 24, C_1_TABLE_25 = 25, CANCEL_DATA_11 = 11, COLOR_5 = 5, END_3 = 3, FIRST_5 = 5, INPUT_START_12 = 12, JUDGE_6 = 6, KEYBOARD_START_14 = 14, KEYBOARD_NONE_15 = 15, KEYBOARD_17 = 17, MODORI_SECTION_2 = 2, MODORI_STOP_TEST_6 = 6, MODORI_STOP_REAL_8 = 8, NOT_SECTION_4 = 4, PASSWORD_1 = 1, PERSON_0 = 0, PROGRAM_SKIP_10 = 10, RE_ENTER_16 = 16, REAL_SKIP_9 = 9, SECTION_1 = 1, SECTION_SKIP_3 = 3, SET_CANCEL_START_13 = 13, SQL_4 = 4, START_0 = 0, STOP_BEFORE_1 = 1, STOP_AFTER_2 = 2, SW_NON_0 = 0, SW_DATA_1 = 1, SW_SET_2 = 2, SW_WORK_3 = 3, SW_START_5 = 5, SW_BEGIN_END_8 = 8, SW_ETC_9 = 9, TEST_SKIP_7 = 7;
    public readonly string PM_S = "+-";
    public readonly string[] CONTROL_SX = { "0", "1", "2", "3", "4", "5", "6", "7", "JUDGE", "MAX", "PROGRAM", "PROGRAM_ERROR", "PROGRAM_TEST", "SAME", "SCROLL", "15", "SQL_DBO", "SQL_D", "SQL_OUT", "SQL_O", "SQL_LOGIN", "SQL_TEST", "WIDTH", "HIGH", "2_KEY", "1_TABLE" };
    public int[] CONTROL_IX = new int[26];
    public int[] sql_cnt_ix = new int[4], sql_column_cnt_ix = new int[4], sql_record_cnt_ix = new int[4];
    public int begin_line, cancel, click_column_cnt, click_data_bottom, click_data_top, click_line_cnt, click_set_bottom, click_set_top,
        column, column_cnt, column_max, column_occurs, column_offset, data_input_end_cnt, data_key_cnt, data_start, exit2_cnt, exit_cnt,
        form_column_offset, form_max, form_occurs_start, form_right_max, form_x_max, form_y_max, keyboard_cnt, keyboard_start_cnt, line,
        line_cnt, line_default, line_max, line_now, line_occurs, line_offset, line_start, modori_prog, name2_start, name_start, now_cnt,
        order_count, output_column_cnt, output_record_cnt, page_max, page_now, program_cnt, program_no, random_i, rc, record_cnt,
        record_down_limit, record_limit, record_max, record_start_cnt, repeat0_cnt, repeat0_max, repeat0_start, repeat2_cnt, repeat2_max,
        repeat2_start, repeat_cnt, repeat_max, repeat_set_cnt, repeat_set_max, repeat_start, scroll_cnt_max, scroll_cnt_start,
        scroll_x_line_top, scroll_y_line_top, set_input_end_cnt, set_input_start, set_start, skip_cnt, sql_limit_org, sw_caret_keep,
        sw_comment, sw_comment2, sw_data, sw_data_save, sw_form, sw_msg, sw_program_next, sw_x_scroll, sw_y_scroll, y_largechange,
        y_maximum;
    public string and_space_s = "", arg_s = "", cmd_s = "", code39_s = "", code_s = "", data_all_s = "", data_all_sql_s = "",
        date_good_s = "", date_s = "", date_time_good_s = "", date_time_s = "", digit11_s = "", drive_free_s = "", drive_type_s = "",
        edit_error_s = "", edit_s = "", environment_s = "", find_char_last_not_s = "", find_char_last_s = "", find_char_not_s = "",
        find_char_s = "", find_count_s = "", find_name_kind_s = "", find_string_last_not_s = "", find_string_last_s = "",
        find_string_not_s = "", find_string_s = "", foreign_s = "", full_size_s = "", having_s = "", jan_s = "", job_part_s = "",
        job_permission_default_s = "", job_permission_s = "", join_cmd_s = "", join_key_s = "", join_on_s = "", join_table_s = "",
        login_id_s = "", login_password_s = "", lower_s = "", modori_now_kind_s = "", next_s = "", now_kind_s = "", o_o_s = "",
        page_s = "", program_name_data_s = "", program_name_data_sep_s = "", program_name_key_s = "", program_name_key_sep_s = "",
        program_s = "", restore_db_s = "", section_nld_kind_s = "", sel_s = "", sel_test_s = "", seq_s = "", set_data_data_s = "",
        space_erase_s = "", space_s = "", sql_permission_s = "", sql_s = "", sql_select_s = "", table_alias_s = "", table_s = "",
        upper_s = "", url_decode_s = "", url_encode_decode_s = "", url_encode_s = "", variable_s = "", wmi_s = "";
    public bool sw_click_program_b, sw_data_first_b, sw_esc_b, sw_resize_b, sw_set_input_b, sw_set_key_input_b;
    public Keys modori_keys;
    public string join_s = "";      // the JOIN clauses s_join_after_v made (INNER=,LEFT=,.. with JOIN_KEY=, JOIN_ON=)
    public string[] sx;
    public ii_z_l z_p;
    public ii_z_mt_l z_mt_p;
    public ii_section_l section_n;
    public ii_paint_list_l paint_list_n;
    public ii_keyboard_l keyboard_n;
    public ii_data_l da_now_p, da_work_data_p, da_work_section_p, msg_data_n, da_find_name_data_p;
    public List<ii_data_l> da_data_a = new List<ii_data_l>();
    public List<ii_data_l> da_etc_a = new List<ii_data_l>();
    public List<ii_data_l> da_form_data_a = new List<ii_data_l>();
    public List<ii_data_l> da_now_ap = new List<ii_data_l>();
    public List<ii_data_l> da_set_a = new List<ii_data_l>();
    public List<ii_data_l> da_table_a = new List<ii_data_l>();
    public List<ii_data_l> da_work_a = new List<ii_data_l>();
    public List<int> i_copy_end_a = new List<int>();
    public List<int> i_copy_save_a = new List<int>();
    public List<int> i_msg_a = new List<int>();
    public List<int> i_name_end_a = new List<int>();
    public List<int> i_name_start_a = new List<int>();
    public List<string> s_form_a = new List<string>();
    public List<string> s_join_alias_my_a = new List<string>();
    public List<string> s_join_alias_other_a = new List<string>();
    public List<string> s_join_key_my_a = new List<string>();
    public List<string> s_join_key_other_a = new List<string>();
    public List<string> s_keep_alias_a = new List<string>();
    public List<string> s_keep_table_a = new List<string>();
    public List<string> s_name_a = new List<string>();
    public List<string> s_sql0_a = new List<string>();
    public ii_zz_l w_amp_n = new ii_zz_l(), w_ast_n = new ii_zz_l(), w_at_n = new ii_zz_l(), w_data_dummy_s_n = new ii_zz_l(),
        w_name2_name_n = new ii_zz_l(), w_name_copy_s_n = new ii_zz_l(), w_name_name_n = new ii_zz_l(), w_s_n = new ii_zz_l(),
        w_sya_n = new ii_zz_l();

    public ii_program_l(ii_z_l z_ni, ii_z_mt_l z_mt_ni)
    {
        z_p = z_ni;
        z_mt_p = z_mt_ni;
        z_mt_p.program_p = this;
        foreach (string s in new string[] { "BEGIN", "STOP_BEFORE", "STOP_AFTER", "END", "SQL", "COLOR", "JUDGE" }) {
            z_p.add_da(da_etc_a, new ii_data_l(s, z_p));
        }
        z_p.add_da(da_data_a, new ii_data_l("_START", z_p));      // [0]: START (fetch_b, main_v)
        z_p.add_da(da_set_a, new ii_data_l(z_p));                 // [0]: not a SET= data (fetch_b counts from 1)
        da_now_ap = da_data_a;
        da_now_p = da_work_data_p = da_work_section_p = da_find_name_data_p = z_p.at_da(da_etc_a, BEGIN_0);
        msg_data_n = new ii_data_l(z_p);
        section_n = new ii_section_l(z_p, z_mt_p);
        paint_list_n = new ii_paint_list_l(z_p, z_mt_p);
        keyboard_n = new ii_keyboard_l(z_p, z_mt_p);
    }

    // ZZZZZZ_ETC_TABLE: the switches (%) and the constants (@)
    public bool read_etc_b()
    {
        return z_mt_p.init_sw_b() && z_mt_p.init_fix_b();
    }

    // run the section of da_etc_a[idx] (BEGIN_0, STOP_BEFORE_1, STOP_AFTER_2, END_3, SQL_4, COLOR_5, JUDGE_6) as kind_si
    public int section(string kind_si, int idx_ii)
    {
        string now_kind_save_s = now_kind_s;
        now_kind_s = kind_si;
        int rc_i = section_n.section(kind_si, z_p.at_da(da_etc_a, idx_ii), 0);
        if (-2 != z_p.sw_program) { now_kind_s = now_kind_save_s; }
        return rc_i;
    }

    // the value (data_ni.s) and the type (data2_ni.c: type1 '+','-','F',' ') of a name or a literal:
    // 'text', $name (the calling program's data, else the text), a number, NAME (DATA=,SET=,WORK=,W..), #common, %switch, @constant,
    // _COUNTER, _reserved (the values SET{_..=} left), &alias.TABLE
    public bool get_data_b(ii_zz_l data_ni, ii_zz_l data2_ni, string name_si)
    {
        string s = z_p.trim_s(name_si ?? "");
        data2_ni.c = ' ';
        data_ni.s = "";
        if (z_p.e2s_b(s, "")) { return true; }
        if ('\'' == z_p.at_s_c(s, 0)) {
            int e = z_p.length(s) - 1;
            if (1 > e || '\'' != z_p.at_s_c(s, e)) { z_p.err_s = "not found (') \"" + s + "\""; return false; }
            data_ni.s = z_p.replace_s_s(z_p.substring3_s(s, 1, e - 1), "''", "'");
            return true;
        }
        if ('$' == z_p.at_s_c(s, 0)) {
            data_ni.s = set_old_data_data_b(z_p.substring2_s(s, 1)) ? set_data_data_s : z_p.substring2_s(s, 1);
            return true;
        }
        char c = z_p.at_s_c(s, 0);
        if ('0' <= c && '9' >= c || z_p.e4c_b(c, '-', '+', '.') && 1 < z_p.length(s)) {
            z_p.to_decimal_d(s, '-', z_p.decimal_d(0), 0);
            if (z_p.return_b) { data_ni.s = s; data2_ni.c = '-'; return true; }
        }
        string u = z_p.upper_s(s);
        ii_data_l da = null;
        if (z_p.e2s_b(u, "_COUNTER")) { da = z_p.at_da(z_p.da_common_a, 0); }
        else if (find_name_b(s)) { da = da_find_name_data_p; }
        else if ('#' == c && z_mt_p.get_name_b(z_p.da_common_a, u)) { da = z_mt_p.get_name_data_n; }
        else if ('%' == c && z_mt_p.get_name_b(z_p.da_sw_a, z_p.substring2_s(u, 1))) { da = z_mt_p.get_name_data_n; }
        else if ('@' == c && z_mt_p.get_name_b(z_p.da_fix_a, z_p.substring2_s(u, 1))) { da = z_mt_p.get_name_data_n; }
        else if ('&' == c && z_p.ends_with_b(u, ".TABLE")) {
            string alias_s = z_p.substring3_s(s, 1, z_p.length(s) - 7);
            int i = z_p.index2as_i(s_keep_alias_a, alias_s);
            if (-1 == i) { z_p.err_s = "not found (alias name) \"" + s + "\""; return false; }
            data_ni.s = z_p.at_s(s_keep_table_a, i);
            return true;
        }
        else if ('_' == c) {
            string[] names_sx = { "_DRIVE_FREE", "_DRIVE_TYPE", "_PART", "_JOB_PART", "_JOB_PERMISSION", "_SQL_PERMISSION", "_WMI", "_CODE", "_CODE39", "_DATE", "_DATE_GOOD", "_DIGIT11", "_EDIT", "_DATETIME", "_DATETIME_GOOD", "_EDIT_ERROR", "_ENVIRONMENT", "_SPACE", "_SPACE_ERASE", "_FULL_SIZE", "_JAN", "_NEXT", "_REAL_TEST", "_RESTORE_DB", "_TRACE", "_JOB", "_JOB_CGI", "_PASSWORD", "_LOGIN_PASSWORD", "_LOGIN_ID", "_UPPER", "_LOWER", "_X", "_SET", "_TRIM", "_HAVING", "_ARG", "_FIND_CHAR", "_FIND_CHAR_NOT", "_FIND_CHAR_LAST", "_FIND_CHAR_LAST_NOT", "_FIND_COUNT", "_FIND_STRING", "_FIND_STRING_NOT", "_FIND_STRING_LAST", "_FIND_STRING_LAST_NOT", "_AND_SPACE", "_VARIABLE", "_URL_DECODE", "_URL_ENCODE", "_URL_ENCODE_DECODE", "_REGISTRY", "_SYSTEM", "_SYSTEM_NAME", "_SERVER_NAME", "_PERSON", "_LANG_SYSTEM", "_SQL_LIMIT", "_RANDOM", "_DB_SOFT", "_INSTANCE" };
            string[] values_sx = { drive_free_s, drive_type_s, z_p.part_s, job_part_s, job_permission_s, sql_permission_s, wmi_s, code_s, code39_s, date_s, date_good_s, digit11_s, edit_s, date_time_s, date_time_good_s, edit_error_s, environment_s, space_s, space_erase_s, full_size_s, jan_s, next_s, z_p.real_test_s, z_mt_p.restore_db_s, z_p.sw_trace_s, z_p.job_s, z_p.job_cgi_s, z_p.password_s, login_password_s, login_id_s, upper_s, lower_s, z_p.x_s, z_p.set_s, z_p.trim_trim_s, having_s, arg_s, find_char_s, find_char_not_s, find_char_last_s, find_char_last_not_s, find_count_s, find_string_s, find_string_not_s, find_string_last_s, find_string_last_not_s, and_space_s, variable_s, url_decode_s, url_encode_s, url_encode_decode_s, z_p.registry_s, z_p.system_s, z_p.system_name_s, z_p.server_name_s, z_p.person_s, z_p.lang_system_s, z_p.to_i_s(sql_limit_org), z_mt_p.random_s(random_i), z_p.db_soft_s, z_p.instance_s };
            int i = z_p.index2sx_i(names_sx, u);
            if (-1 == i) { z_p.err_s = "not found (data name) \"" + s + "\""; return false; }
            data_ni.s = values_sx[i] ?? "";
            return true;
        }
        if (null == da) { z_p.err_s = "not found (data name) \"" + s + "\""; return false; }
        data_ni.s = da.data_s;
        data2_ni.c = z_p.at_s_c(da.type1_s, 0);
        return true;
    }

    // DATA= (da_data_a[1..]), SET= (da_set_a[1..]), WORK= and W.. (da_work_a): da_find_name_data_p, find_name_kind_s
    public bool find_name_b(string name_si)
    {
        string s = z_p.upper_s(z_p.trim_s(name_si ?? ""));
        if (z_p.e2s_b(s, "")) { return false; }
        List<ii_data_l>[] da_ax = { da_data_a, da_set_a, da_work_a };
        string[] kind_sx = { "DATA", "SET", "WORK" };
        for (int k = 0; 3 > k; k++) {
            for (int i = 2 == k ? 0 : 1; z_p.count_da_i(da_ax[k]) > i; i++) {
                if (z_p.e2s_b(s, z_p.at_da(da_ax[k], i).name_s)) {
                    da_find_name_data_p = z_p.at_da(da_ax[k], i);
                    find_name_kind_s = kind_sx[k];
                    return true;
                }
            }
        }
        return false;
    }

    // DATA=$NAME: the data NAME of the calling program (the one before this in program_list_n) -> set_data_data_s
    public bool set_old_data_data_b(string name_si)
    {
        set_data_data_s = "";
        List<ii_program_l> pr_a = z_mt_p.program_list_n.pr_a;
        int i = z_p.count_pr_i(pr_a) - 1;
        for (; 0 <= i && this != z_p.at_pr(pr_a, i); i--) { }
        if (0 >= i || !z_p.at_pr(pr_a, i - 1).find_name_b(name_si)) { return false; }
        set_data_data_s = z_p.at_pr(pr_a, i - 1).da_find_name_data_p.data_s;
        return true;
    }

    // the rest of the program line (after CMD=) with ?name? put in, trimmed
    public bool data_set_b(ii_zz_l s_ni)
    {
        bool b = z_mt_p.edit_b(s_ni, z_p.substring2_s(z_p.prog_s_n.s, z_p.prog_n.i));
        s_ni.s = z_p.trim_s(s_ni.s);
        z_p.prog_n.i = z_p.length(z_p.prog_s_n.s);
        return b;
    }

    // sw_ii 1: a name as written (NAME=, NAME2=)  2: with ?name? put in (COPY=, LINE=, JOB_PART=, ..); upper case
    public bool data_set_b(ii_zz_l s_ni, int sw_ii)
    {
        bool b = true;
        if (1 == sw_ii) { s_ni.s = z_p.trim_s(z_p.substring2_s(z_p.prog_s_n.s, z_p.prog_n.i)); z_p.prog_n.i = z_p.length(z_p.prog_s_n.s); }
        else { b = data_set_b(s_ni); }
        s_ni.s = z_p.upper_s(s_ni.s);
        return b;
    }

    // a condition at the head of a program line (fetch_b): "KEY:" of length_ii characters (a REPEAT count's digits, os_c or db_c,
    // lang, NOT, REAL/TEST, INPUT, OUTPUT, MENU_kind): 0 none here, 1 false, 2 true (KEY is s1_si or s2_si; the condition is passed over)
    public int sw_check_i(int length_ii, string s1_si, string s2_si)
    {
        int p = z_p.prog_n.i;
        if (z_p.length(z_p.prog_s_n.s) <= p + length_ii || ':' != z_p.at_s_c(z_p.prog_s_n.s, p + length_ii)) { return 0; }
        string key_s = z_p.upper_s(z_p.substring3_s(z_p.prog_s_n.s, p, length_ii));
        z_p.prog_n.i = p + length_ii + 1;
        return z_p.e2s_b(key_s, z_p.upper_s(s1_si)) || z_p.e2s_b(key_s, z_p.upper_s(s2_si)) ? 2 : 1;
    }

    // REPEAT=, REPEAT0=, REPEAT2=: "max" (from 1) or "from,max" -> repeat_set_cnt, repeat_set_max ("" : none)
    public bool repeat_set_b()
    {
        ii_zz_l s_n = new ii_zz_l();
        if (!data_set_b(s_n, 2)) { return false; }
        repeat_set_cnt = 1;
        repeat_set_max = 0;
        if (z_p.e2s_b(s_n.s, "")) { return true; }
        string[] sx = z_p.split_sx(s_n.s, ',');
        if (1 < z_p.count_sx_i(sx)) {
            repeat_set_cnt = z_p.to_int_check(z_p.trim_s(sx[0]), '+', 0, 1);
            if (!z_p.return_b) { return false; }
        }
        repeat_set_max = z_p.to_int_check(z_p.trim_s(sx[z_p.count_sx_i(sx) - 1]), '+', 0, 1);
        return z_p.return_b;
    }

    // FROM= / PROGRAM=kind,alias,table: the main table (table_alias_s, table_s) and its columns
    public bool set_table_b()
    {
        z_p.add_s(s_keep_alias_a, table_alias_s);
        z_p.add_s(s_keep_table_a, table_s);
        return 0 == z_mt_p.sql_n.set_table_da_i(da_table_a, "&" + table_alias_s, z_mt_p.edit_s(table_s), z_p.inp_out_s, 0);
    }

    // the end of INNER=/LEFT=/RIGHT=/FULL=/COMMA= and its JOIN_KEY=, JOIN_ON=: the JOIN clause -> join_s
    public void s_join_after_v()
    {
        int n = z_p.count_s_i(s_join_alias_my_a) - 1;
        string alias_s = z_p.at_s(s_join_alias_my_a, n);
        string other_s = z_p.at_s(s_join_alias_other_a, n);
        string on_s = "";
        string[] key_sx = z_p.split_sx(join_key_s, ',');
        for (int i = 0; z_p.count_s_i(s_join_key_my_a) > i; i++) {
            string key_s = i < z_p.count_sx_i(key_sx) && !z_p.e2s_b(z_p.trim_s(key_sx[i]), "") ? z_p.trim_s(key_sx[i]) : z_p.at_s(s_join_key_other_a, i);
            on_s += (z_p.e2s_b(on_s, "") ? "" : " AND ") + alias_s + "." + z_p.at_s(s_join_key_my_a, i) + "=" + other_s + "." + key_s;
        }
        if (!z_p.e2s_b(join_on_s, "")) { on_s += (z_p.e2s_b(on_s, "") ? "" : " AND ") + "(" + join_on_s + ")"; }
        string kind_s = z_p.replace_s_s(join_cmd_s, "2", "");
        join_s += z_p.e2s_b(kind_s, "COMMA") ? "," + join_table_s + " " + alias_s
            : z_p.new_line_s() + (z_p.e2s_b(kind_s, "INNER") ? "" : kind_s + " OUTER") + " JOIN " + join_table_s + " " + alias_s + (z_p.e2s_b(on_s, "") ? "" : " ON " + on_s);
        join_cmd_s = join_key_s = join_on_s = "";
        z_p.clear_s_v(s_join_key_my_a);
        z_p.clear_s_v(s_join_key_other_a);
    }

    // a table name head (z_mt_p.db_n.db_s): database (main/work, REAL/TEST) + permission + part + INP/OUT
    // head_si [1] M main / W work database, [2] X no suffix, [3] '_' no part ("_MP_" the chart table, "_WX" work_table_s);
    // db_s reads [1] '_' no part, [2] 'M' main, [3] 'X' no suffix
    public string _pmx_s(string head_si, string real_test_si, string inp_out_si, string permission_si, string part_si)
    {
        return z_mt_p.db_n.db_s((3 < z_p.length(head_si) && '_' == z_p.at_s_c(head_si, 3) ? "__" : "_P") + z_p.substring3_s(head_si, 1, 2), real_test_si, inp_out_si, permission_si, part_si, z_p.db_c);
    }

    // sw_ii 0: the person and password given (_person/_password of the CGI, PERSON/PASSWORD of the window) against
    //          ZZZZZZ_I_PERSON_TABLE; the person's permission, security and name are kept
    // sw_ii 1: the person already in (pass_date_s today) may run this menu without giving them again
    public bool password_b(int sw_ii)
    {
        if (1 == sw_ii) {
            return !z_p.e2s_b(z_p.person_security_s, "") && (z_p.e2s_b(z_p.menu_permission_s, "ZZZZ") || z_p.e3s_b(z_p.person_permission_s, "ZZZZ", z_p.menu_permission_s));
        }
        string person_s = 0 != z_p.sw_cgi ? z_p.person_cgi_s : z_p.at_da(z_p.da_security_a, PERSON_0).data_s;
        string password_s = 0 != z_p.sw_cgi ? z_p.password_cgi_s : z_p.at_da(z_p.da_security_a, PASSWORD_1).data_s;
        person_s = z_p.trim_s(person_s ?? "");
        if (z_p.e2s_b(person_s, "")) { z_p.err_s = "PERSON"; return false; }
        if (0 != z_mt_p.sql_n.sql_dbo_zzzz1("SELECT SYSTEM_PASSWORD,SYSTEM_PERMISSION,SYSTEM_SECURITY,SYSTEM_PERSON_NAME FROM " + z_mt_p.sql_n.m_real_dbo_zzzzzz_s() + "_I_PERSON_TABLE WHERE SYSTEM_PERSON=" + z_mt_p.sql_char_s(person_s) + " AND Z_CANCEL=' '")) { return false; }
        if (1 != z_p.db_record_cnt || !z_p.e2s_b(z_p.trim_s(z_p.at_s(z_mt_p.sql_n.s_sql_a, 0)), z_p.password_n.pwd_s(person_s, z_p.setup_s, password_s ?? ""))) {
            z_p.err_s = "PERSON OR PASSWORD";
            return false;
        }
        string permission_s = z_p.trim_s(z_p.at_s(z_mt_p.sql_n.s_sql_a, 1));
        if (!z_p.e2s_b(z_p.menu_permission_s, "ZZZZ") && !z_p.e3s_b(permission_s, "ZZZZ", z_p.menu_permission_s)) { z_p.err_s = "PERMISSION"; return false; }
        z_p.person_s = person_s;
        z_p.person_permission_s = permission_s;
        z_p.person_security_s = z_p.trim_s(z_p.at_s(z_mt_p.sql_n.s_sql_a, 2));
        z_p.person_name_s = z_p.trim_s(z_p.at_s(z_mt_p.sql_n.s_sql_a, 3));
        z_mt_p.pass_date_s = z_p.substring3_s(z_p.date_time_s(z_p.date_time_now_s(), 0), 0, 8);
        return true;
    }
}
