/*
 * Declares SOUtil in the Ferr namespace as a class with no members.
 */
namespace Ferr
{
	public class SOUtil
	{
	}
}
