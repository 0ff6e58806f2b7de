using System.Drawing;
using System.Windows.Forms;

// The keyboard class of ii_program_l.keyboard_n: field editing of the data under the caret.
public class ii_keyboard_l
{
	ii_z_l z_p;
	ii_z_mt_l z_mt_p;
	/// <summary>
	/// the field being edited, its line and column offset, the caret (characters from the left)
	/// </summary>
	ii_data_l data_p;
	int line_i, column_i, caret_i;
	string kind_s = "";
	/// <summary>
	/// the text typed into the field, not yet checked
	/// </summary>
	public string buffer_s = "";
	/// <summary>
	/// the line of the messages
	/// </summary>
	public readonly int MSG_LINE = 3;

	public ii_keyboard_l(ii_z_l z_ni, ii_z_mt_l z_mt_ni) {
		z_p = z_ni;
		z_mt_p = z_mt_ni;
	}

	// a value set as if typed (Esc "00", the only candidate of a list)
	public void auto_v(int sw_ii, string s_si) {
		if (null == data_p) return;
		buffer_s = data_p.data_s = s_si;
		caret_i = z_p.length(buffer_s);
		if (1 == sw_ii) display_v();
	}

	// draws the caret (ii_paint_list_l.on_paint_v calls it after painting)
	public void caret_v() {
		if (null == data_p || null == z_p.Graphics_n || 0 == z_mt_p.sw_keyboard) return;
		ii_zz_l xx = new ii_zz_l(), yy = new ii_zz_l();
		xx.i = data_p.column + column_i + z_p.form_length(z_p.substring3_s(buffer_s, 0, caret_i));
		yy.i = data_p.line + line_i;
		if (z_p.e3i_b(1, z_mt_p.program_p.sw_y_scroll, z_mt_p.program_p.sw_x_scroll) && !z_mt_p.program_p.scroll_set_b(xx, yy)) return;
		try {
			z_mt_p.fill_rect_geta_v(z_p.Graphics_n, z_p.Brush_nx[z_mt_p.BLACK], z_p.lang_x_width * (xx.i - 1) - 1, z_p.lang_y_high * (yy.i - 1), 2, z_p.lang_y_high - 1);
		} catch (System.Exception) {
		}
	}

	// the caret to a position (0: the left end)
	public void caret_v(int caret_ii) {
		caret_i = System.Math.Max(0, System.Math.Min(caret_ii, z_p.length(buffer_s)));
		display_v();
	}

	// 0: the key leaves the field (checked and set: main_v goes on), 1: the key edited the field, 2: refused (message shown)
	public int key_down_v(Keys keys_ni, bool shift_bi, bool control_bi) {
		if (null == data_p || 0 == z_mt_p.sw_keyboard) return 0;
		bool text_b = z_p.e3s_b(kind_s, "DATA", "SET") || z_p.e2s_b(kind_s, "PASSWORD");
		switch (keys_ni) {
			case Keys.Escape:
				return 0;
			case Keys.Left:
				if (text_b && 0 < caret_i) { caret_v(caret_i - 1); return 1; }
				break;
			case Keys.Right:
				if (caret_i < z_p.length(buffer_s)) { caret_v(caret_i + 1); return 1; }
				if (text_b) return 1;
				break;
			case Keys.Home:
				if (text_b) { caret_v(0); return 1; }
				break;
			case Keys.End:
				if (text_b) { caret_v(z_p.length(buffer_s)); return 1; }
				break;
			case Keys.Back:
				if (0 < caret_i) {
					buffer_s = z_p.substring3_s(buffer_s, 0, caret_i - 1) + z_p.substring2_s(buffer_s, caret_i);
					caret_v(caret_i - 1);
				}
				return 1;
			case Keys.Delete:
				if (caret_i < z_p.length(buffer_s)) {
					buffer_s = z_p.substring3_s(buffer_s, 0, caret_i) + z_p.substring2_s(buffer_s, caret_i + 1);
					display_v();
				}
				return 1;
			case Keys.Return: case Keys.Tab: case Keys.Up: case Keys.Down: case Keys.PageUp: case Keys.PageDown:
				break;
			default:
				if (Keys.F1 <= keys_ni && Keys.F24 >= keys_ni) break;
				return 1;
		}
		return check_i();
	}

	// a typed character into the field at the caret
	public void key_char_v(char c_ci) {
		if (null == data_p || 0 == z_mt_p.sw_keyboard) return;
		char type_c = z_p.at_s_c(data_p.type1_s, 0);
		if (z_p.e4c_b(type_c, '+', '-', 'F') && !z_p.find_char_b(c_ci, "0123456789.-,")) return;
		string s = z_p.substring3_s(buffer_s, 0, caret_i) + c_ci + z_p.substring2_s(buffer_s, caret_i);
		int max_i = 0 < data_p.length0 ? data_p.length0 : data_p.length1;
		if (0 < max_i && max_i < z_p.form_length(s)) return;
		buffer_s = s;
		caret_v(caret_i + 1);
	}

	// the field to edit: painted highlighted with the caret at its end (or kept)
	public void keyboard_v(ii_data_l data_ni, int line_ii, int column_ii, int sw_caret_ii, string kind_si) {
		data_p = data_ni;
		line_i = line_ii;
		column_i = column_ii;
		kind_s = kind_si;
		buffer_s = null == data_p ? "" : data_p.data_s;
		caret_i = 0 != sw_caret_ii ? System.Math.Min(caret_i, z_p.length(buffer_s)) : z_p.length(buffer_s);
		z_mt_p.sw_keyboard = z_mt_p.sw_on_keyboard = 1;
		if (null != data_p) display_v();
	}

	// the type checks of ii_data_l.set_i and the values of CHECK2 ("value,text,value,text..")
	int check_i() {
		string s = buffer_s;
		int rc = data_p.set_i(s);
		if (9 == rc) {
			z_p.err_s = ng_data_s();
		} else if (0 == rc && !z_p.e2s_b(data_p.check2_s, "") && !z_p.e2s_b(s, "")) {
			string[] sx = z_p.split_sx(data_p.check2_s, ',');
			rc = 5;
			for (int i = 0; z_p.count_sx_i(sx) > i; i += 2) {
				if (z_p.e2s_b(z_p.trim_s(sx[i]), z_p.trim_s(s))) rc = 0;
			}
			if (0 != rc) z_p.err_s = ng_data_s();
		}
		if (0 != rc) {
			data_p.data_s = s;
			z_mt_p.program_p.display_v(z_p.err_s, MSG_LINE, 1, z_p.X_MAX - 1, 'R');
			display_v();
			return 2;
		}
		buffer_s = data_p.data_s;
		return 0;
	}

	string ng_data_s() {
		return z_p.substring2_s(z_p.at_s(z_p.s_lang_a, z_mt_p.txt_ng_data), 1);
	}

	// the field as typed, highlighted (a field without a cell: the caret only), then the caret
	void display_v() {
		if (0 < data_p.length0) z_mt_p.program_p.paint_list_n.add_v(z_p.set_display_s(data_p.type2_c, buffer_s), data_p.line + line_i, data_p.column + column_i, data_p.length0, data_p.font_s, data_p.Font_n, z_p.Brush_nx[z_mt_p.YELLOW]);
		caret_v();
	}
}
