using UnityEngine;

/// <summary>
/// 自作 MonoBehaviour の基底
/// </summary>
public class MonoBehaviourBase : MonoBehaviour
{
}
