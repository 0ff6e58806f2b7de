using System.Windows.Forms;

// The GUI methods of ii_program_l (IMENU): display, form, scroll, begin, save.
public partial class ii_program_l
{
    // the field under the caret, as it is
    public void display_v(int sw_ii)
    {
        display_v(sw_ii, da_now_p, line, column);
    }

    // a text at a place of the form, in a colour (ii_data_l.set_color_Brush_n letters: N R G B Y K W L D)
    public void display_v(string s_si, int line_ii, int column_ii, int length_ii, char color_ci)
    {
        paint_list_n.add_v(s_si, line_ii, column_ii, length_ii, z_p.font_s, z_p.Font_n, z_p.Brush_n(color_ci));
    }

    // a field at its line and column moved by line_ii, column_ii (0: as set, 1: first, 2: after input)
    public void display_v(int sw_ii, ii_data_l data_ni, int line_ii, int column_ii)
    {
        if (null == data_ni || 0 == data_ni.length0 || 'N' == data_ni.mark2_c && 1 != sw_ii) return;
        paint_list_n.add_v(z_p.set_display_s(data_ni.type2_c, data_ni.data_s), data_ni.line + line_ii, data_ni.column + column_ii, data_ni.length0, data_ni.font_s, data_ni.Font_n, data_ni.Brush_n);
    }

    // the message line: 0 clear, 1 the error or the message of the field, -1 msg_data_n
    public void display_msg_v(int sw_ii)
    {
        string s = "";
        char c = 'N';
        if (-1 == sw_ii) s = msg_data_n.data_s;
        else if (1 == sw_ii && z_p.SW_OFF_0 != z_mt_p.sw_err && !z_p.e2s_b(z_p.err_s, "")) { s = z_p.err_s; c = 'R'; }
        else if (1 == sw_ii && null != da_now_p) s = da_now_p.message_s;
        display_v(s, keyboard_n.MSG_LINE, 1, z_p.X_MAX - 1, c);
    }

    public bool form_data_b(int sw_ii)
    {
        return true;
    }

    // the FORM lines start_ii..end_ii (their text cells) from line_ii on
    public void form_display_v(int start_ii, int end_ii, int line_ii)
    {
        for (int i = 0; z_p.count_da_i(da_form_data_a) > i; i++)
        {
            ii_data_l data_p = z_p.at_da(da_form_data_a, i);
            if (start_ii <= data_p.line && end_ii >= data_p.line) display_v(1, data_p, line_ii, column_offset);
        }
    }

    public void form_width_v(int column_ii)
    {
        form_x_max = form_right_max = column_ii;
        sw_resize_b = true;
    }

    // taller than the window: scrolled by lines (sw_y_scroll 1)
    public void form_high_v(int line_ii)
    {
        line_max = line_ii;
        if (line_ii > z_mt_p.form_y_desktop) sw_y_scroll = 1;
        else form_y_max = line_ii;
        sw_resize_b = true;
    }

    // the line and column offset of the record under the caret
    public void set_line_column_v()
    {
        if (2 == sw_y_scroll)
        {
            line = line_start + (line_cnt - 1) * line_offset;
            column = column_offset + (column_cnt - 1) * form_column_offset;
        }
        else
        {
            line = line_offset + line_start - 1;
            column = column_offset;
        }
    }

    public void set_record_cnt_v()
    {
        record_cnt = first_record_i() + (column_cnt - 1) * line_occurs + line_cnt;
    }

    // the record (0..) on the first line of the list
    int first_record_i()
    {
        return form_max * (page_now < 1 ? 0 : page_now - 1) + line_now - 1;
    }

    public void set_record_cnt_first_v()
    {
        line_cnt = column_cnt = 1;
        set_record_cnt_v();
    }

