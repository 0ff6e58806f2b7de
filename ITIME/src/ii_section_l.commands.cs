/*
 * Command handlers for a partial class: arithmetic assignment, loading a delimited record into
 * named items, writing items as one delimited line, collecting output columns, building and
 * running merge and insert SQL, and launching the ICHART and IPRINT programs. The item-list
 * commands share one pattern. edit_word_b cuts the next word up to a delimiter and leaves that
 * delimiter in edit_c. w_set_name_b selects the target item in w_data_n, get_data_b resolves a
 * word to its value, and w_set_data stores into the selected item. Lists end at '}', so every loop
 * checks edit_c after each word. SQL text goes out through z_mt_p.sql_n.
 */
using System;
using System.Collections.Generic;
public partial class ii_section_l
{
	//----------------------------------------
	//[EN]mathematical operation
	//[JP]四則演算
	//
	//[EN]* compute(XXX) is, operation data up to ( )
	//[JP]* compute(XXX) が成立している場合、カッコ内までをオペレーションデータとしてみなして計算。
	//  eg: compute(concat(1,abc))[compute{XXX}cut] compute(1,abc])
	//----------------------------------------
	private int compute(int compute_cut_ii)
	{
        // Each item has the form target, then '=' or an operator, then operands, ending at ',' or
        // '}'. The mode is set by compute_cut_ii: 0 rounds decimal results, 1 truncates them, any
        // other value does neither. Returns 0 when '}' ends the list and 5 on a conversion,
        // arithmetic or store failure. It returns 9 when the list is malformed or names an unknown
        // item.
        z_p.t_v(z_p.SE, "compute(");
        
		ii_zz_l op_data_l = new ii_zz_l();     // [EN]operation data [JP]オペレーションデータ
        ii_zz_l op_data2_l = new ii_zz_l();    // [EN]operation data [JP]オペレーションデータ
        ii_zz_l result_l = new ii_zz_l();      // [EN]operation result data [JP]計算結果用データ
        char operator1_c;                       // [EN]first operator [JP]ファースト演算子
        Decimal decimal1_d   = z_p.decimal_d( 0 );
        Decimal decimal2_d   = z_p.decimal_d( 0 );
        Double double1_o   = 0;
        Double double2_o   = 0;
        // Chooses the conversion: 'F' uses double, while '+' and '-' use decimal with that char
        // passed as the sign mode of to_decimal_d.
        char number_type_c = ' ';
		int calc_error_i = 0;                   // [EN]calc error=5 [JP]演算エラー=5
        // The number of decimals used by rounding and truncation. It is taken from length2 only
        // for signed items.
        int digit_n;
        // Stays 9 unless a closing '}' is reached, so every early break reports 9 unless
        // calc_error_i is set.
        int rc_n = 9;
		//**ブロック
        do
        {
            //**　演算スキャン
            if (true != edit_word_b(op_data_l, "+-*=/%"))
            {
				rc_n = 9;
                break;
            }
            //**　数値取り出し
            if (true != w_set_name_b(op_data_l.s))
            {
				rc_n = 9;
                break;
            }
            //** ブロック
            while (true)
            {
                // A signed target keeps its type char and length2. Any other type sets
                // compute_cut_ii to -1. Because that overwrites the parameter, rounding and
                // truncation stay off for this item and for every later item in the same call.
                if(z_p.e3s_b(w_data_n.type1_s, "+", "-"))
                {
                    number_type_c = z_p.at_s_c(w_data_n.type1_s,0);
                    digit_n = w_data_n.length2;
                }
                else
                {
                    digit_n = 0;
                    compute_cut_ii = -1;
                    if(z_p.e2s_b(w_data_n.type1_s, "F"))
                    {
                        number_type_c = z_p.at_s_c(w_data_n.type1_s,0);
                    }
                    else
                    {
                        number_type_c = '+';
                    }
                }
                
                // With '=', the first operand is its own word, cut at an operator and resolved by
                // get_data_b. The delimiter that ends that word becomes the operator.
                if('=' == edit_c) 
                {
                    if(true != edit_word_b(op_data_l, "+*-/%"))
                    {
						rc_n = 9;
                        break;
                    }
                    if (true != get_data_b(op_data_l, op_data2_l, op_data_l.s))
                    {
						rc_n = 9;
                        break;
                    }
                }
                else
                {
                    // Without '=', the target's current value is the first operand and the
                    // operator is the delimiter already in edit_c. edit_left_b("=") must also
                    // succeed.
                    op_data_l.s=w_data_n.data_s;
                    if (true != edit_left_b("="))
                    {
						rc_n = 9;
                        break;
                    }
                }
                // Saved here because the next edit_word_b replaces edit_c with ',' or '}'.
                operator1_c = edit_c;       // [EN]operator 1 [JP]演算子１
                if('F' == number_type_c)
                {
                    double1_o = z_p.to_double_o(op_data_l.s, '-', 1, 0);
                    // The conversion helpers report failure through z_p.return_b rather than by
                    // throwing. Each call is therefore checked right after and mapped to error 5.
                    if (true != z_p.return_b) 	
                    {
                        calc_error_i = 5;
                        break;
                    }
                }
                else
                {
                    // The first operand is parsed with the target's sign mode. The second operand,
                    // below, is always parsed with '-'.
                    decimal1_d = z_p.to_decimal_d(op_data_l.s, number_type_c, z_p.decimal_d(0), 1);
                    if (true != z_p.return_b) 	
                    {
                        calc_error_i = 5;
                        break;
                    }
                }
                // The second operand ends at ',' when more items follow, or at '}' for the last
                // item.
                if (true != edit_word_b(op_data_l, ",}"))
                {
					rc_n = 9;
                    break;
                }
                if (true != get_data_b(op_data_l, op_data2_l, op_data_l.s))
                {
					rc_n = 9;
                    break;
                }
                if('F' == number_type_c)
                {
                    double2_o = z_p.to_double_o(op_data_l.s, '-', 1, 0);
                    if (true != z_p.return_b) 	
                    {
                        calc_error_i = 5;
                        break;
                    }
                    // Double arithmetic does not throw. Dividing by zero yields infinity or NaN,
                    // which to_o_s then formats and stores.
                    if('+' == operator1_c) 
                    {
                        double1_o += double2_o;
                    }
                    else if('-' == operator1_c) 
                    {
                        double1_o -= double2_o;
                    }
                    else if('*' == operator1_c)
                    {
                        double1_o *= double2_o;
                    }
                    else if('/' == operator1_c) 
                    {
                        double1_o /= double2_o;
                    }
                    else if('%' == operator1_c) 
                    {
                        double1_o %= double2_o;
                    }
                    result_l.s = z_p.to_o_s(double1_o);
                }
                else
                {
                    decimal2_d = z_p.to_decimal_d(op_data_l.s, '-', z_p.decimal_d(0), 1);
                    if (true != z_p.return_b) 	
                    {
                        calc_error_i = 5;
                        break;
                    }
                    // Decimal division by zero or overflow throws. The catch turns that into error
                    // 5 and puts the exception text in z_p.err_s.
                    try
                    {
                        if('+' == operator1_c) 
                        {
                            decimal1_d += decimal2_d;
                        }
                        else if('-' == operator1_c) 
                        {
                            decimal1_d -= decimal2_d;
                        }
                        else if('*' == operator1_c)
                        {
                            decimal1_d *= decimal2_d;
                        }
                        else if('/' == operator1_c) 
                        {
                            decimal1_d /= decimal2_d;
                        }
                        else if('%' == operator1_c) 
                        {
                            decimal1_d %= decimal2_d;
                        }
                    }
                    catch (System.Exception cause) 
                    {    
                        z_p.err_s = z_p.message_s(cause);
                        calc_error_i = 5;
                        break; 
                    }
                    if( compute_cut_ii == 0 )
                    {
                        // Example with digit_n 2: 2.345 becomes 2.35 and -2.345 becomes -2.35. The
                        // default banker's rounding would give 2.34 for the first.
                        decimal1_d = Math.Round(decimal1_d, digit_n, MidpointRounding.AwayFromZero);//"commercial rounding"
                    }
                    result_l.s = z_p.to_d_s(decimal1_d);
                    // Truncation works on the formatted text. For "12.3456" with digit_n 2, '.' is
                    // at 2, index_n becomes 5 and the result is "12.34". With digit_n 0 it becomes
                    // "12". Text without '.' is left as is.
                    if( 1 == compute_cut_ii )
                    {
                        int index_n;
                        if( -1 != ( index_n = z_p.index2c_i(result_l.s, '.') ) )
                        {
                            if( 0 < digit_n )
                            {
                                index_n += (digit_n + 1);
                            }
                            result_l.s = z_p.substring3_s(result_l.s, 0, index_n);
                        }
                    }
                }
                // Each item's result is stored before the list goes on, so a later item can read
                // it.
                if (0 != w_set_data(result_l.s))
                {
                    calc_error_i = 5;
                    break;
                }
                if('}' == edit_c) 
                {
                    rc_n = 0;
                    break;
                }
                else
                {                    
                    //** ブロック
                    if (edit_word_b(op_data_l, "+*-/%="))            //* [EN]"=" is infix operator [JP]"="は中置演算子ですのでオペレーティング文字として使います。
                    {
                        if (z_p.e2s_b(op_data_l.s, "") || w_set_name_b(op_data_l.s))
                        {
                            continue;
                        }
                        // A word that names no item ends with 9. A failed edit_word_b also falls
                        // through with rc_n still 9.
                        rc_n = 9;   
                    }
                    break;
                }
                
            }
            // The outer do/while runs once and only gives the breaks a place to land.
            break;
        } while (true);
        //##辺リターン
        z_p.t_v(z_p.SE, "compute)");
		// An arithmetic or conversion error (5) takes precedence over the parse result.
		return 0 != calc_error_i ? calc_error_i : rc_n;
	}
	
