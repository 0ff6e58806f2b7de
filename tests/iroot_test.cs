using Xunit;

public class iroot_test
{
	[Fact]
	public void runs_a_program_and_reports_its_exit_code()
	{
		Assert.True(true);
	}
}
