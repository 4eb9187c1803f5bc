/*
 * Declares a delegate type for handlers that take one AdvancedAdapterCell argument.
 */
namespace Zenriria.AL
{
	public delegate void ClickAdvancedCell(AdvancedAdapterCell cell);
}
