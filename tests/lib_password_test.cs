using Xunit;

public class lib_password_test
{
	static ii_z_l z()
	{
		ii_z_l z = lib_t.z();
		z.system_s = "SYS"; z.setup_s = "SETUP1"; z.server_name_s = "SERVER1"; z.computer_s = "SERVER1";
		return z;
	}

	[Theory]
	[InlineData("_PASSWORD_REAL")]
	[InlineData("_PASSWORD_TEST")]
	[InlineData("_PASSWORD_LINK")]
	public void pwddb_in_then_out_gives_the_plain_text_back(string kind)
	{
		ii_z_l p = z();
		string s = p.password_n.pwddb_s("Db pass#9", kind, "IN");
		Assert.Equal(15, s.Length);
		Assert.NotEqual("Db pass#9      ", s);
		Assert.Equal("Db pass#9", p.password_n.pwddb_s(s, kind, "OUT"));
		Assert.NotEqual(s, p.password_n.pwddb_s("Db pass#9", kind == "_PASSWORD_REAL" ? "_PASSWORD_TEST" : "_PASSWORD_REAL", "IN"));
	}

	// Integer arithmetic only: the keys are the same on every platform, and stored keys must keep matching.
	[Fact]
	public void pwd_s_and_pwd15_give_the_same_key_as_always()
	{
		ii_password_l p = z().password_n;
		Assert.Equal("k9*r13,;/x$h#vJa", p.pwd_s("SECRET", "SETUP1", "PERSON1"));
		Assert.Equal("~[AUP\"U_7o~n=RG", p.pwd15_s("ADMIN1", "SETUP1", p.pwd15_s("SERVER1", "SYS", "PERSON1202401012")));
		Assert.Equal("-f}$V~%W 7z;lO!", p.pwd15_setup_s("X"));
		Assert.Equal("Agpos@4JntnnR0T", p.pwd15_server_name_s("X"));
	}
}