	//----------------------------------------
	//[EN]File reading
	//[JP]ファイル読み込み
	//----------------------------------------
	private int read (ii_read_l read_n)
	{
		// Same as the two-argument form with no names skipped.
		return read(read_n, 0);
	}
	private int read (ii_read_l read_n, int skip_i)
	{
		// Reads one record through read_n, then walks the name list up to '}' and assigns the
		// record's fields to the named items by position.
		z_p.t_v(z_p.SE, "read(");
		
		int rc_ni = 0;
		int index_ni = 0;
		
		//**該当ファイルなし以外のリターン値は戻す
		if ( 0 != ( rc_ni = read_n.read() ) ) 
        {
			// A read() result of 1 is passed back as 1 and any other nonzero result as 5. No item
			// is changed in either case.
			if( 1 == rc_ni )
            {
				return 1;
			}  
			return 5;
		}
		//**ブロック
		ii_zz_l w_ni = new ii_zz_l();                            // [EN]work area [JP]作業域
		List<string> read_data_a = new List<string>();          // [EN]read case file [JP]CSVファイルを分割したもの
		//**　CSV のときはカンマで分割
		z_p.csv_in_v(read_data_a,read_n.read_data_s,read_n.read_file_s);

		//**ブロック
		while (true)
		{
			//**ブロック
			if (true != edit_word_b(w_s_n, ",}"))
			{
				rc_ni = 9;
				break;
			}
			// Skipped names use no field. With skip_i 1, the list "x,a,b}" over fields F0 and F1
			// gives a=F0 and b=F1.
			if( 0 < skip_i )
			{
				// Reaching '}' while still skipping ends with 0 and sets nothing.
				if( '}' == edit_c ) 
          		{
        			break;
        		}
				skip_i--;
			}
			else
			{
				//**データがないときはセットしない
				if( true != z_p.e2s_b(w_s_n.s,"") )
				{
					//**データ名が正しいか
					if (true != w_set_name_b(w_s_n.s))
					{
						rc_ni = 9;
						break;
					}
					// Names beyond the last field receive "" rather than failing.
					if( index_ni < z_p.count_s_i(read_data_a) )
					{
						w_ni.s = z_p.at_s(read_data_a,index_ni);
					}
					else
					{
						w_ni.s = "";
					}
				
					// Any code from set_i other than 0 is reported as 9.
					if (0 != w_set_data(w_ni.s))
					{
						rc_ni = 9;
						break;
					}
				}
				//** スプリット終了
				if('}' == edit_c) 
				{
					break;
				}
				index_ni++;
			}
		}
		z_p.t_v(z_p.SE, "read)");
		return rc_ni;
	}
	
