// Replacement for Boo's runtime (Boo.Lang.Runtime): only the string addition the scripts call.
namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string lhs, object rhs) => lhs + rhs;
	}
}
