using System.Collections.Generic;

/***************************************************************
<<概　要>> Sqlクラス (ii_z_mt_l.sql_n)
<<機　能>>
  1.z_p.db_c で ii_sql2?_l を選びます (I:DB2 L:MySQL O:Oracle M:SQL Server)。
    最初に使うときに作ります (option_b が server/instance を設定した後)。
  2.ユーザーIDは I<user_sep>SYSTEM<user_sep>R|T|L (REAL/TEST/LINK、MySQLは小文字)、
    パスワードは z_mt_p.password_s(REAL/TEST/LINK) です。
  3.システムの表は REALの主データベース・権限ZZZZ・部門ZZ にあります (m_real_dbo_zzzzzz_s)。
****************************************************************/
public class ii_sql_l
{	ii_z_l  z_p;
	ii_z_mt_l z_mt_p;
	public List<string> s_sql_a = new List<string>();
	public List<string> s_index_a = new List<string>();

	char  sql_db_c = ' ';		// 作った ii_sql2?_l の db_c (' ' まだ作っていない)
	global::close_v  close_n;
	global::sql_sql  sql_sql_n;
	global::transaction_v  transaction_n;

	public ii_sql_l( ii_z_l z_ni, ii_z_mt_l z_mt_ni )
	{	z_p = z_ni;
		z_mt_p = z_mt_ni;
	}

	// z_p.db_c の ii_sql2?_l (db_c が変わったら作り直す)
	private bool sql2_b()
	{	if( sql_db_c == z_p.db_c )
		{	return true;
		}
		sql_close_v( z_p.COMMIT, 0 );
		if( 'I' == z_p.db_c )
		{	ii_sql2i_l i_n = new ii_sql2i_l( z_p, z_mt_p );
			close_n = i_n.close_v; sql_sql_n = i_n.sql_sql; transaction_n = c => i_n.transaction( c, "" );
		}
		else if( 'L' == z_p.db_c )
		{	ii_sql2l_l l_n = new ii_sql2l_l( z_p, z_mt_p );
			close_n = l_n.close_v; sql_sql_n = l_n.sql_sql; transaction_n = c => l_n.transaction( c, "" );
		}
		else if( 'O' == z_p.db_c )
		{	ii_sql2o_l o_n = new ii_sql2o_l( z_p, z_mt_p );
			close_n = o_n.close_v; sql_sql_n = o_n.sql_sql; transaction_n = c => o_n.transaction( c, "" );
		}
		else if( 'M' == z_p.db_c )
		{	ii_sql2m_l m_n = new ii_sql2m_l( z_p, z_mt_p );
			close_n = m_n.close_v; sql_sql_n = m_n.sql_sql; transaction_n = c => m_n.transaction( c, "" );
		}
		else
		{	z_p.err_s = "db soft (" + z_p.db_soft_s + ") not supported";
			return false;
		}
		sql_db_c = z_p.db_c;
		return true;
	}

	// REAL(所有者)で システムの表 (m_real_dbo_zzzzzz_s) を読み書きする -> s_sql_a
	public int sql_dbo_zzzz1( string sql_si )
	{	return sql_sql( s_sql_a, "SQL", "REAL", "", "", sql_si, "", "", "", "" );
	}

	public int sql_dbo_zzzz2( List<string> s_data_ai, string sql_si )
	{	return sql_sql( s_data_ai, "SQL", "REAL", "", "", sql_si, "", "", "", "" );
	}

	// ジョブの REAL/TEST (usr_si が "" でなければ その REAL/TEST/LINK) で -> s_sql_a
	public int sql_usr2( string sql_si, string usr_si )
	{	return sql_sql( s_sql_a, "SQL", z_p.real_test_s, usr_si, "", sql_si, "", "", "", "" );
	}

