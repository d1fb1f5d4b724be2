using UnityEngine;

public class SoundControllerScript : MonoBehaviour 
{
	public AudioSource musicSource;
	public AudioSource effectSource;
	public AudioClip music;
	// Use this for initialization
	void Start () 
	{
		PlayMusic ();
	}
	
	// Update is called once per frame
	void Update () {
	}
	/// <summary>
	/// PlayOneShot lets effects overlap on one source. Other scripts reach this through
	/// SendMessage.
	/// </summary>
	public void PlaySound(AudioClip clip)
	{
		effectSource.PlayOneShot(clip);
	}
	public void PlayMusic()
	{
		musicSource.Play ();
	}
}
