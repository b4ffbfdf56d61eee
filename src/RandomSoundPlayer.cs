using UnityEngine;

public class RandomSoundPlayer : MonoBehaviour
{
    private AudioSource[] audios;

    private float delay;
    
    // Start is called before the first frame update
    void Start()
    {
        audios = GetComponentsInChildren<AudioSource>();
        // The first sound plays after 2–6 s, then one every 12–18 s.
        delay = Random.Range(2f, 6f);
    }

    // Update is called once per frame
    void Update()
    {
        if (delay < 0f)
        {
            // The int Range excludes the max, so every child AudioSource index is valid.
            audios[Random.Range(0, audios.Length)].Play();
            
            delay = 10 + Random.Range(2f, 8f);
        }

        delay -= Time.deltaTime;
    }
}