	//----------------------------------------
	//[EN]Table replacement
	//[JP]テーブル差替え
	//----------------------------------------
	private int replace (string opt1_si, string opt2_si, string opt3_si, string opt4_si, string opt5_si, string opt6_si)
    {
        // Merges input table opt2_si into output table opt1_si, matching on key columns opt3_si
        // and copying value columns opt4_si. Up to three statements run: one through
        // z_update_s("CANCEL"), one update, and one insert. Z_CANCEL=' ' marks an active row.
        // opt5_si adds conditions on the output side and opt6_si on the input side. Returns 1 if a
        // required name is empty, otherwise the first nonzero sql_usr2 result, or 0.
        z_p.t_v(z_p.SE, "replace(");
        
		string[] keys_sa;
		string[] names_sa;
		string output_s;
		
        string add_modify_condition1_work_s  = "";
        string add_modify_condition2_work_s  = "";
        int rc_ni = 0;
        
        // The output-column prefix: 'P' uses the full output table name, 'F' uses its last dotted
        // part ("S.T" gives "T."), and others use the alias "O.".
        z_mt_p.program_p.o_o_s = ('P' == z_p.db_c ? opt1_si : "O" ) + ".";
		if( 'F' == z_p.db_c )             
        {
			List<string> arraylist_al = new List<string>();
			z_p.split_s_v(arraylist_al, opt1_si, '.');
        	z_mt_p.program_p.o_o_s = z_p.at_s(arraylist_al, z_p.count_s_i(arraylist_al) - 1) + ".";
        }
        // Rewrites "*O*." in the output-side condition to that same prefix, so it refers to the
        // output table however it is named.
        opt5_si = z_p.replace_s_s(opt5_si, "*O*.", z_mt_p.program_p.o_o_s);
        //##確認
		if( z_p.e2s_b( opt1_si, "" ))       
        {
			z_p.err_s = "output table name is null";
			return 1;
		}
		if( z_p.e2s_b( opt2_si , "" ))      
        {
			z_p.err_s = "input table name is null";
			return 1;
		}
		if( z_p.e2s_b( opt3_si, "" ))       
        {
			z_p.err_s = "keys name is null";
			return 1;
		}
		// opt3_si must be non-empty because keys_sa[0] is the select column of the EXISTS
		// subqueries below.
		keys_sa = z_p.split_sx(opt3_si, ',');        
		names_sa = z_p.split_sx(opt4_si, ',');
        //##条件
		if (!z_p.e2s_b( opt5_si , "" )) 
        {     
			// The parentheses keep any OR inside a user condition from escaping the surrounding
			// AND.
			add_modify_condition1_work_s = " AND (" + opt5_si + ")";
		}
		if (!z_p.e2s_b( opt6_si , "" )) 
        {     
			add_modify_condition2_work_s = " AND (" + opt6_si + ")";
		}
		//##キー合せ
        ii_zz_l zz_ni = new ii_zz_l();
        //##キープ合わせ画置換え
		if (!z_p.e6s_b( cmd2_s, 
					  "REPLACE_PART2", "REPLACE_PART_ADD", "REPLACE_PART_ADD2",  
					  "REPLACE_PART_CHANGE", "REPLACE_PART_CHANGE2"))
        {
			//** "update" er
			output_s = "UPDATE " +
						( 'M' == z_p.db_c ? "" : opt1_si + " " ) +
    						( z_p.e3c_b(z_p.db_c, 'P', 'F') ? "" : "O " ) +
					" SET " +
						z_mt_p.z_update_s("CANCEL", "", "" ) +
						( 'M' == z_p.db_c ? " FROM " + opt1_si + " O" : "" ) +
					" WHERE" +
						( z_p.e3s_b(cmd2_s, "REPLACE_ALL", "REPLACE_ALL2") ? " NOT" : "" ) +
						" EXISTS" +
						"(SELECT " + z_p.dot_string_s(keys_sa[0]) + 
							" FROM " + opt2_si + " I";
			// Keys "K1,K2" give " WHERE O.K1=I.K1 AND O.K2=I.K2", with the prefix as set above and
			// each name as dot_string_s formats it.
			zz_ni.s = " WHERE ";
			for (int work_i = 0; work_i < z_p.count_sx_i(keys_sa); work_i++) 
            {
				string key_s = keys_sa[work_i];
				output_s += zz_ni.s + z_mt_p.program_p.o_o_s + z_p.dot_string_s(key_s) + "=I." + z_p.dot_string_s(key_s);
				zz_ni.s = " AND ";
			}
			// REPLACE_PART and REPLACE_PART_CANCEL only match input rows whose own Z_CANCEL is
			// set. REPLACE_ALL only counts active input rows. Other commands count any input row.
			if( z_p.e3s_b(cmd2_s, "REPLACE_PART", "REPLACE_PART_CANCEL") )
            {
                output_s += " AND I.Z_CANCEL<>' '";
            }
            else if( z_p.e2s_b(cmd2_s, "REPLACE_ALL") )
            {
                output_s += " AND I.Z_CANCEL=' '";
            }
            output_s = output_s + add_modify_condition2_work_s + ")" + "AND " + z_mt_p.program_p.o_o_s + "Z_CANCEL=' '" + add_modify_condition1_work_s;
			rc_ni = z_mt_p.sql_n.sql_usr2(output_s, usr_s);
			//##ブロック
			if (rc_ni != 0 || z_p.e2s_b(cmd2_s, "REPLACE_PART_CANCEL") )
            {
				return rc_ni;
			}
		}
		//** "update" 補添加
        ii_zz_l name_join_s_ni = new ii_zz_l();
        name_join_s_ni.s = "";
        string name_update_s_ni = "";
        // Join text for step two. For 'M' the output table is listed in FROM, because that UPDATE
        // form names its target only there.
        zz_ni.s = " FROM " + ( 'M' == z_p.db_c ? opt1_si + " O," : "" ) + opt2_si + " I WHERE ";
		for (int work_i = 0; work_i < z_p.count_sx_i(keys_sa); work_i++) 
        {
			string key_s = keys_sa[work_i];
			name_join_s_ni.s += zz_ni.s + z_mt_p.program_p.o_o_s + z_p.dot_string_s(key_s) + "=I." + z_p.dot_string_s(key_s);
			zz_ni.s = " AND ";
		}
        // Keeps the plain key join with input conditions, before change tests are added, for use
        // as the tail of per-column subqueries.
        name_update_s_ni = name_join_s_ni.s + add_modify_condition2_work_s;
		// With value columns, a row qualifies if any column differs, or if its output row is
		// cancelled. NULL against non-NULL counts as a difference in either direction, since plain
		// <> is not true when one side is NULL. Without value columns, only cancelled output rows
		// qualify.
		if (!z_p.e2s_b( z_p.trim_s( opt4_si ) , "" ) ) 
        {
			zz_ni.s = " AND(";
			for (int work_i = 0; work_i < z_p.count_sx_i(names_sa); work_i++) 
            {
				string name_s = names_sa[work_i];
				name_join_s_ni.s += zz_ni.s + z_mt_p.program_p.o_o_s + z_p.dot_string_s(name_s) + "<>I." + z_p.dot_string_s(name_s)
									+ " OR " + z_mt_p.program_p.o_o_s + z_p.dot_string_s(name_s) + " IS NULL AND I." + z_p.dot_string_s(name_s) + " IS NOT NULL"
									+ " OR " + z_mt_p.program_p.o_o_s + z_p.dot_string_s(name_s) + " IS NOT NULL AND I." + z_p.dot_string_s(name_s) + " IS NULL";
				zz_ni.s = " OR ";
			}
			name_join_s_ni.s += " OR " + z_mt_p.program_p.o_o_s + "Z_CANCEL<>' ')";
		}
		else 
        {
			name_join_s_ni.s += " AND " + z_mt_p.program_p.o_o_s + "Z_CANCEL<>' '";
		}
		// Commands ending in "2" also take cancelled input rows.
		if (!z_p.ends_with_b(cmd2_s, "2")) 
        {  
			name_join_s_ni.s += " AND I.Z_CANCEL=' '";
		}
		// For databases other than M, P, L and F, this ")" closes the EXISTS subquery opened
		// below, before the output-side conditions. L and F close it later, after them. M and P
		// join through FROM and need no parenthesis.
		name_join_s_ni.s = name_join_s_ni.s + add_modify_condition2_work_s + 
                            ( z_p.e5c_b(z_p.db_c, 'M', 'P', 'L', 'F') ? "" : ")" ) + add_modify_condition1_work_s;
		// CHANGE variants update only active output rows, and ADD variants only cancelled ones.
		if (z_p.e3s_b(cmd2_s, "REPLACE_PART_CHANGE", "REPLACE_PART_CHANGE2"))
        {
			name_join_s_ni.s += " AND " + z_mt_p.program_p.o_o_s + "Z_CANCEL=' '";
		}
		else if (z_p.e3s_b(cmd2_s, "REPLACE_PART_ADD", "REPLACE_PART_ADD2"))
        {
			name_join_s_ni.s += " AND " + z_mt_p.program_p.o_o_s + "Z_CANCEL<>' '";
		}
		// 'M' omits the table name here, and 'P' and 'F' add no " O" alias.
		output_s = "UPDATE " +
                    ( 'M' == z_p.db_c ? "" : opt1_si ) +
    				( z_p.e3c_b(z_p.db_c, 'P', 'F') ? "" : " O" ) +
				  " SET ";
		if( z_p.e3c_b(z_p.db_c, 'M', 'P') )
        {
			output_s += z_mt_p.z_update_s("ADD_CHANGE", z_mt_p.program_p.o_o_s, "");
			if (!z_p.e2s_b( z_p.trim_s( opt4_si ) , "" )) 
            {		  
				for (int work_i = 0; work_i < z_p.count_sx_i(names_sa); work_i++) 
                {
					string name_s = names_sa[work_i];
					output_s += "," + z_p.dot_string_s(name_s) + "=I." + z_p.dot_string_s(name_s);
				}
			}
		}
		else
		{
			// For O and I, a single row assignment (cols)=(SELECT values FROM input WHERE keys) is
			// built, and rows are then limited by the EXISTS subquery.
			if ( z_p.e3c_b(z_p.db_c, 'O', 'I' ) )
			{
				output_s += "(" + z_mt_p.z_update_s("ADD_CHANGE1", z_mt_p.program_p.o_o_s, "");
				if (!z_p.e2s_b( z_p.trim_s( opt4_si ) , "" )) 
					{		  
						for (int work_i = 0; work_i < z_p.count_sx_i(names_sa); work_i++) 
                        {
							string name_s = names_sa[work_i];
							output_s += "," + z_p.dot_string_s(name_s);
						}
					}
				output_s += ")=(SELECT " + z_mt_p.z_update_s("ADD_CHANGE2", z_mt_p.program_p.o_o_s, "");
				if (!z_p.e2s_b( z_p.trim_s( opt4_si ) , "" )) 
					{		  
						for (int work_i = 0; work_i < z_p.count_sx_i(names_sa); work_i++) 
                        {
							string name_s = names_sa[work_i];
							output_s += ",I." + z_p.dot_string_s(name_s);
						}
					}
              	zz_ni.s = " FROM " + opt2_si + " I WHERE ";
				for (int work_i = 0; work_i < z_p.count_sx_i(keys_sa); work_i++) 
                {
                	string key_s = keys_sa[work_i];
					output_s += zz_ni.s + z_mt_p.program_p.o_o_s + z_p.dot_string_s(key_s) + "=I." + z_p.dot_string_s(key_s);
					zz_ni.s = " AND ";
				}
               	output_s = output_s + add_modify_condition2_work_s + ")";
			}
			else
			{
				// Other databases give each value column its own correlated subquery built from
				// name_update_s_ni.
				output_s += z_mt_p.z_update_s("ADD_CHANGE", z_mt_p.program_p.o_o_s, "");
				if (!z_p.e2s_b( z_p.trim_s( opt4_si ) , "" )) 
                {		  
					for (int work_i = 0; work_i < z_p.count_sx_i(names_sa); work_i++) 
                    {
						string name_s = names_sa[work_i];
						output_s += "," + z_p.dot_string_s(name_s) + "=(SELECT I." + z_p.dot_string_s(name_s) + name_update_s_ni + ")";
					}
				}
			}
           	output_s = output_s + " WHERE EXISTS(SELECT 'X' ";
		}
		output_s += name_join_s_ni.s;
		if( z_p.e3c_b(z_p.db_c, 'L', 'F') )
		{
			output_s += ")";
		}
		rc_ni = z_mt_p.sql_n.sql_usr2(output_s, usr_s);
		// CHANGE variants stop before the insert.
		if (rc_ni != 0 || z_p.e4s_b(cmd2_s, "REPLACE_PART_CHANGE", "REPLACE_PART_CHANGE2", "REPLACE_PART_CANCEL")) 
        {
			return rc_ni;
		}
		//** "insert"　追加
		output_s = "INSERT INTO " + opt1_si + "(" + z_mt_p.z_insert_name_s();
		for (int work_i = 0; work_i < z_p.count_sx_i(keys_sa); work_i++) 
        {
			output_s += "," + z_p.dot_string_s(keys_sa[work_i]);
		}
		if (!z_p.e2s_b(opt4_si, "")) 
        {
			for (int work_i = 0; work_i < z_p.count_sx_i(names_sa); work_i++) 
            {
				output_s += "," + z_p.dot_string_s(names_sa[work_i]);
			}
		}
		output_s += ")SELECT " + z_mt_p.z_insert_value_s();
		for (int work_i = 0; work_i < z_p.count_sx_i(keys_sa); work_i++)
        {
			output_s += "," + z_p.dot_string_s(keys_sa[work_i]);
		}
		if (!z_p.e2s_b(opt4_si, ""))         
        {
            for (int work_i = 0; work_i < z_p.count_sx_i(names_sa); work_i++) 
            {
				output_s += "," + z_p.dot_string_s(names_sa[work_i]);
			}
		}
		output_s = output_s + " FROM " + opt2_si + " I WHERE NOT EXISTS(SELECT " + z_p.dot_string_s(keys_sa[0]) + 
						" FROM " + opt1_si;
     	zz_ni.s = ( z_p.e3c_b(z_p.db_c, 'P', 'F') ? "" : " O" ) + z_p.DUMMY_S + " WHERE ";
		for (int work_i = 0; work_i < z_p.count_sx_i(keys_sa); work_i++) 
        {
			string key_s = keys_sa[work_i];
			output_s += zz_ni.s + z_mt_p.program_p.o_o_s + z_p.dot_string_s(key_s) + "=I." + z_p.dot_string_s(key_s);
			zz_ni.s = " AND ";
		}
		output_s += ")";
		// As in step two, commands ending in "2" also insert cancelled input rows.
		if (!z_p.ends_with_b(cmd2_s, "2")) 
        {
			output_s += "AND I.Z_CANCEL=' '";
		}
		output_s = output_s + add_modify_condition2_work_s;
		
		//##output
		rc_ni = z_mt_p.sql_n.sql_usr2(output_s, usr_s);
		return rc_ni;
	}
    //----------------------------------------
	//[EN]Setting work class's member variable
	//[JP]作業クラスの要素に値を設定
	//----------------------------------------
	private int w_set_data(string s_si)
    {
        // Stores into the item last selected by w_set_name_b and traces name="value". The set_i
        // code is passed back, and callers treat any nonzero code as failure.
        z_p.t_v(z_p.SE, "w_set_data(");
		
		int rc_ni = 0;
		rc_ni = w_data_n.set_i(s_si);
        z_mt_p.trace_v(0, ":" + w_name_top_s + w_data_n.name_s + "=\"" + w_data_n.data_s + "\"");
		
        z_p.t_v(z_p.SE, "w_set_data)");   
		return rc_ni;
	}
	//----------------------------------------
	//[EN]Cleaning for output data
	//[JP]出力データ用クリアー
	//----------------------------------------
	private int output_clear_v()
	{
		z_p.t_v(z_p.SE, "output_clear_v(");
		// Required before a new batch: output() appends to s_sql0_a and never clears it.
		z_mt_p.program_p.output_record_cnt = 0; //[EN]number of output records [JP]出力のレコード数
		z_mt_p.program_p.output_column_cnt = 0; //[EN]number of output columns [JP]出力のカラム数
		z_p.clear_s_v(z_mt_p.program_p.s_sql0_a);  //[EN]clear output area 0 [JP]出力領域0の消去
		z_p.t_v(z_p.SE, "output_clear_v)");
		return 0;
	}
	//----------------------------------------
	//[EN]output command
	//[JP]出力コマンド
	//----------------------------------------
	private int output()
	{
		// Each call adds one record. Every value up to '}' is resolved and appended to the flat
		// list s_sql0_a, so after n calls of c values it holds n*c values in record order.
		z_p.t_v(z_p.SE, "output(");
		
		//**ブロック
		int rc_ni = 0;
		// A local w_s_n, so the member of that name used by read() is left untouched.
		ii_zz_l w_s_n = new ii_zz_l();
		ii_zz_l w_data_ni = new ii_zz_l();
        ii_zz_l empty_ni = new ii_zz_l();;
		//##ブロック
		z_mt_p.program_p.output_column_cnt = 0;
		do 
        {   
            //**　カンマにて分割する
			if (true != edit_word_b(w_s_n, ",}" )) 
            {
				rc_ni = 9;
				break;
			} 
			if (true != get_data_b(w_data_ni, empty_ni, w_s_n.s)) 
            {
				rc_ni = 9;
				break;
			}
            
			z_p.add_s(z_mt_p.program_p.s_sql0_a,w_data_ni.s);    		// [EN]add output area [JP]出力編域の追加
            z_mt_p.program_p.output_column_cnt++;                   // [EN]number of columns +1 [JP]出力のカラム数+1
        } while ('}' != edit_c);

		// The record is counted even when the loop ended early with 9.
		z_mt_p.program_p.output_record_cnt++;  			            // [EN]number of input records +1 [JP]出力のレコード数+1
		z_p.t_v(z_p.SE, "output)");
		return rc_ni;
    }

