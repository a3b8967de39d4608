/*
 * Serializable pairing of a skin id with its BaseSkin object.
 */
using UnityEngine;

[System.Serializable]
public class SkinData
{
    public string skinID;
    public BaseSkin skin;
}
