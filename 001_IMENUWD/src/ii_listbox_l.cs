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
	public IMENUWD.ii_listbox2_l listbox2_n;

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
		z_p.clear_s_v(s_data_a);
		listbox2_n.Items.Clear();
		listbox2_n.Visible = false;
	}

	// 0: no list for this field (the candidate lists of DICTIONARY fields are issue 7)
	public int listbox(int line_ii, int column_ii, Keys keys_ni) {
		ii_data_l data_p = z_mt_p.program_p.da_now_p;
		if (null == data_p || !(z_p.starts_with_b(data_p.dictionary_check_s, "LISTBOX") || z_p.starts_with_b(data_p.dictionary_check_s, "SELECT"))) {
			if (0 != sw) clear_v();
			return 0;
		}
		throw new System.NotImplementedException("issue 7: listbox");
	}

	public bool key_down_b(Keys keys_ni) {
		throw new System.NotImplementedException("issue 7: key_down_b");
	}
}
