/*
 * Plays music through one AudioSource: intro then looping climb music, falling music, or dead
 * music, each started by a call. Each frame it checks the monkey's height. Above CrazynessHeight
 * it turns on distortion and reverb and lowers pitch and volume. While there, it flips both
 * filters with a 10% chance per frame. Dropping back below restores pitch 1 and volume 0.9 with
 * the filters off.
 */
using UnityEngine;

public class MusicController : SingletonMonoBehaviour<MusicController> {

	public float VelocityPitchMultiplier = .2f;
	
	public AudioClip IntroMusic;
	public AudioClip ClimbingMusic;
	public AudioClip FallingMusic;
	public AudioClip DeadMusic;
	
	public float CrazynessHeight = 1700f;
	
	MonkeyController monkeyController;
	bool crazynessStarted = false;
	
	AudioDistortionFilter adFilter;
	AudioReverbFilter arFilter;
	
	// Use this for initialization
	void Start () {
		monkeyController = MonkeyController.Instance;
		adFilter = GetComponent<AudioDistortionFilter>();
		arFilter = GetComponent<AudioReverbFilter>();
	}
	
	// Update is called once per frame
	void Update () {
		// crazynessStarted makes each branch run once per crossing; a height exactly equal to
		// CrazynessHeight triggers neither.
		if (monkeyController.CurrentHeight > CrazynessHeight && !crazynessStarted) {
			adFilter.enabled = true;
			arFilter.enabled = true;
			audio.pitch = 0.85f;
			audio.volume = 0.75f;
			crazynessStarted = true;
		} else if (monkeyController.CurrentHeight < CrazynessHeight && crazynessStarted ) {
			adFilter.enabled = false;
			arFilter.enabled = false;
			audio.pitch = 1f;
			audio.volume = 0.9f;
			crazynessStarted = false;
		}
		
		if (crazynessStarted) {
			if (Random.value < 0.1f) {
				// Both filters flip together, so they stay on or off as a pair.
				adFilter.enabled = !adFilter.enabled;
				arFilter.enabled = !arFilter.enabled;
			}
			
		}
	}
	
	public void PlayIntroToClimbing() {
		audio.clip = IntroMusic;
		audio.loop = false;
		audio.Play();
		
		// Switches to the looping track once the intro ends; a fall or death before then cancels it.
		Invoke("PlayClimbingMusic",IntroMusic.length);
	}
	
	public void PlayClimbingMusic() {
		audio.clip = ClimbingMusic;
		audio.loop = true;
		audio.Play();
		
	}
	
	public void PlayFallingMusic() {
		// Cancels the pending switch from the intro, so it cannot replace this track.
		CancelInvoke("PlayClimbingMusic");
		audio.clip = FallingMusic;
		audio.loop = true;
		audio.Play();
	}
	
	public void PlayDeadMusic() {
		CancelInvoke("PlayClimbingMusic");
		audio.clip = DeadMusic;
		audio.loop = false;
		audio.Play();
	}	
}
