/*
 * A list box that forwards preview key-down events to the menu's key handler. On gaining focus it
 * hands focus to the menu object and sets the shared focus and mouse flags.
 */
namespace IMENUWD {
public class ii_listbox2_l : System.Windows.Forms.ListBox
{
ii_z_l       z_p;
ii_z_mt_l    z_mt_p;
public int   sw_listbox_focus;

int focus_count = 1;

public ii_listbox2_l( ii_z_l z_ni, ii_z_mt_l z_mt_ni)
{
        z_p    = z_ni;
        z_mt_p = z_mt_ni;

        z_p.t_v(z_p.LI,"ii_listbox2_l()");
}  
public void key_down_v(object o_i, System.Windows.Forms.PreviewKeyDownEventArgs e_ni)
{
	z_p.t_v(z_p.LI,"ii_listbox2_l(keyPress(");
	z_mt_p.menu_p.key_down_v(o_i,e_ni);
}
protected override void OnGotFocus(System.EventArgs e_ni)
{
	z_p.t_v(z_p.LI,"ii_listbox2_l(focusGained()");

	// sw_listbox_focus starts at 0 and focus_count at 1, so this block runs once, until
	// sw_listbox_focus is set back below 1.
	if (focus_count > sw_listbox_focus)
	{
	sw_listbox_focus++;

 	z_mt_p.imenu_p.set_focus_v();

 	z_mt_p.sw_focus   = z_p.FOCUS_ON_TO_ON_1     ;
 	z_p.sw_mouse      = 2                        ;
	}
}
}
}
