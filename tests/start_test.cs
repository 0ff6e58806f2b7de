using System;
using System.IO;
using Xunit;

// The programs' starts: IROOT runs a program and reports its exit code; VERSION VERSION writes the version file.
[Collection("itime_l")]   // itime_l's statics: its runs one at a time
public class start_test
{
	static string run_s(Action a)
	{
		StringWriter w = new StringWriter();
		TextWriter o = Console.Out;
		Console.SetOut(w);
		try { a(); } finally { Console.SetOut(o); }
		return w.ToString();
	}

	[Fact]
	public void iroot_runs_a_program_and_reports_its_exit_code()
	{
		string f = Path.GetTempFileName();
		string s = run_s(() => iroot_l_main(new[] { "/bin/sh", "-c", "echo ran > \"$0\"; exit 3", f + " x" }));
		Assert.Equal("ran", File.ReadAllText(f + " x").Trim());
		Assert.Contains("Exit Code=3", s);
		Assert.DoesNotContain("Exit Code", run_s(() => iroot_l_main(new[] { "/bin/true" })));
	}

	static void iroot_l_main(string[] a) { typeof(iroot_l).GetMethod("Main", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).Invoke(null, new object[] { a }); }

	[Fact]
	public void version_version_writes_the_version_file()
	{
		string f = "/home/I/TMP/VERSION_ITIME.TXT";
		Directory.CreateDirectory("/home/I/TMP");
		File.Delete(f);
		Assert.Equal(0, itime_l.Main(new[] { "VERSION", "VERSION" }));
		Assert.Equal("37\t000800015", File.ReadAllText(f).Trim());
		Assert.False(new ii_z_l("IMENU", new[] { "VERSION" }).version_n.version_b(new System.Collections.Generic.List<string> { "VERSION" }));
	}
}