	// command_si "SQL":s_data_ai へ "FILE..":file_si へ  real_test_si/usr_si:ユーザーとパスワード  s_si:未使用(呼出し側は "")
	public int sql_sql( List<string> s_data_ai, string command_si, string real_test_si, string usr_si, string s_si, string sql_si, string file_si, string add_si, string encode_si, string login_si )
	{	string ltr_s = ( null == usr_si || z_p.e4s_b( usr_si, "", "INP", "OUT" ) ) ? real_test_si : z_p.e2s_b( usr_si, "DBO" ) ? "REAL" : z_p.e2s_b( usr_si, "LOGIN" ) ? "LINK" : usr_si;	// CONTROL=SQL_DBO:所有者 SQL_LOGIN:LINK
		string user_id_s = "I" + z_mt_p.db_n.user_sep_s + z_p.system_s + z_mt_p.db_n.user_sep_s + z_p.substring3_s( ltr_s, 0, 1 );

		if( ! sql2_b() )
		{	z_p.db_error_s = z_p.to_c_s( z_p.db_c ) + "?";
			return z_p.SW_ERROR_5;
		}
		return sql_sql_n( s_data_ai, command_si, 'L' == z_p.db_c ? z_p.lower_s( user_id_s ) : user_id_s, z_mt_p.password_s( ltr_s ), sql_si, file_si, add_si, encode_si, login_si );
	}

	// sw_ii 0:接続を閉じて ii_sql2?_l を捨てる (server/instance/db soft が変わった)  1:COMMIT/ROLLBACK だけ
	public void sql_close_v( int commit_ii, int sw_ii )
	{	if( ' ' == sql_db_c )
		{	return;
		}
		if( 0 == sw_ii )
		{	close_n( commit_ii );
			sql_db_c = ' ';
		}
		else
		{	transaction_n( commit_ii );
		}
	}

	// ZZZZZZ_ETC_TABLE の SYSTEM_KEY1='ZZZZZZ_%'(スイッチ) 'ZZZZZZ_@'(定数) を 名前(SYSTEM_KEY2の1-25桁)と値(SYSTEM_ETC)で da_ai へ
	public int select_etc( List<ii_data_l> da_ai, string kind_si )
	{	if( 0 != sql_dbo_zzzz1( "SELECT " + z_mt_p.db_n.substr_s + "(SYSTEM_KEY2" + z_mt_p.db_n.from_s + "1" + z_mt_p.db_n.for_s + "25),SYSTEM_ETC FROM "
			+ m_real_dbo_zzzzzz_s() + "_ETC_TABLE WHERE SYSTEM_KEY1='ZZZZZZ_" + z_mt_p.sql_string_s( kind_si ) + "' AND Z_CANCEL=' ' ORDER BY SYSTEM_KEY2" ) )
		{	return z_p.SW_ERROR_5;
		}
		z_p.clear_da_v( da_ai );
		for( int i = 0; z_p.count_s_i( s_sql_a ) > i; i += 2 )
		{	z_p.add_da( da_ai, new ii_data_l( z_p.at_s( s_sql_a, i ), z_p.at_s( s_sql_a, i + 1 ), "", z_p ) );
		}
		return 0;
	}

	// データベースの時刻 yyyyMMddHHmmssfff (読めなければ このマシンの時刻)
	public string sql_time_s()
	{	if( 0 == sql_dbo_zzzz1( "SELECT " + z_mt_p.db_n.now17_s + " " + z_p.replace_s_s( z_mt_p.db_n.from_dual_s, "*", z_p.system_s + "R" ) )
		 && 0 < z_p.count_s_i( s_sql_a ) )
		{	return z_p.at_s( s_sql_a, 0 );
		}
		return z_p.date_time_s( z_p.date_time_now_s(), 0 );
	}

	// システムの表の頭 (+ "_I_MENU_TABLE" など)  L:i_sys_r_m_zzzz.ZZZZZZ I:I_SYS_R_M_ZZZZ.ZZZZZZ O:I_SYS_R_D_ZZZZ.ZZZZZZ M:I_SYS_R_M_ZZZZ.DBO.ZZZZZZ
	public string m_real_dbo_zzzzzz_s()
	{	return z_mt_p.db_n.db_s( "_PM", "REAL", z_p.inp_out_s, "ZZZZ", "ZZ", z_p.db_c );
	}

