//=========================================================================
// Program : ii_section_l/ii_set_l.cs
// Function: set
// Layer   : section layer
//=========================================================================

using System;

//=========================================================================
public partial class ii_section_l
{
private bool set_set_b(bool set_bi)
{
z_p.t_v(z_p.SE,"set_set_b("); // trace
int    a = 0;
int    b = 0;
int    c = 0;

//----
// erase combination work name
//----
if(!set_bi) { sw_continue_b = false; }

//----
// check "NAME=" or "NAME+=NAME.."
//----
sw_error = z_p.SW_OFF_0;
// sw_error and error_s gather non-fatal errors from every entry. Only when the closing '}' is
// reached are they copied to rc and z_p.err_s, so one bad entry does not stop the later ones.
error_s  = "";
//-----
do
{
//----
if(!edit_word_b(w1_s_n,"+=,}")) 
	{ 
	sw = ABORT_24; 
	z_p.t_v(z_p.SE,"set_set_b)1");
	return(false); 
	}
// edit_c holds the delimiter that ended the word. '+' (start of "+=") or '=' starts an assignment.
// Any other delimiter means a bare word, which aborts when set_bi is true and is otherwise
// skipped.
if(!z_p.e3c_b(edit_c,'+','=')) 
	{
	if(set_bi) 
		{ 
		z_p.err_s = "'=' not found"; sw = ABORT_24;
		z_p.t_v(z_p.SE,"set_set_b)2");
		return(false); 
		}
	}
else { goto LABEL_4; }
}while(!z_p.e2c_b(edit_c,'}')); 
//-----
rc = sw_error; z_p.err_s = error_s; sw = CHECK_RC_10; sw_continue_b = true;
// The '}' was reached without any assignment, so only the collected soft errors are reported.
z_p.t_v(z_p.SE,"set_set_b)3");
return(false);

//-----
LABEL_4:;
//----
int CHECK_END       = 1;
int CHECK_NAME      = 2;
int EDIT_NEW_VALUE  = 3;
int EDIT_OLD_VALUE  = 4;
int ERROR_RETURN    = 5;
//-----
int i = 0;
// Staged loop: i starts at 0, so every block runs in order, and each block runs only while its
// constant is >= i. Setting i to a later stage and continuing skips the earlier blocks. For
// example, i = EDIT_NEW_VALUE re-reads only the next '+' piece.
for(;;)
	{
	//---------
	if(CHECK_END >= i)
		{
		property_s = "";
		// sw_set keeps the reserved-name index, and -1 means an ordinary data name. A reserved
		// name skips data-name resolution, so w_data_n keeps whatever it held before.
		if(-1 != (sw_set = z_p.index2sx_i(RESERV_SX,z_p.upper_s(w1_s_n.s)))) { i = CHECK_NAME; continue;}
		// Names in the second reserved table are accepted only when program_c is 'F'; anywhere
		// else they abort.
		if(-1 != (sw_set = z_p.index2sx_i(RESERV2_SX,z_p.upper_s(w1_s_n.s))))
			{ 
			if('F' == z_mt_p.program_c) { i = CHECK_NAME; continue;}
			sw = ABORT_SET_18; sw_continue_b = true;
			break;
			}
		if(!z_p.e2s_b(w1_s_n.s,""))
			{
			// A name such as "X1@MARK3" is split into set_s "X1" and property_s "@MARK3", with the
			// '@' kept. The property branches below compare against the '@' form.
			if(-1 != (a = z_p.index3c_i(w1_s_n.s,'@',1)))
				{
				property_s = z_p.substring2_s(w1_s_n.s,a);
				set_s      = z_p.substring3_s(w1_s_n.s,0,a);
				}
			else
				{
				set_s = w1_s_n.s;
				}
			}
		else
			{
			set_s  = w1_s_n.s;
			}
		// "_DATA" refers to in_data_n itself. This is allowed only while the current kind is DATA
		// or SET, or START with a property. Any other name must be resolved by w_set_name_b, which
		// aborts when it fails.
		if(z_p.e2s_b(set_s,"_DATA")) 
			{
			//----
			if(z_p.e3s_b(z_mt_p.program_p.now_kind_s,"DATA","SET")
			|| ( z_p.e2s_b(z_mt_p.program_p.now_kind_s,"START") && !z_p.e2s_b(property_s,"") ))
				{
				w_data_n = in_data_n;
				w_kind_s = z_mt_p.program_p.now_kind_s;
				}
			else
				{
				sw = ABORT_24; sw_continue_b = true;
				break;
				}
			} 
		else
			{
			//----
			if(!w_set_name_b(set_s))
				{
				sw = ABORT_24; sw_continue_b = true;
				break;
				}
			}
		//----
		// check (data) not set
		//----
		if(!z_p.e2s_b(z_mt_p.program_p.program_s,"NOT") 
		&& z_p.e2s_b(w_kind_s,"DATA")
		&& !z_p.e4s_b(z_mt_p.program_p.now_kind_s,"DATA","START","SQL")
		&& !z_p.starts_with_b(z_mt_p.program_p.now_kind_s,"STOP")
		&& !z_p.e2s_b(in_kind_s                  ,"COLOR")
		&& z_p.e2s_b(property_s,""))
			{
			// A DATA item may not be assigned as a whole outside DATA, START, SQL or STOP* kinds
			// unless program_s is "NOT", in_kind_s is "COLOR", or a property is being set.
			z_p.err_s = "not set \"" + w_data_n.name_s + "\"";
			sw = ABORT_24; sw_continue_b = true;
			break;
			}
		//----
		w1_s_n.s = w_data_n.name_s;
		}

	//---------
	if(CHECK_NAME >= i)
		{
		w2_s_n.s = "";
		// For "+=", the '=' after the '+' is consumed and the item's current data_s becomes the
		// left part. Plain "=" starts from an empty string.
		if('+' == edit_c)
			{
			if(!edit_left_b("=")) { sw = ABORT_24; sw_continue_b = true; break; }
			w2_s_n.s = w_data_n.data_s;
			}
		else
			{
			w2_s_n.s = "";
			}
		}
	
	//---------
	if(EDIT_NEW_VALUE >= i)
		{
		// Each piece is read up to '+', ',' or '}' and evaluated by get_data_b. Its type character
		// is kept in type_cx[0].
		if(!edit_word_b(w_s_n,"+,}")) { sw = ABORT_24; sw_continue_b = true; break; }
		if(!get_data_b(w_s_n,w_type_c_n,w_s_n.s)) { sw = ABORT_24; sw_continue_b = true; break; }
		type_cx[0] = w_type_c_n.c;
		// With "A+B+C", A and B are appended to w2_s_n and the loop re-enters here. Only the last
		// piece, C, is left alone in w_s_n. The reserved names below either use the two parts
		// separately or join them.
		if('+' == edit_c)
			{
			//---------
			w2_s_n.s += w_s_n.s;
			i = EDIT_NEW_VALUE;
			continue;
			}
		//-----
		// property and other
		//-----
		string ww_s = z_p.upper_s(w1_s_n.s);
		//-----
		if(z_p.e2s_b(ww_s,"_PART")) 
			{
			// _PART accepts only a two-character value and only when program_c is 'F'.
			if('F' != z_mt_p.program_c || 2 != z_p.length(w_s_n.s)) { sw = ABORT_24; sw_continue_b = true; break; }
			w3_s_n.s = z_p.part_s = w_s_n.s;
			}
		else
		//-----
		if(z_p.e2s_b(ww_s,"_JOB_PART")) 
			{
			// The value is checked with a context text such as cmd2_s + "{_JOB_PART=". A rejection
			// is reported as ERR_26 rather than ABORT_24.
			if(!z_mt_p.check_part_b(w_s_n.s,cmd2_s + "{" + z_p.upper_s(w1_s_n.s) + "="))
				{
				sw = ERR_26; sw_continue_b = true; break; 
				}
			w3_s_n.s = z_mt_p.program_p.job_part_s = w_s_n.s;
			}
		else
		//-----
		if(z_p.e2s_b(ww_s,"_JOB_PERMISSION")) 
			{
			if(!z_mt_p.check_permission_b(w_s_n.s,cmd2_s + "{" + z_p.upper_s(w1_s_n.s) + "="))
				{
				sw = ERR_26; sw_continue_b = true; break;
				}
			w3_s_n.s = z_mt_p.program_p.job_permission_s = w_s_n.s;
			}
		else
		//-----
		if(z_p.e2s_b(ww_s,"_SQL_PERMISSION")) 
			{
			if(!z_mt_p.check_permission_b(w_s_n.s,cmd2_s + "{" + z_p.upper_s(w1_s_n.s) + "="))
				{
				sw = ERR_26; sw_continue_b = true; break;
				}
			w3_s_n.s = z_mt_p.program_p.sql_permission_s = w_s_n.s;
			}
		else
		//-----
		if(z_p.e2s_b(ww_s,"_DRIVE_FREE")) 
			{
			//-----
			w3_s_n.s = "0";
			try
				{
				// Only the first character of the value is passed to DriveInfo. Any failure leaves
				// "0" as the free space.
				System.IO.DriveInfo dd = new System.IO.DriveInfo(z_p.substring3_s(w_s_n.s,0,1));
				w3_s_n.s  = dd.TotalFreeSpace.ToString();
				}
			catch(Exception) 
				{ 
				w3_s_n.s = "0";
				}
			z_mt_p.program_p.drive_free_s = w3_s_n.s;
			}
		else
		//-----
		if(z_p.e2s_b(ww_s,"_DRIVE_TYPE")) 
			{
			//-----
			w3_s_n.s  = "UNKNOWN";
			try
				{
				// Drive types not listed here, and any exception, leave "UNKNOWN".
				System.IO.DriveInfo dd = new System.IO.DriveInfo(z_p.substring3_s(w_s_n.s,0,1));
				if     (System.IO.DriveType.Fixed     == dd.DriveType) { w3_s_n.s = "FIXED"    ;}
				else if(System.IO.DriveType.Network   == dd.DriveType) { w3_s_n.s = "NETWORK"  ;}
				else if(System.IO.DriveType.CDRom     == dd.DriveType) { w3_s_n.s = "CDROM"    ;}
				else if(System.IO.DriveType.Removable == dd.DriveType) { w3_s_n.s = "REMOVABLE";}
				else if(System.IO.DriveType.Ram       == dd.DriveType) { w3_s_n.s = "RAM"      ;}
				}
			catch(Exception) 
				{ 
				}
			z_mt_p.program_p.drive_type_s = w3_s_n.s;
			}
		else
		//-----
		if(z_p.e2s_b(ww_s,"_WMI")) 
			{
			// Used as "_WMI=path+property": the joined earlier pieces give the object path and the
			// last piece gives the property. Any failure yields an empty result.
			z_mt_p.program_p.wmi_s = w3_s_n.s = "";
			try
				{
				using System.Management.ManagementObject cc = new System.Management.ManagementObject(w2_s_n.s);
				w3_s_n.s = cc[w_s_n.s].ToString();
				}
			catch(Exception) 
				{ 
				w3_s_n.s = ""; // bad
				}
			z_mt_p.program_p.wmi_s = w3_s_n.s;
			}
		else
		//-----
		if(z_p.e2s_b(ww_s,"_REGISTRY")) 
			{
			// Used as "_REGISTRY=subkey+valueName" under HKEY_LOCAL_MACHINE. A missing key or
			// value gives "" through the null-conditional calls. An exception is recorded as a
			// soft error and clears the subkey.
			z_p.registry_key_s = "";
			z_p.registry_s     = w3_s_n.s = "";
			try
				{
				//-----
				using Microsoft.Win32.RegistryKey kk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(w2_s_n.s);
				w3_s_n.s = z_p.registry_s = kk?.GetValue(w_s_n.s)?.ToString();
				if(w3_s_n.s == null) { w3_s_n.s = z_p.registry_s = ""; }
				}
			catch(Exception ee) 
				{ 
				sw_error = z_p.SW_ERROR_5; error_s = ee.Message; w2_s_n.s = "";
				}
			// The subkey is remembered here because _REGISTRY_WRITE writes into the key of the
			// last _REGISTRY read. That read must therefore come first.
			z_p.registry_key_s = w2_s_n.s;
			}
		else
		//-----
		if(z_p.e2s_b(ww_s,"_REGISTRY_WRITE")) 
			{
			// Writing is allowed only when sw_setup is 1. w3_s_n holds "name+value" only for the
			// trace line.
			if(1 != z_p.sw_setup) { z_p.err_s = "not use (setup)"; sw = ABORT_24; sw_continue_b = true; break;}
			w3_s_n.s = w2_s_n.s + "+" + w_s_n.s;
			a = 0;
			object oo;
			try
				{
				// A value that Convert.ToInt32 accepts, such as "12", is stored as an integer.
				// Anything else throws and is stored as a string.
				oo = System.Convert.ToInt32(w_s_n.s);
				}
			catch(Exception) 
				{ 
				oo = w_s_n.s;
				}
			//-----
			try
				{
				using Microsoft.Win32.RegistryKey ww = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(z_p.registry_key_s);
				ww.SetValue(w2_s_n.s,oo);
				}
			catch(Exception ee) 
				{ 
				sw_error = z_p.SW_ERROR_5; error_s = ee.Message; 
				}
			}
		else
		//-----
		if(z_p.e2s_b(ww_s,"_UPPER")) 
			{
			w3_s_n.s = z_mt_p.program_p.upper_s = z_p.upper_s(w2_s_n.s) + z_p.upper_s(w_s_n.s);
			}
		else
		//-----
		if(z_p.e2s_b(ww_s,"_URL_DECODE")) 
			{
			w3_s_n.s = z_mt_p.program_p.url_decode_s = z_p.url_decode_s(w2_s_n.s + w_s_n.s,z_mt_p.program_p.url_encode_decode_s);
			}
		else
		//-----
		if(z_p.e2s_b(ww_s,"_URL_ENCODE")) 
			{
			w3_s_n.s = z_mt_p.program_p.url_encode_s = z_p.url_encode_s(w2_s_n.s + w_s_n.s,z_mt_p.program_p.url_encode_decode_s);
			}
		else
		//-----
		if(z_p.e2s_b(ww_s,"_URL_ENCODE_DECODE")) 
			{
			// The encoding name is the joined value. If encoding the test text returns it
			// unchanged, the name is rejected as a soft error and url_encode_decode_s is left as
			// it was.
			if(z_p.e2s_b(z_p.url_encode_s("日本",w2_s_n.s + w_s_n.s),"日本")) // utf-8 or encoding-set error
				{
				sw_error = z_p.SW_ERROR_5;
				error_s  = "_URL_ENCODE_DECODE";
				}
			else
				{
				w3_s_n.s = z_mt_p.program_p.url_encode_decode_s = w2_s_n.s + w_s_n.s;
				}
			}
		else
		//-----
		if(z_p.e2s_b(ww_s,"_LOWER")) 
			{
			w3_s_n.s = z_mt_p.program_p.lower_s = z_p.lower_s(w2_s_n.s) + z_p.lower_s(w_s_n.s);
			}
		else
		//-----
		if(z_p.e2s_b(ww_s,"_PERSON")) 
			{
			w3_s_n.s = z_p.person_s = w_s_n.s;
			}
		else
		//-----
		if(z_p.e2s_b(ww_s,"_PASSWORD")) 
			{
			// Producing a password needs sw_ok_password_b, which is set only by a successful
			// _PASSWORD64_CHECK, or one of the two job codes. Without either, the result is "".
			if(sw_ok_password_b || 
			   z_p.e3s_b(z_p.job_s,"ZZZZ010121","ZZZZ010124")) // ZZZZ0101.. password64 check
				{
				w3_s_n.s = z_p.password_s = z_p.password_n.pwd_s(w2_s_n.s ,
				                                                 z_p.setup_s ,
				                                                 w_s_n.s     );
				}
			else
				{
				w3_s_n.s = z_p.password_s = "";
				}
			}
		else
		//-----
		if(z_p.e2s_b(ww_s,"_LANG_SYSTEM")) 
			{
			w3_s_n.s = z_p.lang_system_s = w2_s_n.s + w_s_n.s;
			}
		else
		//-----
		if(z_p.e2s_b(ww_s,"_FIND_CHAR")) 
			{
			// Gives the 1-based position of the first character of w2 that occurs anywhere in w_s,
			// or 0 when none does. Example: w2 "ABC", w_s "XC" gives a = 2, so the result is "3".
			for(a = 0; z_p.length(w2_s_n.s) > a; a++)
				{
				for(b = 0; z_p.length(w_s_n.s) > b; b++)
					{
					if(z_p.at_s_c(w2_s_n.s,a) == z_p.at_s_c(w_s_n.s,b)) { break; }
					}
				if(z_p.length(w_s_n.s) > b) { break; }
				}
			if(z_p.length(w2_s_n.s) == a) { a = -1; }
			w3_s_n.s = z_mt_p.program_p.find_char_s = z_p.to1_i_s(a + 1);
			}
		else
		//-----
		if(z_p.e2s_b(ww_s,"_FIND_CHAR_NOT")) 
			{
			// Gives the first character of w2 that does not occur in w_s. Example: "AAB" with "A"
			// stops at a = 2, giving "3". When every character matches, a reaches the length and
			// is turned into -1, giving "0".
			for(a = 0; z_p.length(w2_s_n.s) > a; a++)
				{
				for(b = 0; z_p.length(w_s_n.s) > b; b++)
					{
					if(z_p.at_s_c(w2_s_n.s,a) == z_p.at_s_c(w_s_n.s,b)) { break; }
					}
				if(z_p.length(w_s_n.s) == b) { break; }
				}
			if(z_p.length(w2_s_n.s) == a) { a = -1; }
			w3_s_n.s = z_mt_p.program_p.find_char_not_s = z_p.to1_i_s(a + 1);
			}
		else
		//-----
		if(z_p.e2s_b(ww_s,"_FIND_CHAR_LAST")) 
			{
			// This is the backward form. When no character matches, the loop leaves a at -1, so an
			// empty w2 or a miss both give "0".
			for(a = z_p.length(w2_s_n.s) - 1; 0 <= a; a--)
				{
				for(b = 0; z_p.length(w_s_n.s) > b; b++)
					{
					if(z_p.at_s_c(w2_s_n.s,a) == z_p.at_s_c(w_s_n.s,b)) { break; }
					}
				if(z_p.length(w_s_n.s) > b) { break; }
				}
			w3_s_n.s = z_mt_p.program_p.find_char_last_s = z_p.to1_i_s(a + 1);
			}
		else
		//-----
		if(z_p.e2s_b(ww_s,"_FIND_CHAR_LAST_NOT")) 
			{
			for(a = z_p.length(w2_s_n.s) - 1; 0 <= a; a--)
				{
				for(b = 0; z_p.length(w_s_n.s) > b; b++)
					{
					if(z_p.at_s_c(w2_s_n.s,a) == z_p.at_s_c(w_s_n.s,b)) { break; }
				   }
				if(z_p.length(w_s_n.s) == b) { break; }
				}
			w3_s_n.s = z_mt_p.program_p.find_char_last_not_s = z_p.to1_i_s(a + 1);
			}
		else
		//-----
		if(z_p.e2s_b(ww_s,"_FIND_COUNT")) 
			{
			// Counts non-overlapping occurrences, because the search resumes past each match.
			// Example: "AAAA" with "AA" finds index 0 and then index 2, giving 2. An empty part on
			// either side gives 0.
			a = 0;
			if(!z_p.e2s_b(w_s_n.s,"") && !z_p.e2s_b(w2_s_n.s,""))
				{
				b = 0;
				while(0 <= (b = z_p.index3s_i(w2_s_n.s,w_s_n.s,b)))
					{
					//-----
					a += 1; b += z_p.length(w_s_n.s);
					}
				}
			w3_s_n.s = z_mt_p.program_p.find_count_s = z_p.to_i_s(a);
			}
		else
		//-----
		if(z_p.e2s_b(ww_s,"_FIND_STRING")) 
			{
			// The 1-based index of the first occurrence, or 0 when either part is empty.
			w3_s_n.s = z_mt_p.program_p.find_string_s = z_p.to1_i_s(
				z_p.e2s_b(w_s_n.s,"") || z_p.e2s_b(w2_s_n.s,"") ? 0 : 
				          z_p.index2s_i(w2_s_n.s,w_s_n.s) + 1);
			}
		else
		//-----
		if(z_p.e2s_b(ww_s,"_FIND_STRING_NOT")) 
			{
			//-----
			// a==index
			//-----
			if(z_p.e2s_b(w2_s_n.s,"")) { a = - 1; }
			else
			if(z_p.e2s_b(w_s_n.s,"") 
			|| z_p.length(w_s_n.s) > z_p.length(w2_s_n.s)) { a = 0; }
			else
				{
				// Steps through w2 in blocks of w_s's length while each block equals w_s. Example:
				// "ABABX" with "AB" passes blocks at 0 and 2 and stops at a = 4, giving "5".
				// "ABAB" ends at its length, so a becomes -1 and the result is "0".
				b = z_p.length(w2_s_n.s) - z_p.length(w_s_n.s) + 1;
				a = 0;
				while(b > a)
					{
					if(!z_p.e2s_b(z_p.substring3_s(w2_s_n.s,a,z_p.length(w_s_n.s)),w_s_n.s)) { break; }
					a += z_p.length(w_s_n.s);
					}
				if(z_p.length(w2_s_n.s) == a) { a = -1; }
				else
				if(z_p.length(w2_s_n.s) < a) { a -= z_p.length(w_s_n.s); }
				}
			//-----
			w3_s_n.s = z_mt_p.program_p.find_string_not_s = z_p.to1_i_s(a + 1);
			}
		else
		//-----
		if(z_p.e2s_b(ww_s,"_FIND_STRING_LAST")) 
			{
			w3_s_n.s = z_mt_p.program_p.find_string_last_s = z_p.to1_i_s(
				z_p.e2s_b(w_s_n.s,"") || z_p.e2s_b(w2_s_n.s,"") ? 0 : 
				          z_p.last_index2s_i(w2_s_n.s,w_s_n.s) + 1);
			}
		else
		//-----
		if(z_p.e2s_b(ww_s,"_FIND_STRING_LAST_NOT")) 
			{
			//-----
			// a==index
			//-----
			if(z_p.e2s_b(w_s_n.s,"")) { a = z_p.length(w2_s_n.s) - 1; }
			else
			if(z_p.length(w_s_n.s) > z_p.length(w2_s_n.s)) { a = 0; }
			else
				{
				// Steps backward in blocks of w_s's length from the end. Example: "XABAB" with
				// "AB" matches at 3 and 1, leaving a = -1, which is clamped to 0 and gives "1".
				// "ABAB" ends at -2, so a + 2 == 0 sets -1 and the result is "0".
				a = z_p.length(w2_s_n.s) - z_p.length(w_s_n.s);
				while(0 <= a)
					{
					if(z_p.substring3_s(w2_s_n.s,a,z_p.length(w_s_n.s)) != w_s_n.s) { break; }
					a -= z_p.length(w_s_n.s);
					}
				if(a + z_p.length(w_s_n.s) == 0  ) { a = -1; }
				else
				if(0 > a) { a = 0; }
				}
			//-----
			w3_s_n.s = z_mt_p.program_p.find_string_last_not_s = z_p.to1_i_s(
					z_p.e2s_b(w2_s_n.s,"") ? 0 : a + 1);
			}
		else
		//----
		// my data set
		//----
			{
			// Only here is the last piece joined on, so every branch below sees the whole value in
			// w2_s_n.
			w2_s_n.s += w_s_n.s;
			//-------
			if(-1 == sw_set)
				{
				//-----
				if(z_p.e2s_b(property_s,""))
					{
					// When w_set_data reports a failure, its message is kept only if no soft error
					// has been recorded yet, so the first error of the command wins.
					if(0 != w_set_data(w2_s_n.s))
						{ 
						if(z_p.SW_OFF_0 == sw_error) 
							{
							sw_error = z_p.SW_ERROR_5;
							error_s  = z_p.err_s; 
							}
						}
					// A plain data assignment jumps past the trace block straight to the
					// next-entry stage.
					i = ERROR_RETURN;
					continue;
					}
				else
					{
					w3_s_n.s = w2_s_n.s;
					ww_s = z_p.upper_s(property_s);
					//----
					if(z_p.e2s_b(ww_s,"@MARK2"))
						{ 
						// Rejected when the item's mark2_c is already 'N' or the value is not one
						// of the listed codes. An empty value is stored as ' ', because only the
						// first character is kept.
						if('N' == w_data_n.mark2_c 
						|| !z_p.e6s_b(w2_s_n.s,""," ","/","!","O"))
							{
							z_p.err_s = "mark2='N' or " + z_p.e_err_s + " (SET{..@MARK2=..})";
							sw = ABORT_24; sw_continue_b = true; break;
							}
						w3_s_n.s = z_p.e2s_b(w2_s_n.s,"") ? " " : w2_s_n.s;
						w_data_n.mark2_c = z_p.at_s_c(w3_s_n.s,0);
						}
					else
					//----
					if(z_p.e2s_b(ww_s,"@MARK3"))
						{ 
						if(!z_p.e9s_b(w2_s_n.s,""," ","=","<",">","<=",">=","<>"))
							{
							z_p.err_s = z_p.e_err_s + " (SET{..@MARK3=..})";
							sw = ABORT_24; sw_continue_b = true; break;
							}
						// MARK3 and MARK4 store a single space as "", which is the opposite of
						// MARK2 and TYPE1, where "" is stored as ' '.
						w3_s_n.s = z_p.e2s_b(w2_s_n.s," ") ? "" : w2_s_n.s;
						w_data_n.mark3_s = w3_s_n.s;
						}
					else
					//----
					if(z_p.e2s_b(ww_s,"@MARK4"))
						{ 
						if(!z_p.e4s_b(w2_s_n.s,""," ","G"))
							{
							z_p.err_s = z_p.e_err_s + " (SET{..@MARK4=..})";
							sw = ABORT_24; sw_continue_b = true; break;
							}
						w3_s_n.s = z_p.e2s_b(w2_s_n.s," ") ? "" : w2_s_n.s;
						w_data_n.mark4_s = w3_s_n.s;
						}
					else
					//----
					if(z_p.e2s_b(ww_s,"@TYPE1"))
						{ 
						w3_s_n.s = z_p.e2s_b(w2_s_n.s,"") ? " " : w2_s_n.s;
						w_data_n.type1_s = w3_s_n.s;
						}
					else
					//----
					if(z_p.e2s_b(ww_s,"@TYPE2"))
						{ 
						w3_s_n.s = z_p.e2s_b(w2_s_n.s,"") ? " " : w2_s_n.s;
						// When type1 begins with '+' or '-', type2 may only move within the 'Z'/'
						// ' pair or within the 'C'/'E' pair. For example, 'Z' to ' ' is allowed
						// but 'Z' to 'C' aborts. Other items take one of " ILRK*X".
						if(z_p.find_char_b(z_p.at_s_c(w_data_n.type1_s,0),"+-"))
							{
							if(z_p.find_char_b(w_data_n.type2_c,"Z ")
							&& z_p.find_char_b(z_p.at_s_c(w3_s_n.s,0),"Z ")
							|| z_p.find_char_b(w_data_n.type2_c,"CE")
							&& z_p.find_char_b(z_p.at_s_c(w3_s_n.s,0),"CE"))
								{
								//----
								}
							else 
								{
								z_p.err_s = "not set (SET{..@TYPE2='" + w3_s_n.s +"')";
								sw = ABORT_24; sw_continue_b = true; break;
								}
							}
						else
						if(!z_p.find_char_b(z_p.at_s_c(w3_s_n.s,0)," ILRK*X"))
							{
							z_p.err_s = "not set (SET{..@TYPE2='" + w3_s_n.s +"')";
							sw = ABORT_24; sw_continue_b = true; break;
							}
						w_data_n.type2_c = z_p.at_s_c(w3_s_n.s,0);
						}
					else
					//----
					if(z_p.e2s_b(ww_s,"@LENGTH0"))
						{ 
						// LENGTH0 and LENGTH1 are allowed only on items whose name starts with
						// "W". The value must pass to_int_check, whose verdict is read from
						// z_p.return_b.
						if(!z_p.starts_with_b(w_data_n.name_s,"W"))
							{
							z_p.err_s = "not use (W..@LENGTH0) (" + w_data_n.name_s + "@LENGTH0)";
							sw = ABORT_24; sw_continue_b = true; break;
							}
						w_data_n.length0 = z_p.to_int_check(w2_s_n.s,'+',0,1);
						if(!z_p.return_b) { sw = ABORT_24; sw_continue_b = true; break; }
						}
					else
					//----
					if(z_p.e2s_b(ww_s,"@LENGTH1"))
						{ 
						if(!z_p.starts_with_b(w_data_n.name_s,"W"))
							{
							z_p.err_s = "not use (W..@LENGTH1) (" + w_data_n.name_s + "@LENGTH1)";
							sw = ABORT_24; sw_continue_b = true; break;
							}
						w_data_n.length1 = z_p.to_int_check(w2_s_n.s,'+',0,1);
						if(!z_p.return_b) { sw = ABORT_24; sw_continue_b = true; break; }
						}
					else
					//----
					if(z_p.e2s_b(ww_s,"@LENGTH2"))
						{ 
						// LENGTH2 is refused when type1 is exactly "+" or "-".
						if(z_p.e3s_b(w_data_n.type1_s,"+","-"))
							{
							z_p.err_s = "not use (type1!='+','-') (" + w_data_n.name_s + "@LENGTH2)";
							sw = ABORT_24; sw_continue_b = true; break;
							}
						w_data_n.length2 = z_p.to_int_check(w2_s_n.s,'+',0,1);
						if(!z_p.return_b) { sw = ABORT_24; sw_continue_b = true; break; }
						}
					else
					//----
					if(z_p.e2s_b(ww_s,"@COLOR")) 
						{
						//----
						}
					else
					if(z_p.e2s_b(ww_s,"@WHERE")) 
						{
						w_data_n.where_s = w2_s_n.s;
						}
					else
					if(z_p.e2s_b(ww_s,"@SELECT")) 
						{
						w_data_n.select_s = w2_s_n.s;
						}
					else
						{
						z_p.err_s = "bad (propaty) \"" + property_s + "\"";
						sw = ABORT_24; sw_continue_b = true; break;
						}
					}
				// After a property change, the trace stage runs, which the plain data path skips.
				i = EDIT_OLD_VALUE;
				continue;
				}
			//-----
			ww_s = z_p.upper_s(w1_s_n.s);
			if(z_p.e2s_b(ww_s,"_AND_SPACE")) 
				{
				w3_s_n.s = z_mt_p.program_p.and_space_s = w2_s_n.s;
				}
			else
			if(z_p.e2s_b(ww_s,"_CODE")) 
				{
				// An empty value gives "1". Otherwise the kind code of the first character is
				// stored as a number string.
				w3_s_n.s = z_mt_p.program_p.code_s
				= z_p.e2s_b(w2_s_n.s,"") ? "1" : z_p.to_i_s(z_p.kind_code(z_p.at_s_c(w2_s_n.s,0)));
				}
			else
			if(z_p.e2s_b(ww_s,"_CODE39")) 
				{
				w3_s_n.s = z_mt_p.program_p.code39_s = z_p.code39_s(w2_s_n.s);
				}
			else
			if(z_p.e2s_b(ww_s,"_DIGIT11")) 
				{
				w3_s_n.s = z_mt_p.program_p.digit11_s = z_p.digit11_s(w2_s_n.s);
				}
			else
			if(z_p.e2s_b(ww_s,"_DATE")) 
				{
				w3_s_n.s = z_mt_p.program_p.date_s = z_p.date_good_s(w2_s_n.s,0);
				}
			else
			if(z_p.e2s_b(ww_s,"_DATE_GOOD")) 
				{
				w3_s_n.s = z_mt_p.program_p.date_good_s = z_p.date_good_s(w2_s_n.s,0);
				}
			else
			if(z_p.e2s_b(ww_s,"_DATETIME")) 
				{
				w3_s_n.s = z_mt_p.program_p.date_time_s = z_p.date_time_edit_s(w2_s_n.s,2);
				}
			else
			if(z_p.e2s_b(ww_s,"_DATETIME_GOOD")) 
				{
				w3_s_n.s = z_mt_p.program_p.date_time_good_s = z_p.date_time_good_s(w2_s_n.s);
				}
			else
			if(z_p.e2s_b(ww_s,"_EDIT"))
				{
				// _EDIT turns an edit failure into a soft error, while _EDIT_ERROR below ignores
				// the result and keeps whatever edit_b produced.
				if(!z_mt_p.edit_b(w3_s_n,w2_s_n.s)) 
					{ 
					sw_error = z_p.SW_ERROR_5; error_s  = z_p.err_s;
					}
				z_mt_p.program_p.edit_s = w3_s_n.s;
				}
			else
			if(z_p.e2s_b(ww_s,"_EDIT_ERROR"))
				{
				z_mt_p.edit_b(w3_s_n,w2_s_n.s);
				z_mt_p.program_p.edit_error_s = w3_s_n.s;
				}
			else
			if(z_p.e2s_b(ww_s,"_ENVIRONMENT")) 
				{
				z_mt_p.program_p.environment_s = w3_s_n.s = z_p.environment_s(w2_s_n.s);
				}
			else
			if(z_p.e2s_b(ww_s,"_ESC")) 
				{
				z_mt_p.program_p.sw_esc_b = z_p.e2s_b(w2_s_n.s,"1");
				w3_s_n.s = w2_s_n.s;
				}
			else
			if(z_p.e2s_b(ww_s,"_FULL_SIZE")) 
				{
				w3_s_n.s = z_mt_p.program_p.full_size_s = z_p.full_size_s(w2_s_n.s);
				}
			else
			if(z_p.e2s_b(ww_s,"_VARIABLE")) 
				{
				z_mt_p.program_p.variable_s = w2_s_n.s;
				}
			else
			if(z_p.e2s_b(ww_s,"_RANDOM")) 
				{
				// A count below 1, which includes text that converts to nothing useful, becomes a
				// soft error and leaves random_i unchanged.
				int dd = z_p.to_int1s_i(w2_s_n.s);
				if(1 > dd)
					{ sw_error = z_p.SW_ERROR_5; error_s = w2_s_n.s + " is bad(_RANDOM)"; }
				else
					{
					z_mt_p.program_p.random_i = dd;
					}
				}
			else
			if(z_p.e2s_b(ww_s,"_RETURN_SQL")) 
				{
				z_p.sw_return_sql = z_p.e2s_b(w2_s_n.s,"1") ? 2 : 0;
				w3_s_n.s = w2_s_n.s;
				}
			else
			if(z_p.e2s_b(ww_s,"_SPACE")) 
				{
				//----
				// check ctr code char change
				//----
				w3_s_n.s = "";
				for(c = 0; c < z_p.length(w2_s_n.s); c++)
					{
					// Every control character below ' ' is replaced by a space and all other
					// characters are copied, so the length is kept.
					w3_s_n.s += ' ' > z_p.at_s_c(w2_s_n.s,c) ? ' ' : z_p.at_s_c(w2_s_n.s,c);
					}
				z_mt_p.program_p.space_s = w3_s_n.s;
				}
			else
			if(z_p.e2s_b(ww_s,"_SPACE_ERASE")) 
				{
				z_mt_p.program_p.space_erase_s = w3_s_n.s = z_p.replace_s_s(w2_s_n.s," ","");
				}
			else
			if(z_p.e2s_b(ww_s,"_HAVING")) 
				{
				//-----
				// set("ISA_X234@HAVING='COUNT(X234)>1'")
				//-----
				w2_s_n.s = z_p.trim_s(w2_s_n.s);
				// "COUNT(X)>1" becomes "HAVING COUNT(X)>1". A value that is empty or already
				// starts with "HAVING " is not prefixed again.
				w3_s_n.s = z_mt_p.program_p.having_s
				= (z_p.e2s_b(w2_s_n.s,"") || z_p.starts_with_b(w2_s_n.s,"HAVING ") ? "" : "HAVING ") + w2_s_n.s;
				}
			else
			if(z_p.e2s_b(ww_s,"_JAN"))
				{
				w3_s_n.s = z_mt_p.program_p.jan_s = z_p.jan_s(w2_s_n.s);
				}
			else
			if(z_p.e2s_b(ww_s,"_NEXT")) 
				{
				w3_s_n.s = z_mt_p.program_p.next_s = z_p.next_s(w2_s_n.s);
				}
			else
			if(z_p.e2s_b(ww_s,"_REAL_TEST"))
				{
				if(z_p.e2s_b(w2_s_n.s,"ALTER"))
					{
					if(z_p.e2s_b(z_p.job_s,"ZZZZ010220")) // exec data alter sart
						{
						if(z_p.e2s_b(z_p.test_s,"REAL"))
							{
							w3_s_n.s = z_p.real_test_s = z_p.test_s = "TEST";
							}
						else
							{
							w3_s_n.s = z_p.real_test_s = z_p.test_s = "REAL";
							}
z_mt_p.init_fix_b();
						}
					}
				else
				if(z_p.starts_with_b(z_p.job_s,"ZZZZ01")
				|| z_p.starts_with_b(z_p.job_s,"ZZZZ99")
				|| 1 == z_p.sw_setup
				|| z_p.e2s_b(z_p.menu_permission_s,"ZZZZ"))
					{
					if(z_p.e2s_b(w2_s_n.s,"REAL"))
						{
						if(z_p.e2s_b(z_p.test_s,"REAL"))
							{
							w3_s_n.s = z_p.real_test_s = "REAL";
							}
						}
					else
						{
						w3_s_n.s = z_p.real_test_s = "TEST";
						}
					}
				}
			else
			if(z_p.e2s_b(ww_s,"_RESTORE_DB")) 
				{
				z_mt_p.restore_db_s = w2_s_n.s;
				}
			else
			if(z_p.e2s_b(ww_s,"_SQL_LIMIT")) 
				{
				//-----
				// bigin _SQL_LIMIT (w2_s_n.s)
				//-----
				z_mt_p.program_p.sql_limit_org = z_p.to_int_check(w2_s_n.s,'+',0,0);
				w3_s_n.s = w2_s_n.s;
				}
			else
			if(z_p.e2s_b(ww_s,"_TRACE")) 
				{
				// Tracing changes only on a real 0-to-1 or 1-to-0 switch. Any other value leaves
				// sw_trace_s alone and traces an empty result.
				if(z_p.e2s_b(z_p.sw_trace_s,"0") && z_p.e2s_b(w2_s_n.s,"1"))
					{
					w3_s_n.s = z_p.sw_trace_s = "1";
					}
				else
				if(z_p.e2s_b(z_p.sw_trace_s,"1") && z_p.e2s_b(w2_s_n.s,"0"))
					{
					w3_s_n.s = z_p.sw_trace_s = "0";
					}
				else
					{
					w3_s_n.s = "";
					}
				}
			else
			if(z_p.e2s_b(ww_s,"_TRIM")) 
				{
				w3_s_n.s = z_p.trim_trim_s = z_p.trim_s(w2_s_n.s);
				}
			else
			if(z_p.e2s_b(ww_s,"_JOB_CGI")) 
				{
				w3_s_n.s = z_p.job_cgi_s = w2_s_n.s;
				}
			else
			if(z_p.e2s_b(ww_s,"_JOB"))
				{
				// _JOB may be set only when program_c is 'M' or 'F'; elsewhere it aborts.
				if(z_p.e3c_b(z_mt_p.program_c,'M','F'))
					{
					w3_s_n.s = z_p.job_s = w2_s_n.s;
					}
				else
					{
					z_p.err_s = "not use (not menu-job,file-job) \"_JOB\"";
					sw = ABORT_24; sw_continue_b = true; break;
					}
				}
			else
			if(z_p.e2s_b(ww_s,"_ARG")) 
				{
				z_mt_p.program_p.arg_s = w3_s_n.s = z_p.arg_set_s(w2_s_n.s);
				}
			else
			if(z_p.e2s_b(ww_s,"_SETUP")) 
				{
				// Outside setup mode (sw_setup not 1), setup_s is cleared instead of being set.
				w3_s_n.s = z_p.setup_s = 1 == z_p.sw_setup ? w2_s_n.s : "";
				}
			else
			if(z_p.e2s_b(ww_s,"_DB_SOFT"))
				{
				w3_s_n.s = w2_s_n.s;
				z_mt_p.set_db_soft_v(w3_s_n.s);
				}
			else
			if(z_p.e2s_b(ww_s,"_INSTANCE"))
				{
				w3_s_n.s = z_p.instance_s = w2_s_n.s;
				// Switching instance first closes the open SQL connection with a commit, so later
				// statements reconnect.
				z_mt_p.sql_n.sql_close_v(z_p.COMMIT,0);
				}
			else
			if(z_p.e2s_b(ww_s,"_LOGIN_PASSWORD")) 
				{
				w3_s_n.s = z_mt_p.program_p.login_password_s = w2_s_n.s;
				}
			else
			if(z_p.e2s_b(ww_s,"_LOGIN_ID")) 
				{
				w3_s_n.s = z_mt_p.program_p.login_id_s = w2_s_n.s;
				}
			else
			if(z_p.e2s_b(ww_s,"_SERVER_NAME"))
				{
				w3_s_n.s = z_p.server_name_s = w2_s_n.s;
				z_mt_p.set_db_v();
				}
			else
			if(z_p.e2s_b(ww_s,"_SYSTEM"))
				{
				//-----
				// use (w2_s_n.s)
				//-----
				w3_s_n.s = z_p.system_s = w2_s_n.s;
				z_mt_p.set_db_v();
				// The option string is rebuilt from the new system. For example, server "S1" and
				// system "AB" append " I_S1_AB.I" to exe_param_s. Because of this, _SERVER_NAME
				// should be set before _SYSTEM.
				z_p.exe_option_s = z_p.exe_param_s + " I_"        +
				              z_p.server_name_s                   +
				              "_" + z_p.system_s + ".I"           ;
				}
			else
			if(z_p.e2s_b(ww_s,"_SYSTEM_NAME"))
				{
				//-----
				// use (w2_s_n.s)
				//-----
				w3_s_n.s = z_p.system_name_s = w2_s_n.s;
				}
			else
			if(z_p.e2s_b(ww_s,"_PASSWORD_LINK")) 
				{
				if(1 == z_p.sw_setup)
					{
					w3_s_n.s = z_p.password_link_s = z_p.password_n.pwddb_s(w2_s_n.s,
					                                                    w1_s_n.s,
					                                                    "IN"        );
					}
				else
					{
					w3_s_n.s = "";
					}
				}
			else
			if(z_p.e2s_b(ww_s,"_PASSWORD_REAL"))
				{
				if(1 == z_p.sw_setup)
					{
					w3_s_n.s = z_p.password_real_s = z_p.password_n.pwddb_s(w2_s_n.s,
					                                                    w1_s_n.s,
					                                                    "IN"        );
					}
				else
					{
					w3_s_n.s = "";
					}
				}
			else
			if(z_p.e2s_b(ww_s,"_PASSWORD_TEST"))
				{
				if(1 == z_p.sw_setup)
					{
					w3_s_n.s = z_p.password_test_s = z_p.password_n.pwddb_s(w2_s_n.s,
					                                                    w1_s_n.s,
					                                                    "IN"        );
					}
				else
					{
					w3_s_n.s = "";
					}
				}
			else
			if(z_p.e2s_b(ww_s,"_PASSWORD64_CHECK")) 
				{
				// Outside setup mode, or with an empty value, the result is "NG". Otherwise the
				// value is padded to 64 characters and checked, and an "OK" unlocks the later
				// _PASSWORD entries.
				w3_s_n.s = z_p.password64_check_s =
				1 == z_p.sw_setup  && !z_p.e2s_b(w2_s_n.s,"")
				? z_p.password_n.pwd64_s(z_p.pad_end_s(w2_s_n.s,64))
				: "NG";
				if(z_p.e2s_b(z_p.password64_check_s,"OK"))
					{
					sw_ok_password_b = true;
					}
				}
			else
			if(z_p.e2s_b(ww_s,"_X")) 
				{
				w3_s_n.s = z_p.x_s = w2_s_n.s;
				}
			else
			if(z_p.e2s_b(ww_s,"_SET")) 
				{
				w3_s_n.s = z_p.set_s = w2_s_n.s;
				}
			else
				{
				// A reserved name that none of the branches above handle aborts with its
				// upper-cased name in the message.
				z_p.err_s = "program error \"" + z_p.upper_s(w1_s_n.s) + "\"";
				sw = ABORT_24; sw_continue_b = true; break;
				}
			}
		}  // edit new value end
	
	//---------
	if(EDIT_OLD_VALUE >= i)
		{
		//----
		// trace
		//----
		string trace_s = w3_s_n.s;
		// Any name containing PASSWORD is traced as "*****" instead of its value. The ?? guards
		// against a null from upper_s.
		if((z_p.upper_s(w1_s_n.s) ?? "").Contains("PASSWORD")) { trace_s = "*****"; }
		z_mt_p.trace_v(0,":" + w_name_top_s + w1_s_n.s 
		+ z_p.upper_s(property_s) + "=\"" + trace_s + "\"");
		}
	//---------
	if(ERROR_RETURN >= i)
		{
		//----
		if('}' == edit_c)
			{ rc = sw_error; z_p.err_s = error_s; sw = CHECK_RC_10; sw_continue_b = true; break; }
		//-----
 		do 
 			{
 			// This reads the next entry exactly as the opening loop did. A bare word aborts only
 			// when set_bi is true, and reaching '}' without another assignment ends with the
 			// collected soft errors.
 			if(!edit_word_b(w1_s_n,"+=,}")) 
				{ 
				sw = ABORT_24; 
				z_p.t_v(z_p.SE,"set_set_b)4");
				return(false); 
				}
 			if(!z_p.e3c_b(edit_c,'+','='))
 				{
 				if(set_bi) 
 					{ 
 					z_p.err_s = "'=' not found"; sw = ABORT_24;
					z_p.t_v(z_p.SE,"set_set_b)5");
					return(false); 
					}
 				}
 			else { goto LABEL_7; }
 			}while(!z_p.e2c_b(edit_c,'}')); 
		//-----
		rc = sw_error; z_p.err_s = error_s; sw = CHECK_RC_10; sw_continue_b = true;
		z_p.t_v(z_p.SE,"set_set_b)6");
		return(false);
		//-----
		LABEL_7:;
		// An empty name, as in ",+=X", skips name resolution. The previous target (w_data_n,
		// sw_set and property_s) is then reused.
		if(z_p.e2s_b(w1_s_n.s,"")) { i = CHECK_NAME; } 
		else                 { i = CHECK_END;  }
		}
	}//--------- end of infinity loop
//-----
if(sw_continue_b) 
	{
	// Each break out of the staged loop sets sw_continue_b, so this path returns false and leaves
	// the next step in sw.
	z_p.t_v(z_p.SE,"set_set_b)7");
	return(false);
	}
z_p.t_v(z_p.SE,"set_set_b)8");
return(true);
}//--------- end of function
}//--------- end of class

//=========================================================================
// ii_set_l.cs : end
//=========================================================================
