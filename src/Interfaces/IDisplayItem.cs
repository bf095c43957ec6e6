/*
 * A node of the display tree of one side: its place in the tree, its state in the tree view and its
 * colors. Two items are equal when their display values and node types are equal.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Media;
using CD_Compare.Models;

namespace CD_Compare.Interfaces
{
	public interface IDisplayItem : IEquatable<IDisplayItem>
	{
		IDisplayItem Parent { get; }

		NodeType Type { get; }

		bool IsDifferent { get; set; }

		bool IsSelected { get; set; }

		bool IsExpanded { get; set; }

		Color BackColor { get; set; }

		Color ForeColor { get; set; }

		string DisplayValue { get; set; }

		ObservableCollection<IDisplayItem> Children { get; }

		void AddChild(IDisplayItem child);

		bool PathEquals(IDisplayItem other);

		void Reset();

		void ClearState(bool setColors, bool resetSelected, bool resetExpanded, bool resetDifferent);
	}
}
