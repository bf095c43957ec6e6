/*
 * Rebuilds a StringCollection from a HashSet, using its default case-sensitive comparison, so the
 * order of the result may differ from the original.
 */
using System.Collections.Specialized;
using System.Linq;

namespace CD_Compare.Extensions
{
	public static class StringCollectionExtensions
	{
		public static void RemoveDuplicates(this StringCollection sc)
		{
			var hashSet = new System.Collections.Generic.HashSet<string>(sc.Cast<string>());
			sc.Clear();
			sc.AddRange(hashSet.ToArray());
		}
	}
}
