/*
 * Plays the assigned click clip once through the assigned audio source on request.
 */
using System.Security.Cryptography;
using UnityEngine;

public class ClickSound : MonoBehaviour
{
    public AudioSource audioSound;
    public AudioClip clickSound;

    public void PlayClick()
    {
        audioSound.PlayOneShot(clickSound);
    }
}
