namespace QUAVORIX.FrontEnd.BusinessLogic.Distribution
{
	/// <summary>
	/// IDistrGroupQueryFactory (DistributionConfig builder).
	/// </summary>
	public interface IDistrGroupQueryFactory
	{
		/// <summary>
		/// Gets the name of the table.
		/// </summary>
		/// <value>
		/// The name of the table.
		/// </value>
		string TableName { get; }
		/// <summary>
		/// Gets the path prefix.
		/// </summary>
		/// <value>
		/// The path prefix.
		/// </value>
		string PathPrefix { get; }
		/// <summary>
		/// Gets the name of the foreign key field.
		/// </summary>
		/// <value>
		/// The name of the foreign key field.
		/// </value>
		string ForeignKeyFieldName { get; }
		/// <summary>
		/// Mediacollections the query.
		/// </summary>
		/// <returns></returns>
		string MediaCollectionQuery();
		/// <summary>
		/// Mediacollections the based distribution group query.
		/// </summary>
		/// <param name="distributionGroupID">The distribution group identifier.</param>
		/// <returns></returns>
		string MediaCollectionByDistrGrpQuery(int distributionGroupID);
	}
}
