using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

public class lib_dir_test
{
	static List<string> list(ii_dir_l d)
	{
		List<string> a = new List<string>();
		while (d.next_b()) a.Add(d.dir_file_s + " " + d.last_write_time_s);
		a.Sort(StringComparer.Ordinal);
		return a;
	}

	[Fact]
	public void lists_the_files_or_the_folders_of_a_folder()
	{
		ii_z_l z = lib_t.z();
		string dir = lib_t.tmp();
		Directory.CreateDirectory(Path.Combine(dir, "SUB"));
		File.WriteAllText(Path.Combine(dir, "B.TXT"), "b");
		File.WriteAllText(Path.Combine(dir, "日本.TXT"), "a");
		File.SetLastWriteTime(Path.Combine(dir, "B.TXT"), new DateTime(2023, 4, 5, 6, 7, 8, 9));
		File.SetLastWriteTime(Path.Combine(dir, "日本.TXT"), new DateTime(2024, 1, 2, 3, 4, 5, 6));
		Directory.SetLastWriteTime(Path.Combine(dir, "SUB"), new DateTime(2022, 12, 31, 23, 59, 58, 0));
		ii_dir_l d = new ii_dir_l(z);
		Assert.True(d.open_b(dir, 'F'));
		Assert.Equal(new[] { "B.TXT 20230405060708009", "日本.TXT 20240102030405006" }, list(d));
		Assert.False(d.next_b());
		Assert.True(d.open_b(dir + "/", 'D'));
		Assert.Equal(new[] { "SUB 20221231235958000" }, list(d));
		Assert.False(d.open_b(Path.Combine(dir, "NONE"), 'F'));
		Assert.NotEqual("", z.err_s);
		Assert.False(d.next_b());
	}
}
