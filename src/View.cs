using UnityEngine;

/// <summary>
/// Base of the views, whose presenters handle their events.
/// </summary>
public class View : MonoBehaviour
{
}
