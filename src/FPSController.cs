using UnityEngine;

/// <summary>
/// The player's controller, looked up by GameplayUIController.
/// </summary>
public class FPSController : MonoBehaviour
{
}
