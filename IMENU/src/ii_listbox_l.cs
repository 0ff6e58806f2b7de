using System.Collections.Generic;
using System.Windows.Forms;

// The candidate list of a field (ii_z_mt_l.listbox_n): holds the IMENUWD.ii_listbox2_l ListBox.
public class ii_listbox_l
{
	ii_z_l z_p;
	ii_z_mt_l z_mt_p;
	public int sw;
	public int offset;
	public List<string> s_data_a = new List<string>();
	public IMENUWD.ii_listbox2_l listbox2_n;
	bool chosen_b;

	public ii_listbox_l(ii_z_l z_ni, ii_z_mt_l z_mt_ni) {
		z_p = z_ni;
		z_mt_p = z_mt_ni;
		listbox2_n = new IMENUWD.ii_listbox2_l(z_p, z_mt_p);
		listbox2_n.Visible = false;
		listbox2_n.PreviewKeyDown += listbox2_n.key_down_v;
		z_mt_p.menu_p.Controls.Add(listbox2_n);
	}

	public void clear_v() {
		sw = 0;
		offset = 0;
		chosen_b = false;
		z_p.clear_s_v(s_data_a);
		listbox2_n.Items.Clear();
		listbox2_n.Visible = false;
	}

	// the candidates of a field whose dictionary asks for them: {LISTBOX}{table}{column} (the values of column in table, as typed so far)
	// or {SELECT ..} (the first column of that SQL); shown under the field (over it at the window's bottom). Returns the count (sw 2), 0 none, 9 the SQL failed
	public int listbox(int line_ii, int column_ii, Keys keys_ni) {
		ii_data_l data_p = z_mt_p.program_p.da_now_p;
		if (null == data_p || !(z_p.starts_with_b(data_p.dictionary_check_s, "LISTBOX") || z_p.starts_with_b(data_p.dictionary_check_s, "SELECT"))) {
			if (0 != sw) clear_v();
			return 0;
		}
		clear_v();
		string sql_s = z_p.starts_with_b(data_p.dictionary_check_s, "SELECT") ? z_mt_p.edit_s(data_p.dictionary_check_s)
			: "SELECT DISTINCT " + (z_p.e2s_b(data_p.dictionary_left_s, "") ? z_p.dot_string_s(data_p.name_s) : data_p.dictionary_left_s) + " FROM " + z_mt_p.edit_s(data_p.dictionary_table_s)
			+ " WHERE Z_CANCEL=' ' ORDER BY 1";
		if (0 != z_mt_p.sql_n.sql_usr2(sql_s, z_p.inp_out_s)) return 9;
		int n = 0 < z_p.db_column_cnt ? z_p.db_column_cnt : 1;
		for (int i = 0; z_p.count_s_i(z_mt_p.sql_n.s_sql_a) > i; i += n) {
			string s = z_p.at_s(z_mt_p.sql_n.s_sql_a, i);
			if (z_p.starts_with_b(s, data_p.data_s)) { z_p.add_s(s_data_a, s); listbox2_n.Items.Add(s); }
		}
		offset = z_p.count_s_i(s_data_a);
		if (0 == offset) return 0;
		sw = 2;
		// under the field, or over it when the window has no room for the list below
		int high_i = z_p.lang_y_high * System.Math.Min(8, offset + 1), y_i = z_p.lang_y_high * (data_p.line + line_ii);
		if (y_i + high_i > z_mt_p.menu_p.ClientSize.Height) y_i = System.Math.Max(0, y_i - z_p.lang_y_high - high_i);
		listbox2_n.SetBounds(z_p.lang_x_width * (data_p.column + column_ii - 1), y_i, z_p.lang_x_width * (data_p.length0 + 2), high_i);
		listbox2_n.SelectedIndex = 0;
		listbox2_n.Visible = true;
		return offset;
	}

	// a key while the list is shown: Up/Down choose, Return/Tab take the chosen (or the only) value into the field (true: main_v goes on), Esc closes it
	public bool key_down_b(Keys keys_ni) {
		if (0 == sw) return true;
		int i = listbox2_n.SelectedIndex;
		if (Keys.Down == keys_ni && i + 1 < listbox2_n.Items.Count) { listbox2_n.SelectedIndex = i + 1; chosen_b = true; return false; }
		if (Keys.Up == keys_ni && 0 < i) { listbox2_n.SelectedIndex = i - 1; chosen_b = true; return false; }
		if (Keys.Escape == keys_ni) { clear_v(); return false; }
		if (Keys.Return == keys_ni || Keys.Tab == keys_ni) {
			if (0 <= i && (chosen_b || 1 == offset)) z_mt_p.program_p.keyboard_n.auto_v(1, z_p.at_s(s_data_a, i));
			clear_v();
			return true;
		}
		return false;
	}
}
