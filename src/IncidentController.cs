using UnityEngine;

/// <summary>
/// The events met during a run that ask a maths question.
/// </summary>
public class IncidentController : MonoBehaviour {

	public enum IncidentType {
		Chance,
	}
}
