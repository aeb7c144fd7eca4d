namespace QUAVORIX.Admin;

/// <summary>
/// Name is 0; swapping the members would swap their numbers.
/// </summary>
public enum DetailType
{
	Name,
	DbFieldName,
	FieldName = Name
}
