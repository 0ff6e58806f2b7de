using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

public class lib_serialport_test
{
	// Mono 6.8's SerialPortStream sets the DTR line on every Open (ioctl TIOCMGET), which a pseudo-terminal refuses
	// with ENOTTY ("Inappropriate ioctl for device"): open_b cannot open a socat pty under Mono. Run it on a real port pair.
	[Fact(Skip = "Mono's SerialPort cannot open a pty: TIOCMGET gives ENOTTY")]
	public async Task writes_and_reads_across_a_pseudo_terminal_pair()
	{
		string dir = lib_t.tmp(), a = Path.Combine(dir, "ttyA"), b = Path.Combine(dir, "ttyB");
		Process socat = Process.Start(new ProcessStartInfo("socat", "pty,raw,echo=0,link=" + a + " pty,raw,echo=0,link=" + b) { UseShellExecute = false });
		try {
			for (int i = 0; i < 50 && !(File.Exists(a) && File.Exists(b)); i++) Thread.Sleep(100);
			ii_z_l z = lib_t.z();
			ii_serialport_l pa = new ii_serialport_l(z), pb = new ii_serialport_l(z);
			Assert.True(pa.open_b(a + ",19200,EVEN,7,TWO", "/"), z.err_s);
			Assert.True(pb.open_b(b + ",19200,even,7,two", "UTF-8"), z.err_s);
			Assert.True(pa.write_b("ABC12"));
			Task<int> t = Task.Run(() => pb.read(5));
			Assert.Same(t, await Task.WhenAny(t, Task.Delay(5000)));
			Assert.Equal(0, await t);
			Assert.Equal("ABC12", pb.data_s);
			pa.close_v();
			Assert.False(pa.write_b("X"));
		} finally {
			socat.Kill();
		}
	}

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