    public void scroll_y_line_up_v(int sw_ii)
    {
        if (1 == sw_y_scroll)
        {
            if (0 < scroll_cnt_start) scroll_cnt_start--;
            if (1 != sw_ii) z_mt_p.menu_p.y_scroll_n.set_value_v(scroll_cnt_start);
            z_mt_p.menu_p.Invalidate();
        }
        else if (2 == sw_y_scroll && 1 < line_now)
        {
            line_now--;
            sql_cnt_ix[0] -= sql_column_cnt_ix[0];
            display_page_v();
        }
    }

    public void scroll_y_line_down_v(int sw_ii)
    {
        if (1 == sw_y_scroll)
        {
            if (scroll_cnt_max > scroll_cnt_start) scroll_cnt_start++;
            if (1 != sw_ii) z_mt_p.menu_p.y_scroll_n.set_value_v(scroll_cnt_start);
            z_mt_p.menu_p.Invalidate();
        }
        else if (2 == sw_y_scroll && first_record_i() + form_max < record_down_limit)
        {
            line_now++;
            sql_cnt_ix[0] += sql_column_cnt_ix[0];
            display_page_v();
        }
    }

    // after fetch_b: the BEGIN section, then the first field
    public void begin2_v()
    {
        ii_data_l judge_p = z_p.at_da(da_etc_a, JUDGE_6);
        if (0 == judge_p.line) { judge_p.line = 2; judge_p.column = 1; judge_p.length0 = judge_p.length1 = 1; }
        if (0 != sw_y_scroll) z_mt_p.menu_p.y_scroll_n.set_max_large_v(y_maximum, y_largechange);
        sw_msg = -1;
        now_kind_s = "BEGIN";
        rc = section("BEGIN", BEGIN_0);
        if (-2 == z_p.sw_program)
        {
            modori_prog = z_p.prog_n.i;
            modori_now_kind_s = "BEGIN";
            return;
        }
        modori_prog = 0;
        if (0 != rc && z_p.SW_ABORT_9 == z_mt_p.sw_err) return;
        z_mt_p.sw_err = z_p.SW_OFF_0;
        // an OUTPUT list without CONTROL=0 has no START place on its lines (fetch_b indents none): START on the record's line, no cell
        if (z_p.e2s_b(program_s, "OUTPUT") && 0 == CONTROL_IX[C_0]) { z_p.at_da(da_data_a, 0).line = form_occurs_start; z_p.at_da(da_data_a, 0).length0 = 0; }
        if (sw_set_input_b) begin_set_b(set_start);
        else if (z_p.e2s_b(program_s, "NOT")) begin_data_v();
        else
        {
            now_kind_s = "START";
            da_now_ap = da_data_a;
            now_cnt = 0;
            if (!run_sql_b() && z_p.SW_ABORT_9 == z_mt_p.sw_err) return;
        }
        set_line_column_v();
        main_v(Keys.None, false, 0);
    }

    // a new entry of the DATA fields
    public void begin_data_v()
    {
        now_kind_s = "DATA";
        da_now_ap = da_data_a;
        now_cnt = data_start;
        keyboard_start_cnt = keyboard_cnt = -1;
        if (!z_p.e2s_b(program_s, "NOT")) return;
        set_line_column_v();
        for (int i = data_start; z_p.count_da_i(da_data_a) > i; i++)
        {
            ii_data_l data_p = z_p.at_da(da_data_a, i);
            if (z_p.e5c_b(data_p.mark2_c, ' ', '!', '/', '#'))
            {
                data_p.data_s = "";
                display_v(0, data_p, line, column);
            }
        }
    }

    public bool begin_set_b(int set_ii)
    {
        now_kind_s = "SET";
        da_now_ap = da_set_a;
        now_cnt = set_ii;
        keyboard_start_cnt = keyboard_cnt = -1;
        line = column = 0;
        return 0 != set_ii;
    }

