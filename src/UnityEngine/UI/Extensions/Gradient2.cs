namespace UnityEngine.UI.Extensions
{
	public enum GradientMode									// Enum to use for Gradient Mode
	{
		Global,
		Local
	}

	public enum GradientDir										// Enum to use for Gradient Direction
	{
		/// <summary>
		/// Vertical is 0, so it is the direction an unset field takes.
		/// </summary>
		Vertical,
		Horizontal,
		DiagonalLeftToRight,
		DiagonalRightToLeft
	}
}
