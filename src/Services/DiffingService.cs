/*
 * Compares two display trees node by node, colors the differing nodes and their ancestors through
 * the coloring service, and collects the differing pairs in DifferentItems. RunDiff recurses over
 * children paired by position and records the trailing children of the longer list with no partner.
 * When diffing control-definition data rather than post text,
 * CheckForMiscIntTopic runs before each pair so that a Misc. Integer/Real Values topic present on
 * only one side does not shift every later pair out of line. DifferentItems is never cleared here,
 * so repeated runs on one instance keep adding to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CD_Compare.Interfaces;
using CD_Compare.Models;
using CD_Compare.Resources;
using CD_Compare.Resources.Strings;

namespace CD_Compare.Services
{
	public class DiffingService : IDiffingService
	{
		private readonly IColoringService coloringService;

		private readonly bool isForPostText;

		public DiffingService(IColoringService coloringService, bool diffForPostText)
		{
			this.coloringService = coloringService;
			DifferentItems = new List<Tuple<IDisplayItem, IDisplayItem>>();
			this.isForPostText = diffForPostText;
		}

		public List<Tuple<IDisplayItem, IDisplayItem>> DifferentItems { get; }

		/// <summary>
		/// Records the root pair as different when Equals fails, then handles a one-sided child
		/// list by coloring that whole subtree and stopping. Otherwise it recurses into the
		/// children.
		/// </summary>
		public void RunDiff(IDisplayItem leftRoot, IDisplayItem rightRoot)
		{
			// If the two values are different, make note of the difference.
			if (!leftRoot.Equals(rightRoot))
			{
				coloringService.ColorAncestry(leftRoot);
				coloringService.ColorAncestry(rightRoot);
				DifferentItems.Add(new Tuple<IDisplayItem, IDisplayItem>(leftRoot, rightRoot));
			}

			// Left has children where right has none: the left subtree is colored as a whole and
			// its children are not compared one by one.
			if ((leftRoot.Children != null && rightRoot.Children == null)
			    || ((leftRoot.Children?.Count > 0) && rightRoot.Children.Count == 0))
			{
				coloringService.ColorAllChildren(leftRoot);
				coloringService.ColorAncestry(leftRoot);
				return;
			}

			if ((rightRoot.Children != null && leftRoot.Children == null)
			    || ((rightRoot.Children?.Count > 0) && leftRoot.Children?.Count == 0))
			{
				coloringService.ColorAllChildren(rightRoot);
				coloringService.ColorAncestry(rightRoot);
				return;
			}

			if (leftRoot.Children == null || rightRoot.Children == null)
			{
				return;
			}

			using var leftEnumerator = leftRoot.Children.GetEnumerator();
			using var rightEnumerator = rightRoot.Children.GetEnumerator();
			// Pairs children by position until either list runs out; the trailing children of the
			// longer list are then recorded with no partner.
			bool leftHasCurrent, rightHasCurrent;
			while ((leftHasCurrent = leftEnumerator.MoveNext()) & (rightHasCurrent = rightEnumerator.MoveNext()))
			{
				if (isForPostText is false)
				{
					CheckForMiscIntTopic(leftEnumerator, rightEnumerator, ref leftHasCurrent, ref rightHasCurrent);
				}
				if (!leftHasCurrent || !rightHasCurrent)
				{
					break;
				}
				RunDiff(leftEnumerator.Current, rightEnumerator.Current);
			}
			RecordUnpaired(leftEnumerator, leftHasCurrent, true);
			RecordUnpaired(rightEnumerator, rightHasCurrent, false);
		}

		/// <summary>
		/// Colors the enumerator's current item, its subtree and its ancestry, and records it with a
		/// null partner, then does the same for each item after it.
		/// </summary>
		private void RecordUnpaired(IEnumerator<IDisplayItem> enumerator, bool hasCurrent, bool isLeft)
		{
			for (; hasCurrent; hasCurrent = enumerator.MoveNext())
			{
				coloringService.ColorAllChildren(enumerator.Current);
				coloringService.ColorAncestry(enumerator.Current);
				DifferentItems.Add(isLeft
					? new Tuple<IDisplayItem, IDisplayItem>(enumerator.Current, null)
					: new Tuple<IDisplayItem, IDisplayItem>(null, enumerator.Current));
			}
		}

		/// <summary>
		/// If exactly one side's current item is the misc-values topic, it is recorded with a null
		/// partner and its enumerator is advanced past it; its has-current flag tells whether an item
		/// followed. Example: left [A, Misc, B] against right [A, B]; at the second pair the left
		/// moves on to B, so RunDiff then compares B with B.
		/// </summary>
		private void CheckForMiscIntTopic(IEnumerator<IDisplayItem> leftEnumerator,
			IEnumerator<IDisplayItem> rightEnumerator, ref bool leftHasCurrent, ref bool rightHasCurrent)
		{
			if (leftEnumerator?.Current is null || rightEnumerator?.Current is null)
			{
				return;
			}

			var leftCheck = leftEnumerator.Current.DisplayValue;
			var rightCheck = rightEnumerator.Current.DisplayValue;
			if (leftCheck.Equals(rightCheck))
			{
				return;
			}

			if (leftCheck.Contains(Constants.MiscIntRealValueTopic))
			{
				coloringService.ColorNode(leftEnumerator.Current);
				DifferentItems.Add(new Tuple<IDisplayItem, IDisplayItem>(leftEnumerator.Current, null));
				leftHasCurrent = leftEnumerator.MoveNext();
			}
			else if (rightCheck.Contains(Constants.MiscIntRealValueTopic))
			{
				coloringService.ColorNode(rightEnumerator.Current);
				DifferentItems.Add(new Tuple<IDisplayItem, IDisplayItem>(null, rightEnumerator.Current));
				rightHasCurrent = rightEnumerator.MoveNext();
			}
		}
	}
}