    // the STOP sections; between them the write of the record (_START 1 cancel, 2 change or add, 3 add) when the program has a table;
    // a menu entry that set _JOB then opens that job (z_p.sw_program -2); one that set _JOB='' pops the menu: the window closes
    public int program_i(int sw_ii, string test_si)
    {
        string mode_s = z_p.at_da(da_data_a, 0).data_s;
        foreach (int i in new int[] { STOP_BEFORE_1, STOP_AFTER_2 })
        {
            if (STOP_AFTER_2 == i && !z_p.e2s_b(table_s, "") && z_p.e4s_b(mode_s, "1", "2", "3") && 0 != (rc = write_i(mode_s))) return rc;
            rc = section(1 == i ? "STOP_BEFORE" : "STOP_AFTER", i);
            if (-2 == z_p.sw_program)
            {
                modori_prog = z_p.prog_n.i;
                modori_now_kind_s = 1 == i ? "STOP_BEFORE" : "STOP_AFTER";
            }
            if (0 != rc || -2 == z_p.sw_program) return rc;
        }
        if ('M' == z_mt_p.program_c) z_p.sw_program = z_p.e2s_b(z_p.job_s, "") ? z_p.count_pr_i(z_mt_p.program_list_n.pr_a) - 1 : -2;
        return 0;
    }

    // the record under the caret into the table: INSERT, UPDATE (by the keys as read), or the cancel mark (Z_CANCEL)
    int write_i(string mode_si)
    {
        string t_s = z_mt_p.edit_s(table_s), name_s = "", value_s = "", set_s = "", sql_s;
        bool read_b = record_cnt <= record_max;
        for (int i = 1; z_p.count_da_i(da_data_a) > i; i++)
        {
            ii_data_l data_p = z_p.at_da(da_data_a, i);
            string column_s = z_p.dot_string_s(data_p.name_s);
            if ('N' == data_p.mark2_c || z_p.starts_with_b(column_s, "Z_") || !z_p.e2s_b(z_mt_p.alias_s(w_sya_n, w_at_n, w_ast_n, w_amp_n, data_p), table_alias_s)) continue;
            string s = z_mt_p.sql_data_s(data_p, "");
            name_s += "," + column_s;
            value_s += "," + s;
            set_s += column_s + "=" + s + ",";
        }
        if (z_p.e2s_b(mode_si, "1")) sql_s = "UPDATE " + t_s + " SET " + z_mt_p.z_update_s("CANCEL", "", "") + " WHERE " + key_where_s(1, "");
        else if (z_p.e2s_b(mode_si, "2") && read_b) sql_s = "UPDATE " + t_s + " SET " + set_s + z_mt_p.z_update_s("CHANGE", "", "") + " WHERE " + key_where_s(1, "");
        else
        {
            if (0 != z_mt_p.sql_n.sql_usr2("SELECT Z_CANCEL FROM " + t_s + " WHERE " + key_where_s(0, ""), z_p.inp_out_s)) return write_error_i(z_mt_p.txt_ng_xxxx);
            if (0 < z_p.db_record_cnt && z_p.e2s_b(z_p.trim_s(z_p.at_s(z_mt_p.sql_n.s_sql_a, 0)), "")) return write_error_i(z_mt_p.txt_ng_same);
            sql_s = 0 < z_p.db_record_cnt ? "UPDATE " + t_s + " SET " + set_s + z_mt_p.z_update_s("ADD", "", "") + " WHERE " + key_where_s(0, "")
                : "INSERT INTO " + t_s + "(" + z_mt_p.z_insert_name_s() + name_s + ") VALUES(" + z_mt_p.z_insert_value_s() + value_s + ")";
        }
        if (0 != z_mt_p.sql_n.sql_usr2(sql_s, z_p.inp_out_s)) return write_error_i(z_mt_p.txt_ng_xxxx);
        if (0 == z_p.db_affected_cnt && z_p.starts_with_b(sql_s, "UPDATE")) return write_error_i(z_mt_p.txt_ng_none);
        int n = sql_column_cnt_ix[0], b = (record_cnt - 1) * n;
        while (z_p.count_s_i(s_sql0_a) < b + n) z_p.add_s(s_sql0_a, "");
        for (int a = 1; z_p.count_da_i(da_data_a) > a && n >= a; a++) z_p.set_s_v(s_sql0_a, b + a - 1, z_p.at_da(da_data_a, a).data_s);
        if (n > z_p.count_da_i(da_data_a) - 1) z_p.set_s_v(s_sql0_a, b + n - 1, z_p.e2s_b(mode_si, "1") ? "X" : "");
        if (record_max < record_cnt) record_max = record_down_limit = record_cnt;
        if (z_p.e2s_b(program_s, "INPUT") && record_down_limit <= record_max) record_down_limit = record_max + 1;
        sw_msg = z_p.e2s_b(mode_si, "1") ? z_mt_p.txt_ok_1 : z_p.e2s_b(mode_si, "2") && read_b ? z_mt_p.txt_ok_2 : z_mt_p.txt_ok_3;
        return 0;
    }

