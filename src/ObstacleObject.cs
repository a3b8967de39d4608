/*
 * Pooled obstacle slot. Activate resets its score trigger and shows the skin of a randomly chosen
 * pattern. When that pattern has spawn points, it also instantiates a new player box at one of
 * them, half the time. Deactivate hides the skin and parks the slot 200 units below the origin.
 * ObstaclePattern pairs a skin with its box spawn points.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObstacleObject : MonoBehaviour
{
    public List<ObstaclePattern> obstacles = new List<ObstaclePattern>();
    ObstaclePattern _currentObstacle;

    public GameObject playerBoxRef;
    public ScoreTrigger scoreTrigger;
    public void Activate()
    {
        scoreTrigger.Reset();

        if (_currentObstacle != null)
            _currentObstacle.skin.SetActive(false);

        _currentObstacle = obstacles[Random.Range(0, obstacles.Count)];
        _currentObstacle.skin.SetActive(true);

        // Random.Range(0, 100) returns 0 to 99, so values below 50 give an even chance.
        if (_currentObstacle.playerBoxSpawnPoints.Length > 0 && Random.Range(0,100) < 50)
        {
        
            var target = _currentObstacle.playerBoxSpawnPoints[Random.Range(0, _currentObstacle.playerBoxSpawnPoints.Length)];
            var newPlayerBox = Instantiate(playerBoxRef, target.position, target.rotation);

            
            // Example: scale 0.7 gives an offset of 0.3, so the box is lowered by 0.15, while
            // scale 1 leaves its height unchanged.
            float scaleRand = Random.Range(0.7f, 1f);
            newPlayerBox.transform.localScale = new Vector3(scaleRand, scaleRand, scaleRand);
            float offset = 1 - scaleRand;
            newPlayerBox.transform.position = new Vector3(newPlayerBox.transform.position.x,
                                                          newPlayerBox.transform.position.y- offset/2,
                                                          newPlayerBox.transform.position.z);
        }
    }

    public void Deactivate()
    {
        if (_currentObstacle != null)
            _currentObstacle.skin.SetActive(false);

        scoreTrigger.Reset();
        transform.position = Vector3.down*200;
    }
}
[System.Serializable]
public class ObstaclePattern
{
    public GameObject skin;
    public Transform[] playerBoxSpawnPoints;
}
