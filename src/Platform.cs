/*
 * Follows PlayerController.maxY upward by lerping toward (0, maxY, 0) every frame. It enables the
 * kill zone once maxY passes activateKillzoneLimit. Cancelling a game snaps it back to the origin
 * and disables the kill zone.
 */
using UnityEngine;

public class Platform : MonoBehaviour
{
    public PlayerController player;

    public bool isKillZoneEnabled = false;
    public GameObject killzone;
    public float lerpSpeed = 1;

    public int activateKillzoneLimit = 10;

    private void Awake()
    {
        GameManager.onGameCanceled += OnGameCanceled;
    }

    void OnGameCanceled()
    {
        transform.position =  Vector3.zero;
        killzone.SetActive(false);
        isKillZoneEnabled = false;
    }

    void Update()
    {
        // Each frame closes a fraction lerpSpeed * smoothDeltaTime of the gap, which is about 1/60
        // at speed 1 and 60 fps.
        transform.position = Vector3.Lerp(transform.position, new Vector3(0, PlayerController.maxY, 0), lerpSpeed * Time.smoothDeltaTime);

        if (!isKillZoneEnabled && PlayerController.maxY > activateKillzoneLimit)
        {
            isKillZoneEnabled = true;
            killzone.SetActive(true);
        }
    }

    private void OnDestroy()
    {
        GameManager.onGameCanceled -= OnGameCanceled;
    }
}
