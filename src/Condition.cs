/// <summary>
/// Names five internal condition kinds as plain enum values numbered 0 to 4.
/// </summary>
internal enum Condition
{
    InArray = 0,
    InObject = 1,
    NotAProperty = 2,
    Property = 3,
    Value = 4,
}
