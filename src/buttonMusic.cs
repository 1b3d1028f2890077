using UnityEngine;

public class buttonMusic : MonoBehaviour
{
    AudioSource audioPlayer;

    // Start is called before the first frame update
    void Start()
    {
        // Needs an AudioSource on the same object; Musica is meant for a button event.
        audioPlayer = GetComponent<AudioSource>();
    }

    public void Musica()
    {
        audioPlayer.Play();
    }
}
