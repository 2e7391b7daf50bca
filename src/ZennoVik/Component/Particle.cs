namespace ZennoVik.Component
{
	/// <summary>
	/// A particle emitter. There is no particle renderer here, so it emits nothing visible; it is
	/// a plain component that lives until its owner destroys it.
	/// </summary>
	public class Particle : Base
	{
	}
}
