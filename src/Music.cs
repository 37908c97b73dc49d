/*
 * Plays clips from Resources/Music: the first clip at Start, then, each time the AudioSource
 * stops, a random clip from the whole array, which can be the one just played.
 */
using UnityEngine;

public class Music : MonoBehaviour
{
    
	Object[] myMusic;

	void Awake ()
	{
		myMusic = Resources.LoadAll ("Music", typeof(AudioClip));
		GetComponent<AudioSource> ().clip = myMusic [0] as AudioClip;
	}

	// Use this for initialization
	void Start ()
	{
		GetComponent<AudioSource> ().Play ();
	}
	// Update is called once per frame
	void Update ()
	{
		if (!GetComponent<AudioSource> ().isPlaying) {	
			playRandomMusic ();
		}
	}
    	

	void playRandomMusic ()
	{
		// The integer overload of Random.Range excludes its upper bound, so the index runs from 0
		// to Length−1.
		GetComponent<AudioSource> ().clip = myMusic [Random.Range(0,myMusic.Length)] as AudioClip;
		GetComponent<AudioSource> ().Play ();
	}
}
