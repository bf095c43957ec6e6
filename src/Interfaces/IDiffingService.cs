/*
 * Compares the display trees of the two sides and collects the pairs that differ.
 */
using System;
using System.Collections.Generic;

namespace CD_Compare.Interfaces
{
	public interface IDiffingService
	{
		List<Tuple<IDisplayItem, IDisplayItem>> DifferentItems { get; }

		void RunDiff(IDisplayItem leftRoot, IDisplayItem rightRoot);
	}
}
