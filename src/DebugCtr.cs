using UnityEngine;

/// <summary>
/// 调试模式
/// </summary>
public class DebugCtr : MonoBehaviour
{
}
