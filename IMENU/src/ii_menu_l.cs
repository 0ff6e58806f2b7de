using System;
using System.Drawing;
using System.Windows.Forms;

// The IMENU window's content (imenu_l adds it with Dock=Fill): starts the system, paints, routes keys.
public class ii_menu_l : UserControl
{
	ii_z_l z_p;
	ii_z_mt_l z_mt_p;
	imenu_l imenu_p;
	Graphics Graphics_n;
	public ii_y_scroll_l y_scroll_n;
	/// <summary>
	/// -1 not started, 0 running, 9 stopped (error or closed)
	/// </summary>
	public int sw_start = -1;
	/// <summary>
	/// option file name (3rd argument)
	/// </summary>
	string option_s = "";
	/// <summary>
	/// 'M' the menu of I_MENU.TXT, 'J' a job: what the first program is
	/// </summary>
	char program_c = 'M';
	/// <summary>
	/// the menu program, kept aside while the job chosen from it runs (the job's programs count from 0, as in a window of their own)
	/// </summary>
	ii_program_l menu_program_p;
	/// <summary>
	/// the job and job name of the menu (the title bar names them again when a job that ran returns to it)
	/// </summary>
	string menu_job_s = "", menu_job_name_s = "";
	Keys preview_keys = Keys.None;

