// Stand-in for Boo.Lang, the runtime of the scripts' first language (Boo): its Hash and the
// coercion of the runtime services. Not served by a registry.
using System;
using System.Globalization;

namespace Boo.Lang
{
	public class Hash : System.Collections.Hashtable { }
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		// The value when it already is of the type, else converted.
		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value)) return value;
			return toType == typeof(string) ? Convert.ToString(value, CultureInfo.InvariantCulture) : Convert.ChangeType(value, toType, CultureInfo.InvariantCulture);
		}
	}
}
