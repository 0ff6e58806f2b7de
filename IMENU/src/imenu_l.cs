/*
 * Runs a Windows Forms window whose whole client area is one menu control, but only when the
 * version check on the command-line arguments returns false. Exceptions escaping the running form
 * appear in an error dialog.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

public class imenu_l : Form
{
    private ii_menu_l menu_n;

    [STAThread]
    public static void Main(string[] arg_sxi)
    {
        ii_z_l z_n = new ii_z_l("IMENU", arg_sxi);

        if (!z_n.version_n.version_b(z_n.s_arg_a))
        {
            try
            {
                Application.Run(new imenu_l(z_n));
            }
            catch (Exception z_ei)
            {
                z_n.dialog_box_error_v(z_n.message_s(z_ei), "IMENU");
            }
        }
    }

    public void repaint_v()
    {
        Refresh();
    }

    public void set_focus_v()
    {
        Focus();
    }

    public void close_v()
    {
        try
        {
            Close();
        }
        catch (Exception)
        { }
    }




    public imenu_l(ii_z_l z_ni)
    {
        try
        {
            // A failed icon load shows an error dialog but construction continues with the default
            // icon.
            Icon = new Icon(z_ni.bin_path_s + @"I_MENU.ICO");
        }
        catch (Exception z_ei)
        {
            z_ni.dialog_box_error_v(z_ni.message_s(z_ei), "Icon");
        }
        menu_n = new ii_menu_l(z_ni, this);
        menu_n.Dock = DockStyle.Fill;
        // Equal red, green and blue give a grey shade.
        BackColor = Color.FromArgb(z_ni.N_COLOR, z_ni.N_COLOR, z_ni.N_COLOR);
        Controls.Add(menu_n);
    }
}
