/*
 * Plays game sounds by fixed indexes into the sounds list through the attached AudioSource, and
 * sets global pause and volume through AudioListener. Most weapon sounds stop the current clip
 * first, so a new shot cuts off the one before.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundManager : MonoBehaviour {
	
	public List<AudioClip> sounds;

	void Start () {	
		
	}

	public void Pause(bool paused) {
		if (paused == true) {
			// AudioListener.pause affects every audio source in the scene, not just this one.
			AudioListener.pause = true;
		} else {
			AudioListener.pause = false;
		}
	}

	public void SetSound(bool on) {
		if(on == true) {
			// Sound off is a global volume of zero, so clips keep playing silently.
			AudioListener.volume = 1;
		} else {
			AudioListener.volume = 0;
		}
    }


	void Update () {
		
	}
	
	public void addSounds() {
	}
	
	public void playSound( int index )
	{
		audio.PlayOneShot( sounds[index] );
	}
	
	public void playLoopedSound( int index )
	{
		// Replaces the source's clip; a later Stop from any weapon sound also ends this loop.
		audio.loop = true;
		audio.clip = sounds[index];
		audio.Play();
	}
	
	public void PlayFault()
	{
		audio.Stop();
		audio.PlayOneShot(sounds[3]);
		
	}
	
	public void pistolShot()
	{
		audio.Stop();
		audio.PlayOneShot(sounds[0]);
	
	}
	
	public void PlayFireSound()
	{
		audio.Stop();
		audio.PlayOneShot( sounds[4] );
	}
	
	public void RifleShot()
	{
		audio.Stop();
		audio.PlayOneShot( sounds[10] );
	}
	
	public void ShotgunShot()
	{
		audio.Stop();
		audio.PlayOneShot( sounds[11] );
		
	}
	
	public void DynaShot()
	{
		audio.Stop();
		// Index 12 is the highest used, so the sounds list needs at least 13 clips.
		audio.PlayOneShot( sounds[12] );
	}
	
	public void emptyClip()
	{
		audio.Stop();
	}
	
	public void StopSound()
	{
		audio.Stop();
	}
	
	public void playStep()
	{
		audio.PlayOneShot( sounds[1] );
	
	}
	
	public void PlayAmbient()
	{
		audio.PlayOneShot( sounds[2] );
		
	}
	
	public void PlaySpur()
	{
		audio.PlayOneShot( sounds[3] );
		
	}
	
}
