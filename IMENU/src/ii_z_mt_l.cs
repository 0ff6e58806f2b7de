/*
 * Holds the state of one menu window and helpers shared by its callers: open read and write
 * handles, menu position strings, window geometry, language text indexes and the db_n, sql_n,
 * url_n, zip_n and socket_n objects built by the constructor through set_v. The constructor must
 * run first, because every helper here reads z_p, and lang_b must succeed before any txt_* index
 * or the security entries are used. Window life runs from window_begin_b, which claims a numbered
 * temp file, to window_end_v, which deletes it. Text drawing maps 1-based column and row cells to
 * pixels. Most other methods build SQL text for sql_n, or check menu permissions; failures return
 * false or nonzero and leave a message in z_p.err_s.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Main system class
/// </summary>
public partial class ii_z_mt_l
{
/// <summary>
/// Read list Table
/// </summary>
public List< ii_read_l > re_read_a = new List< ii_read_l >( );
/// <summary>
/// Read Name Table
/// </summary>
public List< string > s_read_name_a = new List< string >( );
/// <summary>
/// Write Name Table
/// </summary>
public List< string > s_write_name_a = new List< string >( );
/// <summary>
/// Write Table
/// </summary>
public List< ii_write_l > wr_write_a = new List< ii_write_l >( );
/// <summary>
/// Main program
/// </summary>
public char program_c     = 'M';
/// <summary>
/// Window name
/// </summary>
public string window_s    = "00";
/// <summary>
/// Password date
/// </summary>
public string pass_date_s = "";
/// <summary>
/// DB Restoring
/// </summary>
public string restore_db_s = "";
/// <summary>
/// Number of focused windows
/// </summary>
public int    sw_focus    = -2;
/// <summary>
/// Title text
/// </summary>
public string text_s      = "";
/// <summary>
/// Last updated
/// </summary>
public string time_s      = "";
/// <summary>
/// A group of programs in the same menu
/// </summary>
public string menu0_s     = "ZZZZ";
/// <summary>
/// Main Category
/// </summary>
public string menu1_s     = "00";
/// <summary>
/// Sub category
/// </summary>
public string menu2_s     = "00";
/// <summary>
/// Sub-subcategory
/// </summary>
public string menu3_s     = "00";
/// <summary>
/// Random Number
/// </summary>
Random random_n;
/// <summary>
/// Data field in the name field
/// </summary>
public ii_data_l get_name_data_n;
/// <summary>
/// Program list
/// </summary>
public ii_program_list_l program_list_n;
/// <summary>
/// Program
/// </summary>
public ii_program_l program_p;
/// <summary>
/// DB
/// </summary>
public ii_db_l db_n;
/// <summary>
/// Database accessor
/// </summary>
public ii_sql_l sql_n;
/// <summary>
/// URL support
/// </summary>
public ii_url_l url_n;
/// <summary>
/// Zip support
/// </summary>
public ii_zip_l zip_n;
/// <summary>
/// Error flag
/// </summary>
public int sw_err;
/// <summary>
/// Exit flag
/// </summary>
public int sw_exit;
/// <summary>
/// Job flag
/// </summary>
public int sw_use_job;
/// <summary>
/// Socket support
/// </summary>
public ii_socket_l socket_n;
/// <summary>
/// Font fix flag
/// </summary>
public bool sw_font_fix;
/// <summary>
/// Run on ListBox flag
/// </summary>
public bool sw_on_listbox_b;
/// <summary>
/// Main system to be used in the paint
/// </summary>
public ii_paint_l mouse_paint_p;
/// <summary>
/// Menu class that uses a specified system
/// </summary>
public ii_menu_l menu_p;
/// <summary>
/// Menu window
/// </summary>
public imenu_l imenu_p;
/// <summary>
/// Font height
/// </summary>
public int font_height;
/// <summary>
/// Keyboard flag
/// </summary>
public int sw_keyboard;
/// <summary>
/// On keyboard flag
/// </summary>
public int sw_on_keyboard;
/// <summary>
/// Desktop x size
/// </summary>
public int form_x_desktop;
/// <summary>
/// Desktop y size
/// </summary>
public int form_y_desktop;
/// <summary>
/// Language text indexes
/// </summary>
public int txt_xx_1;
/// <summary>
/// The txt_* fields are positions in z_p.s_lang_name_a that lang_b fills, and the same position
/// reads the matching text from z_p.s_lang_a; lang_b returns false at the first missing key, so any
/// later field keeps its old value.
/// </summary>
public int txt_ok_0;
public int txt_ok_1;
public int txt_ok_2;
public int txt_ok_3;
public int txt_ng_1;
public int txt_xx_none;
public int txt_ng_none;
public int txt_ng_same;
public int txt_ng_xxxx;
public int txt_ng_find;
public int txt_ng_data;
public int txt_person;
/// <summary>
/// This is not an index but the form_length of the PERSON text, which lang_b uses to place the
/// security input columns.
/// </summary>
public int txt_person_cnt;
public int txt_password;
/// <summary>
/// Form_length of the PASSWORD text, added to txt_person_cnt to place the password column.
/// </summary>
public int txt_password_cnt;
public int txt_run;
public int txt_not_found;
public int txt_start_0;
public int txt_start_1;
public int txt_start_2;
public int txt_start_3;
/// <summary>
/// calling class
/// </summary>
public ii_z_l z_p;

// -----------------------------
private void set_v ( ii_z_l z_ni )
{
	// z_p is assigned before the helpers below because each of their constructors is handed z_p;
	// sql_n and url_n also receive this object.
	z_p = z_ni;

	db_n		= new ii_db_l ( z_p );
	sql_n		= new ii_sql_l ( z_p, this );
	url_n		= new ii_url_l ( z_p, this );
	zip_n		= new ii_zip_l ( z_p );
	get_name_data_n = new ii_data_l ( z_p );
	socket_n		= new ii_socket_l ( z_p );
}
// ------------------
public void read_write_all_close_v ( )
{
	// Closes every reader and writer, then clears both handle lists and both name lists together,
	// so no name is left behind for a closed handle.
	int		i_ii;

	// I/O File Close
	// ファイルのリード･ライト･クローズ
	for( i_ii = 0; i_ii < z_p.count_re_i( re_read_a ); i_ii++ )
	{
		// The lists are only cleared after both loops, so the counts stay fixed while each handle
		// is closed.
		z_p.at_re( re_read_a, i_ii ).read_close_v( );
	}
	for( i_ii = 0; i_ii < z_p.count_wr_i( wr_write_a ); i_ii++ )
	{
		z_p.at_wr( wr_write_a, i_ii ).write_close_v( );
	}
	// Clearing comes last; clearing first would leave the loops with nothing to close.
	z_p.clear_re_v( re_read_a );
	z_p.clear_s_v( s_read_name_a );
	z_p.clear_wr_v( wr_write_a );
	z_p.clear_s_v( s_write_name_a );
}
// --------------
/// <summary>
/// Section Highlight Level
/// </summary>
readonly public int LIGHTGRAY = 1;
/// <summary>
/// Background color level
/// </summary>
readonly public int BACKCOLOR = 2;
/// <summary>
/// Section border level
/// </summary>
readonly public int DARKGRAY  = 3;
/// <summary>
/// Text color level (black)
/// </summary>
readonly public int BLACK     = 4;
/// <summary>
/// Text color level (Hilighted)
/// </summary>
readonly public int YELLOW    = 5;
/// <summary>
/// Text color level (Error)
/// </summary>
readonly public int RED       = 6;
/// <summary>
/// Text color level (OK)
/// </summary>
readonly public int GREEN     = 7;
/// <summary>
/// Text color level (Link)
/// </summary>
readonly public int BLUE      = 8;
/// <summary>
/// White level
/// </summary>
readonly public int WHITE;
/// <summary>
/// DB Record
/// </summary>
public int db_record_cnt = 0;
/// <summary>
/// DB Colums
/// </summary>
public int db_attr_cnt    = 0;
// ----------------
private ii_write_l window_write_n;
/// <summary>
/// Listbox on-chain class
/// </summary>
public ii_listbox_l listbox_n;
/// <summary>
/// Format class
/// </summary>
public ii_format_l format_n;
/// <summary>
/// Created once in the constructor and passed to every Graphics.DrawString call in this class, in
/// text_renderer2_b and draw_string_geta_v.
/// </summary>
private StringFormat StringFormat_n;
/// <summary>
/// file name
/// </summary>
string window_file_s = "";
/// <summary>
/// Window X coordinate
/// </summary>
public int x_window_point;
/// <summary>
/// Window Y coordinate
/// </summary>
public int y_window_point;
/// <summary>
/// Window X size
/// </summary>
public int x_window_size;
/// <summary>
/// Window Y size
/// </summary>
public int y_window_size;
/// <summary>
/// get_tmp_or_same_file_s checks a name for these characters; a name in which index3sc_i finds one
/// is kept as given instead of being put in the temp folder.
/// </summary>
readonly string CC_S = ":\\/"; // drive or root path

// ------------------------------
public ii_z_mt_l ( ii_menu_l menu_ni, imenu_l imenu_ni, ii_z_l z_pi )
{
	// set_v must come first: window_write_n and format_n below are built from the z_p field, which
	// has no value until set_v assigns it.
	set_v( z_pi );
	StringFormat_n = new System.Drawing.StringFormat ( );
	window_write_n = new ii_write_l ( z_p );
	format_n = new ii_format_l ( z_p, this );

	// The starting desktop size comes from z_p.X_MAX and Y_MAX, not from x_desktop_size or
	// y_desktop_size.
	form_x_desktop = z_p.X_MAX;
	form_y_desktop = z_p.Y_MAX;

	// menu_p and imenu_p are stored last; window_point_v, window_size_v, title_bar_v and the IME
	// methods use them, so those must not be called from inside the constructor before this line.
	menu_p = menu_ni; imenu_p = imenu_ni;
}
// -------------------
public void window_point_v ( )
{
	Point ret_p;

	// Reading DesktopLocation can throw; in that case the stored window point falls back to the
	// origin 0,0 instead of the error reaching the caller.
	try
	{
		ret_p = imenu_p.DesktopLocation;
	} catch ( Exception )
	{
		ret_p = new Point( 0, 0 );
	}

	x_window_point = ret_p.X; y_window_point = ret_p.Y;
}
// --------------
public void window_size_v ( int x, int y )
{
	// Client size is the requested size plus the language padding and one pixel. Example: x 80
	// with lang_x_geta 2 and lang_x_offset 3 gives 86; y 25 with lang_y_geta 2 gives 28. The
	// height adds no y offset term.
	x_window_size = x + z_p.lang_x_geta + z_p.lang_x_offset + 1; y_window_size = y + z_p.lang_y_geta + 1;
	imenu_p.ClientSize = new System.Drawing.Size( x_window_size, y_window_size );
}
// desktop x size
public int x_desktop_size ( )
{
	// PrimaryMonitorMaximizedWindowSize is the pixel size a maximized window gets on the primary
	// monitor.
	return System.Windows.Forms.SystemInformation.PrimaryMonitorMaximizedWindowSize.Width;
}
public int y_desktop_size ( )
{
	return System.Windows.Forms.SystemInformation.PrimaryMonitorMaximizedWindowSize.Height;
}
// --------------------
public bool text_renderer_b ( Graphics Graphics_ni, string s_si, int x_ii, int y_ii, Font Font_ni, Color Color_ni, Brush Brush_ni, float left_fi, float top_fi, int len_ii )
{
	// Screen overload: printer flag 0 and the cell size from z_p.lang_x_width and lang_y_high.
	return text_renderer_b( Graphics_ni, 0, s_si, x_ii, y_ii, Font_ni, Color_ni, Brush_ni, left_fi, top_fi, len_ii, z_p.lang_x_width, z_p.lang_y_high );
}
// -------------------------------
public bool text_renderer_b ( Graphics Graphics_ni, int printer_ii, string s_si, int x_ii, int y_ii, Font Font_ni, Color Color_ni, Brush Brush_ni, float left_fi, float top_fi, int len_ii, int xx_ii, int yy_ii )
{
	float	x_left_fi;
	float	y_top_fi;
	float	fill_x_left_fi;
	float	fill_x_len_fi;
	string	text_s;
	int		form_length_i;
	bool	ok_b = true;
	int		x_offset_i;

	// Columns and rows are 1-based. Example: x_ii 3, cell width xx_ii 10 and left_fi 5 put the
	// text at pixel 25.
	x_left_fi      = ( x_ii - 1 ) * xx_ii + left_fi;
	y_top_fi       = ( y_ii - 1 ) * yy_ii + top_fi;

	form_length_i = z_p.form_length( s_si );

	// With len_ii 0 the background box fits the text's form_length (at least one cell) and starts
	// half a cell minus 2 into the first cell. Otherwise it spans len_ii+1 cells from one pixel
	// left of the cell. Example with xx_ii 10, x_ii 3 and len_ii 4: left is 19+left_fi and width
	// 49.
	if ( 0 == len_ii )
	{
		// xx_ii / 2 is integer division, so an odd cell width of 9 gives 4.
		fill_x_left_fi = xx_ii * ( x_ii - 1 ) + xx_ii / 2 - 2 + left_fi;
		fill_x_len_fi = xx_ii * ( 0 == form_length_i ? 1 : form_length_i );
	} else
	{
		fill_x_left_fi = xx_ii * ( x_ii - 1 ) - 1 + left_fi;
		fill_x_len_fi = xx_ii * ( len_ii + 1 ) - 1;
	}

	// The background is painted before the empty-text test, so a blank field still has its old
	// text cleared; the height of yy_ii-1 leaves a one-pixel line between rows.
	fill_rect_geta_v( Graphics_ni, Brush_ni, fill_x_left_fi, y_top_fi, fill_x_len_fi, yy_ii - 1 );

	// Empty text ends here and counts as success, with only the background drawn.
	if ( z_p.e2s_b( s_si, "" ) ) return true;

	int i = 0;
	int j = 1;
	// The text is drawn piece by piece, with draw_string_len giving each piece's length from
	// position i, so each piece can be placed on the grid by its own form_length.
	while ( i < z_p.length( s_si ) )
	{
		j = z_p.draw_string_len( s_si, i );

		text_s = z_p.substring3_s( s_si, i, j );

		// 2024-10-23 fix
		form_length_i = z_p.form_length( text_s );
		// A piece wider than one cell, or a single space, starts at the cell's left edge. A
		// one-cell glyph is centred: offset = (cell width − font_width) / 2, so a 10-pixel cell
		// and a 6-pixel glyph give 2. A glyph wider than its cell gets a negative offset.
		if ( 1 < form_length_i || z_p.e2s_b( text_s, " " ) )
		{
			x_offset_i = 0;
		}
		else
		{
			x_offset_i = ( xx_ii - font_width( text_s ) ) / 2;
		}

		// Printer output ignores Color_ni and always draws black through draw_string_geta_v.
		// Screen output goes through text_renderer2_b, whose result is kept in ok_b.
		if ( 0 == printer_ii ) // screen
		{
			ok_b = text_renderer2_b( Graphics_ni, text_s, x_left_fi + x_offset_i, y_top_fi, Font_ni, Color_ni );
		} else
		{
			draw_string_geta_v( Graphics_ni, text_s, Font_ni, Brushes.Black, x_left_fi + x_offset_i, y_top_fi );
		}

		// The pen moves on by the piece's width in cells, so a two-cell piece moves 2 × xx_ii
		// pixels.
		x_left_fi += xx_ii * form_length_i;

		i = i + j;
		j = 1;
	}

	return ok_b;
}
// ------------------------------------
public bool text_renderer2_b ( System.Drawing.Graphics Graphics_ni, string s_si, float x_left_text_fi, float y_top_text_fi, Font Font_ni, Color Color_ni )
{
	try
	{
		// On any os_c other than 'W' the text goes through GDI+ DrawString with only two brushes:
		// black when Color_ni equals Color.Black, white for any other colour.
		if ( 'W' != z_p.os_c )
		{
			System.Drawing.Brush Brush_n = System.Drawing.Color.Black == Color_ni ? System.Drawing.Brushes.Black : System.Drawing.Brushes.White;

			Graphics_ni.DrawString( s_si, Font_ni, Brush_n, x_left_text_fi + z_p.lang_x_offset, y_top_text_fi + z_p.lang_y_offset, StringFormat_n );
		} else
		{
			// On 'W' TextRenderer draws with the real colour. NoPrefix keeps '&' as a plain
			// character instead of underlining the next one, and the float coordinates are cut to
			// int.
			TextRenderer.DrawText( Graphics_ni, s_si, Font_ni, new Point( ( int ) x_left_text_fi + z_p.lang_x_offset, ( int ) ( y_top_text_fi + z_p.lang_y_offset ) ), Color_ni, TextFormatFlags.NoPrefix );
		}
		return true;
	} catch ( Exception )
	{
		// Any exception from either path comes back as false and is not passed on.
		return false;
	}
}
// --------------------------
public void fill_rect_geta_v ( Graphics Graphics_ni, Brush Brush_ni, float x_left_fi, float y_left_fi, float x_len_fi, float y_len_fi )
{
	// The rectangle is shifted by the language offset and also by get_x_offset2_f and
	// get_y_offset2_f, while the text methods add only the language offset.
	z_p.fill_rect_v( Graphics_ni, Brush_ni, x_left_fi + z_p.lang_x_offset + z_p.get_x_offset2_f ( ), y_left_fi + z_p.lang_y_offset + z_p.get_y_offset2_f ( ), x_len_fi, y_len_fi );
}
// --------------------------------
public void draw_string_geta_v ( Graphics Graphics_ni, string s_si, Font Font_ni, Brush Brush_ni, float x_left_fi, float y_left_fi )
{
	try
	{
		// Exceptions are swallowed, so one failed piece does not stop the next from printing.
		Graphics_ni.DrawString( s_si, Font_ni, Brush_ni, x_left_fi + z_p.lang_x_offset, y_left_fi + z_p.lang_y_offset, StringFormat_n );
	} catch ( Exception )
	{
	}
}
// -------------
public int font_width ( string s_si )
{
	// Measures the text twice over and subtracts the single width, so any fixed amount in
	// x_font_size's result cancels. Example: 14 for "A" and 22 for "AA" give 8.
	return z_p.x_font_size( s_si + s_si ) - z_p.x_font_size( s_si );
}
// --------
public bool lang_b ( )
{
	// Loads the language table from bin_path_s + "I_LANG" + language code + os character + ".TXT".
	// Each line with '=' adds its key and its value at the same position in s_lang_name_a and
	// s_lang_a; lines without '=' are skipped.
	ii_read_l	read_n = new ii_read_l ( z_p );
	int			ret_i;
	int			index_i;
	string		file_s = z_p.bin_path_s + "I_LANG" + z_p.lang_s + z_p.to_c_s ( z_p.os_c ) + ".TXT";
	string		error_s = "Tool lang file not found(";
	string		next_s = "=) ";

	// If the file cannot be opened, the method returns false without setting z_p.err_s here.
	if ( false == read_n.open_b( file_s, "" ) ) return false;

	// read returns 0 for each line read; the loop stops at the first other code, and only 1 is
	// taken as a normal end.
	while ( 0 == ( ret_i = read_n.read( ) ) )
	{
		if ( -1 != ( index_i = z_p.index2c_i ( read_n.read_data_s, '=' ) ) )
		{
			z_p.add_s( z_p.s_lang_name_a, z_p.substring3_s( read_n.read_data_s, 0, index_i ) );
			z_p.add_s( z_p.s_lang_a, z_p.substring2_s( read_n.read_data_s, index_i + 1 ) );
		}
	}

	// The reader is closed before the end code is checked, so a failed read does not leave the
	// file open.
	read_n.read_close_v( );
	if ( 1 != ret_i ) return false;



	// The block runs if any of CS, JA, CP or * is a key, but only a CS entry is read inside; the
	// other keys alone change nothing here.
	if ( -1 != ( index_i = z_p.index3as_i( z_p.s_lang_name_a, "CS", 0 ) )
	||   -1 != ( index_i = z_p.index3as_i( z_p.s_lang_name_a, "JA", 0 ) )
	||   -1 != ( index_i = z_p.index3as_i( z_p.s_lang_name_a, "CP", 0 ) )
	||   -1 != ( index_i = z_p.index3as_i( z_p.s_lang_name_a, "*", 0 ) )
	)
	{
		if ( -1 != ( index_i = z_p.index3as_i( z_p.s_lang_name_a, "CS", 0 ) ) )
		{
			// The CS value is comma-separated, and each position sets one field: 0
			// lang_font_org_s, 1 lang_font_org, 2 lang_x_width, 3 lang_y_high, 4–5 lang offsets,
			// 6–7 second offsets, 8–9 geta values, 10–11 mouse values, 12 form_percent.
			string [] sx = z_p.split_sx( z_p.at_s( z_p.s_lang_a, index_i ), ',' );
			// Missing or blank positions keep their current value. Example: "F,,10,20" sets the
			// font name to "F", keeps lang_font_org, and sets the cell to 10 by 20.
			if ( 0 < z_p.count_sx_i( sx ) && false == z_p.e2s_b( z_p.trim_s( sx [ 0 ] ), "" ) ) z_p.lang_font_org_s = z_p.trim_s( sx [ 0 ] );
			if ( 1 < z_p.count_sx_i( sx ) && false == z_p.e2s_b( z_p.trim_s( sx [ 1 ] ), "" ) ) z_p.lang_font_org = z_p.to_int1s_i( z_p.trim_s( sx [ 1 ] ) );
			if ( 2 < z_p.count_sx_i( sx ) && false == z_p.e2s_b( z_p.trim_s( sx [ 2 ] ), "" ) ) z_p.lang_x_width = z_p.to_int1s_i( z_p.trim_s( sx [ 2 ] ) );
			if ( 3 < z_p.count_sx_i( sx ) && false == z_p.e2s_b( z_p.trim_s( sx [ 3 ] ), "" ) ) z_p.lang_y_high = z_p.to_int1s_i( z_p.trim_s( sx [ 3 ] ) );
			if ( 4 < z_p.count_sx_i( sx ) && false == z_p.e2s_b( z_p.trim_s( sx [ 4 ] ), "" ) ) z_p.lang_x_offset = z_p.to_int1s_i( z_p.trim_s( sx [ 4 ] ) );
			if ( 5 < z_p.count_sx_i( sx ) && false == z_p.e2s_b( z_p.trim_s( sx [ 5 ] ), "" ) ) z_p.lang_y_offset = z_p.to_int1s_i( z_p.trim_s( sx [ 5 ] ) );
			if ( 6 < z_p.count_sx_i( sx ) && false == z_p.e2s_b( z_p.trim_s( sx [ 6 ] ), "" ) ) z_p.lang_x_offset2 = z_p.to_int1s_i( z_p.trim_s( sx [ 6 ] ) );
			if ( 7 < z_p.count_sx_i( sx ) && false == z_p.e2s_b( z_p.trim_s( sx [ 7 ] ), "" ) ) z_p.lang_y_offset2 = z_p.to_int1s_i( z_p.trim_s( sx [ 7 ] ) );
			if ( 8 < z_p.count_sx_i( sx ) && false == z_p.e2s_b( z_p.trim_s( sx [ 8 ] ), "" ) ) z_p.lang_x_geta = z_p.to_int1s_i( z_p.trim_s( sx [ 8 ] ) );
			if ( 9 < z_p.count_sx_i( sx ) && false == z_p.e2s_b( z_p.trim_s( sx [ 9 ] ), "" ) ) z_p.lang_y_geta = z_p.to_int1s_i( z_p.trim_s( sx [ 9 ] ) );
			if ( 10 < z_p.count_sx_i( sx ) && false == z_p.e2s_b( z_p.trim_s( sx [ 10 ] ), "" ) ) z_p.lang_x_mouse = z_p.to_int1s_i( z_p.trim_s( sx [ 10 ] ) );
			if ( 11 < z_p.count_sx_i( sx ) && false == z_p.e2s_b( z_p.trim_s( sx [ 11 ] ), "" ) ) z_p.lang_y_mouse = z_p.to_int1s_i( z_p.trim_s( sx [ 11 ] ) );
			// form_percent is set only while it is still 0, so a value set earlier wins.
			if ( 12 < z_p.count_sx_i( sx ) && false == z_p.e2s_b( z_p.trim_s( sx [ 12 ] ), "" ) && 0 == z_p.form_percent ) z_p.form_percent = z_p.to_int1s_i( z_p.trim_s( sx [ 12 ] ) );
		}
	}

	// 2024-11-29 update
    z_p.add_da( z_p.da_security_a, new ii_data_l ( "SYSTEM_PERSON", "", "S", 2, 0, 8, 8, 1, z_p ) ); // for security.txt
    // Both security entries are added on every call, and the code below reaches them as items 0
    // and 1; this holds only if da_security_a was empty before the two adds.
    z_p.add_da( z_p.da_security_a, new ii_data_l ( "SYSTEM_PASSWORD", "", "S", 2, 0, 16, 16, 1, z_p ) ); // for security.txt , Mask Data
	z_p.at_da( z_p.da_security_a, 1 ).type2_c = '*';

	// Each required key is looked up in turn. The first missing one sets err_s to "Tool lang file
	// not found(" + key + "=) " + file path and returns false, leaving the txt_* fields after it
	// unset.
	if ( -1 == ( txt_start_0 = z_p.index2as_i( z_p.s_lang_name_a, "START_0" ) ) )
	{
		z_p.err_s = error_s + "SATRT_0" + next_s + file_s;
		return false;
	}
	if ( -1 == ( txt_start_1 = z_p.index2as_i( z_p.s_lang_name_a, "START_1" ) ) )
	{
		z_p.err_s = error_s + "SATRT_1" + next_s + file_s;
		return false;
	}
	if ( -1 == ( txt_start_2 = z_p.index2as_i( z_p.s_lang_name_a, "START_2" ) ) )
	{
		z_p.err_s = error_s + "SATRT_2" + next_s + file_s;
		return false;
	}
	if ( -1 == ( txt_start_3 = z_p.index2as_i( z_p.s_lang_name_a, "START_3" ) ) )
	{
		z_p.err_s = error_s + "SATRT_3" + next_s + file_s;
		return false;
	}
	if ( -1 == ( txt_xx_1 = z_p.index2as_i( z_p.s_lang_name_a, "XX_1" ) ) )
	{
		z_p.err_s = error_s + "XX_1" + next_s + file_s;
		return false;
	}

	if ( -1 == ( txt_ok_0 = z_p.index2as_i( z_p.s_lang_name_a, "OK_0" ) ) )
	{
		z_p.err_s = error_s + "OK_0" + next_s +file_s;
		return false;
	}
	if ( -1 == ( txt_ok_1 = z_p.index2as_i( z_p.s_lang_name_a, "OK_1" ) ) )
	{
		z_p.err_s = error_s + "OK_1" + next_s + file_s;
		return false;
	}
	if ( -1 == ( txt_ok_2 = z_p.index2as_i( z_p.s_lang_name_a, "OK_2" ) ) )
	{
		z_p.err_s = error_s + "OK_2" + next_s + file_s;
		return false;
	}
	if ( -1 == ( txt_ok_3 = z_p.index2as_i( z_p.s_lang_name_a, "OK_3" ) ) )
	{
		z_p.err_s = error_s + "OK_3" + next_s + file_s;
		return false;
	}

	if ( -1 == ( txt_ng_1 = z_p.index2as_i( z_p.s_lang_name_a, "NG_1" ) ) )
	{
		z_p.err_s = error_s + "NG_1" + next_s + file_s;
		return false;
	}
	if ( -1 == ( txt_xx_none = z_p.index2as_i( z_p.s_lang_name_a, "XX_NONE" ) ) )
	{
		z_p.err_s = error_s + "XX_NONE" + next_s + file_s;
		return false;
	}
	if ( -1 == ( txt_ng_none = z_p.index2as_i( z_p.s_lang_name_a, "NG_NONE" ) ) )
	{
		z_p.err_s = error_s + "NG_NONE" + next_s + file_s;
		return false;
	}
	if ( -1 == ( txt_ng_same = z_p.index2as_i( z_p.s_lang_name_a, "NG_SAME" ) ) )
	{
		z_p.err_s = error_s + "NG_SAME" + next_s + file_s;
		return false;
	}
	if ( -1 == ( txt_ng_xxxx = z_p.index2as_i( z_p.s_lang_name_a, "NG_XXXX" ) ) )
	{
		z_p.err_s = error_s + "NG_XXXX" + next_s + file_s;
		return false;
	}
	if ( -1 == ( txt_ng_find = z_p.index2as_i( z_p.s_lang_name_a, "NG_FIND" ) ) )
	{
		z_p.err_s = error_s + "NG_FIND" + next_s + file_s;
		return false;
	}
	if ( -1 == ( txt_ng_data = z_p.index2as_i( z_p.s_lang_name_a, "NG_DATA" ) ) )
	{
		z_p.err_s = error_s + "NG_DATA" + next_s + file_s;
		return false;
	}
	if ( -1 == ( txt_run = z_p.index2as_i( z_p.s_lang_name_a, "RUN" ) ) )
	{
		z_p.err_s = error_s + "RUN" + next_s + file_s;
		return false;
	}

	// 2024-11-29 update
	if ( -1 == ( txt_person = z_p.index2as_i( z_p.s_lang_name_a, "PERSON" ) ) )
	{
		z_p.err_s = error_s + "PERSON" + next_s + file_s;
		return false;
	}
	// The person input column is the label width plus 5; a PERSON text of width 6 puts it at 11.
	txt_person_cnt = -1 != txt_person ? z_p.form_length( z_p.at_s( z_p.s_lang_a, txt_person ) ) : 0;
	z_p.at_da( z_p.da_security_a, 0 ).column = txt_person_cnt + 5;

	if ( -1 == ( txt_password = z_p.index2as_i( z_p.s_lang_name_a, "PASSWORD" ) ) )
	{
		z_p.err_s = error_s + "PASSWORD" + next_s + file_s;
		return false;
	}
	txt_password_cnt = -1 != txt_password ? z_p.form_length( z_p.at_s( z_p.s_lang_a, txt_password ) ) : 0;
	// The password column follows both labels plus 15; with widths 6 and 8 it is 29.
	z_p.at_da( z_p.da_security_a, 1 ).column = txt_person_cnt + txt_password_cnt + 15;

	if ( -1 == ( txt_not_found = z_p.index2as_i( z_p.s_lang_name_a, "NOT_FOUND" ) ) )
	{
		z_p.err_s = error_s + "NOT_FOUND" + next_s + file_s;
		return false;
	}

	return true;
}
// ------------
public void title_bar_v ( )
{
	// Keeps only the program name for the title bar: the cut point is the later of the last
	// directory separator (first character of z_p.dir_s) and the last space. A cut point at index
	// 0 or not found keeps the full name.
	string exe_name_s = z_p.exe_name_s;
	int exe_name_i;
	int exe_name2_i;

	exe_name_i = z_p.last_index2c_i( z_p.exe_name_s, z_p.at_s_c( z_p.dir_s, 0 ) );
	exe_name2_i = z_p.last_index2c_i( z_p.exe_name_s, ' ' );

	if ( exe_name_i < exe_name2_i ) exe_name_i = exe_name2_i;

	if ( 0 < exe_name_i ) exe_name_s = z_p.substring2_s( z_p.exe_name_s, exe_name_i + 1 );

	// The title holds the window number, the program count, job, system and server (with \instance
	// when an instance is set and db_c is not 'D'), the language, an optional (job name) and
	// [title], "I" plus the version, and the program name. program_list_n must be set before this
	// is called.
	text_s = window_s + " " + z_p.to1_i_s( z_p.count_pr_i( program_list_n.pr_a ) ) + "/" + z_p.job_s + "/" + z_p.system_s + "/" + z_p.server_name_s + ( ( false == z_p.e2s_b ( z_p.instance_s, "" ) && 'D' != z_p.db_c ) ? "\\" + z_p.instance_s : "" ) + "/" + z_p.lang_s + " " + ( z_p.e2s_b( z_p.job_name_s, "" ) ? "" : "(" + z_p.job_name_s + ")" ) + ( z_p.e2s_b( z_p.title_s, "" ) ? "" : "[" + z_p.title_s + "]" ) + " I" + z_p.version_s + " " + exe_name_s;
	try
	{
		// A failure to set the form's caption is ignored; text_s still holds the title.
		imenu_p.Text = text_s;
	} catch ( Exception )
	{
	}
}
// ----------------
public bool window_begin_b ( )
{
	// The local window_s hides the field of the same name, so the field is written through
	// this.window_s below.
	int			i;
	string		file_s;
	string		window_s;
	ii_zz_l		file24_n = new ii_zz_l ( );
	bool		ok_b = false;

	// Tries slots 00 to 99 in order, each named $WINDOW plus the two digits plus $.$$$ in the temp
	// folder.
	for ( i = 0 ; 100 > i ; i++ )
	{
		window_s = z_p.to2_i_s( i, 2 );
		file_s = z_p.get_tmp_path_s( z_p.dir_s ) + "$WINDOW" + window_s + "$.$$$";

		// A slot is taken when z_p.read returns more than 1 for its file and the writer then opens
		// it. The writer stays open until window_end_v, and the first such slot wins.
		if ( 1 < z_p.read( file_s, "", file24_n ) )
		{
			if ( window_write_n.open_b( file_s , "", "" ) )
			{
				this . window_s = window_s;
				window_file_s = file_s;
				ok_b   = true;
				break;
			}
		}
	}
	// When no slot can be taken, err_s and sw_err 9 are set and false is returned.
	if ( false == ok_b )
	{
		z_p.err_s = "over (99) window";
		sw_err = 9;
	}
	return ok_b;
}
// ---------
public void window_end_v ( )
{
	// 2025-05-04 adjust
	socket_n.receive_cancel ( );

	if ( false == z_p.e2s_b ( window_file_s, "" ) )
	{
		window_write_n.write_close_v ( );
		z_p.delete_file_b ( window_write_n.write_file_s, "" );
	}
}
// ------------
public bool write_b ( string file_si, string append_si, string encoding_si, string data_si )
{
	bool			ret_b;
	// One-shot write: open, write once, close. A failed open returns false; otherwise the write
	// result is returned after closing.
	ii_write_l		write_n = new ii_write_l( z_p );

	if ( false == write_n.open_b( file_si, append_si, encoding_si ) ) return false;

	ret_b = write_n.write_b( data_si );

	write_n.write_close_v();

	return ret_b;
}
// -------------
// IMEをＯＮにする
public void on_ime_v ( )
{
	// ImeMode.On asks the input method editor to turn on for menu_p; off_ime_v below sets it off.
	menu_p.ImeMode = System.Windows.Forms.ImeMode.On;
}
// ------------
public void off_ime_v ( )
{
	menu_p.ImeMode = System.Windows.Forms.ImeMode.Off;
}
// -----------------
public string get_tmp_or_same_file_s ( string si )
{
	// "a.txt" becomes the temp path plus "a.txt", while a name holding ':', '\' or '/' is returned
	// as is.
	return ( ( -1 != z_p.index3sc_i ( si, CC_S, 0 ) ) ? "" : z_p.get_tmp_path_s ( z_p.dir_s ) ) + si;
}
// ---------------
public bool menu_check_b ( string op_si )
{
	// Allowed when menu_permission_s is "ZZZZ". Otherwise only IMENU with menu_security_s "A"
	// passes, and the error names op_si and the failed rule.
	if ( false == z_p.e2s_b( z_p.menu_permission_s, "ZZZZ" ) ) // メニュー制限
	{
		if ( z_p.e2s_b( z_p.main_program_s, "IMENU" ) )
		{
			if ( false == z_p.e2s_b( z_p.menu_security_s, "A" ) )
			{
				z_p.err_s = "(" + op_si + ") _MENU_SECURITY!='A'";
				return false;
			}
		} else
		{
			z_p.err_s = "(" + op_si + ") _MENU_PERMISSION!='ZZZZ'";
			return false;
		}
	}
	return true;
}
// ---------------
public bool check_part_b ( string part_si, string op_s )
{
	// Checks run in order: permission "ZZZZ", a part exactly 2 characters long, then no security
	// "X" under IMENU. The first failure sets err_s.
	if ( false == z_p.e2s_b( z_p.menu_permission_s, "ZZZZ" ) ) // メニュー制限
	{
		z_p.err_s = "(" + op_s + ") _MENU_PERMISSION!='ZZZZ'";
		return false;
	}

	if ( 2 != z_p.length ( part_si ) )
	{
		z_p.err_s = "(" + op_s + ") @LENGTH!=2 (" + part_si + ")";
		return false;
	}

	if ( z_p.e2s_b( z_p.main_program_s, "IMENU" ) && z_p.e2s_b ( z_p.menu_security_s, "X" ) )
	{
		z_p.err_s = "(" + op_s + ") _MENU_SECURITY='X'";
		return false;
	}

	return true;
}
// ---------------
public bool check_permission_b ( string permission_si, string op_s )
{
	// Same order as check_part_b, but the code must be 4 characters long, and under IMENU a code
	// other than "ZZZZ" also needs person_permission_s to match "ZZZZ" or the code itself through
	// e3s_b.
	if ( false == z_p.e2s_b( z_p.menu_permission_s, "ZZZZ" ) ) // メニュー制限
	{
		z_p.err_s = "(" + op_s + ") _MENU_PERMISSION!='ZZZZ'";
		return false;
	}

	if ( 4 != z_p.length ( permission_si ) )
	{
		z_p.err_s = "(" + op_s + ") @LENGTH!=4 (" + permission_si + ")";
		return false;
	}

	if ( z_p.e2s_b( z_p.main_program_s, "IMENU" ) )
	{
		if ( z_p.e2s_b ( z_p.menu_security_s, "X" ) )
		{
			z_p.err_s = "(" + op_s + ") _MENU_SECURITY='X'";
			return false;
		}
		if ( false == z_p.e2s_b ( permission_si, "ZZZZ" ) && false == z_p.e3s_b( z_p.person_permission_s, "ZZZZ", permission_si ) )
		{
			z_p.err_s = "(" + op_s + ") _PERSON_PERMISSION!='" + permission_si + "'";
			return false;
		}
	}
	return true;
}
// -----------
public bool read_program_b ( )
{
	// Both program tables and the copy tables are cleared and program_a_max set to 0 first, so a
	// failed reload leaves empty tables and a max of 0.
	z_p.clear_s_v ( z_p.s_program_name_a );
	z_p.clear_s_v ( z_p.s_program_a );
	z_p.program_a_max = 0;

	z_p.clear_s_v( z_p.s_copy_etc_name_a );
	z_p.clear_i_v( z_p.i_copy_etc_start_a );
	z_p.clear_i_v( z_p.i_copy_etc_end_a );

	// IMENU in program_c 'M' loads the menu from I_MENU.TXT as output. Otherwise job_program_b
	// builds z_p.sql_program_s, which sql_dbo_zzzz2 then runs to fill s_program_a.
	if ( z_p.e2s_b( z_p.main_program_s, "IMENU" ) && 'M' == program_c )
	{
		z_p.inp_out_s = "OUT";

		if ( false == menu_p.program_b( z_p.bin_path_s + "I_MENU.TXT" ) )
		{
			return false;
		}
	} else
	{
		if ( false == job_program_b ( ) ) return false;

		if ( 0 != sql_n.sql_dbo_zzzz2( z_p.s_program_a, z_p.sql_program_s ) ) return false;
	}
	// An empty program list counts as failure even when the load itself succeeded.
	if ( 0 == z_p.count_s_i ( z_p.s_program_a ) )
	{
		z_p.err_s = "program is null";
		return false;
	}
	z_p.program_a_max = z_p.count_s_i ( z_p.s_program_a );
	return true;
}
// ---------------
public string alias_s ( string alias_si )
{
	int x1_i = 0, x2_i = 0;

	// Strips at most one leading '&' and one trailing '.': "&T1." gives "T1", and "T1" is
	// unchanged.
	if ( z_p.starts_with_b ( alias_si, "&" ) ) x1_i = 1;
	if ( z_p.ends_with_b ( alias_si, "." ) ) x2_i = 1;

	return z_p.substring3_s( alias_si, x1_i, z_p.length ( alias_si ) - x1_i - x2_i );
}
// -----------
public string set_alias_s ( string name_si )
{
	string [] sx_names_a;
	string ret_s = "";

	// A name with no '.' falls back to the main table alias. With exactly two parts whose first
	// trimmed part is at least 3 characters and starts with S, E or T, the alias is that part
	// without its first character: "SAB.COL" gives "AB". Otherwise it is the part before the last:
	// "X.Y.COL" gives "Y".
	sx_names_a = z_p.split_sx( name_si, '.' );

	if ( 1 < z_p.count_sx_i( sx_names_a ) )
	{
		ret_s = ( 2 == z_p.count_sx_i( sx_names_a ) && 3 <= z_p.length( z_p.trim_s( sx_names_a [ 0 ] ) ) && ( z_p.starts_with_b( z_p.trim_s( sx_names_a [ 0 ] ), "S" ) || z_p.starts_with_b( z_p.trim_s( sx_names_a [ 0 ] ), "E" ) || z_p.starts_with_b( z_p.trim_s( sx_names_a [ 0 ] ), "T" ) ) ) ? z_p.substring2_s( z_p.trim_s( sx_names_a [ 0 ] ), 1 ) : z_p.trim_s( sx_names_a [ z_p.count_sx_i( sx_names_a ) - 2 ] );
	}
	if ( false == z_p.e2s_b( ret_s, "" ) ) return ret_s;

	// Main Table
	return program_p.table_alias_s;
}
// ---------------
// SQL SYNTAX
public string set_alias_column_name_s ( string name_si )
{
	string alias_table_s = set_alias_s ( name_si );

	// No '.' is added when the alias is empty, so the column appears without a qualifier.
	return alias_table_s + ( ( z_p.e2s_b( alias_table_s, "" ) ) ? "" : "." ) + ( z_p.dot_string_s( name_si ) );
}
// ------------
public string set_column_names_s ( string names_si )
{
	// Keeps every entry of the list.
	return set_column_names_s( names_si, 0 );
}
// ------------
public string set_column_names_s ( string names_si, int skip_ii )
{
	// The list is trimmed, split on commas, and the first skip_ii entries are dropped. Each
	// remaining entry goes through dot_string_s, and they are joined with commas and no spaces. A
	// skip_ii at or past the count gives "".
	names_si = z_p.trim_s ( names_si );

	if ( z_p.e2s_b( names_si, "" ) ) return "";

	string [] sx_names_a = z_p.split_sx( names_si, ',' );
	string column_s = "";
	string comma_s = "";

	for ( int i = skip_ii ; i < z_p.count_sx_i( sx_names_a ) ; i++ )
	{
		column_s += comma_s + z_p.dot_string_s( sx_names_a [ i ] );

		comma_s = ",";
	}
	return column_s;
}
// ---------------
public string password_s ( string ltr_si )
{
	// "REAL" picks password_real_s, "TEST" picks password_test_s, and any other value
	// password_link_s; the key passed on is "_PASSWORD_" plus ltr_si.
	return z_p.password_n.pwddb_s( z_p.e2s_b( ltr_si, "REAL" ) ? z_p.password_real_s : z_p.e2s_b( ltr_si, "TEST" ) ? z_p.password_test_s : z_p.password_link_s, "_PASSWORD_" + ltr_si, "OUT" );
}
// ----------
// @name,*name,&name,#name,name. => name
public string alias_s ( ii_zz_l sya_ni, ii_zz_l at_ni, ii_zz_l ast_ni, ii_zz_l amp_ni, ii_data_l data_ni )
{
	int i;

	// The four counters are reset, then the run of '@', '*', '&' and '#' at the start of the alias
	// is counted and stops at the first other character. "@@&T1." gives at 2 and amp 1 and returns
	// "T1". An alias that is only markers yields "", which falls back to set_alias_s.
	sya_ni.i = ast_ni.i = at_ni.i = amp_ni.i = 0;
	for ( i = 0 ; z_p.length ( data_ni.alias_s ) > i ; i++ )
	{
		if ( '@' == z_p.at_s_c ( data_ni.alias_s, i ) ) at_ni.i++;
		else if ( '*' == z_p.at_s_c ( data_ni.alias_s, i ) ) ast_ni.i++;
		else if ( '&' == z_p.at_s_c ( data_ni.alias_s, i ) ) amp_ni.i++;
		else if ( '#' == z_p.at_s_c ( data_ni.alias_s, i ) ) sya_ni.i++;
		else break;
	}

	// drop the trailing .
	string ret_s = z_p.substring3_s ( data_ni.alias_s, i, z_p.length ( data_ni.alias_s ) - i - ( ( ( z_p.ends_with_b ( data_ni.alias_s, "." ) ) ? 1 : 0 ) ) );

	// Alias blank value
	if ( z_p.e2s_b ( ret_s, "" ) ) { ret_s = set_alias_s ( data_ni.name_s ); }

	// Specify the alias
	if ( false == z_p.e2s_b ( ret_s, "" ) ) { return ret_s; }

	// Main Table
	return set_alias_s ( data_ni.name_s );
}
// ----------
public string set_where_s ( ii_data_l data_ni )
{
	string		ref_s;
	string		like_s = "";
	// Builds "left side, operator, value". Number types '+', '-' and 'F' and date type 'E' compare
	// with ">=", and any other type uses LIKE with mode "L", a trailing '%' from sql_data_s.
	string		middle_s = data_ni.data_s;

	// Number
	if ( z_p.e4c_b( z_p.at_s_c( data_ni.type1_s, 0 ), '+', '-', 'F' ) )
	{
		ref_s = ">=";
		if (z_p.e2s_b(middle_s, "")) middle_s = "0";
	}
	// Date
	else if ( 'E' == z_p.at_s_c( data_ni.type1_s, 0 ) )
	{
		if (z_p.length(middle_s) < 8) middle_s = "17530101";
		if ('I' == z_p.db_c) middle_s = z_p.substring3_s(middle_s, 0, 4) + "-" + z_p.substring3_s(middle_s, 4, 2) + "-" + z_p.substring3_s(middle_s, 6, 2) + " 00:00:00";
		ref_s = ">=";
	} else
	{
		ref_s = " LIKE ";
		like_s = "L";
	}

	// delimeter and #Project Line search m + line
	// Project start delimiter
	if ('O' == data_ni.mark2_c || 'K' == data_ni.mark1_c)
	{
		// Mark2 'O' or mark1 'K' force an exact "=" with no wildcard.
		ref_s = "=";
		like_s = "";
	}

	// Detailed instructions
	if (false == z_p.e2s_b(data_ni.mark3_s, ""))
	{
		// A non-blank mark3_s is used as the operator text, overriding the choices above.
		ref_s = data_ni.mark3_s;
		like_s = "";
	}

	// Comparison is LIKE
	if (z_p.e4s_b(data_ni.mark3_s, "L", "I", "E"))
	{
		ref_s = " LIKE ";
		like_s = data_ni.mark3_s;
	}
	// With no select_s the left side is the alias-qualified column; otherwise edit_s fills the
	// ?name? marks in select_s. For text type with data "X" this gives something like AB.COL LIKE
	// 'X%', with N put in front when sql_nchar_s applies.
	return  ( z_p.e2s_b ( data_ni.select_s, "" ) ? ( z_p.e2s_b ( data_ni.mark3_s, "E" ) ? "RTRIM(" : "" ) + set_alias_column_name_s ( data_ni.name_s ) + ( z_p.e2s_b ( data_ni.mark3_s, "E" ) ? ")" : "" ) : edit_s ( data_ni.select_s ) ) + ref_s + sql_data_s ( data_ni, like_s );
}
// -----------------
public string check_and_s ( string check_si, string check63_si, string check64_si, string check65_si, string check66_si )
{
	string	and_s;

	// check63 is left out when check_si starts with SECTION2, SELECT2 or LISTBOX2. The rest is
	// joined and trimmed, and a non-blank result becomes " AND(...)" plus a new line, except
	// exactly "?_AND_SPACE?", which is passed on unwrapped.
	and_s = z_p.trim_s( ( ( z_p.starts_with_b( check_si, "SECTION2" ) || z_p.starts_with_b( check_si, "SELECT2" ) || z_p.starts_with_b( check_si, "LISTBOX2" ) ) ? "" : check63_si ) + check64_si + check65_si + check66_si );

	if ( false == z_p.e2s_b( and_s, "" ) ) return ( z_p.e2s_b( and_s, "?_AND_SPACE?" ) ? and_s : " AND(" + and_s + ")" ) + z_p.new_line_s( );

	return "";
}
// --------------
public void common_counter_v ( )
{
	// The settings below go to item 0, which assumes _COUNTER is the first common entry.
	z_p.add_da( z_p.da_common_a, new ii_data_l ( "_COUNTER", z_p ) );

	z_p.at_da( z_p.da_common_a, 0 ).length0 = 3;
	z_p.at_da( z_p.da_common_a, 0 ).length1 = 3;
	z_p.at_da( z_p.da_common_a, 0 ).type1_s = "+";
}
// ---------------
public ii_data_l common_set_data_n ( string s1_si, string s2_si )
{
	int i;

	// Linear search by name: the first match gets the new data; if none matches, a new entry is
	// added and i points at it, so either way the entry set is returned.
	for ( i = 0 ; z_p.count_da_i ( z_p.da_common_a ) > i ; i++ )
	{
		if ( z_p.e2s_b( s1_si, z_p.at_da( z_p.da_common_a, i ).name_s ) )
		{
			z_p.at_da( z_p.da_common_a, i ).data_s = s2_si;
			break;
		}
	}
	if ( z_p.count_da_i ( z_p.da_common_a ) <= i )
	{
		z_p.add_da( z_p.da_common_a, new ii_data_l ( s1_si, s2_si, "", z_p ) );

		i = z_p.count_da_i(z_p.da_common_a) - 1;
	}

	return z_p.at_da( z_p.da_common_a, i );
}
// -----------
public bool name_value_b ( ii_zz_l name_ni, ii_zz_l value_ni, string s_si )
{
	int i;

	// Splits at the first '=': " a = b " gives name "#A" and value "b" with true; "abc" gives
	// "#ABC" and "" with false.
	if ( -1 == ( i = z_p.index2c_i ( s_si, '=' ) ) )
	{
		name_ni.s = "#" + z_p.upper_s( z_p.trim_s( s_si ) );
		value_ni.s = "";
		return false;
	} else
	{
		name_ni.s = "#" + z_p.upper_s( z_p.trim_s( z_p.substring3_s( s_si, 0, i ) ) );
		value_ni.s = z_p.trim_s( z_p.substring2_s( s_si, i + 1 ) );
	}
	return true;
}
// --------------
// ?"#name"=||'test'|| -> 'xx'(data value)+='test'
// ?"#name" -> 'xx'(data value)
public string edit_s ( string s_si )
{
	ii_zz_l		ret_n = new ii_zz_l();

	// The success flag is dropped; on failure the unresolved ?name? text stays in the result and
	// z_p.err_s holds the reason.
	edit_b( ret_n, s_si );
	return ret_n.s;
}
// --------------
public bool edit_b ( ii_zz_l s_ni, string s_si )
{
	bool			ret_b = true;
	int				current_i = 0;
	int				i;
	int				q_i = 0;
	string			error_s = "";
	string			name_s = "";
	ii_zz_l			a_n, b_n;

	a_n = new ii_zz_l ( );
	b_n = new ii_zz_l ( );

	// Copies s_si, replacing each ?name? with its value from program_p.get_data_b. q_i flips on
	// each single quote outside a mark, so a value inside a quoted literal is escaped: "X='?#A?'"
	// with #A = O'K gives "X='O''K'".
	s_ni.s = "";
	for ( i = 0 ; z_p.length ( s_si ) > i ; i++ )
	{
		// Quote system
		if ( '\'' == z_p.at_s_c ( s_si, i ) )
		{
			if ( 0 == q_i ) q_i = 1; else q_i = 0;
		}

		if ( '?' == z_p.at_s_c ( s_si, i ) )
		{
			s_ni.s += z_p.substring3_s( s_si, current_i, i - current_i );
			current_i = i;
			// A '?' with no partner stops the scan with "? not Even"; the tail append below copies
			// everything from that '?' as is.
			if ( -1 == ( i = z_p.index3c_i( s_si, '?', current_i + 1 ) ) )
			{
				if ( z_p.e2s_b ( error_s, "" ) ) error_s = "? not Even";
				ret_b = false;
				break;
			}
			name_s = z_p.substring3_s( s_si, current_i + 1, i - current_i - 1 );

			// A blank name or failed lookup keeps the original ?name? text and goes on; only the
			// first error message is kept.
			if ( z_p.e2s_b ( name_s, "" ) || false == program_p.get_data_b ( a_n, b_n, name_s ) )
			{
				if ( z_p.e2s_b ( error_s, "" ) ) { if ( z_p.e2s_b ( name_s, "" ) ) error_s = "data name is space"; else error_s = z_p.err_s; }
				ret_b = false;
				s_ni.s += z_p.substring3_s( s_si, current_i, i - current_i + 1 );
			}
			else
			{
				// An empty value of type '+' or '-' becomes "0", and an empty value right between
				// two quotes becomes a space, so "'?#A?'" gives "' '".
				if ( z_p.e2s_b ( a_n.s, "" ) && z_p.e3c_b ( b_n.c, '+', '-' ) ) a_n.s = "0";
				if ( z_p.e2s_b ( a_n.s, "" ) && 0 < z_p.length( s_ni.s ) && '\'' == z_p.at_s_c ( s_ni.s, z_p.length ( s_ni.s ) - 1 ) && i + 1 < z_p.length ( s_si ) && '\'' == z_p.at_s_c ( s_si, i + 1 ) ) { a_n.s = " "; }
				s_ni.s += ( 1 == q_i ) ? sql_string_s ( a_n.s ) : a_n.s;
			}

			current_i = i + 1;
			// A mark that ends the string stops the loop; otherwise the text after the last mark
			// is added below.
			if ( current_i >= z_p.length ( s_si ) ) break;
		}
	}
	if ( current_i < z_p.length ( s_si ) ) s_ni.s += z_p.substring2_s ( s_si, current_i );

	if ( false == ret_b ) z_p.err_s = error_s;

	return ret_b;
}
// -------------------
public bool set_name_data_b ( List< ii_data_l > da_ai, string name_si, string data_si )
{
	// Returns false only when the named entry already holds the same data. Otherwise it updates
	// the entry or adds one; an added entry does not become get_name_data_n, which is null after
	// the failed lookup.
	if ( get_name_b ( da_ai, name_si ) )
	{
		if ( z_p.e2s_b ( data_si, get_name_data_n.data_s ) ) return false;
		get_name_data_n.data_s = data_si; return true;
	}
	z_p.add_da ( da_ai, new ii_data_l( name_si, data_si, "", z_p ) );
	return true;
}
// -------------------
public bool get_name_add_b ( List< ii_data_l > da_ai, string name_si )
{
	return get_name3_b ( da_ai, name_si, 1 );
}
// -------------------
public bool get_name_b ( List< ii_data_l > da_ai, string name_si )
{
	return get_name3_b ( da_ai, name_si, 0 );
}
// -------------------
private bool get_name3_b ( List< ii_data_l > da_ai, string name_si, int sw_ii )
{
	int		i;

	// The first exact name match becomes get_name_data_n. Mode 1 adds a blank entry and makes it
	// current; mode 0 sets get_name_data_n to null and returns false, so callers must test the
	// result before using it.
	for ( i = 0 ; z_p.count_da_i ( da_ai ) > i ; i++ )
	{
		if ( z_p.e2s_b ( name_si, z_p.at_da ( da_ai, i ).name_s ) )
		{
			get_name_data_n = z_p.at_da ( da_ai, i );
			return true;
		}
	}
	if ( 1 == sw_ii ) // add
	{
		// error value
		z_p.add_da ( da_ai, get_name_data_n = new ii_data_l ( name_si, "", "", z_p ) );
		return true;
	}
	get_name_data_n = null;
	return false;
}
// ------------
public bool init_sw_b ( )
{
        // Any nonzero result from select_etc, which fills da_sw_a using "%", counts as failure.
        if ( 0 != sql_n.select_etc ( z_p.da_sw_a, "%" ) ) return false;
        return true;
}
// ------------
// 定数変数
public bool init_fix_b ( )
{
        // Same as init_sw_b, but fills da_fix_a using "@".
        if ( 0 != sql_n.select_etc ( z_p.da_fix_a, "@" ) ) return false;
        return true;
}
// ------------
public bool job_program_b ( )
{
	string	x = "";
	string	sql_s;

	// Looks up the menu row for z_p.job_s split into 4, 2, 2 and 2 characters, so "ABCD010203"
	// gives MENU0 'ABCD' and MENU1 to MENU3 '01', '02', '03'. Columns 0–4 are copy jobs, then 5
	// permission, 6 part, 7 security, 8 kind, 9 menu. In TEST mode rows marked 'TEST' or 'REAL'
	// also match.
	z_p.sql_program_s = "";
	sql_s = "SELECT SYSTEM_COPY1,SYSTEM_COPY2,SYSTEM_COPY3,SYSTEM_COPY4,SYSTEM_COPY5" + z_p.DUMMY_S + "," + z_p.DUMMY_S +
            ( 'D' == z_p.db_c ? "CAST(" : "" ) + z_p.DUMMY_S + "SYSTEM_PERMISSION" + z_p.DUMMY_S + ( 'D' == z_p.db_c ? " AS VARCHAR(4))" : "" ) + z_p.DUMMY_S + ",SYSTEM_PART,SYSTEM_SECURITY,SYSTEM_PROGRAM_KIND,SYSTEM_MENU" + z_p.DUMMY_S +
            " FROM " + sql_n.m_real_dbo_zzzzzz_s ( ) + "_I_MENU_TABLE WHERE SYSTEM_LANG=" + sql_char_s ( z_p.lang_s ) + " AND SYSTEM_MENU0='" + sql_string_s ( z_p.substring3_s ( z_p.job_s, 0, 4 ) ) + "' AND SYSTEM_MENU1='" + sql_string_s ( z_p.substring3_s( z_p.job_s, 4, 2 ) ) + "' AND SYSTEM_MENU2='" + sql_string_s ( z_p.substring3_s ( z_p.job_s, 6, 2 ) ) + "' AND SYSTEM_MENU3='" + sql_string_s ( z_p.substring3_s ( z_p.job_s, 8, 2 ) ) + "'" + z_p.DUMMY_S + " AND SYSTEM_TEST IN(' '" + z_p.DUMMY_S + ( z_p.e2s_b ( z_p.test_s, "TEST" ) ? ",'TEST','REAL'" : "" ) + z_p.DUMMY_S + ") AND Z_CANCEL=' '";
	if ( 0 != sql_n.sql_dbo_zzzz1 ( sql_s ) ) return false;

	if ( 0 == z_p.db_record_cnt )
	{
		z_p.err_s = "not found menu (" + z_p.job_s + ")";
		return false;
	}
	// These settings come from the job's own row only; rows reached through copies below do not
	// change them. A kind of "INPUT" gives "INP", and any other kind "OUT".
	z_p.menu_permission_s = z_p.at_s( sql_n.s_sql_a, 5 );
	z_p.part_s            = z_p.at_s( sql_n.s_sql_a, 6 );
	z_p.menu_security_s   = z_p.at_s( sql_n.s_sql_a, 7 );
	z_p.menu_kind_s       = z_p.at_s( sql_n.s_sql_a, 8 );
	z_p.inp_out_s         = ( z_p.e2s_b( z_p.menu_kind_s, "INPUT" ) ? "INP" : "OUT" );
	z_p.job_name_s        = z_p.at_s( sql_n.s_sql_a, 9 );

	program_p.job_permission_default_s = z_p.menu_permission_s;

	// The job itself is always the first program name.
	z_p.add_s ( z_p.s_program_name_a, z_p.job_s );

	// ZZZZZZZZZZを探す
	for ( int y = 0 ; true ; y++ )
	{
		// While column 1 of the current row is "ZZZZZZZZZZ", column 0 names another job whose menu
		// row replaces it and whose name is added. Five such hops succeed; a sixth fails after its
		// query.
		if ( false == z_p.e2s_b ( z_p.at_s( sql_n.s_sql_a, 1 ), "ZZZZZZZZZZ" ) ) break;

		string job_s = z_p.trim_s ( z_p.at_s( sql_n.s_sql_a, 0 ) );

		z_p.add_s ( z_p.s_program_name_a, job_s );

		sql_s = "SELECT SYSTEM_COPY1,SYSTEM_COPY2,SYSTEM_COPY3,SYSTEM_COPY4,SYSTEM_COPY5" + z_p.DUMMY_S + "," + z_p.DUMMY_S +
		( 'D' == z_p.db_c ? " CAST(" : "" ) + z_p.DUMMY_S + "SYSTEM_PERMISSION" + z_p.DUMMY_S + ( 'D' == z_p.db_c ? " AS VARCHAR(4))" : "" ) + z_p.DUMMY_S + ",SYSTEM_PART,SYSTEM_SECURITY,SYSTEM_PROGRAM_KIND,SYSTEM_MENU" + z_p.DUMMY_S + " FROM " + sql_n.m_real_dbo_zzzzzz_s ( ) + "_I_MENU_TABLE WHERE SYSTEM_LANG=" + sql_char_s ( z_p.lang_s ) + " AND SYSTEM_MENU0='" + sql_string_s ( z_p.substring3_s( job_s, 0, 4 ) ) + "' AND SYSTEM_MENU1='" + sql_string_s ( z_p.substring3_s ( job_s, 4, 2 ) ) + "' AND SYSTEM_MENU2='" + sql_string_s ( z_p.substring3_s ( job_s, 6, 2 ) ) + "' AND SYSTEM_MENU3='" + sql_string_s ( z_p.substring3_s ( job_s, 8, 2 ) ) + "'" + z_p.DUMMY_S + " AND SYSTEM_TEST IN(' '" + ( z_p.e2s_b ( z_p.test_s, "TEST" ) ? ",'TEST','REAL'" : "" ) + ") AND Z_CANCEL=' '";
		if ( 0 != sql_n.sql_dbo_zzzz1( sql_s ) ) return false;

		if ( 0 == z_p.db_record_cnt ) { z_p.err_s = "not found copy menu (" + job_s + "(" + z_p.job_s + "))"; return false; }

		// over job
		if ( 5 <= y ) { z_p.err_s = "over (5) menu 'ZZZZZZZZZZ'(" + job_s + "(" + z_p.job_s + "))"; return false; }
	}

	// SET last job
	for ( int y = 0 ; 5 > y ; y++ )
	{
		// All five copy columns of the last row are added, blank ones included; blanks are skipped
		// when the SQL is built.
		z_p.add_s ( z_p.s_program_name_a, z_p.trim_s( z_p.at_s( sql_n.s_sql_a, y ) ) );
	}
	for ( int y = 0 ; y < z_p.count_s_i ( z_p.s_program_name_a ) ; y++ )
	{
		if ( false == z_p.e2s_b ( z_p.at_s ( z_p.s_program_name_a, y ), "" ) )
		{
			// Each non-blank name adds a SELECT tagged with its list position as text, joined by
			// UNION. Programs starting with '*' are left out, and the result is ordered by tag and
			// then SYSTEM_SEQ.
			z_p.sql_program_s = z_p.sql_program_s + x + "SELECT '" + z_p.to_i_s( y ) + "',SYSTEM_SEQ,SYSTEM_PROGRAM FROM " + sql_n.m_real_dbo_zzzzzz_s ( ) + "_I_PROGRAM_TABLE WHERE SYSTEM_JOB='" + sql_string_s ( z_p.at_s( z_p.s_program_name_a, y ) ) + "' AND Z_CANCEL=' ' AND SYSTEM_PROGRAM NOT LIKE '*%'";
			x = " UNION ";
		}
	}
	z_p.sql_program_s = z_p.sql_program_s + " ORDER BY 1,2";
	return true;
}
// --------
public void error_log_v ( string msg_si )
{
	// Line breaks become spaces for the trace line, which trace_v with switch 0 writes only when
	// tracing is on; the database copy is written only when test_s is "REAL".
	trace_v ( 0, z_p.replace_c_s ( z_p.replace_c_s ( msg_si, '\r', ' ' ), '\n', ' ' ) );

	if ( false == z_p.e2s_b ( z_p.test_s, "REAL" ) ) return;

	int			i_i;
	ii_zz_l		limit_n = new ii_zz_l();

	// 2024-11-11 byte size limit
	// バイトサイズ制限
	i_i = 0; limit_n.i = 0;
	// Adds the form_length of each character and stops before the total would pass 49998, so
	// limit_n.i ends as the number of characters kept.
	while ( limit_n.i < z_p.length ( msg_si ) )
	{
		if ( 49998 < ( i_i + z_p.form_length( limit_n, z_p.at_s_c ( msg_si, limit_n.i ) ) ) ) break;
		i_i += z_p.form_length( limit_n, z_p.at_s_c ( msg_si, limit_n.i ) ); limit_n.i++;
	}

	// The insert's result is ignored, so a failed log write is silent; the message goes in as an
	// N-prefixed literal through sql_nchar_s.
	sql_n.sql_dbo_zzzz1 ( "INSERT INTO " + sql_n.m_real_dbo_zzzzzz_s ( ) + "_I_ERROR_TABLE(" + z_insert_name_s ( ) + ",SYSTEM_TIME,SYSTEM_JOB,SYSTEM_COMPUTER,SYSTEM_ERROR) VALUES(" + z_insert_value_s ( ) + "," + db_n.now17_s + "," + sql_char_s ( z_p.job_s ) + "," + sql_char_s ( z_p.computer_s ) + "," + sql_nchar_s ( z_p.substring3_s ( msg_si, 0, limit_n.i ) ) + ")" );
}
// -------------
public bool option_b ( string s2_si )
{
	ii_read_l		read_n = new ii_read_l( z_p );
	string [ ]		sx_ss_a;

	// exe_option_s is recorded before the file is read, so it is kept even when the file fails.
	z_p.exe_option_s = z_p.exe_param_s + " " + s2_si;

	if ( false == read_n.open_b( z_p.bin_path_s + s2_si, "" ) ) return false;

	// Only the first line is read; a failed read returns false without setting err_s.
	if ( 0 != read_n.read() )
	{
		read_n.read_close_v(); return false;
	}
	read_n.read_close_v();

	sx_ss_a = z_p.split_sx( read_n.read_data_s, '\t' );

	// Exactly 11 tab-separated fields are required. Field 3 goes through set_db_soft_v, the three
	// password fields are kept untrimmed, and field 10 must pass pwd32check_b, or err_s names the
	// file.
	if ( 11 == z_p.count_sx_i( sx_ss_a ) )
	{
		z_p.lang_system_s		= z_p.trim_s( sx_ss_a [ 0 ] );
		z_p.server_name_s		= z_p.trim_s( sx_ss_a [ 1 ] );
		z_p.system_s			= z_p.trim_s( sx_ss_a [ 2 ] );
		set_db_soft_v(          z_p.trim_s( sx_ss_a [ 3 ] ) );
		z_p.setup_s				= z_p.trim_s( sx_ss_a [ 4 ] );
		z_p.instance_s			= z_p.trim_s( sx_ss_a [ 5 ] );
		z_p.system_name_s		= z_p.trim_s( sx_ss_a [ 6 ] );
		z_p.password_real_s		= sx_ss_a [ 7 ];
		z_p.password_test_s		= sx_ss_a [ 8 ];
		z_p.password_link_s		= sx_ss_a [ 9 ];

		// 8Type check
		if ( z_p.password_n.pwd32check_b( sx_ss_a [ 10 ] ) ) return true;
	}
	z_p.err_s = z_p.bin_path_s + s2_si + " Error";
	return false;
}
// java class file name
public void java_exe_name_v ( ) { }
// process
// プロセス
public int process_i ( string s1_si, string s2_si, string test_si )
{
	// On 'U' the program runs under mono with the program path as its first argument; elsewhere it
	// runs directly. When person_security_s is set, the person arguments and a pass value are
	// added; the pass is pass_menu_s on six characters from index 8 of the formatted current
	// date-time, plus s1_si.
	return z_p.process ( ( 'U' == z_p.os_c ) ? "mono" : z_p.exe_name_s, ( ( 'U' == z_p.os_c ) ? z_p.exe_name_s + " " : "" ) + z_p.lang_s + " " + z_p.exe_option_s + " " + s1_si + " " + test_si + " " + z_p.DUMMY_S + ( z_p.e2s_b( z_p.person_security_s, "" ) ? "" : "ZZZZZZ_ARG_PERSON=" + z_p.arg_set_s ( z_p.person_s ) + " ZZZZZZ_ARG_PERMISSION=" + z_p.arg_set_s ( z_p.person_permission_s ) + " ZZZZZZ_ARG_PERSON_NAME=" + z_p.arg_set_s ( z_p.person_name_s ) + " ZZZZZZ_ARG_SECURITY=" + z_p.person_security_s + " ZZZZZZ_ARG_PASS=" + z_p.arg_set_s ( pass_menu_s ( z_p.person_security_s, z_p.substring3_s( z_p.date_time_s ( z_p.date_time_now_s ( ), 0 ), 8, 6 ) ) + s1_si ) + " " ) + s2_si, "", false );
}
// ------------
public string pass_menu_s ( string i1_s, string i2_s )
{
	// The inner pwd15_s mixes computer, system, person, pass_date_s and i2_s, and its result feeds
	// the outer call with person permission plus i1_s and setup_s.
	return z_p.password_n.pwd15_s( z_p.person_permission_s + i1_s, z_p.setup_s, z_p.password_n.pwd15_s( z_p.computer_s, z_p.system_s, z_p.person_s + pass_date_s + i2_s ) );
}
// -------------
public void set_db_soft_v ( string db_soft_si )
{
	z_p.db_soft_s = db_soft_si;

	// An empty name gives 'M', a name starting with "MYSQL" or "MRDB" gives 'L', "SYMF" gives 'F',
	// and any other name its first character, so "Q9" gives 'Q'.
	z_p.db_c = ( 0 == z_p.length ( z_p.db_soft_s) ) ? 'M' : z_p.starts_with_b( z_p.db_soft_s, "MYSQL" ) || z_p.starts_with_b( z_p.db_soft_s, "MRDB" ) ? 'L' : z_p.starts_with_b ( z_p.db_soft_s, "SYMF" ) ? 'F' : z_p.at_s_c ( z_p.db_soft_s, 0 );

	// set_db_v then passes the new db_c to db_n and calls sql_close_v with z_p.COMMIT.
	set_db_v();
}
// ---------
public void set_db_v()
{
	db_n.set_b ( z_p.db_c, z_p.system_s, z_p.db_soft_s );
	sql_n.sql_close_v ( z_p.COMMIT, 0 );
}
// ---------
public string sql_nchar_s ( string s_si )
{
	// db_n.n_s goes in front of the quoted literal.
	return db_n.n_s + sql_char_s( s_si );
}
// ---------
public string sql_string_s ( string s_si )
{
	// ADO.NET,ORACLE,POSTGRESQL
	if ( false == z_p.e2s_b ( z_p.db_soft_s, "P90" ) && false == z_p.starts_with_b ( z_p.db_soft_s, "P8" ) && 'L' != z_p.db_c )
	{
		// Single quotes are doubled for every database; backslashes are doubled too when db_soft_s
		// is "P90", starts with "P8", or db_c is 'L'. "a'b\c" gives "a''b\c" here and "a''b\\c" in
		// the other branch.
		return z_p.replace_s_s( s_si, "'", "''" );
	}
	else
	{
		return z_p.replace_s_s ( z_p.replace_s_s ( s_si, "'", "''" ), "\\", "\\\\" );
	}
}
// ------------------
public string sql_data_s ( ii_data_l data_ni, string s_si )
{
	int			i;
	string		left_s = "'";
	string		right_s = data_ni.data_s;

	// INDEX SEARCH
	// Only when it is directly searched from the array INDEX SEARCH by '%'
	// インデックス検索
	// 配列インデックス検索'%'で直接検索する場合のみ
	if ( z_p.e2s_b( s_si, "" ) && z_p.e4s_b( data_ni.type1_s, "+", "-", "F" ) )
	{
		// A number without a LIKE mode is unquoted. Empty data, or data made only of '0', '+', '-'
		// and '.', becomes 0: "-0.00" and "+" both give 0.
		left_s = "";
		if ( z_p.e2s_b( data_ni.data_s, "" ) ) right_s = "0"; // NUMBER ERROR PREVENTION 数値エラー防止

		// BLANK DATA TO 0
		// BLANKデータを0に変える
		for ( i = 0 ; i < z_p.length ( right_s ) ; i++ )
		{
			if ( '0' != z_p.at_s_c ( right_s, i )
			&&   '+' != z_p.at_s_c ( right_s, i )
			&&   '-' != z_p.at_s_c ( right_s, i )
			&&   '.' != z_p.at_s_c ( right_s, i )
			) break;
		}
		if ( i == z_p.length ( right_s ) ) right_s = "0";
	} else if ( z_p.e2s_b ( data_ni.type1_s, "E" ) )
	{
		// Type "E" data is formatted by date_time_edit_s with mode 2 and quoted.
		right_s = z_p.date_time_edit_s ( right_s, 2 );
		left_s = "'";
	}
	else if ( z_p.e2s_b( s_si, "" ) && z_p.e2s_b( data_ni.data_s, "" ) )
	{
		// BLANK DATA TO ' '
		// SPACE DATA TO ' '
		//  ＢＬＡＮＫ←→スペース
		right_s = " ";
	}
	else
	{
		// Fom QUOTE & BACK SLASH
		right_s = sql_string_s( right_s );
	}

	return ( ( false == z_p.e2s_b ( left_s, "'" ) || z_p.e2s_b ( sql_nchar_s ( data_ni ), "" ) ) ? "" : db_n.n_s ) + left_s + ( z_p.e3s_b ( s_si, "I", "E" ) ? "%" : "" ) + right_s + ( z_p.e3s_b ( s_si, "L", "I" ) ? "%" : "" ) + left_s;
}
// ------------
public string sql_nchar_s ( ii_data_l data_ni )
{
	// An item counts as N type when the first character of type1_s is in TYPE1_NCHAR_S or type2_c
	// is in TYPE2_NCHAR_S.
	if (
		-1 != z_p.index2c_i ( z_p.TYPE1_NCHAR_S, z_p.at_s_c ( data_ni.type1_s, 0 ) ) ||
		-1 != z_p.index2c_i ( z_p.TYPE2_NCHAR_S, data_ni.type2_c ) )
	{
		return db_n.n_s;
	}

	return "";
}
// -------------------
public string sql_permission_s ( )
{
	try
	{
	// If reading program_p throws, for example because it is null, "ZZZZ" is returned instead.
	return program_p.sql_permission_s;
	} catch( Exception )
	{
		return "ZZZZ";
	}
}
// -----------
public void trace_v ( int sw_ii, string s_si )
{
	// Nothing is written when sw_cgi is nonzero; otherwise a line is written when sw_trace_s is
	// "1" or sw_ii is 1.
	if ( 0 == z_p.sw_cgi )
	{
		if ( z_p.e2s_b ( z_p.sw_trace_s, "1" ) || 1 == sw_ii )
		{
			z_p.write_b ( z_p.get_tmp_path_s( z_p.dir_s ) + z_p.trace_file_s, z_p.trace_add_s, "UTF-8,W", s_si );
			// The first write uses the current trace_add_s, and later writes use "ADD" and append.
			z_p.trace_add_s = "ADD";
		}
	}
}
// -----------------
// Count the use of a job per month, computer and person
public int use_job ( int sw_ii )
{
	string table_s = sql_n.m_real_dbo_zzzzzz_s ( ) + "_I_USE_TABLE";
	string where_s;

	// Also resident in window
	// ウィンドウ常駐も
	if ( 0 == sw_ii && 0 == sw_use_job ) return 0; sw_use_job = 0;

	// TEST mode counts nothing.
	if ( z_p.e2s_b ( z_p.test_s, "TEST" ) ) return 0;

	// An empty person is stored as '?', so anonymous uses share one row per month, job and
	// computer.
	where_s = " WHERE SYSTEM_YEAR_MONTH=" + db_n.sql_yyyymm_s + " AND SYSTEM_JOB=" + sql_char_s( z_p.job_s ) + " AND SYSTEM_COMPUTER=" + sql_char_s( z_p.computer_s ) + " AND SYSTEM_PERSON='" + ( z_p.e2s_b( z_p.person_s, "" ) ? "?" : sql_string_s( z_p.person_s ) ) + "'";

	// add
	if ( 0 != sql_n.sql_dbo_zzzz1 ( "INSERT " + ( 'L' == z_p.db_c ? "IGNORE " : "" ) + "INTO  " + table_s + "(Z_ADD,SYSTEM_YEAR_MONTH,SYSTEM_JOB,SYSTEM_COMPUTER,SYSTEM_PERSON,SYSTEM_USE)SELECT " + db_n.now17_s + "," + db_n.sql_yyyymm_s + "," + sql_char_s ( z_p.job_s ) + "," + sql_char_s ( z_p.computer_s ) + ",'" + ( z_p.e2s_b ( z_p.person_s, "" ) ? "?" : sql_string_s ( z_p.person_s ) ) + "',0 " + z_p.replace_s_s ( db_n.from_dual_s, "*", z_p.system_s + z_p.substring3_s ( z_p.real_test_s, 0, 1 ) ) + ( 'L' == z_p.db_c ? "" : " WHERE NOT EXISTS(SELECT SYSTEM_YEAR_MONTH FROM " + table_s + where_s + ")" ) ) ) return 5;

	// update
	if ( 0 != sql_n.sql_dbo_zzzz1 ( "UPDATE " + table_s + " SET SYSTEM_USE=SYSTEM_USE+1,Z_CANCEL=' '" + where_s ) ) return 5;

	return 0;
}
// -------------
public string z_create_s ( )
{
	// Column definitions for the audit columns: Z_CANCEL, Z_CHANGE and Z_ADD as CHAR(17) with
	// _PERSON CHAR(8), then Z_LAST_COMPUTER CHAR(15) and Z_LAST_JOB CHAR(10), each DEFAULT ' ' NOT
	// NULL.
	return z_create_s ( "CANCEL" ) + "," + z_create_s ( "CHANGE" ) + "," + z_create_s ( "ADD" ) + ",Z_LAST_COMPUTER" + z_char_s ( "15" ) + ",Z_LAST_JOB" + z_char_s ( "10" );
}
// ---------
private string z_char_s ( string s_si )
{
	return " CHAR(" + s_si + ") DEFAULT ' ' NOT NULL";
}
// ------------
public string z_insert_name_s ( )
{
	// Z_ADD, Z_ADD_PERSON, Z_LAST_COMPUTER, Z_LAST_JOB, in the same order as the four values from
	// z_insert_value_s.
	return z_z_s ( "ADD", "" ) + "," + z_last_s ( "" );
}
// --------------
public string z_insert_value_s ( )
{
	return db_n.now17_s + "," + sql_char_s ( z_p.person_s ) + "," + sql_char_s ( z_p.computer_s ) + "," + sql_char_s ( z_p.job_s );
}
// --------------
// update ADD_CHANGE
public string z_update_s ( string s_si, string head_si, string out_alias_si )
{
	int			mode_i = 0;		// 0=new 1=ADD_CHANGE1 2=ADD_CHANGE2 3=ADD_CHANGE
	string		equal_s = "=";
	string		z_s;

	// Mode 0 for a plain name, 1 for ADD_CHANGE1, 2 for ADD_CHANGE2, 3 for any other ADD_CHANGE
	// name; the exact names are tested first because they also start with ADD_CHANGE.
	if ( z_p.e2s_b ( s_si, "ADD_CHANGE1" ) ) { mode_i = 1; equal_s = ""; } else if ( z_p.e2s_b ( s_si, "ADD_CHANGE2" ) ) { mode_i = 2; equal_s = ""; } else if ( z_p.starts_with_b( s_si, "ADD_CHANGE" ) ) { mode_i = 3; }

	if ( 0 == mode_i )
	{
		// "CHANGE" gives Z_CHANGE=now and Z_CHANGE_PERSON=person; "ADD" also blanks Z_CHANGE and
		// Z_CANCEL.
		z_s = out_alias_si + "Z_" + s_si + "=" + db_n.now17_s + "," + out_alias_si + "Z_" + s_si + "_PERSON=" + sql_char_s ( z_p.person_s ) + ( ( z_p.e2s_b ( s_si, "ADD" ) ) ? "," + out_alias_si + "Z_CHANGE=CAST(' ' AS CHAR(17))," + out_alias_si + "Z_CANCEL=CAST(' ' AS CHAR(17))" : "" );
	} else
	{
		// Mode 3 assigns through CASE on head_si Z_CANCEL: a row whose Z_CANCEL is blank keeps its
		// Z_ADD and gets a new Z_CHANGE, any other row gets a new Z_ADD and keeps its Z_CHANGE,
		// and Z_CANCEL is blanked. Mode 1 emits only the column names and mode 2 only the values,
		// in the same order.
		z_s = ( 2 == mode_i ? "" : out_alias_si + "Z_ADD" ) + equal_s + ( 1 == mode_i ? "" : "CASE WHEN " + head_si + "Z_CANCEL=' ' THEN " + head_si + "Z_ADD ELSE " + db_n.now17_s + " END" ) +
		"," + ( 2 == mode_i ? "" : out_alias_si + "Z_ADD_PERSON" ) + equal_s + ( 1 == mode_i ? "" : "CASE WHEN " + head_si + "Z_CANCEL=' ' THEN " + head_si + "Z_ADD_PERSON ELSE " + sql_char_s ( z_p.person_s ) + " END" ) +
		"," + ( 2 == mode_i ? "" : out_alias_si + "Z_CHANGE" ) + equal_s + ( 1 == mode_i ? "" : "CASE WHEN " + head_si + "Z_CANCEL=' ' THEN " + db_n.now17_s + " ELSE " + head_si + "Z_CHANGE END" ) +
		"," + ( 2 == mode_i ? "" : out_alias_si + "Z_CHANGE_PERSON" ) + equal_s + ( 1 == mode_i ? "" : "CASE WHEN " + head_si + "Z_CANCEL=' ' THEN " + sql_char_s ( z_p.person_s ) + " ELSE " + head_si + "Z_CHANGE_PERSON END" ) +
		"," + ( 2 == mode_i ? "" : out_alias_si + "Z_CANCEL" ) + equal_s + ( 1 == mode_i ? "" : "CAST(' ' AS CHAR(17))" );
	}

	// Z_LAST_COMPUTER and Z_LAST_JOB are added in every mode in the same style.
	return z_s + "," + ( 2 == mode_i ? "" : out_alias_si + "Z_LAST_COMPUTER" ) + equal_s + ( 1 == mode_i ? "" : sql_char_s ( z_p.computer_s ) ) +
	"," + ( 2 == mode_i ? "" : out_alias_si + "Z_LAST_JOB" ) + equal_s + ( 1 == mode_i ? "" : sql_char_s ( z_p.job_s ) );
}
// --------
private string z_last_s ( string sep_si )
{
	// sep_si wraps each name, so a quote sep gives "Z_LAST_COMPUTER","Z_LAST_JOB".
	return sep_si + "Z_LAST_COMPUTER" + sep_si + "," + sep_si + "Z_LAST_JOB" + sep_si;
}
// ---------
private string z_z_s ( string s_si, string sep_si )
{
	return sep_si + "Z_" + s_si + sep_si + "," + sep_si + "Z_" + s_si + "_PERSON" + sep_si;
}
// -----------
public string z_all_name_s ( string sep_si )
{
	// Eight names in the same order as z_create_s: the CANCEL, CHANGE and ADD pairs, then the last
	// computer and job.
	return z_z_s ( "CANCEL", sep_si ) + "," + z_z_s ( "CHANGE", sep_si ) + "," + z_z_s ( "ADD", sep_si ) + "," + z_last_s ( sep_si );
}
// ------------
private string z_create_s ( string s_si )
{
	return "Z_" + s_si + " " + z_char_s ( "17" ) + ",Z_" + s_si + "_PERSON" + z_char_s ( "8" );
}
// -------------
public string sql_char_s ( string s_si )
{
	// Empty text becomes ' '; other text is escaped and quoted, so O'K becomes 'O''K'.
	return "'" + ( z_p.e2s_b( s_si, "" ) ? " " : sql_string_s ( s_si ) ) + "'";
}
// ---------------
public string space_cut_s ( string s_i )
{
	int i = 0;

	// Keeps text up to the first space: "AB CD" gives "AB", a leading space gives "", and text
	// without a space is unchanged.
	if ( -1 != ( i = z_p.index2c_i ( s_i, ' ' ) ) )
	{
		return z_p.substring3_s( s_i, 0, i );
	}
	return s_i;
}
// ------------
public string bat_param_s ( )
{
	// Fields are space-separated, with a space at each end.
	return " " + z_p.iv_s + " " + z_p.lang_system_s + " " + z_p.real_test_s + " " + z_p.system_s + " " + work_s ( ) + " ";
}
// ----------
public string work_table_s ( )
{
	return program_p._pmx_s( "_WX", z_p.real_test_s, z_p.inp_out_s, program_p.job_permission_s, program_p.job_part_s ) + work_s ( );
}
// ----------
public string work_s ( )
{
	// With permission "P1", OUT, computer "PC1" and window "03" this gives "P1__OMPC103", so each
	// window gets its own work name.
	return program_p.job_permission_s + "__" + z_p.substring3_s ( z_p.inp_out_s, 0, 1 ) + work_mt_s ( );
}
// ---------
public string work_mt_s ( )
{
	return "M" + z_p.computer_s + window_s;
}
// ---------------
// 1-i the next highest numer
// [1]-[i]の数字
public string random_s ( int i_i )
{
	// A bound of 0 or less is treated as 1, so the result is then always "1".
	if ( i_i <= 0 ) i_i = 1;
	// The generator is created on first use and reused afterwards.
	if ( null == random_n ) random_n = new Random ( );
	// Next(i_i) gives 0 to i_i−1, so the +1 gives 1 to i_i; for 6 that is "1" to "6".
	int num_i = random_n.Next ( i_i ) + 1;
	return z_p.to_i_s( ( 1 > num_i ) ? 1 : ( ( i_i < num_i ) ? i_i : num_i ) );
}
}
