using System.IO;
using Xunit;

public class lib_zip_test
{
	[Fact]
	public void zips_a_folder_and_unzips_it_to_the_same_files()
	{
		ii_z_l z = lib_t.z();
		string dir = Path.Combine(lib_t.tmp(), "DATA");
		Directory.CreateDirectory(Path.Combine(dir, "SUB"));
		File.WriteAllText(Path.Combine(dir, "A.TXT"), "abc\r\n日本語");
		File.WriteAllBytes(Path.Combine(dir, "SUB", "B.BIN"), new byte[] { 0, 1, 2, 255 });
		Assert.Equal(0, new ii_zip_l(z).zip(dir));
		Assert.True(File.Exists(dir + ".zip"));
		File.Delete(Path.Combine(dir, "A.TXT"));
		File.WriteAllText(Path.Combine(dir, "STALE.TXT"), "x");
		Assert.Equal(0, new ii_zip_l(z).zip(dir + ".zip"));
		Assert.Equal("abc\r\n日本語", File.ReadAllText(Path.Combine(dir, "A.TXT")));
		Assert.Equal(new byte[] { 0, 1, 2, 255 }, File.ReadAllBytes(Path.Combine(dir, "SUB", "B.BIN")));
		Assert.False(File.Exists(Path.Combine(dir, "STALE.TXT")));
	}

	[Fact]
	public void a_missing_folder_or_zip_is_an_error()
	{
		ii_z_l z = lib_t.z();
		string dir = Path.Combine(lib_t.tmp(), "NONE");
		Assert.Equal(1, new ii_zip_l(z).zip(dir));
		Assert.Equal("not directory (" + dir + ")", z.err_s);
		Assert.Equal(1, new ii_zip_l(z).zip(dir + ".zip"));
		Assert.Equal("not file (" + dir + ".zip)", z.err_s);
	}
}
