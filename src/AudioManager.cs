/*
 * Keeps one persistent audio source for shared game sounds, reached through Instance. Each Play
 * method fires its clip once at full volume.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {

    public AudioSource characterSound;
    public AudioClip shoot;
    public AudioClip explosion1;
    public AudioClip explosion2;
    public AudioClip rocket;

    private static AudioManager instance;

    public static AudioManager Instance
    {
        get
        {
            return instance;
        }
    }

    void Awake() {
        // The first instance wins and survives scene loads; a later copy leaves instance unchanged
        // but stays in its scene.
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
    }

    public void PlayShoot()
    {
        characterSound.PlayOneShot(shoot, 1.0f);
    }

    public void PlayExplosion1()
    {
        characterSound.PlayOneShot(explosion1, 1.0f);
    }

    public void PlayExplosion2()
    {
        characterSound.PlayOneShot(explosion2, 1.0f);
    }

    public void PlayRocket()
    {
        characterSound.PlayOneShot(rocket, 1.0f);
    }
}