	// START 1 (CONTROL=1_TABLE): the record of the keys under the caret is still in table_si (not cancelled); 0 yes, 5 no (NG_NONE)
	public int table_1( string name_si, string table_si )
	{	ii_program_l pr_p = z_mt_p.program_p;
		string where_s = "";
		foreach( string name_s in z_p.split_sx( name_si, ',' ) )
		{	if( pr_p.find_name_b( z_p.trim_s( name_s ) ) )
			{	where_s += " AND " + z_p.dot_string_s( pr_p.da_find_name_data_p.name_s ) + "=" + z_mt_p.sql_data_s( pr_p.da_find_name_data_p, "" );
			}
		}
		if( 0 != sql_usr2( "SELECT Z_CANCEL FROM " + z_mt_p.edit_s( table_si ) + " WHERE Z_CANCEL=' '" + where_s, z_p.inp_out_s ) )
		{	return z_p.SW_ERROR_5;
		}
		if( 0 == z_p.db_record_cnt )
		{	z_p.err_s = z_p.substring2_s( z_p.at_s( z_p.s_lang_a, z_mt_p.txt_ng_none ), 1 );
			z_mt_p.sw_err = z_p.SW_ERROR_5;
			return z_p.SW_ERROR_5;
		}
		return 0;
	}

	// the columns of table_si (database.table or table) into da_ai as name_si.COLUMN (type1 '-' numbers, 'E' dates, ' ' text; length1, length2),
	// its indexes into s_index_a as triples (index no: 0 the primary key, 1.. the others; seq; column); 5 when the table is not found
	public int set_table_da_i( List<ii_data_l> da_ai, string name_si, string table_si, string inp_out_si, int sw_ii )
	{	string[] sx = z_p.split_sx( z_p.trim_s( table_si ), '.' );
		string t_s = sx[ z_p.count_sx_i( sx ) - 1 ];
		string db_s = 1 < z_p.count_sx_i( sx ) ? "'" + z_mt_p.sql_string_s( sx[ 0 ] ) + "'" : "DATABASE()";
		string where_s = " WHERE TABLE_SCHEMA=" + db_s + " AND TABLE_NAME='" + z_mt_p.sql_string_s( t_s ) + "'";
		if( 0 != sql_usr2( "SELECT COLUMN_NAME,DATA_TYPE,COALESCE(CHARACTER_MAXIMUM_LENGTH,NUMERIC_PRECISION,19),COALESCE(NUMERIC_SCALE,0) FROM information_schema.COLUMNS" + where_s + " ORDER BY ORDINAL_POSITION", inp_out_si ) )
		{	return z_p.SW_ERROR_5;
		}
		if( 0 == z_p.count_s_i( s_sql_a ) )
		{	z_p.err_s = "not found (table) \"" + table_si + "\"";
			return z_p.SW_ERROR_5;
		}
		for( int i = 0; z_p.count_s_i( s_sql_a ) > i; i += 4 )
		{	string type_s = z_p.lower_s( z_p.at_s( s_sql_a, i + 1 ) );
			ii_data_l data_p = z_p.add_da( da_ai, new ii_data_l( name_si + "." + z_p.upper_s( z_p.at_s( s_sql_a, i ) ), z_p ) );
			data_p.type1_s = z_p.e5s_b( type_s, "int", "decimal", "bigint", "smallint" ) || z_p.e2s_b( type_s, "numeric" ) ? "-" : z_p.e4s_b( type_s, "float", "double", "real" ) ? "F" : z_p.e3s_b( type_s, "date", "datetime" ) ? "E" : " ";
			data_p.length1 = z_p.to_int_check( z_p.at_s( s_sql_a, i + 2 ), '+', 0, 0 );
			data_p.length2 = z_p.to_int_check( z_p.at_s( s_sql_a, i + 3 ), '+', 0, 0 );
		}
		z_p.clear_s_v( s_index_a );
		if( 0 != sql_usr2( "SELECT CASE WHEN INDEX_NAME='PRIMARY' THEN '0' ELSE INDEX_NAME END,SEQ_IN_INDEX,COLUMN_NAME FROM information_schema.STATISTICS" + where_s + " ORDER BY 1,2", inp_out_si ) )
		{	return z_p.SW_ERROR_5;
		}
		for( int i = 0; z_p.count_s_i( s_sql_a ) > i; i++ )
		{	z_p.add_s( s_index_a, z_p.at_s( s_sql_a, i ) );
		}
		return 0;
	}

	// DICTIONARY=table: the columns of a dictionary table as the fields may name them (as set_table_da_i)
	public int set_dictionary_da_i( List<ii_data_l> da_ai, string name_si, string inp_out_si, string permission_si )
	{	return set_table_da_i( da_ai, "&" + name_si, name_si, inp_out_si, 0 );
	}
}