    int write_error_i(int txt_ii)
    {
        if (z_p.e2s_b(z_p.err_s, "") || z_mt_p.txt_ng_xxxx != txt_ii) z_p.err_s = z_p.substring2_s(z_p.at_s(z_p.s_lang_a, txt_ii), 1);
        z_mt_p.sw_err = z_p.SW_ERROR_5;
        sw_msg = txt_ii;
        return z_p.SW_ERROR_5;
    }

    // the key fields (mark K) of DATA= as alias.column=value; sw_ii 1: the values as read (data_save_s)
    string key_where_s(int sw_ii, string alias_si)
    {
        string s = "";
        for (int i = 1; z_p.count_da_i(da_data_a) > i; i++)
        {
            ii_data_l data_p = z_p.at_da(da_data_a, i);
            if ('K' != data_p.mark1_c) continue;
            ii_data_l key_p = new ii_data_l(data_p);
            if (1 == sw_ii) key_p.data_s = data_p.data_save_s;
            s += (z_p.e2s_b(s, "") ? "" : " AND ") + alias_si + z_p.dot_string_s(data_p.name_s) + "=" + z_mt_p.sql_data_s(key_p, "");
        }
        return z_p.e2s_b(s, "") ? "1=0" : s;
    }

    // the records of the program's SQL into s_sql0_a (DATA 1.. and Z_CANCEL a record), from the first page
    public bool run_sql_b()
    {
        if (z_p.e2s_b(table_s, "") && z_p.e2s_b(sql_select_s, "")) return true;
        int n = z_p.count_da_i(da_data_a);
        if (0 != z_mt_p.sql_n.sql_usr2(get_sql_select_s("", 1), z_p.inp_out_s))
        {
            z_mt_p.sw_err = z_p.SW_ERROR_5;
            return false;
        }
        z_p.clear_s_v(s_sql0_a);
        z_p.clear_i_v(i_msg_a);
        z_p.add_i(i_msg_a, -1);
        for (int i = 0; z_p.count_s_i(z_mt_p.sql_n.s_sql_a) > i; i++) z_p.add_s(s_sql0_a, z_p.at_s(z_mt_p.sql_n.s_sql_a, i));
        sql_column_cnt_ix[0] = n;
        record_max = z_p.count_s_i(s_sql0_a) / n;
        for (int i = 0; record_max > i; i++) z_p.add_i(i_msg_a, z_p.e2s_b(z_p.at_s(s_sql0_a, i * n + n - 1), "") ? -2 : z_mt_p.txt_ok_1);
        record_down_limit = z_p.e2s_b(program_s, "INPUT") ? record_max + 1 : record_max;
        while (z_p.count_s_i(s_sql0_a) < (record_down_limit + form_max) * n) z_p.add_s(s_sql0_a, "");
        while (z_p.count_i_i(i_msg_a) <= record_down_limit + form_max) z_p.add_i(i_msg_a, -1);
        page_now = line_now = 1;
        sql_cnt_ix[0] = 0;
        set_record_cnt_first_v();
        y_largechange = 0 < form_max ? form_max : 1;
        y_maximum = record_down_limit < y_largechange ? 0 : record_down_limit - 1;
        if (2 == sw_y_scroll) z_mt_p.menu_p.y_scroll_n.set_max_large_v(y_maximum, y_largechange);
        if (0 == record_max) sw_msg = z_mt_p.txt_xx_none;
        display_page_v();
        return true;
    }

