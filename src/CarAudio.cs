using System.Collections;
using UnityEngine;

/// <summary>
/// The car's engine sound: its pitch follows CarView.Revs, and it dips briefly at each gear change.
/// </summary>
public class CarAudio : MonoBehaviour
{
    public float lowPitch = 1f;
    public float highPitch = 2.5f;
    private AudioSource audioSource;
    private CarView carView;

    private void Awake()
    {
        audioSource = GetComponent<AudioSource>();
        carView = GetComponent<CarView>();
    }

    private void Start()
    {
        audioSource.Play();
    }

    private void Update()
    {
        audioSource.pitch = Mathf.Lerp(lowPitch, highPitch, carView.Revs);
    }

    public IEnumerator Chanage()
    {
        audioSource.volume = 0.5f;
        yield return new WaitForSeconds(0.2f);
        audioSource.volume = 1f;
    }
}
