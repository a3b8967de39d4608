using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sits across an obstacle's gap: each box passing it scores one point, once until Reset.
/// </summary>
public class ScoreTrigger : MonoBehaviour
{
	readonly HashSet<PlayerBox> _scoredBoxes = new HashSet<PlayerBox>();

	public void OnBoxTriggered(PlayerBox box)
	{
		if (_scoredBoxes.Add(box))
		{
			GameManager.Instance.AddScore(1);
		}
	}

	/// <summary>
	/// Called by ObstacleObject when it places or parks the obstacle.
	/// </summary>
	public void Reset()
	{
		_scoredBoxes.Clear();
	}
}
