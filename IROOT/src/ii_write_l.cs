/*
 * Writes text records to a file, each followed by a line ending chosen when the file is opened,
 * using the shared ii_z_l helper for encodings, string tests and err_s. Callers call open_b, then
 * write_b for each record, then write_close_v. Any failure records a message in err_s and closes
 * both streams, so later writes fail until the file is reopened.
 */
using System;
using System.IO;
using System.Text;

public class ii_write_l
{
	readonly string LINUX_RECORD_END_S = "\n",WINDOWS_RECORD_END_S = "\r\n";

	public string write_file_s = "", write_name_s = "";

	string record_end_s;
	ii_z_l write_z_p;
	FileStream write_FileStream_n = null;
	StreamWriter StreamWriter_n = null;

	public ii_write_l(ii_z_l z_ni) {
		write_z_p = z_ni;
	}

	public bool write_b(string data_si) {
		if (null == write_FileStream_n) {
			write_z_p.err_s = "not open write";
			return false;
		}
		
		try {
			StreamWriter_n.Write(data_si + record_end_s);
		} catch (Exception excep_l) {
			write_z_p.err_s = write_z_p.message_s(excep_l);
			write_close_v();
			return false;
		}

		return true;
	}

	/// <summary>
	/// encoding_si may read "encoding,rec". A rec of U gives \n, any other non-empty rec gives
	/// \r\n, and an empty rec gives \n unless os_c is 'W'; for example, "/,w" yields "/" and \r\n.
	/// </summary>
	public bool open_b(string file_si, string append_si, string encoding_si) {
		string[] s_l = write_z_p.split_sx(encoding_si,',');
		string rec_s = "";

		if (1 < write_z_p.count_sx_i(s_l)) {
			encoding_si = write_z_p.trim_s(s_l[0]);
			rec_s = write_z_p.trim_s(write_z_p.upper_s(s_l[1]));
		}
		
		if (null != write_FileStream_n) {
			write_z_p.err_s = "already open write";
			return false;
		}
		
		record_end_s = write_z_p.e2s_b(rec_s,"") && 'W' != write_z_p.os_c || write_z_p.e2s_b(rec_s,"U")? LINUX_RECORD_END_S:WINDOWS_RECORD_END_S;
		write_file_s = file_si;

		Encoding encoding_l;
		if (null == (encoding_l = write_z_p.encoding_n(encoding_si))) {
				write_z_p.err_s = "Bad Encoding(" + encoding_si + ")";
			return false;
		}

		try {
			// ADD appends and OT overwrites; any other value uses CreateNew, which fails if the
			// file already exists. FileShare.Read lets others read the file while it is being
			// written.
			write_FileStream_n = File.Open(write_file_s,(write_z_p.e2s_b(append_si,"ADD"))? FileMode.Append:((write_z_p.e2s_b(append_si,"OT"))? FileMode.Create:FileMode.CreateNew),FileAccess.Write,FileShare.Read);

			if (write_z_p.e2s_b(encoding_si,"") || (write_z_p.e2s_b(encoding_si,"/") && 'W' != write_z_p.os_c)) {
				// UTF-8の場合BOMを取り除く
				StreamWriter_n = new StreamWriter(write_FileStream_n);
			}
			else {
				StreamWriter_n = new StreamWriter(write_FileStream_n,encoding_l);
			}
		} catch (Exception exception_l) {
			write_z_p.err_s = write_z_p.message_s(exception_l);
			write_close_v();
			return false;
		}

		return true;
	}

	public void write_close_v() {
		try {
			if (null != StreamWriter_n) StreamWriter_n.Close();
		} catch (Exception) {}
			
		try {
			if (null != write_FileStream_n) write_FileStream_n.Close();
		} catch (Exception) {}

		StreamWriter_n = null;
		write_FileStream_n = null;
	}
}
