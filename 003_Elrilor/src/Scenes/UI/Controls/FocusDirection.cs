namespace Elrilor.Scenes.UI.Controls
{
	/// <summary>
	/// Which way focus moves between UI controls.
	/// </summary>
	public enum FocusDirection
	{
		None,
		Auto,
		Prev,
		Next
	}
}
