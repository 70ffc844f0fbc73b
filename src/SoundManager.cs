using UnityEngine;

//plays music and sound effects, one instance kept between scenes
public class SoundManager : MonoBehaviour {
	public static SoundManager instance;
	public AudioSource music;
	public AudioSource effects;
	public AudioClip[] sounds;//in the order of Enums.Sounds

	void Awake(){
		// The first instance is kept through scene loads; any later one, such as the one built
		// each time the menu loads, destroys its own object.
		if(instance == null){
			DontDestroyOnLoad(gameObject);
			instance = this;
		}
		else if(instance != this){
			Destroy(gameObject);
		}
	}

	public void MainMusicOnOff(){//toggles music on and off
		music.mute = !music.mute;
	}

	public void PlaySound(Enums.Sounds sound){
		effects.clip = sounds[(int)sound];
		effects.Play ();
	}
}
