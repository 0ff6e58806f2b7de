/// <summary>
/// Derives fixed-length printable strings from key strings and checks supplied strings against
/// them. Each routine folds its keys' character codes into integer seeds with unchecked, wrapping
/// int arithmetic, then steps the seeds through a fixed number of rounds, emitting one character
/// per round. pwd64_s and pwd32_s either build the string (empty s_si) or compare it, returning
/// "NG" at the first mismatch and "OK" on a full match. pwddb_s moves each character through a
/// table by key-driven offsets, and pwd_s and pwd15_s mix three strings through a square pass. The
/// keys come from fields of the shared ii_z_l object, so those must be set before calling.
/// </summary>
public class ii_password_l
{
   ii_z_l password_z_p;
   ii_obfuscate_l obfuscate_n;
public ii_password_l(ii_z_l z_ni)				// class-new
   {
       password_z_p = z_ni;
       obfuscate_n = new ii_obfuscate_l();
   }
public string pwd64_s( string s_si )        // password_encryption(string)
   {
	   // Rejects empty input with "NG", so this overload only checks, and generation needs the
	   // three-argument form with "" as s_si.
	   if ( password_z_p.e2s_b( s_si, "" )) {
	       return "NG";
	   }	   
	   return pwd64_s( s_si, password_z_p.setup_s,  password_z_p.server_name_s );
   }
public string pwd64_s( string s_si, string compa_si, string compu_si )        // password_encryption()
   {
      char a;
      int i = 0;
      int n = 8;
      int w = 31;
      int j = 0;
      int q = 0;
      string s = "";
      // Wrapping each key in fixed text keeps both lengths nonzero, so the modulo steps below
      // cannot divide by zero even for empty keys.
      string aaa = compa_si + "miSAki" + compa_si + "haruhikO";
	    string ABC = compu_si + "sayAka" + compu_si + "ryoTAro"; 
      for( i = 0; password_z_p.length( aaa )  > i; i++ ) {
          n = n + password_z_p.at_s_i (aaa, i) * (i + 8 + n);
      }
      for( i = 0; password_z_p.length( ABC ) > i; i++ ) {
          w = w + password_z_p.at_s_i (ABC, i) * (i + 24 + w);
	    }
      int p = 0;
      for( i = 0; 64 > i; i++ ) {
	         // p is 0, so this negates a seed that wrapped negative, which keeps j and q valid
	         // indexes.
	         if (n < 0) {
              n = p - n;
            }
	         if (w < 0) {
	             w = p - w;
          }
          j = w % password_z_p.length( aaa );
          q = n % password_z_p.length( ABC );
          w = password_z_p.at_s_i (aaa, j) * (i + w + 11) + (i * 8 + j * 24);  //int
          n = password_z_p.at_s_i (ABC, q) * (i + n + 6) + i * 8  + q * 31;
          // The multiplication binds before &, and masking with 4064 (bits 5 to 11) then shifting
          // right by 5 leaves a value from 0 to 127.
          a = (char)((4064 & (4 * n + 11 * i) * (3 * w + i * 6)) >> 5);   //4064
          // Characters below '!' are moved up by adding 48 to their to_c_i value, and 127 becomes
          // a space next.
          if ('!' > a) {
              a = (char)(password_z_p.to_c_i( a ) + 48);
	        }
	        if (127 == a) {                      //char 127
              a = ' ';
          }
	        // Empty s_si means generate and append each character, and otherwise position i of
	        // s_si must match or the call ends with "NG".
	        if( password_z_p.e2s_b( s_si, "" )) {
              s = s + password_z_p.to_c_s( a );
	        }else {
              if ( a != password_z_p.at_s_i( s_si, i )) {
                  return("NG");
              }
          }
	    }
	    // s stays empty only in check mode, so reaching here in that mode means all 64 positions
	    // matched.
	    if (!password_z_p.e2s_b(s_si, "") && password_z_p.e2s_b( s,"" )) {
          s = "OK";
	    }
      return s;
    } 


// *****************************************************
public string pwd32set_s( string s_si )       //Password_Setting()
    {
	    // pwd32check_b accepts a value only if it equals pwd32_s of pwd64_s("", setup_s,
	    // server_name_s) with this same second key, so this output passes when s_si is that
	    // 64-character string.
	    s_si = pwd32_s( "", s_si , password_z_p.system_s + password_z_p.lang_system_s + password_z_p.instance_s);
        return s_si;
    }
    public bool pwd32check_b( string s_si )        // Password_System_Check()
    {
	    if( password_z_p.e2s_b( pwd32_s( s_si, pwd64_s( "", password_z_p.setup_s, password_z_p.server_name_s) , password_z_p.system_s + password_z_p.lang_system_s + password_z_p.instance_s), "OK" )) {
	 	   return true;
	    }
	    return false;
    }
    /// <summary>
    /// Uses the same generate-or-check scheme as pwd64_s over 32 rounds, but the keys are used
    /// unwrapped, so an empty compa_si or compu_si makes the modulo throw DivideByZeroException.
    /// </summary>
    private string pwd32_s( string s_si, string compa_si, string compu_si )        // password_encryption39()
    {
       string aaa = compa_si;
	     string mmm = compu_si; 
	     string s = "";
                                    //password32
       int i, j, n, w, p, q;
       char a; 
       n = 11;
       w = 6;
       p = 0;
       q = 0;
       for( i = 0; password_z_p.length( aaa ) > i; i++ ) {
           n = n + password_z_p.at_s_i( aaa, i ) * (i + 4);
	     }
       for( i = 0; password_z_p.length( mmm ) > i;  i++ ) {
           w = w + password_z_p.at_s_i( mmm, i ) * (i + 3);
    	 }
       for( i = 0; 32 > i; i++ ) {
	         if (n < 0) {
               n = p - n;
           }
	         if (w < 0) {
	             w = p - w;
           }
           j = w % password_z_p.length( aaa );
           q = n % password_z_p.length( mmm );
           w = password_z_p.at_s_i( aaa, j ) * (i + w * 23) + j;
           n = password_z_p.at_s_i( mmm, q ) * (i + n * 29) + q;
           // The mask and shift again give 0 to 127, followed by the same fix-ups for characters
           // below '!' and for 127.
           a = ((char)((4064 & (57 * n + 24 * i) * (59 * w + 31 * i)) >> 5));  //pass32        4064
           if ('!' > a) {
               a = (char)(password_z_p.to_c_i( a ) + 48);
           }
           if (127 == a) {
               a = ' ';
           }
	         if( password_z_p.e2s_b( s_si, "" )) {
               s = s + password_z_p.to_c_s( a );
           }else {
               if ( a != password_z_p.at_s_c( s_si, i )) {
                   return("NG");
               }
           }
	     }
	     if (!password_z_p.e2s_b(s_si, "") && password_z_p.e2s_b( s,"" )) {
           s = "OK";
	     }
       return s;
   } 

