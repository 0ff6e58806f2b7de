/*
 * Writes text records to a file, appending LF or CRLF to each one. open_b must succeed before
 * write_b; it picks the create or append mode, the encoding and the line ending, and opens the
 * file write-only while still letting others read it. Errors are reported through err_s on the
 * shared ii_z_l object. write_close_v releases both streams so that open_b can run again.
 */
using System;
using System.IO;

public class ii_write_l {
    private string record_end_s = "";
    private readonly string LINUX_RECORD_END_S = "\n";
    private readonly string WINDOWS_RECORD_END_S = "\r\n";
    private ii_z_l write_z_p;
	private System.IO.FileStream write_FileStream_n = null;
    private System.IO.StreamWriter StreamWriter_n = null;
    public string write_file_s = "";
    public string write_name_s = "";
    public ii_write_l(ii_z_l z_ni) {
        write_z_p = z_ni;
    }
    public bool write_b(string data_si) {
        if (write_FileStream_n == null) {
            write_z_p.err_s = "not open write";
            return false;
        }
        try {
            // If the write fails, the file is closed, so later writes fail until open_b runs
            // again.
            StreamWriter_n.Write(data_si + record_end_s);
        } catch (Exception e) {
            write_z_p.err_s = write_z_p.message_s(e);
            write_close_v();
            return false;
        }
        return true;
    }
    public bool open_b(string file_si, string append_si, string encoding_si) {
        string joho_s = "";
        // A value like "X,u" splits into the encoding "X" and the line-end code "U".
        string[] encodings_sx = write_z_p.split_sx(encoding_si, ',');
        if (1 < write_z_p.count_sx_i(encodings_sx)) {
            encoding_si = write_z_p.trim_s(encodings_sx[0]);
            joho_s = write_z_p.upper_s(write_z_p.trim_s(encodings_sx[1]));
        }
        if (write_FileStream_n != null) {
            write_z_p.err_s = "already open write";
            return false;
        }
        // LF is used for code "U", or for an empty code when os_c is not 'W'; CRLF is used
        // otherwise.
        record_end_s = (write_z_p.e2s_b(joho_s, "") && ('W' != write_z_p.os_c)) || write_z_p.e2s_b(joho_s, "U") ? LINUX_RECORD_END_S : WINDOWS_RECORD_END_S;
        write_file_s = file_si;
        // Anything other than ADD or OT uses CreateNew, so open_b returns false if the file
        // already exists.
        FileMode filemode_n = write_z_p.e2s_b(append_si, "ADD") ? FileMode.Append
            : write_z_p.e2s_b(append_si, "OT") ? FileMode.Create
                : FileMode.CreateNew;
        
        System.Text.Encoding encoding_n = write_z_p.encoding_n(encoding_si);
        if (encoding_n == null) {
            write_z_p.err_s = "Bad Encoding(" + encoding_si + ")";
            return false;
        }
        try {
            write_FileStream_n = System.IO.File.Open(write_file_s, filemode_n, System.IO.FileAccess.Write, System.IO.FileShare.Read);
            // An empty name, or "/" when os_c is not 'W', keeps the StreamWriter default of UTF-8
            // without a byte order mark.
            if (write_z_p.e2s_b(encoding_si, "") || (write_z_p.e2s_b(encoding_si, "/") && ('W' != write_z_p.os_c))) {
                // UTF8
                StreamWriter_n = new System.IO.StreamWriter(write_FileStream_n);
            } else {
                StreamWriter_n = new System.IO.StreamWriter(write_FileStream_n, encoding_n);
            }
        } catch (Exception e) {
            write_z_p.err_s = write_z_p.message_s(e);
            write_close_v();
            return false;
        }
        return true;
    }
    /// <summary>
    /// The writer closes first so its buffered text reaches the stream; errors are ignored, and
    /// nulling both fields lets open_b run again.
    /// </summary>
    public void write_close_v() {
        try {
            if (StreamWriter_n != null)
                StreamWriter_n.Close();
        } catch (Exception) { }
        try {
            if (write_FileStream_n != null) write_FileStream_n.Close();
        } catch (Exception) { }
        StreamWriter_n = null;
        write_FileStream_n = null;
    }
}
