/*
 * Recycles a pool of obstacle objects upward as the player climbs, placing them 15 units apart.
 * The pool's front item is moved to each new spawn point and then sent to the back of the list.
 * Cancelling a game resets the spawn point to zero and the check height to 1, and hides every
 * item.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObstacleManager : MonoBehaviour
{
    public float nextCheckY;
    public PlayerController player;
    public Vector3 nextSpawnPoint = Vector3.zero;
    public List<ObstacleObject> obstacleObjects = new List<ObstacleObject>();

    private void Awake()
    {
        GameManager.onGameCanceled += OnGameCanceled;
    }
    void OnGameCanceled()
    {
        nextSpawnPoint = Vector3.zero;
        nextCheckY = 1;
        foreach (var item in obstacleObjects)
        {
            item.Deactivate();
        }
    }

    private void OnDestroy()
    {
        GameManager.onGameCanceled -= OnGameCanceled;
    }

    public void CreateObstacle(Vector3 position)
    {
        var target = obstacleObjects[0];
        target.transform.position =position;
        obstacleObjects.RemoveAt(0);
        obstacleObjects.Add(target);
        target.Activate();
    }

    void Update()
    {
        if(PlayerController.maxY > nextCheckY)
        {
            nextSpawnPoint = nextSpawnPoint + new Vector3(0, 15f, 0);
            // Example: once maxY passes 1, an obstacle spawns at 15 and the next check becomes 5;
            // passing 5 spawns the next one at 30 with a check at 20.
            nextCheckY = nextSpawnPoint.y - 10;
            CreateObstacle(nextSpawnPoint);
        }
    }
}
