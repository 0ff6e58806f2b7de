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
        string s = '*' == data_ni.type2_c ? z_p.pad_end_s("", z_p.length(data_ni.data_s), '*') : data_ni.data_s;
        paint_list_n.add_v(s, data_ni.line + line_ii, data_ni.column + column_ii, data_ni.length0, data_ni.font_s, data_ni.Font_n, data_ni.Brush_n);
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
            if (start_ii <= data_p.line && end_ii >= data_p.line) display_v(1, data_p, line_ii - start_ii, column_offset);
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
            line = line_start - (form_occurs_start < 0 ? 0 : form_occurs_start) + (line_cnt - 1) * line_offset;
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
        record_cnt = form_max * (page_now < 1 ? 0 : page_now - 1) + line_now - 1 + (column_cnt - 1) * line_occurs + line_cnt;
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
        else if (2 == sw_y_scroll)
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
        if (sw_set_input_b) begin_set_b(set_start);
        else if (z_p.e2s_b(program_s, "NOT")) begin_data_v();
        else
        {
            now_kind_s = "START";
            da_now_ap = da_data_a;
            now_cnt = 0;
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

    // the STOP sections (and for OUTPUT/INPUT programs the writes: issue 7)
    public int program_i(int sw_ii, string test_si)
    {
        if (!z_p.e2s_b(program_s, "NOT")) throw new System.NotImplementedException("issue 7: program_i");
        foreach (int i in new int[] { STOP_BEFORE_1, STOP_AFTER_2 })
        {
            rc = section(1 == i ? "STOP_BEFORE" : "STOP_AFTER", i);
            if (-2 == z_p.sw_program)
            {
                modori_prog = z_p.prog_n.i;
                modori_now_kind_s = 1 == i ? "STOP_BEFORE" : "STOP_AFTER";
            }
            if (0 != rc || -2 == z_p.sw_program) return rc;
        }
        return 0;
    }

    public bool run_sql_b()
    {
        throw new System.NotImplementedException("issue 7: run_sql_b");
    }

    public string get_sql_select_s(string name_si, int sw_ii)
    {
        throw new System.NotImplementedException("issue 7: get_sql_select_s");
    }

    // the values as entered, to compare with (ii_data_l.compare_save_b)
    public void data_save_v(string kind_si)
    {
        System.Collections.Generic.List<ii_data_l> da_a = z_p.e2s_b(kind_si, "SET") ? da_set_a : da_data_a;
        for (int i = 0; z_p.count_da_i(da_a) > i; i++) z_p.at_da(da_a, i).data_save_s = z_p.at_da(da_a, i).data_s;
    }

    public void data_cancel_v(string kind_si)
    {
        throw new System.NotImplementedException("issue 7: data_cancel_v");
    }

    // the records of a list (sw_y_scroll 2: issue 7); a single form has no pages
    public void display_page_v()
    {
        if (2 != sw_y_scroll) return;
        throw new System.NotImplementedException("issue 7: display_page_v");
    }

    // the COLOR section, when the program has one
    public int section_color()
    {
        ii_data_l color_p = z_p.at_da(da_etc_a, COLOR_5);
        if (z_p.e2s_b(color_p.section1_s + color_p.section2_s, "")) return 0;
        int rc_i = section("COLOR", COLOR_5);
        return z_p.SW_ABORT_9 == z_mt_p.sw_err ? rc_i : 0;
    }

    public void scroll_y_page_up_v(int sw_ii)
    {
        throw new System.NotImplementedException("issue 7: scroll_y_page_up_v");
    }

    public void scroll_y_page_down_v(int sw_ii)
    {
        throw new System.NotImplementedException("issue 7: scroll_y_page_down_v");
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
