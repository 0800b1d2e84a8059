using UnityEngine;

/// <summary>
/// Plays the sound effects: clips holds one clip per SOUNDEFFECT, in the enum's order.
/// </summary>
public class AudioManager : MonoBehaviour
{
    private static AudioManager _instance = null;
    public static AudioManager getInstance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<AudioManager>();
            }
            return _instance;
        }
    }
    public AudioSource effects;
    public AudioClip[] clips;

    private void Awake()
    {
        _instance = this;
    }

    public void PlayEffect(SOUNDEFFECT effect)
    {
        effects.PlayOneShot(clips[(int)effect]);
    }
}
