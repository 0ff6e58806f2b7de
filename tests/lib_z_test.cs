using Xunit;

public class lib_z_test
{
	[Theory]
	[InlineData("20240115", 0, "20240115")]
	[InlineData("20240230", 0, "20240229")]
	[InlineData("20230230", 0, "20230228")]
	[InlineData("19000229", 0, "19000228")]
	[InlineData("20000229", 0, "20000229")]
	[InlineData("20241315", 0, "20241215")]
	[InlineData("20240431", 0, "20240430")]
	[InlineData("20240139", 0, "20240131")]
	[InlineData("20240500", 0, "20240501")]
	[InlineData("abc", 0, "00010101")]
	[InlineData("abc", 1, "17530101")]
	[InlineData("16001231", 1, "17531231")]
	public void date_good_s_makes_a_date_good(string s, int sw, string good)
	{
		Assert.Equal(good, lib_t.z().date_good_s(s, sw));
	}

	[Theory]
	[InlineData("1234567", "1,234,567")]
	[InlineData("123456", "123,456")]
	[InlineData("-1234.567", "-1,234.567")]
	[InlineData("-123", "-123")]
	[InlineData("", "")]
	public void comma_s_puts_commas_every_three_digits(string s, string r)
	{
		Assert.Equal(r, lib_t.z().comma_s(s));
	}

	[Theory]
	[InlineData("-1234.5", '-', "-1234.5", true, "")]
	[InlineData("", '+', "0", true, "")]
	[InlineData("12x", '-', "9", false, "not numeric \"12x\"")]
	[InlineData("-5", '+', "9", false, "not plus \"-5\"")]
	public void to_decimal_d_gives_the_number_or_the_default(string s, char type, string d, bool good, string err)
	{
		ii_z_l z = lib_t.z();
		Assert.Equal(decimal.Parse(d, System.Globalization.CultureInfo.InvariantCulture), z.to_decimal_d(s, type, 9m, 1));
		Assert.Equal(good, z.return_b);
		Assert.Equal(err, z.err_s);
	}

	[Fact]
	public void split_encode_and_the_one_argument_start_give_what_they_say()
	{
		ii_z_l z = lib_t.z();
		System.Collections.Generic.List<string> a = new System.Collections.Generic.List<string> { "old" };
		z.split_s_v(a, "DB.SCHEMA.TABLE", '.');
		Assert.Equal(new[] { "DB", "SCHEMA", "TABLE" }, a);
		Assert.Equal(new byte[] { 0x82, 0xA0 }, z.to_encode_yx("あ", "SHIFT_JIS"));
		ii_z_l z1 = new ii_z_l("ICHART");
		z1.prog_s_n.s = "A;B";
		Assert.True(z1.prog_skip_b(";"));
		Assert.Equal(2, z1.prog_n.i);
	}
}