	//----------------------------------------
	//[EN]Writing to csv
	//[JP]CSVに出力する
	//----------------------------------------
	private int write (ii_write_l write_ni)
	{
		return write(write_ni,0);
	}
	private int write (ii_write_l write_ni, int skip_i)
	{
		// Builds one delimited line from the listed values and hands it to write_b in a single
		// call, only when every item resolved.
		z_p.t_v(z_p.SE, "write(");
		//**　ブロック
		ii_zz_l work_zz_ni = new ii_zz_l();
		ii_zz_l w_s_n = new ii_zz_l();
		ii_zz_l w_data_ni = new ii_zz_l();
		ii_zz_l s_split_ni_2 = new ii_zz_l();
		ii_zz_l w_data2_ni = new ii_zz_l();
		ii_zz_l s_output_ni_2 = new ii_zz_l();
		int rc_ni = 0;
		while(true)
        {
			if (true != edit_word_b(w_s_n, ",}"))
			{
				rc_ni = 9;
				break;
			}
			// Skipped items add nothing to the line.
			if( 0 < skip_i )
			{
				if( '}' == edit_c ) 
	      		{
	    			break;
	    		}
				skip_i--;
			}
			else
			{
				if (true != get_data_b(w_data_ni, w_data2_ni, w_s_n.s))
				{
					rc_ni = 9;
					break;
				}
				// csv_out_s formats the value for write_file_s and leaves a separator in
				// s_output_ni_2. That separator is only written before the next field, so none
				// follows the last field.
				work_zz_ni.s = work_zz_ni.s + s_split_ni_2.s + z_p.csv_out_s(s_output_ni_2, w_data_ni.s, write_ni.write_file_s);
				s_split_ni_2.s = s_output_ni_2.s;

				if('}' == edit_c) 
				{
    				break;
				}				
				
			}
        }
   
      	// A failed write_b is reported as 5.
      	if( 0 == rc_ni && true != write_ni.write_b(work_zz_ni.s) )
		{
			rc_ni=5;     
		}
		z_p.t_v(z_p.SE, "write)");
		return rc_ni;
    }

