/*
 * Declares a class whose only member is a public read-only string field.
 */
using System.Resources;
using System.Windows.Forms;


namespace IMENUWD {
public class ii_obfuscate_l {
public readonly string s="";

}
}
