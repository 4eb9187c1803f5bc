/*
 * Declares a four-member enum; members take values 0 through 3 in declared order.
 */
namespace Zenriria.Calendar
{
	public enum DeviceDateId
	{
		zenriria,
		newZenriria,
		device,
		occurrence
	}
}
