/*
 * Extension methods that search and prune a tree of TreeNodeBase nodes held in a list of roots.
 * FindNode walks depth-first, testing each node before its children, and returns the first match
 * or null. RemoveAllFromTree detaches matches one by one; a top-level node leaves the root list,
 * while a nested one is unlinked by setting Parent to null, and that setter removes it from its
 * parent's Children.
 */
using System;
using System.Collections.Generic;

namespace QUAVORIX.Admin.DeviceDashboard.Model;

public static class TreeHelper
{
	public static TreeNodeBase FindNode(this IEnumerable<TreeNodeBase> tree, int itemId, TreeNodeTypes itemType)
	{
		return FindNode(tree, (TreeNodeBase i) => i.ItemId == itemId && i.NodeType == itemType);
	}

	public static TreeNodeBase FindNode(this IEnumerable<TreeNodeBase> tree, Func<TreeNodeBase, bool> predicate)
	{
		foreach (TreeNodeBase node in tree)
		{
			if (predicate(node))
			{
				return node;
			}
			TreeNodeBase treeNodeBase = node.Children.FindNode(predicate);
			if (treeNodeBase != null)
			{
				return treeNodeBase;
			}
		}
		return null;
	}

	public static void RemoveFromTree(this IList<TreeNodeBase> tree, TreeNodeBase node)
	{
		if (node.Parent == null)
		{
			tree.Remove(node);
		}
		else
		{
			node.Parent = null;
		}
	}

	public static void RemoveAllFromTree(this IList<TreeNodeBase> tree, Func<TreeNodeBase, bool> predicate)
	{
		// The search restarts from the roots after each removal because detaching a node changes
		// the Children lists being walked.
		for (TreeNodeBase treeNodeBase = tree.FindNode(predicate); treeNodeBase != null; treeNodeBase = tree.FindNode(predicate))
		{
			tree.RemoveFromTree(treeNodeBase);
		}
	}
}
