using UnityEngine;

/// <summary>
/// Base of the AI cars' scripts.
/// </summary>
public class AI : MonoBehaviour
{
}
