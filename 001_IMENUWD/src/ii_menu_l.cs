using System;
using System.Windows.Forms;

// The IMENU window's content (imenu_l adds it with Dock=Fill): starts the system, paints, routes keys.
public class ii_menu_l : UserControl
{
	ii_z_l z_p;
	imenu_l imenu_p;
	public ii_y_scroll_l y_scroll_n;

	public ii_menu_l(ii_z_l z_ni, imenu_l imenu_ni) {
		z_p = z_ni;
		imenu_p = imenu_ni;
		y_scroll_n = new ii_y_scroll_l();
		throw new NotImplementedException("issue 6: ii_menu_l");
	}

	public bool program_b(string file_si) { throw new NotImplementedException("issue 6: program_b"); }
	public void key_down_v(object o_ni, PreviewKeyDownEventArgs e_ni) { throw new NotImplementedException("issue 6: key_down_v"); }
	public void keyboard_scroll_v() { throw new NotImplementedException("issue 6: keyboard_scroll_v"); }
	public void resize_v(int sw_ii) { throw new NotImplementedException("issue 6: resize_v"); }
}

// The vertical scroll bar of ii_menu_l (y_scroll_n).
public class ii_y_scroll_l : VScrollBar
{
	public void set_max_large_v(int max_ii, int large_ii) {
		Maximum = max_ii;
		LargeChange = large_ii;
	}

	public int get_max() {
		return Maximum;
	}

	public void set_value_v(int value_ii) {
		Value = value_ii;
	}
}
