using UnityEngine;

public class GenericManager : MonoBehaviour
{
	public Vector3 screenMousePos, worldMousePos;
	public RaycastHit2D hit;
	public bool isLaunched;

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	public virtual void Launch() {
		
	}

	/// <summary>
	/// Coroutines are stopped only after Launch has set isLaunched.
	/// </summary>
	public virtual void OnDisable() {
		if (isLaunched) {
			StopAllCoroutines ();
		}
	}

	/// <summary>
	/// Re-enabling clears isLaunched, so Launch has to be called again before input is handled.
	/// </summary>
	public virtual void OnEnable() {
		if (isLaunched) {
			StopAllCoroutines ();
			isLaunched = false;
		}
	}


}
