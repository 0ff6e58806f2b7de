/*
 * Parses the loaded script into this program's sections, data fields, joins, form templates and
 * screen layout, then builds the first screen or hands control on. The script is a flat list of
 * triples (file number, sequence, text) in z_p.s_program_a. fetch_b runs it as one state machine:
 * each loop pass reads a line and expands repeat placeholders, handles comment and continuation
 * lines, evaluates leading conditions, dispatches a command or parses a DATA/SET/WORK field, then
 * advances while unwinding COPY and REPEAT jumps. At the end of the script it lays out SET fields,
 * FORM templates and the repeated record area, then shows a password prompt, calls begin2_v or
 * returns. On failure it sets z_p.err_s, err2_s and z_mt_p.sw_err and returns false.
 */
global using IMENUWD;
public partial class ii_program_l {
    /// <summary>
    /// Returns true when the script has been parsed and the screen prepared, or when control passes
    /// elsewhere (ITIME, a later program, begin2_v, the password prompt). Returns false when
    /// parsing fails or form_data_b fails; only a parse failure sets the error fields before
    /// returning.
    /// </summary>
    public bool fetch_b() {
        z_p.t_v(z_p.PR, "fetch_b(");
        // Step numbers of the state machine. Most blocks below run when their number is at least
        // step, so assigning a step skips every block numbered below it and enters at that one;
        // the condition states are exclusive else-if branches. Every number from st_error (21) up
        // means failure, which is why the code tests st_error <= step; renumbering must keep that
        // order.
        int st_read=1,st_parse=2,st_cond=3,st_cond_true=4,st_cond_false=5,st_command=6,st_bad_command=7,st_data_head=8,st_data_mark=9,st_data_brace=10,st_section1=11,st_section1_more=12;
        int st_data_end=13,st_next=14,st_copy_end=15,st_repeat=16,st_repeat0=17,st_repeat2=18,st_end=19,st_begin2=20,st_error=21,st_bad_name=22,st_bad_type1=23,st_bad_type2=24,st_bad_mark=25,st_bad_filler=26;
        // Dotted form of the current field name, used later for the title, the Z_ default marks
        // and the key and data name lists.
        string data_name_s="";
        // Tracks '|' chains between conditions: 0 none, 1 after a false condition followed by '|',
        // 2 after a true condition followed by '|'.
        int bar_sw=0;
        // File number of the current triple; while it is empty the error report leaves err2_s
        // empty.
        string file_no_s="";
        string work_s="";
        int i=0;
        int j=0;
        // Every member that later steps read is assigned here, so each call starts from the same
        // state whatever an earlier run left behind.
        z_p.prog_save_s="" ;
        sw_data = SW_NON_0 ;
        sw_comment=0 ;
        sw_comment2=0 ;
        column=0 ;
        line=begin_line ;
        name_start=0 ;
        name2_start=0 ;
        repeat_start=0 ;
        repeat_max=0 ;
        repeat_cnt=0 ;
        repeat2_start=0 ;
        repeat2_max=0 ;
        repeat2_cnt=0 ;
        repeat0_start=0 ;
        repeat0_max=0 ;
        repeat0_cnt=0 ;
        program_cnt=0 ;
        set_input_start=0 ;
        // -1 marks these counters as not found yet; the end step tests data_input_end_cnt and
        // set_input_end_cnt against -1 before touching a field.
        keyboard_start_cnt = keyboard_cnt = -1 ;
        now_cnt=0 ;
        sw_program_next=0 ;
        set_input_end_cnt = data_input_end_cnt = data_key_cnt = -1 ;
        set_input_start=0 ;
        // Click bounds stay -1 until SET layout or the record area sets them; click_set_top still
        // at -1 later means no SET field was laid out.
        click_set_top= -1 ;
        click_set_bottom= -1 ;
        click_data_top= -1 ;
        click_data_bottom= -1 ;
        sw_x_scroll=0 ;
        line_start=4 ;
        line_occurs=0 ;
        line_offset=1 ;
        column_max=0 ;
        column_occurs=0 ;
        form_column_offset=0 ;
        column_offset=0 ;
        scroll_cnt_start=0 ;
        scroll_x_line_top=z_p.max_value() ;
        scroll_y_line_top=z_p.max_value() ;
        record_max = sw_y_scroll = 0 ;
        record_cnt=record_start_cnt = 1 ;
        sw_set_input_b=false ;
        sw_set_key_input_b=false ;
        page_now=0 ;
        page_max=0 ;
        line_now=1 ;
        // Screen limits start at z_p.Y_MAX and z_p.X_MAX and change during FORM layout through
        // form_width_v and form_high_v.
        form_y_max=line_max = z_p.Y_MAX;
        scroll_cnt_max=form_right_max=form_x_max=column_max = z_p.X_MAX;
        program_s="" ;
        w_data_dummy_s_n.s="" ;
        wmi_s="" ;
        drive_free_s="" ;
        drive_type_s="" ;
        code39_s="" ;
        digit11_s="" ;
        jan_s="" ;
        full_size_s="" ;
        page_s="" ;
        // -1 means no later program was selected; the end step overwrites it when the program list
        // holds programs not yet reached.
        z_p.sw_program=-1 ;
        int pos_end=0,brace_pos=0,pos_save=0;
        string key_mark_s="",input_mark_s="",title_text_s="";
        // data_no walks da_data_a while FORM markers are matched; index 0 is the _START slot, so
        // matching begins at 1.
        int data_no=0,set_no,form_pos=0,mark_pos=0,title_len=0;
        int set_col=1;
        int set_line=4;
        // These first-flags make the first CHECK, CHECK2, TITLE or MESSAGE line of a section
        // replace the stored text, while later lines append to it.
        int check_first=0;
        int check2_first=0;
        int title_first=0;
        int message_first=0;
        sw_resize_b=false ;
        sw_form=0 ;
        sw_caret_keep=0 ;
        // -1 until a FORM0 line or the first FORM marker sets which template line starts the
        // repeated record block; lines before it are drawn once as a header.
        form_occurs_start = -1 ;
        data_start = 1 ;
        set_start = 0 ;
        // Kinds 'M' and 'T' start with program_s "NOT" and program_no 1, so their commands are
        // active without a PROGRAM line; other kinds start with program_s empty, which makes most
        // commands skip until PROGRAM= selects a section.
        if (z_p.e3c_b(z_mt_p.program_c, 'M', 'T')) {
            program_no = 1 ;
            program_s = "NOT" ;
        }
        else {
            program_no = 0 ;
        }
        // A time job also takes the default permission and part and opens the BEGIN section of
        // da_etc_a, so '=' continuation lines have a target at once.
        if ('T' == z_mt_p.program_c) {
            job_permission_default_s = z_p.menu_permission_s;
            job_permission_s = job_permission_default_s;
            sql_permission_s = job_permission_default_s;
            job_part_s = z_p.part_s;
            sw_data = SW_ETC_9;
            da_work_section_p = z_p.at_da(da_etc_a, BEGIN_0);
            da_work_data_p = da_work_section_p;
            program_s = "NOT";
        }
        // 0 enters at the read block on the first pass.
        int step = 0;
        while (true) {
          z_p.t_v(z_p.PR2, "pr/fetch_b(for sw=" + z_p.to_i_s(step));
          // Read block: program_cnt is the index of the current triple's first slot.
          if (st_read >= step) {
            bar_sw = 0;
            // The script ends only when no COPY is active and program_cnt has reached
            // z_p.program_a_max; a pending join is flushed first and the line state cleared so the
            // end step and the error report see no current line.
            if (0 == z_p.count_i_i(i_copy_end_a) && program_cnt >= z_p.program_a_max) {
              if (!z_p.e2s_b(join_cmd_s, "")) {
                s_join_after_v();
              }
              z_p.prog_s_n.s = "";
              seq_s = "";
              file_no_s = "";
              step = st_end;
              continue;
            }
            // Past the stored triples but inside a COPY: st_next advances and lets the copy-end
            // step return to the saved position.
            if (program_cnt >= z_p.count_s_i(z_p.s_program_a)) {
              step = st_next;
              continue;
            }
            file_no_s = z_p.at_s(z_p.s_program_a,program_cnt);
            seq_s=z_p.trim_s(z_p.at_s(z_p.s_program_a,program_cnt + 1));
            z_p.prog_s_n.s=z_p.trim_s(z_p.at_s(z_p.s_program_a,program_cnt + 2));
            // Repeat placeholders: inside a REPEAT0 loop "$$", "$-" and "$+" become its counter,
            // one less and one more; otherwise a REPEAT2 counter supplies them. "##", "#-" and
            // "#+" use the REPEAT counter, so with repeat_cnt 3 the text "A##B#-" reads "A3B2".
            if (0 != repeat0_cnt) {
              z_p.prog_s_n.s=z_p.replace_s_s(z_p.replace_s_s(z_p.replace_s_s(z_p.prog_s_n.s,"$$",z_p.to_i_s(repeat0_cnt)),"$-",z_p.to_i_s(repeat0_cnt - 1)),"$+",z_p.to_i_s(repeat0_cnt + 1));
            }
            else if (0 != repeat2_cnt) {
              z_p.prog_s_n.s=z_p.replace_s_s(z_p.replace_s_s(z_p.replace_s_s(z_p.prog_s_n.s,"$$",z_p.to_i_s(repeat2_cnt)),"$-",z_p.to_i_s(repeat2_cnt - 1)),"$+",z_p.to_i_s(repeat2_cnt + 1));
            }
            if (0 != repeat_cnt) {
              z_p.prog_s_n.s=z_p.replace_s_s(z_p.replace_s_s(z_p.replace_s_s(z_p.prog_s_n.s,"##",z_p.to_i_s(repeat_cnt)),"#-",z_p.to_i_s(repeat_cnt - 1)),"#+",z_p.to_i_s(repeat_cnt + 1));
            }
            // Parsing of each line starts at position 0; the helpers below move z_p.prog_n.i
            // forward as they consume text.
            z_p.prog_n.i=0;
          }
          // Parse block: comment markers and '=' continuation lines are handled before conditions
          // or commands.
          if (st_parse >= step) {
            // A leading '*' marks a comment line.
            if (z_p.prog_left_b("*")) {
              step = st_next;
              continue;
            }
            // Comment regions: COMMENT_END closes both kinds, COMMENT2_END only the second.
            if (z_p.prog_left_b("COMMENT_BEGIN")) {
              sw_comment = 1 ;
              step = st_next;
              continue;
            }
            if (z_p.prog_left_b("COMMENT2_BEGIN")) {
              sw_comment2 = 1 ;
              step = st_next;
              continue;
            }
            if (z_p.prog_left_b("COMMENT_END")) {
              sw_comment = 0 ;
              sw_comment2 = 0 ;
              step = st_next;
              continue;
            }
            if (z_p.prog_left_b("COMMENT2_END")) {
              sw_comment2 = 0 ;
              step = st_next;
              continue;
            }
            // Inside a comment region the line still goes through condition evaluation, so a
            // condition may guard a comment marker; anything that reaches a command is dropped by
            // the st_next test at the end of the condition block.
            if (1 == sw_comment || 1 == sw_comment2) {
              step = st_cond;
              continue;
            }
            // A line starting with '=' continues the current section: its rest plus a newline goes
            // to section2_s of da_work_section_p. Outside a program it is ignored; before any
            // section command it is an error.
            if (z_p.prog_left_b("=")) {
              if (z_p.e2s_b(program_s, "")) {
                step = st_next;
                continue;
              }
              if (SW_NON_0 == sw_data) {
                z_p.err_s = "not after (DATA=,SET=,SQL=,START,STOP_BEFORE,STOP_AFTER,BEGIN_END,END)";
                step = st_error;
                break;
              }
              da_work_section_p.section2_s += z_p.substring2_s(z_p.prog_s_n.s,z_p.prog_n.i) + z_p.new_line_s();
              // In a BEGIN_END section the same text is also added to the END section.
              if (SW_BEGIN_END_8 == sw_data) {
                z_p.at_da(da_etc_a,END_3).section2_s += z_p.substring2_s(z_p.prog_s_n.s,z_p.prog_n.i) + z_p.new_line_s();
              }
              step = st_next;
              continue;
            }
          }
          // Condition block: a line may start with one or more conditions, each sending control to
          // the true or false state, which decides whether the rest of the line is parsed.
          if (st_cond >= step) {
            // '%NAME' followed by a sign character from PM_S tests switch NAME in z_p.da_sw_a. A
            // stored '-' stays '-'; any other stored value or a missing switch counts as '+'. The
            // condition holds when the written sign equals that value, so '%DEBUG-' is true only
            // when DEBUG was set to '-'.
            if (z_p.prog_left_b("%")) {
              i = z_p.index3sc_i(z_p.prog_s_n.s,PM_S,z_p.prog_n.i);
              // No sign found, or a sign directly after '%' with no name, is an error.
              if (z_p.e3i_b(i,-1,z_p.prog_n.i)) {
                step = st_error;
                break;
              }
              work_s = z_p.substring3_s(z_p.prog_s_n.s,z_p.prog_n.i,i - z_p.prog_n.i);
              if (z_mt_p.get_name_b(z_p.da_sw_a, work_s)) {
                work_s=z_mt_p.get_name_data_n.data_s;
                if (!z_p.e2s_b(work_s,"-")) {
                  work_s = "+";
                }
              }
              else {
                work_s = "+";
              }
              // Skip past the sign so parsing resumes after the condition.
              z_p.prog_n.i=i + 1;
              if (z_p.at_s_c(z_p.prog_s_n.s,i) == z_p.at_s_c(work_s,0)) {
                step=st_cond_true;
              }
              else {
                step=st_cond_false;
              }
            }
            else {
              // A run of digits is passed to sw_check_i with repeat_cnt formatted to the same
              // width; a result of 2 means true, 1 false, and any other value lets the next kind
              // of check run.
              i = z_p.prog_n.i;
              for (; z_p.length(z_p.prog_s_n.s) > i && ('0' <= z_p.at_s_c(z_p.prog_s_n.s,i) && '9' >= z_p.at_s_c(z_p.prog_s_n.s,i)); i++) {
              }
              if (i != z_p.prog_n.i) {
                if (2 == (i = sw_check_i(i - z_p.prog_n.i,z_p.to2_i_s(repeat_cnt,i - z_p.prog_n.i),""))) {
                  step=st_cond_true;
                  continue;
                }
                else if (1 == i) {
                  step=st_cond_false;
                  continue;
                }
              }
              // '$' followed by digits does the same against the REPEAT0 counter while a REPEAT0
              // loop runs, otherwise against the REPEAT2 counter.
              if (z_p.prog_left_b("$")) {
                i = z_p.prog_n.i;
                for (; z_p.length(z_p.prog_s_n.s) > i && ('0' <= z_p.at_s_c(z_p.prog_s_n.s,i) && '9' >= z_p.at_s_c(z_p.prog_s_n.s,i)); i++) {
                }
                if (i != z_p.prog_n.i) {
                  if (0 != repeat0_cnt) {
                    if (2 == (i = sw_check_i(i - z_p.prog_n.i,z_p.to2_i_s(repeat0_cnt,i - z_p.prog_n.i),""))) {
                      step = st_cond_true;
                      continue;
                    }
                  }
                  else if (2 == (i = sw_check_i(i - z_p.prog_n.i,z_p.to2_i_s(repeat2_cnt,i - z_p.prog_n.i),""))) {
                    step = st_cond_true;
                    continue;
                  }
                  if (1 == i) {
                    step = st_cond_false;
                    continue;
                  }
                }
              }
              // Fixed condition kinds tried in order: 1 with z_p.os_c and z_p.db_c, 2 with the
              // language, 3, 5 and 6 with program_s, 4 with the test flag, 10 and 11 with the menu
              // kind behind a MENU_ prefix. The first kind that sw_check_i answers with 2 or 1
              // decides the branch.
              if (2 == (i = sw_check_i(1,z_p.to_c_s(z_p.os_c),z_p.to_c_s(z_p.db_c)))) {
                step = st_cond_true;
              }
              else if (1 == i) {
                step = st_cond_false;
              }
              else if (2 == (i = sw_check_i(2,z_p.lang_s,""))) {
                step = st_cond_true;
              }
              else if (1 == i) {
                step = st_cond_false;
              }
              else if (2 == (i = sw_check_i(3,program_s,""))) {
                step = st_cond_true;
              }
              else if (1 == i) {
                step = st_cond_false;
              }
              else if (2 == (i = sw_check_i(4,z_p.test_s,""))) {
                step = st_cond_true;
              }
              else if (1 == i) {
                step = st_cond_false;
              }
              else if (2 == (i = sw_check_i(5,program_s,""))) {
                step = st_cond_true;
              }
              else if (1 == i) {
                step = st_cond_false;
              }
              else if (2 == (i = sw_check_i(6,program_s,""))) {
                step = st_cond_true;
              }
              else if (1 == i) {
                step = st_cond_false;
              }
              else if (2 == (i = sw_check_i(10,"MENU_" + z_p.menu_kind_s,""))) {
                step = st_cond_true;
              }
              else if (1 == i) {
                step = st_cond_false;
              }
              else if (2 == (i = sw_check_i(11,"MENU_" + z_p.menu_kind_s,""))) {
                step = st_cond_true;
              }
              else if (1 == i) {
                step = st_cond_false;
              }
              else if (1 == sw_comment || 1 == sw_comment2 || 1 == bar_sw) {
                step=st_next;
              }
              else {
                step=st_command;
              }
            }
          }
          else if (st_cond_true >= step) {
            // True condition: a following '|' sets bar_sw to 2 so a later false condition in the
            // same chain does not drop the line. Spaces are skipped and the rest is parsed again,
            // possibly as another condition.
            if (z_p.prog_left_b("|")) {
              bar_sw = 2;
            }
            else {
              bar_sw=0;
            }
            while (z_p.prog_n.i < z_p.length(z_p.prog_s_n.s)) {
              if (' ' == z_p.at_s_c(z_p.prog_s_n.s,z_p.prog_n.i)) {
                z_p.prog_n.i++;
              }
              else {
                break;
              }
            }
            step=st_parse;
          }
          else if (st_cond_false >= step) {
            // False condition: a following '|' means another alternative comes, so parsing
            // continues with bar_sw 1 unless an earlier true set 2. With A false and B true, "A|B
            // CMD" runs CMD; with A true and B false it also runs CMD because bar_sw is 2; with
            // both false the line is dropped.
            if (z_p.prog_left_b("|")) {
              if (0 == bar_sw) {
                bar_sw=1;
              }
              while (z_p.prog_n.i < z_p.length(z_p.prog_s_n.s)) {
                if (' ' == z_p.at_s_c(z_p.prog_s_n.s,z_p.prog_n.i)) {
                  z_p.prog_n.i++;
                }
                else {
                  break;
                }
              }
              step = st_parse;
            }
            else if (2 == bar_sw) {
              bar_sw=0;
              step=st_parse;
            }
            else {
              step=st_next;
            }
          }
          else {
            // Command block, entered with step st_command or later.
            if (st_command >= step) {
              // Section keywords count only when the main program is IMENU and a program is
              // active; each points da_work_section_p and da_work_data_p at the section that later
              // '=' lines and section commands fill. BEGIN_END is tested before BEGIN and
              // STOP_AFTER before STOP, so the longer keyword is checked first.
              if (z_p.e2s_b(z_p.main_program_s,"IMENU") && !z_p.e2s_b(program_s,"")) {
                if (z_p.prog_left_b("START")) {
                  sw_data = SW_START_5;
                  da_work_section_p = z_p.at_da(da_data_a,START_0);
                  da_work_data_p = da_work_section_p;
                  step = st_next;
                  continue;
                }
                else if (z_p.prog_left_b("STOP_BEFORE")) {
                  sw_data = SW_ETC_9;
                  da_work_section_p = z_p.at_da(da_etc_a,STOP_BEFORE_1);
                  da_work_data_p = da_work_section_p;
                  step = st_next;
                  continue;
                }
                else if (z_p.prog_left_b("STOP_AFTER") || z_p.prog_left_b("STOP")) {
                  sw_data = SW_ETC_9;
                  da_work_section_p = z_p.at_da(da_etc_a,STOP_AFTER_2);
                  da_work_data_p = da_work_section_p;
                  step = st_next;
                  continue;
                }
                else if (z_p.prog_left_b("BEGIN_END")) {
                  sw_data = SW_BEGIN_END_8;
                  da_work_section_p = z_p.at_da(da_etc_a,BEGIN_0);
                  da_work_data_p = da_work_section_p;
                  step = st_next;
                  continue;
                }
                else if (z_p.prog_left_b("BEGIN")) {
                  sw_data = SW_ETC_9;
                  da_work_section_p = z_p.at_da(da_etc_a,BEGIN_0);
                  da_work_data_p = da_work_section_p;
                  step = st_next;
                  continue;
                }
                else if (z_p.prog_left_b("END")) {
                  sw_data = SW_ETC_9;
                  da_work_section_p = z_p.at_da(da_etc_a,END_3);
                  da_work_data_p = da_work_section_p;
                  step = st_next;
                  continue;
                }
                else if (z_p.prog_left_b("COLOR")) {
                  sw_data = SW_ETC_9;
                  da_work_section_p = z_p.at_da(da_etc_a,COLOR_5);
                  da_work_data_p = da_work_section_p;
                  step = st_next;
                  continue;
                }
              }
              // Any other command must be WORD=, the word becoming cmd_s. A line without '=' is
              // ignored outside a program and is a bad command inside one.
              bool word_b = z_p.prog_word_b(w_s_n,"=");
              cmd_s = w_s_n.s;
              if (!word_b) {
                if (z_p.e2s_b(program_s, "")) {
                  step=st_next;
                  continue;
                }
                step = st_bad_command;
                continue;
              }
              cmd_s=z_p.upper_s(cmd_s);
              // JOIN_KEY, JOIN_ON and JOIN_WHERE only extend a join opened by an INNER, LEFT,
              // RIGHT or FULL line (join_cmd_s set and not COMMA); they do not flush that join.
              if (z_p.e2s_b(cmd_s,"JOIN_KEY")) {
                if (z_p.e2s_b(program_s, "")) {
                  step=st_next;
                  continue;
                }
                if (z_p.e3s_b(join_cmd_s,"","COMMA")) {
                  z_p.err_s = "not after (INNER=,LEFT=,RIGHT=,FULL=)";
                  step = st_error;
                  break;
                }
                // Keys accumulate across lines; the comma-separated count may not exceed the key
                // columns collected from the index, so three keys against two columns is an error.
                join_key_s += z_p.trim_s(z_p.substring2_s(z_p.prog_s_n.s,z_p.prog_n.i));
                sx = z_p.split_sx(join_key_s,',');
                if (z_p.count_sx_i(sx) > z_p.count_s_i(s_join_key_my_a)) {
                  z_p.err_s = "over (index) (" + z_p.to_i_s(z_p.count_sx_i(sx)) + ">" + z_p.to_i_s(z_p.count_s_i(s_join_key_my_a)) + ")";
                  step = st_error;
                  break;
                }
                step = st_next;
                continue;
              }
              if (z_p.e3s_b(cmd_s,"JOIN_ON","JOIN_WHERE")) {
                if (z_p.e2s_b(program_s, "")) {
                  step=st_next;
                  continue;
                }
                if (z_p.e3s_b(join_cmd_s,"","COMMA")) {
                  z_p.err_s = "not after (INNER=,LEFT=,RIGHT=,FULL=)";
                  step = st_error;
                  break;
                }
                // ON and WHERE pieces are joined with newlines, the first added without one.
                join_on_s += (z_p.e2s_b(join_on_s, "") ? "" : z_p.new_line_s()) + z_p.substring2_s(z_p.prog_s_n.s,z_p.prog_n.i);
                step = st_next;
                continue;
              }
              // Any other command closes a pending join, so s_join_after_v runs before the next
              // command is handled.
              if (!z_p.e2s_b(join_cmd_s, "")) {
                s_join_after_v();
              }
              step = st_command;
              string command_s=cmd_s;
              // COPY=NAME replays the script range recorded for NAME. The range must already be in
              // s_name_a, or the name must start with '@', in which case it is loaded from the
              // database and cached.
              if (z_p.e2s_b(command_s, "COPY")) {
                if (!data_set_b(w_name_copy_s_n,2)) {
                  step = st_error;
                  break;
                }
                if (z_p.e2s_b(w_name_copy_s_n.s,"")) {
                  z_p.err_s = "COPY is null";
                  step = st_error;
                  break;
                }
                if (-1 == (i = z_p.index2as_i(s_name_a,w_name_copy_s_n.s))) {
                  // An '@' name is looked up first in z_p.s_copy_etc_name_a, so the database is
                  // queried only for names not yet cached.
                  if (z_p.starts_with_b(w_name_copy_s_n.s,"@")) {
                    if (-1 == (i = z_p.index2as_i(z_p.s_copy_etc_name_a,w_name_copy_s_n.s))) {
                      // Selects uncancelled rows of the ETC table keyed ZZZZZZ_COPY whose first 25
                      // characters of SYSTEM_KEY2, trimmed, equal the name without '@', with
                      // single quotes doubled. The three columns, the constant '9', the part of
                      // SYSTEM_KEY2 from position 26 for 5 and SYSTEM_ETC, line up with the
                      // file-number, sequence and text slots of a triple. A non-zero return or no
                      // rows is an error.
                      if (0 != z_mt_p.sql_n.sql_dbo_zzzz1("SELECT '9'," + z_mt_p.db_n.substr_s + "(SYSTEM_KEY2" + z_mt_p.db_n.from_s + "26" + z_mt_p.db_n.for_s + "5),SYSTEM_ETC FROM " + z_mt_p.sql_n.m_real_dbo_zzzzzz_s() + "_ETC_TABLE WHERE SYSTEM_KEY1='ZZZZZZ_COPY' AND " + ('F' == z_p.db_c ? "" : "R") + "TRIM(" + z_mt_p.db_n.substr_s + "(SYSTEM_KEY2" + z_mt_p.db_n.from_s + "1" + z_mt_p.db_n.for_s + "25))='" + z_p.replace_s_s(z_p.substring2_s(w_name_copy_s_n.s,1),"'","''") + "' AND Z_CANCEL=' ' ORDER BY 2")) {
                        z_p.err_s = "bad (program) ZZZZZZ_ETC_TABLE/ZZZZZZ_COPY(" + z_p.substring2_s(w_name_copy_s_n.s,1) + ")";
                        step = st_error;
                        break;
                      }
                      if (0 == z_p.count_s_i(z_mt_p.sql_n.s_sql_a)) {
                        z_p.err_s = "not found ZZZZZZ_ETC_TABLE/ZZZZZZ_COPY(" + z_p.substring2_s(w_name_copy_s_n.s,1) + ")";
                        step = st_error;
                        break;
                      }
                      // The rows are appended to z_p.s_program_a and their start and end indexes
                      // recorded beside the name, so the copy is read from the same triple list as
                      // the script.
                      z_p.add_s(z_p.s_copy_etc_name_a,w_name_copy_s_n.s);
                      z_p.add_i(z_p.i_copy_etc_start_a,z_p.count_s_i(z_p.s_program_a));
                      i = 0;
                      for (;i < z_p.count_s_i(z_mt_p.sql_n.s_sql_a);i++) {
                        z_p.add_s(z_p.s_program_a,z_p.at_s(z_mt_p.sql_n.s_sql_a,i));
                      }
                      z_p.clear_s_v(z_mt_p.sql_n.s_sql_a);
                      z_p.add_i(z_p.i_copy_etc_end_a,z_p.count_s_i(z_p.s_program_a));
                      i = z_p.count_i_i(z_p.i_copy_etc_end_a) - 1;
                    }
                    // The cached range is also registered as a name so the common path below can
                    // use index i.
                    z_p.add_s(s_name_a,z_p.at_s(z_p.s_copy_etc_name_a,i));
                    z_p.add_i(i_name_start_a,z_p.at_i(z_p.i_copy_etc_start_a,i));
                    z_p.add_i(i_name_end_a,z_p.at_i(z_p.i_copy_etc_end_a,i));
                    i = z_p.count_i_i(i_name_end_a) - 1;
                  }
                  else {
                    z_p.err_s = "not found (NAME? =" + w_name_copy_s_n.s + ")";
                    step = st_error;
                    break;
                  }
                }
                // An empty range makes COPY do nothing.
                if (z_p.at_i(i_name_end_a,i) <= z_p.at_i(i_name_start_a,i)) {
                  step=st_next;
                  continue;
                }
                // Push the return point (the triple after this COPY) and the range end, then jump
                // to the range start. The copy-end step pops both when program_cnt reaches the
                // end, so COPY may nest.
                z_p.add_i(i_copy_save_a,program_cnt + 3);
                z_p.add_i(i_copy_end_a,z_p.at_i(i_name_end_a,i));
                program_cnt=z_p.at_i(i_name_start_a,i);
                step=st_read;
                continue;
              }
              else if (z_p.e2s_b(command_s, "DICTIONARY")) {
                if (z_p.e2s_b(program_s, "")) {
                  step=st_next;
                  continue;
                }
                if (!data_set_b(w_s_n)) {
                  step = st_error;
                  break;
                }
                if (0 != z_mt_p.sql_n.set_dictionary_da_i(da_table_a,w_s_n.s,z_p.inp_out_s,job_permission_s)) {
                  step = st_error;
                  break;
                }
                step = st_next;
                continue;
              }
              else if (z_p.e4s_b(command_s,"FORM0","FORM","FORM1")) {
                if (z_p.e2s_b(program_s, "")) {
                  step=st_next;
                  continue;
                }
                if (z_p.e2s_b(command_s,"FORM0")) {
                  if ('T' == z_mt_p.program_c) {
                    z_p.err_s = "not use (time-job)";
                    step = st_error;
                    break;
                  }
                  if (-1 == form_occurs_start) {
                    form_occurs_start=z_p.count_s_i(s_form_a);
                  }
                }
                if ('T' == z_mt_p.program_c) {
                  z_p.err_s = "not use (time-job)";
                  step = st_error;
                  break;
                }
                z_p.add_s(s_form_a,z_p.substring2_s(z_p.prog_s_n.s,z_p.prog_n.i));
                sw_form = 1;
                step = st_next;
                continue;
              }
              else if (z_p.e2s_b(command_s,"FORM2")) {
                if (z_p.e2s_b(program_s, "")) {
                  step=st_next;
                  continue;
                }
                if ('T' == z_mt_p.program_c) {
                  z_p.err_s = "not use (time-job)";
                  step = st_error;
                  break;
                }
                // FORM2 appends to the last template line and is valid only right after a FORM
                // line not yet extended.
                if (1 != sw_form) {
                  z_p.err_s = "not after (FORM0=,FORM1=)";
                  step = st_error;
                  break;
                }
                z_p.set_s_v(s_form_a,z_p.count_s_i(s_form_a) - 1,z_p.at_s(s_form_a,z_p.count_s_i(s_form_a) - 1) + z_p.substring2_s(z_p.prog_s_n.s,z_p.prog_n.i));
                sw_form = 0;
                step = st_next;
                continue;
              }
              else if (z_p.e2s_b(command_s,"LINE")) {
                if (z_p.e2s_b(program_s, "")) {
                  step=st_next;
                  continue;
                }
                if ('T' == z_mt_p.program_c) {
                  z_p.err_s = "not use (time-job)";
                  step = st_error;
                  break;
                }
                if (!data_set_b(w_s_n,2)) {
                  step = st_error;
                  break;
                }
                // LINE= caps how many record blocks the repeated area shows; 0 leaves the
                // height-based count.
                line_default = z_p.to_int_check(w_s_n.s,'0',0,1);
                if(!z_p.return_b){
                  step = st_error;
                  break;
                }
                step = st_next;
                continue;
              }
              else if (z_p.e2s_b(command_s, "NAME")) {
                if (0 != name2_start) {
                  if (name2_start == program_cnt) {
                    z_p.err_s = "program is null(NAME2=" + w_name2_name_n.s + ")";
                    step = st_error;
                    break;
                  }
                  z_p.add_s(s_name_a,w_name2_name_n.s);
                  z_p.add_i(i_name_start_a,name2_start);
                  z_p.add_i(i_name_end_a,program_cnt);
                  name2_start=0;
                }
                if (0 != name_start) {
                  if (name_start == program_cnt) {
                    z_p.err_s = "program is null(NAME=" + w_name_name_n.s + ")";
                    step = st_error;
                    break;
                  }
                  z_p.add_s(s_name_a,w_name_name_n.s);
                  z_p.add_i(i_name_start_a,name_start);
                  z_p.add_i(i_name_end_a,program_cnt);
                  name_start=0;
                }
                if (!data_set_b(w_name_name_n,1)) {
                  step = st_error;
                  break;
                }
                if (-1 != z_p.index2as_i(s_name_a,w_name_name_n.s)) {
                  z_p.err_s = "same (NAME) (NAME?=" + w_name_name_n.s + ")";
                  step = st_error;
                  break;
                }
                // An empty NAME= only closes the previous ranges.
                if (!z_p.e2s_b(w_name_name_n.s, "")) {
                  name_start = program_cnt + 3;
                }
                step = st_next;
                continue;
              }
              else if (z_p.e2s_b(command_s, "NAME2")) {
                if (z_p.count_i_i(i_copy_save_a) > 0) {
                  step=st_next;
                  continue;
                }
                if (0 != name2_start) {
                  if (name2_start == program_cnt) {
                    z_p.err_s = "program is null(NAME2=" + w_name2_name_n.s + ")";
                    step = st_error;
                    break;
                  }
                  z_p.add_s(s_name_a,w_name2_name_n.s);
                  z_p.add_i(i_name_start_a,name2_start);
                  z_p.add_i(i_name_end_a,program_cnt);
                  name2_start=0;
                }
                if (!data_set_b(w_name2_name_n,1)) {
                  step = st_error;
                  break;
                }
                if (-1 != z_p.index2as_i(s_name_a,w_name2_name_n.s) || !z_p.e2s_b(w_name2_name_n.s,"") && z_p.e2s_b(w_name_name_n.s,w_name2_name_n.s)) {
                  z_p.err_s = "find (same name) (NAME?=" + w_name2_name_n.s + ")";
                  step = st_error;
                  break;
                }
                if (!z_p.e2s_b(w_name2_name_n.s, "")) {
                  name2_start = program_cnt + 3;
                }
                step=st_next;
                continue;
              }
              else if (z_p.e2s_b(command_s,"JOB_PART")) {
                if (z_p.e2s_b(program_s, "")) {
                  step=st_next;
                  continue;
                }
                if ('M' == z_mt_p.program_c) {
                  z_p.err_s = "not use (i?_menu.txt)";
                  step = st_error;
                  break;
                }
                if ('T' == z_mt_p.program_c) {
                  z_p.err_s = "not use (time-job)";
                  step = st_error;
                  break;
                }
                if (!data_set_b(w_s_n,2)) {
                  step = st_error;
                  break;
                }
                if (!z_mt_p.check_part_b(w_s_n.s,cmd_s + "=")) {
                  step = st_error;
                  break;
                }
                job_part_s=w_s_n.s;
                step = st_next;
                continue;
              }
              else if (z_p.e3s_b(command_s,"PERMISSION","JOB_PERMISSION")) {
                if (z_p.e2s_b(program_s, "")) {
                  step=st_next;
                  continue;
                }
                if ('M' == z_mt_p.program_c) {
                  z_p.err_s = "not use (i?_menu.txt)";
                  step = st_error;
                  break;
                }
                if ('T' == z_mt_p.program_c) {
                  z_p.err_s = "not use (time-job)";
                  step = st_error;
                  break;
                }
                if (!data_set_b(w_s_n,2)) {
                  step = st_error;
                  break;
                }
                if (!z_mt_p.check_permission_b(w_s_n.s,cmd_s + "=")) {
                  step = st_error;
                  break;
                }
                // One permission value sets the default, job and SQL permissions together.
                job_permission_default_s=w_s_n.s;
                job_permission_s=w_s_n.s;
                sql_permission_s=w_s_n.s;
                step = st_next;
                continue;
              }
              else if (z_p.e2s_b(command_s, "FROM")) {
                if ('M' == z_mt_p.program_c) {
                  z_p.err_s = "not use (i?_menu.txt)";
                  step = st_error;
                  break;
                }
                if ('J' == z_mt_p.program_c) {
                  z_p.err_s = "not use (MENU)";
                  step = st_error;
                  break;
                }
                if (0 < z_p.count_s_i(s_keep_alias_a)) {
                  z_p.err_s = "only one (FROM)";
                  step = st_error;
                  break;
                }
                sx=z_p.split_sx(z_p.substring2_s(z_p.prog_s_n.s,z_p.prog_n.i),',');
                if (1 < z_p.count_sx_i(sx)) {
                  table_alias_s = z_mt_p.alias_s(z_p.trim_s(sx[0]));
                  table_s = z_p.trim_s(sx[1]);
                  if(!set_table_b()){
                    step = st_error;
                    break;
                  }
                }
                step = st_next;
                continue;
              }
              else if (z_p.e2s_b(command_s, "PROGRAM")) {
                if ('M' == z_mt_p.program_c) {
                  z_p.err_s = "not use (i?_menu.txt)";
                  step = st_error;
                  break;
                }
                if ('T' == z_mt_p.program_c) {
                  z_p.err_s = "not use (time-job)";
                  step = st_error;
                  break;
                }
                if (program_no == z_p.count_pr_i(z_mt_p.program_list_n.pr_a)) {
                  sw_program_next = 1;
                  step = st_end;
                  continue;
                }
                program_no++;
                if (program_no < z_p.count_pr_i(z_mt_p.program_list_n.pr_a)) {
                  step=st_next;
                  continue;
                }
                // The chosen program restarts from the default permission and part and takes its
                // kind from the first field: empty uses z_p.menu_kind_s, anything but OUTPUT,
                // INPUT or NOT becomes NOT.
                job_permission_default_s = z_p.menu_permission_s;
                job_permission_s = job_permission_default_s;
                sql_permission_s = job_permission_default_s;
                job_part_s = z_p.part_s;
                sx = z_p.split_sx(z_p.substring2_s(z_p.prog_s_n.s,z_p.prog_n.i),',');
                program_s = z_p.upper_s(z_p.trim_s(sx[0]));
                if (z_p.e2s_b(program_s, "")) {
                  program_s = z_p.menu_kind_s;
                }
                if (!z_p.e4s_b(program_s, "OUTPUT", "INPUT", "NOT")) {
                  program_s = "NOT";
                }
                if (z_p.e2s_b(program_s, "INPUT")) {
                  data_start=0;
                }
                sw_data = SW_ETC_9;
                da_work_section_p = z_p.at_da(da_etc_a,BEGIN_0) ;
                da_work_data_p = da_work_section_p;
                sel_s = z_p.inp_out_s;
                // Switch defaults: Z_CANCEL_SELECT is '-' and Z_CANCEL_WHERE '+' for OUTPUT, the
                // reverse otherwise, and each ZZZZZZ_SQL_ switch starts as '+'; '%' conditions
                // read these and PLUS/MINUS change them.
                z_mt_p.set_name_data_b(z_p.da_sw_a,"Z_CANCEL_SELECT",z_p.e2s_b(program_s, "OUTPUT") ? "-" : "+");
                z_mt_p.set_name_data_b(z_p.da_sw_a,"Z_CANCEL_WHERE",z_p.e2s_b(program_s, "OUTPUT") ? "+" : "-");
                z_mt_p.set_name_data_b(z_p.da_sw_a,"ZZZZZZ_SQL_SELECT","+");
                z_mt_p.set_name_data_b(z_p.da_sw_a,"ZZZZZZ_SQL_FROM","+");
                z_mt_p.set_name_data_b(z_p.da_sw_a,"ZZZZZZ_SQL_LEFT","+");
                z_mt_p.set_name_data_b(z_p.da_sw_a,"ZZZZZZ_SQL_WHERE","+");
                z_mt_p.set_name_data_b(z_p.da_sw_a,"ZZZZZZ_SQL_GROUP","+");
                z_mt_p.set_name_data_b(z_p.da_sw_a,"ZZZZZZ_SQL_HAVING","+");
                z_mt_p.set_name_data_b(z_p.da_sw_a,"ZZZZZZ_SQL_ORDER","+");
                // Optional second and third fields give the table alias and table, as with FROM.
                if (2 < z_p.count_sx_i(sx)) {
                  table_alias_s = z_mt_p.alias_s(z_p.trim_s(sx[1]));
                  table_s = z_p.trim_s(sx[2]);
                  if (!set_table_b()) {
                    step = st_error;
                    break;
                  }
                }
                step = st_next;
                continue;
              }
              else if (z_p.e2s_b(command_s, "REPEAT")) {
                if (repeat2_cnt < repeat2_max) {
                  step=st_repeat2;
                  continue;
                }
                repeat2_cnt=repeat2_max=repeat2_start=0 ;
                if (repeat_cnt < repeat_max) {
                  step=st_repeat;
                  continue;
                }
                repeat_cnt=repeat_max=repeat_start=0 ;
                if (!repeat_set_b()) {
                  step = st_error;
                  break;
                }
                if (repeat_set_max >= repeat_set_cnt) {
                  repeat_max=repeat_set_max;
                  repeat_cnt=repeat_set_cnt;
                  // The body starts at the triple after this line; with count 1 and maximum 3 it
                  // runs for counts 1, 2 and 3 before the closing line falls through.
                  repeat_start=program_cnt + 3;
                }
                step = st_next;
                continue;
              }
              else if (z_p.e2s_b(command_s, "REPEAT0")) {
                if (repeat2_cnt < repeat2_max) {
                  step=st_repeat2;
                  continue;
                }
                repeat2_cnt=repeat2_max=repeat2_start=0 ;
                if(repeat_cnt < repeat_max){
                  step=st_repeat;
                  continue;
                }
                repeat_cnt=repeat_max=repeat_start=0 ;
                if(repeat0_cnt < repeat0_max){
                  step=st_repeat0;
                  continue;
                }
                repeat0_cnt=repeat0_max=repeat0_start=0 ;
                if (!repeat_set_b()) {
                  step = st_error;
                  break;
                }
                if (repeat_set_max >= repeat_set_cnt) {
                  repeat0_max=repeat_set_max;
                  repeat0_cnt=repeat_set_cnt;
                  repeat0_start=program_cnt + 3;
                }
                step = st_next;
                continue;
              }
              else if (z_p.e2s_b(command_s,"REPEAT2")) {
                if (repeat2_cnt < repeat2_max) {
                  step=st_repeat2;
                  continue;
                }
                repeat2_cnt=repeat2_max=repeat2_start=0 ;
                if ( ! repeat_set_b() ) {
                  step = st_error;
                  break;
                }
                if (repeat_set_max >= repeat_set_cnt) {
                  repeat2_max=repeat_set_max;
                  repeat2_cnt=repeat_set_cnt;
                  repeat2_start=program_cnt + 3;
                }
                step = st_next;
                continue;
              }
              else if (z_p.e10s_b(command_s,"FULL","FULL2","LEFT","LEFT2","RIGHT","RIGHT2","INNER2","INNER","COMMA") || z_p.e2s_b(command_s, "TABLE")) {
                if (!z_p.e2s_b(command_s, "TABLE")) {
                  if (z_p.e2s_b(program_s, "")) {
                    step=st_next;
                    continue;
                  }
                  join_cmd_s=cmd_s;
                  if (z_p.e2s_b(table_alias_s,"")) {
                    z_p.err_s = "not after(PROGRAM=...TABLE)";
                    step = st_error;
                    break;
                  }
                }
                if (z_p.e2s_b(program_s, "")) {
                  step=st_next;
                  continue;
                }
                sx=z_p.split_sx(z_p.substring2_s(z_p.prog_s_n.s,z_p.prog_n.i),',');
                if (2 > z_p.count_sx_i(sx)) {
                  z_p.err_s = "not found (,)";
                  step = st_error;
                  break;
                }
                // Aliases pass through z_mt_p.alias_s and must be unique among kept aliases; the
                // inner break leaves only the for, so the step test after it ends the command.
                w_s_n.s=z_mt_p.alias_s(z_p.trim_s(sx[0]));
                i=0;
                for (;i < z_p.count_s_i(s_keep_alias_a);i++) {
                  if (z_p.e2s_b(w_s_n.s,z_p.at_s(s_keep_alias_a,i))) {
                    z_p.err_s = "find (same alias name) \"&" + w_s_n.s + "\"";
                    step = st_error;
                    break;
                  }
                }
                if (st_error <= step) {
                  break;
                }
                z_p.add_s(s_keep_alias_a,w_s_n.s);
                z_p.add_s(s_keep_table_a,z_p.trim_s(sx[1]));
                // The table is registered under "&" plus the alias; a non-zero result is an error.
                if (0 != z_mt_p.sql_n.set_table_da_i(da_table_a,"&" + w_s_n.s,z_mt_p.edit_s(z_p.trim_s(sx[1])),z_p.inp_out_s,0)) {
                  step = st_error;
                  break;
                }
                // For a join the alias must also be new to s_join_alias_my_a. The other side
                // defaults to the first alias in that list, or must name one already in it.
                if (!z_p.e2s_b(join_cmd_s,"")) {
                  i=0;
                  for (;i < z_p.count_s_i(s_join_alias_my_a);i++) {
                    if (z_p.e2s_b(w_s_n.s,z_p.at_s(s_join_alias_my_a,i))) {
                      z_p.err_s = "find (same alias name) \"&" + w_s_n.s + "\"";
                      step = st_error;
                      break;
                    }
                  }
                  if (st_error <= step) {
                    break;
                  }
                  z_p.add_s(s_join_alias_my_a,w_s_n.s);
                  join_table_s = z_p.trim_s(sx[1]);
                  w_s_n.s = 2 < z_p.count_sx_i(sx) ? z_mt_p.alias_s(z_p.trim_s(sx[2])) : "";
                  if (z_p.e2s_b(w_s_n.s,"")) {
                    w_s_n.s=z_p.at_s(s_join_alias_my_a,0);
                  }
                  else {
                    i=0;
                    for (;i < z_p.count_s_i(s_join_alias_my_a);i++) {
                      if (z_p.e2s_b(w_s_n.s,z_p.at_s(s_join_alias_my_a,i))) {
                        break;
                      }
                    }
                    if (i == z_p.count_s_i(s_join_alias_my_a)) {
                      z_p.err_s = "not found (alias name) (&" + w_s_n.s + ") ";
                      step = st_error;
                      break;
                    }
                  }
                  z_p.add_s(s_join_alias_other_a,w_s_n.s);
                  // The fourth field picks index 0 to 9, empty or missing meaning 0; '*' or a
                  // COMMA join takes no keys. s_index_a is read in groups of three, first entry
                  // the index number and third a column, and each column of the chosen index
                  // becomes a key on both sides; no key at all is an error.
                  w_s_n.s = 3 < z_p.count_sx_i(sx) ? z_p.trim_s(sx[3]) : "0";
                  if ( ! z_p.e2s_b(w_s_n.s,"*") && ! z_p.e2s_b(join_cmd_s,"COMMA")) {
                    if (z_p.e2s_b(w_s_n.s,"")) {
                      w_s_n.s="0" ;
                    }
                    i=z_p.to_int_check(w_s_n.s,'+',0,0);
                    if (!z_p.return_b) {
                      z_p.err_s = "bad (index not plus) index2c_i(" + w_s_n.s + ")";
                      step = st_error;
                      break;
                    }
                    if(9 < i){
                      z_p.err_s = "over (index) (" + w_s_n.s + ">9)";
                      step = st_error;
                      break;
                    }
                    i=0;
                    for(;i < z_p.count_s_i(z_mt_p.sql_n.s_index_a);i+=3){
                      if (z_p.e2s_b(w_s_n.s, z_p.at_s(z_mt_p.sql_n.s_index_a, i))) {
                        z_p.add_s(s_join_key_my_a,z_p.at_s(z_mt_p.sql_n.s_index_a,i + 2));
                        z_p.add_s(s_join_key_other_a,z_p.at_s(z_mt_p.sql_n.s_index_a,i + 2));
                      }
                    }
                    if(0 == z_p.count_s_i(s_join_key_my_a)){
                      z_p.err_s = "not found (index) (" + w_s_n.s + ")";
                      step = st_error;
                      break;
                    }
                  }
                }
                step = st_next;
                continue;
              }
              else if (z_p.e2s_b(command_s,"MINUS")) {
                if (!data_set_b(w_s_n,2)) {
                  step = st_error;
                  break;
                }
                w_s_n.s=z_mt_p.space_cut_s(w_s_n.s);
                if (z_p.length(w_s_n.s) < 2 || '%' != z_p.at_s_c(w_s_n.s,0)) {
                  step = st_error;
                  break;
                }
                z_mt_p.set_name_data_b(z_p.da_sw_a,z_p.substring2_s(w_s_n.s,1),"-");
                step = st_next;
                continue;
              }
              else if (z_p.e2s_b(command_s,"PLUS")) {
                if (!data_set_b(w_s_n,2)) {
                  step = st_error;
                  break;
                }
                w_s_n.s=z_mt_p.space_cut_s(w_s_n.s);
                if (z_p.length(w_s_n.s) < 2 || '%' != z_p.at_s_c(w_s_n.s,0)) {
                  step = st_error;
                  break;
                }
                z_mt_p.set_name_data_b(z_p.da_sw_a,z_p.substring2_s(w_s_n.s,1),"+");
                step = st_next;
                continue;
              }
              else {
                // The remaining commands need an active program.
                if (z_p.e2s_b(program_s,"")) {
                  step=st_next;
                  continue;
                }
                // WORK= parses a field like DATA= but into da_work_a and keeps da_work_section_p,
                // so section commands still reach the enclosing DATA or SET; sw_data is restored
                // at the field's end.
                if (z_p.e2s_b(command_s,"WORK")) {
                  sw_data_save = sw_data;
                  sw_data = SW_WORK_3;
                  da_work_data_p = z_p.add_da(da_work_a,new ii_data_l(z_p));
                  step = st_data_head;
                }
                else if (z_p.e3s_b(command_s,"CHECK","CHECK1")) {
                  if ('T' == z_mt_p.program_c) {
                    z_p.err_s = "not use (time-job)";
                    step = st_error;
                    break;
                  }
                  // CHECK, CHECK2, CLICK, INPUT and TITLE need a DATA, SET or WORK section first.
                  if(!z_p.e4i_b(sw_data,SW_DATA_1,SW_SET_2,SW_WORK_3)){
                    z_p.err_s = "not after (DATA=,SET=)";
                    step = st_error;
                    break;
                  }
                  if (0 == check_first) {
                    check_first = 1;
                    da_work_section_p.check_s = "";
                  }
                  // In OUTPUT programs CHECK is kept only in SET sections. Storing CHECK clears
                  // check2_s and storing CHECK2 clears check_s, so the section keeps only the kind
                  // last written.
                  if(!z_p.e2s_b(program_s,"OUTPUT") || SW_SET_2 == sw_data){
                    da_work_section_p.check_s += z_p.substring2_s(z_p.prog_s_n.s,z_p.prog_n.i);
                    da_work_section_p.check2_s = "";
                  }
                  step = st_next;
                }
                else if (z_p.e2s_b(command_s, "CHECK2")) {
                  if ('T' == z_mt_p.program_c) {
                    z_p.err_s = "not use (time-job)";
                    step = st_error;
                    break;
                  }
                  if(!z_p.e4i_b(sw_data,SW_DATA_1,SW_SET_2,SW_WORK_3)){
                    z_p.err_s = "not after (DATA=,SET=)";
                    step = st_error;
                    break;
                  }
                  if (0 == check2_first) {
                    check2_first = 1;
                    da_work_section_p.check2_s = "";
                  }
                  if(!z_p.e2s_b(program_s,"OUTPUT") || SW_SET_2 == sw_data){
                    // CHECK2 pieces join with a newline once the text starts with "SELECT ", with
                    // nothing before the first piece or a piece starting with ',', and with a
                    // space otherwise; "SELECT A" then "FROM T" gives two lines.
                    da_work_section_p.check2_s += (z_p.starts_with_b(z_p.upper_s(da_work_section_p.check2_s),"SELECT ") ? z_p.new_line_s() : z_p.starts_with_b(z_p.substring2_s(z_p.prog_s_n.s,z_p.prog_n.i),",") || z_p.e2s_b(da_work_section_p.check2_s,"") ? "" : " ") + z_p.substring2_s(z_p.prog_s_n.s,z_p.prog_n.i);
                    da_work_section_p.check_s = "";
                  }
                  step = st_next;
                }
                else if (z_p.e2s_b(command_s, "CLICK")) {
                  if ('T' == z_mt_p.program_c) {
                    z_p.err_s = "not use (time-job)";
                    step = st_error;
                    break;
                  }
                  if(!z_p.e4i_b(sw_data,SW_DATA_1,SW_SET_2,SW_WORK_3)){
                    z_p.err_s = "not after (DATA=,SET=)";
                    step = st_error;
                    break;
                  }
                  da_work_section_p.click_s += z_p.substring2_s(z_p.prog_s_n.s,z_p.prog_n.i);
                  step = st_next;
                }
                else if (z_p.e2s_b(command_s, "DATA")) {
                  if ('T' == z_mt_p.program_c) {
                    z_p.err_s = "not use (time-job)";
                    step = st_error;
                    break;
                  }
                  // DATA= and SET= add a new field to da_data_a or da_set_a and make it both the
                  // current section and the current field before the header is parsed.
                  sw_data = SW_DATA_1;
                  da_work_section_p = z_p.add_da(da_data_a,new ii_data_l(z_p));
                  da_work_data_p = da_work_section_p;
                  step = st_data_head;
                }
                else if (z_p.e2s_b(command_s,"INPUT")) {
                  if ('T' == z_mt_p.program_c) {
                    z_p.err_s = "not use (time-job)";
                    step = st_error;
                    break;
                  }
                  if(!z_p.e4i_b(sw_data,SW_DATA_1,SW_SET_2,SW_WORK_3)){
                    z_p.err_s = "not after (DATA=,SET=)";
                    step = st_error;
                    break;
                  }
                  da_work_section_p.input_s += z_p.substring2_s(z_p.prog_s_n.s,z_p.prog_n.i);
                  step = st_next;
                }
                else if (z_p.e2s_b(command_s, "SET")) {
                  if ('T' == z_mt_p.program_c) {
                    z_p.err_s = "not use (time-job)";
                    step = st_error;
                    break;
                  }
                  sw_data = SW_SET_2;
                  da_work_section_p = z_p.add_da(da_set_a,new ii_data_l(z_p));
                  da_work_data_p = da_work_section_p;
                  step = st_data_head;
                }
                else if (z_p.e2s_b(command_s, "SQL")) {
                  if ('M' == z_mt_p.program_c) {
                    z_p.err_s = "not use (i?_menu.txt)";
                    step = st_error;
                    break;
                  }
                  if ('T' == z_mt_p.program_c) {
                    z_p.err_s = "not use (time-job)";
                    step = st_error;
                    break;
                  }
                  // SQL= lines accumulate in sql_s with newlines and send continuation lines to
                  // the SQL section.
                  sql_s += z_p.substring2_s(z_p.prog_s_n.s,z_p.prog_n.i) + z_p.new_line_s();
                  sw_data = SW_ETC_9;
                  da_work_section_p = z_p.at_da(da_etc_a,SQL_4) ;
                  da_work_data_p = da_work_section_p;
                  step = st_next;
                }
                else if (z_p.e2s_b(command_s, "SQL_SELECT")) {
                  if ('M' == z_mt_p.program_c) {
                    z_p.err_s = "not use (i?_menu.txt)";
                    step = st_error;
                    break;
                  }
                  if ('T' == z_mt_p.program_c) {
                    z_p.err_s = "not use (time-job)";
                    step = st_error;
                    break;
                  }
                  sql_select_s += (z_p.e2s_b(sql_select_s, "") ? "" : z_p.new_line_s()) + z_p.substring2_s(z_p.prog_s_n.s,z_p.prog_n.i);
                  step = st_next;
                }
                else if (z_p.e2s_b(command_s, "CONTROL")) {
                  // CONTROL=: the line is edited, the value read up to a tab and split on commas;
                  // each name must be in CONTROL_SX and sets its CONTROL_IX flag to 1. SQL
                  // connection names also pass z_mt_p.menu_check_b and set sel_s to DBO, OUT or
                  // LOGIN, or sel_test_s to TEST.
                  z_mt_p.edit_b(z_p.prog_s_n,z_p.prog_s_n.s);
                  z_p.prog_word_b(w_s_n,"\t");
                  sx=z_p.split_sx(z_p.upper_s(w_s_n.s),',');
                  i=0;
                  for(;z_p.count_sx_i(sx) > i;i++){
                    if (!z_p.e2s_b(z_p.trim_s(sx[i]),"")) {
                      if (-1 == (j = z_p.index2sx_i(CONTROL_SX, z_p.trim_s(sx[i])))){
                        z_p.err_s = "bad (control) (" + z_p.trim_s(sx[i]) + ")";
                        step = st_error;
                        break;
                      }
                      CONTROL_IX[j]=1;
                      if(z_p.e7i_b(j,C_SQL_DBO_16,C_SQL_D_17,C_SQL_OUT_18,C_SQL_O_19,C_SQL_LOGIN_20,C_SQL_TEST_21)){
                        if (!z_mt_p.menu_check_b("CONTROL=" + z_p.trim_s(sx[i]))) {
                          step = st_error;
                          break;
                        }
                        if (z_p.e3i_b(j,C_SQL_DBO_16,C_SQL_D_17)) {
                          sel_s = "DBO";
                        }
                        else if(z_p.e3i_b(j,C_SQL_OUT_18,C_SQL_O_19)){
                          sel_s = "OUT";
                        }
                        else if(C_SQL_LOGIN_20 == j){
                          sel_s = "LOGIN";
                        }
                        else if(C_SQL_TEST_21 == j){
                          sel_test_s = "TEST";
                        }
                      }
                    }
                  }
                  // The inner break leaves only the for, so the failure is carried out here.
                  if (st_error <= step) {
                    break;
                  }
                  step = st_next;
                }
                else if (z_p.e2s_b(command_s, "MESSAGE")) {
                  if ('T' == z_mt_p.program_c) {
                    z_p.err_s = "not use (time-job)";
                    step = st_error;
                    break;
                  }
                  // MESSAGE is also allowed in the START section.
                  if(!z_p.e5i_b(sw_data,SW_DATA_1,SW_SET_2,SW_WORK_3,SW_START_5)){
                    z_p.err_s = "not after (DATA=,SET=,START)";
                    step = st_error;
                    break;
                  }
                  if (0 == message_first) {
                    message_first = 1;
                    da_work_section_p.message_s = "";
                  }
                  da_work_section_p.message_s += z_p.substring2_s(z_p.prog_s_n.s,z_p.prog_n.i);
                  step = st_next;
                }
                else if (z_p.e2s_b(command_s, "TITLE")) {
                  if ('T' == z_mt_p.program_c) {
                    z_p.err_s = "not use (time-job)";
                    step = st_error;
                    break;
                  }
                  if(!z_p.e4i_b(sw_data,SW_DATA_1,SW_SET_2,SW_WORK_3)){
                    z_p.err_s = "not after (DATA=,SET=)";
                    step = st_error;
                    break;
                  }
                  if (0 == title_first) {
                    title_first = 1;
                    da_work_section_p.title_s = "";
                  }
                  da_work_section_p.title_s += z_p.substring2_s(z_p.prog_s_n.s,z_p.prog_n.i);
                  // TITLE text accumulates, and the whole text is edited again on every line.
                  ii_zz_l title_n = new ii_zz_l();
                  title_n.s=da_work_section_p.title_s;
                  z_mt_p.edit_b(title_n,da_work_section_p.title_s);
                  da_work_section_p.title_s=title_n.s;
                  step = st_next;
                }
                else if (z_p.e2s_b(command_s,"SELECT")) {
                  if ('T' == z_mt_p.program_c) {
                    z_p.err_s = "not use (time-job)";
                    step = st_error;
                    break;
                  }
                  // SELECT is allowed only in DATA and SET sections; pieces are joined with
                  // newlines.
                  if(!z_p.e3i_b(sw_data,SW_DATA_1,SW_SET_2)){
                    z_p.err_s = "not after (DATA=,SET=)";
                    step = st_error;
                    break;
                  }
                  da_work_section_p.select_s += (z_p.e2s_b(da_work_section_p.select_s, "") ? "" : z_p.new_line_s()) + z_p.substring2_s(z_p.prog_s_n.s,z_p.prog_n.i);
                  step = st_next;
                }
              }
            }
            // An empty command word, or one failing the z_p.at_s_i test, is skipped; any other
            // word no branch accepted is an error.
            if (st_bad_command >= step) {
              if (z_p.e2s_b(cmd_s, "") || 0 < z_p.length(cmd_s) && 0 == z_p.at_s_i(cmd_s,0)) {
                step = st_next;
                continue;
              }
              z_p.err_s = "bad (command) (" + cmd_s + ")";
              step = st_error;
              break;
            }
            // Field header for DATA=, SET= and WORK=: marks, name, sizes and types, then optional
            // brace groups.
            if (st_data_head >= step) {
              // A new DATA or SET header in IMENU clears the first-flags so the next CHECK,
              // CHECK2, TITLE or MESSAGE replaces text; WORK keeps them.
              if (z_p.e2s_b(z_p.main_program_s, "IMENU") && !z_p.e2s_b(cmd_s,"WORK")) {
                message_first=title_first=check2_first=check_first=0;
              }
              int pos = 0;
              // Rewrite for a value taken from another field: after the keyword, skipping a
              // leading {...} group, find the first '=' and the '?' after it, then a DATA&, SET&,
              // DATA2& or SET2& reference ending at the next '?'. The referenced name is copied
              // before that '=' (before the '?' for the 2 forms). "DATA= $=?DATA&CODE?" becomes
              // "DATA= $CODE=?DATA&CODE?".
              if (-1 < (pos = z_p.index2s_i(z_p.prog_s_n.s,"DATA="))) {
                pos += 5;
              }
              else if (-1 < (pos = z_p.index2s_i(z_p.prog_s_n.s,"SET="))) {
                pos += 4;
              }
              else if (-1 < (pos = z_p.index2s_i(z_p.prog_s_n.s,"WORK="))) {
                pos += 5;
              }
              if (-1 < pos) {
                while (pos < z_p.length(z_p.prog_s_n.s)) {
                  if (' ' != z_p.at_s_c(z_p.prog_s_n.s,pos)) {
                    break;
                  }
                  pos++;
                }
                if ('{' != z_p.at_s_c(z_p.prog_s_n.s,pos) || -1 != (pos = z_p.index3s_i(z_p.prog_s_n.s,"}",pos))) {
                  if (-1 != (pos = z_p.index3s_i(z_p.prog_s_n.s,"=",pos))) {
                    int eq_pos = pos;
                    if (-1 != (pos = z_p.index3s_i(z_p.prog_s_n.s,"?",pos))) {
                      int q_pos = pos;
                      int kind = 0;
                      if(-1 < (pos=z_p.index3s_i(z_p.prog_s_n.s,"DATA&",q_pos))) {
                        pos += 5;
                      }
                      else if (-1 < (pos = z_p.index3s_i(z_p.prog_s_n.s, "SET&", q_pos))) {
                        pos += 4;
                      }
                      else if (-1 < (pos = z_p.index3s_i(z_p.prog_s_n.s, "DATA2&", q_pos))) {
                        pos += 6;
                        kind = 2;
                      }
                      else if(-1 < (pos=z_p.index3s_i(z_p.prog_s_n.s,"SET2&",q_pos))) {
                        pos += 5;
                        kind = 2;
                      }
                      if (-1 < pos) {
                        int amp_pos = pos;
                        if (-1 != (pos = z_p.index3s_i(z_p.prog_s_n.s,"?",pos))) {
                          int ins_pos = 0 == kind ? eq_pos : q_pos;
                          z_p.prog_s_n.s=z_p.substring3_s(z_p.prog_s_n.s,0,ins_pos) + z_p.substring3_s(z_p.prog_s_n.s,amp_pos,pos - amp_pos) + z_p.substring2_s(z_p.prog_s_n.s,ins_pos);
                        }
                      }
                    }
                  }
                }
              }
              // Without a leading {marks,alias,filler,color} group the mark list is empty.
              z_mt_p.edit_b(z_p.prog_s_n,z_p.prog_s_n.s);
              if (!z_p.prog_left_b("{")) {
                sx=z_p.split_sx("",',');
                step = st_data_mark;
                continue;
              }
              if (!z_p.prog_word_b(w_s_n,"}")) {
                step = st_error;
                break;
              }
              if(!z_mt_p.edit_b(w_s_n,w_s_n.s)){
                step = st_error;
                break;
              }
              sx=z_p.split_sx(w_s_n.s,',');
            }
            // Marks: spaces removed, each character fills one slot and a repeat is a bad mark. K
            // or * go to mark1; O, N, /, ! or # to mark2, O also setting color L; mark3 takes one
            // of < L I E A C D, '=' after nothing, '<' or '>', or '>' after nothing or '<'; G to
            // mark4; a digit 1-9 to mark5. "K<=2" gives K, "<=" and 2.
            if (st_data_mark >= step) {
              w_s_n.s=z_p.replace_s_s(z_p.upper_s(z_p.trim_s(sx[0]))," ","");
              if (!z_p.e2s_b(z_p.trim_s(sx[0]), "")) {
                i = 0;
                for (; z_p.length(w_s_n.s) > i; i++) {
                  if (z_p.e3c_b(z_p.at_s_c(w_s_n.s, i), 'K', '*')) {
                    if (' ' == da_work_data_p.mark1_c) {
                      da_work_data_p.mark1_c = z_p.at_s_c(w_s_n.s, i);
                    }
                    else {
                      step = st_bad_mark;
                      break;
                    }
                  }
                  else if (z_p.e6c_b(z_p.at_s_c(w_s_n.s, i), 'O', 'N', '/', '!', '#')) {
                    if (' ' == da_work_data_p.mark2_c) {
                      da_work_data_p.mark2_c = z_p.at_s_c(w_s_n.s, i);
                      if ('O' != z_p.at_s_c(w_s_n.s, i)) {
                        // Only 'O' changes the color; other mark2 characters go on to the next
                        // character.
                        continue;
                      }
                      da_work_data_p.org_color_v("L");
                    }
                    else {
                      step = st_bad_mark;
                      break;
                    }
                  }
                  else if ('=' == z_p.at_s_c(w_s_n.s, i)) {
                    if (z_p.e4s_b(da_work_data_p.mark3_s, "", "<", ">")) {
                      da_work_data_p.mark3_s += z_p.at_s_c(w_s_n.s, i);
                    }
                    else {
                      step = st_bad_mark;
                      break;
                    }
                  }
                  else if ('>' == z_p.at_s_c(w_s_n.s, i)) {
                    if (z_p.e3s_b(da_work_data_p.mark3_s, "", "<")) {
                      da_work_data_p.mark3_s += z_p.at_s_c(w_s_n.s, i);
                    }
                    else {
                      step = st_bad_mark;
                      break;
                    }
                  }
                  else if (z_p.e8c_b(z_p.at_s_c(w_s_n.s, i), '<', 'L', 'I', 'E', 'A', 'C', 'D')) {
                    if (z_p.e2s_b(da_work_data_p.mark3_s, "")) {
                      da_work_data_p.mark3_s += z_p.at_s_c(w_s_n.s, i);
                    }
                    else {
                      step = st_bad_mark;
                      break;
                    }
                  }
                  else if ('G' == z_p.at_s_c(w_s_n.s, i)) {
                    if (z_p.e2s_b(da_work_data_p.mark4_s, "")) {
                      da_work_data_p.mark4_s += z_p.at_s_c(w_s_n.s, i);
                    }
                    else {
                      step = st_bad_mark;
                      break;
                    }
                  }
                  else if ('1' <= z_p.at_s_c(w_s_n.s, i) && '9' >= z_p.at_s_c(w_s_n.s, i)) {
                    if (0 == da_work_data_p.mark5) {
                      da_work_data_p.mark5 = z_p.to_int_c_i(z_p.at_s_c(w_s_n.s, i));
                    }
                    else {
                      step = st_bad_mark;
                      break;
                    }
                  }
                  else {
                    step = st_bad_mark;
                    break;
                  }
                }
              }
              if (st_error <= step) {
                break;
              }
              // In an IMENU DATA section a key field not marked C, or any field marked A or D,
              // makes this field's index order_count.
              if (z_p.e2s_b(z_p.main_program_s, "IMENU") && SW_DATA_1 == sw_data) {
                if ('K' == da_work_data_p.mark1_c && !z_p.e2s_b(da_work_data_p.mark3_s,"C") || z_p.e3s_b(da_work_data_p.mark3_s,"A","D")) {
                  order_count = z_p.count_da_i(da_data_a) - 1;
                }
              }
              // Second, third and fourth entries: alias, filler (checked by to_int_check, else bad
              // filler) and original color.
              if (1 < z_p.count_sx_i(sx) && !z_p.e2s_b(z_p.trim_s(sx[1]), "")) {
                da_work_data_p.alias_s=z_p.trim_s(sx[1]);
              }
              if (2 < z_p.count_sx_i(sx) && !z_p.e2s_b(z_p.trim_s(sx[2]), "")) {
                da_work_data_p.filler = z_p.to_int_check(z_p.trim_s(sx[2]),'+',0,1);
                if(!z_p.return_b){
                  step = st_bad_filler;
                  break;
                }
              }
              if (3 < z_p.count_sx_i(sx) && !z_p.e2s_b(z_p.trim_s(sx[3]), "")) {
                da_work_data_p.org_color_v(z_p.trim_s(sx[3]));
              }
              // The field name is read up to the next '{', or is the rest of the line when none
              // follows.
              if (!z_p.prog_word_b(w_s_n,"{") && z_p.length(z_p.prog_s_n.s) > z_p.prog_n.i) {
                w_s_n.s=z_p.substring2_s(z_p.prog_s_n.s,z_p.prog_n.i);
                z_p.prog_n.i=z_p.length(z_p.prog_s_n.s) ;
              }
              w_s_n.s=z_p.upper_s(w_s_n.s);
              int name_started = 0;
              for (int name_pos = 0;name_pos < z_p.length(w_s_n.s);name_pos++) {
                // A name may not start with a digit or contain '-' anywhere; the error gives the
                // 1-based position, so "A-B" fails at [2].
                if (0 == name_started && '0' <= z_p.at_s_c(w_s_n.s, name_pos) && '9' >= z_p.at_s_c(w_s_n.s, name_pos) || '-' == z_p.at_s_c(w_s_n.s, name_pos)) {
                  z_p.err_s = "bad (data name) [" + z_p.to_i_s(name_pos + 1) + "]='" + z_p.to_c_s(z_p.at_s_c(w_s_n.s, name_pos)) + "'";
                  step = st_error;
                  break;
                }
                name_started = 1;
              }
              if (st_error <= step) {
                break;
              }
              // NAME=VALUE form: the part before '=' without a leading '$' becomes the name and
              // "SET{name=$value};" is added to BEGIN, a '$' before the value being dropped.
              // "X=$Y" and "$X=Y" both add "SET{X=$Y};" and leave the name X.
              for (int name_pos = 0;name_pos < z_p.length(w_s_n.s);name_pos++) {
                if ('=' == z_p.at_s_c(w_s_n.s, name_pos)) {
                  int name_start_pos = 0;
                  int name_len = name_pos;
                  if ('$' == z_p.at_s_c(w_s_n.s,0)) {
                    name_start_pos=1;
                    name_len=name_pos - 1;
                  }
                  name_pos++;
                  for(;name_pos < z_p.length(w_s_n.s);name_pos++){
                    if (' ' != z_p.at_s_c(w_s_n.s, name_pos)) {
                      break;
                    }
                  }
                  if('$' == z_p.at_s_c(w_s_n.s,name_pos)){
                    name_pos++;
                  }
                  z_p.at_da(da_etc_a,BEGIN_0).section1_s += "SET{" + z_p.substring3_s(w_s_n.s,name_start_pos,name_len) + "=$" + z_p.substring2_s(w_s_n.s,name_pos) + "};" ;
                  w_s_n.s=z_p.substring3_s(w_s_n.s,name_start_pos,name_len);
                  break;
                }
              }
              // Names starting with _, #, &, @, ! or ^ are refused.
              if (z_p.starts_with_b(w_s_n.s,"_") || z_p.starts_with_b(w_s_n.s,"#") || z_p.starts_with_b(w_s_n.s,"&") || z_p.starts_with_b(w_s_n.s,"@") || z_p.starts_with_b(w_s_n.s,"!") || z_p.starts_with_b(w_s_n.s,"^")) {
                z_p.err_s = "bad (data name _..,#..,&..,@..,!..,^..) (" + w_s_n.s + ") ";
                step = st_error;
                break;
              }
              // A '$' name takes its value through set_old_data_data_b; allowed for SET and WORK,
              // and for DATA only in NOT programs. A found name also adds "SET{name=$name};" to
              // BEGIN; a missing one is an error only when the program list holds more than one
              // program.
              if (z_p.starts_with_b(w_s_n.s, "$")) {
                w_s_n.s=z_p.trim_s(z_p.substring2_s(w_s_n.s,1));
                if (z_p.e2s_b(program_s, "NOT") && z_p.e2s_b(cmd_s, "DATA") || !z_p.e2s_b(cmd_s, "DATA")) {
                  bool old_found_b = set_old_data_data_b(w_s_n.s);
                  da_work_data_p.data_s = set_data_data_s;
                  if(!old_found_b){
                    if(1 < z_p.count_pr_i(z_mt_p.program_list_n.pr_a)){
                      step = st_bad_name;
                      break;
                    }
                  }
                  else {
                    z_p.at_da(da_etc_a,BEGIN_0).section1_s += "SET{" + w_s_n.s + "=$" + w_s_n.s + "};" ;
                  }
                }
                else {
                  step = st_bad_name;
                  break;
                }
              }
              if (z_p.e2s_b(w_s_n.s, "")) {
                z_p.err_s = "data name is null";
                step = st_error;
                break;
              }
              // Names must be unique; find_name_b reports an existing one.
              if(find_name_b(w_s_n.s)){
                z_p.err_s = "same (data name) \"" + w_s_n.s + "\"";
                step = st_error;
                break;
              }
              da_work_data_p.name_s=w_s_n.s;
              // The default title is the part of data_name_s after its first '_', or all of it
              // without one; CUST_NAME gives NAME.
              data_name_s=z_p.dot_string_s(da_work_data_p.name_s);
              i=z_p.index2c_i(data_name_s,'_');
              da_work_data_p.title_s=z_p.substring2_s(data_name_s,i + 1);
              // The size group follows: length1, length2, type1, type2, read up to '}' and edited.
              if (!z_p.prog_word_b(w_s_n,"}")) {
                step = st_error;
                break;
              }
              if(!z_mt_p.edit_b(w_s_n,w_s_n.s)){
                step = st_error;
                break;
              }
              sx=z_p.split_sx(w_s_n.s,',');
              i=0;
              // Entries starting with '$' are replaced by the value get_data_b finds; a failed
              // lookup is an error.
              for(;z_p.count_sx_i(sx) > i;i++){
                w_s_n.s=z_p.trim_s(sx[i]);
                if (!z_p.e2s_b(w_s_n.s, "") && '$' == z_p.at_s_c(w_s_n.s, 0)) {
                  ii_zz_l data_n = new ii_zz_l();
                  ii_zz_l data2_n = new ii_zz_l();
                  bool data_found_b = get_data_b(data_n,data2_n,w_s_n.s);
                  sx[i]=data_n.s;
                  if(!data_found_b){
                    step = st_error;
                    break;
                  }
                }
              }
              if (st_error <= step) {
                break;
              }
              // length1 is required; length2 is optional; both are checked by to_int_check.
              da_work_data_p.length1=z_p.to_int_check(z_p.trim_s(sx[0]),'+',0,1);
              if(!z_p.return_b){
                step = st_error;
                break;
              }
              if (1 < z_p.count_sx_i(sx)) {
                da_work_data_p.length2=z_p.to_int_check(z_p.trim_s(sx[1]),'+',0,1);
                if(!z_p.return_b){
                  step = st_error;
                  break;
                }
              }
              if (2 < z_p.count_sx_i(sx)) {
                // An empty type1 is stored as a space; a type1 of two or more characters may not
                // contain +, -, D, F, T or E.
                da_work_data_p.type1_s=z_p.e2s_b(z_p.trim_s(sx[2]),"") ? " " : z_p.trim_s(sx[2]);
                if (1 < z_p.length(da_work_data_p.type1_s)) {
                  if (-1 != z_p.index2c_i(da_work_data_p.type1_s,'+')) {
                    step = st_bad_type1;
                    break;
                  }
                  if (-1 != z_p.index2c_i(da_work_data_p.type1_s,'-')) {
                    step = st_bad_type1;
                    break;
                  }
                  if (-1 != z_p.index2c_i(da_work_data_p.type1_s,'D')) {
                    step = st_bad_type1;
                    break;
                  }
                  if (-1 != z_p.index2c_i(da_work_data_p.type1_s,'F')) {
                    step = st_bad_type1;
                    break;
                  }
                  if (-1 != z_p.index2c_i(da_work_data_p.type1_s,'T')) {
                    step = st_bad_type1;
                    break;
                  }
                  if (-1 != z_p.index2c_i(da_work_data_p.type1_s,'E')) {
                    step = st_bad_type1;
                    break;
                  }
                }
              }
              if (3 < z_p.count_sx_i(sx)) {
                w_s_n.s=z_p.upper_s(z_p.trim_s(sx[3]));
                if (!z_p.e2s_b(w_s_n.s, "")) {
                  // type2 for numeric types + and - must be C, Z or E; for other types I, L, K, X,
                  // *, # or R; empty leaves it unset.
                  if (z_p.e3s_b(da_work_data_p.type1_s,"+","-")) {
                    if (z_p.e4s_b(w_s_n.s, "C", "Z", "E")) {
                      da_work_data_p.type2_c = z_p.at_s_c(w_s_n.s, 0);
                    }
                    else {
                      step = st_bad_type2;
                      break;
                    }
                  }
                  else if(z_p.e8s_b(w_s_n.s,"I","L","K","X","*","#","R")){
                    da_work_data_p.type2_c = z_p.at_s_c(w_s_n.s, 0);
                  }
                  else {
                    step = st_bad_type2;
                    break;
                  }
                }
              }
              if ('K' == da_work_data_p.mark1_c) {
                z_p.t_v(z_p.PR2,"da_work_data_p.name_s=" + da_work_data_p.name_s);
              }
              // The first key field becomes foreign_s.
              if ('K' == da_work_data_p.mark1_c && z_p.e2s_b(foreign_s,"")) {
                foreign_s=da_work_data_p.name_s;
              }
              // A digit mark widens the field: length1 grows by mark5, and length0, the display
              // width, starts from it. A zero width skips the width rules and goes to the brace
              // groups.
              da_work_data_p.length1 += da_work_data_p.mark5;
              da_work_data_p.length0=da_work_data_p.length1 ;
              if (0 == da_work_data_p.length0) {
                step = st_data_brace;
                continue;
              }
              // Display width is capped at 80 unless mark2 is N.
              if ('N' != da_work_data_p.mark2_c && 80 < da_work_data_p.length1) {
                da_work_data_p.length0=80 ;
              }
              char type_c = z_p.at_s_c(da_work_data_p.type1_s,0);
              // Numeric width adds a column for a '-' sign, one for the decimal point, one
              // separator per three integer digits unless type2 is C or E, and one when all digits
              // are decimal. Length1 9, length2 2, type1 '-', type2 Z gives 9+1+1+(9-1-2)/3 = 13.
              if (z_p.e3c_b(type_c, '-', '+')) {
                if (z_p.e2c_b(type_c, '-')) {
                  da_work_data_p.length0 += 1;
                }
                if (0 < da_work_data_p.length2) {
                  da_work_data_p.length0 += 1;
                }
                if (!z_p.e3c_b(da_work_data_p.type2_c, 'C', 'E')) {
                  da_work_data_p.length0 += (da_work_data_p.length1 - 1 - da_work_data_p.length2) / 3;
                }
                if (da_work_data_p.length1 == da_work_data_p.length2) {
                  da_work_data_p.length0 += 1;
                }
              }
              else if (z_p.e2c_b(type_c, 'D')) {
                if (7 < da_work_data_p.length0 && 10 > da_work_data_p.length0) {
                  da_work_data_p.length0=10 ;
                }
              }
              else if (z_p.e3c_b(type_c, 'E', 'T')) {
                if (7 < da_work_data_p.length0 && 10 > da_work_data_p.length0) {
                  da_work_data_p.length0=10 ;
                }
                if (11 < da_work_data_p.length0 && 14 > da_work_data_p.length0) {
                  da_work_data_p.length0=16 ;
                }
                else if (13 < da_work_data_p.length0 && 17 > da_work_data_p.length0) {
                  da_work_data_p.length0=19 ;
                }
                else if (16 < da_work_data_p.length0 && 23 > da_work_data_p.length0) {
                  da_work_data_p.length0=23 ;
                }
              }
            }
            // Up to six single-brace groups follow in fixed order: check, check2, message,
            // dictionary check, dictionary table, dictionary left. A doubled '{{' at any point
            // starts section1 and the remaining groups are not read.
            if (st_data_brace >= step) {
              if (z_p.prog_left_b("{")) {
                // pos_save undoes the second '{' test when only one brace is present.
                pos_save = z_p.prog_n.i;
                if (z_p.prog_left_b("{")) {
                  step = st_section1;
                  continue;
                }
                z_p.prog_n.i=pos_save;
                if (z_p.prog_word_b(w_s_n,"}")) {
                  da_work_data_p.check_s = w_s_n.s;
                }
                else {
                  step = st_error;
                  break;
                }
              }
              if (z_p.prog_left_b("{")) {
                pos_save = z_p.prog_n.i;
                if (z_p.prog_left_b("{")) {
                  step = st_section1;
                  continue;
                }
                z_p.prog_n.i=pos_save;
                if (z_p.prog_word_b(w_s_n,"}")) {
                  da_work_data_p.check2_s = w_s_n.s;
                }
                else {
                  step = st_error;
                  break;
                }
              }
              if (z_p.prog_left_b("{")) {
                pos_save = z_p.prog_n.i;
                if (z_p.prog_left_b("{")) {
                  step = st_section1;
                  continue;
                }
                z_p.prog_n.i=pos_save;
                if (z_p.prog_word_b(w_s_n,"}")) {
                  da_work_data_p.message_s = w_s_n.s;
                }
                else {
                  step = st_error;
                  break;
                }
              }
              if (z_p.prog_left_b("{")) {
                pos_save = z_p.prog_n.i;
                if (z_p.prog_left_b("{")) {
                  step = st_section1;
                  continue;
                }
                z_p.prog_n.i=pos_save;
                if (z_p.prog_word_b(w_s_n,"}")) {
                  da_work_data_p.dictionary_check_s = w_s_n.s;
                }
                else {
                  step = st_error;
                  break;
                }
              }
              if (z_p.prog_left_b("{")) {
                pos_save = z_p.prog_n.i;
                if (z_p.prog_left_b("{")) {
                  step = st_section1;
                  continue;
                }
                z_p.prog_n.i=pos_save;
                if (z_p.prog_word_b(w_s_n,"}")) {
                  da_work_data_p.dictionary_table_s = w_s_n.s;
                }
                else {
                  step = st_error;
                  break;
                }
              }
              if (z_p.prog_left_b("{")) {
                pos_save = z_p.prog_n.i;
                if (z_p.prog_left_b("{")) {
                  step = st_section1;
                  continue;
                }
                z_p.prog_n.i=pos_save;
                if (z_p.prog_word_b(w_s_n,"}")) {
                  da_work_data_p.dictionary_left_s = w_s_n.s;
                }
                else {
                  step = st_error;
                  break;
                }
              }
              // After the groups '{{' still opens section1; otherwise the consumed text is
              // restored.
              pos_save = z_p.prog_n.i;
              if (z_p.prog_left_b("{") && z_p.prog_left_b("{")) {
                step = st_section1;
              }
              else {
                z_p.prog_n.i = pos_save;
                step = st_data_end;
              }
            }
            else {
              // section1 is the text from after '{{' to the closing '}}'. A single '}' inside is
              // allowed: prog_word_b reads to each '}' and the loop repeats until the next
              // character is another '}'; the text between is trimmed into section1_s.
              if (st_section1 >= step) {
                pos_save=z_p.prog_n.i;
              }
              if (st_section1_more >= step) {
                if (!z_p.prog_word_b(w_s_n,"}")) {
                  step = st_error;
                  break;
                }
                pos_end = z_p.prog_n.i;
                if (!z_p.prog_left_b("}")) {
                  step = st_section1_more;
                  continue;
                }
                da_work_data_p.section1_s = z_p.trim_s(z_p.substring3_s(z_p.prog_s_n.s,pos_save,pos_end - pos_save - 1));
              }
              // Field end: trailing text overrides the title.
              if(st_data_end >= step){
                if(z_p.length(z_p.prog_s_n.s) > z_p.prog_n.i){
                  da_work_data_p.title_s=z_p.substring2_s(z_p.prog_s_n.s,z_p.prog_n.i);
                }
                // Unmarked fields whose name starts with Z_ become '*' and, with blank mark2, 'O'.
                if (' ' == da_work_data_p.mark1_c && z_p.starts_with_b(data_name_s, "Z_")) {
                  da_work_data_p.mark1_c = '*';
                  if (' ' == da_work_data_p.mark2_c) {
                    da_work_data_p.mark2_c = 'O';
                  }
                }
                // Key fields outside WORK join program_name_key_s, and in DATA data_key_cnt
                // records the last such index; unmarked DATA fields join program_name_data_s and
                // turn a CONTROL_IX[C_3] of 2 into 0.
                if ('K' == da_work_data_p.mark1_c && !z_p.e2s_b(cmd_s, "WORK")) {
                  if(z_p.e2s_b(cmd_s, "DATA")){
                    data_key_cnt=z_p.count_da_i(da_data_a) - 1;
                  }
                  program_name_key_s=program_name_key_s + program_name_key_sep_s + data_name_s;
                  program_name_key_sep_s="," ;
                }
                else if(' ' == da_work_data_p.mark1_c && z_p.e2s_b(cmd_s, "DATA")){
                  program_name_data_s=program_name_data_s + program_name_data_sep_s + data_name_s;
                  program_name_data_sep_s="," ;
                  if(2 == CONTROL_IX[C_3]){
                    CONTROL_IX[C_3]=0 ;
                  }
                }
                // Each DATA field is appended to data_all_s and, through set_alias_column_name_s,
                // to data_all_sql_s.
                if(z_p.e2s_b(cmd_s, "DATA")){
                  data_all_s=data_all_s + (z_p.e2s_b(data_all_s, "") ? "" : ",") + da_work_data_p.name_s;
                  data_all_sql_s=data_all_sql_s + (z_p.e2s_b(data_all_sql_s, "") ? "" : ",") + z_mt_p.set_alias_column_name_s(da_work_data_p.name_s);
                }
                // Fields with input mark2 (blank, /, ! or #) move the last-input index of DATA or
                // SET to this field; the end step marks that field.
                if(z_p.e5c_b(da_work_data_p.mark2_c,' ','/','!','#')){
                  if(z_p.e2s_b(cmd_s, "DATA")){
                    data_input_end_cnt=z_p.count_da_i(da_data_a) - 1;
                  }
                  else if(z_p.e2s_b(cmd_s, "SET")){
                    set_input_end_cnt=z_p.count_da_i(da_set_a) - 1;
                  }
                }
                int clear_sw=0;
                // alias_s resolves the field's alias and fills the four w_ counters tested below.
                z_p.x_s=z_mt_p.alias_s(w_sya_n, w_at_n, w_ast_n, w_amp_n, da_work_data_p);
                ii_zz_l dict_table_n = new ii_zz_l();
                ii_zz_l table_n = new ii_zz_l();
                ii_zz_l table_data_n = new ii_zz_l();
                ii_zz_l table_data2_n = new ii_zz_l();
                // Dictionary fields (SECTION1, SECTION2, SELECT..., LISTBOX...): when the
                // dictionary table equals the program table and CONTROL_IX[C_SAME_13] is 0, or
                // w_amp_n.i is 0, section1, check and check2 are cleared. Otherwise the table
                // behind "&alias.TABLE" must equal the dictionary table.
                if (z_p.e3s_b(da_work_data_p.dictionary_check_s, "SECTION1", "SECTION2") || z_p.starts_with_b(da_work_data_p.dictionary_check_s, "SELECT") || z_p.starts_with_b(da_work_data_p.dictionary_check_s, "LISTBOX")) {
                  z_mt_p.edit_b(dict_table_n, da_work_data_p.dictionary_table_s);
                  z_mt_p.edit_b(table_n, table_s);
                  if (z_p.e2s_b(dict_table_n.s,table_n.s) && 0 == CONTROL_IX[C_SAME_13] || 0 == w_amp_n.i) {
                    clear_sw = 9;
                    da_work_data_p.section1_s ="" ;
                  }
                  else if (get_data_b(table_data_n, table_data2_n, "&" + z_p.x_s + ".TABLE")) {
                    z_mt_p.edit_b(table_n, table_data_n.s);
                    if (!z_p.e2s_b(dict_table_n.s, table_n.s)) {
                      z_p.err_s = "not e (table name) (&" + z_p.x_s + ")!='" + z_p.dot_string_s(dict_table_n.s) + "'";
                      step = st_error;
                      break;
                    }
                    // With w_ast_n.i or w_sya_n.i set or mark2 O/N, SELECT, LISTBOX and O/N fields
                    // lose section1, and a SECTION2 field keeps only the "SQL_SET{" head and the
                    // text from its first '}': "SQL_SET{A=1}X" becomes "SQL_SET{}X".
                    if (0 != w_ast_n.i || 0 != w_sya_n.i || z_p.e3c_b(da_work_data_p.mark2_c,'O','N')) {
                      if (z_p.starts_with_b(da_work_data_p.dictionary_check_s, "SELECT") || z_p.starts_with_b(da_work_data_p.dictionary_check_s, "LISTBOX") || z_p.e3c_b(da_work_data_p.mark2_c, 'O', 'N')) {
                        da_work_data_p.section1_s ="" ;
                      }
                      else if(z_p.e2s_b(da_work_data_p.dictionary_check_s, "SECTION2") && z_p.starts_with_b(da_work_data_p.section1_s, "SQL_SET{")){
                        if(7 < (brace_pos = z_p.index2c_i(da_work_data_p.section1_s,'}'))){
                          da_work_data_p.section1_s = z_p.substring3_s(da_work_data_p.section1_s,0,8) + z_p.substring2_s(da_work_data_p.section1_s,brace_pos);
                        }
                      }
                    }
                  }
                }
                else {
                  // Other fields: a check2 starting with SELECT is dropped, and a non-zero
                  // w_at_n.i clears check2, check and section1.
                  if (z_p.starts_with_b(z_p.trim_s(z_p.upper_s(da_work_data_p.check2_s)), "SELECT ")) {
                    da_work_data_p.check2_s = "";
                  }
                  if(0 != w_at_n.i){
                    da_work_data_p.check2_s=da_work_data_p.check_s=da_work_data_p.section1_s = "" ;
                  }
                }
                if (9 == clear_sw) {
                  da_work_data_p.section1_s=da_work_data_p.check2_s=da_work_data_p.check_s = "" ;
                }
                // WORK restores the section state saved when its header was read.
                if (z_p.e2s_b(cmd_s, "WORK")) {
                  sw_data = sw_data_save;
                }
              }
              // Advance one triple.
              if (st_next >= step) {
                program_cnt += 3;
              }
              // When the innermost COPY reaches its end index, return to its saved position and
              // pop it; the step stays st_copy_end so copies ending together unwind one after
              // another.
              if (st_copy_end >= step) {
                if (z_p.count_i_i(i_copy_end_a) > 0 && z_p.at_i(i_copy_end_a, z_p.count_i_i(i_copy_end_a) - 1) <= program_cnt) {
                  program_cnt=z_p.at_i(i_copy_save_a, z_p.count_i_i(i_copy_save_a) - 1);
                  z_p.remove_i_v(i_copy_end_a, z_p.count_i_i(i_copy_end_a) - 1);
                  z_p.remove_i_v(i_copy_save_a, z_p.count_i_i(i_copy_save_a) - 1);
                  step = st_copy_end;
                }
                else {
                  step = st_read;
                }
              }
              else if(st_repeat >= step){
                repeat_cnt++ ;
                program_cnt=repeat_start ;
                step = st_read;
              }
              else if(st_repeat0 >= step){
                repeat0_cnt++ ;
                program_cnt=repeat0_start;
                step = st_read;
              }
              else if (st_repeat2 >= step) {
                repeat2_cnt++ ;
                program_cnt=repeat2_start ;
                step = st_read;
              }
              else {
                // End of script: loops still open run out first, innermost first, before the
                // screen is built.
                if(st_end >= step){
                  if(repeat2_cnt < repeat2_max){
                    step = st_repeat2;
                    continue;
                  }
                  if (repeat_cnt < repeat_max) {
                    step = st_repeat;
                    continue;
                  }
                  if(repeat0_cnt < repeat0_max){
                    step = st_repeat0;
                    continue;
                  }
                  // ITIME stops here with the script parsed.
                  if (z_p.e2s_b(z_p.main_program_s, "ITIME")) {
                    return true;
                  }
                  // Listed programs not all reached: z_p.sw_program gets the last list index and
                  // the call ends.
                  if (program_no < z_p.count_pr_i(z_mt_p.program_list_n.pr_a)) {
                    z_p.sw_program = z_p.count_pr_i(z_mt_p.program_list_n.pr_a) - 1;
                    return true;
                  }
                  i = 1;
                  // SET layout from index 1. Titles get '+' for key fields or '*', then '#' for
                  // input fields or '='. A key field without mark2 O sets sw_set_key_input_b, and
                  // the first input field sets set_input_start. N fields are not laid out; a zero
                  // width among them becomes 80.
                  for (; i < z_p.count_da_i(da_set_a); i++) {
                    da_work_data_p = z_p.at_da(da_set_a, i);
                    if ('K' == da_work_data_p.mark1_c && 'O' != da_work_data_p.mark2_c) {
                      sw_set_key_input_b = true;
                    }
                    if ('K' == da_work_data_p.mark1_c) {
                      key_mark_s = "+";
                    }
                    else {
                      key_mark_s = "*";
                    }
                    if (z_p.e5c_b(da_work_data_p.mark2_c, ' ', '!', '/', '#')) {
                      sw_set_input_b = true;
                      input_mark_s = "#";
                      if(0 == set_start){
                        set_input_start=i;
                      }
                      set_start = 1;
                    }
                    else {
                      if ('N' == da_work_data_p.mark2_c) {
                        if(0 != da_work_data_p.length0){
                          continue;
                        }
                        da_work_data_p.length0 = 80;
                        continue;
                      }
                      input_mark_s = "=";
                    }
                    ii_zz_l set_title_n = new ii_zz_l();
                    z_mt_p.edit_b(set_title_n, da_work_data_p.title_s);
                    da_work_data_p.title_s=set_title_n.s;
                    title_text_s = da_work_data_p.title_s + key_mark_s + input_mark_s;
                    title_len = z_p.form_length(title_text_s);
                    // Numeric SET fields default type2 to Z and turn C into E.
                    if(z_p.e3s_b(da_work_data_p.type1_s,"+","-")){
                      if(' ' == da_work_data_p.type2_c){
                        da_work_data_p.type2_c ='Z';
                      }
                      else if('C' == da_work_data_p.type2_c){
                        da_work_data_p.type2_c ='E';
                      }
                    }
                    // A zero width takes the rest of the 80-column line after the title, or 79
                    // minus the title when nothing is left; set_col 1 with title 10 gives 69.
                    if(0 == da_work_data_p.length0){
                      j=80 - (set_col + title_len);
                      if(1 > j){
                        j=79 - title_len;
                      }
                      da_work_data_p.length0 =j;
                      da_work_data_p.length1 =j;
                    }
                    if(-1 == click_set_top){
                      click_set_top=set_line;
                    }
                    // Wrap before the title when title and field would pass column 80; the width
                    // counts only when title and field fit one line. set_col 1, title 10, width
                    // 20: the title starts at column 1, the field at 12, and the cursor moves to
                    // 32 plus the filler.
                    if(80 < set_col + title_len + (81 > title_len + da_work_data_p.length0 ? da_work_data_p.length0 : 0)){
                      set_line++;
                      set_col = 1;
                    }
                    display_v(title_text_s, set_line, set_col, title_len, 'N');
                    set_col += title_len;
                    if (80 < set_col + da_work_data_p.length0) {
                      set_line++;
                      set_col = 1;
                    }
                    if (13 < set_line) {
                      z_p.err_s = "over (display 10 line SET=)";
                      step = st_error;
                      break;
                    }
                    da_work_data_p.line=set_line ;
                    da_work_data_p.column=set_col + (1 != set_col ? 1 : 0) ;
                    set_col += da_work_data_p.length0;
                    set_col += 1 + da_work_data_p.filler;
                    click_set_bottom = set_line;
                  }
                  if (st_error <= step) {
                    break;
                  }
                  if(-1 == click_set_top){
                    click_set_bottom = click_set_top = 2;
                  }
                  // The last input field of DATA and SET, when still unmarked, receives '/' or
                  // '#'.
                  if(-1 != data_input_end_cnt && ' ' == z_p.at_da(da_data_a, data_input_end_cnt).mark2_c){
                    z_p.at_da(da_data_a, data_input_end_cnt).mark2_c ='/';
                  }
                  if(-1 != set_input_end_cnt && ' ' == z_p.at_da(da_set_a, set_input_end_cnt).mark2_c){
                    z_p.at_da(da_set_a, set_input_end_cnt).mark2_c ='#';
                  }
                  bool first_b = true;
                  int indent = 0;
                  // Indent for the first template line with a marker: 13 for INPUT, 2 for OUTPUT
                  // with CONTROL_IX[C_0] set.
                  if (z_p.e2s_b(program_s, "INPUT")) {
                    indent = 13;
                  }
                  else if (z_p.e2s_b(program_s, "OUTPUT") && 1 == CONTROL_IX[C_0]) {
                    indent = 2;
                  }
                  i = j = data_no = 0;
                  for (; i < z_p.count_s_i(s_form_a); i++) {
                    int form_col = 1;
                    int width;
                    // Each template line: tabs become spaces and each run of '@' becomes a tab
                    // followed by a character whose code is the run length, so "AB @@@@" turns
                    // into "AB " plus a tab and code 4.
                    string line_s = z_p.replace_c_s(z_p.at_s(s_form_a, i), '\t', ' ');
                    work_s = "";
                    form_pos = mark_pos = 0;
                    for (; form_pos < z_p.length(line_s); form_pos = j) {
                      if (-1 == (mark_pos = z_p.index3c_i(line_s, '@', form_pos))) {
                        work_s += z_p.substring2_s(line_s, form_pos);
                        break;
                      }
                      j = mark_pos;
                      for (; j < z_p.length(line_s); j++) {
                        if ('@' != z_p.at_s_c(line_s, j)) {
                          break;
                        }
                      }
                      work_s = work_s + z_p.substring3_s(line_s, form_pos, mark_pos - form_pos) + '\t' + (char)(j - mark_pos);
                    }
                    ii_zz_l line_n = new ii_zz_l();
                    z_mt_p.edit_b(line_n, work_s);
                    work_s = line_n.s;
                    form_pos = mark_pos = 0;
                    // Literal text between markers becomes entries in da_form_data_a with line and
                    // column; markers are matched in order to DATA fields.
                    while (form_pos < z_p.length(work_s)) {
                      if (-1 == (mark_pos = z_p.index3c_i(work_s, '\t', form_pos))) {
                        mark_pos = z_p.length(work_s);
                      }
                      else {
                        // The first marker sets form_occurs_start if FORM0 did not.
                        if (-1 == form_occurs_start) {
                          form_occurs_start = i;
                        }
                        if (first_b) {
                          first_b = false;
                          // Indent applies once: a line with fewer leading spaces is padded, 4
                          // spaces with indent 13 gaining 9, and the marker position moves with
                          // it; da_data_a[0] takes this line.
                          if (0 < indent) {
                            z_p.at_da(da_data_a, 0).line = i;
                            for (int space_pos = 0; space_pos < z_p.length(work_s); space_pos++) {
                              if (' ' != z_p.at_s_c(work_s, space_pos)) {
                                if (space_pos >= indent) {
                                  break;
                                }
                                space_pos = indent - space_pos;
                                work_s = z_p.pad_end_s("", space_pos, ' ') + work_s;
                                mark_pos += space_pos;
                                break;
                              }
                            }
                            indent = 0;
                          }
                        }
                      }
                      // Leading spaces move the column without producing text.
                      while (z_p.length(work_s) > form_pos && ' ' == z_p.at_s_c(work_s, form_pos)) {
                        form_pos++;
                        form_col++;
                      }
                      if (form_pos < mark_pos) {
                        ii_data_l form_data_p = new ii_data_l(z_p);
                        form_data_p.data_s = z_p.substring3_s(work_s, form_pos, mark_pos - form_pos);
                        form_data_p.line = i;
                        form_data_p.column = form_col;
                        // A literal that runs right up to the marker keeps a gap column before the
                        // field.
                        if (0 < mark_pos && ' ' != z_p.at_s_c(work_s, mark_pos - 1)) {
                          form_col++;
                        }
                        form_col += z_p.form_length(form_data_p.data_s);
                        form_data_p.data_s = z_p.trim_end_s(form_data_p.data_s);
                        form_data_p.length0 = z_p.form_length(form_data_p.data_s);
                        form_data_p.length1 = z_p.form_length(form_data_p.data_s);
                        form_data_p.org_color_v("N");
                        // Literals empty after trimming are not stored.
                        if (0 < form_data_p.length0) {
                          z_p.add_da(da_form_data_a, new ii_data_l(form_data_p));
                        }
                        if (form_x_max < form_col) {
                          form_width_v(form_col);
                        }
                      }
                      if (mark_pos == z_p.length(work_s)) {
                        break;
                      }
                      // Next DATA field not marked N; running out of fields ends this line.
                      data_no++;
                      for (; data_no < z_p.count_da_i(da_data_a) && 'N' == z_p.at_da(da_data_a, data_no).mark2_c; data_no++) {
                      }
                      if (data_no >= z_p.count_da_i(da_data_a)) {
                        break;
                      }
                      ii_data_l data_p = z_p.at_da(da_data_a, data_no);
                      // Positions and widths already set are kept; only zero values take the
                      // marker's.
                      if (0 == data_p.line) {
                        data_p.line = i;
                      }
                      if (0 == data_p.column) {
                        data_p.column = form_col;
                      }
                      // The character after the tab holds the marker width.
                      width = z_p.to_c_i(z_p.at_s_c(work_s, mark_pos + 1));
                      if (0 == data_p.length0) {
                        data_p.length0 = width;
                        data_p.length1 = data_p.length0;
                        // A numeric field sized from the template removes sign, point and one
                        // separator per four remaining columns. Width 9, type1 '-', length2 2:
                        // sign_len 2, plus (9-2-2)/4 = 1, so length1 is 6.
                        if (z_p.e3c_b(z_p.at_s_c(data_p.type1_s, 0), '+', '-')) {
                          int sign_len = 0;
                          if ('-' == z_p.at_s_c(data_p.type1_s, 0)) {
                            sign_len++;
                          }
                          if (0 < data_p.length2) {
                            sign_len++;
                          }
                          if (!z_p.e3c_b(data_p.type2_c, 'C', 'E')) {
                            sign_len += (data_p.length1 - sign_len - data_p.length2) / 4;
                          }
                          data_p.length1 = data_p.length1 - sign_len;
                        }
                      }
                      // Skip the tab and the width character.
                      form_pos = mark_pos + 2;
                      form_col += data_p.length0;
                      // A marker wider than the field still takes its full width. A wider field
                      // uses up to the difference in spaces following it in the template, and a
                      // non-space right after them adds a gap column.
                      if (width > data_p.length0) {
                        form_col += width - data_p.length0;
                      }
                      else {
                        j = data_p.length0 - width;
                        for (; 0 < j && form_pos < z_p.length(work_s); j--, form_pos++) {
                          if (' ' != z_p.at_s_c(work_s, form_pos)) {
                            break;
                          }
                        }
                        if (form_pos < z_p.length(work_s) && ' ' != z_p.at_s_c(work_s, form_pos)) {
                          form_col++;
                        }
                      }
                      // form_width_v widens the form when a column passes form_x_max.
                      if (form_x_max < form_col) {
                        form_width_v(form_col);
                      }
                    }
                  }
                  // DATA fields left without a marker each get a new empty template line at column
                  // indent+1 unless already placed.
                  if (0 != z_p.count_s_i(s_form_a)) {
                    data_no++;
                    for (; data_no < z_p.count_da_i(da_data_a); data_no++) {
                      if ('N' != z_p.at_da(da_data_a, data_no).mark2_c) {
                        if (first_b) {
                          first_b = false;
                          z_p.at_da(da_data_a, 0).line = i;
                          if (-1 == form_occurs_start) {
                            form_occurs_start = i;
                          }
                        }
                        if (0 == z_p.at_da(da_data_a, data_no).line) {
                          z_p.at_da(da_data_a, data_no).line = i;
                        }
                        if (0 == z_p.at_da(da_data_a, data_no).column) {
                          z_p.at_da(da_data_a, data_no).column = indent + 1;
                        }
                        indent = 0;
                        z_p.add_s(s_form_a, "");
                        i++;
                      }
                    }
                  }
                  // Without a template format_n.format() lays out the fields; 'M' and NOT programs
                  // draw the template once at line_start and size the window to it.
                  if (0 == z_p.count_s_i(s_form_a)) {
                    z_mt_p.format_n.format();
                  }
                  else if('M' == z_mt_p.program_c || z_p.e2s_b(program_s, "NOT")){
                    scroll_y_line_top=4;
                    i=0;
                    for(;z_p.count_da_i(da_form_data_a) > i;i++){
                      display_v(1,z_p.at_da(da_form_data_a,i),line_offset + line_start - 1,column_offset);
                    }
                    // line_max is the last template line; a taller form grows through form_high_v,
                    // a shorter one shrinks the window unless CONTROL_IX[C_HIGH_23] is set.
                    line_max=line_start + z_p.count_s_i(s_form_a) - 1 ;
                    if(line_max > form_y_max){
                      form_high_v(line_max);
                    }
                    else if(0 == CONTROL_IX[C_HIGH_23]){
                      form_y_max=line_max ;
                      sw_resize_b=true ;
                    }
                    i=data_start;
                    for(;z_p.count_da_i(da_data_a) > i;i++){
                      display_v(1,z_p.at_da(da_data_a,i),line_offset + line_start - 1,column_offset);
                    }
                  }
                  else {
                    sw_y_scroll=2 ;
                    sw_resize_b=true ;
                    y_largechange=0 ;
                    y_maximum=0 ;
                    if(-1 == line_start){
                      line_offset=1 ;
                      line_start=3 ;
                    }
                    else {
                      line_offset=z_p.count_s_i(s_form_a) - form_occurs_start;
                      if(4 > click_set_bottom){
                        line_start=5 ;
                      }
                      else {
                        line_start=click_set_bottom + 2;
                      }
                      click_data_top=line_start - 1;
                      if(0 != line_offset && ! z_p.e2s_b(program_s, "NOT")){
                        line_occurs=((0 == CONTROL_IX[C_HIGH_23] ? z_mt_p.form_y_desktop : form_y_max) - click_data_top - 1 - form_occurs_start) / line_offset;
                        if(0 != line_default && line_occurs > line_default){
                          line_occurs=line_default ;
                        }
                      }
                      // Header lines before form_occurs_start are drawn once; at least one record
                      // block is drawn.
                      if(0 < form_occurs_start){
                        form_display_v(0,form_occurs_start - 1,line_start);
                      }
                      if(0 == line_occurs){
                        line_occurs = 1;
                      }
                      int occurs_line = line_start;
                      i=0;
                      for (; i < line_occurs; i++) {
                        form_display_v(form_occurs_start, z_p.count_s_i(s_form_a), occurs_line);
                        occurs_line += line_offset;
                      }
                      // A row of '=' marks the top and bottom of the record area; form_y_max ends
                      // one line below the bottom.
                      w_s_n.s=z_p.pad_end_s("",z_p.X_MAX,'=');
                      paint_list_n.add_v(w_s_n.s,click_data_top,1,z_p.X_MAX,z_p.font_s,z_p.Font_n,z_p.Brush_nx[z_mt_p.BACKCOLOR]);
                      occurs_line += form_occurs_start;
                      form_y_max=occurs_line + 1;
                      click_data_bottom=occurs_line;
                      paint_list_n.add_v(w_s_n.s,click_data_bottom,1,z_p.X_MAX,z_p.font_s,z_p.Font_n,z_p.Brush_nx[z_mt_p.BACKCOLOR]);
                      column_occurs = 1;
                    }
                  }
                  // A form_data_b(0) failure ends the call without setting the error fields here.
                  if (!form_data_b(0)) {
                    return false;
                  }
                  // Each shown SET field gets an empty paint entry at its position in its own font
                  // and color.
                  for (set_no = 1; z_p.count_da_i(da_set_a) > set_no; set_no++) {
                    da_work_data_p = z_p.at_da(da_set_a, set_no);
                    if ('N' != da_work_data_p.mark2_c && 0 != da_work_data_p.length0) {
                      paint_list_n.add_v("", da_work_data_p.line, da_work_data_p.column, da_work_data_p.length0, da_work_data_p.font_s, da_work_data_p.Font_n, da_work_data_p.org_Brush_n);
                    }
                  }
                  // form_max is the records on screen. For INPUT each slot plus one gets message
                  // index -1 and (field count + 1) * 3 empty SQL strings; form_max 5 with 4 fields
                  // gives 6 entries and 90 strings.
                  form_max = line_occurs * column_occurs;
                  record_limit = record_down_limit = 0;
                  z_p.clear_s_v(s_sql0_a);
                  if(z_p.e2s_b(program_s, "INPUT")){
                    z_p.at_da(da_data_a,0).column=12 ;
                    z_p.clear_i_v(i_msg_a);
                    record_limit=form_max ;
                    // record_down_limit follows record_limit only when CONTROL_IX[C_2] and
                    // CONTROL_IX[C_MAX_9] are both 0.
                    if(0 == CONTROL_IX[C_2] && 0 == CONTROL_IX[C_MAX_9]){
                      record_down_limit=record_limit ;
                    }
                    sql_column_cnt_ix[0]=z_p.count_da_i(da_data_a) ;
                    cancel=z_p.count_da_i(da_data_a) ;
                    line_cnt=1 ;
                    record_cnt=1 ;
                    record_start_cnt=1 ;
                    column_cnt=1 ;
                    page_now=1;
                    line_now=1 ;
                    i=0;
                    for(;form_max + 1 > i;i++){
                      z_p.add_i(i_msg_a,-1);
                      j = 0;
                      for(;(z_p.count_da_i(da_data_a) + 1) * 3 > j;j++){
                        z_p.add_s(s_sql0_a,"");
                      }
                    }
                  }
                  else {
                    z_p.at_da(da_data_a,0).column=1 ;
                  }
                  // Field 0 is the one-column _START slot.
                  z_p.at_da(da_data_a,0).length0=1 ;
                  z_p.at_da(da_data_a,0).length1=1 ;
                  z_p.at_da(da_data_a,0).title_s="_START" ;
                  // Vertical scrolling: y_maximum is rounded up to whole pages of y_largechange,
                  // minus one. line_max 50, top 4, form_y_max 30: largechange 27, 47 rounds up to
                  // 54, giving 53.
                  if (1 == sw_y_scroll) {
                    sw_resize_b = true;
                    scroll_y_line_top=4 ;
                    if(0 == CONTROL_IX[C_HIGH_23]){
                      form_y_max = z_mt_p.form_y_desktop;
                    }
                    form_max=y_largechange=form_y_max - scroll_y_line_top + 1 ;
                    y_maximum=line_max - scroll_y_line_top + 1 ;
                    y_maximum=(y_maximum / y_largechange + (0 != y_maximum % y_largechange ? 1 : 0)) * y_largechange - 1 ;
                    scroll_cnt_start=0 ;
                    scroll_cnt_max=line_max - form_y_max ;
                  }
                  if(sw_resize_b){
                    z_mt_p.menu_p.resize_v(1);
                  }
                  z_mt_p.title_bar_v();
                  if (z_p.e2s_b(z_p.test_s,"TEST")) {
                    display_v("****[ TEST ]****",1,1,16,'R');
                    z_p.head_c='R' ;
                  }
                  else {
                    display_v(z_p.person_name_s,1,1,16,'N');
                    z_p.head_c='N' ;
                  }
                  display_v('M' == z_mt_p.program_c ? "[" + z_p.title_s + "]" : "(" + z_p.job_name_s + ")",1,28,32,z_p.head_c);
                  // Password step for the first program of kinds other than 'M' and 'F' unless
                  // menu_security_s is X: the stored person security is dropped when the pass date
                  // is empty or differs from the first 8 characters of the current date string.
                  if(!z_p.e2s_b(z_p.menu_security_s,"X") && 'M' != z_mt_p.program_c && 'F' != z_mt_p.program_c && 1 == program_no){
                    if(z_p.e2s_b(z_mt_p.pass_date_s,"") || !z_p.e2s_b(z_mt_p.pass_date_s,z_p.substring3_s(z_p.date_time_s(z_p.date_time_now_s(),0),0,8))){
                      z_p.person_security_s="" ;
                    }
                    // With security other than A, a stored person security and password_b(1) true,
                    // begin2_v runs through st_begin2. Otherwise the person and password prompts
                    // are shown, input starts at PERSON_0 filled with z_p.person_s, and main_v
                    // takes over.
                    if(!z_p.e2s_b(z_p.menu_security_s,"A") && !z_p.e2s_b(z_p.person_security_s,"") && password_b(1)){
                      step = st_begin2;
                      continue;
                    }
                    column = line = 0;
                    display_v(z_p.at_s(z_p.s_lang_a,z_mt_p.txt_person),2,4,z_mt_p.txt_person_cnt,'N');
                    display_v(z_p.at_s(z_p.s_lang_a,z_mt_p.txt_password),2,14 + z_mt_p.txt_person_cnt,z_mt_p.txt_password_cnt,'N');
                    display_v("(" + z_p.menu_security_s + (z_p.e2s_b(z_p.menu_permission_s,"ZZZZ") ? "" : "," + z_p.menu_permission_s) + ")",2,58,8,'N');
                    da_now_ap=z_p.da_security_a;
                    now_kind_s="PASSWORD";
                    da_now_p=z_p.at_da(z_p.da_security_a,PASSWORD_1);
                    da_now_p.data_s="";
                    display_v(2);
                    now_cnt=PERSON_0;
                    da_now_p=z_p.at_da(da_now_ap,now_cnt);
                    da_now_p.data_s = z_p.person_s;
                    display_v(2);
                    main_v(System.Windows.Forms.Keys.None,false,0);
                    return true;
                  }
                }
                // Reached only through the jump from the password check.
                if (st_begin2 >= step) {
                  begin2_v();
                  return true;
                }
                if (st_error <= step) {
                  break;
                }
              }
            }
          }
        }
        // Specific failure states get their message here; sx, i and w_s_n still hold the entry or
        // mark that failed.
        if (st_bad_name == step) {
          z_p.err_s="bad name \"" + w_s_n.s + "\"";
        }
        else if (st_bad_type1 == step) {
          z_p.err_s="bad type1 \"" + z_p.trim_s(sx[2]) + "\"";
        }
        else if (st_bad_type2 == step) {
          z_p.err_s="bad type2 \"" + z_p.trim_s(sx[3]) + "\"";
        }
        else if (st_bad_mark == step) {
          z_p.err_s = "bad mark \"" + z_p.to_c_s(z_p.at_s_c(w_s_n.s, i)) + "\"";
        }
        else if (st_bad_filler == step) {
          z_p.err_s = "not numeric or < 1 filler \"" + z_p.trim_s(sx[2]) + "\"";
        }
        if (st_error <= step) {
          if (z_p.e2s_b(file_no_s, "")) {
            z_p.err2_s="" ;
          }
          else {
            // err2_s names the script file by its number (0 uses entry 9), the sequence padded to
            // six digits and the line text; sequence 12 shows [000012].
            i=z_p.to_int1s_i(file_no_s);
            if(0 == i){
              i=9 ;
            }
            z_p.err2_s=(z_p.count_s_i(z_p.s_program_name_a) > i ? z_p.at_s(z_p.s_program_name_a,i) : "") + " [" + z_p.pad_start_s(seq_s,6,'0') + "] " + z_p.prog_s_n.s;
          }
          z_p.err3_s="" ;
          z_mt_p.sw_err = z_p.SW_ABORT_9;
          return false;
        }
        return false;
    }
}
