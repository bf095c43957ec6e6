/*
 * Adds recursive searches of the WPF visual tree, downward for a child of a given type and upward
 * for an ancestor of a given type.
 */
using System.Windows;
using System.Windows.Media;

namespace CD_Compare.Extensions
{
	public static class DependencyObjectExtensions
	{
		/// <summary>
		/// Searches downward and returns the first child of type T from the given DependencyObject
		/// </summary>
		/// <typeparam name="T">Dependency Object Type</typeparam>
		/// <param name="depObj">DependencyObject to search from</param>
		/// <returns>First child of type T from the given DependencyObject</returns>
		public static T? GetChildOfType<T>(this DependencyObject depObj) where T : DependencyObject
		{
			if (depObj is null)
			{
				return null;
			}

			// Depth-first: each child is tested and then fully searched before its next sibling is
			// looked at, so the first match is the first one found in pre-order.
			for (var i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
			{
				var child = VisualTreeHelper.GetChild(depObj, i);
				if (child is not T childAsType)
				{
					childAsType = GetChildOfType<T>(child);
				}

				if (childAsType is not null)
				{
					return childAsType;
				}
			}

			return null;
		}

		/// <summary>
		/// Searches upward and returns the first parent of type T from the given DependencyObject
		/// </summary>
		/// <typeparam name="T">Dependency Object Type</typeparam>
		/// <param name="depObj">DependencyObject to search from</param>
		/// <returns>First parent of type T from the given DependencyObject</returns>
		public static T? GetParentOfType<T>(this DependencyObject depObj) where T : DependencyObject
		{
			var parent = VisualTreeHelper.GetParent(depObj);

			if (parent is not null)
			{
				// Walks one parent at a time and returns null after passing the root without a
				// match.
				return parent is T t ? t : parent.GetParentOfType<T>();
			}

			return null;
		}
	}
}
