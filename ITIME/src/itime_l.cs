/*
 * Entry point that runs one job, or a sequence of job steps taken from the menu table, either as a
 * batch started from the time table with positional arguments or as a CGI page. Main initialises
 * shared state in begin_v and, with fewer than three arguments, treats the run as CGI: it checks
 * the option file and lets ii_cgi_l parse the request. mid_v then reads the leading arguments, and
 * main2_i builds the menu key, queries _I_MENU_TABLE and runs each returned step through
 * ii_z_mt_l. All state sits in static fields shared by these methods. Every return path ends in
 * fine_v, reached through fin_v, err9_v or err99_v, or directly after the version check.
 */
using System;
using System.Collections.Generic;

internal class itime_l
{
    /// <summary>
    /// z_n and z_p hold the same ii_z_l object, since begin_v assigns both.
    /// </summary>
    private static ii_z_l z_n;
    private static ii_z_l z_p;
    private static ii_z_mt_l z_mt_n;
    /// <summary>
    /// Loop index shared by main2_i, which also uses it to hold the length of argument 8.
    /// </summary>
    private static int i;
    /// <summary>
    /// Set to 9 only when the option file or read_etc_b fails, and only then does err99_v write an
    /// error file.
    /// </summary>
    private static int rc;
    /// <summary>
    /// True when a step (menu3) was given, either as characters 8 and 9 of argument 8 or from the
    /// CGI job. It makes the menu query compare SYSTEM_MENU3 with menu3_s instead of taking every
    /// step above '00'.
    /// </summary>
    private static bool sw_menu3_b;
    /// <summary>
    /// Four-, two-, two- and two-character parts of the menu key. The '?' defaults remain only when
    /// argument 8 is too short.
    /// </summary>
    private static string menu0_s;
    private static string menu1_s;
    private static string menu2_s;
    private static string menu3_s;
    /// <summary>
    /// Full menu key kept in batch mode so that job_s can be restored after the steps.
    /// </summary>
    private static string jobg_s;
    /// <summary>
    /// Prefix for the SYSTEM_MENU3 comparison: "&gt;" turns it into "&gt;=" (this step and later
    /// ones), while "" leaves "=" (this step only).
    /// </summary>
    private static string step_s;
    /// <summary>
    /// Run option from argument 9, defaulting to "ALL". In CGI it becomes "TRACE" or "ONE".
    /// </summary>
    private static string opt_s;
    /// <summary>
    /// Set to "ERROR" by err_v. Only then does fin_v keep the error texts.
    /// </summary>
    private static string end_s;
    /// <summary>
    /// Target of the MSG notice; when empty, no notice is sent.
    /// </summary>
    private static string client_s;
    private static string time_job_s;
    private static string work_s;
    /// <summary>
    /// First word of the notice: "End" unless err_v sets "ERROR".
    /// </summary>
    private static string net_send_s;
    /// <summary>
    /// Error texts joined and formed to length 200 by set_form_length_s.
    /// </summary>
    private static string w_err_s;
    /// <summary>
    /// Flat query results with three values per row, in select order, which is why main2_i steps
    /// through s_menu_a by 3.
    /// </summary>
    private static List<string> s_menu_a = new List<string> { };
    private static List<string> s_time_a = new List<string> { };

