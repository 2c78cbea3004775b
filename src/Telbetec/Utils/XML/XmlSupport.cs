using System;
using System.Text.RegularExpressions;

namespace Telbetec.Utils.XML
{
	static class XmlSupport
	{
		/// <summary>
		/// Prefixes element names with ns so that SelectNodes with an XmlNamespaceManager matches
		/// them. "root/child" with ns "d" gives "d:root/d:child".
		/// </summary>
		public static string FixupXpath(string expr, string ns)
		{
			// Fixes "/root/child/element" xpath; required for SelectNodes with XmlNamespaceManager

			// i) Fix first
			string fix = expr;

			fix = Regex.Replace(fix, @"^(?!::)([^/:]+)(?=/)", ns + ":$1");
			// ii) fix all internals
			fix = Regex.Replace(fix, @"/([^/:\*\(]+)(?=[/\[])", "/" + ns + ":$1");
			// iii) "* or {axis::}" xpath
			fix = Regex.Replace(fix, @"::([A-Za-z][^/:*]*)(?=/)", "::" + ns + ":$1");
			// iv) "* or {axis::}" followed by [predicate]
			fix = Regex.Replace(fix, @"\[([A-Za-z][^/:*\(]*)(?=[\[\]])", "[" + ns + ":$1");
			// fix last
			fix = Regex.Replace(fix, @"/([A-Za-z][^/:\*\(]*)(?!<::)$", "/" + ns + ":$1");
			// iv) if root
			fix = Regex.Replace(fix, @"^([A-Za-z][^/:]*)$", ns + ":$1");
			// fix attributes; nodes only (@attr:child not supported)
			fix = Regex.Replace(fix, @"([A-Za-z][-A-Za-z]+)\(([^/:\.,\(\)]+)(?=[,\)])", "$1(" + ns + ":$2");

			return fix;
			}
		}
}
