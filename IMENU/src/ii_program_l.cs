/*
 * Handles one key for the screen program. main_v picks an entry step from the current kind (START,
 * SET, DATA, JUDGE or PASSWORD) and the key, then runs a cascade of blocks inside one loop. The
 * loop ends by breaking when the keyboard for the next field is shown, or by returning early. Each
 * block runs when step is not above its constant, so entering at one step also runs later blocks
 * unless one of them reassigns step or continues. State sits in fields shared with the other
 * partial parts, chiefly now_kind_s, now_cnt, da_now_ap, record_cnt and the z_p and z_mt_p
 * switches. When z_p.sw_program becomes -2 after section_n.section or program_i, the method
 * returns, and the modori_ fields let a later call resume at the matching step.
 */
using System.Windows.Forms;

public partial class ii_program_l
{
    public void main_v(Keys keys_ni, bool shift_bi, int sw_ii)
    {
        // Each exit writes its own trace marker through z_p.t_v: "main_v(" on entry and "main_v)N"
        // with a distinct N at each return, so a trace shows which path left the method.
        z_p.t_v(z_p.PR, "main_v(");
        int a, b;
        string sep_s;
        // step chooses where the loop below starts; 0 means no earlier branch picked one, and the
        // loop then tests its blocks from the top.
        int step = 0;
        // Set only by the Shift+Tab column search when no earlier column on this line holds a
        // record; it then suppresses both the column change and the keyboard restart.
        bool column_same_b = false;
        // Cleared on every call; only the RE_ENTER_16 path copies sw_ii into it, so the caret is
        // kept only when a field is re-entered after an error.
        sw_caret_keep = 0;
        if (modori_prog > 0)
        { // section 処理の退避値あり
            section_nld_kind_s = "";
            // DATA, SET and START kinds were left inside section_n.section, so the saved key is
            // restored and the loop re-enters at MODORI_SECTION_2, which passes modori_prog back
            // to that call.
            if (z_p.e4s_b(modori_now_kind_s, "DATA", "SET", "START"))
            {
                keys_ni = modori_keys;
                step = MODORI_SECTION_2;
            }
            else
            {
                // A saved BEGIN kind is finished by begin2_v alone, without entering the loop.
                if (z_p.e2s_b(modori_now_kind_s, "BEGIN"))
                {
                    begin2_v();
                    z_p.t_v(z_p.PR, "main_v)1");
                    return;
                }
                // The "_TEST" suffix is appended when the test run of program_i hands over with
                // -2, so it resumes at the test run; kinds starting with STOP resume at the real
                // run instead.
                if (z_p.ends_with_b(modori_now_kind_s, "TEST"))
                {
                    step = MODORI_STOP_TEST_6;
                }
                else if (z_p.starts_with_b(modori_now_kind_s, "STOP"))
                {
                    step = MODORI_STOP_REAL_8;
                }
            }
            // No saved kind matched, so the saved program value is dropped and the call is handled
            // as a fresh key.
            if (step == 0)
            {
                modori_prog = 0;
            }
        }
        if (step == 0)
        {
            z_p.t_v(z_p.PR2, "main_v(1/for(sw=" + z_p.to_i_s(step));
            // An open list box is cleared before the key is routed; it is opened again by
            // listbox() when the keyboard is shown.
            if (z_mt_p.listbox_n.sw != 0)
            {
                z_mt_p.listbox_n.clear_v();
            }
            // sw_ii 0 marks a call that is not a keystroke, such as the recursive call at the end
            // of this method. It starts at FIRST_5 unless z_p.sw_return_sql is 2.
            if (sw_ii == 0)
            {
                if (2 != z_p.sw_return_sql)
                {
                    step = FIRST_5;
                }
                else
                {
                    // The flag is cleared first so this branch is taken once. A NOT program
                    // resumes at FIRST_5; other programs restart the SET items at set_start in
                    // PAGE mode with Return as the key, which routes to SECTION_1 below.
                    z_p.sw_return_sql = 0;
                    if (z_p.e2s_b(program_s, "NOT"))
                    {
                        step = FIRST_5;
                    }
                    else
                    {
                        begin_set_b(set_start);
                        page_s = "PAGE";
                        keys_ni = Keys.Return;
                    }
                }
            }
            if (step == 0)
            {
                display_v(2);
                // First routing pass. Return processes the current item and Escape cancels or
                // backs out. Any other key on a JUDGE item only re-shows the keyboard, and
                // unshifted Tab on SET or DATA processes the item like Return.
                if (Keys.Return == keys_ni)
                {
                    step = SECTION_1;
                }
                else if (Keys.Escape == keys_ni)
                {
                    // Escape while typing data in an INPUT program discards the DATA values and
                    // goes back to the START record list through CANCEL_DATA_11.
                    if (z_p.e2s_b(program_s, "INPUT") && z_p.e2s_b(now_kind_s, "DATA"))
                    {
                        step = CANCEL_DATA_11;
                    }
                    else
                    {
                        // Escape on the JUDGE item: INPUT programs cancel the data and return to
                        // START. Otherwise, when data_input_end_cnt is not -1, the data items
                        // start again at FIRST_5.
                        if (z_p.e2s_b(now_kind_s, "JUDGE"))
                        {
                            if (sw_set_input_b || z_p.e2s_b(program_s, "NOT"))
                            {
                                display_v("", 2, 1, 1, 'N');
                            }
                            if (z_p.e2s_b(program_s, "INPUT"))
                            {
                                data_cancel_v("DATA");
                                step = INPUT_START_12;
                            }
                            else if (-1 != data_input_end_cnt)
                            {
                                begin_data_v();
                                step = FIRST_5;
                            }
                        }
                        // Nothing else applied: an 'M' program auto-types "00" and processes it.
                        // Every other program sets z_p.sw_program to one less than the program
                        // list count and returns.
                        if (step == 0)
                        {
                            if ('M' == z_mt_p.program_c)
                            {
                                keyboard_n.auto_v(1, "00");
                                step = SECTION_1;
                            }
                            else
                            {
                                z_p.sw_program = z_p.count_pr_i(z_mt_p.program_list_n.pr_a) - 1;
                                z_p.t_v(z_p.PR, "main_v)2");
                                return;
                            }
                        }
                    }
                }
                else if (z_p.e2s_b(now_kind_s, "JUDGE"))
                {
                    step = KEYBOARD_NONE_15;
                }
                else if (Keys.Tab == keys_ni && !shift_bi && z_p.e3s_b(now_kind_s, "SET", "DATA"))
                {
                    step = SECTION_1;
                }
            }
        }
        if (step == 0)
        {
            z_p.t_v(z_p.PR2, "main_v(2/for(sw=" + z_p.to_i_s(step));
            // Second routing pass, reached only when the first pass left step at 0.
            if (z_p.e3s_b(now_kind_s, "SET", "DATA"))
            {
                // SET items handle navigation keys here only with no key or when the current item
                // is set_input_start; other SET cases use the DATA rules further down.
                if (z_p.e2s_b(now_kind_s, "SET") && (keys_ni == Keys.None || now_cnt == set_input_start))
                {
                    // Up and Down scroll a whole page unless page_s is LINE or Shift is held, in
                    // which case they scroll one line; an abort from the scroll ends the call.
                    if (Keys.Up == keys_ni)
                    {
                        if (!z_p.e2s_b(page_s, "LINE") && !shift_bi)
                        {
                            scroll_y_page_up_v(1);
                        }
                        else
                        {
                            scroll_y_line_up_v(1);
                        }
                        if (z_p.SW_ABORT_9 == z_mt_p.sw_err)
                        {
                            z_p.t_v(z_p.PR, "main_v)3");
                            return;
                        }
                        step = KEYBOARD_NONE_15;
                    }
                    else if (Keys.Down == keys_ni)
                    {
                        if (!z_p.e2s_b(page_s, "LINE") && !shift_bi)
                        {
                            scroll_y_page_down_v(1);
                        }
                        else
                        {
                            scroll_y_line_down_v(1);
                        }
                        if (z_p.SW_ABORT_9 == z_mt_p.sw_err)
                        {
                            z_p.t_v(z_p.PR, "main_v)4");
                            return;
                        }
                        step = KEYBOARD_NONE_15;
                    }
                    else if (Keys.Left == keys_ni)
                    {
                        // Left on the first SET item: INPUT programs open the record list through
                        // SET_CANCEL_START_13 when records or SQL columns exist. OUTPUT programs
                        // with CONTROL_IX[C_0] equal to 1 do so when records exist. Any other
                        // program toggles page_s between LINE and PAGE, which changes how Up and
                        // Down scroll.
                        if (z_p.e2s_b(program_s, "INPUT"))
                        {
                            // When the e3i_b test on CONTROL_IX[C_2] and CONTROL_IX[C_MAX_9]
                            // holds, record_max decides; otherwise the first SQL column count
                            // does.
                            if (z_p.e3i_b(1, CONTROL_IX[C_2], CONTROL_IX[C_MAX_9]))
                            {
                                if (0 < record_max)
                                {
                                    step = SET_CANCEL_START_13;
                                }
                                else
                                {
                                    step = KEYBOARD_NONE_15;
                                }
                            }
                            else if (0 < sql_column_cnt_ix[0])
                            {
                                step = SET_CANCEL_START_13;
                            }
                            else
                            {
                                step = KEYBOARD_NONE_15;
                            }
                        }
                        else if (z_p.e2s_b(program_s, "OUTPUT") && 1 == CONTROL_IX[C_0])
                        {
                            if (0 < record_max)
                            {
                                step = SET_CANCEL_START_13;
                            }
                            else
                            {
                                step = KEYBOARD_NONE_15;
                            }
                        }
                        else
                        {
                            if (z_p.e2s_b(page_s, "LINE"))
                            {
                                page_s = "PAGE";
                            }
                            else
                            {
                                page_s = "LINE";
                            }
                            step = KEYBOARD_NONE_15;
                        }
                    }
                    else if (keys_ni == Keys.None)
                    {
                        step = KEYBOARD_NONE_15;
                    }
                    else if (-1 != keyboard_start_cnt)
                    {
                        // Any other key on the first SET item goes back to the first field that
                        // showed the keyboard, when one was recorded.
                        now_cnt = keyboard_start_cnt;
                        step = FIRST_5;
                    }
                }
                else if (Keys.Up == keys_ni && -1 != keyboard_start_cnt)
                {
                    // Up on a later field also returns to that first field.
                    now_cnt = keyboard_start_cnt;
                    step = FIRST_5;
                }
                else if (Keys.Left == keys_ni || Keys.Tab == keys_ni && shift_bi)
                {
                    // Left or Shift+Tab moves to left_cnt, the previous field recorded when the
                    // keyboard moved forward; -1 keeps the current field.
                    if (-1 != da_now_p.left_cnt)
                    {
                        now_cnt = da_now_p.left_cnt;
                    }
                    step = KEYBOARD_NONE_15;
                }
                else if (keys_ni == Keys.None)
                {
                    step = KEYBOARD_NONE_15;
                }
            }
            else if (z_p.e2s_b(now_kind_s, "START"))
            {
                // With no key and no pending click, the START list acts as if Return were pressed;
                // step stays 0, so the loop processes the selected record.
                if (keys_ni == Keys.None && !sw_click_program_b)
                {
                    keys_ni = Keys.Return;
                }
                else
                {
                    // The value typed on the START item is discarded before the selection moves.
                    da_now_p.data_s = "";
                    display_v(0);
                    // Tab and Right move across record columns of a page laid out as line_occurs
                    // lines by column_occurs columns, and Shift reverses. If column_occurs is 1,
                    // the column stays but the keyboard still restarts.
                    if (Keys.Tab == keys_ni || Keys.Right == keys_ni)
                    {
                        if (1 < column_occurs)
                        {
                            if (!shift_bi)
                            {
                                // Forward wraps to column 1 at the last column. In OUTPUT
                                // programs, or under the e3i_b test, it also wraps when the same
                                // line in the next column would pass record_max. For example,
                                // record_cnt 15, line_occurs 10 and record_max 22 give 25 > 22, so
                                // column 1.
                                if (column_cnt == column_occurs || (z_p.e2s_b(program_s, "OUTPUT") || z_p.e3i_b(1, CONTROL_IX[C_2], CONTROL_IX[C_MAX_9])) && record_cnt + line_occurs > record_max)
                                {
                                    column_cnt = 1;
                                }
                                else
                                {
                                    column_cnt++;
                                }
                            }
                            else if (1 < column_cnt)
                            {
                                column_cnt--;
                            }
                            else
                            {
                                // Shift+Tab from column 1 wraps to the last column that still
                                // holds a record on this line. Example: line_occurs 10, record_cnt
                                // 5 and record_max 18 give a=3 → 25 > 18, then a=2 → 15, which
                                // fits, so column 2. With record_max 12 the search ends at a=1 and
                                // column_same_b becomes true.
                                a = column_occurs;
                                if (z_p.e2s_b(program_s, "OUTPUT") || z_p.e3i_b(1, CONTROL_IX[C_2], CONTROL_IX[C_MAX_9]))
                                {
                                    while (record_cnt + line_occurs * (a - column_cnt) > record_max)
                                    {
                                        a--;
                                    }
                                    column_same_b = a == column_cnt;
                                }
                                if (!column_same_b)
                                {
                                    column_cnt = a;
                                }
                            }
                            // record_cnt is recomputed from the new line and column.
                            if (!column_same_b)
                            {
                                set_record_cnt_v();
                            }
                        }
                        // When column_same_b is true, step stays 0 and the loop starts from its
                        // first block instead of restarting the keyboard.
                        if (!column_same_b)
                        {
                            step = KEYBOARD_START_14;
                        }
                    }
                    else if (sw_click_program_b)
                    {
                        // A mouse click on the list takes the line and column captured with the
                        // click; the flag is cleared so the click is used once.
                        sw_click_program_b = false;
                        line_cnt = click_line_cnt;
                        column_cnt = click_column_cnt;
                        set_record_cnt_v();
                        step = KEYBOARD_START_14;
                    }
                    else if (Keys.Down == keys_ni)
                    {
                        // Down stops at record_down_limit. Otherwise it moves down one line, or to
                        // the top of the next column, and on the last line of the last column
                        // scrolls one line when s_sql0_a holds rows past sql_cnt_ix[0] +
                        // sql_column_cnt_ix[0].
                        if (record_down_limit <= record_cnt)
                        {
                            step = KEYBOARD_NONE_15;
                        }
                        else
                        {
                            record_cnt++;
                            if (line_cnt < line_occurs)
                            {
                                line_cnt++;
                            }
                            else if (column_cnt < column_occurs)
                            {
                                line_cnt = 1;
                                column_cnt++;
                            }
                            else if (sql_cnt_ix[0] + sql_column_cnt_ix[0] < z_p.count_s_i(s_sql0_a) - 1)
                            {
                                scroll_y_line_down_v(0);
                                if (z_p.SW_ABORT_9 == z_mt_p.sw_err)
                                {
                                    z_p.t_v(z_p.PR, "main_v)5");
                                    return;
                                }
                            }
                            step = KEYBOARD_START_14;
                        }
                    }
                    else if (Keys.Up == keys_ni)
                    {
                        // Up stops at record 1 and mirrors Down: previous line, bottom of the
                        // previous column, or a one-line scroll while sql_cnt_ix[0] is above 0.
                        if (1 == record_cnt)
                        {
                            step = KEYBOARD_NONE_15;
                        }
                        else
                        {
                            record_cnt--;
                            if (1 < line_cnt)
                            {
                                line_cnt--;
                            }
                            else if (1 < column_cnt)
                            {
                                line_cnt = line_occurs;
                                column_cnt--;
                            }
                            else if (0 < sql_cnt_ix[0])
                            {
                                scroll_y_line_up_v(0);
                                if (z_p.SW_ABORT_9 == z_mt_p.sw_err)
                                {
                                    z_p.t_v(z_p.PR, "main_v)6");
                                    return;
                                }
                            }
                            step = KEYBOARD_START_14;
                        }
                    }
                    else if (Keys.Left == keys_ni)
                    {
                        // Left leaves the record list and restarts the SET items in PAGE mode.
                        begin_set_b(set_start);
                        page_s = "PAGE";
                        step = KEYBOARD_NONE_15;
                    }
                    else if (Keys.Home == keys_ni)
                    {
                        set_record_cnt_first_v();
                        step = KEYBOARD_START_14;
                    }
                    else if (Keys.End == keys_ni)
                    {
                        // End selects the last record of the current page. Example: form_max 30,
                        // page_now 2 and line_now 1 give 30 + 1 + 29 = 60. If that passes
                        // record_max (say 45) outside INPUT, the offset 45 - 30 - 1 = 14 with
                        // line_occurs 10 gives line_cnt 14 % 10 + 1 = 5 and column_cnt 14 / 10 + 1
                        // = 2, and record_cnt becomes 45.
                        record_cnt = form_max * (page_now - 1) + line_now + form_max - 1;
                        if (record_cnt <= record_max || z_p.e2s_b(program_s, "INPUT"))
                        {
                            line_cnt = line_occurs;
                            column_cnt = column_occurs;
                        }
                        else
                        {
                            record_cnt = record_max - form_max * (page_now - 1) - line_now;
                            line_cnt = record_cnt % line_occurs + 1;
                            column_cnt = record_cnt / line_occurs + 1;
                            record_cnt = record_max;
                        }
                        step = KEYBOARD_START_14;
                    }
                }
            }
            else if (z_p.e2s_b(now_kind_s, "PASSWORD"))
            {
                // On the password item, Up or Left go back to the PERSON_0 item; other keys fall
                // through to processing.
                if (Keys.Up == keys_ni || Keys.Left == keys_ni)
                {
                    now_cnt = PERSON_0;
                    step = KEYBOARD_NONE_15;
                }
                else if (keys_ni == Keys.None)
                {
                    step = KEYBOARD_NONE_15;
                }
            }
        }
        // Each pass runs the blocks whose constants are not below step, and continue restarts the
        // pass at the new step. A pass that ends without continue also starts over. The loop is
        // left only by the break at the keyboard step or by a return.
        while (true)
        {
            z_p.t_v(z_p.PR2, "main_v(3/for(sw=" + z_p.to_i_s(step));
            if (SECTION_1 >= step)
            {
                // A pending error skips section processing and goes straight to the key check and
                // error handling.
                if (z_p.SW_OFF_0 != z_mt_p.sw_err)
                {
                    step = SECTION_SKIP_3;
                    continue;
                }
                z_p.err_s = "";
                display_msg_v(0);
                // For START, the row of s_sql0_a for record record_cnt is copied into da_data_a
                // items 1 onward before the SQL section runs. b starts at (record_cnt - 1) *
                // sql_column_cnt_ix[0]; for example, record 3 with 4 columns reads indexes 8 to 11
                // into items 1 to 4. Items past the column count, or past the end of s_sql0_a, get
                // "".
                if (z_p.e2s_b(now_kind_s, "START"))
                {
                    b = (record_cnt - 1) * sql_column_cnt_ix[0];
                    a = 1;
                    while (z_p.count_da_i(da_data_a) > a)
                    {
                        z_p.at_da(da_data_a, a).data_s = sql_column_cnt_ix[0] >= a && z_p.count_s_i(s_sql0_a) > b ? z_p.at_s(s_sql0_a, b) : "";
                        a++;
                        b++;
                    }
                    // A nonzero result from the SQL section ends the call.
                    if (section("SQL", SQL_4) != 0)
                    {
                        z_p.t_v(z_p.PR, "main_v)7");
                        return;
                    }
                    // Values "2" and "3" on item 0 save the DATA values. Value "1" with
                    // CONTROL_IX[C_1_TABLE_25] set runs table_1, and a nonzero result re-shows the
                    // keyboard unless it aborted.
                    if (z_p.e3s_b(z_p.at_da(da_data_a, 0).data_s, "2", "3"))
                    {
                        data_save_v("DATA");
                    }
                    if (z_p.e2s_b(z_p.at_da(da_data_a, 0).data_s, "1") && CONTROL_IX[C_1_TABLE_25] != 0 && z_mt_p.sql_n.table_1(program_name_key_s, table_s) != 0)
                    {
                        if (z_p.SW_ABORT_9 == z_mt_p.sw_err)
                        {
                            z_p.t_v(z_p.PR, "main_v)8");
                            return;
                        }
                        skip_cnt = -1;
                        step = KEYBOARD_NONE_15;
                        continue;
                    }
                }
                // where_s is left empty when w_ast_n.i is nonzero or the trimmed data is empty;
                // otherwise set_where_s builds it from the item.
                z_p.x_s = z_mt_p.alias_s(w_sya_n, w_at_n, w_ast_n, w_amp_n, z_p.at_da(da_now_ap, now_cnt));
                z_p.at_da(da_now_ap, now_cnt).where_s = w_ast_n.i != 0 || z_p.e2s_b(z_p.trim_s(z_p.at_da(da_now_ap, now_cnt).data_s), "") ? "" : z_mt_p.set_where_s(z_p.at_da(da_now_ap, now_cnt));
            }
            if (MODORI_SECTION_2 >= step)
            {
                // modori_prog is passed once and then cleared, so a resumed section is not resumed
                // twice.
                rc = section_n.section(modori_prog);
                modori_prog = 0;
                // -2 means the section must be left and re-entered later: the program value, kind
                // and key are saved so the next call resumes at MODORI_SECTION_2.
                if (-2 == z_p.sw_program)
                {
                    modori_prog = z_p.prog_n.i;
                    modori_now_kind_s = now_kind_s;
                    modori_keys = keys_ni;
                    z_p.t_v(z_p.PR, "main_v)9");
                    return;
                }
                // A failed section that did not abort re-shows the keyboard. It goes to exit2_cnt
                // when an sw_exit 2 jump recorded it, returning control to the item that made the
                // jump.
                if (rc != 0)
                {
                    if (z_p.SW_ABORT_9 == z_mt_p.sw_err)
                    {
                        z_p.t_v(z_p.PR, "main_v)10");
                        return;
                    }
                    if (0 < exit2_cnt)
                    {
                        now_cnt = exit2_cnt;
                    }
                    exit2_cnt = 0;
                    skip_cnt = -1;
                    step = KEYBOARD_NONE_15;
                    continue;
                }
                exit2_cnt = 0;
                // Value "0" on the START item with no error ends this program: when z_p.sw_program
                // is negative or equals the program list count, it is set to -2 and the call
                // returns.
                if (z_p.e2s_b(now_kind_s, "START") && z_p.e2s_b(z_p.at_da(da_data_a, 0).data_s, "0") && z_p.SW_OFF_0 == z_mt_p.sw_err && z_p.e5i_b(z_mt_p.sw_exit, 0, 1, 2, 3) || -2 == z_p.sw_program)
                {
                    if (0 > z_p.sw_program || z_p.sw_program == z_p.count_pr_i(z_mt_p.program_list_n.pr_a))
                    {
                        z_mt_p.sw_exit = 0;
                        z_p.sw_program = -2;
                        z_p.t_v(z_p.PR, "main_v)11");
                        return;
                    }
                }
                // A nonzero section_color result ends the call.
                if (section_color() != 0)
                {
                    z_p.t_v(z_p.PR, "main_v)12");
                    return;
                }
            }
            // Key check on the DATA item at data_key_cnt. It runs when item 0 is "2" or empty,
            // CONTROL_IX[C_2] and CONTROL_IX[C_2_KEY_24] are 0, a table is named, and mark2_c is
            // not 'O' or 'N'. The Z_CANCEL select is run; a failure, or found records whose first
            // column is empty, sets SW_ERROR_5, the latter with the txt_ng_find text.
            if (SECTION_SKIP_3 >= step && data_key_cnt == now_cnt && z_p.e2s_b(now_kind_s, "DATA") && z_p.e3s_b(z_p.at_da(da_data_a, 0).data_s, "2", "") && CONTROL_IX[C_2] == 0 && CONTROL_IX[C_2_KEY_24] == 0 && !z_p.e2s_b(table_s, "") && !z_p.e3c_b(z_p.at_da(da_now_ap, now_cnt).mark2_c, 'O', 'N'))
            {
                if (z_mt_p.sql_n.sql_usr2(get_sql_select_s("Z_CANCEL", 0), z_p.inp_out_s) != 0)
                {
                    z_mt_p.sw_err = z_p.SW_ERROR_5;
                }
                else if (z_p.db_record_cnt != 0 && z_p.e2s_b(z_p.at_s(z_mt_p.sql_n.s_sql_a, 0), ""))
                {
                    z_p.err_s = z_p.substring2_s(z_p.at_s(z_p.s_lang_a, z_mt_p.txt_ng_find), 1);
                    z_mt_p.sw_err = z_p.SW_ERROR_5;
                }
            }
            if (NOT_SECTION_4 >= step)
            {
                // An error re-enters the last keyboard field through RE_ENTER_16. Without one,
                // INPUT data entry is cancelled back to START, and anything else becomes an abort.
                // skip_cnt -1 stops automatic advancing.
                if (z_p.SW_ERROR_5 == z_mt_p.sw_err)
                {
                    skip_cnt = -1;
                    if (-1 != keyboard_cnt)
                    {
                        step = RE_ENTER_16;
                        continue;
                    }
                    if (z_p.e2s_b(program_s, "INPUT") && z_p.e2s_b(now_kind_s, "DATA"))
                    {
                        step = CANCEL_DATA_11;
                        continue;
                    }
                    z_mt_p.sw_err = z_p.SW_ABORT_9;
                }
                // Any remaining error, or any z_p.sw_program other than -1, ends the call.
                if (z_p.SW_OFF_0 != z_mt_p.sw_err || -1 != z_p.sw_program)
                {
                    z_mt_p.sw_exit = 0;
                    z_p.t_v(z_p.PR, "main_v)13");
                    return;
                }
                if (0 <= z_p.sw_program && z_p.sw_program != z_p.count_pr_i(z_mt_p.program_list_n.pr_a))
                {
                    z_p.t_v(z_p.PR, "main_v)14");
                    return;
                }
                // On START, item 0 decides the next kind: "2" or "3" enter the DATA items at the
                // next item or at exit_cnt. "1" saves the data and opens the JUDGE item of
                // da_etc_a, with check2_s holding only 1. keyboard_cnt is reset so no earlier
                // field is treated as the one to re-enter.
                if (z_p.e2s_b(now_kind_s, "START"))
                {
                    keyboard_cnt = -1;
                    if (z_p.e3s_b(z_p.at_da(da_data_a, 0).data_s, "2", "3"))
                    {
                        // The vertical scroll range is collapsed when leaving the record list;
                        // INPUT_START_12 restores it from y_maximum and y_largechange.
                        if (sw_y_scroll != 0)
                        {
                            z_mt_p.menu_p.y_scroll_n.set_max_large_v(0, 0);
                        }
                        now_kind_s = "DATA";
                        if (z_mt_p.sw_exit == 0)
                        {
                            now_cnt++;
                        }
                        else
                        {
                            now_cnt = exit_cnt;
                        }
                        keyboard_start_cnt = -1;
                    }
                    else if (z_p.e2s_b(z_p.at_da(da_data_a, 0).data_s, "1"))
                    {
                        data_save_v("DATA");
                        if (sw_y_scroll != 0)
                        {
                            z_mt_p.menu_p.y_scroll_n.set_max_large_v(0, 0);
                        }
                        da_now_ap = da_etc_a;
                        now_kind_s = "JUDGE";
                        line = 0;
                        column = 0;
                        da_now_p = z_p.at_da(da_etc_a, JUDGE_6);
                        now_cnt = JUDGE_6;
                        da_now_p.check2_s = "1," + z_p.lang_find_s("STOP_1");
                        da_now_p.data_s = "";
                        if (sw_set_input_b || z_p.e2s_b(program_s, "NOT"))
                        {
                            display_v("", 2, 1, 1, 'W');
                        }
                    }
                    z_mt_p.sw_exit = 0;
                    step = FIRST_5;
                    continue;
                }
                // Advance after a processed item. sw_exit 0 steps to the next item. 1 jumps to
                // exit_cnt, dropping the key if that is the current item so it is not applied
                // again. 2 records the current item in exit2_cnt and processes exit_cnt at once. 3
                // jumps to exit_cnt and keeps sw_exit set for the keyboard step.
                exit2_cnt = 0;
                if (z_mt_p.sw_exit == 0)
                {
                    now_cnt++;
                }
                else if (1 == z_mt_p.sw_exit)
                {
                    if (now_cnt == exit_cnt)
                    {
                        keys_ni = Keys.None;
                    }
                    now_cnt = exit_cnt;
                    z_mt_p.sw_exit = 0;
                }
                else
                {
                    if (2 == z_mt_p.sw_exit)
                    {
                        z_mt_p.sw_exit = 0;
                        exit2_cnt = now_cnt;
                        now_cnt = exit_cnt;
                        da_now_p = z_p.at_da(da_now_ap, now_cnt);
                        z_mt_p.trace_v(0, "*=(" + z_p.to1_i_s(z_p.count_pr_i(z_mt_p.program_list_n.pr_a)) + "," + now_kind_s + "=" + da_now_p.name_s + ")(SECTION_1,EXIT2)=*");
                        step = SECTION_1;
                        continue;
                    }
                    if (3 == z_mt_p.sw_exit)
                    {
                        now_cnt = exit_cnt;
                    }
                }
            }
            // While now_cnt is inside the current item list the next item is shown; past its end
            // the program stage begins.
            if (FIRST_5 >= step)
            {
                if (now_cnt < z_p.count_da_i(da_now_ap))
                {
                    step = KEYBOARD_17;
                    continue;
                }
                // A NOT program with a table and CONTROL_IX[C_PROGRAM_10] 0 switches from DATA to
                // the JUDGE item. It preselects the first value in the order 2, 3, 1 whose
                // CONTROL_IX entry is 0; if none is, item 0 is left empty.
                if (z_p.e2s_b(now_kind_s, "DATA") && z_p.e2s_b(program_s, "NOT") && !z_p.e2s_b(table_s, "") && CONTROL_IX[C_PROGRAM_10] == 0)
                {
                    da_now_ap = da_etc_a;
                    now_kind_s = "JUDGE";
                    line = 0;
                    column = 0;
                    da_now_p = z_p.at_da(da_etc_a, JUDGE_6);
                    now_cnt = JUDGE_6;
                    if (CONTROL_IX[C_2] == 0)
                    {
                        da_now_p.check2_s = "2," + z_p.lang_find_s("STOP_2");
                        z_p.at_da(da_data_a, 0).data_s = "2";
                    }
                    else if (CONTROL_IX[C_3] == 0)
                    {
                        da_now_p.check2_s = "3," + z_p.lang_find_s("STOP_3");
                        z_p.at_da(da_data_a, 0).data_s = "3";
                    }
                    else if (CONTROL_IX[C_1] == 0)
                    {
                        da_now_p.check2_s = "1," + z_p.lang_find_s("STOP_1");
                        z_p.at_da(da_data_a, 0).data_s = "1";
                    }
                    else
                    {
                        z_p.at_da(da_data_a, 0).data_s = "";
                    }
                    da_now_p.data_s = "";
                    // With CONTROL_IX[C_JUDGE_8] 0, the JUDGE item is shown for input through
                    // FIRST_5; otherwise the preselected value is used at once and the program
                    // runs.
                    if (CONTROL_IX[C_JUDGE_8] == 0)
                    {
                        display_v(0);
                        step = FIRST_5;
                        continue;
                    }
                }
                // Only JUDGE and DATA outside OUTPUT programs run program_i; other kinds go to
                // PROGRAM_SKIP_10.
                if (!z_p.e3s_b(now_kind_s, "JUDGE", "DATA") || z_p.e2s_b(program_s, "OUTPUT"))
                {
                    step = PROGRAM_SKIP_10;
                    continue;
                }
                rc = 0;
                if (z_p.e2s_b(now_kind_s, "JUDGE"))
                {
                    if (sw_set_input_b || z_p.e2s_b(program_s, "NOT"))
                    {
                        display_v("", 2, 1, 1, 'N');
                    }
                }
                // The test run happens only when CONTROL_IX[C_PROGRAM_TEST_12] is set and both
                // test_s and real_test_s are REAL.
                if (CONTROL_IX[C_PROGRAM_TEST_12] == 0 || !z_p.e2s_b(z_p.test_s, "REAL") || !z_p.e2s_b(z_p.real_test_s, "REAL"))
                {
                    step = TEST_SKIP_7;
                    continue;
                }
            }
            if (MODORI_STOP_TEST_6 >= step)
            {
                // On -2 the kind is marked with _TEST so the next call resumes here. A failing
                // test without abort leaves rc nonzero, which skips the real run.
                rc = program_i(1, "TEST");
                if (-2 == z_p.sw_program)
                {
                    modori_now_kind_s += "_TEST";
                    z_p.t_v(z_p.PR, "main_v)15");
                    return;
                }
                if (z_p.SW_OFF_0 != rc && z_p.SW_ABORT_9 == z_mt_p.sw_err)
                {
                    z_p.t_v(z_p.PR, "main_v)16");
                    return;
                }
            }
            // rc was set to 0 before the test decision, so entering at TEST_SKIP_7 does not skip
            // the real run.
            if (TEST_SKIP_7 >= step && rc != 0)
            {
                step = REAL_SKIP_9;
            }
            else
            {
                if (MODORI_STOP_REAL_8 >= step)
                {
                    // Real run, with the error mode taken from CONTROL_IX[C_PROGRAM_ERROR_11]. A
                    // failure with no recorded error becomes SW_ERROR_5, and an abort ends the
                    // call.
                    rc = program_i(CONTROL_IX[C_PROGRAM_ERROR_11], z_p.test_s);
                    if (-2 == z_p.sw_program)
                    {
                        z_p.t_v(z_p.PR, "main_v)17");
                        return;
                    }
                    if (rc != 0)
                    {
                        if (z_p.SW_ABORT_9 == z_mt_p.sw_err)
                        {
                            z_p.t_v(z_p.PR, "main_v)18");
                            return;
                        }
                        if (z_p.SW_OFF_0 == z_mt_p.sw_err)
                        {
                            z_mt_p.sw_err = z_p.SW_ERROR_5;
                        }
                    }
                }
                // After the runs, item 0 is cleared. INPUT programs go back to the record list.
                // Others hand over to the next program when sw_program_next is set, end when
                // data_input_end_cnt is -1, or else start a new round of data items.
                if (REAL_SKIP_9 >= step)
                {
                    if ('J' == z_mt_p.program_c)
                    {
                        z_mt_p.sw_use_job = 1;
                    }
                    z_p.at_da(da_data_a, 0).data_s = "";
                    if (z_p.e2s_b(program_s, "INPUT"))
                    {
                        // No continue is needed here; the next pass falls through to the
                        // INPUT_START_12 block.
                        step = INPUT_START_12;
                    }
                    else
                    {
                        if (sw_program_next != 0)
                        {
                            z_p.sw_program = -2;
                            now_cnt = data_start;
                            z_p.t_v(z_p.PR, "main_v)19");
                            return;
                        }
                        if (-1 == data_input_end_cnt)
                        {
                            z_p.sw_program = z_p.count_pr_i(z_mt_p.program_list_n.pr_a) - 1;
                            z_p.t_v(z_p.PR, "main_v)20");
                            return;
                        }
                        begin_data_v();
                        data_save_v("DATA");
                        step = KEYBOARD_17;
                    }
                }
                else if (PROGRAM_SKIP_10 >= step)
                {
                    // A failed password check returns to the PERSON_0 item; a passed one finishes
                    // through begin2_v.
                    if (z_p.e2s_b(now_kind_s, "PASSWORD"))
                    {
                        if (!password_b(0))
                        {
                            now_cnt = PERSON_0;
                            step = KEYBOARD_17;
                            continue;
                        }
                        begin2_v();
                        z_p.t_v(z_p.PR, "main_v)21");
                        return;
                    }
                    // A SET item with a key runs the SQL, then restarts the SET items and shows
                    // the keyboard with no key. Without a key, or for other kinds, control goes
                    // back to set_start.
                    if (z_p.e2s_b(now_kind_s, "SET") && keys_ni != Keys.None)
                    {
                        if (!run_sql_b() && z_p.SW_ABORT_9 == z_mt_p.sw_err)
                        {
                            z_p.t_v(z_p.PR, "main_v)22");
                            return;
                        }
                        if ('J' == z_mt_p.program_c)
                        {
                            z_mt_p.sw_use_job = 1;
                        }
                        begin_set_b(set_start);
                        keys_ni = Keys.None;
                        step = KEYBOARD_17;
                    }
                    else
                    {
                        now_cnt = set_start;
                        step = KEYBOARD_NONE_15;
                    }
                }
                else
                {
                    // From here the blocks run in sequence for the current step, so CANCEL_DATA_11
                    // also performs the INPUT_START_12 block.
                    if (CANCEL_DATA_11 >= step)
                    {
                        data_cancel_v("DATA");
                    }
                    if (INPUT_START_12 >= step)
                    {
                        now_kind_s = "START";
                        da_now_ap = da_data_a;
                        now_cnt = 0;
                        if (sw_y_scroll != 0)
                        {
                            z_mt_p.menu_p.y_scroll_n.set_max_large_v(y_maximum, y_largechange);
                        }
                        // Moving step to KEYBOARD_START_14 passes over the SET cancel block and
                        // still runs set_line_column_v.
                        step = KEYBOARD_START_14;
                    }
                    if (SET_CANCEL_START_13 >= step)
                    {
                        data_cancel_v("SET");
                        now_kind_s = "START";
                        da_now_ap = da_data_a;
                        now_cnt = 0;
                        if (CONTROL_IX[C_0] != 0)
                        {
                            z_p.at_da(da_now_ap, 0).check2_s = "0," + z_p.lang_find_s("START_0");
                        }
                        page_s = "LINE";
                    }
                    if (KEYBOARD_START_14 >= step)
                    {
                        set_line_column_v();
                    }
                    if (KEYBOARD_NONE_15 >= step)
                    {
                        keys_ni = Keys.None;
                        // Setting KEYBOARD_17 passes over RE_ENTER_16, so only an error re-entry
                        // restores keyboard_cnt.
                        step = KEYBOARD_17;
                    }
                    if (RE_ENTER_16 >= step)
                    {
                        // Re-entry after an error: the failed field is shown again with the caret
                        // kept per sw_ii, and Down is replaced by unshifted Tab.
                        z_mt_p.sw_exit = 0;
                        now_cnt = keyboard_cnt;
                        sw_caret_keep = sw_ii;
                        if (Keys.Down == keys_ni)
                        {
                            keys_ni = Keys.Tab;
                            shift_bi = false;
                        }
                    }
                    // Common keyboard preparation for every path that reaches this point.
                    z_mt_p.sw_keyboard = 0;
                    z_mt_p.sw_on_keyboard = 0;
                    z_p.t_v(z_p.PR2, "z_mt_p.sw_on_keyboard=0;ii_program/1");
                    z_p.t_v(z_p.PR2, "z_mt_p.sw_keyboard=0;ii_program/1");
                    da_now_p = z_p.at_da(da_now_ap, now_cnt);
                    z_mt_p.trace_v(0, "*=(" + z_p.to1_i_s(z_p.count_pr_i(z_mt_p.program_list_n.pr_a)) + "," + now_kind_s + "=" + da_now_p.name_s + ")=*");
                    section_nld_kind_s = "";
                    z_p.x_s = z_mt_p.alias_s(w_sya_n, w_at_n, w_ast_n, w_amp_n, da_now_p);
                    // z_p.set_s is "S" only while a SET item is current.
                    z_p.set_s = z_p.e2s_b(now_kind_s, "SET") ? "S" : "";
                    // Items whose mark2_c is not ' ', '!', '/' or '#' take no input and are
                    // processed directly, unless sw_exit is 3. A 'K' item while item 0 holds "3"
                    // skips the section and goes to the advance step.
                    if (!z_p.e5c_b(z_p.at_da(da_now_ap, now_cnt).mark2_c, ' ', '!', '/', '#') && 3 != z_mt_p.sw_exit)
                    {
                        step = SECTION_1;
                    }
                    else if ('K' == z_p.at_da(da_now_ap, now_cnt).mark1_c && z_p.e2s_b(z_p.at_da(da_data_a, 0).data_s, "3"))
                    {
                        step = NOT_SECTION_4;
                    }
                    else
                    {
                        // The key is dropped for '/' or '#' items reached by Down and in 'M'
                        // programs, so it is not replayed into the field.
                        if (z_p.e3c_b(da_now_p.mark2_c, '/', '#') && Keys.Down == keys_ni || 'M' == z_mt_p.program_c)
                        {
                            keys_ni = Keys.None;
                        }
                        display_msg_v(1);
                        // left_cnt is written only when moving forward, which gives the Left and
                        // Shift+Tab handling a way back. keyboard_start_cnt keeps the first field
                        // shown since it was last reset to -1.
                        if (keyboard_cnt < now_cnt)
                        {
                            da_now_p.left_cnt = keyboard_cnt;
                        }
                        if (-1 == keyboard_start_cnt)
                        {
                            keyboard_start_cnt = now_cnt;
                        }
                        keyboard_cnt = now_cnt;
                        z_mt_p.sw_err = z_p.SW_OFF_0;
                        z_p.err_s = "";
                        // A pending sw_exit jumps to exit_cnt and processes it without showing the
                        // keyboard.
                        if (z_mt_p.sw_exit != 0)
                        {
                            now_cnt = exit_cnt;
                            z_mt_p.sw_exit = 0;
                            step = SECTION_1;
                        }
                        else
                        {
                            if (2 == sw_y_scroll)
                            {
                                // The scroll position is the index of the current line across
                                // pages, clamped to 0..get_max(); for example, page_now 3,
                                // line_occurs 10 and line_now 4 give 23.
                                a = (page_now - 1) * line_occurs + line_now - 1;
                                if (0 > a)
                                {
                                    a = 0;
                                }
                                else if (z_mt_p.menu_p.y_scroll_n.get_max() < a)
                                {
                                    a = z_mt_p.menu_p.y_scroll_n.get_max();
                                }
                                z_mt_p.menu_p.y_scroll_n.set_value_v(a);
                            }
                            display_page_v();
                            // A pending message number is shown once and reset to -1. INPUT
                            // programs also store it in i_msg_a under record_cnt and draw it on
                            // that record's row.
                            if (-1 != sw_msg)
                            {
                                if (z_p.e2s_b(program_s, "INPUT"))
                                {
                                    z_p.set_i_v(i_msg_a, record_cnt, sw_msg);
                                    display_v(z_p.substring2_s(z_p.at_s(z_p.s_lang_a, sw_msg), 1), line + z_p.at_da(da_data_a, 0).line, 1 + column, 10, 'L');
                                    sw_msg = -1;
                                }
                                else
                                {
                                    msg_data_n.data_s = z_p.substring2_s(z_p.at_s(z_p.s_lang_a, sw_msg), 1);
                                    display_msg_v(-1);
                                    sw_msg = -1;
                                }
                            }
                            // For the START item of INPUT programs the allowed values are rebuilt
                            // per record from CONTROL_IX: 0 enables 1, 2 and 3, and nonzero
                            // enables 0. Values 0, 1 and 3 are offered only when the record's
                            // i_msg_a entry is -2 or picks an s_lang_a text whose first character
                            // is '2'. Example: C_0 1, others 0 and entry -2 give 0, 1, 2 and 3,
                            // each with its START_n text. No i_msg_a entry for the record leaves
                            // check2_s empty.
                            if (z_p.e2s_b(now_kind_s, "START") && z_p.e2s_b(program_s, "INPUT"))
                            {
                                da_now_p.check2_s = "";
                                sep_s = "";
                                if (z_p.count_i_i(i_msg_a) > record_cnt)
                                {
                                    if (-2 == z_p.at_i(i_msg_a, record_cnt) || -1 < z_p.at_i(i_msg_a, record_cnt) && '2' == z_p.at_s_c(z_p.at_s(z_p.s_lang_a, z_p.at_i(i_msg_a, record_cnt)), 0))
                                    {
                                        if (CONTROL_IX[C_0] != 0)
                                        {
                                            da_now_p.check2_s += "0," + z_p.lang_find_s("START_0");
                                            sep_s = ",";
                                        }
                                        if (CONTROL_IX[C_1] == 0)
                                        {
                                            da_now_p.check2_s += sep_s + "1," + z_p.lang_find_s("START_1");
                                            sep_s = ",";
                                        }
                                    }
                                    if (CONTROL_IX[C_2] == 0)
                                    {
                                        da_now_p.check2_s += sep_s + "2," + z_p.lang_find_s("START_2");
                                        sep_s = ",";
                                    }
                                    if (-2 == z_p.at_i(i_msg_a, record_cnt) || -1 < z_p.at_i(i_msg_a, record_cnt) && '2' == z_p.at_s_c(z_p.at_s(z_p.s_lang_a, z_p.at_i(i_msg_a, record_cnt)), 0))
                                    {
                                        if (CONTROL_IX[C_3] == 0)
                                        {
                                            da_now_p.check2_s += sep_s + "3," + z_p.lang_find_s("START_3");
                                            sep_s = ",";
                                        }
                                    }
                                }
                            }
                            if (9 == z_mt_p.listbox_n.listbox(line, column, keys_ni))
                            {
                                z_mt_p.sw_err = z_p.SW_ON_1;
                            }
                            keyboard_n.keyboard_v(da_now_p, line, column, sw_caret_keep, now_kind_s);
                            z_mt_p.menu_p.keyboard_scroll_v();
                            z_p.t_v(z_p.PR2, "z_mt_p.listbox_n.sw=" + z_p.to_i_s(z_mt_p.listbox_n.sw) + ")");
                            // Auto-fill when listbox_n.sw is 2, its offset equals its entry count,
                            // its first entry is not "\0", the item is DATA or SET, and the entry
                            // fits length1. The entry must also reach length2, or length2 is not
                            // positive, or type1_s is +, - or F. The first entry is then typed
                            // into the field.
                            if (2 == z_mt_p.listbox_n.sw && z_p.count_s_i(z_mt_p.listbox_n.s_data_a) == z_mt_p.listbox_n.offset && !z_p.e2s_b(z_p.at_s(z_mt_p.listbox_n.s_data_a, 0), "\0") && z_p.e3s_b(now_kind_s, "DATA", "SET") && da_now_p.length1 >= z_p.length(z_p.at_s(z_mt_p.listbox_n.s_data_a, 0)))
                            {
                                if (da_now_p.length2 <= 0 || z_p.length(z_p.at_s(z_mt_p.listbox_n.s_data_a, 0)) >= da_now_p.length2 || z_p.e4s_b(da_now_p.type1_s, "+", "-", "F"))
                                {
                                    keyboard_n.caret_v(0);
                                    keyboard_n.auto_v(1, z_p.at_s(z_mt_p.listbox_n.s_data_a, 0));
                                    z_p.t_v(z_p.PR2, "ii_program_n.auto_v(" + z_p.at_s(z_mt_p.listbox_n.s_data_a, 0) + ")");
                                }
                            }
                            // Automatic advance happens on Down for DATA or SET, on Return for SET
                            // or START or the first DATA item of a NOT program, while skip_cnt is
                            // beyond this item, or with a pending sw_exit. The key is replayed as
                            // Tab (Return for that first NOT DATA item), and the loop processes
                            // the field again.
                            if (z_p.e3s_b(now_kind_s, "DATA", "SET") && Keys.Down == keys_ni || ((z_p.e3s_b(now_kind_s, "SET", "START") || z_p.e2s_b(now_kind_s, "DATA") && z_p.e2s_b(program_s, "NOT") && sw_data_first_b) && Keys.Return == keys_ni || (skip_cnt > now_cnt || z_mt_p.sw_exit != 0)))
                            {
                                z_mt_p.sw_exit = 0;
                                Keys keys_n = Keys.Tab;
                                if (z_p.e2s_b(now_kind_s, "DATA") && z_p.e2s_b(program_s, "NOT") && sw_data_first_b)
                                {
                                    keys_n = Keys.Return;
                                    sw_data_first_b = false;
                                    keyboard_n.caret_v(0);
                                    z_mt_p.imenu_p.repaint_v();
                                }
                                // With a list box open, the key goes to it; a false result redraws
                                // the list when there is no error, stops skipping and returns to
                                // wait for input. Otherwise a nonzero key_down_v result stops in
                                // the same way.
                                if (z_mt_p.listbox_n.sw != 0)
                                {
                                    if (!z_mt_p.listbox_n.key_down_b(keys_ni))
                                    {
                                        if (z_p.SW_OFF_0 == z_mt_p.sw_err)
                                        {
                                            z_mt_p.listbox_n.listbox(line, column, Keys.None);
                                        }
                                        skip_cnt = -1;
                                        z_p.t_v(z_p.PR, "main_v)23");
                                        return;
                                    }
                                }
                                else if (keyboard_n.key_down_v(keys_n, false, false) != 0)
                                {
                                    skip_cnt = -1;
                                    z_p.t_v(z_p.PR, "main_v)24");
                                    return;
                                }
                                display_v(2);
                                z_mt_p.sw_on_keyboard = z_mt_p.sw_keyboard = 0;
                                z_p.t_v(z_p.PR2, "z_mt_p.sw_on_keyboard=0;ii_program/2");
                                z_p.t_v(z_p.PR2, "z_mt_p.sw_keyboard=0;ii_program/2");
                                step = SECTION_1;
                            }
                            else
                            {
                                // No automatic advance: skipping ends and, unless sw_exit is set,
                                // the loop breaks with the keyboard waiting for the user.
                                if (z_p.e2s_b(now_kind_s, "DATA"))
                                {
                                    sw_data_first_b = false;
                                }
                                skip_cnt = -1;
                                if (z_mt_p.sw_exit == 0)
                                {
                                    break;
                                }
                                z_mt_p.sw_exit = 0;
                                step = SECTION_1;
                            }
                        }
                    }
                }
            }
        }
        // The only loop exit that reaches here is the break, and it commits through sql_close_v
        // before leaving.
        z_mt_p.sql_n.sql_close_v(z_p.COMMIT, 1);
        // When z_p.sw_return_sql is 2 at this point, the method re-enters itself with Return and
        // sw_ii 0. That call takes the return branch near the top and clears the flag, so the
        // recursion goes one level unless the flag is set again.
        if (2 == z_p.sw_return_sql)
        {
            main_v(Keys.Return, false, 0);
        }
        z_p.t_v(z_p.PR, "main_v)25");
    }
}
