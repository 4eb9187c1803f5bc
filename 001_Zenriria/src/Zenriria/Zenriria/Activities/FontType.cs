/*
 * Declares a font enum with one member, Swagger, whose value is 0.
 */
namespace Zenriria
{
    public enum FontType
	{
		Swagger,
    }
}
