/*
 * Plays a short cleaning effect and then removes itself. Start plays a sound and schedules six
 * particle bursts, one every 0.3 seconds. Each particle picks one of two sprites, drifts upward
 * for 0.8 seconds and is then destroyed.
 */
using System.Collections;
using UnityEngine;

public class CleaningParticlesGenerator : MonoBehaviour
{
    #region Constants

    private const int count = 6;
    private const float interval = 0.3f;
    private const float lifetime = 0.8f;

    #endregion

    public GameObject particlesPrefab;
    public GameObject soundPrefab;

    void Start()
    {
        for (int i = 0; i < count; i++)
        {
            // The bursts start at 0, 0.3, 0.6, 0.9, 1.2 and 1.5 seconds.
            Invoke("GenerateParticles", interval * i);
        }
        // Destroys the object after 6 × 0.3 + 0.8 = 2.6 seconds, later than the last particle ends
        // at 1.5 + 0.8 = 2.3 seconds.
        Destroy(gameObject, count * interval + lifetime);

        var sound = (GameObject)Instantiate(soundPrefab);
        Destroy(sound, sound.audio.clip.length);
    }

    private void GenerateParticles()
    {
        var particle = (GameObject)Instantiate(particlesPrefab);
        // Parented to this object, so destroying the generator also removes any particles still
        // alive.
        particle.transform.parent = transform;
        // Local offsets within ±80 horizontally and ±40 vertically.
        particle.transform.localPosition = new Vector3(Random.Range(-80f, 80f), Random.Range(-40f, 40f), 0);
        particle.transform.localScale = Vector3.one;
        // Integer Random.Range excludes the upper bound and gives 0 or 1, so the sprite is
        // "cleaning1" or "cleaning2".
        particle.GetComponent<UISprite>().spriteName = "cleaning" + (Random.Range(0, 2) + 1);
        // Moves the particle 0.1 world units upward, linearly, over its 0.8-second life.
        iTween.MoveTo(particle, new Hashtable()
        {
            { "position", particle.transform.position + new Vector3(0, 0.1f, 0) },
            { "time", lifetime },
            { "easetype", iTween.EaseType.linear }
        });

        Destroy(particle, lifetime);
    }
}
