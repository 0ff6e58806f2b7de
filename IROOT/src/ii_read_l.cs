/*
 * Reads a text file line by line through a shared ii_z_l helper, which supplies the encoding
 * lookup, the string tests and the error slot err_s. Callers call open_b first, then call read
 * repeatedly until it returns 1; read_data_s holds the latest line. Every failure writes a message
 * into err_s and closes both streams, so the object can be opened again.
 */
using System;
using System.IO;
using System.Text;

public class ii_read_l
{
	public string read_file_s = "", read_data_s = "", read_name_s = "";

	private ii_z_l read_z_p;
	private FileStream read_FileStream_n = null;
	private StreamReader StreamReader_n = null;

	public ii_read_l(ii_z_l z_ni) {
		read_z_p = z_ni;
	}

	/// <summary>
	/// Returns 0 with a line in read_data_s, 1 at end of file with read_data_s set to empty, or 5
	/// on error.
	/// </summary>
	public int read() {
		if (null == read_FileStream_n) {
			read_z_p.err_s = "not open read";
			return 5;
		}

		try {
			// Lines made of the single character 0x1A are skipped, so the loop reads on past them.
			do {
				read_data_s = StreamReader_n.ReadLine();
				if (null == read_data_s) {
					read_data_s = "";
					return 1;
				}
			
			} while (1==read_z_p.length(read_data_s) && 0x1A==read_z_p.at_s_c(read_data_s,0));
		} catch (Exception excep_l) {
			read_z_p.err_s = read_z_p.message_s(excep_l);
			read_close_v();
			return 5;
		}

		return 0;
	}

	public bool open_b(string file_si, string encoding_si) {
		if (null != read_FileStream_n) {
			read_z_p.err_s = "already open read";
			return false;
		}

		read_file_s = file_si;
		
		try {
			Encoding encoding_l = read_z_p.encoding_n(encoding_si);
			if (null == encoding_l) {
				return false;
			}
		
			read_FileStream_n = File.Open(read_file_s,FileMode.Open,FileAccess.Read,FileShare.ReadWrite);

			// An empty encoding name, or "/" when os_c is not 'W', takes the StreamReader default
			// instead of encoding_l.
			if (read_z_p.e2s_b(encoding_si,"") || (read_z_p.e2s_b(encoding_si,"/") && 'W' != read_z_p.os_c)) {
				// UTF-8の場合BOMを取り除く
				StreamReader_n = new StreamReader(read_FileStream_n);
			}
			else {
				StreamReader_n = new StreamReader(read_FileStream_n,encoding_l);
			}
		}
		catch (Exception exception_l) {
			read_z_p.err_s = read_z_p.message_s(exception_l);
			read_close_v();
			return false;
		}

		return true;
	}

	/// <summary>
	/// Closes the reader and then the stream, ignoring errors from either, and nulls both so that
	/// open_b's already-open check passes next time.
	/// </summary>
	public void read_close_v() {
		try {
			if (null != StreamReader_n) StreamReader_n.Close();
		} catch (Exception) {}
			
		try {
			if (null != read_FileStream_n) read_FileStream_n.Close();
		} catch (Exception) {}

		StreamReader_n = null;
		read_FileStream_n = null;
	}
}