	/// <summary>
	/// Returns 0, except 9 when the option file or read_etc_b fails.
	/// </summary>
	public static int Main(string[] arg_sxi)
	{
        begin_v(arg_sxi);
        // A version request only closes output and returns 0.
        if (z_p.version_n.version_b(z_p.s_arg_a))
        {
            fine_v();
            return 0;
        }
        string path_file = System.Reflection.Assembly.GetEntryAssembly().Location;
        string systemn;

        // Fewer than three arguments means CGI. The job stays "CGI" until begin_b stores the real
        // one.
        if (3 > z_p.count_s_i(z_p.s_arg_a))
        {
            z_p.job_s = "CGI";
            int ni = -1;
            if (z_p.length(path_file) > 7)
            {
                // The system name is the directory name that follows dir_s + "I." in the program
                // path. ni + 3 skips those characters when dir_s is one separator character, and
                // the next separator ends the name; for example, ".../I.ABC/itime.dll" gives
                // "ABC".
                if (-1 != (ni = z_p.index2s_i(path_file, z_p.dir_s + "I.")))
                {
                    string[] s = z_p.split_sx(z_p.substring2_s(path_file, ni + 3), z_p.at_s_c(z_p.dir_s, 0));
                    if (!z_p.e2s_b(s[0], ""))
                    {
                        z_p.system_s = s[0];
                    }
                }
            }
            // A first argument overrides the name taken from the path.
            if (0 < z_p.count_s_i(z_p.s_arg_a))
            {
                z_p.system_s = z_p.at_s(z_p.s_arg_a, 0);
            }
            if (!z_mt_n.option_b("I_" + z_p.server_name_s + "_" + z_p.system_s + ".I"))
            {
                rc = 9;
                err9_v();
                return rc;
            }
            // When begin_b rejects the request, cgi_b has already finished the page through fin_v,
            // so Main returns 0.
            if (!cgi_b())
            {
                return 0;
            }
        }
        mid_v();
        systemn = "I_" + z_p.server_name_s + "_" + z_p.system_s + ".I";
        // In CGI mode (sw_cgi not 0) the option file was already accepted above, so it is checked
        // here only for batch runs or when no path info was found.
        if (0 == z_p.sw_cgi && !z_mt_n.option_b(systemn))
        {
            rc = 9;
            err9_v();
            return rc;
        }
        return main2_i();
    }

    // The start's first lines: the program's objects and initial values (and the job group's begin time, person, _COUNTER).
    internal static void begin_v(string[] arg_sxi)
    {
        z_n = new ii_z_l("ITIME", arg_sxi);
        z_p = z_n;
        z_mt_n = new ii_z_mt_l(z_n);
        i = 0;
        rc = 0;
        sw_menu3_b = false;
        menu0_s = "????";
        menu1_s = "??";
        menu2_s = "??";
        menu3_s = "  ";
        jobg_s = "";
        step_s = "";
        opt_s = "ALL";
        end_s = " ";
        client_s = "";
        time_job_s = "??-??";
        net_send_s = "End";
        w_err_s = "";
        // The group begin time is taken once here and later sent with the END and ERROR notices.
        z_mt_n.jobg_begin_time_s = z_p.date_time_s(z_p.date_time_now_s(), 0);
        z_p.person_s = " (TIME)";                               // TIME
        z_mt_n.common_counter_v();
    }

    // CGI: PATH_INFO (or argument 2) read after the option file is accepted.
    internal static bool cgi_b()
    {
            string pci = z_p.environment_s("PATH_INFO");
            if (null == pci)
            {
                pci = "";
            }
            if (z_p.e2s_b(pci, ""))
            {
                pci = z_p.environment_s("FILEPATH_INFO");
            }
            if (null == pci)
            {
                pci = "";
            }
            if (z_p.e2s_b(pci, "") && 1 < z_p.count_s_i(z_p.s_arg_a))
            {
                pci = z_p.at_s(z_p.s_arg_a, 1);
            }
            if (!z_p.e2s_b(pci, ""))
            {
                // The object is kept on z_mt_n, which is how main2_i and fine_v reach it.
                z_mt_n.cgi_n = new ii_cgi_l(z_n, z_mt_n);
                if (!z_mt_n.cgi_n.begin_b(pci))                         // CGIを解析する
                {
                    fin_v();
                    return false;
                }
            }
        return true;
    }

    // The arguments read before the batch run's option file.
    internal static void mid_v()
    {
        z_mt_n.program_list_n = new ii_program_list_l(z_n, z_mt_n);
        z_mt_n.program_c = 'T';                                 // TIME
        if (0 == z_p.sw_cgi && 0 < z_p.count_s_i(z_p.s_arg_a))
        {
            z_p.lang_s = z_p.lang_system_s = z_p.upper_s(z_p.at_s(z_p.s_arg_a, 0));
        }
        if (1 < z_p.count_s_i(z_p.s_arg_a))
        {
            z_p.timeout_connect = z_p.to_int_check(z_p.at_s(z_p.s_arg_a, 1), '+', 30, 0);
        }
        if (2 < z_p.count_s_i(z_p.s_arg_a))
        {
            z_p.timeout_sql = z_p.to_int_check(z_p.at_s(z_p.s_arg_a, 2), '+', 600, 0);
        }
        if (3 < z_p.count_s_i(z_p.s_arg_a))
        {
            z_p.test_s = z_p.upper_s(z_p.at_s(z_p.s_arg_a, 3));
        }
        if (!z_p.e2s_b(z_p.test_s, "REAL"))
        {
            z_p.test_s = "TEST";
        }
        if (4 < z_p.count_s_i(z_p.s_arg_a))
        {
            z_p.system_s = z_p.upper_s(z_p.at_s(z_p.s_arg_a, 4));
        }
    }

