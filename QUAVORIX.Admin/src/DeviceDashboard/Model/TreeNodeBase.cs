/*
 * A node in the device dashboard tree, with ItemId, NodeType and Name. The Parent setter keeps
 * both sides of the link in step by moving the node from the old parent's Children to the new
 * parent's. Leafs, DeviceTotalCount and GetDeviceStatusCount sum their children recursively, so
 * only TreeNodeLeaf overrides supply real values. DeviceStatusCount holds the last result of
 * GetDeviceStatusCount and stays 0 until that method has run.
 */
using System.Collections.Generic;
using System.Linq;

namespace QUAVORIX.Admin.DeviceDashboard.Model;

public class TreeNodeBase
{
	private TreeNodeBase _parent;

	public string Constant => "1";

	public List<TreeNodeBase> Children { get; set; } = new List<TreeNodeBase>();

	public TreeNodeBase Root
	{
		get
		{
			if (Parent != null)
			{
				return Parent.Root;
			}
			return this;
		}
	}

	public TreeNodeBase Parent
	{
		get
		{
			return _parent;
		}
		set
		{
			// Skipping an unchanged value stops the node from being added twice to the same
			// Children list.
			if (_parent != value)
			{
				if (_parent != null)
				{
					_parent.Children.Remove(this);
				}
				_parent = value;
				if (_parent != null)
				{
					_parent.Children.Add(this);
				}
			}
		}
	}

	public virtual IEnumerable<TreeNodeLeaf> Leafs
	{
		get
		{
			return Children.SelectMany((TreeNodeBase i) => i.Leafs);
		}
	}

	/// <summary>
	/// For example, ItemId 5 with NodeType Device gives "5_Device".
	/// </summary>
	public string Id => $"{ItemId}_{NodeType}";

	public int ItemId { get; set; }

	public TreeNodeTypes NodeType { get; set; }

	public string Name { get; set; }

	public TreeNodeBase(int itemID, TreeNodeTypes nodeType, string name, TreeNodeBase parent = null)
	{
		ItemId = itemID;
		NodeType = nodeType;
		Name = name;
		Parent = parent;
	}

	public virtual int GetDeviceStatusCount(int[] codes)
	{
		return DeviceStatusCount = Children.Sum((TreeNodeBase i) => i.GetDeviceStatusCount(codes));
	}

	public virtual int DeviceStatusCount { get; private set; }

	public virtual int DeviceTotalCount => Children.Sum((TreeNodeBase i) => i.DeviceTotalCount);

	public override string ToString()
	{
		return $"{NodeType} - {ItemId} - {Name}";
	}
}
