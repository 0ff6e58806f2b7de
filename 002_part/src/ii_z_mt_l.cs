using System;
using System.Collections.Generic;
public class ii_z_mt_l
{
	public ii_data_l get_name_data_n;
	Random random_n;
	public ii_program_list_l program_list_n;
	public ii_program_l program_p;
	public ii_db_l db_n;
	public ii_sql_l sql_n;
	public ii_url_l url_n;
	public ii_zip_l zip_n;
	public int sw_err;
	public int sw_exit;
	public int sw_use_job;
	public ii_socket_l socket_n;
	public ii_z_l z_p;
	public ii_cgi_l cgi_n;
	int countup;
	void set_v(ii_z_l z_ni)
	{
		z_p = z_ni;
		db_n = new ii_db_l(z_p);
		sql_n = new ii_sql_l(z_p, this);
		url_n = new ii_url_l(z_p, this);
		zip_n = new ii_zip_l(z_p);
		get_name_data_n = new ii_data_l(z_p);
		socket_n = new ii_socket_l(z_p);
	}
	public void read_write_all_close_v()
	{
		int i = 0;
		for (; i < z_p.count_re_i(re_read_a); i++){ z_p.at_re(re_read_a, i).read_close_v();	}
		i = 0;
		for (; i < z_p.count_wr_i(wr_write_a); i++){ z_p.at_wr(wr_write_a, i).write_close_v(); }
		z_p.clear_re_v(re_read_a);
		z_p.clear_s_v(s_read_name_a);
		z_p.clear_wr_v(wr_write_a);
		z_p.clear_s_v(s_write_name_a);
	}
	public List<ii_read_l> re_read_a = new List<ii_read_l>();
	public List<string> s_read_name_a = new List<string>();
	public List<string> s_write_name_a = new List<string>();
	public List<ii_write_l> wr_write_a = new List<ii_write_l>();
	public char program_c = 'M';
	public string window_s = "00";
	public string pass_date_s = "";
	public string restore_db_s = "";
	public string jobg_begin_time_s = "";
	public string jobg_begin_job_s = "";
	public string jobg_begin_menu_s = "";
	public string status_s = "";
	public string begin_time_s = "";
	public string end_time_s = "";
	public string message_s = "";
	public string jobg_job_s = "";
	string old_jobg_begin_time_s = "";
	string old_jobg_begin_job_s = "";
	string old_jobg_begin_menu_s = "";
	string old_end_time_s = "";
	string old_end_job_s = "";
	string old_end_menu_s = "";
	string old_message_s = "*";
	string now_time = "";
	readonly string CC_S = ":\\/";
	public ii_z_mt_l(ii_z_l z_ni)
	{
		set_v(z_ni);
	}
	public int insert_time_log(string start_time_si, string job_si, string mark_si, string log_si)
	{
		now_time = z_p.date_time_s(z_p.date_time_now_s(), 0);
		if (z_p.e2s_b(z_p.test_s, "TEST") || 0 != z_p.sw_cgi)
		{
			return 0;
		}
		return sql_n.sql_dbo_zzzz1("INSERT INTO "
		+ sql_n.m_real_dbo_zzzzzz_s() + "_I_TIME_LOG_TABLE("
		+ z_insert_name_s()
		+ ",SYSTEM_NOW_TIME,SYSTEM_HH,SYSTEM_MIN,SYSTEM_MENU0,SYSTEM_COUNT,SYSTEM_BEGIN_TIME,SYSTEM_START_TIME,SYSTEM_JOB,SYSTEM_MARK,SYSTEM_LOG)VALUES("
		+ z_insert_value_s() + ",'"
		+ now_time + "','"
		+ z_p.hh_s + "',"
		+ sql_char_s(z_p.mm_s) + ",'"
		+ sql_string_s(z_p.substring3_s(job_si, 0, 4)) + "',"
		+ (++countup).ToString() + ","
		+ sql_char_s(jobg_begin_time_s) + "," + sql_char_s(start_time_si) + ",'" + sql_string_s(job_si) + "'," + sql_char_s(mark_si) + "," + sql_nchar_s(log_si) + ")");
	}
	public int update_time(string status_si, string message_si)
	{
		if (0 != z_p.sw_cgi)
		{
			if (z_p.e2s_b(status_si, "ERROR")) { cgi_n.abort_v(message_si); }
			return 0;
		}
		string s = "UPDATE " + sql_n.m_real_dbo_zzzzzz_s() + "_I_TIME_TABLE SET SYSTEM_" + z_p.test_s + "_STATUS=" + sql_char_s(status_si);
		if (!z_p.e2s_b(old_jobg_begin_time_s, jobg_begin_time_s)) { old_jobg_begin_time_s = jobg_begin_time_s;
			s = s + ",SYSTEM_" + z_p.test_s + "_BEGIN_TIME=" + sql_char_s(jobg_begin_time_s);
		}
		if (!z_p.e2s_b(old_jobg_begin_job_s, jobg_begin_job_s)) { old_jobg_begin_job_s = jobg_begin_job_s;
			s = s + ",SYSTEM_" + z_p.test_s + "_BEGIN_JOB=" + sql_char_s(jobg_begin_job_s);
		}
		if (!z_p.e2s_b(old_jobg_begin_menu_s, jobg_begin_menu_s)) { old_jobg_begin_menu_s = jobg_begin_menu_s;
			s = s + ",SYSTEM_" + z_p.test_s + "_BEGIN_MENU=" + sql_nchar_s(jobg_begin_menu_s);
		}
		if (!z_p.e2s_b(old_end_time_s, end_time_s)) { old_end_time_s = end_time_s;
			s = s + ",SYSTEM_" + z_p.test_s + "_END_TIME=" + sql_char_s(end_time_s);
		}
		if (!z_p.e2s_b(old_end_job_s, z_p.job_s)) { old_end_job_s = z_p.job_s;
			s = s + ",SYSTEM_" + z_p.test_s + "_END_JOB=" + sql_char_s(z_p.job_s);
		}
		if (!z_p.e2s_b(old_end_menu_s, z_p.job_name_s)) { old_end_menu_s = z_p.job_name_s;
			s = s + ",SYSTEM_" + z_p.test_s + "_END_MENU=" + sql_nchar_s(z_p.job_name_s);
		}
		if (!z_p.e2s_b(old_message_s, message_si)) { old_message_s = message_si;
			s = s + ",SYSTEM_" + z_p.test_s + "_MESSAGE=" + sql_nchar_s(message_si);
		}
		return sql_n.sql_dbo_zzzz1(s + " WHERE SYSTEM_HH=" + sql_char_s(z_p.hh_s) + " AND SYSTEM_MIN=" + sql_char_s(z_p.mm_s));
	}
	public void time_send_v(string start_time_si, string job_si, string mark_si, string log_si)
	{
		insert_time_log(start_time_si, job_si, mark_si, log_si);
		if (z_p.sw_cgi != 0){ return; }
		socket_n.send("99", "", log_si);
		z_p.sleep_v(3000);
	}
	public string get_tmp_or_same_file_s(string si)
	{
		return ((-1 != z_p.index3sc_i(si, CC_S, 0)) ? "" : z_p.get_tmp_path_s(z_p.dir_s)) + si;
	}
	public bool menu_check_b(string op_si)
	{
		if (!z_p.e2s_b(z_p.menu_permission_s, "ZZZZ"))
		{
			if (z_p.e2s_b(z_p.main_program_s, "IMENU"))
			{
				if (!z_p.e2s_b(z_p.menu_security_s, "A"))
				{
					z_p.err_s = "(" + op_si + ") _MENU_SECURITY!='A'";
					return false;
				}
			}
			else
			{
				z_p.err_s = "(" + op_si + ") _MENU_PERMISSION!='ZZZZ'";
				return false;
			}
		}
		return true;
	}
	public bool check_part_b(string part_si,string op_s)
	{
		if (!z_p.e2s_b(z_p.menu_permission_s, "ZZZZ"))
		{
			z_p.err_s = "(" + op_s + ") _MENU_PERMISSION!='ZZZZ'";
			return false;
		}
		if (2 != z_p.length(part_si))
		{
			z_p.err_s = "(" + op_s + ") @LENGTH!=2 (" + part_si + ")";
			return false;
		}
		if (z_p.e2s_b(z_p.main_program_s, "IMENU"))
		{
			if (z_p.e2s_b(z_p.menu_security_s, "X"))
			{
				z_p.err_s = "(" + op_s + ") _MENU_SECURITY='X'";
				return false;
			}
		}
		return true;
	}
	public bool check_permission_b(string permission_si, string op_s)
	{
		if (!z_p.e2s_b(z_p.menu_permission_s, "ZZZZ"))
		{
			z_p.err_s = "(" + op_s + ") _MENU_PERMISSION!='ZZZZ'";
			return false;
		}
		if (4 != z_p.length(permission_si))
		{
			z_p.err_s = "(" + op_s + ") @LENGTH!=4 (" + permission_si + ")";
			return false;
		}
		if (z_p.e2s_b(z_p.main_program_s, "IMENU"))
		{
			if (z_p.e2s_b(z_p.menu_security_s, "X"))
			{
				z_p.err_s = "(" + op_s + ") _MENU_SECURITY='X'";
				return false;
			}
			if (!z_p.e2s_b(permission_si, "ZZZZ"))
			{
				if (!z_p.e3s_b(z_p.person_permission_s, "ZZZZ", permission_si))
				{
					z_p.err_s = "(" + op_s + ") _PERSON_PERMISSION!='" + permission_si + "'";
					return false;
				}
			}
		}
		return true;
	}
	public bool read_program_b()
	{
		z_p.clear_s_v(z_p.s_program_name_a);
		z_p.clear_s_v(z_p.s_program_a);
		z_p.program_a_max = 0;
		z_p.clear_s_v(z_p.s_copy_etc_name_a);
		z_p.clear_i_v(z_p.i_copy_etc_start_a);
		z_p.clear_i_v(z_p.i_copy_etc_end_a);
		if (!job_program_b()){ return false; }
		if (0 != sql_n.sql_dbo_zzzz2(z_p.s_program_a, z_p.sql_program_s)){ return false; }
		if (0 == z_p.count_s_i(z_p.s_program_a))
		{
			z_p.err_s = "program is null";
			return false;
		}
		z_p.program_a_max = z_p.count_s_i(z_p.s_program_a);
		return true;
	}
	public string alias_s(string alias_si)
	{
		int tc = 0;
		int str_i = 0;
		if (z_p.starts_with_b(alias_si, "&")) { tc = 1; }
		if (z_p.ends_with_b(alias_si, ".")) { str_i = 1; }
		return z_p.substring3_s(alias_si, tc, z_p.length(alias_si) - tc - str_i);
	}
	public string set_alias_s(string name_si)
	{
		string[] a = z_p.split_sx(name_si, '.');
		string s = "";
		if (1 < z_p.count_sx_i(a))
		{
			s = ((2 == z_p.count_sx_i(a))
			&& (3 <= z_p.length(z_p.trim_s(a[0])))
			&& (z_p.starts_with_b(z_p.trim_s(a[0]), "S") || z_p.starts_with_b(z_p.trim_s(a[0]), "E") || z_p.starts_with_b(z_p.trim_s(a[0]), "T")))
			? z_p.substring2_s(z_p.trim_s(a[0]), 1) : z_p.trim_s(a[z_p.count_sx_i(a) - 2]);
		}
		return (!z_p.e2s_b(s, "")) ? s : program_p.table_alias_s;
	}
	public string set_alias_column_name_s(string name_si)
	{
		string s = set_alias_s(name_si);
		return s + ((z_p.e2s_b(s, "") ? "" : ".")) + z_p.dot_string_s(name_si); 
	}
	public string set_column_names_s(string names_si)
	{
		return set_column_names_s(names_si, 0);
	}
	public string set_column_names_s(string names_si, int skip_ii)
	{
		names_si = z_p.trim_s(names_si);
		if(z_p.e2s_b(names_si, ""))
		{
			return "";
		}
		string[] x = z_p.split_sx(names_si, ',');
		string new_type_name_s = "";
		string new_sep_s = "";
		for (int i = skip_ii; i < z_p.count_sx_i(x); i++)
		{
			new_type_name_s += new_sep_s + z_p.dot_string_s(x[i]);
			new_sep_s = ",";
		}
		return new_type_name_s;
	}
	public string password_s(string ltr_si)
	{
		return z_p.password_n.pwddb_s((z_p.e2s_b(ltr_si, "REAL")) ? z_p.password_real_s : (z_p.e2s_b(ltr_si, "TEST")) ? z_p.password_test_s : z_p.password_link_s, "_PASSWORD_" + ltr_si, "OUT");
	}
	public string alias_s(ii_zz_l sya_ni, ii_zz_l at_ni, ii_zz_l ast_ni, ii_zz_l amp_ni, ii_data_l data_ni)
	{
		sya_ni.i = ast_ni.i = at_ni.i = amp_ni.i = 0;
		int i = 0;
		for (; 0 < z_p.length(data_ni.alias_s) - i; i++)
		{
			if ('@' == z_p.at_s_c(data_ni.alias_s, i)) { at_ni.i++; }
			else if ('*' == z_p.at_s_c(data_ni.alias_s, i)) { ast_ni.i++; }
			else if ('&' == z_p.at_s_c(data_ni.alias_s, i)) { amp_ni.i++; }
			else if ('#' == z_p.at_s_c(data_ni.alias_s, i)) { sya_ni.i++; }
			else { break; }
		}
		string s = z_p.substring3_s(data_ni.alias_s, i, z_p.length(data_ni.alias_s) - i - ((z_p.ends_with_b(data_ni.alias_s, ".") ? 1 : 0)));
		if (z_p.e2s_b(s, ""))
		{
			s = set_alias_s(data_ni.name_s);
		}
		return (z_p.e2s_b(s, "")) ? set_alias_s(data_ni.name_s) : s;
	}
	public string set_where_s(ii_data_l data_ni)
	{
		string op_s;
		string nchar_s = "";
		string fdata_s = data_ni.data_s;
		if (z_p.e4c_b(z_p.at_s_c(data_ni.type1_s, 0), '+', '-', 'F'))
		{
			op_s = ">=";
			if (z_p.e2s_b(fdata_s, "")) { fdata_s = "0"; }
		}
		else if ('E' == z_p.at_s_c(data_ni.type1_s, 0))
		{
			if (z_p.length(fdata_s) < 8) { fdata_s = "17530101"; }
			if ('I' == z_p.db_c)
			{
				fdata_s = z_p.substring3_s(fdata_s, 0, 4) + "-" + z_p.substring3_s(fdata_s, 4, 2) + "-" + z_p.substring3_s(fdata_s, 6, 2) + " 00:00:00";
			}
			op_s = ">=";
		}
		else { op_s = " LIKE "; nchar_s = "L"; }
		if (('O' == data_ni.mark2_c) || ('K' == data_ni.mark1_c))
		{
			op_s = "=";
			nchar_s = "";
		}
		if (!z_p.e2s_b(data_ni.mark3_s, ""))
		{
			op_s = data_ni.mark3_s; nchar_s = "";
		}
		if (z_p.e4s_b(data_ni.mark3_s, "L", "I", "E"))
		{
			op_s = " LIKE "; nchar_s = data_ni.mark3_s;
		}
		return ((z_p.e2s_b(data_ni.select_s, "")) 
		? ((z_p.e2s_b(data_ni.mark3_s, "E")) ? "RTRIM(" : "") + set_alias_column_name_s(data_ni.name_s) + ((z_p.e2s_b(data_ni.mark3_s, "E")) ? ")" : "") 
		: edit_s(data_ni.select_s)) + op_s + sql_data_s(data_ni, nchar_s);
	}
	public string check_and_s(string check_si, string check63_si, string check64_si, string check65_si, string check66_si)
	{
		string all_s = z_p.trim_s(((z_p.starts_with_b(check_si, "SECTION2") || (z_p.starts_with_b(check_si, "SELECT2")) || (z_p.starts_with_b(check_si, "LISTBOX2"))) ? "" : check63_si) + check64_si + check65_si + check66_si);
		if (!z_p.e2s_b(all_s, ""))
		{
			return ((z_p.e2s_b(all_s, "?_AND_SPACE?")) ? all_s : " AND(" + all_s + ")") + z_p.new_line_s();
		}
		else{ return ""; }
	}
	public void common_counter_v()
	{
		z_p.add_da(z_p.da_common_a, new ii_data_l("_COUNTER", z_p));
		z_p.at_da(z_p.da_common_a, 0).length0 = 3;
		z_p.at_da(z_p.da_common_a, 0).length1 = 3;
		z_p.at_da(z_p.da_common_a, 0).type1_s = "+";
	}
	public ii_data_l common_set_data_n(string s1_si, string s2_si)
	{
		int i = 0;
		for (; 0 < z_p.count_da_i(z_p.da_common_a) - i; i++)
		{
			if (z_p.e2s_b(s1_si, z_p.at_da(z_p.da_common_a, i).name_s))
			{
				z_p.at_da(z_p.da_common_a, i).data_s = s2_si;
				break;
			}
		}
		if (0 >= z_p.count_da_i(z_p.da_common_a) - i)
		{
			z_p.add_da(z_p.da_common_a, new ii_data_l(s1_si, s2_si, "", z_p));
			i = z_p.count_da_i(z_p.da_common_a) - 1;
		}
		return z_p.at_da(z_p.da_common_a, i);
	}
	public bool name_value_b(ii_zz_l name_ni, ii_zz_l value_ni, string s_si)
	{
		int i;
		if (-1 == (i = z_p.index2c_i(s_si, '=')))
		{
			name_ni.s = "#" + z_p.upper_s(z_p.trim_s(s_si));
			value_ni.s = "";
			return false;
		}
		name_ni.s = "#" + z_p.upper_s(z_p.trim_s(z_p.substring3_s(s_si, 0, i)));
		value_ni.s = z_p.trim_s(z_p.substring2_s(s_si, i + 1));
		return true;
	}
	public string edit_s(string s_si)
	{
		ii_zz_l s_l = new ii_zz_l();
		edit_b(s_l, s_si);
		return s_l.s;
	}
	public bool edit_b(ii_zz_l s_ni, string s_si)
	{
		bool b = true;
		int i = 0;
		int j;
		int k = 0;
		string s1 = "";
		string s2 = "";
		s_ni.s = "";
		ii_zz_l da_l = new ii_zz_l();
		ii_zz_l ty_l = new ii_zz_l();
		for(j = 0; 0 < z_p.length(s_si) - j; j++)
		{
			if ('\'' == z_p.at_s_c(s_si, j))
			{
				if (0 == k) 
				{
					k = 1; 
				}
				else 
				{ 
					k = 0;
				}
			}
			else if ('?' == z_p.at_s_c(s_si, j))
			{
				s_ni.s += z_p.substring3_s(s_si, i, j - i);
				i = j;
				if (-1 == (j = z_p.index3c_i(s_si, '?', i + 1)))
				{
					if (z_p.e2s_b(s2, "")) { s2 = "? not Even"; }
					b = false;
					break;
				}
				s1 = z_p.substring3_s(s_si, i + 1, j - i - 1);
				if (z_p.e2s_b(s1, "") || (!program_p.get_data_b(da_l, ty_l, s1)))
				{
					if (z_p.e2s_b(s2, ""))
					{
						if (z_p.e2s_b(s1, "")) { s2 = "data name is space"; }
						else { s2 = z_p.err_s; }
					}
					b = false;
					s_ni.s += z_p.substring3_s(s_si, i, j - i + 1);
				}
				else
				{
					if (z_p.e2s_b(da_l.s, "") && z_p.e3c_b(ty_l.c, '+', '-')) { da_l.s = "0"; }
					if((z_p.e2s_b(da_l.s, ""))
						&& (0 < z_p.length(s_ni.s))
						&& ('\'' == z_p.at_s_c(s_ni.s, z_p.length(s_ni.s) - 1) 
						&& (j + 1 < z_p.length(s_si))
						&& ('\'' == z_p.at_s_c(s_si, j + 1)))
					){ da_l.s = " "; }
					s_ni.s += (1 == k) ? sql_string_s(da_l.s) : da_l.s;			
				}
				i = j + 1;
				if (i >= z_p.length(s_si)) break;
			}
		}
		if (i < z_p.length(s_si)){s_ni.s += z_p.substring2_s(s_si, i);}
		if (b == false)
		{
			z_p.err_s = s2;
		}
		return b;
	}
	public bool set_name_data_b(List<ii_data_l>da_ai, string name_si, string data_si)
	{
		if (get_name_b(da_ai, name_si))
		{
			if (z_p.e2s_b(data_si, get_name_data_n.data_s)){ return false; }
			get_name_data_n.data_s = data_si;
			return true;
		}
		z_p.add_da(da_ai, new ii_data_l(name_si, data_si, "", z_p));
		return true;
	}
	public bool get_name_add_b(List<ii_data_l> da_ai, string name_si)
	{
		return get_name3_b(da_ai, name_si, 1);
	}
	public bool get_name_b(List<ii_data_l> da_ai, string name_si)
	{
		return get_name3_b(da_ai, name_si, 0);
	}
	bool get_name3_b(List<ii_data_l> da_ai, string name_si, int sw_ii)
	{
		for (int i = 0; z_p.count_da_i(da_ai) > i; i++)
		{
			if (z_p.e2s_b(name_si, z_p.at_da(da_ai, i).name_s))
			{
				get_name_data_n = z_p.at_da(da_ai, i);
				return true;
			}
		}
		if (1 == sw_ii)
		{
			z_p.add_da(da_ai, get_name_data_n = new ii_data_l(name_si, "", "", z_p));
			return true;
		}
		get_name_data_n = null;
		return false;
	}