    // From the line after the option file check to the end of the run.
    internal static int main2_i()
    {
        bool sw_start_b = true;                                 // TIME_TALBE 開始
        if (6 < z_p.count_s_i(z_p.s_arg_a))
        {
            z_p.hh_s = z_p.upper_s(z_p.at_s(z_p.s_arg_a, 6));
        }
        if (7 < z_p.count_s_i(z_p.s_arg_a))
        {
            z_p.mm_s = z_p.upper_s(z_p.at_s(z_p.s_arg_a, 7));
        }
        if (8 < z_p.count_s_i(z_p.s_arg_a))
        { // 以下タイムからの呼出し
            if (z_p.e2s_b(z_p.at_s(z_p.s_arg_a, 8), "/"))  // クライアントが空白のときに
            {                       // 時分からメニューを検索して、メニューに置き換える
                // Values pass through sql_text_s so that any quotes are doubled inside the
                // literals. In TEST mode, rows marked 'TEST' are matched as well as blank ones.
                work_s = "SELECT " + z_mt_n.db_n.cl_s + "SYSTEM_MENU0" + z_mt_n.db_n.c_s + "SYSTEM_MENU1" + z_mt_n.db_n.c_s + "SYSTEM_MENU2" + z_mt_n.db_n.cr_s + " FROM " + z_mt_n.sql_n.m_real_dbo_zzzzzz_s() + "_I_TIME_TABLE WHERE SYSTEM_HH='" + sql_text_s(z_p.hh_s)
                         + "' AND  SYSTEM_MIN='" + sql_text_s(z_p.mm_s) + "' AND SYSTEM_TEST IN(' '" + (z_p.e2s_b(z_p.test_s, "TEST") ? ",'TEST')" : ")") + " AND Z_CANCEL=' '";
                if (0 != z_mt_n.sql_n.sql_dbo_zzzz2(s_time_a, work_s))
                {
                    z_p.job_s = "????????";
                    err_v();
                    return 0;
                }
                // Zero matching time-table rows and several matching rows are both errors.
                if (1 != z_p.db_record_cnt)
                {
                    z_p.job_s = "????????";
                    z_p.err_s = "TIME (" + z_p.hh_s + ":" + z_p.mm_s + ") Error";   // メニューが見つからない エラー
                    err_v();
                    return 0;
                }
                // The first returned value replaces argument 8 and is then parsed below like a
                // typed menu name.
                z_p.set_s_v(z_p.s_arg_a, 8, z_p.at_s(s_time_a, 0));
            }
            i = z_p.length(z_p.at_s(z_p.s_arg_a, 8));
            // menu0_s always has four characters. Longer names give their first four; shorter ones
            // are padded on the left with 'Z', so "AB" becomes "ZZAB". "ABCD5001" (length 8) gives
            // ABCD, 50 and 01 with no step, so sw_menu3_b stays false.
            if (3 < i)
            {
                menu0_s = z_p.upper_s(z_p.substring3_s(z_p.at_s(z_p.s_arg_a, 8), 0, 4));
            }
            else if (3 == i)
            {
                menu0_s = "Z" + z_p.upper_s(z_p.at_s(z_p.s_arg_a, 8));
            }
            else if (2 == i)
            {
                menu0_s = "ZZ" + z_p.upper_s(z_p.at_s(z_p.s_arg_a, 8));
            }
            else if (1 == i)
            {
                menu0_s = "ZZZ" + z_p.upper_s(z_p.at_s(z_p.s_arg_a, 8));
            }
            if (5 < i)
            {
                menu1_s = z_p.upper_s(z_p.substring3_s(z_p.at_s(z_p.s_arg_a, 8), 4, 2));
            }
            if (7 < i)
            {
                menu2_s = z_p.upper_s(z_p.substring3_s(z_p.at_s(z_p.s_arg_a, 8), 6, 2));
            }
            if (9 < i)
            {
                menu3_s = z_p.upper_s(z_p.substring3_s(z_p.at_s(z_p.s_arg_a, 8), 8, 2));
                sw_menu3_b = true;
            }
            z_mt_n.jobg_job_s = z_p.at_s(z_p.s_arg_a, 8);        // 時分から呼出す場合のメニュー名
        }   // ここまで
        if (9 < z_p.count_s_i(z_p.s_arg_a))
        {
            opt_s = z_p.upper_s(z_p.at_s(z_p.s_arg_a, 9));
        }
        // Argument 10 gives the client after its first character, so "/PC01" gives "PC01" and the
        // trace file _TRACE_PC01.TXT. "-" or "--" leave it empty, so no notice is sent.
        if (10 < z_p.count_s_i(z_p.s_arg_a) && !z_p.e3s_b(z_p.at_s(z_p.s_arg_a, 10), "-", "--"))
        {
            client_s = z_p.upper_s(z_p.substring2_s(z_p.at_s(z_p.s_arg_a, 10), 1));
            z_p.trace_file_s = "_TRACE_" + client_s + ".TXT";
        }
        if (0 == z_p.sw_cgi)
        {
            jobg_s = z_p.job_s = menu0_s + menu1_s + menu2_s + menu3_s;
            time_job_s = z_p.hh_s + "-" + z_p.mm_s;
        }
        else        // cgi
        {
            // In CGI, job_s holds the ten characters accepted by job_b, so the four parts come
            // straight from it and a step is always given.
            menu0_s = z_p.substring3_s(z_p.job_s, 0, 4);
            menu1_s = z_p.substring3_s(z_p.job_s, 4, 2);
            menu2_s = z_p.substring3_s(z_p.job_s, 6, 2);
            menu3_s = z_p.substring3_s(z_p.job_s, 8, 2);
            sw_menu3_b = true;
            // A test page runs its single step with tracing; a real page runs that step without.
            opt_s = (z_p.e2s_b(z_p.test_s, "TEST")) ? "TRACE" : "ONE";      // TRACE
        }

        if (!z_mt_n.program_p.read_etc_b())
        {
            rc = 9;
            err9_v();
            return rc;
        }
        // Tracing is switched on for the TRACE option and for every TEST run.
        if (z_p.e2s_b(opt_s, "TRACE") || z_p.e2s_b(z_p.test_s, "TEST"))
        {
            z_p.sw_trace_s = "1";
            z_mt_n.trace_v(0, "TIME_TRACE(" + z_p.job_s + ")");
        }
        // ALL and AT run the given step and all later ones, while ONE and TRACE run only the given
        // step. TIME, RUN, START_TIME and any other option end with an error message, and no step
        // runs.
        if (z_p.e3s_b(opt_s, "ALL", "AT"))
        {
            step_s = ">";
        }
        else if (z_p.e3s_b(opt_s, "ONE", "TRACE"))
        {
            step_s = "";
        }
        else
        {
            if (z_p.e3s_b(opt_s, "TIME", "RUN"))
            {
                z_p.err_s = "STATUS(" + opt_s + ") Error";
                step_s = "*";
            }
            else if (z_p.e2s_b(opt_s, "START_TIME"))
            {
                z_p.err_s = "[START TIME < NOW+2]";
            }
            else
            {
                z_p.err_s = "OPTION(" + opt_s + ") Error";
            }
            err_v();
            return 0;
        }
        // menu1 must start with '5' or a higher character, so "40" is refused while "50" and "80"
        // pass. CGI jobs always have "80" here.
        if (z_p.at_s_c(menu1_s, 0) < '5')
        {
            z_p.err_s = "menu1<'50'";
            err_v();
            return 0;
        }
        // SYSTEM_TEST は、 ' '(正リレ) HISTORYのJOBは正リレのタイムテーブルを起動する
        //               'TEST'(予備リレ)
        //               'REAL'(予備リレ) MENU_TABLEにレコードがない場合(TEST)を起動する
        work_s = "SELECT SYSTEM_MENU3,SYSTEM_MENU,SYSTEM_SECURITY FROM " + z_mt_n.sql_n.m_real_dbo_zzzzzz_s() + "_I_MENU_TABLE WHERE SYSTEM_LANG='" + sql_text_s(z_p.lang_s) + "' AND SYSTEM_MENU0='" + sql_text_s(menu0_s) + "' AND  SYSTEM_MENU1='" + sql_text_s(menu1_s)
                 + "' AND SYSTEM_MENU2='" + sql_text_s(menu2_s) + "' AND SYSTEM_MENU3" + z_p.DUMMY_S + (sw_menu3_b ? step_s + "='" + sql_text_s(menu3_s) + "' " : ">'00'") + z_p.DUMMY_S
                 + (z_p.e2s_b(opt_s, "TRACE") ? "" : " AND SYSTEM_TEST IN(' '" + z_p.DUMMY_S + (z_p.e2s_b(z_p.test_s, "TEST") ? ",'TEST','REAL')" : ")")) + z_p.DUMMY_S + " AND Z_CANCEL=' ' ORDER BY SYSTEM_MENU3";   // ステップの順に
        // In the query above, a given step becomes, for example, SYSTEM_MENU3>='03' with ALL or
        // SYSTEM_MENU3='03' with ONE; without a step, every step above '00' is taken. TRACE drops
        // the SYSTEM_TEST filter. A failing query ends through err_v.
        if (0 != z_mt_n.sql_n.sql_dbo_zzzz2(s_menu_a, work_s))
        {
            err_v();
            return 0;
        }
        // No matching row is reported as JOB NOT FOUND with the full key.
        if (0 == z_p.db_record_cnt)
        {
            z_p.err_s = "JOB NOT FOUND(" + z_p.job_s + ")";
            err_v();
            return 0;
        }
        // Each row gives the step, job name and security at s_menu_a positions i, i+1 and i+2.
        for (i = 0; z_p.count_s_i(s_menu_a) > i; i += 3)
        {
            z_mt_n.begin_time_s = z_p.date_time_s(z_p.date_time_now_s(), 0);    // ジョブ開始時刻
            // The last program list entry is replaced for every step.
            z_mt_n.program_list_n.del_last_v();
            z_mt_n.program_list_n.add_last_v();
            z_p.real_test_s = z_p.test_s;
            z_p.job_s = menu0_s + menu1_s + menu2_s + z_p.at_s(s_menu_a, i);
            z_p.job_name_s = z_p.at_s(s_menu_a, i + 1);
            if (1 == z_p.sw_cgi)
            {
                // In CGI, the row's security decides whether password_v checks person and password
                // before the step runs.
                z_p.menu_security_s = z_p.at_s(s_menu_a, i + 2);
                z_mt_n.cgi_n.password_v();
                if (!z_p.cgi_password_b)
                {
                    break;                                                  // 人・パスワードが違えば 実行しないで フォームを出す
                }
                z_mt_n.cgi_n.body_v();                                      // ジョブの出力は <body> の中へ
            }
            else
            {
                // Only the first step of a batch group is kept as the group's begin job and menu.
                if (z_p.e2s_b(z_mt_n.jobg_begin_job_s, ""))
                {
                    z_mt_n.jobg_begin_job_s = z_p.job_s;                    // ジョブジェネレータ 開始JOB退避
                    z_mt_n.jobg_begin_menu_s = z_p.job_name_s;              // ジョブジェネレータ 開始メニュー退避
                }
                z_mt_n.update_time("RUN", "");                              // 時分から起動する場合RUN状態
                // sw_start_b makes the BEGIN notice go out once, before the first step.
                if (sw_start_b)
                {
                    sw_start_b = false;
                    z_mt_n.time_send_v("", z_mt_n.jobg_job_s, "BEGIN", opt_s);
                }
                z_mt_n.insert_time_log("", z_p.job_s, "START", z_p.job_name_s);
            }
            // The step's program is read, fetched and its BEGIN section run. A failure in any of
            // them stops the whole run through err_v.
            if (!z_mt_n.read_program_b())
            {
                err_v();
                return 0;
            }
            if (!z_mt_n.program_p.fetch_b())
            {
                err_v();
                return 0;
            }
            if (0 != z_mt_n.program_p.section("BEGIN", z_mt_n.program_p.BEGIN_0))
            {
                err_v();
                return 0;
            }
            z_mt_n.use_job(1);                                              // ユーザー情報の取り出し
            // Batch runs log STOP with the step's own begin time. Options other than ALL and AT
            // stop after the first step.
            if (0 == z_p.sw_cgi)
            {
                z_mt_n.insert_time_log(z_mt_n.begin_time_s, z_p.job_s, "STOP", z_p.job_name_s);
                if (!z_p.e3s_b(opt_s, "ALL", "AT"))
                {
                    break;
                }
            }
            z_mt_n.read_write_all_close_v();
        }
        // Batch runs restore the group key in job_s, clear the time status and send END with the
        // group begin time; err_s is emptied afterwards.
        if (0 == z_p.sw_cgi)
        {
            z_p.job_s = jobg_s;
            z_mt_n.update_time("", "");                                     // 時分から起動する場合の終了状態
            z_mt_n.time_send_v(z_mt_n.jobg_begin_time_s, z_p.job_s, "END", opt_s);
            z_p.err_s = "";
        }
        else
        {
            // form_v prints nothing if the form was already shown.
            if (z_p.e4s_b(z_p.menu_security_s, "J", "P", "A"))
            {
                z_mt_n.cgi_n.form_v("");
            }
        }
        fin_v();
        return 0;
    }

