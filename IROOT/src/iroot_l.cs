/*
 * Launches the program named by the first argument, passes it the other arguments re-quoted, and
 * prints a banner, the command line and any error.
 */
using System.Text.RegularExpressions;

class iroot_l
{
	static void Main(string[] arg_sxi)
	{
		ii_z_l z = new ii_z_l("IROOT",arg_sxi);
		
		string program_s = (0==z.count_s_i(z.s_arg_a))? "":z.at_s(z.s_arg_a,0);
		string argument_s = "";
		for(int i = 1;z.count_s_i(z.s_arg_a)>i;i++) {
			// On 'W', backslashes before a quote or the end are doubled and quotes are escaped;
			// elsewhere a backslash is put before each backslash, quote, $ and backtick.
			argument_s += "\""+('W'==z.os_c? Regex.Replace(z.at_s(z.s_arg_a,i),@"(\\*)(?=""|$)","$1$1").Replace("\"","\\\""):Regex.Replace(z.at_s(z.s_arg_a,i),@"[\\""$`]",@"\$0"))+"\" ";
		}
		
		z.console_write_v("===( IROOT" + z.to_c_s(z.os_c)+ z.to_c_s(z.FRAMEWORK_C)+ (z.e2c_b(z.os_c,'W')? ".EXE":"") + " )===");
		z.console_write_v(program_s + " " + argument_s);
		
		if (0!=z.process(program_s,argument_s,"",true)) {
			z.console_write_v(z.err_s);
		}
	}
}
