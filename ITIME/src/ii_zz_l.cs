/*
 * Holds one public value of each basic type; c starts as a space, s as empty.
 */
using System.Runtime;


public class ii_zz_l
{
    public decimal d;
    public double o;
    public float f;
    public int i;
    public char c = ' ';
    public string s = "";

    public ii_zz_l()
    {
    }
}