    // sw_ii 0: SELECT name_si of the record with the keys typed (another than the one read); 1: the list of the program
    public string get_sql_select_s(string name_si, int sw_ii)
    {
        string a_s = table_alias_s + ".";
        string from_s = " FROM " + z_mt_p.edit_s(table_s) + " " + table_alias_s + join_s;
        if (0 == sw_ii) return "SELECT " + a_s + name_si + from_s + " WHERE " + key_where_s(0, a_s) + (record_cnt <= record_max ? " AND NOT(" + key_where_s(1, a_s) + ")" : "");
        if (!z_p.e2s_b(sql_select_s, "")) return z_mt_p.edit_s(sql_select_s);
        string s = "", where_s = "", order_s = "";
        for (int i = 1; z_p.count_da_i(da_data_a) > i; i++)
        {
            ii_data_l data_p = z_p.at_da(da_data_a, i);
            s += (z_p.e2s_b(data_p.select_s, "") ? z_mt_p.set_alias_column_name_s(data_p.name_s) : z_mt_p.edit_s(data_p.select_s)) + ",";
            if ('K' == data_p.mark1_c) order_s += (z_p.e2s_b(order_s, "") ? "" : ",") + z_mt_p.set_alias_column_name_s(data_p.name_s);
        }
        if (z_mt_p.get_name_b(z_p.da_sw_a, "Z_CANCEL_WHERE") && z_p.e2s_b(z_mt_p.get_name_data_n.data_s, "+")) where_s = " AND " + a_s + "Z_CANCEL=' '";
        for (int i = 1; z_p.count_da_i(da_set_a) > i; i++)
        {
            ii_data_l data_p = z_p.at_da(da_set_a, i);
            if (!z_p.e2s_b(z_p.trim_s(data_p.data_s), "") && 'N' != data_p.mark2_c) where_s += " AND " + z_mt_p.set_where_s(data_p);
        }
        if (!z_p.e2s_b(z_p.trim_s(sql_s), "")) where_s += " AND (" + z_mt_p.edit_s(sql_s) + ")";
        return "SELECT " + s + a_s + "Z_CANCEL" + from_s + (z_p.e2s_b(where_s, "") ? "" : " WHERE " + z_p.substring2_s(where_s, 5)) + " ORDER BY " + (z_p.e2s_b(order_s, "") ? "1" : order_s);
    }

    // the values as entered, to compare with (ii_data_l.compare_save_b)
    public void data_save_v(string kind_si)
    {
        System.Collections.Generic.List<ii_data_l> da_a = z_p.e2s_b(kind_si, "SET") ? da_set_a : da_data_a;
        for (int i = 0; z_p.count_da_i(da_a) > i; i++) z_p.at_da(da_a, i).data_save_s = z_p.at_da(da_a, i).data_s;
    }

    // an entry given up: the values as they were saved, the page painted again
    public void data_cancel_v(string kind_si)
    {
        System.Collections.Generic.List<ii_data_l> da_a = z_p.e2s_b(kind_si, "SET") ? da_set_a : da_data_a;
        for (int i = 1; z_p.count_da_i(da_a) > i; i++) z_p.at_da(da_a, i).data_s = z_p.at_da(da_a, i).data_save_s;
        if (z_p.e2s_b(kind_si, "SET"))
        {
            for (int i = 1; z_p.count_da_i(da_a) > i; i++) display_v(0, z_p.at_da(da_a, i), 0, 0);
        }
        else
        {
            z_p.at_da(da_a, 0).data_s = "";
            display_page_v();
        }
    }

