/// <summary>
/// Gender values, with Unknown as 0, which is also the enum's default value.
/// </summary>
public enum DCGender
{
    Unknown = 0,
    Male = 1,
    Female = 2,
}