	//----------------------------------------
	//[EN]Append edit
	//[JP]オプション編集
	//----------------------------------------
	private bool edit_opt_b(ii_zz_l s_ni)
	{
        // Resolves each listed value and appends the values, with no separator, to whatever s_ni.s
        // already holds. Returns false on the first failure, and an empty name is refused with a
        // message.
        ii_zz_l w_s_ni = new ii_zz_l();
        ii_zz_l s_output_ni_2 = new ii_zz_l();
        ii_zz_l s1_ni = new ii_zz_l();
        bool rc_b = true;
        do
        {
			//**　カンマにて分割する
			if (true != edit_word_b(w_s_ni, ",}" )) 
            {
				rc_b = false;
				break;
			} 
			if( z_p.e2s_b(w_s_ni.s,"") )
			{
				z_p.err_s="data name is null";                                
				rc_b = false;                                                    
				break;
			}
			if (true != get_data_b(s1_ni, s_output_ni_2, w_s_ni.s)) 
            {
				rc_b = false;
				break;
			} 
			s_ni.s += s1_ni.s;	
        	if ('}' != edit_c) 
			{
            	continue;
          	}
  			break;
		} while (true);
		return rc_b;
	}
	//----------------------------------------
	//[EN]Table name already used
	//[JP]使用済みテーブルの名称
	//----------------------------------------
	private void table_found_v(string s_si)
	{   
		// Only sets the message and db_error_s. The caller chooses the return code.
		z_p.err_s = "table (" + s_si + ") found";
        z_p.db_error_s = z_mt_p.db_n.found_s;
	}
	//----------------------------------------
	//[EN]SQL insert command
	//[JP]SQL“insert”命令
	//----------------------------------------
	public int insert(string table_si, string datas_si)
	{
		// Builds INSERT INTO table(z_insert columns, names) VALUES(z_insert values, data). Each
		// value is the data of the item with that name, as sql_data_s renders it. Column names use
		// each raw split part, while the item lookup uses it trimmed.
		z_p.t_v(z_p.SE, "insert(");
		
		string[] datas_sa;
		string output_s = "";
		output_s = "INSERT INTO " + table_si + "(" + z_mt_p.z_insert_name_s();
		datas_sa = z_p.split_sx(datas_si, ',');
		int work_i;
		for (work_i = 0; work_i < z_p.count_sx_i(datas_sa); work_i++) 
        {
			output_s += "," + z_p.dot_string_s(datas_sa[work_i]);
		}
		output_s = output_s + ")VALUES(" + z_mt_p.z_insert_value_s();
		for (work_i = 0; work_i < z_p.count_sx_i(datas_sa); work_i++)
        {
			// A name with no item stops with 9 before any SQL is sent.
			if (z_mt_p.program_p.find_name_b(z_p.trim_s(datas_sa[work_i])) != true)
            {
				z_p.err_s = "data name (" + z_p.trim_s(datas_sa[work_i]) + ") not found";
				z_p.t_v(z_p.SE, "insert)1");
				return 9;
			}
			output_s += "," + z_mt_p.sql_data_s(z_mt_p.program_p.da_find_name_data_p, "");
		}
		output_s += ")"; 
		z_p.t_v(z_p.SE, "insert)2");
		return z_mt_p.sql_n.sql_usr2(output_s, usr_s);
	}

