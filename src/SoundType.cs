/// <summary>
/// Names sound kinds; Button is the enum's only member.
/// </summary>
public enum SoundType
{
	Button
}
