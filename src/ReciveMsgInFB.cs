using UnityEngine;

/// <summary>
/// Empty component with no fields and no behaviour.
/// </summary>
public class ReciveMsgInFB : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
