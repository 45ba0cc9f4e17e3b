using UnityEngine;

public enum GameMusic { musicLevel }
public enum SoundFX { btnClick, shootBow, gunshot }

/// <summary>
/// Plays the music and sound effects, each clip named after its enum value.
/// </summary>
public class GameAudio {
	
	private AudioSource asMusic = new AudioSource();
	private AudioSource asSound = new AudioSource();
	
	public void MusicPlay(GameMusic music) {
		asMusic.clip = new AudioClip(music.ToString());
		asMusic.Play();
	}
	
	public void PlaySound(SoundFX sound) {
		asSound.PlayOneShot(new AudioClip(sound.ToString()));
	}
}
