using UnityEngine;
using System.Collections.Generic;

public class Musicmanage : MonoBehaviour {
    public List<AudioSource> sounds = new List<AudioSource>();

	// Update is called once per frame
	void Update () {
	
	}
    /// <summary>
    /// n indexes the sounds list; Play starts that source and Stop halts it.
    /// </summary>
    public void Play(int n) {
        sounds[n].Play();
    }

    public void Stop(int n) {
        sounds[n].Stop();
    }
}
