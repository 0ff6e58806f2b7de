using System;
using System.IO;
using Xunit;

public class lib_read_write_test
{
	[Theory]
	[InlineData("UTF-8,W", "UTF-8", "EFBBBF E697A5E69CAC 0D0A 1A 0D0A 61 0D0A")]
	[InlineData("", "", "E697A5E69CAC 0A 1A 0A 61 0A")]
	[InlineData("/", "/", "E697A5E69CAC 0A 1A 0A 61 0A")]
	[InlineData("SHIFT_JIS,W", "SHIFT_JIS", "93FA967B 0D0A 1A 0D0A 61 0D0A")]
	[InlineData("sjis , u", "SJIS", "93FA967B 0A 1A 0A 61 0A")]
	public void writes_and_reads_a_file_in_its_encoding_and_record_end(string write_encoding, string read_encoding, string bytes)
	{
		ii_z_l z = lib_t.z();
		string file = Path.Combine(lib_t.tmp(), "A.TXT");
		ii_write_l w = new ii_write_l(z);
		Assert.True(w.open_b(file, "OT", write_encoding), z.err_s);
		Assert.True(w.write_b("日本") && w.write_b("\x1A") && w.write_b("a"));
		w.write_close_v();
		Assert.Equal(bytes.Replace(" ", ""), BitConverter.ToString(File.ReadAllBytes(file)).Replace("-", ""));
		ii_read_l r = new ii_read_l(z);
		Assert.True(r.open_b(file, read_encoding), z.err_s);
		Assert.Equal(0, r.read());
		Assert.Equal("日本", r.read_data_s);
		Assert.Equal(0, r.read());
		Assert.Equal("a", r.read_data_s);
		Assert.Equal(1, r.read());
		r.read_close_v();
	}

	[Fact]
	public void ot_replaces_add_appends_and_neither_needs_a_new_file()
	{
		ii_z_l z = lib_t.z();
		string file = Path.Combine(lib_t.tmp(), "A.TXT");
		ii_write_l w = new ii_write_l(z);
		Assert.True(w.open_b(file, "", "") && w.write_b("1"));
		w.write_close_v();
		Assert.False(w.open_b(file, "", ""));
		Assert.True(w.open_b(file, "OT", "") && w.write_b("2"));
		w.write_close_v();
		Assert.True(w.open_b(file, "ADD", "") && w.write_b("3"));
		w.write_close_v();
		Assert.Equal("2\n3\n", File.ReadAllText(file));
		Assert.False(w.write_b("4"));
		Assert.Equal("not open write", z.err_s);
		Assert.False(w.open_b(file, "ADD", "NO-SUCH-CODE"));
		ii_read_l r = new ii_read_l(z);
		Assert.False(r.open_b(file + ".NONE", ""));
		Assert.Equal(5, r.read());
		Assert.Equal("not open read", z.err_s);
	}
}
