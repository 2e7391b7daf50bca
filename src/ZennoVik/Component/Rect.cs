namespace ZennoVik.Component
{
	/// <summary>
	/// A plain group of components with no drawing of its own; its alpha applies to everything
	/// under it (see finalAlpha).
	/// </summary>
	public class Rect : Base
	{
	}
}
