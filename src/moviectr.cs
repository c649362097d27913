/*
 * Plays a full-screen intro movie with controls, then loads the scene named zhuye.
 */
using UnityEngine;

public class moviectr : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
		
		Handheld.PlayFullScreenMovie("xiyoudou.mp4", Color.black, FullScreenMovieControlMode.Full,FullScreenMovieScalingMode.AspectFill);
        Application.LoadLevel("zhuye");	
	}
}
