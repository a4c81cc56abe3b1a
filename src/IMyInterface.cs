/// <summary>
/// Marker of the catalogue's product classes (weltaNor.ISelvito).
/// </summary>
public interface IMyInterface
{
}