    // the records of a list (sw_y_scroll 2) from sql_cnt_ix[0]: each line's fields, and the message of the record (INPUT)
    public void display_page_v()
    {
        if (2 != sw_y_scroll || 0 == sql_column_cnt_ix[0]) return;
        int n = sql_column_cnt_ix[0], first_i = sql_cnt_ix[0] / n;
        bool now_b = z_p.e3s_b(now_kind_s, "DATA", "JUDGE");
        ii_data_l start_p = z_p.at_da(da_data_a, 0);
        for (int k = 0; form_max > k; k++)
        {
            int rec_i = first_i + k;
            bool caret_b = rec_i + 1 == record_cnt && z_p.e2s_b(now_kind_s, "START");
            int line_i = line_start + (k % line_occurs) * line_offset, column_i = column_offset + k / line_occurs * form_column_offset;
            for (int a = 1; z_p.count_da_i(da_data_a) > a; a++)
            {
                ii_data_l data_p = z_p.at_da(da_data_a, a);
                if ('N' == data_p.mark2_c || 0 == data_p.length0) continue;
                string s = now_b && rec_i + 1 == record_cnt ? data_p.data_s : n >= a && z_p.count_s_i(s_sql0_a) > rec_i * n + a - 1 ? z_p.at_s(s_sql0_a, rec_i * n + a - 1) : "";
                // no START cell (begin2_v): the record under the caret in yellow
                paint_list_n.add_v(z_p.set_display_s(data_p.type2_c, s), data_p.line + line_i, data_p.column + column_i, data_p.length0, data_p.font_s, data_p.Font_n, caret_b && 0 == start_p.length0 ? z_p.Brush_nx[z_mt_p.YELLOW] : data_p.Brush_n);
            }
            if (!caret_b && 0 < start_p.length0) display_v("", start_p.line + line_i, start_p.column + column_i, 1, 'W');
            if (z_p.e2s_b(program_s, "INPUT"))
            {
                int msg_i = z_p.count_i_i(i_msg_a) > rec_i + 1 ? z_p.at_i(i_msg_a, rec_i + 1) : -1;
                display_v(0 <= msg_i ? z_p.substring2_s(z_p.at_s(z_p.s_lang_a, msg_i), 1) : "", start_p.line + line_i, 1 + column_i, 10, 'L');
            }
        }
        z_mt_p.menu_p.Invalidate();
    }

    // the COLOR section, when the program has one
    public int section_color()
    {
        ii_data_l color_p = z_p.at_da(da_etc_a, COLOR_5);
        if (z_p.e2s_b(color_p.section1_s + color_p.section2_s, "")) return 0;
        int rc_i = section("COLOR", COLOR_5);
        return z_p.SW_ABORT_9 == z_mt_p.sw_err ? rc_i : 0;
    }

    // a page up (sw_ii 1: from the SET line, the caret stays there)
    public void scroll_y_page_up_v(int sw_ii)
    {
        if (2 != sw_y_scroll) { for (int i = 0; form_max > i; i++) scroll_y_line_up_v(sw_ii); return; }
        int first_i = first_record_i();
        if (0 == first_i) return;
        page_y_v(first_i < form_max ? 0 : first_i - form_max);
    }

    public void scroll_y_page_down_v(int sw_ii)
    {
        if (2 != sw_y_scroll) { for (int i = 0; form_max > i; i++) scroll_y_line_down_v(sw_ii); return; }
        int first_i = first_record_i();
        if (first_i + form_max >= record_down_limit) return;
        page_y_v(first_i + form_max);
    }

    // the list from record first_ii (0..): page_now, line_now, sql_cnt_ix[0], the first line under the caret
    void page_y_v(int first_ii)
    {
        page_now = first_ii / form_max + 1;
        line_now = first_ii % form_max + 1;
        sql_cnt_ix[0] = first_ii * sql_column_cnt_ix[0];
        set_record_cnt_first_v();
        z_mt_p.menu_p.y_scroll_n.set_value_v(first_ii);
        display_page_v();
    }

