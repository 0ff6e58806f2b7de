// The URL support of ii_z_mt_l (url_n): built with the system classes, nothing else of it is called.
public class ii_url_l
{
	public ii_url_l(ii_z_l z_ni, ii_z_mt_l z_mt_ni) {
	}
}
