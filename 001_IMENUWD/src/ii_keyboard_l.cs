using System.Windows.Forms;

// The keyboard class of ii_program_l.keyboard_n: field editing of the data under the caret.
public class ii_keyboard_l
{
	ii_z_l z_p;
	ii_z_mt_l z_mt_p;

	public ii_keyboard_l(ii_z_l z_ni, ii_z_mt_l z_mt_ni) {
		z_p = z_ni;
		z_mt_p = z_mt_ni;
	}

	public void auto_v(int sw_ii, string s_si) {
		throw new System.NotImplementedException("issue 6: auto_v");
	}

	public void caret_v() {
		throw new System.NotImplementedException("issue 6: caret_v");
	}

	public void caret_v(int sw_ii) {
		throw new System.NotImplementedException("issue 6: caret_v");
	}

	public int key_down_v(Keys keys_ni, bool shift_bi, bool control_bi) {
		throw new System.NotImplementedException("issue 6: key_down_v");
	}

	public void keyboard_v(ii_data_l data_ni, int line_ii, int column_ii, int sw_caret_ii, string kind_si) {
		throw new System.NotImplementedException("issue 6: keyboard_v");
	}
}
