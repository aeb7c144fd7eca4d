namespace QUAVORIX.Admin;

/// <summary>
/// Name is 0; swapping the members would swap their numbers.
/// </summary>
public enum DetailType
{
	Name,
	DbFieldName,
	/// <summary>The control's field in its database table: the DbFieldName.</summary>
	Table,
	FieldName = Name
}
