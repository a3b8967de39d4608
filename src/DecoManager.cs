/*
 * Recycles a fixed pool of decoration objects upward as the player climbs. In each frame where
 * PlayerController.maxY passes nextCheckY, the check height and spawn point both rise 10 units.
 * The pool's front item is then moved to that point, sent to the back of the list and reactivated.
 * Cancelling a game rewinds both counters to zero and hides every item.
 */
using System.Collections.Generic;
using UnityEngine;

public class DecoManager : MonoBehaviour
{
    public float nextCheckY;
    public PlayerController player;
    public Vector3 nextSpawnPoint = Vector3.zero;
    public List<DecoObject> decoObjects = new List<DecoObject>();

    private void Awake()
    {
        GameManager.onGameCanceled += OnGameCanceled;
    }
    void OnGameCanceled()
    {
        nextSpawnPoint = Vector3.zero;
        nextCheckY = 0;
        foreach (var item in decoObjects)
        {
            item.Deactivate();
        }
    }

    private void OnDestroy()
    {
        GameManager.onGameCanceled -= OnGameCanceled;
    }

    public void CreateDeco(Vector3 position)
    {
        var target = decoObjects[0];
        target.transform.position = position;
        decoObjects.RemoveAt(0);
        decoObjects.Add(target);
        target.Activate();
    }

    void Update()
    {
        if (PlayerController.maxY > nextCheckY)
        {
            nextCheckY += 10;
            nextSpawnPoint = nextSpawnPoint + new Vector3(0, 10f, 0);
            CreateDeco(nextSpawnPoint);
        }
    }
}