	//----------------------------------------
	//[EN]ichart・iprint
	//[JP]ichart・iprint
	//----------------------------------------
	private void ichart_iprint_v(string opt1_si, string opt2_si, string opt3_si, string opt4_si)
	{
        bool mydir_switch_b = false;
        bool version_b = false;
        // Restores sql_limit from the saved value and zeroes the saved copy.
        z_p.sql_limit = z_mt_p.program_p.sql_limit_org;
        z_mt_p.program_p.sql_limit_org = 0;

        string parameters_s = "";
        string parameters2_s = "";
        string sql_s = "";
        // The next number for temporary result files. At the end it is also one past the last file
        // passed to the program, so 0 passes none.
        int file_no_ni = 4;                          //[EN]1:ICHART or IPRINT 2:REAL or TEST 3:data 0:etc
        int loop_from, loop_to, query;
        int query_quotation = 0;
        
        //##[EN]Command parameter schema default is ***.TXT[JP]対象パラメータのデフォルト***.TXT 
		if( z_p.e2s_b( cmd2_s, "IPRINT" ))
        {
			// IPRINT with PRINT/REAL or DISPLAY/TEST sets file_no_ni to 1, which skips the option
			// checks below.
			if( z_p.e3s_b(opt2_si, "PRINT", "REAL" ) )
            {
                file_no_ni = 1;
                parameters_s = "PRINT";
            }
 			else if( z_p.e3s_b(opt2_si, "DISPLAY", "TEST") )
            {
                file_no_ni = 1;
                parameters_s = opt2_si;
			}
 		}
		if (1 < file_no_ni) 
        {
			// VERSION and SETTING pass the word twice and run no query. HELP runs no query and
			// passes no parameters.
			if( z_p.e3s_b(opt2_si, "VERSION", "SETTING") )
            {
                file_no_ni = 0;
                version_b = true;
                parameters_s = opt2_si + " " + opt2_si;
            }
			else if( z_p.e2s_b(opt2_si, "HELP" ))
            {
                file_no_ni = 0;
 			}
			else if (z_p.e3s_b(opt2_si, "DATA", "TEST_DATA") )
            {
                // DATA and TEST_DATA make ICHART use built-in sample queries and make IPRINT skip
                // the opt4_si query.
                mydir_switch_b = true;
                parameters_s = z_p.e2s_b( cmd2_s, "IPRINT" ) ? opt2_si : "";
			}
			else if (!z_p.e2s_b(opt2_si, "")) 
            {
				// Any other non-empty option is error 5. sw is set to CHECK_RC_10 before
				// returning.
				z_p.err_s = cmd2_s + "{," + opt2_si + "}";
				rc = z_p.SW_ERROR_5;
				sw = CHECK_RC_10; return;
			}
		}
                     
        //##[EN]SQL read   [JP]SQL読み込み
        if( 0 < file_no_ni )
        {
            if( z_p.e2s_b( cmd2_s, "ICHART" ))
            {
                file_no_ni = 1;
                // Each chart row is joined into one line from the db_n pieces cl_s, c_s and cr_s.
                // For example, KEY1 "A", KEY2 "B", a blank KEY3 and properties, and data "1","2"
                // give "A.B=1,2".
                sql_s = "SELECT" + 
                            "  " + z_mt_p.db_n.cl_s + "RTRIM(SYSTEM_CHART_KEY1)" +
                            z_mt_p.db_n.c_s + "CASE SYSTEM_CHART_KEY1 WHEN ' ' THEN '' ELSE '.' END" +
                            z_mt_p.db_n.c_s + "RTRIM(SYSTEM_CHART_KEY2)" +
                            z_mt_p.db_n.c_s + "CASE SYSTEM_CHART_KEY3 WHEN ' ' THEN '' ELSE '.' END" +
                            z_mt_p.db_n.c_s + "RTRIM(SYSTEM_CHART_KEY3)" +
                            z_mt_p.db_n.c_s + "'='" +
                            z_mt_p.db_n.c_s + "RTRIM(SYSTEM_CHART_CUSTOM_PROPERTIES)" +
                            z_mt_p.db_n.c_s + "CASE SYSTEM_CHART_CUSTOM_PROPERTIES WHEN ' ' THEN '' ELSE '=' END" +
                            z_mt_p.db_n.c_s + "RTRIM(SYSTEM_CHART_DATA1)" +
                            z_mt_p.db_n.c_s + "CASE SYSTEM_CHART_DATA2 WHEN ' ' THEN '' ELSE ',' END" +
                            z_mt_p.db_n.c_s + "RTRIM(SYSTEM_CHART_DATA2)" +
                            z_mt_p.db_n.c_s + "CASE SYSTEM_CHART_DATA3 WHEN ' ' THEN '' ELSE ',' END" +
                            z_mt_p.db_n.c_s + "RTRIM(SYSTEM_CHART_DATA3)" +
                            z_mt_p.db_n.c_s + "CASE SYSTEM_CHART_DATA4 WHEN ' ' THEN '' ELSE ',' END" +
                            z_mt_p.db_n.c_s + "RTRIM(SYSTEM_CHART_DATA4)" + 
                            z_mt_p.db_n.cr_s +
                        " FROM " + z_mt_p.program_p._pmx_s("_MP_", z_p.real_test_s, z_p.inp_out_s, "ZZZZ", "ZZ") + "ZZ_CHART_TABLE" +
                        " WHERE" +
                            " SYSTEM_CHART='" + (opt1_si ?? "").Replace("'", "''") + "'" +
                            " AND Z_CANCEL=' '" +
                        "  ORDER BY SYSTEM_CHART_NO,SYSTEM_CHART_KEY1" +
                            ",CASE SYSTEM_CHART_KEY2 WHEN 'CHART_TYPE' THEN 1 ELSE 2 END" +
                            ",SYSTEM_CHART_KEY2,SYSTEM_CHART_KEY3";
            }
            else
            {
                // IPRINT writes print data, ordered by SYSTEM_SEQ, to file number 2. Number 1 is
                // left for the opt4_si query below.
                file_no_ni = 2;
                sql_s = "SELECT SYSTEM_PRINT_DATA" +
                        " FROM " + z_mt_p.program_p._pmx_s("_MP_", z_p.real_test_s, z_p.inp_out_s, "ZZZZ", "ZZ") + "ZZ_PRINT_TABLE" +
                        " WHERE" +
                            " SYSTEM_PRINT='" + (opt1_si ?? "").Replace("'", "''") + "'" +
                            " AND Z_CANCEL=' '" +
                        " ORDER BY SYSTEM_SEQ";
            }
            if( z_p.e2s_b( opt1_si, "") != true )
            {
                // The output path for number 1 is
                // get_tmp_path_s(dir_s)+job_s+window_s+cmd2_s+opt3_si+"1.TXT". The file_no_ni++
                // moves on to the next number.
                rc = z_mt_p.sql_n.sql_sql(z_mt_p.sql_n.s_sql_a,
                                            "FILE",
                                            z_p.real_test_s, usr_s,
                                            "",
                                            sql_s,
                                            z_p.get_tmp_path_s(z_p.dir_s) + z_p.job_s + z_mt_p.window_s + cmd2_s + opt3_si + z_p.to_i_s(file_no_ni++) + ".TXT",
                                            "OT",
                                            "",
                                            ""
                );
                if (rc != 0)
                {
                    rc = z_p.SW_ERROR_5;
                    sw = CHECK_RC_10; return;
                }
                // A table query that returns no rows is error 5.
                if (z_p.db_record_cnt == 0) 
                {
                    z_p.err_s = cmd2_s + "{" + opt1_si + "} zero count";
                    rc = z_p.SW_ERROR_5;
                    sw = CHECK_RC_10; return;
                }
            }
            //##ブロック
            if( z_p.e2s_b(cmd2_s, "ICHART") )
            {
                loop_to = 0;
                loop_from = 0;
                query_quotation = 0;
                if (mydir_switch_b)        // [EN]Used to create a chart during the development process.[JP]開発の過程でチャートを作成したときに使用
                {
                    // '*' in from_dual_s is replaced by system_s plus the first char of
                    // real_test_s.
                    string from_dual_s = z_p.replace_s_s(z_mt_p.db_n.from_dual_s,"*",z_p.system_s + z_p.substring3_s(z_p.real_test_s,0,1));
                    sql_s = "SELECT            1,1,2,3,4 " + from_dual_s + " UNION ALL " +
                            "SELECT 2,4,3,2,1 " + from_dual_s + " UNION ALL " +
                            "SELECT 3,5,1,9,9 " + from_dual_s + " UNION ALL " +
                            "SELECT 4,9,1,9,1 " + from_dual_s + " UNION ALL " +
                            "SELECT 5,2,8,2,8 " + from_dual_s + ";";
                    // Five copies give five ';'-ended statements, each a five-row set written to
                    // its own file.
                    sql_s = sql_s + sql_s + sql_s + sql_s + sql_s;
                }
                else
                {
                    sql_s = opt4_si;
                }
                // Splits on ';' outside single quotes. "SELECT 'a;b' FROM T;SELECT 2 FROM T" gives
                // two statements.
                while (loop_to < z_p.length(sql_s))
                {
                    for (; loop_to < z_p.length(sql_s); loop_to++) 
                    {
                        if ('\'' == z_p.at_s_c(sql_s,loop_to) ) 
                        {
                            if(0 == query_quotation)
                            {
                                query_quotation = 1;
                            }
                            else
                            {
                                query_quotation = 0;
                            }
                        }
                        else if (0 == query_quotation && ';' == z_p.at_s_c(sql_s,loop_to) )
                        {
                            break;
                        }
                    }
                    // Blank pieces, such as after a trailing ';', are skipped without using a file
                    // number.
                    if (!z_p.e2s_b(z_p.trim_s(z_p.substring3_s(sql_s, loop_from, loop_to - loop_from - 1)), "" )) 
                    {
                        query = z_mt_p.sql_n.sql_sql(z_mt_p.sql_n.s_sql_a,
                                    "FILE",
                                    z_p.real_test_s,
                                    usr_s,
                                    "",
                                    z_p.substring3_s(sql_s, loop_from, loop_to - loop_from),
                                    z_p.get_tmp_path_s(z_p.dir_s) + z_p.job_s + z_mt_p.window_s + cmd2_s + opt3_si + z_p.to_i_s(file_no_ni++) + ".TXT",
                                    "OT",
                                    "",
                                    ""
                                    );
                        if (query != 0) 
                        {
                            rc = z_p.SW_ERROR_5;
                            // This break leaves the splitting loop, and the rc check after it then
                            // returns.
                            sw = CHECK_RC_10; break;
                        }
                    }
                    // Steps past the ';' so the next statement starts after it.
                    loop_to++;
                    if (rc == z_p.SW_ERROR_5) 
                    {
                        break;
                    }
                    loop_from = loop_to;
                }
                if (rc == z_p.SW_ERROR_5) 
                {
                    return;
                }
            }
            else
            {
                // IPRINT runs opt4_si as one query into file 1. Files 1 and 2 are then listed.
                file_no_ni = 3;
                if (!mydir_switch_b && !z_p.e2s_b( opt4_si, "" )) 
                {
                    query = z_mt_p.sql_n.sql_sql(z_mt_p.sql_n.s_sql_a,
                                            "FILE",
                                            z_p.real_test_s, usr_s,
                                            "",
                                            opt4_si,
                                            z_p.get_tmp_path_s(z_p.dir_s) + z_p.job_s + z_mt_p.window_s + cmd2_s + opt3_si + "1.TXT",
                                            "OT",
                                            "",
                                            ""
                                            );
                    if (query != 0) 
                    {
                        rc = z_p.SW_ERROR_5;
                        sw = CHECK_RC_10; return;
                    }
                }
            }
        }
        // With file_no_ni 3 the list is the paths ending "1.TXT" and "2.TXT", separated by one
        // space.
        loop_from = 1;
        for (; loop_from < file_no_ni; loop_from++) 
        {
            parameters2_s = parameters2_s + (z_p.e2s_b(parameters2_s, "") ? "" : " ") + 
                                    z_p.get_tmp_path_s(z_p.dir_s) + z_p.job_s + z_mt_p.window_s + cmd2_s + opt3_si + z_p.to_i_s(loop_from) + ".TXT";
        } 
        // On os_c 'U' the program runs as mono with the exe path as its first argument. Elsewhere
        // the exe runs directly. The exe name is bin_path_s+cmd2_s+os_c+FRAMEWORK_C+".EXE".
        rc = z_p.process('U' == z_p.os_c ? "mono" : 
                            (z_p.bin_path_s +
                            cmd2_s + z_p.os_c.ToString() + z_p.FRAMEWORK_C.ToString() + ".EXE"),
                         ('U' == z_p.os_c ?  z_p.bin_path_s + cmd2_s + z_p.os_c.ToString() + z_p.FRAMEWORK_C.ToString() + ".EXE " : "") +
                            parameters_s + " " + parameters2_s, 
                         "", version_b);
        // Every path that reaches the end sets sw to CHECK_RC_10, with rc holding the process
        // result.
        sw = CHECK_RC_10;
    }
}
