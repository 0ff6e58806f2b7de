using System.IO;
using Xunit;

public class lib_serialport_test
{
	[Fact]
	public void opening_a_missing_port_or_a_bad_setting_fails()
	{
		ii_z_l z = lib_t.z();
		ii_serialport_l p = new ii_serialport_l(z);
		Assert.False(p.open_b(Path.Combine(lib_t.tmp(), "NOPORT"), "/"));
		Assert.NotEqual("", z.err_s);
		Assert.False(p.write_b("X"));
		Assert.Equal("not open serialport", z.err_s);
		Assert.Equal(5, p.read(1));
		Assert.False(p.open_b("/dev/null,9600,BAD", "/"));
		Assert.Equal("(Parity=BAD)(EVEN,MARK,NONE,ODD,SPACE) error", z.err_s);
		Assert.False(p.open_b("/dev/null,9600,NONE,8,THREE", "/"));
		Assert.Equal("(StopBits=THREE)(NONE,ONE,ONEPOINTFIVE,TWO) Error", z.err_s);
	}
}
