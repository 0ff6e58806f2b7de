/*
 * Holds one text item placed at a row and column with a length, and paints it through the menu
 * helper's text renderer. set_b stores the values, swaps in a clone of the given brush and
 * repaints at once, so an item paints as soon as it is constructed. The full paint method also
 * fills the background from where the previous item ended up to this item. It does this with three
 * position holders that a caller can share across items; the parameterless version passes holders
 * set to -1, so that fill is skipped.
 */
using System.Drawing  ;
using System.Resources;
using System.Windows.Forms;


namespace IMENUWD {
public class ii_paint_l {
ii_z_l paint_z_p;
ii_z_mt_l paint_z_mt_p;
public int   x,y,length;
Brush        Brush_n;
public string font_s;

public string  data_s="";
public void on_paint_v() {
	ii_zz_l old_xx_f, old_yy_f, old_x_f;
	old_xx_f = new ii_zz_l();
	old_yy_f = new ii_zz_l();
	old_x_f = new ii_zz_l();
	old_xx_f.f = -1;
	old_yy_f.f = -1;
	old_x_f.f = -1;
	float end_x = -1;
	on_paint_v(paint_z_p.Graphics_n,old_xx_f,old_yy_f,old_x_f,end_x,0,(float)paint_z_p.lang_x_width ,(float)paint_z_p.lang_y_high ,paint_z_p.Font_n,0,0,0);
}
public void on_paint_v(Graphics Graphics_ni, ii_zz_l old_xx_f_ni, ii_zz_l old_yy_f_ni, ii_zz_l old_x_f_ni, float end_x, int printer_ii, float xx_fi, float yy_fi, Font Font_ni, float left_fi, float top_fi, float right_fi) {

	ii_zz_l xx=new ii_zz_l(),yy=new ii_zz_l();
	bool sw;
	float x_f, y_f;
	sw = true;

	if (null == Font_ni) Font_ni = paint_z_p.Font_n;

	xx.i = x;
	yy.i = y;

// scroll_set_b receives the position holders, and its false result skips the item. The limit
// checks after it use xx and yy as it leaves them.
if (paint_z_p.e3i_b(1,paint_z_mt_p.program_p.sw_y_scroll,paint_z_mt_p.program_p.sw_x_scroll))
{
 if (!paint_z_mt_p.program_p.scroll_set_b(xx,yy)) sw = false;
 else
 {
  // A row below form_y_max is never drawn on screen (printer_ii 0); when printing, it is skipped
  // only if e2s_b on program_s and "NOT" returns false.
  if (yy.i > paint_z_mt_p.program_p.form_y_max )
  if(0 == printer_ii || !paint_z_p.e2s_b(paint_z_mt_p.program_p.program_s,"NOT")) sw = false;
  if (xx.i > paint_z_mt_p.program_p.form_x_max) sw = false;
 }
}
	if(sw)
	{
		if(-1 != old_xx_f_ni.f)
		{
			// Each row from the previous item's row up to this one is filled from the previous end
			// position to end_x. The holder then moves to column 0 of the next row. When printing,
			// no fill is drawn.
			while(old_yy_f_ni.f < yy.i)
			{
				x_f = old_x_f_ni.f + left_fi;
				y_f = end_x - old_x_f_ni.f;
				if(1 == printer_ii) {
					if(y_f + x_f > right_fi) y_f = right_fi - x_f;
				} else {
					paint_z_mt_p.fill_rect_geta_v (Graphics_ni,paint_z_p.Brush_nx[paint_z_p.BACKCOLOR],x_f,(  yy_fi*(old_yy_f_ni.f-1)-1)+top_fi,y_f,yy_fi);
		  		}
	 		    old_x_f_ni.f = 0;
				old_yy_f_ni.f++;
			}
			// Fills the gap in this row up to just before the item's start; for example, with
			// xx_fi 8 and column 3 that start is 8*2-1 = 15.
			if( 1 <= (y_f = ( xx_fi*(xx.i-1)-1-old_x_f_ni.f) ) ) {
				x_f = old_x_f_ni.f + left_fi;
				if(1 == printer_ii) {
					if(y_f + x_f > right_fi) y_f = right_fi - x_f;
		 		} else {
					paint_z_mt_p.fill_rect_geta_v (Graphics_ni,paint_z_p.Brush_nx[paint_z_p.BACKCOLOR],x_f,(  yy_fi*(old_yy_f_ni.f-1)-1)+top_fi,y_f,yy_fi);
		    	}
		    }
  		}

	    // The start is xx_fi*(x-1)-1 and the width is xx_fi*(length+1)-1. Their sum is kept as the
	    // end position for the next item: with xx_fi 8, x 3 and length 4 that is 15+39 = 54.
	    x_f = ( xx_fi*(xx.i-1)-1) + left_fi;
		y_f = (xx_fi*(length+1)-1);
		if(1 == printer_ii && y_f + x_f > right_fi) y_f = right_fi - x_f;

/*
| |___||||___|| |_3_|| |___||||||||
   1 pos         2          3 pox
*/
		old_x_f_ni.f = ( xx_fi*(xx.i-1)-1) +  ( xx_fi*(length+1)-1);
		paint_z_mt_p.text_renderer_b(Graphics_ni,printer_ii,data_s,xx.i,yy.i,Font_ni,Color.Black,Brush_n,left_fi,top_fi,length,(int)xx_fi,(int)yy_fi);
	}
}

public void set_b(int y_ii, int x_ii, int length_ii, string data_si, string font_si, Font Font_ni, Brush Brush_ni) {

 y=y_ii; x=x_ii; length=length_ii;
 data_s = data_si;
 font_s = font_si;
 // Each instance keeps its own clone of the brush and disposes the one it held before.
 if (null != Brush_n) Brush_n.Dispose();
 Brush_n =(Brush)Brush_ni.Clone();
 on_paint_v();
}

public ii_paint_l(int y_ii, int x_ii, int length_ii, string data_si, string font_si, Font Font_ni, Brush Brush_ni,
ii_z_l z_ni, ii_z_mt_l z_mt_ni) {

	// Both helpers must be set before set_b, which paints at once through them.
	paint_z_p = z_ni;
	paint_z_mt_p = z_mt_ni;
	set_b(y_ii,x_ii,length_ii,data_si,font_si,Font_ni,Brush_ni);
}
}
}
