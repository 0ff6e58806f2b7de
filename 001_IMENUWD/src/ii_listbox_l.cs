using System.Collections.Generic;
using System.Windows.Forms;

// The candidate list of a field (MT1 listbox_n): holds the IMENUWD.ii_listbox2_l ListBox.
public class ii_listbox_l
{
	ii_z_l z_p;
	ii_z_mt_l z_mt_p;
	public int sw;
	public int offset;
	public List<string> s_data_a = new List<string>();

	public ii_listbox_l(ii_z_l z_ni, ii_z_mt_l z_mt_ni) {
		z_p = z_ni;
		z_mt_p = z_mt_ni;
	}

	public void clear_v() {
		throw new System.NotImplementedException("issue 7: clear_v");
	}

	public int listbox(int line_ii, int column_ii, Keys keys_ni) {
		throw new System.NotImplementedException("issue 7: listbox");
	}

	public bool key_down_b(Keys keys_ni) {
		throw new System.NotImplementedException("issue 7: key_down_b");
	}
}
