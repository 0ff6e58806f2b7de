using System.Collections.Generic;
using System.Windows.Forms;

// The fields, constants and constructor of ii_program_l, as ii_program_l.cs, ii_program_l.2.cs and the classes that use it read them.
public partial class ii_program_l
{
    public readonly int BEGIN_0 = 0, C_0 = 0, C_1 = 1, C_2 = 2, C_3 = 3, C_JUDGE_8 = 8, C_MAX_9 = 9, C_PROGRAM_10 = 10, C_PROGRAM_ERROR_11 = 11, C_PROGRAM_TEST_12 = 12, C_SAME_13 = 13, C_SCROLL_14 = 14, C_SQL_DBO_16 = 16, C_SQL_D_17 = 17, C_SQL_OUT_18 = 18, C_SQL_O_19 = 19, C_SQL_LOGIN_20 = 20, C_SQL_TEST_21 = 21, C_WIDTH_22 = 22, C_HIGH_23 = 23, C_2_KEY_24 = 24, C_1_TABLE_25 = 25, CANCEL_DATA_11 = 11, COLOR_5 = 5, END_3 = 3, FIRST_5 = 5, INPUT_START_12 = 12, JUDGE_6 = 6, KEYBORD_START_14 = 14, KEYBORD_NONE_15 = 15, KEYBORD_17 = 17, MODORI_SECTION_2 = 2, MODORI_STOP_TEST_6 = 6, MODORI_STOP_REAL_8 = 8, NOT_SECTUIN_4 = 4, PASSWORD_1 = 1, PERSON_0 = 0, PROGRAM_SKIP_10 = 10, RE_ENTER_16 = 16, REAL_SKIP_9 = 9, SECTION_1 = 1, SECTION_SKIP_3 = 3, SET_CANCEL_START_13 = 13, SQL_4 = 4, START_0 = 0, STOP_BEFORE_1 = 1, STOP_AFTER_2 = 2, SW_NON_0 = 0, SW_DATA_1 = 1, SW_SET_2 = 2, SW_WORK_3 = 3, SW_START_5 = 5, SW_BEGIN_END_8 = 8, SW_ETC_9 = 9, TEST_SKIP_7 = 7;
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
    public List<string> s_join_key_othor_a = new List<string>();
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
        da_now_ap = da_data_a;
        da_now_p = da_work_data_p = da_work_section_p = da_find_name_data_p = z_p.at_da(da_etc_a, BEGIN_0);
        msg_data_n = new ii_data_l(z_p);
        section_n = new ii_section_l(z_p, z_mt_p);
        paint_list_n = new ii_paint_list_l(z_p, z_mt_p);
        keyboard_n = new ii_keyboard_l(z_p, z_mt_p);
    }

    public bool read_etc_b()
    {
        throw new System.NotImplementedException("issue 4: read_etc_b");
    }

    public int section(string kind_si, int prog_ii)
    {
        throw new System.NotImplementedException("issue 4: section");
    }

    public bool get_data_b(ii_zz_l data_ni, ii_zz_l data2_ni, string name_si)
    {
        throw new System.NotImplementedException("issue 4: get_data_b");
    }

    public bool find_name_b(string name_si)
    {
        throw new System.NotImplementedException("issue 4: find_name_b");
    }

    public bool set_old_data_data_b(string name_si)
    {
        throw new System.NotImplementedException("issue 4: set_old_data_data_b");
    }

    public bool data_set_b(ii_zz_l s_ni)
    {
        throw new System.NotImplementedException("issue 4: data_set_b");
    }

    public bool data_set_b(ii_zz_l s_ni, int sw_ii)
    {
        throw new System.NotImplementedException("issue 4: data_set_b");
    }

    public int sw_check_b(int kind_ii, string s1_si, string s2_si)
    {
        throw new System.NotImplementedException("issue 4: sw_check_b");
    }

    public bool repeat_set_b()
    {
        throw new System.NotImplementedException("issue 4: repeat_set_b");
    }

    public bool set_table_b()
    {
        throw new System.NotImplementedException("issue 4: set_table_b");
    }

    public void s_join_after_v()
    {
        throw new System.NotImplementedException("issue 4: s_join_after_v");
    }

    public string _pmx_s(string head_si, string real_test_si, string inp_out_si, string permission_si, string part_si)
    {
        throw new System.NotImplementedException("issue 4: _pmx_s");
    }

    public bool password_b(int sw_ii)
    {
        throw new System.NotImplementedException("issue 4: password_b");
    }

}
