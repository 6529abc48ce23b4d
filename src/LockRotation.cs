using UnityEngine;

public class LockRotation : MonoBehaviour {

	public Vector3 targetRotation;
	
	// Update is called once per frame
	void Update () {

		// Rewritten every frame, so rotation from parents, animation or physics never persists.
		gameObject.transform.eulerAngles = targetRotation;
	
	}

}
