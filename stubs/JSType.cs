// A stand-in for System.Runtime.InteropServices.JavaScript.JSType (.NET 7), because net48 does not hold it:
// empty, as plc_device.cs only names it in a `using static`.
namespace System.Runtime.InteropServices.JavaScript
{
	public static class JSType { }
}
