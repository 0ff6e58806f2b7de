using System.Collections.Generic;

// The database accessor of ii_z_mt_l (sql_n): picks the ii_sql2?_l driver by z_p.db_c.
public class ii_sql_l
{
	ii_z_l z_p;
	ii_z_mt_l z_mt_p;
	public List<string> s_sql_a = new List<string>();
	public List<string> s_index_a = new List<string>();

	public ii_sql_l(ii_z_l z_ni, ii_z_mt_l z_mt_ni) {
		z_p = z_ni;
		z_mt_p = z_mt_ni;
	}

	public int sql_dbo_zzzz1(string sql_si) { throw new System.NotImplementedException("issue 3"); }
	public int sql_dbo_zzzz2(List<string> s_data_ai, string sql_si) { throw new System.NotImplementedException("issue 3"); }
	public int sql_usr2(string sql_si, string usr_si) { throw new System.NotImplementedException("issue 3"); }
	public int sql_sql(List<string> s_data_ai, string command_si, string real_test_si, string usr_si, string s_si, string sql_si, string file_si, string add_si, string encode_si, string login_si) { throw new System.NotImplementedException("issue 3"); }
	public void sql_close_v(int commit_ii, int sw_ii) { throw new System.NotImplementedException("issue 3"); }
	public int select_etc(List<ii_data_l> da_ai, string kind_si) { throw new System.NotImplementedException("issue 3"); }
	public string sql_time_s() { throw new System.NotImplementedException("issue 3"); }
	public string m_real_dbo_zzzzzz_s() { throw new System.NotImplementedException("issue 3"); }
	public int table_1(string name_si, string table_si) { throw new System.NotImplementedException("issue 7"); }
	public int set_table_da_i(List<ii_data_l> da_ai, string name_si, string table_si, string inp_out_si, int sw_ii) { throw new System.NotImplementedException("issue 7"); }
	public int set_dictionary_da_i(List<ii_data_l> da_ai, string name_si, string inp_out_si, string permission_si) { throw new System.NotImplementedException("issue 7"); }
}
