/*
 * Plays a sound effect by resource name through one shared AudioSource, which is made on first
 * use.
 */
using UnityEngine;

public class Sound : MonoBehaviour
{
	public static AudioSource se;

	public static void PlaySe(string name)
	{
		if(se == null)
			se = new GameObject("Sound").AddComponent<AudioSource>();
		se.clip = Resources.Load<AudioClip>(name);
		se.Play();
	}
}
