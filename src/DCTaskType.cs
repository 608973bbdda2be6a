/// <summary>
/// Task categories numbered 1 to 6; no member is 0, so default(DCTaskType) matches none of them.
/// </summary>
public enum DCTaskType
{
    GuideLine = 1,
    MainLine = 2,
    BranchLine = 3,
    Daily = 4,
    Activity = 5,
    Other = 6,
}
