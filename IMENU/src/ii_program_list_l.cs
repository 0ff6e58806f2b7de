using System.Collections.Generic;

// The stack of running programs (ii_z_mt_l.program_list_n): the last one is z_mt_p.program_p.
public class ii_program_list_l
{
	ii_z_l z_p;
	ii_z_mt_l z_mt_p;
	public List<ii_program_l> pr_a = new List<ii_program_l>();

	public ii_program_list_l(ii_z_l z_ni, ii_z_mt_l z_mt_ni) {
		z_p = z_ni;
		z_mt_p = z_mt_ni;
		add_last_v();
	}

	public void add_last_v() {
		z_p.add_pr(pr_a, new ii_program_l(z_p, z_mt_p));
	}

	public void del_last_v() {
		z_p.remove_pr_v(pr_a, z_p.count_pr_i(pr_a) - 1);
		if (0 < z_p.count_pr_i(pr_a)) { z_mt_p.program_p = z_p.at_pr(pr_a, z_p.count_pr_i(pr_a) - 1); }
	}
}
