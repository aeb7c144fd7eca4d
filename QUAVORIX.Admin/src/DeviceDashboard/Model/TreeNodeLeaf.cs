/*
 * A device at the bottom of the dashboard tree that counts as 1 or 0. When the root of its tree is
 * a DeviceType node, the leaf counts only if its DeviceType, cast to int, equals the root's
 * ItemId; under any other root it always counts. The status count also requires DeviceStatus, cast
 * to int, to appear in the codes passed in.
 */
using System.Collections.Generic;
using System.Linq;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;

namespace QUAVORIX.Admin.DeviceDashboard.Model;

public class TreeNodeLeaf : TreeNodeBase
{
	public string Till { get; set; }

	public DeviceHealthType DeviceType { get; set; }

	public DeviceHealthStatusType DeviceStatus { get; set; }

	public string StatusCode { get; set; }

	public string StatusDescription { get; set; }

	public TreeNodeLeaf(int itemId, string name, TreeNodeBase parent = null)
		: base(itemId, TreeNodeTypes.Device, name, parent)
	{
	}

	public override int GetDeviceStatusCount(int[] codes)
	{
		if (base.Root.NodeType == TreeNodeTypes.DeviceType)
		{
			if (base.Root.ItemId == (int)DeviceType)
			{
				// For example, codes {1, 4} with a DeviceStatus of 4 give 1, and an empty array
				// always gives 0.
				return codes.Any((int c) => c == (int)DeviceStatus) ? 1 : 0;
			}
			return 0;
		}
		return codes.Any((int c) => c == (int)DeviceStatus) ? 1 : 0;
	}

	public override int DeviceTotalCount
	{
		get
		{
			if (base.Root.NodeType == TreeNodeTypes.DeviceType)
			{
				return (base.Root.ItemId != (int)DeviceType) ? 0 : 1;
			}
			return 1;
		}
	}

	public override IEnumerable<TreeNodeLeaf> Leafs
	{
		get
		{
			// Yields only itself, which ends the recursive flattening in TreeNodeBase.Leafs.
			yield return this;
		}
	}
}
