/*
 * Runs a decorative side item: an optional bleat loop that swaps the sheep object for its "baa"
 * object and plays a sound at random times, sorting-order updates from world position, a delayed
 * underwater tint, and a squash-and-stretch bounce on trigger contact. Awake looks up the
 * controller and master audio source that later calls read. Start begins the bleat loop only when
 * canSpeak is set. The trigger handler zeroes nextBleat, so a running loop bleats on its next
 * frame.
 */
using DG.Tweening;
using UnityEngine;

public class sideItem : MonoBehaviour {
    public GameObject sheepObject;
    public GameObject sheepBaaObject;

    private bool speakBool;
    public AudioSource audio;
    public AudioSource masterAudio;
    /// <summary>
    /// Time.time after which the next bleat plays; both the bleat loop and the trigger handler
    /// write it.
    /// </summary>
    private float nextBleat;

    public Renderer objectMaterial;
    public Renderer objectMaterial2;
    public bool canSpeak;
    public SpriteRenderer itemSpriteRenderer;
    public Renderer itemMaterial;
    public SpriteRenderer itemSpriteRenderer2;
    public Renderer itemMaterial2;
    public gameController gc;
    public int playerSide;

    private void Awake() {
        gc = GameObject.Find("gameController").GetComponent<gameController>();
        masterAudio = GameObject.Find("audioCenter").GetComponent<AudioSource>();
    }

    private void Start() {
        if (canSpeak) {
            StartSpeaking();
        }
    }

    private void StartSpeaking() {
        speakBool = true;
        // The first bleat comes 3 to 20 seconds after start; later ones come 10 to 20 seconds
        // apart.
        nextBleat = Time.time + Random.Range(3,20f);
        StartCoroutine(KeepSpeaking());
    }

    private System.Collections.IEnumerator KeepSpeaking() {
        // The loop checks speakBool once per frame, so StopSpeaking takes effect on the next
        // check, after any bleat in progress has finished.
        while (speakBool) {
            if (Time.time > nextBleat) {
                sheepObject.SetActive(false);
                sheepBaaObject.SetActive(true);
                // Volume is copied from the master source on each bleat, so master volume changes
                // apply to the next bleat.
                audio.volume = masterAudio.volume;
                audio.pitch = Random.Range(0.9f,1.1f);
                audio.Play();
                // The baa pose is held for 1.1 seconds while the sound plays, and nextBleat is not
                // checked during this time.
                yield return new WaitForSeconds(1.1f);
                sheepObject.SetActive(true);
                sheepBaaObject.SetActive(false);
                nextBleat = Time.time+Random.Range(10f,20f);
            }
            yield return null;
        }
    }

    public void StopSpeaking() {
        speakBool = false;
    }



    public void UpdateMMSortingOrder() {
        // Nearer objects (smaller z) get a higher order and draw on top. For example, z = 0 gives
        // 2000 - 1000 = 1000, and z = 5 gives 2000 - 1050 = 950.
        objectMaterial.sortingOrder = 2000 - (int)((transform.position.z + 100f) * 10f);
        if(objectMaterial2)
            objectMaterial2.sortingOrder = 2000 - (int)((transform.position.z + 100f) * 10f);
    }



    public void UpdateSortingOrder() {
        // Two-player games sort by depth. Otherwise the order comes from x scaled by sortingFixer
        // plus 300, so x = 2 with a fixer of 1 gives 320.
        if (gc.local2PlayerGame) {
            objectMaterial.sortingOrder = 2000 - (int)((transform.position.z + 100f) * 10f);
            if (objectMaterial2)
                objectMaterial2.sortingOrder = 2000 - (int)((transform.position.z + 100f) * 10f);
        } else {
            objectMaterial.sortingOrder = (int)((transform.position.x*10f) * gc.sortingFixer) + 300;
            if (objectMaterial2)
                objectMaterial2.sortingOrder = (int)((transform.position.x * 10f) * gc.sortingFixer) + 300;
        }
    }



    public void FadeToUnderwater() {
        StartCoroutine(StartFadeNow());
    }

    private System.Collections.IEnumerator StartFadeNow() {
        // With the 4 s wait, the 1 s tween delay and the 1.5 s fade, the tint is complete about
        // 6.5 seconds after FadeToUnderwater is called.
        yield return new WaitForSeconds(4f);
        itemSpriteRenderer.DOColor(new Vector4(0.43f, 0.66f, 1f, 0.55f), 0.3f*5)
            .SetDelay(0.2f*5);
        if (itemSpriteRenderer2) {
            itemSpriteRenderer2.DOColor(new Vector4(0.43f, 0.66f, 1f, 0.55f), 0.3f*5)
                .SetDelay(0.2f*5);
        }
    }



    public void OnTriggerEnter(Collider other) {
        // Four 0.15 s scale tweens are staggered by their delays so they run back to back, ending
        // at unit scale 0.6 seconds after contact.
        transform.DOScale(new Vector3(1.125f, 0.975f, 0.875f), 0.15f);
        transform.DOScale(new Vector3(0.95f, 1.025f, 1.075f), 0.15f).SetDelay(0.15f);
        transform.DOScale(new Vector3(1.05f, 0.975f, 0.95f), 0.15f).SetDelay(0.3f);
        transform.DOScale(new Vector3(1, 1, 1), 0.15f).SetDelay(0.45f);
        // Forces an immediate bleat, but only if the KeepSpeaking loop is running.
        nextBleat = 0;
    }
}
