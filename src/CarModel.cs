/// <summary>
/// The six cars; the names are also the prefixes of their recording files.
/// </summary>
public enum CarModel
{
	Blaze,
	Bullet,
	R18,
	Sunstorm,
	Tsunami,
	Vice
}
