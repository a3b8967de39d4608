/*
 * Shows one random back variant and one random front variant, hiding the pair shown before;
 * Deactivate only hides the current pair.
 */
using System.Collections.Generic;
using UnityEngine;

public class DecoObject : MonoBehaviour
{
    public List<GameObject> back = new List<GameObject>();
    public List<GameObject> front = new List<GameObject>();
    GameObject _currentBack;
    GameObject _currentFront;


    public void Activate()
    {
        if (_currentBack != null)
            _currentBack.SetActive(false);

        // Integer Random.Range excludes its upper bound, so any index from 0 to Count - 1 can be
        // picked, and an empty list throws.
        _currentBack = back[Random.Range(0, back.Count)];
        _currentBack.SetActive(true);

        if (_currentFront != null)
            _currentFront.SetActive(false);

        _currentFront = front[Random.Range(0, front.Count)];
        _currentFront.SetActive(true);
    }

    public void Deactivate()
    {
        if (_currentBack != null)
            _currentBack.SetActive(false);

        if (_currentFront != null)
            _currentFront.SetActive(false);
    }
}