	public bool init_sw_b()
	{
		return (sql_n.select_etc(z_p.da_sw_a, "%") == 0);
	}
	public bool init_fix_b()
	{
		return (0 == sql_n.select_etc(z_p.da_fix_a, "@"));
	}
	public bool job_program_b()
	{
		z_p.sql_program_s = "";
		string union_s = "";
		string sql_s = "SELECT SYSTEM_COPY1,SYSTEM_COPY2,SYSTEM_COPY3,SYSTEM_COPY4,SYSTEM_COPY5" + z_p.DUMMY_S + "," + z_p.DUMMY_S
		+ ('D' == z_p.db_c ? "CAST(" : "") + z_p.DUMMY_S + "SYSTEM_PERMISSION"
		+ z_p.DUMMY_S + ('D' == z_p.db_c ? " AS VARCHAR(4))" : "") + z_p.DUMMY_S + ",SYSTEM_PART,SYSTEM_SECURITY,SYSTEM_PROGRAM_KIND,SYSTEM_MENU" + z_p.DUMMY_S
		+ " FROM " + sql_n.m_real_dbo_zzzzzz_s() + "_I_MENU_TABLE WHERE SYSTEM_LANG=" + sql_char_s(z_p.lang_s) + " AND SYSTEM_MENU0='" + sql_string_s(z_p.substring3_s(z_p.job_s, 0, 4)) + "'"
		+ " AND SYSTEM_MENU1='" + sql_string_s(z_p.substring3_s(z_p.job_s, 4, 2)) + "' AND SYSTEM_MENU2='" + sql_string_s(z_p.substring3_s(z_p.job_s, 6, 2)) + "' AND SYSTEM_MENU3='" + sql_string_s(z_p.substring3_s(z_p.job_s, 8, 2)) + "'" + z_p.DUMMY_S
		+ " AND SYSTEM_TEST IN(' '" + z_p.DUMMY_S + (z_p.e2s_b(z_p.test_s, "TEST") ? ",'TEST','REAL'" : "") + z_p.DUMMY_S + ") AND Z_CANCEL=' '";
		if (0 != sql_n.sql_dbo_zzzz1(sql_s)) { return false; }
		if (0 == z_p.db_record_cnt)
		{
			z_p.err_s = "not found menu (" + z_p.job_s + ")";
			return false;
		}
		program_p.job_permission_default_s = z_p.menu_permission_s = z_p.at_s(sql_n.s_sql_a, 5);
		z_p.part_s = z_p.at_s(sql_n.s_sql_a, 6);
		z_p.menu_security_s = z_p.at_s(sql_n.s_sql_a, 7);
		z_p.menu_kind_s = z_p.at_s(sql_n.s_sql_a, 8);
		z_p.inp_out_s = z_p.e2s_b(z_p.menu_kind_s, "INPUT") ? "INP" : "OUT";
		z_p.job_name_s = z_p.at_s(sql_n.s_sql_a, 9);
		z_p.add_s(z_p.s_program_name_a, z_p.job_s);
		int i = 0;
		while (z_p.e2s_b(z_p.at_s(sql_n.s_sql_a, 1), "ZZZZZZZZZZ"))
		{
			string job_s = z_p.trim_s(z_p.at_s(sql_n.s_sql_a, 0));
			z_p.add_s(z_p.s_program_name_a, job_s);
			sql_s = "SELECT SYSTEM_COPY1,SYSTEM_COPY2,SYSTEM_COPY3,SYSTEM_COPY4,SYSTEM_COPY5" + z_p.DUMMY_S + "," + z_p.DUMMY_S
			+ ('D' == z_p.db_c ? " CAST(" : "") + z_p.DUMMY_S + "SYSTEM_PERMISSION"
			+ z_p.DUMMY_S + ('D' == z_p.db_c ? " AS VARCHAR(4))" : "") + z_p.DUMMY_S + ",SYSTEM_PART,SYSTEM_SECURITY,SYSTEM_PROGRAM_KIND,SYSTEM_MENU" + z_p.DUMMY_S
			+ " FROM " + sql_n.m_real_dbo_zzzzzz_s() + "_I_MENU_TABLE WHERE SYSTEM_LANG=" + sql_char_s(z_p.lang_s) + " AND SYSTEM_MENU0='" + sql_string_s(z_p.substring3_s(job_s, 0, 4)) + "' AND SYSTEM_MENU1='" + sql_string_s(z_p.substring3_s(job_s, 4, 2)) + "' AND SYSTEM_MENU2='" + sql_string_s(z_p.substring3_s(job_s, 6, 2)) + "' AND SYSTEM_MENU3='" + sql_string_s(z_p.substring3_s(job_s, 8, 2)) + "'" + z_p.DUMMY_S
			+ " AND SYSTEM_TEST IN(' '" + (z_p.e2s_b(z_p.test_s, "TEST") ? ",'TEST','REAL'" : "") + ") AND Z_CANCEL=' '";
			if (0 != sql_n.sql_dbo_zzzz1(sql_s)) { return false; }
			if (0 == z_p.db_record_cnt)
			{
				z_p.err_s = "not found copy menu (" + job_s + "(" + z_p.job_s + "))";
				return false;
			}
			if (5 <= i)
			{
				z_p.err_s = "over (5) menu 'ZZZZZZZZZZ'(" + job_s + "(" + z_p.job_s + "))";
				return false;
			}
			i++;
		}
		for (int j = 0; j < 5; j++)
		{
			z_p.add_s(z_p.s_program_name_a, z_p.trim_s(z_p.at_s(sql_n.s_sql_a, j)));
		}
		for (int i1 = 0; i1 < z_p.count_s_i(z_p.s_program_name_a); i1++)
		{
			if (!z_p.e2s_b(z_p.at_s(z_p.s_program_name_a, i1), ""))
			{
				z_p.sql_program_s += union_s + "SELECT '" + z_p.to_i_s(i1) + "',SYSTEM_SEQ,SYSTEM_PROGRAM FROM "
									+ sql_n.m_real_dbo_zzzzzz_s() + "_I_PROGRAM_TABLE WHERE SYSTEM_JOB='" + sql_string_s(z_p.at_s(z_p.s_program_name_a, i1))
									+ "' AND Z_CANCEL=' ' AND SYSTEM_PROGRAM NOT LIKE '*%'";
				union_s = " UNION ";
			}
		}
		z_p.sql_program_s += " ORDER BY 1,2";
		return true;
	}
	public void error_log_v(string msg_si)
	{
		trace_v(0, z_p.replace_c_s(z_p.replace_c_s(msg_si, '\r', ' '), '\n', ' '));
		if (!z_p.e2s_b(z_p.test_s, "REAL"))
		{
			return;
		}
		int tc = 0;	ii_zz_l form_l = new ii_zz_l();
		form_l.i = 0;
		for (; z_p.length(msg_si) > form_l.i;)
		{
			if (49998 < tc + z_p.form_length(form_l, z_p.at_s_c(msg_si, form_l.i))) { break; }
			tc += z_p.form_length(form_l, z_p.at_s_c(msg_si, form_l.i));
			form_l.i++;
		}
		sql_n.sql_dbo_zzzz1("INSERT INTO " + sql_n.m_real_dbo_zzzzzz_s()
		+ "_I_ERROR_TABLE("
		+ z_insert_name_s()
		+ ",SYSTEM_TIME,SYSTEM_JOB,SYSTEM_COMPUTER,SYSTEM_ERROR) VALUES("
		+ z_insert_value_s() + ","
		+ db_n.now17_s + ","
		+ sql_char_s(z_p.job_s) + ","
		+ sql_char_s(z_p.computer_s) + ","
		+ sql_nchar_s(z_p.substring3_s(msg_si, 0, form_l.i))
		+ ")");
	}
	public bool option_b(string s2_si)
	{
		string[] s_xa;
		ii_read_l read_n = new ii_read_l(z_p);
		z_p.exe_option_s = z_p.exe_param_s + " " + s2_si;
		if (!read_n.open_b(z_p.bin_path_s + s2_si, "")) { return false; }
		if (0 != read_n.read()) { read_n.read_close_v(); return false; }
		read_n.read_close_v();
		s_xa = z_p.split_sx(read_n.read_data_s, '\t');
		if (11 == z_p.count_sx_i(s_xa))
		{
			z_p.lang_system_s = z_p.trim_s(s_xa[0]);
			z_p.server_name_s = z_p.trim_s(s_xa[1]);
			z_p.system_s = z_p.trim_s(s_xa[2]);
			set_db_soft_v(z_p.trim_s(s_xa[3]));
			z_p.setup_s = z_p.trim_s(s_xa[4]);
			z_p.instance_s = z_p.trim_s(s_xa[5]);
			z_p.system_name_s = z_p.trim_s(s_xa[6]);
			z_p.password_real_s = s_xa[7];
			z_p.password_test_s = s_xa[8];
			z_p.password_link_s = s_xa[9];
			if (z_p.password_n.pwd32check_b(s_xa[10])) return true;
		}
		z_p.err_s = z_p.bin_path_s + s2_si + " Error";
		return false;
	}
	public void java_exe_name_v(){ }
	public int process_i(string s1_si, string s2_si, string test_si)
	{
		return z_p.process(('U' == z_p.os_c) ? "mono" : z_p.exe_name_s,
		(('U' == z_p.os_c) ? z_p.exe_name_s + " " : "") + z_p.lang_s + " " + z_p.exe_option_s + " " + s1_si + " " + test_si + " " + z_p.DUMMY_S
		+ (z_p.e2s_b(z_p.person_security_s, "") ? "" : "ZZZZZZ_ARG_PERSON=" + z_p.arg_set_s(z_p.person_s) 
		+ " ZZZZZZ_ARG_PERMISSION=" + z_p.arg_set_s(z_p.person_permission_s) 
		+ " ZZZZZZ_ARG_PERSON_NAME=" + z_p.arg_set_s(z_p.person_name_s) 
		+ " ZZZZZZ_ARG_SECURITY=" + z_p.person_security_s 
		+ " ZZZZZZ_ARG_PASS=" + z_p.arg_set_s(pass_menu_s(z_p.person_security_s, z_p.substring3_s(z_p.date_time_s(z_p.date_time_now_s(), 0),8,6)) + s1_si) + " ") + s2_si, "", false);
	}
	public string pass_menu_s(string i1_s, string i2_s)
	{
		return z_p.password_n.pwd15_s(z_p.person_permission_s + i1_s, z_p.setup_s, z_p.password_n.pwd15_s(z_p.computer_s, z_p.system_s, z_p.person_s + pass_date_s + i2_s));
	}
	public void set_db_soft_v(string db_soft_si)
	{
		z_p.db_soft_s = db_soft_si;
		z_p.db_c = z_p.length(z_p.db_soft_s) == 0 ? 'M' : ((z_p.starts_with_b(z_p.db_soft_s, "MYSQL") || z_p.starts_with_b(z_p.db_soft_s, "MRDB"))) ? 'L' : (z_p.starts_with_b(z_p.db_soft_s, "SYMF")) ? 'F' : z_p.at_s_c(z_p.db_soft_s, 0);
		set_db_v();
	}
	public void set_db_v()
	{
		db_n.set_b(z_p.db_c, z_p.system_s, z_p.db_soft_s);
		sql_n.sql_close_v(z_p.COMMIT, 0);
	}
	public string sql_nchar_s(string s_si)
	{
		return db_n.n_s + sql_char_s(s_si);
	}
	public string sql_string_s(string s_si)
	{
		return ((z_p.e2s_b(z_p.db_soft_s, "P90")) || (z_p.starts_with_b(z_p.db_soft_s, "P8") || 'L' == z_p.db_c)) ? z_p.replace_s_s(z_p.replace_s_s(s_si, "'", "''"), "\\", "\\\\") : z_p.replace_s_s(s_si, "'", "''");
	}
	public string sql_data_s(ii_data_l data_ni, string s_si)
	{
		string quete_s = "'", data_s = data_ni.data_s;
		if ((z_p.e2s_b(s_si, "")) && (z_p.e4s_b(data_ni.type1_s, "+", "-", "F")))
		{
			int i;
			quete_s = "";
			if (z_p.e2s_b(data_ni.data_s, "")) { data_s = "0"; }
			for (i = 0; i < z_p.length(data_s); i++)
			{
				if ('0' != z_p.at_s_c(data_s, i) && 
					('+' != z_p.at_s_c(data_s, i) && 
					('-' != z_p.at_s_c(data_s, i) && 
					('.' != z_p.at_s_c(data_s, i)))
				)){ break; }
			}
			if (i == z_p.length(data_s)) { data_s = "0"; }
		}
		else if (z_p.e2s_b(data_ni.type1_s, "E"))
		{
			data_s = z_p.date_time_edit_s(data_s, 2);
			quete_s = "'";
		}
		else if ((z_p.e2s_b(s_si, "")) && (z_p.e2s_b(data_ni.data_s, "")))
		{
			data_s = " ";
		}
		else
		{
			data_s = sql_string_s(data_s);
		}
		return (((!z_p.e2s_b(quete_s, "'")) || (z_p.e2s_b(sql_nchar_s(data_ni), ""))) ? "" : db_n.n_s) + quete_s + ((z_p.e3s_b(s_si, "I", "E")) ? "%" : "") + data_s + ((z_p.e3s_b(s_si, "L", "I")) ? "%" : "") + quete_s;
	}
	public string sql_nchar_s(ii_data_l data_ni)
	{
		if (-1 != z_p.index2c_i(z_p.TYPE1_NCHAR_S, z_p.at_s_c(data_ni.type1_s, 0)) || -1 != z_p.index2c_i(z_p.TYPE2_NCHAR_S, data_ni.type2_c)){ return db_n.n_s; }
		else { return ""; }
	}
	public string sql_permission_s()
	{
		try { return program_p.job_permission_s; }
		catch (Exception) { return "ZZZZ"; }
	}
	public void trace_v(int sw_ii, string s_si)
	{
		if (z_p.sw_cgi == 0 && (z_p.e2s_b(z_p.sw_trace_s, "1") || 1 == sw_ii)){
			z_p.write_b(z_p.get_tmp_path_s(z_p.dir_s) + z_p.trace_file_s, z_p.trace_add_s, "UTF-8,W", s_si);
			z_p.trace_add_s = "ADD";
		}
	}
	public int use_job(int sw_ii)
	{
		string table_s = sql_n.m_real_dbo_zzzzzz_s() + "_I_USE_TABLE";
		if ((0 == sw_ii) && (0 == sw_use_job)){ return 0; }
		sw_use_job = 0;
		if (z_p.e2s_b(z_p.test_s, "TEST")) { return 0; }
		int i;
		string where_s = " WHERE SYSTEM_YEAR_MONTH=" + db_n.sql_yyyymm_s + " AND SYSTEM_JOB=" + sql_char_s(z_p.job_s) + " AND SYSTEM_COMPUTER=" + sql_char_s(z_p.computer_s) + " AND SYSTEM_PERSON='" + (z_p.e2s_b(z_p.person_s, "") ? "?" : sql_string_s(z_p.person_s)) + "'";
		if (0 != (i = sql_n.sql_dbo_zzzz1("INSERT INTO  "
		+ table_s + "(Z_ADD,SYSTEM_YEAR_MONTH,SYSTEM_JOB,SYSTEM_COMPUTER,SYSTEM_PERSON,SYSTEM_USE)SELECT "
		+ db_n.now17_s + "," + db_n.sql_yyyymm_s + "," + sql_char_s(z_p.job_s) + "," + sql_char_s(z_p.computer_s) + ",'" + ((z_p.e2s_b(z_p.person_s, "")) ? "?" : sql_string_s(z_p.person_s)) + "',0 "
		+ z_p.replace_s_s(db_n.from_dual_s, "*", z_p.system_s + z_p.substring3_s(z_p.real_test_s, 0, 1))
		+ ('L' == z_p.db_c ? "" : " WHERE NOT EXISTS(SELECT SYSTEM_YEAR_MONTH FROM " + table_s + where_s + ")"))))
		{
			return 5;
		}
		if (0 != (i = sql_n.sql_dbo_zzzz1("UPDATE " + table_s + " SET SYSTEM_USE=SYSTEM_USE+1,Z_CANCEL=' '" + where_s))){ return 5; }
		return 0;
	}
	public string z_create_s()
	{
		return z_create_s("CANCEL") + "," + z_create_s("CHANGE") + "," + z_create_s("ADD") + ",Z_LAST_COMPUTER" + z_char_s("15") + ",Z_LAST_JOB" + z_char_s("10");
	}
	string z_char_s(string s_si)
	{
		return " CHAR(" + s_si + ") DEFAULT ' ' NOT NULL";
	}
	public string z_insert_name_s()
	{
		return z_z_s("ADD", "") + "," + z_last_s("");
	}
	public string z_insert_value_s()
	{
		return db_n.now17_s + "," + sql_char_s(z_p.person_s) + "," + sql_char_s(z_p.computer_s) + "," + sql_char_s(z_p.job_s);
	}
	public string z_update_s(string s_si, string head_si, string out_alias_si)
	{
		int sw_ii = 0;
		string equal_s = "=";
		if (z_p.e2s_b(s_si, "ADD_CHANGE1")) { sw_ii = 1; equal_s = ""; }
		else if (z_p.e2s_b(s_si, "ADD_CHANGE2")) { sw_ii = 2; equal_s = ""; }
		else if (z_p.starts_with_b(s_si, "ADD_CHANGE")) { sw_ii = 3; }
		return ((0==sw_ii)
		? out_alias_si + "Z_" + s_si + "=" + db_n.now17_s + "," + out_alias_si + "Z_" + s_si + "_PERSON=" + sql_char_s(z_p.person_s) + ((z_p.e2s_b(s_si, "ADD")) ? "," + out_alias_si + "Z_CHANGE=CAST(' ' AS CHAR(17))," + out_alias_si + "Z_CANCEL=CAST(' ' AS CHAR(17))" : "") :
		 ((2==sw_ii) ? "" : out_alias_si + "Z_ADD") + equal_s + ((1==sw_ii) ? "" : ("CASE WHEN "+head_si + "Z_CANCEL=' ' THEN "+head_si + "Z_ADD ELSE " + db_n.now17_s + " END")) + "," 
		 + ((2==sw_ii) ? "" : out_alias_si + "Z_ADD_PERSON" ) + equal_s + ((1==sw_ii) ? "" : ("CASE WHEN "+head_si + "Z_CANCEL=' ' THEN "+ head_si + "Z_ADD_PERSON ELSE " + sql_char_s(z_p.person_s) + " END")) 
		 + "," + ((2==sw_ii) ? "" : out_alias_si + "Z_CHANGE") +  equal_s + ((1==sw_ii) ? "" : ("CASE WHEN "+ head_si + "Z_CANCEL=' ' THEN " + db_n.now17_s + " ELSE " +head_si + "Z_CHANGE END")) 
		 + "," + ((2==sw_ii) ? "" : out_alias_si + "Z_CHANGE_PERSON" ) + equal_s + ((1==sw_ii) ? "" : ("CASE WHEN "+head_si + "Z_CANCEL=' ' THEN " + sql_char_s(z_p.person_s) + " ELSE " + head_si + "Z_CHANGE_PERSON END")) 
		 + "," + ((2==sw_ii) ? "" : out_alias_si + "Z_CANCEL" ) + equal_s + ((1==sw_ii) ? "" : ("CAST(' ' AS CHAR(17))")))
		 + "," + ((2==sw_ii) ? "" : out_alias_si + "Z_LAST_COMPUTER") + equal_s + ((1==sw_ii) ? "" : sql_char_s(z_p.computer_s)) + "," + ((2==sw_ii) ? "" : out_alias_si + "Z_LAST_JOB") + equal_s + ((1==sw_ii) ? "" : sql_char_s(z_p.job_s));
	}
	string z_last_s(string sep_si)
	{
		return sep_si + "Z_LAST_COMPUTER" + sep_si + "," + sep_si + "Z_LAST_JOB" + sep_si;
	}
	string z_z_s(string s_si, string sep_si)
	{
		return sep_si + "Z_" + s_si + sep_si + "," + sep_si + "Z_" + s_si + "_PERSON" + sep_si;
	}
	public string z_all_name_s(string sep_si)
	{
		return z_z_s("CANCEL", sep_si) + "," + z_z_s("CHANGE", sep_si) + "," + z_z_s("ADD", sep_si) + "," + z_last_s(sep_si);
	}
	string z_create_s(string s_si)
	{
		return "Z_" + s_si + " " + z_char_s("17") + ",Z_" + s_si + "_PERSON" + z_char_s("8");
	}
	public string sql_char_s(string s_si)
	{
		return "'" + (z_p.e2s_b(s_si, "") ? " " : sql_string_s(s_si)) + "'";
	}
	public string space_cut_s(string s_i)
	{
		int i = 0;
		if (-1 != (i = z_p.index2c_i(s_i, ' ')))
		{
			return z_p.substring3_s(s_i, 0, i);
		}
		return s_i;
	}
	public string bat_param_s()
	{
		return " " + z_p.iv_s + " " + z_p.lang_system_s + " " + z_p.real_test_s + " " + z_p.system_s + " " + work_s() + " ";
	}
	public string work_table_s()
	{
		return program_p._pmx_s("_WX", z_p.real_test_s, z_p.inp_out_s, program_p.job_permission_s, program_p.job_part_s) + work_s();
	}
	public string work_s()
	{
		return program_p.job_permission_s + "__" + z_p.substring3_s(z_p.inp_out_s, 0, 1) + work_mt_s();
	}
	public string work_mt_s()
	{
		return "T" + z_p.job_s + z_p.hh_s + z_p.mm_s;
	}
	public string random_s(int i_i)
	{
		if (i_i < 1) { i_i = 1; }
		if (random_n == null) { random_n = new Random(); }
		int i = random_n.Next(i_i) + 1;
		return z_p.to_i_s((1 > i) ? 1 : ((i_i < i) ? i_i : i));
	}
}
