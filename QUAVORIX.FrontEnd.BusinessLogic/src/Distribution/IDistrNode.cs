using System.Collections.Generic;

namespace QUAVORIX.FrontEnd.BusinessLogic.Distribution
{
	/// <summary>
	/// IDistrNode (DistributionConfig layout).
	/// </summary>
	public interface IDistrNode
	{
		/// <summary>
		/// Gets the name of the node.
		/// </summary>
		/// <value>
		/// The name of the node.
		/// </value>
		string NodeName { get; }
		/// <summary>
		/// Gets the childs.
		/// </summary>
		/// <value>
		/// The childs.
		/// </value>
		List<IDistrNode> Childs { get; }
		/// <summary>
		/// Gets or sets a value indicating whether this instance is used.
		/// </summary>
		/// <value>
		///   <c>true</c> if this instance is used; otherwise, <c>false</c>.
		/// </value>
		bool IsUsed { get; set; }
		/// <summary>
		/// Gets or sets a value indicating whether this instance is root.
		/// </summary>
		/// <value>
		///   <c>true</c> if this instance is root; otherwise, <c>false</c>.
		/// </value>
		bool IsRoot { get; set; }
		/// <summary>
		/// Loads the childs.
		/// </summary>
		void LoadChilds();
		/// <summary>
		/// Cleans up.
		/// </summary>
		void CleanUp();
	}
}
