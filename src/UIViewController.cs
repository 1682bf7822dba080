using UnityEngine;

/// <summary>
/// A screen that UIMaster shows, one at a time.
/// </summary>
public class UIViewController : MonoBehaviour
{
}
