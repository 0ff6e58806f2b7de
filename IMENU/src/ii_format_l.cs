/// <summary>
/// Lays out the current program's fields (program_p.da_data_a) on a character grid, queues header
/// text (titles, mark rows and '=' rules) into paint_list_n, and sets form size, scroll and
/// click-range fields on program_p. It first tries a columnar layout (sw 1). In that layout, fields
/// sit side by side, titles are staggered on up to six rows above them, and the band can repeat
/// across the width. If a field overflows X_MAX while scrolling is off or the program is NOT, it
/// falls back to a stacked layout (sw 2), where each title runs inline before its entry and the
/// record block repeats down the form. That layout can switch back to sw 1 with scrolling forced
/// on; sw 9 ends everything.
/// </summary>
public class ii_format_l
{
    ii_z_l z_p;
    ii_z_mt_l z_mt_p;
    public ii_format_l(ii_z_l z_ni, ii_z_mt_l z_mt_ni)
    {
        z_p = z_ni;
        z_mt_p = z_mt_ni;
    }
    public int format()
    {
        int err = 0;
        int line_occurs;
        int line_occurs1 = 0;
        int line_occurs2;
        int occurs;
        int occurs1;
        int line_p = 0;
        int len;
        int len2;
        int colm;
        int i1;
        int i2;
        int range_start = 0;
        int page_count;
        int prev_line;
        int prev_column;
        int entry_edit_x;
        int title_x;
        int filler;
        bool sw_resize = false;
        string s;
        string scroll_x1;
        string scroll_x2;
        string scroll_x;
        ii_data_l da_pi;
        ii_data_l da_p;
        int[] x_end_px = new int[6];
        // scroll1 stays 0 until the first sizing or page-count step has run, and the outer loop
        // never resets it; sw selects the layout: 1 columnar, 2 stacked, 9 done.
        int scroll1 = 0;
        int sw = 1;
        while (9 != sw)
        {
            err = 0;
            page_count = 0;
            prev_line = 0;
            prev_column = 0;
            line_p = 0;
            entry_edit_x = 1;
            sw_resize = false;
            scroll_x1 = "";
            scroll_x2 = "";
            filler = 0;
            // Element 0 is a leading column whose width and title depend on the mode: 12 wide
            // titled MESSAGE in INPUT mode, 1 wide titled "*" when C_0 is set, otherwise zero
            // width so it takes no room; its filler of 1 leaves a gap after it.
            da_p = z_p.at_da(z_mt_p.program_p.da_data_a, filler);
            da_p.filler = 1;
            // occurs counts the rows from click_set_top to click_set_bottom inclusive (top 3,
            // bottom 5 gives 3), or 0 when bottom is -1; every row offset below adds it.
            if (-1 == z_mt_p.program_p.click_set_bottom)
                occurs = 0;
            else
                occurs = z_mt_p.program_p.click_set_bottom - z_mt_p.program_p.click_set_top + 1;
            if (true == z_p.e2s_b(z_mt_p.program_p.program_s, "INPUT"))
            {
                da_p.length0 = 12;
                da_p.length1 = 12;
                da_p.title_s = "MESSAGE    *";
            }
            else
            {
                da_p.title_s = "";
                if (0 != z_mt_p.program_p.CONTROL_IX[z_mt_p.program_p.C_0])
                {
                    da_p.length0 = 1;
                    da_p.length1 = 1;
                    da_p.title_s = "*";
                }
                else
                {
                    da_p.length0 = 0;
                    da_p.length1 = 0;
                }
            }
            // Every title, element 0's included, goes through edit_b and is replaced by the text
            // left in edit_zz_p.s before any width is measured.
            filler = 0;
            while (z_p.count_da_i(z_mt_p.program_p.da_data_a) > filler)
            {
                da_p = z_p.at_da(z_mt_p.program_p.da_data_a, filler);
                ii_zz_l edit_zz_p = new ii_zz_l();
                z_mt_p.edit_b(edit_zz_p, da_p.title_s);
                da_p.title_s = edit_zz_p.s;
                filler++;
            }
            // First width pass: walks the visible fields (mark2_c not 'N') left to right to see
            // whether one row of columns fits X_MAX, widening the form or enabling horizontal
            // scroll when it does not.
            filler = 0;
            while (z_p.count_da_i(z_mt_p.program_p.da_data_a) > filler)
            {
                da_p = z_p.at_da(z_mt_p.program_p.da_data_a, filler);
                if ('N' != da_p.mark2_c)
                {
                    // A column is as wide as its entry (clamped to X_MAX) or its title, whichever
                    // is wider; entry_edit_x is the 1-based start column, so the field ends at
                    // len2 + entry_edit_x - 1.
                    if (z_p.X_MAX < da_p.length0)
                        len = z_p.X_MAX;
                    else
                        len = da_p.length0;
                    len2 = len;
                    if (z_p.form_length(da_p.title_s) > len2)
                        len2 = z_p.form_length(da_p.title_s);
                    if (z_p.X_MAX < len2 + entry_edit_x - 1)
                    {
                        // Overflow with no scroll control, or in NOT mode, abandons the columnar
                        // layout: sw 2 skips the sw 1 block and runs the stacked layout below.
                        if (0 == z_mt_p.program_p.CONTROL_IX[z_mt_p.program_p.C_SCROLL_14] ||
                            true == z_p.e2s_b(z_mt_p.program_p.program_s, "NOT"))
                        {
                            sw = 2;
                            break;
                        }
                        // If the desktop is wide enough and C_WIDTH_22 is not set, the form grows
                        // to the field's end; otherwise horizontal scrolling is switched on and
                        // the form takes the desktop width unless C_WIDTH_22 is set.
                        if (z_mt_p.form_x_desktop >= len2 + entry_edit_x - 1 && 
                            0 == z_mt_p.program_p.CONTROL_IX[z_mt_p.program_p.C_WIDTH_22])
                        {
                            z_mt_p.program_p.form_x_max = len2 + entry_edit_x - 1;
                            sw_resize = true;
                        }
                        else
                        {
                            z_mt_p.program_p.sw_x_scroll = 1;
                            if (0 == z_mt_p.program_p.CONTROL_IX[z_mt_p.program_p.C_WIDTH_22])
                                z_mt_p.program_p.form_x_max = z_mt_p.form_x_desktop;
                            sw_resize = true;
                        }
                    }
                    // form_right_max keeps one past the rightmost field end seen: a field from
                    // column 1 with len2 10 raises it to 11; later passes wrap and clamp against
                    // form_right_max + 1.
                    if (z_mt_p.program_p.form_right_max + 1 < len2 + entry_edit_x)
                        z_mt_p.program_p.form_right_max = len2 + entry_edit_x;
                    // Zero-width fields take no columns; others advance by their entry width plus
                    // their filler gap, not by the title width.
                    if (da_p.length0 != 0)
                        entry_edit_x += len + da_p.filler;
                }
                filler++;
            }
            if (1 == sw)
            {
            // Outside NOT mode the height starts at the desktop height unless C_HIGH_23 is set,
            // with vertical scroll mode 2.
            if (!z_p.e2s_b(z_mt_p.program_p.program_s, "NOT"))
            {
                if (0 == z_mt_p.program_p.CONTROL_IX[z_mt_p.program_p.C_HIGH_23])
                    z_mt_p.program_p.form_y_max = z_mt_p.form_y_desktop;
                z_mt_p.program_p.sw_y_scroll = 2;
                sw_resize = true;
                z_mt_p.program_p.y_largechange = 1;
                z_mt_p.program_p.y_maximum = 0;
            }
            // Rows left for data lines after the occurs rows and 11 rows of headers and borders:
            // form_y_max 40 with occurs 3 gives 26.
            occurs1 = z_mt_p.program_p.form_y_max - occurs - 11;
            // A nonzero line_default is used when it fits, and the form then shrinks to exactly
            // that many data lines unless C_HIGH_23 is set; otherwise every leftover row becomes a
            // data line.
            if (0 != z_mt_p.program_p.line_default &&
                occurs1 >= z_mt_p.program_p.line_default)
            {
                z_mt_p.program_p.line_occurs = z_mt_p.program_p.line_default;
                if (0 == z_mt_p.program_p.CONTROL_IX[z_mt_p.program_p.C_HIGH_23])
                    z_mt_p.program_p.form_y_max =
                        z_mt_p.program_p.line_occurs + occurs + 11;
            }
            else
            {
                z_mt_p.program_p.line_occurs = occurs1;
            }
            // The local line_occurs is the highest title row index; it starts at 5, the last slot
            // of x_end_px, and is cut down later to the rows the titles need.
            line_occurs = 5;
            if (true == z_p.e2s_b(z_mt_p.program_p.program_s, "NOT"))
                z_mt_p.program_p.line_occurs = 1;
            // Gives each visible field its line and column; a field that would pass form_right_max
            // + 1 starts a new block at column 1, line_p moving by line_occurs + 3 + the data
            // lines.
            entry_edit_x = 1;
            line_p = 0;
            filler = 0;
            while (z_p.count_da_i(z_mt_p.program_p.da_data_a) > filler)
            {
                da_p = z_p.at_da(z_mt_p.program_p.da_data_a, filler);
                if ('N' != da_p.mark2_c)
                {
                    if (z_p.X_MAX < da_p.length0)
                        len = z_p.X_MAX;
                    else
                        len = da_p.length0;
                    if (z_mt_p.program_p.form_right_max + 1 < len + entry_edit_x)
                    {
                        line_p += line_occurs + 3 + z_mt_p.program_p.line_occurs;
                        entry_edit_x = 1;
                    }
                    da_p.line = line_p;
                    da_p.column = entry_edit_x;
                    if (da_p.length0 != 0)
                        entry_edit_x += len + da_p.filler;

                }
                filler++;
            }
            // Dry run of title placement, painting nothing: x_end_px[k] is the first free column
            // on title row k, all starting at 1, and line_occurs1 records how many rows above the
            // bottom title row got used.
            line_occurs1 = 0;
            range_start = 4 + occurs;
            x_end_px[5] = x_end_px[4] = x_end_px[3] = 1;
            x_end_px[2] = x_end_px[1] = x_end_px[0] = 1;
            da_pi = z_p.at_da(z_mt_p.program_p.da_data_a, 0);
            filler = 0;
            while (1 == sw)
            {
                if (z_p.count_da_i(z_mt_p.program_p.da_data_a) <= filler)
                {
                    // After the last field, one more row is counted when every row already in use
                    // ends beyond entry_edit_x, the column reached by the last block of fields.
                    if (0 == line_occurs1 &&
                        x_end_px[5] > entry_edit_x ||
                        (1 == line_occurs1 &&
                        x_end_px[5] > entry_edit_x &&
                        x_end_px[4] > entry_edit_x ||
                        (2 == line_occurs1 &&
                        x_end_px[5] > entry_edit_x &&
                        x_end_px[4] > entry_edit_x &&
                        x_end_px[3] > entry_edit_x ||
                        (3 == line_occurs1 &&
                        x_end_px[5] > entry_edit_x &&
                        x_end_px[4] > entry_edit_x &&
                        x_end_px[3] > entry_edit_x &&
                        x_end_px[2] > entry_edit_x ||
                        4 == line_occurs1 &&
                        x_end_px[5] > entry_edit_x &&
                        x_end_px[4] > entry_edit_x &&
                        x_end_px[3] > entry_edit_x &&
                        x_end_px[2] > entry_edit_x &&
                        x_end_px[1] > entry_edit_x))))
                        line_occurs1++;
                    // Unused title rows are handed back, to extra data lines when there is no
                    // line_default and otherwise by shrinking the form; with line_occurs1 2, three
                    // rows return and line_occurs becomes 2.
                    if (line_occurs > line_occurs1 && false ==
                        z_p.e2s_b(z_mt_p.program_p.program_s, "NOT"))
                    {
                        if (0 == z_mt_p.program_p.line_default)
                            z_mt_p.program_p.line_occurs += line_occurs - line_occurs1;
                        else
                            z_mt_p.program_p.form_y_max -= line_occurs - line_occurs1;
                        line_occurs = line_occurs1;
                    }
                    break;
                }
                da_p = z_p.at_da(z_mt_p.program_p.da_data_a, filler);
                if (0 == da_p.length0 || 'N' == da_p.mark2_c)
                {
                    filler++;
                    continue;
                }
                da_pi = da_p;
                // A title starts at its field's column plus form_column_offset, kept at column 1
                // or more and pulled left so it ends by form_right_max.
                len = z_p.form_length(da_p.title_s);
                colm = z_mt_p.program_p.form_column_offset + da_p.column;
                if (1 > colm)
                    colm = 1;
                if (colm + len > z_mt_p.program_p.form_right_max + 1)
                    colm = z_mt_p.program_p.form_right_max + 1 - len;
                // Searches from the bottom row (index line_occurs, nearest the fields) upward for
                // the first row whose free column is at or before the title's start, so titles
                // stay as low as they can without overlapping.
                i2 = line_occurs;
                while (i2 >= 0)
                {
                    if (colm >= x_end_px[i2])
                        break;
                    i2--;
                }
                // If every row is taken past that point, the title moves to the row with the
                // smallest free column and starts there; ties keep the row nearest the fields,
                // since only a strictly smaller value replaces it.
                if (0 > i2)
                {
                    i2 = line_occurs;
                    colm = z_mt_p.program_p.form_right_max + 1;
                    i1 = line_occurs;
                    while (0 <= i1)
                    {
                        if (colm > x_end_px[i1])
                        {
                            colm = x_end_px[i1];
                            i2 = i1;
                        }
                        i1--;
                    }
                }
                // A title that still does not fit before form_right_max + 1 is not placed and
                // reserves nothing; a placed one blocks its row to one column past its end, and
                // line_occurs1 grows to its distance from the bottom row.
                if (z_mt_p.program_p.form_right_max + 1 >= colm + len)
                {
                    x_end_px[i2] = colm + len + 1;
                    if (line_occurs - i2 > line_occurs1)
                        line_occurs1 = line_occurs - i2;
                }
                filler++;
            }
            // First data row: range_start is 4 + occurs, titles fill rows range_start to
            // range_start + line_occurs, the mark row follows, and data starts on the row after
            // it.
            z_mt_p.program_p.line_start = 6 + occurs + line_occurs;
            // Repeats the positioning with the final line_occurs, because the block height used
            // when fields wrap depends on it.
            entry_edit_x = 1;
            line_p = 0;
            filler = 0;
            while (z_p.count_da_i(z_mt_p.program_p.da_data_a) > filler)
            {
                da_p = z_p.at_da(z_mt_p.program_p.da_data_a, filler);
                if ('N' != da_p.mark2_c)
                {
                    if (z_p.X_MAX < da_p.length0)
                        len = z_p.X_MAX;
                    else
                        len = da_p.length0;
                    if (z_mt_p.program_p.form_right_max + 1 < len + entry_edit_x)
                    {
                        line_p += line_occurs + 3 + z_mt_p.program_p.line_occurs;
                        entry_edit_x = 1;
                    }
                    da_p.line = line_p;
                    da_p.column = entry_edit_x;
                    if (da_p.length0 != 0)
                        entry_edit_x += len + da_p.filler;

                }
                filler++;
            }
            // Paint pass: the offset and title rows are reset once, then each round of the
            // while(true) paints one copy of the header band shifted right by form_column_offset,
            // with x_end_px carried across copies.
            z_mt_p.program_p.form_column_offset = 0;
            entry_edit_x = 1;
            range_start = 4 + occurs;
            x_end_px[5] = x_end_px[4] = x_end_px[3] = 1;
            x_end_px[2] = x_end_px[1] = x_end_px[0] = 1;
            while (true)
            {
                da_pi = z_p.at_da(z_mt_p.program_p.da_data_a, 0);
                filler = 0;
                while (1 == sw)
                {
                    if (z_p.count_da_i(z_mt_p.program_p.da_data_a) <= filler)
                        break;
                    da_p = z_p.at_da(z_mt_p.program_p.da_data_a, filler);
                    // The clickable data area comes from the first field of each round: from the
                    // mark row down to the closing border row, line_occurs data lines lower.
                    if (0 == filler)
                    {
                        z_mt_p.program_p.click_data_top = range_start + line_occurs + 1;
                        z_mt_p.program_p.click_data_bottom = range_start + line_occurs + 2 + z_mt_p.program_p.line_occurs;
                    }
                    if (0 != da_p.length0 && 'N' != da_p.mark2_c)
                    {
                        da_pi = da_p;
                        s = "";
                        // Mark row above the data: element 0 gets "*", with ten asterisks and a
                        // space in front in INPUT mode to match its 12-wide column; other fields
                        // get length0 characters, '+' for mark1_c 'K', '*' for '*', '-' otherwise.
                        if (0 == filler)
                        {
                            if (true == z_p.e2s_b(z_mt_p.program_p.program_s, "INPUT"))
                                s = "********** ";
                            s = s + "*";
                        }
                        else
                        {
                            s = z_p.pad_end_s("", da_p.length0, 
                                'K' == da_p.mark1_c ? '+' : '*' == da_p.mark1_c ? '*' : '-');
                        }
                        z_mt_p.program_p.scroll_y_line_top = range_start + line_occurs + 2;
                        z_mt_p.program_p.paint_list_n.add_v(s, range_start + line_occurs + 1,
                        z_mt_p.program_p.form_column_offset + da_p.column, da_p.length0,
                        z_p.font_s, z_p.Font_n, z_p.Brush_nx[z_mt_p.BACKCOLOR]);
                        // column_max tracks the right edge of everything painted, across all
                        // copies, for the horizontal scroll range below.
                        if (z_mt_p.program_p.column_max < z_mt_p.program_p.form_column_offset + da_p.column + da_p.length0)
                            z_mt_p.program_p.column_max = z_mt_p.program_p.form_column_offset + da_p.column + da_p.length0;
                        s = "";
                        // The border row under the data uses the same widths: '=' for output
                        // fields (mark2_c 'O' or OUTPUT mode), '#' otherwise; element 0 gets "#",
                        // with ten '=' and a space before it in INPUT mode.
                        if (0 == filler)
                        {
                            if (true == z_p.e2s_b(z_mt_p.program_p.program_s, "INPUT"))
                                s = "========== ";
                            s = s + "#";
                        }
                        else
                        {
                            s = z_p.pad_end_s("", da_p.length0,
                                        'O' == da_p.mark2_c || true == z_p.e2s_b(z_mt_p.program_p.program_s, "OUTPUT") ? '=' : '#');
                        }
                        z_mt_p.program_p.paint_list_n.add_v(s,
                             range_start + line_occurs + z_mt_p.program_p.line_occurs + 2, 
                             z_mt_p.program_p.form_column_offset + da_p.column, da_p.length0,
                             z_p.font_s, z_p.Font_n, z_p.Brush_nx[z_mt_p.BACKCOLOR]);
                        // Titles are placed exactly as in the dry run, now painted at range_start
                        // plus the chosen row.
                        len2 = z_p.form_length(da_p.title_s);
                        colm = z_mt_p.program_p.form_column_offset + da_p.column;
                        if (1 > colm)
                            colm = 1;
                        if (colm + len2 > z_mt_p.program_p.form_right_max + 1)
                            colm = z_mt_p.program_p.form_right_max + 1 - len2;
                        i2 = line_occurs;
                        while (i2 >= 0)
                        {
                            if (colm >= x_end_px[i2])
                                break;
                            i2--;
                        }
                        if (0 > i2)
                        {
                            i2 = line_occurs;
                            colm = z_mt_p.program_p.form_right_max + 1;
                            i1 = line_occurs;
                            while (0 <= i1)
                            {
                                if (colm > x_end_px[i1])
                                {
                                    colm = x_end_px[i1];
                                    i2 = i1;
                                }
                                i1--;
                            }
                        }
                        if (z_mt_p.program_p.form_right_max + 1 >= colm + len2)
                        {
                            z_mt_p.program_p.paint_list_n.add_v(da_p.title_s, range_start + i2, colm, len2,
                                 z_p.font_s, z_p.Font_n, z_p.Brush_nx[z_mt_p.BACKCOLOR]);
                            x_end_px[i2] = colm + len2 + 1;
                        }
                        // scroll_x_line_top takes the smallest value of one row above a title row
                        // used.
                        if (z_mt_p.program_p.scroll_x_line_top > range_start + i2 - 1)
                            z_mt_p.program_p.scroll_x_line_top = range_start + i2 - 1;
                    }
                    filler++;

                }
                // With horizontal scrolling, scroll_cnt_max becomes the index of the first visible
                // field from which the rest of the painted width fits in X_MAX; scroll_cnt_start
                // is 1 only for OUTPUT without C_0.
                if (1 == z_mt_p.program_p.sw_x_scroll)
                {
                    if (true == z_p.e2s_b(z_mt_p.program_p.program_s, "OUTPUT") && 
                        0 == z_mt_p.program_p.CONTROL_IX[z_mt_p.program_p.C_0])
                        z_mt_p.program_p.scroll_cnt_start = 1;
                    else
                        z_mt_p.program_p.scroll_cnt_start = 0;
                    filler = 0;
                    while (z_p.count_da_i(z_mt_p.program_p.da_data_a) > filler)
                    {
                        da_p = z_p.at_da(z_mt_p.program_p.da_data_a, filler);
                        if (da_p.length0 != 0 && 'N' != da_p.mark2_c)
                        {
                            z_mt_p.program_p.scroll_cnt_max = filler;
                            if (z_p.X_MAX >= z_mt_p.program_p.column_max - (z_mt_p.program_p.form_column_offset + da_p.column))
                                break;
                        }
                        filler++;
                    }
                }
                // Only on the first round: with 10 or more data lines the band repeats across the
                // screen. column_offset is one copy's width, one past the last field and its
                // filler; a last field at column 30, length 8, filler 1 gives 40, and X_MAX 120
                // then fits 3 copies.
                if (0 == scroll1)
                {
                    if (10 > z_mt_p.program_p.line_occurs)
                    {
                        page_count = 0;
                        z_mt_p.program_p.column_occurs = 1;
                    }
                    else
                    {
                        z_mt_p.program_p.column_offset = da_pi.column + da_pi.length0 + da_pi.filler;
                        z_mt_p.program_p.column_offset++;
                        z_mt_p.program_p.column_occurs = z_p.X_MAX / z_mt_p.program_p.column_offset;
                        page_count = z_mt_p.program_p.column_occurs;
                        if (0 == z_mt_p.program_p.column_occurs)
                            z_mt_p.program_p.column_occurs = 1;
                    }
                }
                {
                    scroll1 = 1;
                    // page_count counts copies still to paint: 3 paints offsets 0, 40 and 80 and
                    // stops on reaching 0; a count of 0 gives a single copy.
                    if (0 < (page_count = page_count - 1))
                        z_mt_p.program_p.form_column_offset += z_mt_p.program_p.column_offset;
                    else
                    {
                        // In NOT mode begin_line becomes the first data row, and the height is cut
                        // to the closing border row unless C_HIGH_23 is set.
                        if (true == z_p.e2s_b(z_mt_p.program_p.program_s, "NOT"))
                        {
                            z_mt_p.program_p.begin_line = z_mt_p.program_p.line_start;
                            if (0 == z_mt_p.program_p.CONTROL_IX[z_mt_p.program_p.C_HIGH_23])
                            {
                                z_mt_p.program_p.form_y_max = range_start + line_occurs + z_mt_p.program_p.line_occurs + 2;
                                sw_resize = true;
                            }
                        }
                        // sw 9 ends both this while(true) loop and the outer loop.
                        sw = 9;
                        break;
                    }
                }
            }
            }
            {
                // Stacked layout: each title and its two mark characters are written inline before
                // the entry, and fields flow across lines of X_MAX columns. The first round
                // (scroll1 0) only sizes the form; later rounds paint, and sw_repeat 1 marks a
                // further copy of the record block that keeps range_start.
                int sw_repeat = 0;
                while (2 == sw)
                {
                    // Set up once per layout: one data line, no horizontal copies, data from row 4
                    // in NOT mode or after the occurs rows otherwise, and element 0's title
                    // blanked in INPUT mode or with C_0.
                    if (sw_repeat == 0)
                    {
                        filler = 0;
                        da_pi = z_p.at_da(z_mt_p.program_p.da_data_a, 0);
                        z_mt_p.program_p.line_occurs = 1;
                        z_mt_p.program_p.form_column_offset = z_mt_p.program_p.column_offset = 0;
                        z_mt_p.program_p.column_occurs = 1;
                        if (true == z_p.e2s_b(z_mt_p.program_p.program_s, "NOT"))
                            z_mt_p.program_p.line_start = 4;
                        else
                            z_mt_p.program_p.line_start = occurs + 5;
                        z_mt_p.program_p.click_data_top = z_mt_p.program_p.line_start - 1;
                        range_start = z_mt_p.program_p.line_start;
                        if (true == z_p.e2s_b(z_mt_p.program_p.program_s, "INPUT") || 
                            0 != z_mt_p.program_p.CONTROL_IX[z_mt_p.program_p.C_0])
                            da_pi.title_s = "";
                    }
                    line_occurs1 = 0;
                    scroll_x1 = "";
                    scroll_x2 = "";
                    // On painting rounds outside NOT mode each record block opens with an '=' rule
                    // across X_MAX on the row above range_start.
                    if (1 == scroll1 && false == z_p.e2s_b(z_mt_p.program_p.program_s, "NOT"))
                    {
                        s = z_p.pad_end_s("", z_p.X_MAX, '=');
                        z_mt_p.program_p.paint_list_n.add_v(s, range_start - 1, 1, z_p.X_MAX,
                            z_p.font_s, z_p.Font_n, z_p.Brush_nx[z_mt_p.BACKCOLOR]);
                    }
                    // Element 0 becomes a one-wide entry in INPUT mode or with C_0 and has zero
                    // width otherwise; the start values put it at column 12 in INPUT mode and
                    // column 1 with C_0.
                    if (true == z_p.e2s_b(z_mt_p.program_p.program_s, "INPUT"))
                    {
                        entry_edit_x = 11;
                        z_p.at_da(z_mt_p.program_p.da_data_a, 0).length0 = 1;
                        z_p.at_da(z_mt_p.program_p.da_data_a, 0).length1 = 1;
                    }
                    else if (0 != z_mt_p.program_p.CONTROL_IX[z_mt_p.program_p.C_0])
                    {
                        entry_edit_x = 0;
                        z_p.at_da(z_mt_p.program_p.da_data_a, 0).length0 = 1;
                        z_p.at_da(z_mt_p.program_p.da_data_a, 0).length1 = 1;
                    }
                    else
                    {
                        entry_edit_x = 1;
                        z_p.at_da(z_mt_p.program_p.da_data_a, 0).length0 = 0;
                        z_p.at_da(z_mt_p.program_p.da_data_a, 0).length1 = 0;
                    }
                    da_pi = z_p.at_da(z_mt_p.program_p.da_data_a, 0);
                    filler = 0;
                    while (z_p.count_da_i(z_mt_p.program_p.da_data_a) > filler)
                    {
                        da_p = z_p.at_da(z_mt_p.program_p.da_data_a, filler);
                        // Zero-width fields take the previous field's line and column, except at
                        // index 1, which keeps its own, and pass them on without using room.
                        if (0 == da_p.length0)
                        {
                            if (1 != filler)
                            {
                                da_p.line = prev_line;
                                da_p.column = prev_column;
                            }
                            prev_line = da_p.line;
                            prev_column = da_p.column;
                            filler++;
                            continue;
                        }
                        prev_line = da_p.line;
                        prev_column = da_p.column;
                        if (0 != da_p.length0 && 'N' != da_p.mark2_c)
                        {
                            // Entries wider than the screen are cut in the field itself, both
                            // lengths set to X_MAX.
                            if (z_p.X_MAX < da_p.length0)
                            {
                                len = z_p.X_MAX;
                                da_p.length0 = z_p.X_MAX;
                                da_p.length1 = z_p.X_MAX;
                            }
                            else
                                len = da_p.length0;
                            // The inline label is the title, then the mark1_c character ('+', '*'
                            // or '-') and the mark2_c one ('=' or '#'): title NAME with mark1_c
                            // 'K' outside OUTPUT gives NAME+#; element 0 has no label.
                            if (0 != filler)
                            {
                                scroll_x1 = 'K' == da_p.mark1_c ? "+" : '*' == da_p.mark1_c ? "*" : "-";
                                scroll_x2 = 'O' == da_p.mark2_c ||
                                         true == z_p.e2s_b(z_mt_p.program_p.program_s, "OUTPUT") ? "=" : "#";
                                scroll_x = da_p.title_s + scroll_x1 + scroll_x2;
                                len = z_p.form_length(scroll_x);
                            }
                            else
                            {
                                len = 0;
                                scroll_x = "";
                            }
                            line_occurs2 = line_occurs1;
                            title_x = entry_edit_x;
                            entry_edit_x += len;
                            // A label that runs past X_MAX moves to column 1 of the next line.
                            if (z_p.X_MAX < entry_edit_x)
                            {
                                line_occurs1++;
                                entry_edit_x = 1;
                                line_occurs2 = line_occurs1;
                                title_x = entry_edit_x;
                                entry_edit_x += len;
                            }
                            // If the entry plus two columns no longer fits after its label, both
                            // move to the next line when label and entry together stay under
                            // X_MAX; otherwise the label stays and the entry alone starts the next
                            // line at column 1.
                            if (z_p.X_MAX < entry_edit_x + da_p.length0 + 2)
                            {
                                if (z_p.X_MAX > len + da_p.length0 + 2)
                                {
                                    title_x = 1;
                                    entry_edit_x = 1 + len;
                                    line_occurs2 = line_occurs1 + 1;
                                }
                                else
                                    entry_edit_x = 0;
                                line_occurs1++;
                                // Running past Y_MAX outside NOT mode turns the scroll control on
                                // and sets sw 1; on the sizing round the loop then exits and the
                                // outer loop retries the columnar layout, which no longer falls
                                // back because scrolling is now allowed.
                                if (z_p.Y_MAX < z_mt_p.program_p.line_start + line_occurs1 + 2 && 
                                    false == z_p.e2s_b(z_mt_p.program_p.program_s, "NOT"))
                                {
                                    z_mt_p.program_p.CONTROL_IX[z_mt_p.program_p.C_SCROLL_14] = 1;
                                    sw = 1;
                                    break;
                                }
                            }
                            // Entry positions are relative: line counts lines within the block,
                            // column is one past entry_edit_x, and the next item starts after the
                            // entry, its filler and one more column.
                            da_p.line = line_occurs1;
                            da_p.column = entry_edit_x + 1;
                            entry_edit_x += da_p.length0 + da_p.filler + 1;
                            // Labels are painted only on painting rounds, on the line where the
                            // label fell, which can be above its entry.
                            if (1 == scroll1 && ! z_p.e2s_b(scroll_x, ""))
                            {
                                z_mt_p.program_p.paint_list_n.add_v(scroll_x, range_start + line_occurs2,
                                     title_x, len + 1,
                                     z_p.font_s, z_p.Font_n, z_p.Brush_nx[z_mt_p.BACKCOLOR]);
                            }
                        }
                        filler++;
                    }
                    // The sizing round sets the height to the desktop's (no line_default,
                    // C_HIGH_23 not set) and starts over as a painting round.
                    if (0 == scroll1)
                    {
                        if (false == z_p.e2s_b(z_mt_p.program_p.program_s, "NOT"))
                        {
                            z_mt_p.program_p.y_largechange = 1;
                            z_mt_p.program_p.y_maximum = 0;
                            if (0 == z_mt_p.program_p.line_default)
                            {
                                if (0 == z_mt_p.program_p.CONTROL_IX[z_mt_p.program_p.C_HIGH_23])
                                    z_mt_p.program_p.form_y_max = z_mt_p.form_y_desktop;
                                sw_resize = true;
                            }
                        }
                        scroll1 = 1;
                        sw_repeat = 0;
                    }
                    else
                    {
                        // When the layout reaches Y_MAX, one taller than the allowed height
                        // (desktop height, or Y_MAX when C_HIGH_23 is set) caps the form and turns
                        // on vertical scroll mode 1; a shorter one sizes the form to line_max + 1
                        // unless C_HIGH_23 is set.
                        if (z_p.Y_MAX <= z_mt_p.program_p.line_start + line_occurs1)
                        {
                            z_mt_p.program_p.line_max = z_mt_p.program_p.line_start + line_occurs1;
                            int y_max_temp = 0 == z_mt_p.program_p.CONTROL_IX[z_mt_p.program_p.C_HIGH_23] ?
                                            z_mt_p.form_y_desktop : z_p.Y_MAX;
                            if (z_mt_p.program_p.line_max > y_max_temp)
                            {
                                z_mt_p.program_p.form_y_max = y_max_temp;
                                z_mt_p.program_p.scroll_y_line_top = z_mt_p.program_p.line_start;
                                z_mt_p.program_p.sw_y_scroll = 1;
                            }
                            else
                            {
                                if (0 == z_mt_p.program_p.CONTROL_IX[z_mt_p.program_p.C_HIGH_23])
                                    z_mt_p.program_p.form_y_max = z_mt_p.program_p.line_max + 1;
                                sw_resize = true;
                            }
                        }
                        else
                            z_mt_p.program_p.scroll_y_line_top = z_mt_p.program_p.line_start;
                        // range_start moves past this block's line_occurs1 + 1 lines and its rule
                        // row. If another block fits above form_y_max - 1 and line_default allows,
                        // a data line is added and the loop paints the next copy: form_y_max 30,
                        // range_start 8, line_occurs1 3 moves to 13, and 16 < 29 repeats.
                        range_start += line_occurs1 + 2;
                        if (true == !z_p.e2s_b(z_mt_p.program_p.program_s, "NOT"))
                        {
                            if (range_start + line_occurs1 < z_mt_p.program_p.form_y_max - 1)
                            {
                                if (0 == z_mt_p.program_p.line_default || 
                                    z_mt_p.program_p.line_occurs < z_mt_p.program_p.line_default)
                                {
                                    z_mt_p.program_p.line_occurs++;
                                    s = z_p.pad_end_s("", z_p.X_MAX, '-');
                                    sw_repeat = 1;
                                    continue;
                                }
                            }
                            // When no further block fits, line_offset gets the rows per block, and
                            // a closing '=' rule ends the area. click_data_bottom is that rule's
                            // row, and the form is trimmed to end just below it unless C_HIGH_23
                            // is set.
                            z_mt_p.program_p.line_offset = line_occurs1 + 2;
                            s = z_p.pad_end_s("", z_p.X_MAX, '=');
                            z_mt_p.program_p.paint_list_n.add_v(s, range_start - 1, 1, z_p.X_MAX,
                                z_p.font_s, z_p.Font_n, z_p.Brush_nx[z_mt_p.BACKCOLOR]);
                            z_mt_p.program_p.click_data_bottom = range_start - 1;
                            if (z_mt_p.program_p.form_y_max != z_mt_p.program_p.click_data_bottom + 1 && 
                                0 == z_mt_p.program_p.CONTROL_IX[z_mt_p.program_p.C_HIGH_23])
                            {
                                z_mt_p.program_p.form_y_max = z_mt_p.program_p.click_data_bottom + 1;
                                sw_resize = true;
                            }
                            z_mt_p.program_p.sw_y_scroll = 2;
                        }
                        else
                        {
                            // In NOT mode the height is the last layout line unless C_HIGH_23 is
                            // set.
                            if (0 == z_mt_p.program_p.CONTROL_IX[z_mt_p.program_p.C_HIGH_23])
                            {
                                z_mt_p.program_p.form_y_max = z_mt_p.program_p.line_start + line_occurs1;
                                sw_resize = true;
                            }
                        }
                        sw = 9;
                        break;
                    }
                }

            }
        }
        // Tells the caller through sw_resize_b whether any step above flagged a resize.
        z_mt_p.program_p.sw_resize_b = sw_resize;
        return err;
    }
}
