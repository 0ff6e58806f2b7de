/*
 * Keeps paint items sorted by row, then by column, and repaints them all in that order. The paint
 * pass shares three position holders among the items, so each item fills the background between
 * the previous item and itself. Afterwards, on screen only, rows through form_y_max are filled out
 * to end_x, and then the caret is redrawn. The parameterless paint creates a Graphics from menu_p
 * and stores it in the shared Graphics_n, which each item's own parameterless paint draws with.
 * Adding at an occupied row and column replaces that item's content instead of adding a duplicate.
 */
using System          ;
using System.Drawing  ;
using System.Resources;
using System.Windows.Forms;


namespace IMENUWD {
public class ii_paint_list_l {
ii_z_l  paint_list_z_p;
ii_z_mt_l paint_list_z_mt_p;
public System.Collections.Generic.List<ii_paint_l> pa_paint_a=new System.Collections.Generic.List<ii_paint_l>();

public ii_paint_list_l( ii_z_l z_ni, ii_z_mt_l z_mt_ni) {
	paint_list_z_p = z_ni;
	paint_list_z_mt_p = z_mt_ni;
}

public void on_paint_v() {
	paint_list_z_p.Graphics_n = paint_list_z_mt_p.menu_p.CreateGraphics();
	on_paint_v(paint_list_z_p.Graphics_n,0,(float)paint_list_z_p.lang_x_width
	                                      ,(float)paint_list_z_p.lang_y_high
	                                      ,paint_list_z_p.Font_n,0,0,0);
}

public void on_paint_v(Graphics Graphics_ni,int printer_ii,float xx_fi, float yy_fi, Font Font_ni, float left_fi, float top_fi, float right_fi) {

	ii_zz_l old_xx_f = new ii_zz_l();
	ii_zz_l old_yy_f = new ii_zz_l();
	ii_zz_l old_x_f  = new ii_zz_l();

	// This is the right edge for background fills; for example, form_x_max 80 and xx_fi 8 give
	// 80*9 = 720.
	float end_x = paint_list_z_mt_p.program_p.form_x_max*(xx_fi + 1);

	for(int i=0;paint_list_z_p.count_pa_i(pa_paint_a)>i;i++)
		paint_list_z_p.at_pa(pa_paint_a,i).on_paint_v(Graphics_ni,old_xx_f,old_yy_f,old_x_f,end_x,printer_ii,xx_fi,yy_fi,Font_ni,left_fi,top_fi,right_fi);

	if(0 == printer_ii) {
	while(old_yy_f.f <= paint_list_z_mt_p.program_p.form_y_max) {
	paint_list_z_mt_p.fill_rect_geta_v (Graphics_ni,paint_list_z_p.Brush_nx[paint_list_z_p.BACKCOLOR],old_x_f.f + left_fi, (  yy_fi*(old_yy_f.f-1)-1)+top_fi,(end_x - old_x_f.f),yy_fi);

			old_x_f.f = 0;
			old_yy_f.f++;
		}

		}
		paint_list_z_mt_p.program_p.keyboard_n.caret_v();
}
public void remove_v(int y_ii) {
	for(int i=0;paint_list_z_p.count_pa_i(pa_paint_a)>i;i++) {
		if(y_ii == paint_list_z_p.at_pa(pa_paint_a,i).y) {
			paint_list_z_p.remove_pa_v(pa_paint_a,i);
			// Steps back so that the item shifted into slot i is checked as well.
			i--;
		}
	}
}
public void add_v (String data_si, int y_ii, int x_ii, int length_ii, string font_si, Font Font_ni, Brush Brush_ni) {

	data_si = paint_list_z_p.replace_rn_s(paint_list_z_p.replace_c_s(data_si,'\t','?'),'?');

	for(int i=0;paint_list_z_p.count_pa_i(pa_paint_a)>i;i++) {
		ii_paint_l bb = paint_list_z_p.at_pa(pa_paint_a,i);
		// Example: with items at (2,5) and (3,1), adding (2,9) passes (2,5), since it has the same
		// row and a larger column, and is then inserted before (3,1).
		if(y_ii <= bb.y) {
			if ( (y_ii != bb.y)
			  || (x_ii  < bb.x) )
			   {
				paint_list_z_p.insert_pa_v(pa_paint_a,i,new ii_paint_l(y_ii, x_ii, length_ii, data_si, font_si, Font_ni, Brush_ni, paint_list_z_p, paint_list_z_mt_p));
				return;

			} else 	if(y_ii == bb.y && x_ii == bb.x){

				bb.set_b(y_ii, x_ii, length_ii, data_si, font_si, Font_ni, Brush_ni);
				return ;
			}
		}
	}
	// Reached when no item has a later row, or the same row with a larger or equal column, so the
	// new item goes last.
	paint_list_z_p.add_pa(pa_paint_a,new ii_paint_l(y_ii, x_ii, length_ii, data_si, font_si, Font_ni, Brush_ni, paint_list_z_p, paint_list_z_mt_p));
}
  public void clear_v() {
    paint_list_z_p.clear_pa_v (pa_paint_a);
  }
}
}
