/*
 * Holds the shared settings, session values and helper methods that other classes reach through
 * one instance. Construction copies the arguments and then, in sub_v, works out the OS kind,
 * separators, drive, version text, machine names and executable paths; the path, command and log
 * helpers read those fields, so they only give usable results after construction. Most string and
 * list helpers absorb out-of-range indexes by returning a default instead of throwing. Checks
 * report through shared fields: return_b for numeric parses, err_s for failures (paired with
 * SW_ERROR_5), e_err_s for string mismatches. Display-width and slicing methods all classify
 * characters through kind_code.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Threading;
using System.Text;

public partial class ii_z_l {
	/// <summary>
	/// Appended as the last character of service_name_s in sub_v.
	/// </summary>
	public readonly char FRAMEWORK_C = 'D';

	/// <summary>
	/// Prints only when trace_i is at most END; with the default field values END is 2, so only 0,
	/// 1 and 2 get through. A value that matches none of the branches below (BEGIN or END itself)
	/// gets an empty label, so its output line starts with "/".
	/// </summary>
	public void t_v(int trace_i,string s_i) {
		if(END<trace_i) return;
		string kind_s="";
		if(AA==trace_i) {
			kind_s="AA";
		} else if(ME==trace_i) {
			kind_s="ME";
		} else if(ME2==trace_i) {
			kind_s="ME2";
		} else if(KE==trace_i) {
			kind_s="KE";
		} else if(KE2==trace_i) {
			kind_s="KE2";
		} else if(LI==trace_i) {
			kind_s="LI";
		} else if(LI2==trace_i) {
			kind_s="LI2";
		} else if(PR==trace_i) {
			kind_s="PR";
		} else if(PR2==trace_i) {
			kind_s="PR2";
		} else if(SE==trace_i) {
			kind_s="SE";
		} else if(SE2==trace_i) {
			kind_s="SE2";
		}
		console_write_v(kind_s+"/"+s_i);
	}
	/// <summary>
	/// The int fields below copy these members. For an int-backed enum, GetHashCode returns the
	/// member's numeric value, so KE becomes 3 and SE2 becomes 12.
	/// </summary>
	public enum prog_e {BEGIN=0,AA=1,END=2,KE=3,ME=4,PR=5,SE=6,LI=7,LI2=8,KE2=9,ME2=10,PR2=11,SE2=12}
	/// <summary>
	/// Left at the default 0, which equals prog_e.BEGIN.
	/// </summary>
	public int BEGIN;
	public int END  =prog_e.END  .GetHashCode(); //期間
	public int AA   =prog_e.AA   .GetHashCode(); //設計
	public int ME   =prog_e.ME   .GetHashCode(); //メッセージ PHP
	public int ME2  =prog_e.ME2  .GetHashCode(); //メッセージ MYSQL
	public int KE   =prog_e.KE   .GetHashCode(); //鍵 PHP
	public int KE2  =prog_e.KE2  .GetHashCode(); //鍵 MYSQL
	public int LI   =prog_e.LI   .GetHashCode(); //統計-局
	public int LI2  =prog_e.LI2  .GetHashCode(); //統計-社
	public int PR   =prog_e.PR   .GetHashCode(); //プログラム
	public int PR2  =prog_e.PR2  .GetHashCode(); //プログラム
	public int SE   =prog_e.SE   .GetHashCode(); //セキュリティ
	public int SE2  =prog_e.SE2  .GetHashCode(); //セキュリティ

	/// <summary>
	/// Set by to_decimal_d, to_double_o and to_int_check to say whether the last parse passed.
	/// Every parse overwrites it, so read it before the next parse; compare does this after each
	/// call.
	/// </summary>
	public bool return_b;
	public int x_font2;

	public readonly string DUMMY_S = "";
	public int lang_font_org=12;
	public string lang_font_org_s = "MS Gothic";
	public char os_c =' ';
	public string main_program_s="";
	public string dir_s="";
	public string rm_s="";
	/// <summary>
	/// Written only on a mismatch by the e2s_b to e10s_b family. A match leaves it as it was, so it
	/// can still hold text from an earlier failed comparison.
	/// </summary>
	public string e_err_s = ""; //エラー発生時の内容

	/// <summary>
	/// Filled by the two-argument constructor with each command-line argument, in order.
	/// </summary>
	public System.Collections.Generic.List<string> s_arg_a=new System.Collections.Generic.List<string>();
	public string font_s="MS Gothic";

	public ii_version_l version_n;
	public ii_password_l password_n;

	//廃止予定
	public bool cgi_password_b=true;
	public string cgi_info_s = "";
	public string cgi_info_begin_s = "";
	public string cgi_info_job_s = "";
	public string cgi_info_end_s = "";

	//----- コンピュータ -----
	public string computer_name_s = "";
	public string server_name_s = "";
	public string computer_s;
	public string os_drive_s;
	public string os_ver_s;
	public string system_s = "";
	public string system_name_s = "";

	public readonly int SERVICE_PORT_NO = 65432;

	//----- デバイス -----
	public int sw_printer = 0;

	//----- 設定 -----
	public readonly int X_MAX = 80;
	public readonly int Y_MAX = 25;

	//サービスからの起動
	public int sw_cgi = 0;
	/// <summary>
	/// Return codes of the transaction outcome; NOT_TRANSACTION is the only negative one.
	/// </summary>
	public readonly int COMMIT = 0;
	public readonly int ROLLBACK = 1;
	public readonly int NOT_TRANSACTION = -1;
	public char head_c = 'N';
	public char input_c=' ';
	public string inp_out_s = "INP";
	public string receive_lang_s = "";
	public string receive_system_s = "";
	public string receive_job_s = "";
	public string receive_person_s = "";
	public string receive_computer_name_s = "";
	public string receive_s = "";
	public string receive_sw_s = "0";
	public int sleep_count = 0;
	public System.Collections.Generic.List<ii_data_l> da_security_a = new System.Collections.Generic.List<ii_data_l>();

	public int sw_program = -1;
	public int sw_mouse =-1;
	public string version_s;
	public string iv_s;
	public string[] parameter_sx;
	public bool sw_click_b;
	public int sw_exe;
	public int sw_setup;
	public int sw_job_use;
	public int sw_return_sql;
	public int timer = 0;
	public int sw_beep = 0;
	public int sw_beep_udp = 0;

	/// <summary>
	/// Connect and SQL timeouts; exe_param_s below holds the same two numbers as "30/600".
	/// </summary>
	public int timeout_connect = 30;
	public int timeout_sql = 600;

	//ログ用
	public string person_security_s = "";
	public string setup_s = "";
	public string hh_s = "";
	public string mm_s = "";

	public string menu_permission_s = "ZZZZ";
	public string part_s = "ZZ";
	public string lang_s = "JA";
	public string lang_system_s = "";
	public string real_test_s = "REAL";
	public string test_s = "REAL";

	public string trace_file_s = "_TRACE.TXT";
	public string trace_add_s = "OT";
	public string sw_trace_s = "";
	public string exe_name_s = "";
	public string bin_path_s = "";
	public string exe_option_s = "";
	public string exe_param_s = "30/600";
	public string exe_path_s = "";

	public string password_s="";
	public string job_name_s = "";
	public string title_s = "";
	public string menu_kind_s="NOT";
	public string password_check_s = "ng";
	public string password64_check_s = "NG";
	public string password_test_s = "";
	public string password_real_s = "";
	public string menu_security_s = "A";
	public string password_link_s = "";
	public string password_cgi_s = "";
	public string person_cgi_s = "";
	public string person_s = " ";
	public string person_name_s = "";
	//----- DB -------------
	public string db_soft_s = "";
	public char db_c = ' ';
	public string instance_s = "";
	public string registry_key_s = "";
	public string service_name_s;
	public string db_i_error_s = "";
	public string x_s="";
	public string set_s = "";
	public string trim_trim_s = "";
	public string db_error_s="";
	public int sql_limit = 0;
	public int sql_count_123 = 0;
	public string registry_s = "";
	public string person_permission_s = "";
	public string sql_s="";
	public string sql_old_s="";
	public string sql_program_s = "";
	public int split_count = 0;
	public int form_percent = 0;
	public string prog_save_s;
	/// <summary>
	/// date_time_edit_s reads these: "Y" gives year-month-day, "M" gives month-day-year and any
	/// other value gives day-month-year. date_sep_s is the separator only when that method gets
	/// sw_ii 1.
	/// </summary>
	public string date_ymd_s="Y";
	public string date_sep_s="-";
	public int db_record_cnt;
	public int db_column_cnt;
	public int db_affected_cnt;
	public int program_a_max;

	/// <summary>
	/// Failure text set by change_dir, process, word_b, the numeric parsers, the file helpers and
	/// server_bat. Callers usually check it after a false result or SW_ERROR_5.
	/// </summary>
	public string err_s = "";
	public string err11_s = "";
	public string err2_s = "";
	public string err21_s = "";
	public string err3_s="";

	public string job_s = "ZZZZ000000";
	public string job_cgi_s = "zzzz800000";

	//----- スクロール -----
	public int scroll_x_now = 0;
	public int x_now = 0;
	public int scroll_y_now = 0;
	public int y_now = 0;
	public string scroll_s = "";

	/// <summary>
	/// Each list alternates a one-character code with its label, separated by commas. A leading
	/// comma makes the first code empty; for example, CHECK2_TYPE2_DECIMAL_S maps "" to Normal and
	/// "C" to No Comma.
	/// </summary>
	public readonly string CHECK2_TYPE1_DECIMAL_S = "+,{Numeric}.[0-9],-,{Numeric}-.[0-9]";
	public readonly string CHECK2_TYPE2_DECIMAL_S = ",Normal,C,No Comma,Z,Display 0,E,C+Z";
	public readonly string CHECK2_TYPE1_NCHAR_S = "/,All,*,All+IME,!,Full All,N,Name[0-9A-Z_(Japanese)],:,File Name(Japanese),J,Japanese Only";
	/// <summary>
	/// TYPE1_NCHAR_S and TYPE2_NCHAR_S list only the codes, so a membership test can be a single
	/// character search.
	/// </summary>
	public readonly string TYPE1_NCHAR_S = "/*!N:J";
	public readonly string CHECK2_TYPE2_NCHAR_S = ",Normal,I,[^IO],L,[a-z],R,[a-z](Reverse),*,Display *,#,Display *[a-z],X,[^{}],K,Kana";
	public readonly string TYPE2_NCHAR_S = "K";
	public readonly string CHECK2_TYPE1_CHAR_S = ",Default(ASCII)[^`~{}]],9,[0-9],A,[0-9A-Z],B,BarCode39,C,[0-9A-Z] or -,D,Date(8),H,ASCII ALL,I,File Name,M,Name[0-9A-Z_],S,String(ASCII)[^`~{}]],T,DateTime(17),U,Upper(ASCII)[^ `~{}]],V,(ASCII)[^ ],Z,[A-Z]";
	public readonly string CHECK2_TYPE2_CHAR_S = ",Normal,I,[^IO],L,[a-z],R,[a-z](Reverse),*,Display *,#,Display *[a-z],X,[^{}]";
	public readonly string CHECK2_TYPE1_FLOAT_S = "F,Float";
	public readonly string CHECK2_TYPE1_INT_S = "+,{Numeric}[0-9],-,{Numeric}-[0-9]";
	public readonly string CHECK2_TYPE1_DATETIME_S = "E,DateTime";
	public string begin_program_s = "NOT";
	public string page_sw_s = "";
	public int db_cancel = -1;

	public System.Collections.Generic.List<ii_data_l> da_common_a=new System.Collections.Generic.List<ii_data_l>();
	public System.Collections.Generic.List<ii_data_l> da_fix_a=new System.Collections.Generic.List<ii_data_l>();
	public System.Collections.Generic.List<ii_data_l> da_sw_a=new System.Collections.Generic.List<ii_data_l>();
	public System.Collections.Generic.List<string> s_lang_a=new System.Collections.Generic.List<string>();
	public System.Collections.Generic.List<string> s_lang_name_a=new System.Collections.Generic.List<string>();
	public System.Collections.Generic.List<string> s_program_a=new System.Collections.Generic.List<string>();
	public System.Collections.Generic.List<string> s_program_name_a=new System.Collections.Generic.List<string>();
	public System.Collections.Generic.List<string> s_copy_etc_name_a=new System.Collections.Generic.List<string>();
	public System.Collections.Generic.List<int> i_copy_etc_start_a=new System.Collections.Generic.List<int>();
	public System.Collections.Generic.List<int> i_copy_etc_end_a=new System.Collections.Generic.List<int>();

	/// <summary>
	/// log_file_v keeps the first file name it receives here and ignores later names. log_add_s is
	/// the open mode it passes to the writer.
	/// </summary>
	private string log_file_s = "";
	private string log_add_s = "OT";

	/// <summary>
	/// Copies each argument into s_arg_a before sub_v runs. The other constructor leaves s_arg_a
	/// empty.
	/// </summary>
	public ii_z_l(string main_program_si,string[] arg_sxi) {
		for(int i_l=0;i_l<count_sx_i(arg_sxi);i_l++) {
			add_s(s_arg_a,arg_sxi[i_l]);
		}
		sub_v(main_program_si);
	}
	public ii_z_l(string main_program_si) {
		sub_v(main_program_si);
	}
	/// <summary>
	/// Setup shared by both constructors. It must finish before any path, command or log helper is
	/// used, because those helpers read os_c, dir_s and os_drive_s.
	/// </summary>
	private void sub_v(string main_program_si) {
		// These three hold the text, position and last delimiter used by prog_left_b, prog_word_b
		// and prog_skip_b.
		prog_n = new ii_zz_l();
		prog_s_n = new ii_zz_l();
		prog_c_n = new ii_zz_l();
		password_n = new ii_password_l(this);
		version_n = new ii_version_l(this);
		// Lets Encoding.GetEncoding resolve legacy code pages such as shift_jis and euc-jp, which
		// encode_s and encoding_n ask for by name.
		System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
		main_program_s = main_program_si;
		string system_dir_l = System.Environment.SystemDirectory;
		// A system directory with a drive colon at index 1 (such as C:\...) means 'W'. Anything
		// else, including a path of two characters or fewer, means 'U'.
		os_c = 2<system_dir_l.Length && ':'==system_dir_l[1]?'W':'U';
		// Splits VERSION2_S into digit groups of 4, 2 and 3 characters. The loops below strip
		// leading zeros but always keep at least one digit in each group: "0021","03","005" become
		// "21.3.5", and "0000" becomes "0".
		string v1_l = substring3_s(version_n.VERSION2_S,0,4);
		string v2_l = substring3_s(version_n.VERSION2_S,4,2);
		string v3_l = substring3_s(version_n.VERSION2_S,6,3);
		for(int i_l=0;i_l<3 && starts_with_b(v1_l,"0");i_l++) {
			v1_l = substring2_s(v1_l,1);
		}
		if(starts_with_b(v2_l,"0")) {
			v2_l = substring2_s(v2_l,1);
		}
		for(int i_l=0;i_l<2 && starts_with_b(v3_l,"0");i_l++) {
			v3_l = substring2_s(v3_l,1);
		}
		// Gives the form VERSION1/a.b.c; iv_s and the service name below also start from VERSION1.
		version_s = to_i_s(version_n.VERSION1)+"/"+v1_l+"."+v2_l+"."+v3_l;
		iv_s = "I"+to_i_s(version_n.VERSION1);
		// With a VERSION1 of 1, this gives "I1SRVCWD".
		service_name_s = iv_s+"SRVCW"+FRAMEWORK_C;
		computer_name_s = machine_name_s();
		server_name_s = upper_s(computer_name_s);
		// The upper-cased machine name with hyphens turned into underscores.
		computer_s = replace_c_s(server_name_s,'-','_');
		if('W'==os_c) {
			dir_s = "\\";
			rm_s = "DEL";
			// The drive prefix, such as "C:", is the first two characters of the system directory.
			// Other systems use "/home" as the root for every path helper.
			os_drive_s = substring3_s(System.Environment.SystemDirectory,0,2);
		} else {
			dir_s = "/";
			rm_s = "RM";
			os_drive_s = "/home";
		}
		os_ver_s = System.Environment.OSVersion.ToString();
		string command_line_l = System.Environment.CommandLine;
		// A quoted command line ends the program name at the closing quote, found by searching
		// from index 1; an unquoted one ends it at the first space. -1 (no end found) keeps the
		// whole line. For "\"C:\\A B\\x.dll\" -p", the cut stops at the closing quote, Trim
		// removes the opening one, and the name becomes C:\A B\x.exe.
		int space_l = starts_with_b(command_line_l,"\"")?index3c_i(command_line_l,'"',1):index2c_i(command_line_l,' ');
		exe_name_s = (-1==space_l?command_line_l:substring3_s(command_line_l,0,space_l)).Trim('"');
		exe_name_s = exe_name_s.Replace(".dll",".exe");
		exe_path_s = get_current_directory_s();
		int pos_l;
		// Scans backwards for the last separator; index 0 is never tested. bin_path_s keeps that
		// separator, so C:\A\x.exe gives C:\A\.
		for(pos_l=length(exe_name_s)-1;0<pos_l;pos_l--) {
			if(e2s_b(substring3_s(exe_name_s,pos_l,1),dir_s)) {
				break;
			}
		}
		bin_path_s = substring3_s(exe_name_s,0,pos_l+1);
	}

	public void console_write_v(string si) {
		Console.WriteLine(si);
	}
	public string console_read_s() {
		return Console.ReadLine();
	}

	/// <summary>
	/// Returns 0 for a null string by catching the exception from si.Length.
	/// </summary>
	public int length(string si) {
		try{
			return si.Length;
		} catch {
			return 0;
		}
	}
	public int at_s_i(string si,int ii) {
		return to_c_i(at_s_c(si,ii));
	}
	/// <summary>
	/// A negative index is treated as 0, and an index past the end gives a space. Many scanners
	/// here read past the end on purpose and see ' ' there.
	/// </summary>
	public char at_s_c(string si,int ii) {
		if(0>ii) {
			ii = 0;
		}
		if((si.Length)<ii+1) {
			return ' ';
		}
		return si.Substring(ii,1)[0];
	}
	public int to_c_i(char c_i) {
		return c_i;
	}
	public string to_c_s(char c_i) {
		return c_i.ToString();
	}

	public string to_i_s(int i_i) {
		return ""+i_i;
	}

	/// <summary>
	/// Builds a string from the char array and cuts it to at most i_i characters.
	/// </summary>
	public string to_cx_s(char[] cx_i,int i_i) {
		string s_l = ""+new string(cx_i);
		return substring3_s(s_l,0,i_i);
	}
	/// <summary>
	/// A negative start counts as 0, and a start at or past the end gives "".
	/// </summary>
	public string substring2_s(string si,int start) {
		if(0 > start) {
			start = 0;
		}
		if((si.Length)<start+1) {
			return "";
		}
		return si.Substring(start);
	}
	/// <summary>
	/// Clamps instead of throwing: ("ABCDE",3,10) gives "DE", ("ABC",5,1) gives "", and a negative
	/// length gives "".
	/// </summary>
	public string substring3_s(string si,int start,int length) {
		if(0 > start) {
			start = 0;
		}
		if(0 > length) {
			length = 0;
		}
		if((si.Length)<start+1) {
			return "";
		}
		if((si.Length)<start+length) {
			length = si.Length-start;
		}
		return si.Substring(start,length);
	}
	public string trim_s(string si) {
		return si.Trim();
	}
	public string trim_start_s(string si) {
		return si.TrimStart();
	}
	public string trim_end_s(string si) {
		return si.TrimEnd();
	}

	public string pad_start_s(string si,int ii) {
		return pad_start_s(si,ii,' ');
	}
	public string pad_start_s(string si,int ii,char ci) {
		return si.PadLeft(ii,ci);
	}
	public string pad_end_s(string si,int ii) {
		return pad_end_s(si,ii,' ');
	}
	public string pad_end_s(string si,int ii,char ci) {
		return si.PadRight(ii,ci);
	}
	public string lower_s(string si) {
		return si.ToLower();
	}
	public string upper_s(string si) {
		return si.ToUpper();
	}
	public System.Collections.Generic.List<string> to_sa_sa(System.Collections.Generic.List<string> s_ai) {
		return new System.Collections.Generic.List<string>(s_ai);
	}
	public System.Collections.Generic.List<char> to_ca_ca(System.Collections.Generic.List<char> c_ai) {
		return new System.Collections.Generic.List<char>(c_ai);
	}
	public string to1_i_s(int ii) {
		return System.Convert.ToString(ii);
	}
	/// <summary>
	/// Zero-pads to the width: (7,2) gives "07".
	/// </summary>
	public string to2_i_s(int ii,int length_ii) {
		return ii.ToString("D"+length_ii);
	}
	public string to_o_s(double oi) {
		return oi.ToString();
	}
	public string to_d_s(decimal di) {
		return di.ToString();
	}
	public string replace_c_s(string si,char before_ci,char after_ci) {
		return si.Replace(before_ci,after_ci);
	}
	public string replace_s_s(string si,string before_si,string after_si) {
		return si.Replace(before_si,after_si);
	}
	/// <summary>
	/// Normalizes the encoding name through encode_s. If that name cannot be resolved, or encoding
	/// fails, the input comes back unencoded.
	/// </summary>
	public string url_encode_s(string si,string encode_si) {
		encode_si = encode_s(encode_si);
		try {
			return System.Web.HttpUtility.UrlEncode(si,System.Text.Encoding.GetEncoding(encode_si));
		} catch {
			return si;
		}
	}
	/// <summary>
	/// "/" is tested on the raw argument and selects shift_jis. An empty name or any UTF-8 spelling
	/// gives utf-8, and unknown names are only lower-cased. Each failed e*_b test writes e_err_s as
	/// a side effect.
	/// </summary>
	public string encode_s(string encode_si) {
		string encode_u_s = upper_s(encode_si);
		if(e2s_b(encode_si,"/")) {
			return "shift_jis";
		} else if(e5s_b(encode_u_s,"","UTF_8","UTF-8","UTF8")) {
			return "utf-8";
		} else if(e4s_b(encode_u_s,"EUC_JP","EUC-JP","EUCJP")) {
			return "euc-jp";
		} else if(e4s_b(encode_u_s,"SHIFT_JIS","SHIFT-JIS","SJIS")) {
			return "shift_jis";
		} else {
			encode_si = lower_s(encode_si);
		}
		return encode_si;
	}
	/// <summary>
	/// Same fallback as url_encode_s: if decoding fails, the input comes back as it was.
	/// </summary>
	public string url_decode_s(string si,string encode_si) {
		encode_si = encode_s(encode_si);
		try {
			return System.Web.HttpUtility.UrlDecode(si,System.Text.Encoding.GetEncoding(encode_si));
		} catch {
			return si;
		}
	}
	/// <summary>
	/// Keeps the names of name=value pairs and drops the values. A value ends at a comma that is
	/// outside single quotes, and quotes are only tracked inside a value. Trace of "A=1,B='x,y',C":
	/// "A" is kept, the value 1 is dropped, ",B" is kept, the quoted comma is skipped, and ",C" is
	/// appended at the end, giving "A,B,C".
	/// </summary>
	public string name_only_s(string si) {
		string r_l="";
		int i_l,j_l;
		int type_l;
		for(i_l=j_l=type_l=0;i_l<length(si);i_l++) {
			if('\''==at_s_c(si,i_l)) {
				if(1==type_l) {
					type_l = 2;
				} else if(2==type_l) {
					type_l = 1;
				}
			} else if(0==type_l && e2c_b(at_s_c(si,i_l),'=')) {
				r_l += substring3_s(si,j_l,i_l-j_l);
				type_l = 1;
			} else if(1==type_l && e2c_b(at_s_c(si,i_l),',')) {
				type_l = 0;
				j_l = i_l;
			}
		}
		if(0==type_l) {
			r_l += substring3_s(si,j_l,i_l-j_l);
		}
		return r_l;
	}
	/// <summary>
	/// Clears the target list first, so it holds only the pieces of this split.
	/// </summary>
	public void split_s_v(System.Collections.Generic.List<string> s_out_ai,string si,char split_ci) {
		clear_s_v(s_out_ai);
		string[] w_sx_l = si.Split(split_ci);
		for(int i_l=0;i_l<count_sx_i(w_sx_l);i_l++) {
			add_s(s_out_ai,w_sx_l[i_l]);
		}
	}
	public string[] split_sx(string si,char split_ci) {
		return si.Split(split_ci);
	}
	public int index2s_i(string si,string find_si) {
		return index3s_i(si,find_si,0);
	}
	public int index3s_i(string si,string find_si,int start) {
		return si.IndexOf(find_si,start);
	}
	public int index2c_i(string si,char find_ci) {
		return index3c_i(si,find_ci,0);
	}
	public int index3c_i(string si,char find_ci,int start) {
		return si.IndexOf(find_ci,start);
	}
	public int index2sx_i(string[] sxi,string find_si) {
		return index3sx_i(sxi,find_si,0);
	}
	public int index3sx_i(string[] sxi,string find_si,int start) {
		return Array.IndexOf(sxi,find_si,start);
	}
	public int index2as_i(System.Collections.Generic.List<string> s_ai,string find_si) {
		return index3as_i(s_ai,find_si,0);
	}
	public int index3as_i(System.Collections.Generic.List<string> s_ai,string find_si,int start) {
		return s_ai.IndexOf(find_si,start);
	}
	public int index2ac_i(System.Collections.Generic.List<char> c_ai,char find_ci) {
		return index3ac_i(c_ai,find_ci,0);
	}
	public int index3ac_i(System.Collections.Generic.List<char> c_ai,char find_ci,int start) {
		return c_ai.IndexOf(find_ci,start);
	}
	public int last_index2s_i(string si,string find_si) {
		return si.LastIndexOf(find_si);
	}
	public int last_index3s_i(string si,string find_si,int start) {
		return si.LastIndexOf(find_si,start);
	}
	public int last_index2c_i(string si,char find_ci) {
		return si.LastIndexOf(find_ci);
	}
	public int last_index3c_i(string si,char find_ci,int start) {
		return si.LastIndexOf(find_ci,start);
	}
	public int index2sc_i(string si,string find_si) {
		return index3sc_i(si,find_si,0);
	}
	/// <summary>
	/// Finds the first position at or after start_i whose character is any one of the characters in
	/// find_si, like a character-set search. ("ab,c", ",\"", 0) gives 2. An empty find_si or no hit
	/// gives -1.
	/// </summary>
	public int index3sc_i(string si,string find_si,int start_i) {
		for(int i_l=start_i;i_l<length(si);i_l++) {
			for(int j_l=0;j_l<length(find_si);j_l++) {
				if(at_s_c(si,i_l)==at_s_c(find_si,j_l)) {
					return i_l;
				}
			}
		}
		return -1;
	}
	public bool ends_with_b(string si,string ends_si) {
		return si.EndsWith(ends_si);
	}
	public bool starts_with_b(string si,string starts_si) {
		return si.StartsWith(starts_si);
	}
	/// <summary>
	/// Returns 0 when conversion fails, so "0" and bad input look the same.
	/// </summary>
	public int to_int1s_i(string si) {
		try {
			return System.Convert.ToInt32(si);
		} catch {
			return 0;
		}
	}
	/// <summary>
	/// Parses in the given base, for example ("ff",16) gives 255; failure gives 0.
	/// </summary>
	public int to_int2s_i(string si,int ii) {
		try {
			return System.Convert.ToInt32(si,ii);
		} catch {
			return 0;
		}
	}
	/// <summary>
	/// A digit character gives its value; any other character fails to parse and gives 0.
	/// </summary>
	public int to_int_c_i(char ci) {
		return to_int1s_i(""+ci);
	}
	public char to_upper_c(char ci) {
		return char.ToUpper(ci);
	}
	public char to_lower_c(char ci) {
		return char.ToLower(ci);
	}
	public bool is_upper_b(char ci) {
		return char.IsUpper(ci);
	}
	public bool is_lower_b(char ci) {
		return char.IsLower(ci);
	}
	public bool is_digit_b(char ci) {
		return char.IsDigit(ci);
	}
	public bool is_letter_b(char ci) {
		return char.IsLetter(ci);
	}
	public int count_sx_i(string[] sxi) {
		return sxi.Length;
	}
	public int count_b_i(System.Collections.Generic.List<byte> b_ai) {
		return b_ai.Count;
	}
	public int count_c_i(System.Collections.Generic.List<char> c_ai) {
		return c_ai.Count;
	}
	public int count_da_i(System.Collections.Generic.List<ii_data_l> da_ai) {
		return da_ai.Count;
	}
	public int count_xm_i(System.Collections.Generic.List<ii_xml_json_l> xm_ai) {
		return xm_ai.Count;
	}
	public int count_pr_i(System.Collections.Generic.List<ii_program_l> pr_ai) {
		return pr_ai.Count;
	}
	public int count_i_i(System.Collections.Generic.List<int> i_ai) {
		return i_ai.Count;
	}
	public int count_f_i(System.Collections.Generic.List<float> f_ai) {
		return f_ai.Count;
	}
	public int count_p_i(System.Collections.Generic.List<ii_print_l> p_ai) {
		return p_ai.Count;
	}
	public int count_re_i(System.Collections.Generic.List<ii_read_l> re_ai) {
		return re_ai.Count;
	}
	public int count_s_i(System.Collections.Generic.List<string> s_ai) {
		return s_ai.Count;
	}
	public int count_wr_i(System.Collections.Generic.List<ii_write_l> wr_ai) {
		return wr_ai.Count;
	}
	public int max_value() {
		return int.MaxValue;
	}
	/// <summary>
	/// Each add_* method appends and returns the element just stored, so a call can add and use a
	/// new item in one expression.
	/// </summary>
	public byte add_b(System.Collections.Generic.List<byte> b_ai,byte n_i) {
		b_ai.Add(n_i);
		return b_ai[(b_ai.Count)-1];
	}
	public char add_c(System.Collections.Generic.List<char> c_ai,char n_i) {
		c_ai.Add(n_i);
		return c_ai[(c_ai.Count)-1];
	}
	public float add_f(System.Collections.Generic.List<float> f_ai,float n_i) {
		f_ai.Add(n_i);
		return f_ai[(f_ai.Count)-1];
	}
	public int add_i(System.Collections.Generic.List<int> i_ai,int n_i) {
		i_ai.Add(n_i);
		return i_ai[(i_ai.Count)-1];
	}
	public ii_data_l add_da(System.Collections.Generic.List<ii_data_l> da_ai,ii_data_l n_i) {
		da_ai.Add(n_i);
		return da_ai[(da_ai.Count)-1];
	}
	public ii_program_l add_pr(System.Collections.Generic.List<ii_program_l> pr_ai,ii_program_l n_i) {
		pr_ai.Add(n_i);
		return pr_ai[(pr_ai.Count)-1];
	}
	public ii_xml_json_l add_xm(System.Collections.Generic.List<ii_xml_json_l> xm_ai,ii_xml_json_l n_i) {
		xm_ai.Add(n_i);
		return xm_ai[(xm_ai.Count)-1];
	}
	public string add_s(System.Collections.Generic.List<string> s_ai,string n_i) {
		s_ai.Add(n_i);
		return s_ai[(s_ai.Count)-1];
	}
	public ii_read_l add_re(System.Collections.Generic.List<ii_read_l> re_ai,ii_read_l n_i) {
		re_ai.Add(n_i);
		return re_ai[(re_ai.Count)-1];
	}
	public ii_write_l add_wr(System.Collections.Generic.List<ii_write_l> wr_ai,ii_write_l n_i) {
		wr_ai.Add(n_i);
		return wr_ai[(wr_ai.Count)-1];
	}
	public void clear_b_v(System.Collections.Generic.List<byte> b_ai) {
		b_ai.Clear();
	}
	public void clear_c_v(System.Collections.Generic.List<char> c_ai) {
		c_ai.Clear();
	}
	public void clear_f_v(System.Collections.Generic.List<float> f_ai) {
		f_ai.Clear();
	}
	public void clear_i_v(System.Collections.Generic.List<int> i_ai) {
		i_ai.Clear();
	}
	public void clear_da_v(System.Collections.Generic.List<ii_data_l> da_ai) {
		da_ai.Clear();
	}
	public void clear_pr_v(System.Collections.Generic.List<ii_program_l> pr_ai) {
		pr_ai.Clear();
	}
	public void clear_xm_v(System.Collections.Generic.List<ii_xml_json_l> xm_ai) {
		xm_ai.Clear();
	}
	public void clear_re_v(System.Collections.Generic.List<ii_read_l> re_ai) {
		re_ai.Clear();
	}
	public void clear_s_v(System.Collections.Generic.List<string> s_ai) {
		s_ai.Clear();
	}
	public void clear_wr_v(System.Collections.Generic.List<ii_write_l> wr_ai) {
		wr_ai.Clear();
	}
	/// <summary>
	/// Each remove_* method swallows the exception for a bad index, so removing a missing position
	/// does nothing.
	/// </summary>
	public void remove_b_v(System.Collections.Generic.List<byte> b_ai,int ii) {
		try {
			b_ai.RemoveAt(ii);
		} catch {
		}
	}
	public void remove_c_v(System.Collections.Generic.List<char> c_ai,int ii) {
		try {
			c_ai.RemoveAt(ii);
		} catch {
		}
	}
	public void remove_i_v(System.Collections.Generic.List<int> i_ai,int ii) {
		try {
			i_ai.RemoveAt(ii);
		} catch {
		}
	}
	public void remove_da_v(System.Collections.Generic.List<ii_data_l> da_ai,int ii) {
		try {
			da_ai.RemoveAt(ii);
		} catch {
		}
	}
	public void remove_pr_v(System.Collections.Generic.List<ii_program_l> pr_ai,int ii) {
		try {
			pr_ai.RemoveAt(ii);
		} catch {
		}
	}
	public void remove_xm_v(System.Collections.Generic.List<ii_xml_json_l> xm_ai,int ii) {
		try {
			xm_ai.RemoveAt(ii);
		} catch {
		}
	}
	public void remove_re_v(System.Collections.Generic.List<ii_read_l> re_ai,int ii) {
		try {
			re_ai.RemoveAt(ii);
		} catch {
		}
	}
	public void remove_s_v(System.Collections.Generic.List<string> s_ai,int ii) {
		try {
			s_ai.RemoveAt(ii);
		} catch {
		}
	}
	public void remove_wr_v(System.Collections.Generic.List<ii_write_l> wr_ai,int ii) {
		try {
			wr_ai.RemoveAt(ii);
		} catch {
		}
	}
	/// <summary>
	/// The second argument goes to List.RemoveRange as its count argument.
	/// </summary>
	public void remove_range_c_v(System.Collections.Generic.List<char> c_ai,int start_ii,int end_ii) {
		c_ai.RemoveRange(start_ii,end_ii);
	}
	public void insert_c_v(System.Collections.Generic.List<char> c_ai,int ii,char ci) {
		c_ai.Insert(ii,ci);
	}
	public void insert_s_v(System.Collections.Generic.List<string> s_ai,int ii,string ni) {
		s_ai.Insert(ii,ni);
	}
	/// <summary>
	/// Each at_* method returns a default (0, ' ', "" or null) when the index is at or past Count.
	/// A negative index still goes to the list indexer, which throws.
	/// </summary>
	public byte at_b(System.Collections.Generic.List<byte> b_ai,int ii) {
		if(b_ai.Count>ii) {
			return b_ai[ii];
		}
		return 0;
	}
	public char at_c(System.Collections.Generic.List<char> c_ai,int ii) {
		if(c_ai.Count>ii) {
			return c_ai[ii];
		}
		return ' ';
	}
	public int at_i(System.Collections.Generic.List<int> i_ai,int ii) {
		if(i_ai.Count>ii) {
			return i_ai[ii];
		}
		return 0;
	}
	public ii_data_l at_da(System.Collections.Generic.List<ii_data_l> da_ai,int ii) {
		if(da_ai.Count>ii) {
			return da_ai[ii];
		}
		return null;
	}
	public ii_program_l at_pr(System.Collections.Generic.List<ii_program_l> pr_ai,int ii) {
		if(pr_ai.Count>ii) {
			return pr_ai[ii];
		}
		return null;
	}
	public ii_xml_json_l at_xm(System.Collections.Generic.List<ii_xml_json_l> xm_ai,int ii) {
		if(xm_ai.Count>ii) {
			return xm_ai[ii];
		}
		return null;
	}
	public float at_f(System.Collections.Generic.List<float> f_ai,int ii) {
		if(f_ai.Count>ii) {
			return f_ai[ii];
		}
		return 0;
	}
	public ii_read_l at_re(System.Collections.Generic.List<ii_read_l> re_ai,int ii) {
		if(re_ai.Count>ii) {
			return re_ai[ii];
		}
		return null;
	}
	public ii_write_l at_wr(System.Collections.Generic.List<ii_write_l> wr_ai,int ii) {
		if(wr_ai.Count>ii) {
			return wr_ai[ii];
		}
		return null;
	}
	public string at_s(System.Collections.Generic.List<string> s_ai,int ii) {
		if(s_ai.Count>ii) {
			return s_ai[ii];
		}
		return "";
	}
	/// <summary>
	/// Unlike at_*, the set_* methods do no bounds check and throw on a bad index.
	/// </summary>
	public void set_c_v(System.Collections.Generic.List<char> a_i,int i_i,char n_i) {
		a_i[i_i]=n_i;
	}
	public void set_i_v(System.Collections.Generic.List<int> a_i,int i_i,int n_i) {
		a_i[i_i]=n_i;
	}
	public void set_s_v(System.Collections.Generic.List<string> a_i,int i_i,string n_i) {
		a_i[i_i]=n_i;
	}

	public int length(byte[] b_yxi) {
		return b_yxi.Length;
	}
	/// <summary>
	/// True when the character at ii is a combining mark or a low surrogate, meaning it continues
	/// the character before it and does not start a new one.
	/// </summary>
	public bool low_code_b(string si,int ii) {
		if(e3i_b(kind_code(at_s_c(si,ii)),COMBINING_0,LOW_SURROGATE_5)) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Focus and switch states. SW_ERROR_5 is the failure return used across this class; 0 means
	/// success.
	/// </summary>
	public readonly int FOCUS_START_M2 = -2;
	public readonly int FOCUS_OFF_M1 = -1;
	public readonly int FOCUS_OFF_TO_ON_0 = 0;
	public readonly int FOCUS_ON_TO_ON_1 = 1;
	public readonly int FOCUS_MOUSE_MOVE_2 = 2;
	public readonly int SW_OFF_0 = 0;
	public readonly int SW_ON_1 = 1;
	public readonly int SW_ERROR_5 = 5;
	public readonly int SW_ABORT_9 = 9;
	/// <summary>
	/// Character kinds returned by kind_code. form_length relies on this numeric order, because
	/// kinds below KANA_3 return their own value as the width.
	/// </summary>
	public readonly int HALF_1 = 1;
	public readonly int FULL_2 = 2;
	public readonly int KANA_3 = 3;
	public readonly int HIGH_SURROGATE_4 = 4;
	public readonly int LOW_SURROGATE_5 = 5;
	public readonly int COMBINING_0 = 0;

	//汎用文字列の入れ物
	public string prog_word_s="";
	/// <summary>
	/// prog_n.i is the read position, prog_s_n.s the text being parsed and prog_c_n.c the last
	/// delimiter found.
	/// </summary>
	public ii_zz_l prog_n;
	public ii_zz_l prog_s_n;
	public ii_zz_l prog_c_n;

	/// <summary>
	/// The e2s_b to e10s_b family compares strings ordinally against each candidate. On a miss it
	/// records the value and the candidates, so e3s_b("X","A","B") leaves "\"X\" not in('A','B')"
	/// in e_err_s. The char and int variants below set nothing.
	/// </summary>
	public bool e2s_b(string s_si,string x1_si) {
		if(s_si==x1_si) {
			return true;
		}
		e_err_s = "\""+s_si+"\" not in('"+x1_si+"')";
		return false;
	}
	public bool e3s_b(string s_si,string x1_si,string x2_si) {
		if(s_si==x1_si || s_si==x2_si) {
			return true;
		}
		e_err_s = "\""+s_si+"\" not in('"+x1_si+"','"+x2_si+"')";
		return false;
	}
	public bool e4s_b(string s_si,string x1_si,string x2_si,string x3_si) {
		if(s_si==x1_si || s_si==x2_si || s_si==x3_si) {
			return true;
		}
		e_err_s = "\""+s_si+"\" not in('"+x1_si+"','"+x2_si+"','"+x3_si+"')";
		return false;
	}
	public bool e5s_b(string s_si,string x1_si,string x2_si,string x3_si,string x4_si) {
		if(s_si==x1_si || s_si==x2_si || s_si==x3_si || s_si==x4_si) {
			return true;
		}
		e_err_s = "\""+s_si+"\" not in('"+x1_si+"','"+x2_si+"','"+x3_si+"','"+x4_si+"')";
		return false;
	}
	public bool e6s_b(string s_si,string x1_si,string x2_si,string x3_si,string x4_si,string x5_si) {
		if(s_si==x1_si || s_si==x2_si || s_si==x3_si || s_si==x4_si || s_si==x5_si) {
			return true;
		}
		e_err_s = "\""+s_si+"\" not in('"+x1_si+"','"+x2_si+"','"+x3_si+"','"+x4_si+"','"+x5_si+"')";
		return false;
	}
	public bool e7s_b(string s_si,string x1_si,string x2_si,string x3_si,string x4_si,string x5_si,string x6_si) {
		if(s_si==x1_si || s_si==x2_si || s_si==x3_si || s_si==x4_si || s_si==x5_si || s_si==x6_si) {
			return true;
		}
		e_err_s = "\""+s_si+"\" not in('"+x1_si+"','"+x2_si+"','"+x3_si+"','"+x4_si+"','"+x5_si+"','"+x6_si+"')";
		return false;
	}
	public bool e8s_b(string s_si,string x1_si,string x2_si,string x3_si,string x4_si,string x5_si,string x6_si,string x7_si) {
		if(s_si==x1_si || s_si==x2_si || s_si==x3_si || s_si==x4_si || s_si==x5_si || s_si==x6_si || s_si==x7_si) {
			return true;
		}
		e_err_s = "\""+s_si+"\" not in('"+x1_si+"','"+x2_si+"','"+x3_si+"','"+x4_si+"','"+x5_si+"','"+x6_si+"','"+x7_si+"')";
		return false;
	}
	public bool e9s_b(string s_si,string x1_si,string x2_si,string x3_si,string x4_si,string x5_si,string x6_si,string x7_si,string x8_si) {
		if(s_si==x1_si || s_si==x2_si || s_si==x3_si || s_si==x4_si || s_si==x5_si || s_si==x6_si || s_si==x7_si || s_si==x8_si) {
			return true;
		}
		e_err_s = "\""+s_si+"\" not in('"+x1_si+"','"+x2_si+"','"+x3_si+"','"+x4_si+"','"+x5_si+"','"+x6_si+"','"+x7_si+"','"+x8_si+"')";
		return false;
	}
	public bool e10s_b(string s_si,string x1_si,string x2_si,string x3_si,string x4_si,string x5_si,string x6_si,string x7_si,string x8_si,string x9_si) {
		if(s_si==x1_si || s_si==x2_si || s_si==x3_si || s_si==x4_si || s_si==x5_si || s_si==x6_si || s_si==x7_si || s_si==x8_si || s_si==x9_si) {
			return true;
		}
		e_err_s = "\""+s_si+"\" not in('"+x1_si+"','"+x2_si+"','"+x3_si+"','"+x4_si+"','"+x5_si+"','"+x6_si+"','"+x7_si+"','"+x8_si+"','"+x9_si+"')";
		return false;
	}
	public bool e2c_b(char c_ci,char x1_ci) {
		if(c_ci==x1_ci) {
			return true;
		}
		return false;
	}
	public bool e3c_b(char c_ci,char x1_ci,char x2_ci) {
		if(c_ci==x1_ci || c_ci==x2_ci) {
			return true;
		}
		return false;
	}
	public bool e4c_b(char c_ci,char x1_ci,char x2_ci,char x3_ci) {
		if(c_ci==x1_ci || c_ci==x2_ci || c_ci==x3_ci) {
			return true;
		}
		return false;
	}
	public bool e5c_b(char c_ci,char x1_ci,char x2_ci,char x3_ci,char x4_ci) {
		if(c_ci==x1_ci || c_ci==x2_ci || c_ci==x3_ci || c_ci==x4_ci) {
			return true;
		}
		return false;
	}
	public bool e6c_b(char c_ci,char x1_ci,char x2_ci,char x3_ci,char x4_ci,char x5_ci) {
		if(c_ci==x1_ci || c_ci==x2_ci || c_ci==x3_ci || c_ci==x4_ci || c_ci==x5_ci) {
			return true;
		}
		return false;
	}
	public bool e7c_b(char c_ci,char x1_ci,char x2_ci,char x3_ci,char x4_ci,char x5_ci,char x6_ci) {
		if(c_ci==x1_ci || c_ci==x2_ci || c_ci==x3_ci || c_ci==x4_ci || c_ci==x5_ci || c_ci==x6_ci) {
			return true;
		}
		return false;
	}
	public bool e8c_b(char c_ci,char x1_ci,char x2_ci,char x3_ci,char x4_ci,char x5_ci,char x6_ci,char x7_ci) {
		if(c_ci==x1_ci || c_ci==x2_ci || c_ci==x3_ci || c_ci==x4_ci || c_ci==x5_ci || c_ci==x6_ci || c_ci==x7_ci) {
			return true;
		}
		return false;
	}
	public bool e9c_b(char c_ci,char x1_ci,char x2_ci,char x3_ci,char x4_ci,char x5_ci,char x6_ci,char x7_ci,char x8_ci) {
		if(c_ci==x1_ci || c_ci==x2_ci || c_ci==x3_ci || c_ci==x4_ci || c_ci==x5_ci || c_ci==x6_ci || c_ci==x7_ci || c_ci==x8_ci) {
			return true;
		}
		return false;
	}
	public bool e10c_b(char c_ci,char x1_ci,char x2_ci,char x3_ci,char x4_ci,char x5_ci,char x6_ci,char x7_ci,char x8_ci,char x9_ci) {
		if(c_ci==x1_ci || c_ci==x2_ci || c_ci==x3_ci || c_ci==x4_ci || c_ci==x5_ci || c_ci==x6_ci || c_ci==x7_ci || c_ci==x8_ci || c_ci==x9_ci) {
			return true;
		}
		return false;
	}
	public bool e2i_b(int i,int ix1) {
		if(i==ix1) {
			return true;
		}
		return false;
	}
	public bool e3i_b(int i,int ix1,int ix2) {
		if(i==ix1 || i==ix2) {
			return true;
		}
		return false;
	}
	public bool e4i_b(int i,int ix1,int ix2,int ix3) {
		if(i==ix1 || i==ix2 || i==ix3) {
			return true;
		}
		return false;
	}
	public bool e5i_b(int i,int ix1,int ix2,int ix3,int ix4) {
		if(i==ix1 || i==ix2 || i==ix3 || i==ix4) {
			return true;
		}
		return false;
	}
	public bool e6i_b(int i,int ix1,int ix2,int ix3,int ix4,int ix5) {
		if(i==ix1 || i==ix2 || i==ix3 || i==ix4 || i==ix5) {
			return true;
		}
		return false;
	}
	public bool e7i_b(int i,int ix1,int ix2,int ix3,int ix4,int ix5,int ix6) {
		if(i==ix1 || i==ix2 || i==ix3 || i==ix4 || i==ix5 || i==ix6) {
			return true;
		}
		return false;
	}
	public bool e8i_b(int i,int ix1,int ix2,int ix3,int ix4,int ix5,int ix6,int ix7) {
		if(i==ix1 || i==ix2 || i==ix3 || i==ix4 || i==ix5 || i==ix6 || i==ix7) {
			return true;
		}
		return false;
	}
	public bool e9i_b(int i,int ix1,int ix2,int ix3,int ix4,int ix5,int ix6,int ix7,int ix8) {
		if(i==ix1 || i==ix2 || i==ix3 || i==ix4 || i==ix5 || i==ix6 || i==ix7 || i==ix8) {
			return true;
		}
		return false;
	}
	public bool e10i_b(int i,int ix1,int ix2,int ix3,int ix4,int ix5,int ix6,int ix7,int ix8,int ix9) {
		if(i==ix1 || i==ix2 || i==ix3 || i==ix4 || i==ix5 || i==ix6 || i==ix7 || i==ix8 || i==ix9) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Keeps only the part of the host name before the first dot.
	/// </summary>
	public string machine_name_s() {
		string hostname = "";
		hostname = System.Environment.MachineName;
		return split_sx(hostname,'.')[0];
	}

	public string user_name_s() {
		return Environment.UserName;
	}
	public string get_current_directory_s() {
		return Environment.CurrentDirectory;
	}
	/// <summary>
	/// Treats a path as already located when its second character is ':' or it starts with the
	/// separator, "./" or "../" (or the backslash forms). at_s_c gives ' ' for short strings, so ""
	/// is false.
	/// </summary>
	public bool check_path_b(string si) {
		if(
			':'==at_s_c(si,1) ||
			starts_with_b(si,dir_s) ||
			starts_with_b(si,"."+dir_s) ||
			starts_with_b(si,".."+dir_s)
		) {
			return true;
		}
		return false;
	}
	/// <summary>
	/// Prefixes a bare name with the temp directory; paths that check_path_b accepts are returned
	/// unchanged.
	/// </summary>
	public string get_tmp_file_s(string si) {
		return (check_path_b(si)?"":get_tmp_path_s(dir_s)) + si;
	}
	public string get_tmp_path_s(string si) {
		return get_tmp_path_s(si,main_program_s);
	}
	/// <summary>
	/// Builds drive + sep + "I" + sep, then "I.&lt;system_s&gt;&lt;sep&gt;TMP_&lt;test_s&gt;" when
	/// time_s is "ITIME" and "TMP" otherwise, then si. On 'W' with drive "C:", system "AB" and test
	/// "REAL", passing "\\" gives C:\I\I.AB\TMP_REAL\. The one-argument form uses main_program_s as
	/// time_s.
	/// </summary>
	public string get_tmp_path_s(string si,string time_s) {
		return os_drive_s+dir_s+"I"+dir_s+(e2s_b(time_s,"ITIME")?"I."+system_s+dir_s+"TMP_"+test_s:"TMP")+si;
	}
	public string server_file_path_s() {
		return os_drive_s+dir_s+"I"+dir_s+"I."+system_s;
	}
	public string server_i_file_path_s() {
		return os_drive_s+dir_s+"I";
	}
	public string environment_s(string si) {
		try {
			return System.Environment.GetEnvironmentVariable(si);
		} catch {
			return "";
		}
	}
	///ドライブ名を取得する。
	public string drives_s() {
		string r_l="";
		foreach(System.IO.DriveInfo drive in System.IO.DriveInfo.GetDrives()) {
			r_l += ""+at_s_c(drive.Name,0);
		}
		return r_l;
	}
	public string new_line_s() {
		return Environment.NewLine;
	}
	public DateTime date_time_now_s() {
		return System.DateTime.Now;
	}
	/// <summary>
	/// Returns 0 on success. On failure it puts the exception message in err_s and returns
	/// SW_ERROR_5.
	/// </summary>
	public int change_dir(string s_si) {
		try {
			Directory.SetCurrentDirectory(s_si);
		} catch(Exception e_ni) {
			err_s = message_s(e_ni);
			return SW_ERROR_5;
		}
		return 0;
	}
	/// <summary>
	/// Check character: the sum of each character's position in the 43-character table, modulo 43,
	/// mapped back through the table. "A1" gives 10+1=11, which is 'B'. Any character outside the
	/// table gives "", and an empty input gives "0".
	/// </summary>
	public string code39_s(string s_si) {
		string base43_s = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ-. $/+%";
		int r_i;
		int sum_l=0;
		for(int i_l=0;i_l<length(s_si);i_l++) {
			r_i = index2c_i(base43_s,to_upper_c(at_s_c(s_si,i_l)));
			if(-1!=r_i) {
				sum_l += r_i;
			} else {
				return "";
			}
		}
		if(43<=sum_l) {
			sum_l %= 43;
		}
		return ""+at_s_c(base43_s,sum_l);
	}
	/// <summary>
	/// Inserts thousands separators in the integer part only. A leading '-' is neither counted nor
	/// decremented on. Trace of "-1234567.89": the last '.' is at 8, minus the sign gives 7 digits,
	/// and the first group is 7%3=1 digit, giving "-1,234,567.89". Inputs with three or fewer
	/// integer digits are returned unchanged.
	/// </summary>
	public string comma_s(string s_si) {
		string r_l="";
		string w_si="";
		int len_l = last_index2c_i(s_si,'.');
		if(-1==len_l) {
			len_l = length(s_si);
		}
		if(1<length(s_si) && '-'==at_s_c(s_si,0)) {
			len_l--;
		}
		int mod_l = (len_l -1)/3;
		if(0<mod_l) {
			mod_l = len_l%3;
			if(0==mod_l) {
				mod_l = 3;
			}
			w_si = s_si;
			r_l="";
			for(int i_l=0;i_l<length(w_si);i_l++) {
				r_l += ""+at_s_c(w_si,i_l);
				if(i_l+1==length(w_si) || '.'==at_s_c(w_si,i_l+1)) {
					mod_l = -1;
				}
				if(-1!=mod_l && '-'!=at_s_c(w_si,i_l)) {
					mod_l--;
				}
				if(0==mod_l) {
					r_l += ",";
					mod_l = 3;
				}
			}
		} else {
			r_l = s_si;
		}
		return r_l;
	}
	public int command(string s_si) {
		return command2(s_si,"");
	}

	/// <summary>
	/// Runs the text through "cmd /c" on 'W' and "sh -c" (quoted) elsewhere, waiting for exit. A
	/// non-zero exit code or a start failure returns SW_ERROR_5 with err_s set.
	/// </summary>
	public int command2(string s_si,string s2_si) {
		int rc_l=0;

		if('W'==os_c) {
			rc_l = process("cmd","/c "+s_si,s2_si,true);
		} else {
			rc_l = process("sh","-c \""+s_si+"\"",s2_si,true);
		}
		return rc_l;
	}

	/// <summary>
	/// Writes "=", "&lt;" or "&gt;" into s_ni.s, or leaves "?" when a number cannot be parsed.
	/// Returns 0 when the switch for that relation is 1, 1 when it is not, and 9 on a parse
	/// failure. Types '+' and '-' compare as decimal, 'F' as double, and anything else as ordinal
	/// strings with trailing spaces ignored. "10" against "9" gives "&gt;" as decimal but "&lt;" as
	/// text.
	/// </summary>
	public int compare(ii_zz_l s_ni,string s1_si,char type_ci,int sw_great_ii,int sw_e_ii,int sw_less_ii,string s2_si) {
		s_ni.s="?";
		//型
		if(e3c_b(type_ci,'+','-')) {
			// '-' is passed to the parser even when type_ci is '+', so negative values are
			// accepted for either sign type.
			decimal n1_l = to_decimal_d(s1_si,'-',decimal_d(0),1);
			if(return_b) {
				decimal n2_l = to_decimal_d(s2_si,'-',decimal_d(0),1);
				if(return_b) {
					if(n1_l==n2_l) {
						s_ni.s="=";
						if(1==sw_e_ii) {
							return 0;
						}
						return 1;
					}
					if(n1_l<n2_l) {
						s_ni.s="<";
						if(1==sw_less_ii) {
							return 0;
						}
						return 1;
					}
					s_ni.s=">";
					if(1==sw_great_ii) {
						return 0;
					}
					return 1;
				}
			}
			return 9;
		}
		if('F'==type_ci) {
			double n1_l = to_double_o(s1_si,'-',0,1);
			if(return_b) {
				double n2_l = to_double_o(s2_si,'-',0,1);
				if(return_b) {
					if(n1_l==n2_l) {
						s_ni.s="=";
						if(1==sw_e_ii) {
							return 0;
						}
						return 1;
					}
					if(n1_l<n2_l) {
						s_ni.s="<";
						if(1==sw_less_ii) {
							return 0;
						}
						return 1;
					}
					s_ni.s=">";
					if(1==sw_great_ii) {
						return 0;
					}
					return 1;
				}
			}
			return 9;
		}
		s1_si = trim_end_s(s1_si);
		s2_si = trim_end_s(s2_si);
		if(e2s_b(s1_si,s2_si)) {
			s_ni.s="=";
			if(1==sw_e_ii) {
				return 0;
			}
			return 1;
		}
		if(string.CompareOrdinal(s1_si,s2_si)<0) {
			s_ni.s="<";
			if(1==sw_less_ii) {
				return 0;
			}
			return 1;
		}
		s_ni.s=">";
		if(1==sw_great_ii) {
			return 0;
		}
		return 1;
	}
	/// <summary>
	/// For kinds ending in "CSV", the input is split at commas outside double quotes. Each field is
	/// trimmed, one pair of surrounding quotes is removed, doubled quotes become single ones, and a
	/// trailing comma adds a final empty field. a,"b,c", gives a / b,c / "". An empty input gives
	/// one empty field. Other kinds split on tabs, trimming trailing space from each piece.
	/// </summary>
	public void csv_in_v(System.Collections.Generic.List<string> s_ai,string s_si,string kind_si) {
		int i_l,j_l=0;
		int type_l=0;
		clear_s_v(s_ai);
		kind_si = upper_s(kind_si);
		if(ends_with_b(kind_si,"CSV")) {
			// ,と""
			j_l=0;
			for(i_l=0;;i_l++) {
				if(length(s_si)<=i_l || ',' == at_s_c(s_si,i_l) && 0 == type_l) {
					string s_l = trim_s(substring3_s(s_si,j_l,(i_l)-(j_l)));
					if(1<length(s_l) && '"' == at_s_c(s_l,0) && '"' == at_s_c(s_l,(length(s_l)-1))) {
						s_l = substring3_s(s_l,1,length(s_l)-2);
					}
					s_l = replace_s_s(s_l,"\"\"","\"");
					s_l = trim_end_s(s_l);
					add_s(s_ai,s_l);
					if(length(s_si)<=i_l) {
						break;
					}
					j_l=i_l+1;
					if(length(s_si)<=j_l) {
						add_s(s_ai,"");
						break;
					}
				} else {
					if('"' == at_s_c(s_si,i_l)) {
						if(0==type_l) {
							type_l=1;
						} else {
							type_l=0;
						}
					}
				}
			}
		} else {
			//TAB  \t
			string[] w_sx_l = split_sx(s_si,'\t');
			for(int i2_l=0;i2_l<count_sx_i(w_sx_l);i2_l++) {
				add_s(s_ai,trim_end_s(w_sx_l[i2_l]));
			}
		}
	}
	public string replace_rn_s(string s_si,char c_ci) {
		return replace_c_s(replace_c_s(s_si,'\r',c_ci),'\n',c_ci);
	}
	/// <summary>
	/// Returns the field text and writes the separator, "," or tab, into s_ni.s. CR and LF become
	/// '?' so a record stays on one line. For CSV, a field containing a comma or a quote is wrapped
	/// in quotes with inner quotes doubled: He said "hi" becomes "He said ""hi""".
	/// </summary>
	public string csv_out_s(ii_zz_l s_ni,string s_si,string kind_si) {
		kind_si = upper_s(kind_si);
		s_si = replace_rn_s(s_si,'?');
		if(ends_with_b(kind_si,"CSV")) {
			s_ni.s=",";
			if(-1!=index3sc_i(s_si,",\"",0)) {
				//,を含む場合
				return "\""+replace_s_s(s_si,"\"","\"\"")+"\"";
			}
		} else {
			//TAB  \t
			s_ni.s="\t";
		}
		return s_si;
	}
	/// <summary>
	/// Turns the first 8 characters into a valid yyyyMMdd string. Non-digit positions become '0', a
	/// year of 0000 becomes 0001, and sw 1 raises any earlier year to 1753. The month is clamped to
	/// 01..12. A day tens digit above 2 becomes 29 for February and 3 otherwise, and 31 is cut to
	/// 30 for months 04, 06, 09 and 11. February 29 becomes 28 in non-leap years. "00000231" gives
	/// "00010228", and "00011345" gives "00011231".
	/// </summary>
	public string date_good_s(string s_si,int sw) {
		char[] yyyymmdd_cx_l = new char[8];
		int i_l=0;
		int year_l=0;
		for(;i_l<8;i_l++) {
			yyyymmdd_cx_l[i_l] = '0';
		}
		for(i_l=0;8>i_l && length(s_si)>i_l;i_l++) {
			if('0'<=at_s_c(s_si,i_l) && '9'>=at_s_c(s_si,i_l)) {
				yyyymmdd_cx_l[i_l] = at_s_c(s_si,i_l);
			}
		}
		if('0'==yyyymmdd_cx_l[0] && '0'==yyyymmdd_cx_l[1] && '0'==yyyymmdd_cx_l[2] && '0'==yyyymmdd_cx_l[3]) {
			yyyymmdd_cx_l[3] = '1';
		}
		if(1==sw) {
			if(
				'1'>yyyymmdd_cx_l[0] ||
				('1'==yyyymmdd_cx_l[0] &&
					(
						'7'>yyyymmdd_cx_l[1] ||
						('7'==yyyymmdd_cx_l[1] &&
							(
								'5'>yyyymmdd_cx_l[2] ||
								('5'==yyyymmdd_cx_l[2] && '3'>yyyymmdd_cx_l[3])
							)
						)
					)
				)
			) {
				yyyymmdd_cx_l[0] = '1';
				yyyymmdd_cx_l[1] = '7';
				yyyymmdd_cx_l[2] = '5';
				yyyymmdd_cx_l[3] = '3';
			}
		}
		if('1'<yyyymmdd_cx_l[4]) {
			yyyymmdd_cx_l[4] = '1';
		}
		if('1'==yyyymmdd_cx_l[4]) {
			if('2'<yyyymmdd_cx_l[5]) {
				yyyymmdd_cx_l[5] = '2';
			}
		} else if('0'==yyyymmdd_cx_l[5]) {
			yyyymmdd_cx_l[5] = '1';
		}
		if('2'<yyyymmdd_cx_l[6]) {
			if('0'==yyyymmdd_cx_l[4] && '2'==yyyymmdd_cx_l[5]) {
				yyyymmdd_cx_l[6] = '2';
				yyyymmdd_cx_l[7] = '9';
			} else {
				yyyymmdd_cx_l[6] = '3';
			}
		}
		if('0'==yyyymmdd_cx_l[6]) {
			if('0'==yyyymmdd_cx_l[7]) {
				yyyymmdd_cx_l[7] = '1';
			}
		} else if('3'==yyyymmdd_cx_l[6] && '0'<yyyymmdd_cx_l[7]) {
			if(e4c_b(yyyymmdd_cx_l[5],'4','6','9') || ('1'==yyyymmdd_cx_l[4] && '1'==yyyymmdd_cx_l[5])) {
				yyyymmdd_cx_l[7]='0';
			} else {
				yyyymmdd_cx_l[7]='1';
			}
		}
		if('0'==yyyymmdd_cx_l[4] && '2'==yyyymmdd_cx_l[5] && '2'==yyyymmdd_cx_l[6] && '9'==yyyymmdd_cx_l[7]) {
			year_l=to_int1s_i(substring3_s(new string(yyyymmdd_cx_l),0,4));
			if(year_l%400 != 0) {
				if(year_l%100 == 0 || year_l%4 != 0) {
					//非閏年
					yyyymmdd_cx_l[7] = '8';
				}
			}
		}
		return to_cx_s(yyyymmdd_cx_l,8);
	}

	/// <summary>
	/// Takes the 9 characters after the date (HHmmss plus 3 fraction digits) and keeps non-digits
	/// as '0'. The hour is clamped to 23 and the minute and second tens digits to 5. 235959999 is
	/// lowered to 235959998. The date part is normalized with the 1753 floor.
	/// </summary>
	public string date_time_good_s(string s_si) {
		int i_l,j_l;
		char[] h9_cx_l = new char[9];
		for(i_l=0;i_l<9;i_l++) {
			h9_cx_l[i_l] = '0';
		}
		for(i_l=0,j_l=8;17>j_l && length(s_si)>j_l;j_l++) {
			if('0'<=at_s_c(s_si,j_l) && '9'>=at_s_c(s_si,j_l)) {
				h9_cx_l[i_l] = at_s_c(s_si,j_l);
			}
			i_l++;
		}
		if('2'<h9_cx_l[0]) {
			h9_cx_l[0] = '2';
		}
		if('2'==h9_cx_l[0] && '3'<h9_cx_l[1]) {
			h9_cx_l[1] = '3';
		}
		if('5'<h9_cx_l[2]) {
			h9_cx_l[2] = '5';
		}
		if('5'<h9_cx_l[4]) {
			h9_cx_l[4] = '5';
		}
		if('2'==h9_cx_l[0] && '3'==h9_cx_l[1] && '5'==h9_cx_l[2] && '9'==h9_cx_l[3] && '5'==h9_cx_l[4] && '9'==h9_cx_l[5] && '9'==h9_cx_l[6] && '9'==h9_cx_l[7] && '9'==h9_cx_l[8]) {
			h9_cx_l[8] = '8';
		}
		return date_good_s(s_si,1) + to_cx_s(h9_cx_l,9);
	}

	/// <summary>
	/// i_ii 0 gives a plain 17-digit yyyyMMddHHmmssfff string. Any other value gives yyyy-MM-dd
	/// HH:mm:ss.fff.
	/// </summary>
	public string date_time_s(DateTime DateTime_nni,int i_ii) {
		string sep1_s ="";
		string sep2_s ="";
		string sep3_s ="";
		string mps_s ="";
		if(i_ii!=0) {
			sep1_s ="-";
			sep2_s =" ";
			sep3_s =":";
			mps_s = ".";
		}
		return DateTime_nni.Year.ToString("d4")
		 +sep1_s+DateTime_nni.Month .ToString("d2")
		 +sep1_s+DateTime_nni.Day   .ToString("d2")
		 +sep2_s+DateTime_nni.Hour  .ToString("d2")
		 +sep3_s+DateTime_nni.Minute.ToString("d2")
		 +sep3_s+DateTime_nni.Second.ToString("d2")
		 +mps_s+DateTime_nni.Millisecond.ToString("d3");
	}
	/// <summary>
	/// Expects yyyyMMdd, optionally followed by HHmm, ss and fff; input shorter than 8 is returned
	/// as it is. sw_ii 0 adds no separators, 1 uses date_sep_s and the date_ymd_s order, and 2
	/// forces "-" with the year first. Time pieces are added only when the input is longer than 11,
	/// 13 and 16 characters.
	/// </summary>
	public string date_time_edit_s(string s_si, int sw_ii) {
		string r_l="";
		string sep1_s = "";
		string sep2_s = "";
		string sep3_s = "";
		string mps_s = "";
		if(sw_ii!=0) {
			sep1_s = 1==sw_ii?date_sep_s:"-";
			sep2_s = " ";
			sep3_s = ":";
			mps_s = ".";
		}
		if(8>length(s_si)) {
			return s_si;
		}
		//日付
		if(e2s_b(date_ymd_s,"Y") || 2==sw_ii) {
			r_l =
			 ""+at_s_c(s_si,0)
			 +""+at_s_c(s_si,1)
			 +""+at_s_c(s_si,2)
			 +""+at_s_c(s_si,3)
			 +sep1_s
			 +""+at_s_c(s_si,4)
			 +""+at_s_c(s_si,5)
			 +sep1_s
			 +""+at_s_c(s_si,6)
			 +""+at_s_c(s_si,7);
		} else if(e2s_b(date_ymd_s,"M")) {
			r_l =
			 ""+at_s_c(s_si,4)
			 +""+at_s_c(s_si,5)
			 +sep1_s
			 +""+at_s_c(s_si,6)
			 +""+at_s_c(s_si,7)
			 +sep1_s
			 +""+at_s_c(s_si,0)
			 +""+at_s_c(s_si,1)
			 +""+at_s_c(s_si,2)
			 +""+at_s_c(s_si,3);
		} else {
			r_l =
			 ""+at_s_c(s_si,6)
			 +""+at_s_c(s_si,7)
			 +sep1_s
			 +""+at_s_c(s_si,4)
			 +""+at_s_c(s_si,5)
			 +sep1_s
			 +""+at_s_c(s_si,0)
			 +""+at_s_c(s_si,1)
			 +""+at_s_c(s_si,2)
			 +""+at_s_c(s_si,3);
		}
		if(11<length(s_si)) {
			r_l
			 += sep2_s
			 +""+at_s_c(s_si,8)
			 +""+at_s_c(s_si,9)
			 +sep3_s
			 +""+at_s_c(s_si,10)
			 +""+at_s_c(s_si,11);
		}
		if(13<length(s_si)) {
			r_l
			 += sep3_s
			 +""+at_s_c(s_si,12)
			 +""+at_s_c(s_si,13);
		}
		if(16<length(s_si)) {
			r_l
			 += mps_s
			 +""+at_s_c(s_si,14)
			 +""+at_s_c(s_si,15)
			 +""+at_s_c(s_si,16);
		}
		return r_l;
	}

	/// <summary>
	/// Rejects any text containing "..\" or "../" and sets err_s. process runs this on both the
	/// program and its arguments before starting anything.
	/// </summary>
	public bool dot_dot_check_b(string s_si) {
		if(-1!=index2s_i(s_si,"..\\") || -1!=index2s_i(s_si,"../")) {
			err_s = "bad char (..\\ or ../)";
			return false;
		}
		return true;
	}

	/// <summary>
	/// Returns the trimmed text after the last '.'. With no dot the index is -1+1=0, so the whole
	/// string comes back trimmed. "a.b.csv" gives "csv".
	/// </summary>
	public string dot_string_s(string s_si) {
		return trim_s(substring2_s(s_si,last_index2c_i(s_si,'.')+1));
	}
	public int draw_string_len(string s_si,int i_ii) {
		if(HIGH_SURROGATE_4 == kind_code(at_s_c(s_si,i_ii))) {
			return 2;
		}
		int r_l = 1;
		while(true) {
			if(i_ii+r_l<length(s_si) && COMBINING_0 == kind_code(at_s_c(s_si,i_ii+r_l))) {
				r_l++;
			} else {
				break;
			}
		}
		return r_l;
	}
	public bool e_left_b(string find_si,string s_si) {
		ii_zz_l index_l = new ii_zz_l();
		return e_left_b(index_l,find_si,s_si);
	}
	/// <summary>
	/// Skips characters up to and including space from index_ni.i, then checks case-insensitively
	/// that find_si starts there. On a match the index moves past it; on a miss it stays where it
	/// was. For "  select x" and "SELECT" the result is true and the index becomes 8.
	/// </summary>
	public bool e_left_b(ii_zz_l index_ni,string find_si,string s_si) {
		int i_l = index_ni.i;
		for(;;) {
			if(length(s_si)<=i_l) {
				return false;
			}
			if(' '<at_s_c(s_si,i_l)) {
				break;
			}
			i_l++;
		}
		if(!starts_with_b(upper_s(substring2_s(s_si,i_l)),upper_s(find_si))) {
			return false;
		}
		index_ni.i = i_l+length(find_si);
		return true;
	}
	public bool find_char_b(char c_ci,string s_si) {
		if(-1==index2c_i(s_si,c_ci)) {
			return false;
		}
		return true;
	}
	///文字列s_s中の文字列find_sを検索し、文字列find_sの後の位置を返す。なければ-1。
	public int find_string(ii_zz_l i_n,string s_si,string find_si) {
		int j_l;
		int s_level_l=0;
		bool i1_flg_l=false;

		while(!(length(s_si) <= i_n.i)) {
			if('\'' == at_s_c(s_si,i_n.i)) {
				if(true == i1_flg_l)
					i1_flg_l=false;
				else
					i1_flg_l=true;
			}

			if(false == i1_flg_l) {
				if('(' == at_s_c(s_si,i_n.i)) {
					s_level_l++;
				}
				if(')' == at_s_c(s_si,i_n.i)) {
					s_level_l--;
				}

				if(0 == s_level_l) {
					for(j_l=0; !(length(find_si) <= j_l); j_l++) {
						if(j_l +(i_n.i) >= length(s_si) || at_s_c(find_si,j_l) != at_s_c(s_si,j_l +(i_n.i)) && (' '<at_s_c(find_si,j_l) || ' '<at_s_c(s_si,j_l +(i_n.i)))) {
							break;
						}
					}
					if(length(find_si) <= j_l) {
						i_n.i +=j_l;
						while(!(length(s_si) <= i_n.i)) {
							if(at_s_c(s_si,i_n.i) > ' ')
								break;
							i_n.i++;
						}
						break;
					}
				}
			}
			i_n.i++;
		}

		if(length(s_si) > i_n.i) {
			return(i_n.i);
		}
		return(-1);
	}
	/// <summary>
	/// Display width: combining marks 0, ASCII 1, other full characters 2, half-width kana 1, high
	/// surrogate 2, low surrogate 0.
	/// </summary>
	public int form_length(char c_ci) {
		int k_l = kind_code(c_ci);
		if(KANA_3 > k_l) {
			return k_l;
		}
		if(KANA_3 == k_l) {
			return 1;
		}
		if(LOW_SURROGATE_5 == k_l) {
			return 0;
		}
		return 2;
	}
	/// <summary>
	/// Moves i_n past the low half of a surrogate pair, so the caller's own increment then lands
	/// after the pair.
	/// </summary>
	public int form_length(ii_zz_l i_n,char c_ci) {
		if(HIGH_SURROGATE_4 == kind_code(c_ci)) {
			i_n.i++;
		}
		return form_length(c_ci);
	}
	public int form_length(string s_si) {
		return form_length(s_si,length(s_si));
	}
	/// <summary>
	/// Adds the widths of the first i_ii code units. "aあ" gives 1+2=3.
	/// </summary>
	public int form_length(string s_si,int i_ii) {
		int r_l = 0;
		ii_zz_l i_l = new ii_zz_l();
		while(i_ii > i_l.i && length(s_si) > i_l.i) {
			r_l += form_length(i_l,at_s_c(s_si,i_l.i));
			i_l.i++;
		}
		return r_l;
	}
	public int form_position(string s_si,int i_ii) {
		ii_zz_l te_l = new ii_zz_l();
		return form_position_sub(te_l,s_si,i_ii);
	}
	/// <summary>
	/// Walks forward until the accumulated width reaches i_ii and returns the code-unit index
	/// reached. length_ni receives the width actually used. Combining marks after a character are
	/// stepped over with it. For "aあb" and width 2, the walk stops after "あ" at index 2 with width
	/// 3.
	/// </summary>
	public int form_position_sub(ii_zz_l length_ni,string s_si,int i_ii) {
		int l_l;
		ii_zz_l i_l = new ii_zz_l();
		length_ni.i = i_l.i = 0;
		while(length(s_si) > i_l.i && i_ii > length_ni.i) {
			l_l = i_l.i;
			length_ni.i = length_ni.i +(form_length(i_l,at_s_c(s_si,i_l.i)));
			if(i_l.i == l_l) {
				i_l.i++;
				while(!(length(s_si) <= i_l.i)) {
					if(COMBINING_0 != kind_code(at_s_c(s_si,i_l.i)))
						break;
					i_l.i++;
				}
			} else {
				i_l.i++;
			}
		}
		return i_l.i;
	}

	/// <summary>
	/// Returns 0 when the width lands exactly on i_ii or the string ran out, and 1 when the target
	/// falls inside a wide character. The "aあb", width 2 case gives 1.
	/// </summary>
	public int form_position_code(string s_si,int i_ii) {
		int t_l;
		ii_zz_l te_l = new ii_zz_l();
		t_l = form_position_sub(te_l,s_si,i_ii);
		t_l = te_l.i == i_ii || length(s_si)==t_l?0:1;
		return t_l;
	}

	/// <summary>
	/// Looks up s_si in s_lang_name_a and returns the value at the same index of s_lang_a, so the
	/// two lists must stay aligned. Names starting with "MSG_" drop the first character of the
	/// value. An unknown name gives "".
	/// </summary>
	public string lang_find_s(string s_si) {
		int i_l;
		if(-1!=(i_l = index3as_i(s_lang_name_a,s_si,0))) {
			if(starts_with_b(s_si,"MSG_")) {
				return substring2_s(at_s(s_lang_a,i_l),1);
			}
			return at_s(s_lang_a,i_l);
		}
		return "";
	}
	/// <summary>
	/// Returns the value of one hex digit, with letters in either case, or -1 for any other
	/// character.
	/// </summary>
	public int hex(char c_ci) {
		char uc_l;
		if('0'<=c_ci && '9'>=c_ci) {
			return to_int_c_i(c_ci);
		}
		uc_l = to_upper_c(c_ci);
		if(e2c_b(uc_l,'A')) {
			return 10;
		}
		if(e2c_b(uc_l,'B')) {
			return 11;
		}
		if(e2c_b(uc_l,'C')) {
			return 12;
		}
		if(e2c_b(uc_l,'D')) {
			return 13;
		}
		if(e2c_b(uc_l,'E')) {
			return 14;
		}
		if(e2c_b(uc_l,'F')) {
			return 15;
		}
		return -1;
	}
	public int error_log(string msg_si) {
		return rc;
	}
	int rc=0;

	/// <summary>
	/// Weighted modulo-11 check digit. The starting weight (len-1)%6+2 makes the last character
	/// weigh 2; weights then fall by one per character toward the front and wrap from 1 back to 7.
	/// For digits, the value is the digit itself. "12" gives 1*3+2*2=7 and 11-7=4. A remainder of 0
	/// or 1 gives "0".
	/// </summary>
	public string digit11_s(string s_si) {
		char a_l;
		int i_l, teisu_l;
		int weight_l = (length(s_si) -1) % 6 + 2;
		int sum_l = 0;
		for(i_l=0; i_l < length(s_si); i_l++) {
			if(1 == weight_l) {
				weight_l = 7;
			}
			a_l = (char)((to_c_i(at_s_c(s_si,i_l)) & 0xf)|0x30);
			if('9' < a_l)
				a_l = (char)((to_c_i(a_l) & 0x37));
			sum_l += weight_l * to_int_c_i(a_l);
			weight_l--;
		}

		teisu_l = sum_l % 11;
		if(teisu_l == 0 || 1 == teisu_l)
			return "0";
		return to1_i_s(11 - teisu_l);
	}

	/// <summary>
	/// Steps only the first character: 0-8, a-y and A-Y go to the next character, and 9, z and Z
	/// wrap to 0, a and A. Other characters come back unchanged, and "" gives "".
	/// </summary>
	public string next_s(string s_si) {
		if(length(s_si) == 0) {
			return "";
		}
		if('9'==at_s_c(s_si,0)) {
			return "0";
		}
		if('z'==at_s_c(s_si,0)) {
			return "a";
		}
		if('Z'==at_s_c(s_si,0)) {
			return "A";
		}
		if('0' <= at_s_c(s_si,0) && '9' > at_s_c(s_si,0)) {
			return to_c_s((char)(to_c_i(at_s_c(s_si,0))+1));
		}
		if('a' <= at_s_c(s_si,0) && 'z' > at_s_c(s_si,0)) {
			return to_c_s((char)(to_c_i(at_s_c(s_si,0))+1));
		}
		if('A' <= at_s_c(s_si,0) && 'Z' > at_s_c(s_si,0)) {
			return to_c_s((char)(to_c_i(at_s_c(s_si,0))+1));
		}
		return to_c_s(at_s_c(s_si,0));
	}

	/// <summary>
	/// Normalizes a number written as text by keeping the sign, dropping leading zeros and dropping
	/// trailing fractional zeros along with a bare '.'. "-007.500" gives "-7.5", "5.000" gives "5"
	/// and "0.5" keeps its "0". "", "000" and anything with no digits left give "0".
	/// </summary>
	public string numeric_revision_s(string i_s) {
		int i_l=0, j_l=0, length_l=length(i_s);
		string r_l="";
		if(e2s_b(i_s,""))
			return "0";
		if('-' == at_s_c(i_s,0)) {
			i_l++;
			r_l = "-";
		}
		while(i_l < length(i_s) && '0' == at_s_c(i_s,i_l)) {
			i_l++;
		}
		j_l = i_l;
		int period_l=0, length1_l=1, length2_l=period_l;
		if(-1 != index2c_i(i_s,'.')) {
			length_l--;
			while(length_l > 0 && e3c_b(at_s_c(i_s,length_l),'0','.')) {
				if('.' == at_s_c(i_s,length_l)) {
					length2_l = length1_l;
					break;
				}
				length_l--;
			}
			if(length1_l != length2_l) {
				length_l++;
			}
		}
		if(j_l < length_l) {
			return r_l + (('.' == at_s_c(i_s,j_l)) ?"0":"") +substring3_s(i_s,j_l,length_l-j_l);
		}
		return "0";
	}

	///半角文字を全角文字に変更
	public string full_size_s(string s_si) {
		string half_s = "ｦｧｨｩｪｫｬｭｮｯｰｱｲｳｴｵｶｷｸｹｺｻｼｽｾｿﾀﾁﾂﾃﾄﾅﾆﾇﾈﾉﾊﾋﾌﾍﾎﾏﾐﾑﾒﾓﾔﾕﾖﾗﾘﾙﾚﾛﾜﾝ";
		string dak_s  = "00000000000000001111111111111110000022222000000000000000";
		string full_s = "ヲァィゥェォャュョッーアイウエオカキクケコサシスセ"+DUMMY_S+to_c_s('ソ')+DUMMY_S+"タチツテトナニヌネノハヒフヘホマミムメモヤユヨラリルレロワン";
		int i_l,j_l;
		string r_l="";
		int sw_l=0;
		int sw1_l=1;
		for(i_l=0;i_l<length(s_si);i_l++) {
			int dak_l;
			char c_l = at_s_c(s_si,i_l);
			char c2_l = length(s_si)>i_l+1?at_s_c(s_si,i_l+1):' ';
			if('!'<=c_l && '~'>=c_l) {
				c_l = (char)(to_c_i(c_l)+65248);
			} else if(65382<=c_l && 65439>=c_l) {
				dak_l = sw_l;
				for(j_l=0;j_l<length(half_s);j_l++) {
					if(c_l == at_s_c(half_s,j_l)) {
						dak_l = sw1_l;
						break;
					}
				}
				if(sw1_l == dak_l) {
					c_l = at_s_c(full_s,j_l);
					if('0' != at_s_c(dak_s,j_l)) {
						if(65438==c2_l) {
							c_l = (char)(to_c_i(c_l)+1);
							i_l++;
						} else if('2'==at_s_c(dak_s,j_l) && 65439==c2_l) {
							c_l = (char)(to_c_i(c_l)+2);
							i_l++;
						}
					}
				}
			}
			r_l += ""+c_l;
		}
		return r_l;
	}
	/// <summary>
	/// Check digit with weights alternating 3 and 1 so that the last character always weighs 3;
	/// non-digits count as 0. The result is (10 - sum%10)%10. "12" gives 1*1+2*3=7, so "3". An
	/// empty string gives "".
	/// </summary>
	public string jan_s(string s_si) {
		int j_l;
		int l1_l=length(s_si);
		if(1>l1_l) {
			return "";
		}
		int result_l=0,i1_l;
		int mod_l = l1_l%2;
		if(1==mod_l) {
			mod_l=3;
		} else {
			mod_l=1;
		}
		for(j_l=0;j_l<length(s_si);j_l++) {
			char ch_l = at_s_c(s_si,j_l);
			if('0' > ch_l || '9'<ch_l) {
				i1_l = 0;
			} else {
				i1_l = to_int_c_i(ch_l);
			}
			result_l += i1_l * mod_l;
			if(3==mod_l) {
				mod_l = 1;
			} else {
				mod_l = 3;
			}
		}
		result_l %= 10;
		result_l = 10-result_l;
		if(10==result_l) {
			result_l = 0;
		}
		return to1_i_s(result_l);
	}
	///文字コードの種類を返す。
	public int kind_code(char c_ci) {
		if(System.Globalization.UnicodeCategory.NonSpacingMark == char.GetUnicodeCategory(c_ci)) {
			return COMBINING_0;
		} else if(char.IsLowSurrogate(c_ci)) {
			return LOW_SURROGATE_5;
		}
		if(char.IsHighSurrogate(c_ci)) {
			return HIGH_SURROGATE_4;
		}
		if(65382<=c_ci && 65439>=c_ci) {
			return KANA_3;
		}
		if(127<c_ci) {
			return FULL_2;
		}
		return HALF_1;
	}

	/// <summary>
	/// Rejects "..": sequences, replaces CR and LF with spaces, and starts s1_si with s2_si as
	/// arguments. When b_bi is true, it waits and treats a non-zero exit code as failure ("Exit
	/// Code=n"). The process object is disposed whether or not starting succeeded.
	/// </summary>
	public int process(string s1_si, string s2_si, string s3_si, bool b_bi) {
		if(!dot_dot_check_b(s1_si)) {
			return SW_ERROR_5;
		}
		if(!dot_dot_check_b(s2_si)) {
			return SW_ERROR_5;
		}
		s1_si = replace_rn_s(s1_si,' ');
		s2_si = replace_rn_s(s2_si,' ');
		System.Diagnostics.Process p = null;
		try {
			p = System.Diagnostics.Process.Start(s1_si,s2_si);
			if(b_bi) {
				p.WaitForExit();
				int return_status_l = p.ExitCode;
				if(0 != return_status_l) {
					err_s = "Exit Code="+return_status_l;
					return SW_ERROR_5;
				}
			}
		} catch (System.Exception e_ni) {
			err_s = message_s(e_ni);
			return SW_ERROR_5;
		} finally {
			if(null != p) p.Dispose();
		}
		return 0;
	}
	/// <summary>
	/// These three share the prog_* cursor, so they continue from where the previous call stopped.
	/// prog_skip_b advances past the next delimiter without keeping the text.
	/// </summary>
	public bool prog_left_b(string s_si) {
		return e_left_b(prog_n,s_si,prog_s_n.s);
	}
	public bool prog_word_b(ii_zz_l s_ni,string s_si) {
		return word_b(s_ni,prog_n,prog_c_n,prog_s_n.s,s_si,1);
	}
	public bool prog_skip_b(string s_si) {
		ii_zz_l word_s_l = new ii_zz_l();
		return word_b(word_s_l,prog_n,prog_c_n,prog_s_n.s,s_si,0);
	}
	/// <summary>
	/// Cuts the text to the display width and then pads it with spaces to i_ii characters.
	/// </summary>
	public string fix_form_length_s(string s_si,int i_ii) {
		return pad_end_s(set_form_length_s(s_si,i_ii),i_ii);
	}
	/// <summary>
	/// Returns the longest prefix whose display width fits in i_ii. A wide character that would
	/// overflow is dropped whole, so ("aあb",2) gives "a".
	/// </summary>
	public string set_form_length_s(string s_si,int i_ii) {
		int width_l,start_l;
		int length_l=0;
		ii_zz_l i_l = new ii_zz_l();
		if(!e2s_b(s_si,"")) {
			for(i_l.i=0;i_l.i<length(s_si);i_l.i++) {
				start_l = i_l.i;
				width_l = form_length(i_l,at_s_c(s_si,i_l.i));
				if(length_l+width_l>i_ii) {
					return substring3_s(s_si,0,start_l);
				}
				length_l += width_l;
			}
		}
		return s_si;
	}
	/// <summary>
	/// Maps upper-case column type names to the check codes used elsewhere; unknown names fall back
	/// to " ", the same as CHAR.
	/// </summary>
	public string type_s(string type_si) {
		if(e4s_b(type_si,"CHAR","VARCHAR","VARCHAR2")) {
			return " ";
		}
		if(e6s_b(type_si,"NCHAR","NVARCHAR","NVARCHAR2","MCHAR","MVARCHAR")) {
			return "/";
		}
		if(e3s_b(type_si,"DECIMAL","INT")) {
			return "-";
		}
		if(e3s_b(type_si,"FLOAT","DOUBLE")) {
			return "F";
		}
		if(e4s_b(type_si,"DATETIME","TIMESTAMP","DATE")) {
			return "E";
		}
		return " ";
	}
	/// <summary>
	/// Searches from index_ni.i for the first character of char_si that is outside single quotes; a
	/// quote jumps the search to its closing quote. On a hit, s_ni.s gets the trimmed text before
	/// the delimiter (only when sw_set_ii is 1), char_c_ni.c gets the delimiter, and the index
	/// moves past it. "a 'x,y', b" with "," gives "a 'x,y'" and index 8. On a miss, the index goes
	/// to the end, c becomes '\0', s_ni.s gets the rest, and err_s is set.
	/// </summary>
	public bool word_b(ii_zz_l s_ni,ii_zz_l index_ni,ii_zz_l char_c_ni,string s_si,string char_si,int sw_set_ii) {
		int start_l = index_ni.i;
		bool found_l = false;
		while(length(s_si) > index_ni.i) {
			index_ni.i = index3sc_i(s_si,char_si+"'",index_ni.i);
			if(-1 == index_ni.i) {
				break;
			}
			if('\'' != at_s_c(s_si,index_ni.i)) {
				found_l = true;
				break;
			}
			index_ni.i++;
			if(length(s_si) <= index_ni.i) {
				break;
			}
			index_ni.i = index3c_i(s_si,'\'',index_ni.i);
			if(-1 == index_ni.i) {
				break;
			}
			index_ni.i++;
		}
		if(found_l) {
			if(1 == sw_set_ii) {
				s_ni.s = trim_s(substring3_s(s_si,start_l,index_ni.i-start_l));
			}
			char_c_ni.c = at_s_c(s_si,index_ni.i);
			index_ni.i++;
			return true;
		}
		index_ni.i = length(s_si);
		char_c_ni.c = '\0';
		if(1 == sw_set_ii) {
			s_ni.s = start_l < length(s_si)?substring2_s(s_si,start_l):"";
		}
		err_s = "not found ('"+char_si+"')";
		return false;
	}
	public decimal decimal_d(int i_ii) {
		return (decimal)i_ii;
	}
	/// <summary>
	/// An empty string counts as a valid 0. A parse failure, or a negative value with type '+',
	/// returns d_di and sets return_b false. err_s is written only when sw_ii is 1.
	/// Convert.ToDecimal uses the current culture's number format.
	/// </summary>
	public decimal to_decimal_d(string s_si,char type_ci,decimal d_di,int sw_ii) {
		decimal r_l = decimal_d(0);
		if(e2s_b(s_si,"")) {
			return_b = true;
			return decimal_d(0);
		}
		try {
			r_l = System.Convert.ToDecimal(s_si);
		} catch {
			if(1 == sw_ii) {
				err_s = "not numeric \""+s_si+"\"";
			}
			return_b = false;
			return d_di;
		}
		if('+' == type_ci && r_l < decimal_d(0)) {
			if(1 == sw_ii) {
				err_s = "not plus \""+s_si+"\"";
			}
			return_b = false;
			return d_di;
		}
		return_b = true;
		return r_l;
	}
	/// <summary>
	/// Same rules as to_decimal_d, for double.
	/// </summary>
	public double to_double_o(string s_si,char type_ci,double o_oi,int sw_ii) {
		double r_l = 0;
		if(e2s_b(s_si,"")) {
			return_b = true;
			return 0;
		}
		try {
			r_l = System.Convert.ToDouble(s_si);
		} catch {
			if(1 == sw_ii) {
				err_s = "not numeric \""+s_si+"\"";
			}
			return_b = false;
			return o_oi;
		}
		if('+' == type_ci && r_l < 0) {
			if(1 == sw_ii) {
				err_s = "not plus \""+s_si+"\"";
			}
			return_b = false;
			return o_oi;
		}
		return_b = true;
		return r_l;
	}
	public double to_double_o(string s_si,char type_ci,double o_oi) {
		return to_double_o(s_si,type_ci,o_oi,0);
	}
	public int to_int_check(string s_si,char type_ci,int i_ni) {
		return to_int_check(s_si,type_ci,i_ni,0);
	}
	/// <summary>
	/// An empty string becomes 0 and is still checked. Any type other than '-' rejects negatives,
	/// and '0' also rejects zero. Those two rejections return the parsed value, not i_ni; only a
	/// parse failure returns i_ni. ("",'0',5) returns 0 with return_b false.
	/// </summary>
	public int to_int_check(string s_si,char type_ci,int i_ni,int sw_ii) {
		int r_l = 0;
		if(!e2s_b(s_si,"")) {
			try {
				r_l = System.Convert.ToInt32(s_si);
			} catch {
				if(1 == sw_ii) {
					err_s = "not numeric \""+s_si+"\"";
				}
				return_b = false;
				return i_ni;
			}
		}
		if('-' != type_ci && 0 > r_l) {
			if(1 == sw_ii) {
				err_s = "not plus \""+s_si+"\"";
			}
			return_b = false;
			return r_l;
		}
		if('0' == type_ci && 0 == r_l) {
			if(1 == sw_ii) {
				err_s = "bad zero \""+s_si+"\"";
			}
			return_b = false;
			return r_l;
		}
		return_b = true;
		return r_l;
	}
	/// <summary>
	/// Joins the characters and then trims trailing whitespace.
	/// </summary>
	public string to_ca_s(System.Collections.Generic.List<char> c_ai) {
		string r_l = "";
		for(int i_l=0;i_l<count_c_i(c_ai);i_l++) {
			r_l += to_c_s(at_c(c_ai,i_l));
		}
		return trim_end_s(r_l);
	}
	/// <summary>
	/// data_ni.s receives read_data_s even when opening or reading failed, and the reader is closed
	/// in every case. The return value is the reader's code or SW_ERROR_5.
	/// </summary>
	public int read(string file_si,string encoding_si,ii_zz_l data_ni) {
		int rc_l = 0;
		ii_read_l read_l = new ii_read_l(this);
		data_ni.s = "";
		if(!read_l.open_b(file_si,encode_s(encoding_si))) {
			rc_l = SW_ERROR_5;
		}
		if(0 == rc_l) {
			rc_l = read_l.read();
		}
		data_ni.s = read_l.read_data_s;
		read_l.read_close_v();
		return rc_l;
	}
	/// <summary>
	/// Closes the writer even after a failed open or write; returns false if either step failed.
	/// </summary>
	public bool write_b(string file_si,string append_si,string encoding_si,string data_si) {
		bool r_l = true;
		ii_write_l write_l = new ii_write_l(this);
		if(!write_l.open_b(file_si,append_si,encode_s(encoding_si))) {
			r_l = false;
		}
		if(r_l) {
			r_l = write_l.write_b(data_si);
		}
		write_l.write_close_v();
		return r_l;
	}
	/// <summary>
	/// '#' is escaped first, so every later "#X" code in the output is unambiguous. arg_get_s must
	/// undo "#C" last. "a b#S" becomes "a#Sb#CS" and decodes back to "a b#S".
	/// </summary>
	public string arg_set_s(string s_si) {
		s_si = replace_s_s(s_si,"#","#C");
		s_si = replace_s_s(s_si,"\"","#Q");
		s_si = replace_s_s(s_si,"%","#P");
		s_si = replace_s_s(s_si,"!","#E");
		s_si = replace_s_s(s_si,"`","#A");
		s_si = replace_s_s(s_si,"\\","#Y");
		s_si = replace_s_s(s_si,"$","#D");
		return replace_s_s(s_si," ","#S");
	}
	public string arg_get_s(string s_si) {
		s_si = replace_s_s(s_si,"#Q","\"");
		s_si = replace_s_s(s_si,"#P","%");
		s_si = replace_s_s(s_si,"#E","!");
		s_si = replace_s_s(s_si,"#A","`");
		s_si = replace_s_s(s_si,"#Y","\\");
		s_si = replace_s_s(s_si,"#D","$");
		s_si = replace_s_s(s_si,"#S"," ");
		return replace_s_s(s_si,"#C","#");
	}
	/// <summary>
	/// Subtracts one second from an HHmmss string with borrowing: "120000" gives "115959" and
	/// "000000" gives "235959". Non-numeric parts parse as 0.
	/// </summary>
	public string before_one_sec_s(string s_si) {
		int hh_l = 0;
		int mi_l = 0;
		int ss_l = 0;
		try {
			ss_l = to_int1s_i(substring3_s(s_si,4,2));
			if(0 < ss_l) {
				ss_l--;
				s_si = substring3_s(s_si,0,4)+to2_i_s(ss_l,2);
			} else {
				mi_l = to_int1s_i(substring3_s(s_si,2,2));
				if(0 < mi_l) {
					mi_l--;
					s_si = substring3_s(s_si,0,2)+to2_i_s(mi_l,2)+"59";
				} else {
					hh_l = to_int1s_i(substring3_s(s_si,0,2));
					if(0 < hh_l) {
						hh_l--;
					} else {
						hh_l = 23;
					}
					s_si = to2_i_s(hh_l,2)+"5959";
				}
			}
		} catch {
		}
		return s_si;
	}
	/// <summary>
	/// For type '*' or '#', the trimmed text is replaced by one '*' per half-width or kana
	/// character and one full-width '＊' per full character or surrogate pair. Combining marks and
	/// lone low surrogates add nothing. Other types return the text unchanged.
	/// </summary>
	public string set_display_s(char type2_ci,string s_si) {
		if('*' == type2_ci || '#' == type2_ci) {
			string r_l = "";
			s_si = trim_s(s_si);
			for(int i_l=0;i_l<length(s_si);i_l++) {
				int kind_l = kind_code(at_s_c(s_si,i_l));
				if(e3i_b(kind_l,HALF_1,KANA_3)) {
					r_l += "*";
				} else if(e3i_b(kind_l,FULL_2,HIGH_SURROGATE_4)) {
					r_l += "＊";
				}
				if(HIGH_SURROGATE_4 == kind_l) {
					i_l++;
				}
			}
			return r_l;
		}
		return s_si;
	}
	/// <summary>
	/// A surrogate pair counts as one; a run of consecutive combining marks also counts as one.
	/// </summary>
	public int unicode_length(string s_si) {
		int r_l = 0;
		int i_l = 0;
		while(i_l < length(s_si)) {
			if(e3i_b(kind_code(at_s_c(s_si,i_l)),HIGH_SURROGATE_4,LOW_SURROGATE_5)) {
				i_l++;
			} else {
				while(COMBINING_0 == kind_code(at_s_c(s_si,i_l))) {
					i_l++;
				}
			}
			i_l++;
			r_l++;
		}
		return r_l;
	}
	/// <summary>
	/// Skips pos_ii-1 units (1-based), where a unit is a surrogate pair or a character with its
	/// following combining marks. len_ii -1 then returns the rest. Otherwise it takes up to len_ii
	/// units; with sw_ii 0 it also stops before a unit that would make the span exceed len_ii code
	/// units. ("abc",2,1,1) gives "b".
	/// </summary>
	public string set_unicode_s(string s_si,int pos_ii,int len_ii,int sw_ii) {
		int start_l = 1;
		int i_l = 0;
		for(;start_l < pos_ii && i_l < length(s_si);i_l++,start_l++) {
			if(e3i_b(kind_code(at_s_c(s_si,i_l)),HIGH_SURROGATE_4,LOW_SURROGATE_5)) {
				i_l++;
			}
			while(i_l+1 < length(s_si) && COMBINING_0 == kind_code(at_s_c(s_si,i_l+1))) {
				i_l++;
			}
		}
		if(i_l >= length(s_si)) {
			return "";
		}
		if(-1 == len_ii) {
			return substring2_s(s_si,i_l);
		}
		start_l = i_l;
		int last_l = i_l;
		int count_l = 0;
		while(count_l < len_ii && i_l < length(s_si)) {
			if(e3i_b(kind_code(at_s_c(s_si,i_l)),HIGH_SURROGATE_4,LOW_SURROGATE_5)) {
				i_l += 2;
			} else {
				i_l++;
				while(i_l < length(s_si) && COMBINING_0 == kind_code(at_s_c(s_si,i_l))) {
					i_l++;
				}
			}
			if(0 == sw_ii && len_ii < i_l-start_l) {
				i_l = last_l;
				break;
			}
			count_l++;
			if(count_l == len_ii) {
				break;
			}
			last_l = i_l;
		}
		if(i_l > length(s_si)) {
			i_l = length(s_si);
		}
		return substring3_s(s_si,start_l,i_l-start_l);
	}
	/// <summary>
	/// "/" means shift_jis on 'W' and UTF-8 elsewhere; "" means UTF-8. An unknown name sets err_s
	/// and returns null, so callers must check the result.
	/// </summary>
	public System.Text.Encoding encoding_n(string s_si) {
		try {
			return System.Text.Encoding.GetEncoding(encode_s(e2s_b(s_si,"/")?('W'==os_c?"SHIFT_JIS":"UTF-8"):(e2s_b(s_si,"")?"UTF-8":s_si)));
		} catch(System.ArgumentException) {
			err_s = "bad encoding \""+s_si+"\"("+encode_s(e2s_b(s_si,"")?"UTF-8":s_si)+")";
		}
		return null;
	}
	/// <summary>
	/// Commas inside single quotes do not split. The final piece is always added, so "" gives one
	/// empty item and "a," gives "a" and "".
	/// </summary>
	public void split_comma_s_v(System.Collections.Generic.List<string> s_split_comma_a,string s_si) {
		int start_l = 0;
		int type_l = 0;
		clear_s_v(s_split_comma_a);
		for(int i_l=0;i_l<length(s_si);i_l++) {
			if('\'' == at_s_c(s_si,i_l)) {
				type_l = 0 == type_l?1:0;
			}
			if(1 != type_l && ',' == at_s_c(s_si,i_l)) {
				add_s(s_split_comma_a,substring3_s(s_si,start_l,i_l-start_l));
				start_l = i_l+1;
			}
		}
		add_s(s_split_comma_a,substring2_s(s_si,start_l));
	}
	public string message_s(System.Exception e_ni) {
		return e_ni.Message;
	}
	/// <summary>
	/// Each file helper returns false on an exception. It sets err_s to error_si plus the exception
	/// message, or to "" when error_si is empty.
	/// </summary>
	public bool copy_file_b(string in_si,string out_si,string error_si) {
		bool r_l = true;
		try {
			File.Copy(in_si,out_si,true);
		} catch(Exception e_ni) {
			err_s = e2s_b(error_si,"")?"":error_si+" "+message_s(e_ni);
			r_l = false;
		}
		return r_l;
	}
	public bool delete_dir_b(string si,string error_si) {
		try {
			Directory.Delete(si,true);
			return true;
		} catch(Exception e_ni) {
			err_s = e2s_b(error_si,"")?"":error_si+" "+message_s(e_ni);
			return false;
		}
	}
	public bool delete_file_b(string si,string error_si) {
		try {
			File.Delete(si);
			return true;
		} catch(Exception e_ni) {
			err_s = e2s_b(error_si,"")?"":error_si+" "+message_s(e_ni);
			return false;
		}
	}
	/// <summary>
	/// Both names are resolved inside the temp directory before moving.
	/// </summary>
	public bool rename_file_b(string in_si,string out_si,string error_si) {
		try {
			in_si = get_tmp_path_s(dir_s)+in_si;
			out_si = get_tmp_path_s(dir_s)+out_si;
			File.Move(in_si,out_si);
			return true;
		} catch(Exception e_ni) {
			err_s = e2s_b(error_si,"")?"":error_si+" "+message_s(e_ni);
			return false;
		}
	}
	public bool make_directory_b(string si,string error_si) {
		try {
			Directory.CreateDirectory(si);
			return true;
		} catch(Exception e_ni) {
			err_s = e2s_b(error_si,"")?"":error_si+" "+message_s(e_ni);
			return false;
		}
	}

	public void sleep_v(int ii) {
		try {
			System.Threading.Thread.Sleep(ii);
		} catch(Exception) {
		}
	}
	public string to_yx_s(byte[] yxi) {
		try {
			return System.Text.Encoding.UTF8.GetString(yxi);
		} catch {
			return "";
		}
	}
	public string to_utf8_s(byte[] yxi,int start_i,int length_i) {
		try {
			return System.Text.Encoding.UTF8.GetString(yxi,start_i,length_i);
		} catch {
			return "";
		}
	}
	/// <summary>
	/// Both byte helpers return null on failure. If encoding_n returns null, the exception it
	/// causes is caught the same way.
	/// </summary>
	public byte[] to_utf8_yx(string si) {
		try {
			return System.Text.Encoding.UTF8.GetBytes(si);
		} catch {
			return null;
		}
	}
	public byte[] to_encode_yx(string si,string encode_si) {
		try {
			return encoding_n(encode_si).GetBytes(si);
		} catch {
			return null;
		}
	}
	public void log_file_v(int err_ii,string msg_si,string file_si) {
		if(e2s_b(log_file_s,"")) {
			log_file_s = file_si;
		} else {
			log_add_s = "ADD";
		}
		if(0 == err_ii) {
			log_add_s = "OT";
		}
		ii_write_l write_l = new ii_write_l(this);
		if(write_l.open_b(server_i_file_path_s()+dir_s+"SHARE"+dir_s+"MESSAGE"+dir_s+log_file_s,log_add_s,"UTF-8,W")) {
			write_l.write_b((9 != err_ii?"  ":"? ")+date_time_s(date_time_now_s(),1)+" "+msg_si);
			write_l.write_close_v();
		}
	}
	/// <summary>
	/// Pre-writes a placeholder to &lt;work&gt;.EXIT in the temp directory, then runs
	/// BAT\&lt;command&gt;, reads the file back and deletes it. Success requires the content to
	/// start with "!!!". The placeholder starts with "(", so if the batch never rewrites the file,
	/// the placeholder text becomes err_s and the call fails.
	/// </summary>
	public int server_bat(string work_si,string command_si) {
		string exit_file_l = get_tmp_path_s(dir_s,"ITIME")+work_si+".EXIT";
		ii_write_l write_l = new ii_write_l(this);
		int rc_l = 0;
		if(write_l.open_b(exit_file_l,"OT","/")) {
			write_l.write_b("(NOT START (SERVER,BAT,EXIT FILE,"+command_si+"))");
			write_l.write_close_v();
		} else {
			err_s = "(WRITE ERROR (SERVER,BAT,"+exit_file_l+"))";
			rc_l = SW_ERROR_5;
		}
		if(0 == rc_l) {
			if(0 != command(server_file_path_s()+dir_s+"BAT"+dir_s+command_si)) {
				err_s = "(ERRROR)"+command_si;
				rc_l = SW_ERROR_5;
			} else {
				ii_read_l read_l = new ii_read_l(this);
				if(read_l.open_b(exit_file_l,"/")) {
					int read_rc_l = read_l.read();
					read_l.read_close_v();
					delete_file_b(exit_file_l,"");
					if(0 == read_rc_l) {
						if(!starts_with_b(read_l.read_data_s,"!!!")) {
							err_s = read_l.read_data_s;
							rc_l = SW_ERROR_5;
						}
					} else {
						err_s = "(SPACE ERROR (SERVER,BAT,EXIT FILE,"+command_si+"))";
						rc_l = SW_ERROR_5;
					}
				} else {
					err_s = "(READ ERROR (SERVER,BAT,EXIT FILE,"+exit_file_l+"))"+exit_file_l;
					rc_l = SW_ERROR_5;
				}
			}
		}
		return rc_l;
	}
}
