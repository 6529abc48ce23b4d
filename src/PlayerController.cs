using UnityEngine;

/// <summary>
/// The runner. The run moves it and counts the distance travelled in meters.
/// </summary>
public class PlayerController : MonoBehaviour {

	public float distanceTravelled;
}
