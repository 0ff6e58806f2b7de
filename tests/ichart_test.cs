using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Xunit;

// ICHART: a definition and data files give the chart; a bad name is reported with its line; Print without a printer
// reports and returns; SETTING SETTING lists the chart's enum values.
public class ichart_test
{
	static readonly string dir_s = lib_t.tmp();
	static object field(string s, object o = null, object v = null)
	{
		FieldInfo f = typeof(ichart_l).GetField(s, BindingFlags.Static | BindingFlags.Instance | BindingFlags.NonPublic);
		if (v != null) f.SetValue(o, v);
		return f.GetValue(o);
	}

	// The form as Main makes it (its z_p statics, then the form; Application.Run aside). The statics one run leaves are reset.
	static ichart_l form_n(string def_s, params string[] data_sx)
	{
		string[] a = new string[data_sx.Length + 1];
		for (int i = 0; i < a.Length; i++) File.WriteAllText(a[i] = Path.Combine(dir_s, i + ".txt"), 0 == i ? def_s : data_sx[i - 1]);
		ii_z_l z = new ii_z_l("ICHART");
		field("z_n", null, z); field("z_p", null, z); field("sw_err", null, 0); field("series_count", null, -1);
		return new ichart_l(a);
	}

	// Runs a, closing the windows it opens (the Print dialog with OK); returns the MessageBox texts shown.
	static string shown_s(Action a)
	{
		string s = "";
		using (System.Windows.Forms.Timer t = new System.Windows.Forms.Timer { Interval = 300 })
		{
			t.Tick += (o, e) => { foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => !(f is ichart_l)).ToList()) {
				s += f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(f);
				f.DialogResult = DialogResult.OK; } };
			t.Start();
			a();
		}
		return s;
	}

	const string def_s = "* sales\nT.TEXT=Sales\nC.WIDTH=500\nC.HEIGHT=360\nCHART_TYPE=Line\nLEGEND_TEXT=Plan\nCHART_TYPE=Column\nLEGEND_TEXT=Result\n";

	[Fact]
	public void definition_and_data_files_give_the_chart_and_print_reports_no_printer()
	{
		ichart_l f = form_n(def_s, "Jan\t10\nFeb\t20\n", "Jan\t12\nFeb\t18\n");
		Chart c = (Chart)field("chart_n");
		Assert.Equal("SALES", f.Text);
		Assert.Equal("SALES", c.Titles[0].Text);
		Assert.Equal(new System.Drawing.Size(500, 360), f.ClientSize);
		Assert.Equal(new[] { SeriesChartType.Line, SeriesChartType.Column }, c.Series.Select(s => s.ChartType).ToArray());
		Assert.Equal(new[] { "PLAN", "RESULT" }, c.Series.Select(s => s.LegendText));
		Assert.Equal(new[] { "Jan 10", "Feb 20", "Jan 12", "Feb 18" }, c.Series.SelectMany(s => s.Points).Select(p => p.AxisLabel + " " + p.YValues[0]));
		Assert.Contains("No printers", shown_s(() => f.ContextMenuStrip.Items[0].PerformClick()));
		f.Dispose();
	}

	[Fact]
	public void a_bad_property_name_reports_its_line()
	{
		string s = shown_s(() => form_n("T.TEXT=Sales\nC.COLOUR=Red\n", "1\t2\n").Dispose());
		Assert.Contains("C.COLOUR=Red", s);
		Assert.Contains("CMD:C.COLOUR", s);
	}

	[Fact]
	public void setting_setting_lists_the_enum_values()
	{
		ichart_l.Main(new[] { "SETTING", "SETTING" });
		string[] l = File.ReadAllLines("/home/I/TMP/SETTING_ICHART.TXT").Where(s => s.StartsWith("4\tSERIES_CHART_TYPE\t")).ToArray();
		Assert.Contains("4\tSERIES_CHART_TYPE\tCOLUMN\t\t\t", l);
		Assert.Contains("4\tSERIES_CHART_TYPE\tLINE\t\t\t", l);
		Assert.Equal(Enum.GetNames(typeof(SeriesChartType)).Length, l.Length);
		// a setting of a class ("." beside its type) names a class that the list holds (MINOR_GRID: MAJOR_GRID)
		string[][] f_sx = File.ReadAllLines("/home/I/TMP/SETTING_ICHART.TXT").Select(s => s.Split('\t')).Where(f => 4 < f.Length).ToArray();
		Assert.Empty(f_sx.Where(f => "." == f[4] && !f_sx.Any(c => c[1] == f[3])).Select(f => f[2] + "=" + f[3]));
	}
}
