/// <summary>
/// 朝向
/// </summary>
public enum DIR
{
    左,
    右,
}
