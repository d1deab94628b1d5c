/// <summary>
/// Two values; by declaration order Spanish is 0 and English is 1.
/// </summary>
public enum Language
{
	Spanish,
	English
}