   /// <summary>
   /// Moves each character of s_si within table xyz by an offset derived from three keys. "IN" adds
   /// the offset modulo the table size and "OUT" subtracts it. With any other out_si, only the
   /// offset's table character is emitted.
   /// </summary>
   private string pwddb_s( string s_si, string s1_si, string s2_si, string s3_si, string out_si )		// password_bit_rasing_shift(DB")
   {
       int i, j, k, m, n, w, p, q, ip;
       int zero = 0;
       string s = "";
       n = 4;
       w = 3;
       p = 2;
       string ch = "1234567890";
       string ABC = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
       string abc = "abcdefghijklmnopqrstuvwxyz";
       string xyz = " !\"#$%&'()=~|{`}*+_?><,./;:]@[-^\\" + abc + ch + ABC;
       // q is the table size, and every output character is taken from xyz.
       q = password_z_p.length( xyz );
       k = 0;
       // IN pads to 15 and rotates by j = sum of codes mod length, taking the part from j onward
       // first, so for length 15 and sum 1000, j = 10 moves the last 5 characters to the front.
       if (password_z_p.e2s_b(out_si, "IN")) {
           s_si = password_z_p.pad_end_s (s_si, 15);
           k = 0;
           j = 0;
           for( i = 0; password_z_p.length( s_si ) > i; i++ ) {
               k = k + password_z_p.at_s_i( s_si, i );
           }
           if (0 > k) {
               k = zero - k;
           }
           j = k % password_z_p.length( s_si );
           if (j != 0) {
               s_si = password_z_p.substring2_s( s_si, j ) + password_z_p.substring3_s( s_si, 0, j );
           }
       }
       for (i = 0; password_z_p.length( s1_si ) > i; i++) {
           n = n + password_z_p.at_s_i( s1_si, i ) * (i + 11 + n) + 4;
       }
       for (i = 0; password_z_p.length( s2_si ) > i; i++) {
           w = w + password_z_p.at_s_i( s2_si, i ) * (2 * i + 6 + w) + 3;
       }
       for (i = 0; password_z_p.length( s3_si ) > i; i++) {
           p = p + password_z_p.at_s_i( s3_si, i ) * (3 * i + p);
       }
       // The offsets depend only on the three keys and the position m, never on the text, so IN
       // and OUT with the same keys produce the same k at each m.
       for (m = 0; password_z_p.length( s_si ) > m; m++) {
           if (n < 0) {
               n = zero - n;
           }
           if (w < 0) {
               w =  zero - w;
           }
           if (p < 0) {
               p =  zero - p;
	       }
           // The key lengths serve as moduli, so each key must be non-empty, which the public
           // overload ensures by appending fixed text.
           i = w % password_z_p.length( s1_si );
           j = p % password_z_p.length( s2_si );
           k = n % password_z_p.length( s3_si );
           n = password_z_p.at_s_i( s2_si, j ) * (m + n + 23) + m * 11 + j * 6;
           w = password_z_p.at_s_i( s3_si, k ) * (m + w + 29) + (m * 4 + i * 3);
           p = password_z_p.at_s_i( s1_si, i ) * (m + p + 14) + (m * 11 + k);
           k = 4 * ( n + 11 ) - 3 * ( w + 6 - p);
           if (0 > k) {
               k = zero - k;
           }
           k = k % q;
           if (password_z_p.length( s_si ) <= m) {
               ip = password_z_p.index2c_i( xyz, ' ' );
           }else {
               ip = password_z_p.index2c_i( xyz, password_z_p.at_s_c( s_si, m ) );
           }
           if (password_z_p.e2s_b(out_si, "IN")) {
               // A single subtraction is enough to wrap because ip and k are both below q, and OUT
               // wraps upward the same way.
               k = ip + k;
               if (k >= q) {
                   k = k - q;
               }
           }else if (password_z_p.e2s_b(out_si, "OUT")) {
               k = ip - k;
               if (0 > k) {
                   k = k + q;
               }
           }
           s = s + password_z_p.to_c_s( password_z_p.at_s_c( xyz, k ) );
       }
       // Rotation keeps the code sum, so after the shift is undone the sum gives back IN's j, the
       // right rotation by k restores the order, and trim_end_s drops the padding.
       if (password_z_p.e2s_b( out_si, "OUT" )) {
           k = 0;
           j = 0;
           for( i = 0; password_z_p.length( s ) > i; i++ ) {
               k = k + password_z_p.at_s_i( s, i );
           }
           if (0 > k) {
               k = zero - k;
           }
           if (password_z_p.length( s ) != 0) {
               k = k % password_z_p.length( s );
           }
           if (k != 0) {
               s = password_z_p.substring2_s( s, password_z_p.length( s ) - k ) + password_z_p.substring3_s( s, 0, password_z_p.length( s ) - k );
           }
           s = password_z_p.trim_end_s( s );
       }
       return s;
   }
   public string pwddb_s( string s_si, string s2_si, string out_si )        // passwordDB_Encryption_Control()
   {
       // Chooses one of three key sets, and an unrecognised s2_si returns "" without using s_si.
       if( password_z_p.e2s_b( s2_si, "_PASSWORD_REAL" )) {
           return pwddb_s( s_si, password_z_p.system_s + "Mizuno",        obfuscate_n.s + password_z_p.server_name_s + "RYotaro", password_z_p.setup_s + "SAyaka", out_si );
       }else if( password_z_p.e2s_b( s2_si, "_PASSWORD_TEST" )) {
           return pwddb_s( s_si, password_z_p.server_name_s + "JApan",  password_z_p.setup_s + "HaruhikO",  password_z_p.system_s + obfuscate_n.s + "MiSAki", out_si );
       }else if( password_z_p.e2s_b( s2_si, "_PASSWORD_LINK" )) {
           return pwddb_s( s_si, password_z_p.setup_s + "MOrikawa",       password_z_p.system_s + obfuscate_n.s + "YukinO",  password_z_p.server_name_s + "SEki", out_si );
       }
       return "";
   }
/// <summary>
/// Builds a 16-character string from three inputs, each extended by fixed text and read cyclically
/// into 16 weighted values (b from s_si, a from person_si, c from setup_si) while seeds h, i and j
/// accumulate.
/// </summary>
public string pwd_s( string person_si, string setup_si, string s_si )            // person-password-system(person,setup,date)(tab,enter,space)
   {
      int[] a = new int[16];
      int[] b = new int[16];
      int[] c = new int[16];
      int[] d = new int[16];
      char[] e = new char[16];
      int f, g;
      int h = 4;
      int i = 3;
      int j = -1;
      person_si = person_si + "ryotaro";
      s_si = s_si + "haruhiko";
      setup_si = setup_si + "sayaka";
      f = g = 0;
      while( 16 > f ) {
          if( password_z_p.length( s_si ) <= g ) {
              g = 0;
          }
          b[f] = password_z_p.at_s_i( s_si, g ) * (f + 23) * (g + 29);
          h = h + b[f] * (g + 11);
          f++;
          g++;
      }
      f = g = 0;
      while( 16 > f ) {
          if( password_z_p.length(person_si) <= g ) {
              g = 0;
          }
          a[f] = password_z_p.at_s_i(person_si, g) * (f + 11) * (g + 4);
          i = i + a[f] * (g + 6);
          f++;
          g++;
      }
      f = g = 0;
      while( 16 > f ) {
          if( password_z_p.length(setup_si) <= g ) {
              g = 0;
          }
          c[f] = password_z_p.at_s_i(setup_si, g) * (f + 6) * (g + 3);
          // This reads c[g] rather than c[f], and since g never exceeds f, that slot is already
          // filled.
          j = j + c[g] - f - g;
          f++;
          g++;
      }
      for( f = 0; 16 > f; f++ ) {
          for (g = 0; 16 > g; g++) {
              // Each product is formed in int and wraps before the long division. d[f] is
              // reassigned on every g, so only the g = 15 value remains, but it depends on h, i
              // and j as updated by every earlier step.
              d[f] = (int)(a[g] * (h + f) / 8L - b[g] * (i + g) / 24L + c[g] * (j + f + g) / 31L);
              h = h + b[g] * (f + g + 1);
              j = j + c[g] * (-f + g + 2);
              i = i + a[g] * ( f - g + 3);
		}
      }
      for( f = 0; 16 > f; f++ ) {
          // Keeping the low byte and halving gives 0 to 127, lifting values below 32 gives 32 to
          // 63, and 127 takes the previous character (126 at the start), so every character ends
          // in 32 to 126.
          d[f] = (d[f] & 255) >> 1;
          if (32 > d[f]) {
              d[f] = d[f] + 32;
          }
          if (127 == d[f]) {                        //127
              d[f] = (0 < f) ? d[f - 1] : 126;      //126
          }
      }
      for (f = 0; 16 > f; f++) {
          e[f] = (char)d[f];
      }
      return password_z_p.to_cx_s(e, 16);
   }
public string pwd15_setup_s( string i_s )            // person-password-system(INS,INS2,date)
   {
        // The setup_s value is wrapped in fixed text on both sides to form the two keys, and i_s
        // is the data being mixed.
        return pwd15_s( "Z0" + password_z_p.setup_s + "9A" , password_z_p.setup_s + "A90Z" , i_s );
    }
public string pwd15_server_name_s( string i_s )            // person-password-system(INS,INS2,date)
    {
      return pwd15_s( "haruhiko" , password_z_p.server_name_s , i_s );
    }
/// <summary>
/// Follows pwd_s's scheme with 15 elements and other weights, and additionally turns backslash into
/// 'y'.
/// </summary>
public string pwd15_s( string work1_si, string work2_si, string s_si )            // person-password-system(INS,INS2,date)
   {
      int[] a1 = new int[15];
      int[] a2 = new int[15];
      int[] b1 = new int[15];
      int[] b2 = new int[15];
      char[] c = new char[15];

      int i, j, k;
      int m = 9;
      int n = 15;
      int o = 5;

      for (i = 0; 15 > i; i++) {
          b1[i] = 0;
          b2[i] = 0;
      }
      work1_si = work1_si + "shirakaba";
      s_si = s_si + "hoshinomiya1234567";
      work2_si = work2_si + "kogetsu";

      i = 0;
      j = 0;
      k = 0;
      // Reads all of the padded s_si into b1[0..9] in blocks of 10, and slots 10 to 14 stay 0. On
      // the first pass the factor is j, so b1[0] starts at 0, while later passes multiply by the
      // slot's old value + 2, chaining earlier characters in.
      for (; password_z_p.length(s_si) > i; i++) {
          if( 9 < j) {
              j = 0;
              k = 1;
          }
          b1[j] = password_z_p.at_s_i(s_si, i) * (j + 1) * (i + 2) * (k == 0 ? j : b1[j] + 2);
          m = m + b1[j] * (i + 3);
          j++;
      }
      i = j = 0;
      while (15 > i) {
          if (password_z_p.length(work1_si) <= j) {
              j = 0;
          }
          a1[i] = password_z_p.at_s_i(work1_si, j) * (i + 4) * (j + 5);
          n = n + a1[i] * (j + 6);
          i++;
          j++;
      }
      i = j = 0;
      while (15 > i) {
          if (password_z_p.length(work2_si) <= j) {
              j = 0;
          }
          // a2 starts zeroed, so += acts as a plain assignment, and a2[j] read below is already
          // set because j never exceeds i.
          a2[i] = a2[i] + password_z_p.at_s_i(work2_si, j) * (i + 7) * (j + 8);
          o = o + a2[j] - i - j;
          i++;
          j++;
      }
      for (j = 0; 15 > j; j++) {
          for (i = 0; 15 > i; i++) {
              b2[j] = (int)(a1[i] * (m + i) / 5L - b1[i] * (n + j) / 6L + a2[i] * (o + j + i) / 7L);
              m = m + b1[i] * (-j - i + 3);
              o = o + a2[i] * (j - i + 4);
              n = n + a1[i] * (j + i + 5);
          }
      }
      for (j = 0; 15 > j; j++) {
          // Clamps to 32 to 126 in the same way as pwd_s.
          b2[j] = (b2[j] & 255) >> 1;
          if (32 > b2[j]) {
              b2[j] = b2[j] + 32;
          }
          if (127 == b2[j]) {
              b2[j] = (j > 0) ? b2[j - 1] : 126;
          }
      }
      for (j = 0; 15 > j; j++) {
          c[j] = (char)b2[j];
          // Backslash (92) becomes 'y' (121), so the result contains no backslash.
          if ((char)92 == c[j]) {
              c[j] = (char)121;
          }
      }
      return password_z_p.to_cx_s(c, 15);
    }
}
