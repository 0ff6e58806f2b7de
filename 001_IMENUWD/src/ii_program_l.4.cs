using System.Windows.Forms;

// The GUI methods of ii_program_l (IMENU): display, form, scroll, begin, save.
public partial class ii_program_l
{
    public void display_v(int sw_ii)
    {
        throw new System.NotImplementedException("issue 6: display_v");
    }

    public void display_v(string s_si, int line_ii, int column_ii, int length_ii, char color_ci)
    {
        throw new System.NotImplementedException("issue 6: display_v");
    }

    public void display_v(int sw_ii, ii_data_l data_ni, int line_ii, int column_ii)
    {
        throw new System.NotImplementedException("issue 6: display_v");
    }

    public void display_msg_v(int sw_ii)
    {
        throw new System.NotImplementedException("issue 6: display_msg_v");
    }

    public bool form_data_b(int sw_ii)
    {
        throw new System.NotImplementedException("issue 6: form_data_b");
    }

    public void form_display_v(int start_ii, int end_ii, int line_ii)
    {
        throw new System.NotImplementedException("issue 6: form_display_v");
    }

    public void form_width_v(int column_ii)
    {
        throw new System.NotImplementedException("issue 6: form_width_v");
    }

    public void form_high_v(int line_ii)
    {
        throw new System.NotImplementedException("issue 6: form_high_v");
    }

    public void set_line_column_v()
    {
        throw new System.NotImplementedException("issue 6: set_line_column_v");
    }

    public void set_record_cnt_v()
    {
        throw new System.NotImplementedException("issue 6: set_record_cnt_v");
    }

    public void set_record_cnt_first_v()
    {
        throw new System.NotImplementedException("issue 6: set_record_cnt_first_v");
    }

    public void scroll_y_line_up_v(int sw_ii)
    {
        throw new System.NotImplementedException("issue 6: scroll_y_line_up_v");
    }

    public void scroll_y_line_down_v(int sw_ii)
    {
        throw new System.NotImplementedException("issue 6: scroll_y_line_down_v");
    }

    public void begin2_v()
    {
        throw new System.NotImplementedException("issue 6: begin2_v");
    }

    public void begin_data_v()
    {
        throw new System.NotImplementedException("issue 6: begin_data_v");
    }

    public bool begin_set_b(int set_ii)
    {
        throw new System.NotImplementedException("issue 6: begin_set_b");
    }

    public int program_i(int sw_ii, string test_si)
    {
        throw new System.NotImplementedException("issue 7: program_i");
    }

    public bool run_sql_b()
    {
        throw new System.NotImplementedException("issue 7: run_sql_b");
    }

    public string get_sql_select_s(string name_si, int sw_ii)
    {
        throw new System.NotImplementedException("issue 7: get_sql_select_s");
    }

    public void data_save_v(string kind_si)
    {
        throw new System.NotImplementedException("issue 7: data_save_v");
    }

    public void data_cancel_v(string kind_si)
    {
        throw new System.NotImplementedException("issue 7: data_cancel_v");
    }

    public void display_page_v()
    {
        throw new System.NotImplementedException("issue 7: display_page_v");
    }

    public int section_color()
    {
        throw new System.NotImplementedException("issue 7: section_color");
    }

    public void scroll_y_page_up_v(int sw_ii)
    {
        throw new System.NotImplementedException("issue 7: scroll_y_page_up_v");
    }

    public void scroll_y_page_down_v(int sw_ii)
    {
        throw new System.NotImplementedException("issue 7: scroll_y_page_down_v");
    }

    public bool scroll_set_b(ii_zz_l xx_ni, ii_zz_l yy_ni)
    {
        throw new System.NotImplementedException("issue 7: scroll_set_b");
    }
}
