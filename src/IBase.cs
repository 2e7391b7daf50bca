/// <summary>
/// Marker of the game's components; the game's per-namespace IBaseExtensions hang Root() and
/// Container() on it.
/// </summary>
public interface IBase
{
}