    /// <summary>
    /// Doubles each single quote so that a value can sit inside a quoted SQL literal, so O'K
    /// becomes O''K. null is returned as null.
    /// </summary>
    private static string sql_text_s(string s_si)
    {
        return null == s_si ? s_si : s_si.Replace("'", "''");
    }

    /// <summary>
    /// Used for failures after the option file check. It closes SQL with z_p.ROLLBACK, stores the
    /// ERROR status with the three error texts, traces and sends the ERROR notice, then runs fin_v.
    /// rc stays 0, so err99_v writes no error file and the caller returns 0.
    /// </summary>
    private static void err_v()
    {
        z_mt_n.sql_n.sql_close_v(z_p.ROLLBACK, 1);
        z_mt_n.end_time_s = z_p.date_time_s(z_p.date_time_now_s(), 0);
        w_err_s = z_p.set_form_length_s(z_p.err_s + " " + z_p.err2_s + " " + z_p.err3_s, 200);
        z_mt_n.update_time("ERROR", w_err_s);
        end_s = "ERROR";
        net_send_s = "ERROR";
        z_mt_n.trace_v(0, "*?(ERROR)?*" + w_err_s);
        z_mt_n.time_send_v(z_mt_n.jobg_begin_time_s, z_p.job_s, "ERROR", w_err_s);
        fin_v();
    }

