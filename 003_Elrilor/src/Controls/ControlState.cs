/*
 * Enumerates four control states, None being the default zero value.
 */
namespace Elrilor.Controls
{
	public enum ControlState
	{
		None,
		Press,
		Hold,
		Release
	}
}
