using UnityEngine;

/// <summary>
/// Placed in the scene with the game's named clips; spawnSound plays one of them by name through
/// this object's AudioSource.
/// </summary>
public class SoundBankControl : MonoBehaviour {

	public AudioClip[] sounds;

	private static SoundBankControl soundBank = null;

	void Awake () {
		soundBank = this;
	}

	/// <summary>
	/// Returns false when no sound bank is in the scene or none of its clips has that name.
	/// </summary>
	public static bool spawnSound (string soundName) {
		if (soundBank == null || soundBank.sounds == null) {
			return false;
		}
		for (int i = 0; i < soundBank.sounds.Length; i++) {
			if (soundBank.sounds[i] != null && soundBank.sounds[i].name == soundName) {
				soundBank.GetComponent<AudioSource>().PlayOneShot(soundBank.sounds[i], 1f);
				return true;
			}
		}
		return false;
	}
}
