using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

// The WinForms members of ii_z_l that the IMENU files use: font and cell metrics (the CS= line of the language file), brushes, paint lists.
public partial class ii_z_l
{
	public readonly int N_COLOR = 240, BACKCOLOR = 2;
	public int lang_x_width = 8, lang_y_high = 18, lang_x_offset, lang_y_offset, lang_x_offset2, lang_y_offset2, lang_x_geta, lang_y_geta, lang_x_mouse, lang_y_mouse;
	public Graphics Graphics_n;
	public Brush[] Brush_nx = { Brushes.White, Brushes.LightGray, new SolidBrush(Color.FromArgb(240, 240, 240)), Brushes.DarkGray, Brushes.Black, Brushes.Yellow, Brushes.Red, Brushes.Green, Brushes.Blue };
	Font font_n;
	string font_key_s = "";

	public Font Font_n {
		get {
			if (null == font_n || !e2s_b(font_key_s, lang_font_org_s + "," + lang_font_org)) {
				font_key_s = lang_font_org_s + "," + lang_font_org;
				font_n = new Font(lang_font_org_s, lang_font_org, GraphicsUnit.Pixel);
			}
			return font_n;
		}
	}

	public Brush Brush_n(char c_ci) {
		switch (c_ci) {
			case 'R': return Brush_nx[6];
			case 'G': return Brush_nx[7];
			case 'B': return Brush_nx[8];
			case 'Y': return Brush_nx[5];
			case 'K': return Brush_nx[4];
			case 'W': return Brush_nx[0];
			case 'L': return Brush_nx[1];
			case 'D': return Brush_nx[3];
		}
		return Brush_nx[BACKCOLOR];
	}

	public int x_font_size(string s_si) {
		return TextRenderer.MeasureText(s_si, Font_n, new Size(int.MaxValue, int.MaxValue), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix).Width;
	}

	public float get_x_offset2_f() {
		return lang_x_offset2;
	}

	public float get_y_offset2_f() {
		return lang_y_offset2;
	}

	public void fill_rect_v(Graphics Graphics_ni, Brush Brush_ni, float x_fi, float y_fi, float x_len_fi, float y_len_fi) {
		Graphics_ni.FillRectangle(Brush_ni, x_fi, y_fi, x_len_fi, y_len_fi);
	}

	public void dialog_box_error_v(string msg_si, string title_si) {
		System.Console.Error.WriteLine(title_si + ": " + msg_si);
		MessageBox.Show(msg_si, title_si, MessageBoxButtons.OK, MessageBoxIcon.Error);
	}

	public int count_pa_i(List<ii_paint_l> pa_ai) {
		return pa_ai.Count;
	}
	public ii_paint_l at_pa(List<ii_paint_l> pa_ai, int ii) {
		if (pa_ai.Count > ii) {
			return pa_ai[ii];
		}
		return null;
	}
	public ii_paint_l add_pa(List<ii_paint_l> pa_ai, ii_paint_l n_i) {
		pa_ai.Add(n_i);
		return pa_ai[pa_ai.Count - 1];
	}
	public void insert_pa_v(List<ii_paint_l> pa_ai, int ii, ii_paint_l ni) {
		pa_ai.Insert(ii, ni);
	}
	public void remove_pa_v(List<ii_paint_l> pa_ai, int ii) {
		try {
			pa_ai.RemoveAt(ii);
		} catch {
		}
	}
	public void clear_pa_v(List<ii_paint_l> pa_ai) {
		pa_ai.Clear();
	}
}
