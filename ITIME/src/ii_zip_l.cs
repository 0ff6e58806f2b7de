/*
 * Extracts a .zip archive into a directory at the same path minus the extension, or packs a
 * directory into path plus ".zip", deleting any existing target first. zip picks the direction by
 * whether the lowered name ends in ".zip"; both paths return 0 on success or 1 with the helper's
 * err_s set.
 */
using System;
using System.IO;
using System.Runtime;
using System.IO.Compression;


public class ii_zip_l
{

    int zip_rc;
    string name_s;
    ii_z_l z_p;

    public ii_zip_l(ii_z_l z_ni)
    {
        z_p = z_ni;
    }

    public int zip(string name_si)
    {
        zip_rc = 0;
        name_s = name_si;

if (z_p.ends_with_b(z_p.lower_s(name_s), ".zip")) {
return zip_to_dir();
};
return dir_to_zip();
    }

int zip_to_dir () {
string s0_s;

// Drops the last four characters, so "data.ZIP" gives "data".
s0_s = z_p.substring3_s(name_s, 0, z_p.length(name_s) - 4);

try {
if (!File.Exists(name_s)) {
z_p.err_s = "not file (" + name_s + ")";
return 1;
};
if (Directory.Exists(s0_s)) {
Directory.Delete(s0_s, true);
};
ZipFile.ExtractToDirectory(name_s, s0_s);
return 0;
} catch (System.Exception rt_e) {
z_p.err_s = z_p.message_s(rt_e);
zip_rc = 1;
}
return zip_rc;
}

int dir_to_zip () {
string s0_z_file_s;

s0_z_file_s = name_s + ".zip";
try {
if (!Directory.Exists(name_s)) {
z_p.err_s = "not directory (" + name_s + ")";
return 1;
};
if (File.Exists(s0_z_file_s)) {
File.Delete(s0_z_file_s);
};
ZipFile.CreateFromDirectory(name_s, s0_z_file_s);
return 0;
} catch (System.Exception rt_e1) {
z_p.err_s = z_p.message_s(rt_e1);
zip_rc = 1;
}
return zip_rc;
}

}
