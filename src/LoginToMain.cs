/*
 * Loads the zhuye scene as soon as it starts; Update does nothing.
 */
using UnityEngine;
public class LoginToMain : MonoBehaviour
{
	private void Start()
	{
		Application.LoadLevel("zhuye");
	}
	private void Update()
	{
	}
}