    // a click on cell x_ii, y_ii of the window (ii_menu_l): the text there is z_mt_p.mouse_paint_p. A record line of the list (START):
    // the caret to that record (sw_click_program_b); the SET lines from the list: Left; a field of the fields passed (DATA) or of SET:
    // the caret to it; the field edited: the caret to the clicked character; a text that starts with a value of the field's CHECK2
    // (a menu line "01  ..."): that value typed. Returns the key for ii_menu_l.key_v (Keys.None: done here)
    public Keys click_k(int x_ii, int y_ii)
    {
        if (1 == sw_y_scroll && y_ii >= scroll_y_line_top) y_ii += scroll_cnt_start;
        z_mt_p.mouse_paint_p = null;
        foreach (IMENUWD.ii_paint_l paint_p in paint_list_n.pa_paint_a) if (y_ii == paint_p.y && paint_p.x <= x_ii && x_ii < paint_p.x + System.Math.Max(1, paint_p.length)) z_mt_p.mouse_paint_p = paint_p;
        if (null == da_now_p || 0 == z_mt_p.sw_keyboard) return Keys.None;
        if (z_p.e2s_b(now_kind_s, "START") && 2 == sw_y_scroll && click_data_top < y_ii && click_data_bottom > y_ii && 0 < line_offset)
        {
            int y_i = y_ii - line_start - z_p.at_da(da_data_a, 0).line, x_i = x_ii - column_offset - 1;
            int line_i = 0 > y_i ? 0 : y_i / line_offset + 1, column_i = 0 < form_column_offset && 0 <= x_i ? x_i / form_column_offset + 1 : 1;
            if (1 > line_i || line_occurs < line_i || 1 > column_i || column_occurs < column_i) return Keys.None;
            if (first_record_i() + (column_i - 1) * line_occurs + line_i > System.Math.Max(1, record_down_limit)) return Keys.None;
            click_line_cnt = line_i;
            click_column_cnt = column_i;
            sw_click_program_b = true;
            main_v(Keys.None, false, 1);
            return Keys.None;
        }
        if (z_p.e2s_b(now_kind_s, "START") && click_set_top <= y_ii && click_set_bottom >= y_ii && 0 < set_input_end_cnt) return Keys.Left;
        for (int i = 0; z_p.e3s_b(now_kind_s, "DATA", "SET") && z_p.count_da_i(da_now_ap) > i; i++)
        {
            ii_data_l data_p = z_p.at_da(da_now_ap, i);
            int x_i = x_ii - data_p.column - column;
            if (data_p.line + line != y_ii || 0 > x_i || System.Math.Max(1, data_p.length0) <= x_i || !z_p.e5c_b(data_p.mark2_c, ' ', '!', '/', '#')) continue;
            if (i == now_cnt)
            {
                int caret_i = 0;
                while (caret_i < z_p.length(keyboard_n.buffer_s) && z_p.form_length(z_p.substring3_s(keyboard_n.buffer_s, 0, caret_i + 1)) <= x_i) caret_i++;
                keyboard_n.caret_v(caret_i);
            }
            else if (z_p.e2s_b(now_kind_s, "SET") || keyboard_start_cnt <= i && now_cnt > i)
            {
                now_cnt = i;
                main_v(Keys.None, false, 1);
            }
            return Keys.None;
        }
        if (null == z_mt_p.mouse_paint_p || z_p.e2s_b(da_now_p.check2_s, "")) return Keys.None;
        string[] sx = z_p.split_sx(da_now_p.check2_s, ',');
        for (int i = 0; z_p.count_sx_i(sx) > i; i += 2)
        {
            string value_s = z_p.trim_s(sx[i]);
            if (z_p.e2s_b(value_s, "") || !z_p.starts_with_b(z_p.trim_s(z_mt_p.mouse_paint_p.data_s) + " ", value_s + " ")) continue;
            keyboard_n.auto_v(1, value_s);
            return Keys.Return;
        }
        return Keys.None;
    }

    // a cell of a form scrolled by lines (sw_y_scroll 1): its line on the window, false when out of sight
    public bool scroll_set_b(ii_zz_l xx_ni, ii_zz_l yy_ni)
    {
        if (1 == sw_y_scroll && yy_ni.i >= scroll_y_line_top)
        {
            yy_ni.i -= scroll_cnt_start;
            if (yy_ni.i < scroll_y_line_top) return false;
        }
        return true;
    }
}
