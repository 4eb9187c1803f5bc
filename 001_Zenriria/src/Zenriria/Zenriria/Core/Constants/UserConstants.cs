/*
 * Declares a three-member contact list enum, valued 0 to 2 in order.
 */
namespace Zenriria
{
	public enum ContactListType {
		ZenririaContacts,
		ZenririaGroups,
		LocalContacts
	}
}
