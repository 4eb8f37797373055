using UnityEngine;

/// <summary>
/// Sits on the GameManager object. Next_Level is raised when the level-up panel's Next loads the
/// following level.
/// </summary>
public class playerPositionHoldar : MonoBehaviour
{
	public bool Next_Level;
}
