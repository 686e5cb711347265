using UnityEngine;

/// <summary>
/// リザルト 4 枚目: 協力プレイ
/// </summary>
public class FourthResult : MonoBehaviour
{
}
