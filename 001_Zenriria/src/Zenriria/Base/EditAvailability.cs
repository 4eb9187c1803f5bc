namespace Zenriria.Core.Enumeration
{
	// which availability the user edits: per date for the whole event, or per location
	public enum EditAvailability
	{
		/// <summary>
		/// The first member, so it is the default value.
		/// </summary>
		EventWide,
		LocationWide
	}
}
