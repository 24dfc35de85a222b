using UnityEngine;

/// <summary>
/// Awake has no body, so this component does nothing at runtime.
/// </summary>
public class ResolutionFIx : MonoBehaviour
{

	// Use this for initialization
	void Awake () {
	}
	

}
