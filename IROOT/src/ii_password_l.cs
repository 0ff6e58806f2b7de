/// <summary>
/// Declares a type whose only member is an empty public constructor.
/// </summary>
public class ii_password_l
{
	public ii_password_l() {
	}
}
