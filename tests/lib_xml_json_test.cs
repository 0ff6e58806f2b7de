using Xunit;

public class lib_xml_json_test
{
	ii_z_l z = lib_t.z();

	ii_xml_json_l parser(string text, int json, params string[] names)
	{
		ii_xml_json_l x = new ii_xml_json_l(z, text, json);
		foreach (string s in names) x.xml_json_data_v(s);
		return x;
	}

	[Fact]
	public void json_gives_each_record_in_turn()
	{
		ii_xml_json_l x = parser("[{\"name\": \"Ta\\\"ro\", \"id\":1, \"url\":\"a\\/b\"},\t{\"NAME\":\"花子\",\"ID\":2}]", 1, "p.name", "p.id");
		Assert.Equal(new[] { "\"NAME\"", "\"ID\"" }, x.s_xml_json_name_a);
		Assert.Equal(new[] { "p.name", "p.id" }, x.s_xml_json_name_org_a);
		Assert.Equal(0, x.xml_json_run());
		Assert.Equal(1, x.xml_json);
		Assert.Equal(new[] { "Ta\"ro", "1" }, x.s_xml_json_data_a);
		Assert.Equal(0, x.xml_json_run());
		Assert.Equal(1, x.xml_json);
		Assert.Equal(new[] { "花子", "2" }, x.s_xml_json_data_a);
		Assert.Equal(0, x.xml_json_run());
		Assert.Equal(0, x.xml_json);
	}

	[Fact]
	public void xml_read_in_two_parts_gives_the_values()
	{
		ii_xml_json_l x = parser("<root><name>Taro &amp; Co</name><memo>x</memo><ag", 0, "ROOT.NAME", "AGE");
		Assert.Equal(0, x.xml_json_run());
		Assert.Equal(2, x.xml_json);
		Assert.Equal(new[] { "Taro & Co", "" }, x.s_xml_json_data_a);
		x.xml_json_continue_v("e>30</age></root>");
		Assert.Equal(0, x.xml_json_run());
		Assert.Equal(1, x.xml_json);
		Assert.Equal(new[] { "Taro & Co", "30" }, x.s_xml_json_data_a);
	}

	[Fact]
	public void xml_attribute_gives_its_value()
	{
		ii_xml_json_l x = parser("<item kind=\"k\" code=\"A1\">x</item>", 0, "ITEM", "ITEM.CODE");
		Assert.Equal(0, x.xml_json_run());
		Assert.Equal(new[] { "x", "A1" }, x.s_xml_json_data_a);
	}

	[Fact]
	public void malformed_xml_is_an_error()
	{
		ii_xml_json_l x = parser("<name>Taro</nam>", 0, "NAME");
		Assert.Equal(1, x.xml_json_run());
		Assert.Equal("not e <name>!=</nam>", z.err_s);
	}
}
