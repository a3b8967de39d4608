/*
 * Holds the selected skin id statically, saves it to PlayerPrefs and notifies listeners. Awake
 * restores the saved id, falling back to Default.
 */
using UnityEngine;

public class SkinManager : MSingleton<SkinManager>
{
    public static string CURRENT_SKIN;
    public System.Action onSkinChanged;
    public override void Awake()
    {
        base.Awake();
        SelectNewSkin(PlayerPrefs.GetString("CURRENT_SKIN", "Default"));
    }

    public void SelectNewSkin(string skinToSelect)
    {
        CURRENT_SKIN = skinToSelect;
        PlayerPrefs.SetString("CURRENT_SKIN", skinToSelect);
        onSkinChanged?.Invoke();
    }
}
