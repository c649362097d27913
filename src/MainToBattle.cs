/*
 * Loads the JSON scene as soon as it starts; Update does nothing.
 */
using UnityEngine;
public class MainToBattle : MonoBehaviour
{
	private void Start()
	{
		Application.LoadLevel("JSON");
	}
	private void Update()
	{
	}
}