    /// <summary>
    /// Sends a short notice to client_s when one was given, then finishes through err99_v.
    /// </summary>
    private static void fin_v()
    {
        if (!z_p.e2s_b(client_s, ""))       // MSG送信
        {
            if (!z_p.e2s_b(end_s, "ERROR"))
            {                   // 復帰コード
                z_p.err_s = z_p.err2_s = z_p.err3_s = "";       // 元のエラーを消す
            }
            // The notice reads "MSG * /SERVER:client /TIME:0 (I)", then End or ERROR,
            // server/system, hh-mm/job and w_err_s.
            work_s = "MSG * /SERVER:" + client_s + " /TIME:0 (I) " + net_send_s + " " + z_p.server_name_s + "/" + z_p.system_s + " " + time_job_s + "/" + z_p.job_s + " " + w_err_s;
            // '>', '<', '|' and '&', which command shells read as redirection and chaining
            // operators, become '?' before the line is run. The line is then cut to 120
            // characters.
            work_s = z_p.replace_c_s(z_p.replace_c_s(z_p.replace_c_s(z_p.replace_c_s(work_s, '>', '?'), '<', '?'), '|', '?'), '&', '?');
            if (120 < z_p.length(work_s))
            {
                work_s = z_p.substring3_s(work_s, 0, 120);
            }
            if ('W' == z_p.os_c)
            {
                z_p.command(work_s);
            }
        }
        err99_v();
    }

    /// <summary>
    /// Every caller has already set rc to 9, so after the error text is formed, err99_v writes it
    /// to ERROR_&lt;job&gt;.TXT.
    /// </summary>
    private static void err9_v()
    {
        w_err_s = z_p.set_form_length_s(z_p.err_s + " " + z_p.err2_s + " " + z_p.err3_s, 200);
        err99_v();
    }

    /// <summary>
    /// Writes the error log file only for a nonzero rc, then closes any CGI page.
    /// </summary>
    private static void err99_v()
    {
        if (0 != rc)
        {
            z_p.log_file_v(0, "ERROR(" + z_p.job_s + ")" + w_err_s, "ERROR_" + z_p.job_s + ".TXT");
        }
        fine_v();
    }

    /// <summary>
    /// cgi_n exists only after begin_b has run, and end_v prints nothing once the page is already
    /// closed.
    /// </summary>
    private static void fine_v()
    {
        if (null != z_mt_n.cgi_n)
        {
            z_mt_n.cgi_n.end_v();
        }
    }
}
