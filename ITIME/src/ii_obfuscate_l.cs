/// <summary>
/// Holds one read-only string s that the constructor sets to empty, and ii_password_l concatenates
/// it into several of its key strings.
/// </summary>
public class ii_obfuscate_l
{
public readonly string s = "";

public ii_obfuscate_l()				// class-new
    {
   s="";
}
}