	public ii_menu_l(ii_z_l z_ni, imenu_l imenu_ni) {
		z_p = z_ni;
		imenu_p = imenu_ni;
		z_mt_p = new ii_z_mt_l(this, imenu_p, z_p);
		y_scroll_n = new ii_y_scroll_l();
		y_scroll_n.Dock = DockStyle.Right;
		y_scroll_n.Visible = false;
		y_scroll_n.Scroll += y_scroll_v;
		Controls.Add(y_scroll_n);
		z_mt_p.listbox_n = new ii_listbox_l(z_p, z_mt_p);
		SetStyle(ControlStyles.Selectable | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
		TabStop = true;
		BackColor = Color.FromArgb(z_p.N_COLOR, z_p.N_COLOR, z_p.N_COLOR);
		PreviewKeyDown += key_down_v;
		imenu_p.Shown += (o_ni, e_ni) => start_v();
		imenu_p.FormClosed += (o_ni, e_ni) => window_end_v();
	}

	/// <summary>
	/// the system class of this window
	/// </summary>
	public ii_z_mt_l z_mt_n { get { return z_mt_p; } }

	// arguments as z_mt_p.process_i passes them: lang 30/600 option-file job REAL/TEST [ZZZZZZ_ARG_*=..] [..]
	public void arg_v() {
		string s;
		string[] sx;
		z_p.lang_s = 0 < z_p.count_s_i(z_p.s_arg_a) ? z_p.upper_s(z_p.at_s(z_p.s_arg_a, 0)) : "JA";
		if (1 < z_p.count_s_i(z_p.s_arg_a)) {
			sx = z_p.split_sx(z_p.at_s(z_p.s_arg_a, 1), '/');
			z_p.timeout_connect = z_p.to_int_check(sx[0], '+', 30, 0);
			if (1 < z_p.count_sx_i(sx)) z_p.timeout_sql = z_p.to_int_check(sx[1], '+', 600, 0);
		}
		option_s = 2 < z_p.count_s_i(z_p.s_arg_a) ? z_p.at_s(z_p.s_arg_a, 2) : "I_" + z_p.server_name_s + "_" + z_p.system_s + ".I";
		s = 3 < z_p.count_s_i(z_p.s_arg_a) ? z_p.upper_s(z_p.trim_s(z_p.at_s(z_p.s_arg_a, 3))) : "";
		if (z_p.e3s_b(s, "", "-")) {
			z_mt_p.program_c = 'M';
		} else {
			z_mt_p.program_c = 'J';
			z_p.job_s = s;
		}
		z_p.test_s = 4 < z_p.count_s_i(z_p.s_arg_a) ? z_p.upper_s(z_p.at_s(z_p.s_arg_a, 4)) : "";
		if (!z_p.e2s_b(z_p.test_s, "REAL")) z_p.test_s = "TEST";
		z_p.real_test_s = z_p.test_s;
		program_c = z_mt_p.program_c;
		for (int i = 5; i < z_p.count_s_i(z_p.s_arg_a); i++) {
			s = z_p.at_s(z_p.s_arg_a, i);
			if (!z_p.starts_with_b(s, "ZZZZZZ_ARG_") || -1 == z_p.index2c_i(s, '=')) continue;
			string value_s = z_p.arg_get_s(z_p.substring2_s(s, z_p.index2c_i(s, '=') + 1));
			s = z_p.substring3_s(s, 11, z_p.index2c_i(s, '=') - 11);
			if (z_p.e2s_b(s, "PERSON")) z_p.person_s = value_s;
			else if (z_p.e2s_b(s, "PERMISSION")) z_p.person_permission_s = value_s;
			else if (z_p.e2s_b(s, "PERSON_NAME")) z_p.person_name_s = value_s;
			else if (z_p.e2s_b(s, "SECURITY")) z_p.person_security_s = value_s;
		}
	}

	// the start: arguments, the licence check (option_b), then start2_b
	public void start_v() {
		if (-1 != sw_start) return;
		arg_v();
		if (!z_mt_p.option_b(option_s)) {
			stop_v();
			return;
		}
		if (!start2_b()) stop_v();
	}

	// the start after the licence check (option_b has set the option fields)
	public bool start2_b() {
		sw_start = 0;
		if (!z_mt_p.lang_b()) return false;
		if (!z_mt_p.window_begin_b()) return false;
		z_mt_p.program_list_n = new ii_program_list_l(z_p, z_mt_p);
		menu_job_s = z_p.job_s;
		menu_job_name_s = z_p.job_name_s;
		Graphics_v();
		if (!program_begin_b(true)) return false;
		program_v();
		return 9 != sw_start;
	}

	// the program on top of program_list_n: read (the menu, or the job chosen from it) and fetch it (fetch_b paints it and starts it)
	bool program_begin_b(bool read_bi) {
		ii_program_l program_p = z_mt_p.program_p;
		if (0 == z_p.count_da_i(program_p.da_data_a)) z_p.add_da(program_p.da_data_a, new ii_data_l("_START", z_p));
		if (0 == z_p.count_da_i(program_p.da_set_a)) z_p.add_da(program_p.da_set_a, new ii_data_l("_SET", z_p));
		z_mt_p.sw_err = z_p.SW_OFF_0;
		if (read_bi && !z_mt_p.read_program_b()) return false;
		if (!program_p.fetch_b()) return false;
		Invalidate();
		Focus();
		return true;
	}

	// an error before or during the start: report it and close the window
	void stop_v() {
		sw_start = 9;
		z_p.dialog_box_error_v(err_all_s(), "IMENU");
		imenu_p.close_v();
	}

	// err_s and err2_s as one message
	string err_all_s() {
		return z_p.err_s + (z_p.e2s_b(z_p.err2_s, "") ? "" : " " + z_p.err2_s);
	}

	// push (-2) or pop (0..count-1) programs as z_p.sw_program asks
	public void program_v() {
		while (9 != sw_start) {
			int count_i = z_p.count_pr_i(z_mt_p.program_list_n.pr_a);
			if (z_p.SW_ABORT_9 == z_mt_p.sw_err) {
				z_p.dialog_box_error_v(err_all_s(), "IMENU");
				z_mt_p.sw_err = z_p.SW_OFF_0;
				z_p.sw_program = count_i - 1;
			}
			if (-2 == z_p.sw_program) {
				z_p.sw_program = -1;
				bool read_b = 'M' == z_mt_p.program_c;
				if (read_b) {
					z_mt_p.program_c = 'J';
					menu_program_p = z_mt_p.program_p;
					z_mt_p.program_list_n.pr_a.Clear();
				}
				z_mt_p.program_list_n.add_last_v();
				if (!program_begin_b(read_b)) {
					if (null == menu_program_p) z_mt_p.sw_err = z_p.SW_ABORT_9;
					else menu_back_v(true);
				}
			} else if (0 <= z_p.sw_program && z_p.sw_program < count_i) {
				int to_i = z_p.sw_program;
				z_p.sw_program = -1;
				if (0 == to_i && null != menu_program_p) {
					menu_back_v(false);
					continue;
				} else if (0 == to_i) {
					sw_start = 9;
					imenu_p.close_v();
					return;
				}
				while (z_p.count_pr_i(z_mt_p.program_list_n.pr_a) > to_i) z_mt_p.program_list_n.del_last_v();
				if (1 == to_i) z_mt_p.program_c = program_c;
				ii_program_l program_p = z_mt_p.program_p;
				z_mt_p.title_bar_v();
				y_scroll_n.set_max_large_v(2 == program_p.sw_y_scroll ? program_p.y_maximum : 0, program_p.y_largechange);
				resize_v(1);
				Invalidate();
				if (0 < program_p.modori_prog) {
					program_p.main_v(Keys.None, false, 1);
				} else {
					program_p.keyboard_n.keyboard_v(program_p.da_now_p, program_p.line, program_p.column, 0, program_p.now_kind_s);
				}
			} else {
				break;
			}
		}
	}

	// back from the job to the menu it was chosen from (err_bi: the job did not open; its error on the message line)
	void menu_back_v(bool err_bi) {
		string err_s = err_all_s();
		z_mt_p.program_list_n.pr_a.Clear();
		z_p.add_pr(z_mt_p.program_list_n.pr_a, menu_program_p);
		z_mt_p.program_p = menu_program_p;
		menu_program_p = null;
		z_mt_p.program_c = 'M';
		z_mt_p.sw_err = z_p.SW_OFF_0;
		z_p.inp_out_s = "OUT";
		if (!err_bi) {
			z_p.job_s = menu_job_s;
			z_p.job_name_s = menu_job_name_s;
		}
		ii_program_l program_p = z_mt_p.program_p;
		z_mt_p.title_bar_v();
		y_scroll_n.set_max_large_v(0, 0);
		resize_v(1);
		program_p.begin_data_v();
		program_p.main_v(Keys.None, false, 0);
		if (err_bi) program_p.display_v(err_s, program_p.keyboard_n.MSG_LINE, 1, z_p.X_MAX - 1, 'R');
		Invalidate();
	}

	// PreviewKeyDown of this control and of the list box: the field editor first, then the program
	public void key_down_v(object o_ni, PreviewKeyDownEventArgs e_ni) {
		preview_keys = e_ni.KeyCode;
		if (0 != sw_start || null == z_mt_p.program_p) return;
		e_ni.IsInputKey = true;
		if (Keys.ShiftKey == e_ni.KeyCode || Keys.ControlKey == e_ni.KeyCode || Keys.Menu == e_ni.KeyCode) return;
		key_v(e_ni.KeyCode, e_ni.Shift, e_ni.Control);
	}

	// one key: ii_keyboard_l edits the field; a key that leaves it goes on to main_v
	public void key_v(Keys keys_ni, bool shift_bi, bool control_bi) {
		ii_program_l program_p = z_mt_p.program_p;
		if (0 != z_mt_p.listbox_n.sw && (z_p.e5i_b((int)keys_ni, (int)Keys.Up, (int)Keys.Down, (int)Keys.Escape, (int)Keys.Tab) || Keys.Return == keys_ni) && !z_mt_p.listbox_n.key_down_b(keys_ni)) return;
		if (0 != program_p.keyboard_n.key_down_v(keys_ni, shift_bi, control_bi)) return;
		program_p.main_v(keys_ni, shift_bi, 1);
		program_v();
	}

	// typed characters
	protected override void OnKeyPress(KeyPressEventArgs e_ni) {
		if (0 != sw_start || null == z_mt_p.program_p) return;
		if (!char.IsControl(e_ni.KeyChar)) z_mt_p.program_p.keyboard_n.key_char_v(e_ni.KeyChar);
		e_ni.Handled = true;
	}

	// Mono raises no PreviewKeyDown here: the key comes on from KeyDown unless PreviewKeyDown had it
	protected override void OnKeyDown(KeyEventArgs e_ni) {
		if (preview_keys != e_ni.KeyCode) key_down_v(this, new PreviewKeyDownEventArgs(e_ni.KeyData));
		preview_keys = Keys.None;
		e_ni.Handled = true;
	}

	// a click (left button): the cell under the mouse (lang_x_mouse, lang_y_mouse: the offsets of the language file's CS line) to
	// ii_program_l.click_k, then as a key
	protected override void OnMouseDown(MouseEventArgs e_ni) {
		base.OnMouseDown(e_ni);
		if (!Focused) Focus();
		if (0 != sw_start || null == z_mt_p.program_p || MouseButtons.Left != e_ni.Button) return;
		if (0 != z_mt_p.listbox_n.sw) z_mt_p.listbox_n.clear_v();
		Keys keys_n = z_mt_p.program_p.click_k((e_ni.X - z_p.lang_x_mouse) / z_p.lang_x_width + 1, (e_ni.Y - z_p.lang_y_mouse) / z_p.lang_y_high + 1);
		if (Keys.None != keys_n) key_v(keys_n, false, false);
		else program_v();
		Invalidate();
	}

	protected override bool IsInputKey(Keys keys_ni) {
		return true;
	}

	protected override void OnPaint(PaintEventArgs e_ni) {
		if (null == z_mt_p.program_list_n || null == z_mt_p.program_p) return;
		Graphics Graphics_save_n = z_p.Graphics_n;
		z_p.Graphics_n = e_ni.Graphics;
		try {
			z_mt_p.program_p.paint_list_n.on_paint_v(e_ni.Graphics, 0, z_p.lang_x_width, z_p.lang_y_high, z_p.Font_n, 0, 0, 0);
		} catch (Exception z_ei) {
			z_mt_p.trace_v(1, "paint " + z_p.message_s(z_ei));
		}
		z_p.Graphics_n = Graphics_save_n;
	}

	protected override void OnResize(EventArgs e_ni) {
		base.OnResize(e_ni);
		if (0 == sw_start) Graphics_v();
	}

	// the graphics ii_paint_l draws on when a cell changes
	void Graphics_v() {
		if (null != Graphics_n) Graphics_n.Dispose();
		z_p.Graphics_n = Graphics_n = CreateGraphics();
	}

	// the field editor has started: the keys come to this window
	public void keyboard_scroll_v() {
		if (!Focused && Visible) Focus();
	}

	// window size from the form size of the program
	public void resize_v(int sw_ii) {
		ii_program_l program_p = z_mt_p.program_p;
		z_mt_p.window_size_v(program_p.form_x_max * z_p.lang_x_width + (y_scroll_n.Visible ? y_scroll_n.Width : 0), program_p.form_y_max * z_p.lang_y_high);
		program_p.sw_resize_b = false;
		if (0 == sw_start) Graphics_v();
	}

	void y_scroll_v(object o_ni, ScrollEventArgs e_ni) {
		ii_program_l program_p = z_mt_p.program_p;
		for (int i = e_ni.OldValue; i < e_ni.NewValue; i++) program_p.scroll_y_line_down_v(1);
		for (int i = e_ni.NewValue; i < e_ni.OldValue; i++) program_p.scroll_y_line_up_v(1);
		Invalidate();
		Focus();
	}

	void window_end_v() {
		sw_start = 9;
		try {
			z_mt_p.window_end_v();
		} catch (Exception z_ei) {
			z_mt_p.trace_v(1, "window_end_v " + z_p.message_s(z_ei));
		}
	}

	public bool program_b(string file_si) {
		ii_read_l read_n = new ii_read_l(z_p);
		int ret_i;
		int seq_i = 0;
		if (!read_n.open_b(file_si, "")) {
			z_p.err_s = "not found (" + file_si + ")";
			return false;
		}
		while (0 == (ret_i = read_n.read())) {
			seq_i++;
			z_p.add_s(z_p.s_program_a, "0");
			z_p.add_s(z_p.s_program_a, z_p.to_i_s(seq_i));
			z_p.add_s(z_p.s_program_a, read_n.read_data_s);
		}
		read_n.read_close_v();
		if (1 != ret_i) return false;
		z_p.add_s(z_p.s_program_name_a, "I_MENU.TXT");
		return true;
	}
}

// The vertical scroll bar of ii_menu_l (y_scroll_n).
public class ii_y_scroll_l : VScrollBar
{
	public void set_max_large_v(int max_ii, int large_ii) {
		Visible = 0 < max_ii;
		if (!Visible) return;
		Maximum = max_ii;
		LargeChange = 0 < large_ii ? large_ii : 1;
	}

	public int get_max() {
		return Maximum;
	}

	public void set_value_v(int value_ii) {
		Value = Math.Max(Minimum, Math.Min(Maximum, value_ii));
	}
}
