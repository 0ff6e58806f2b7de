/// <summary>
/// Lists one directory's files or subdirectories and steps through them like a cursor. open_b fills
/// dir_file_sx and sets sw. Each next_b call then publishes one entry's name, with the directory
/// prefix removed, in dir_file_s and its write time in last_write_time_s. next_b closes the listing
/// itself once it runs out, and open_b closes any earlier listing first, so callers loop on next_b
/// until it returns false.
/// </summary>
public class ii_dir_l
{
   ii_z_l dir_z_p;
/// <summary>
/// Nonzero only between a successful open_b and the next close_v, and next_b returns false while it
/// is zero.
/// </summary>
int sw = 0;
int cnt = 0;
/// <summary>
/// Length of the directory path including its trailing separator, which next_b uses as the cut
/// point to strip the prefix from each full path.
/// </summary>
int dir = 0;
char dir_file_c = '\0';
string[] dir_file_sx;

// property
public string dir_file_s = "";
public string last_write_time_s = "";

public ii_dir_l(ii_z_l z_ni)				// class-new
    {
        dir_z_p = z_ni;
    }
  public bool next_b()			//	dir-file-next
    {
        // Ends the walk when nothing is open or cnt has passed the last entry, and resets state,
        // so a new open_b is needed before more entries.
        if ( sw == 0 || cnt >= dir_z_p.count_sx_i( dir_file_sx )) {
            this.close_v();
            return false;
        }
        dir_file_s = dir_z_p.substring2_s( dir_file_sx[cnt], dir );
        last_write_time_s = dir_z_p.date_time_s( System.IO.Directory.GetLastWriteTime(dir_file_sx[cnt]), 0 );
	    cnt++;
        return true;
    }
    public bool open_b( string dir_si, char dir_file_ci )				//	dir-file-open
    {
        dir_file_c = dir_file_ci;
	    this.close_v();
        // Appends dir_s when the path is empty or does not already end with its first character,
        // so dir includes the separator and an empty path becomes the separator alone.
        if( dir_z_p.length( dir_si ) == 0 || dir_z_p.at_s_c( dir_z_p.dir_s, 0 ) != dir_z_p.at_s_c( dir_si, dir_z_p.length( dir_si ) - 1 ) ) {
	        dir_si += dir_z_p.dir_s;
        }
        dir = dir_z_p.length( dir_si );
        try {
            // Only 'F' lists files, and any other character lists subdirectories.
            if( 'F' == dir_file_c )  {
  	            dir_file_sx = System.IO.Directory.GetFiles( dir_si, "*" );
            }else {
  	            dir_file_sx = System.IO.Directory.GetDirectories( dir_si, "*" );
            }
        } catch( System.Exception e ) {
            // close_v has already run, so sw stays 0 and next_b returns false after a failed open.
            dir_z_p.err_s = dir_z_p.message_s( e );
  	        return false;
        }
	    sw = 1;
        return true;
    }
    public void close_v()				//	dir-close
    {
	    if( sw != 0 ) {
	        cnt = 0;
            sw = 0;
	        dir = 0;
	        dir_file_sx.Initialize();
	        dir_file_s = "";
	        last_write_time_s = "";
	    }
    }
}
