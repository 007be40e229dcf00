using UnityEngine;

/// <summary>
/// Base of the UI parts that show a number (damage and count labels).
/// </summary>
public class UINumberBase : MonoBehaviour
{
}
