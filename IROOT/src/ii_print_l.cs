/// <summary>
/// Carries one print item as plain public fields (integers, float coordinates and strings), with a
/// copy constructor that builds a new instance holding the same values.
/// </summary>
public class ii_print_l
{
	public int data, index, cnt;
	public float x, y, x2, y2, etc1, etc2, etc3;
	public string command_s = "", data_s = "", etc_s = "";

	public ii_print_l() { }
	/// <summary>
	/// Copies each of the thirteen fields one by one, so a field added later must also be added
	/// here or the copy will keep its default.
	/// </summary>
	public ii_print_l(ii_print_l p_ni) {
		command_s = p_ni.command_s;
		data = p_ni.data;
		data_s = p_ni.data_s;
		etc_s = p_ni.etc_s;
		index = p_ni.index;
		cnt = p_ni.cnt;
		x = p_ni.x;
		y = p_ni.y;
		x2 = p_ni.x2;
		y2 = p_ni.y2;
		etc1 = p_ni.etc1;
		etc2 = p_ni.etc2;
		etc3 = p_ni.etc3;
	}
}
