/*
 * Picks a random theme different from the current one. It then fades the camera background, sprite
 * tint, ambient equator colour and fog colour toward that theme over three seconds. Choosing a new
 * theme restarts the fade.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ThemeManager : MSingleton<ThemeManager>
{
	public Theme currenTheme;
	public Camera camera;
	public SpriteRenderer renderer;

	public List<Theme> themes = new List<Theme>();

	// Use this for initialization
	void Start ()
	{
		SetNewTheme();
	}
	
	public void SetNewTheme()
	{
		var newTheme = themes[Random.Range(0, themes.Count)];
		// Rerolls until the pick differs, so once a theme is current the list needs a second,
		// different entry.
		while(newTheme == currenTheme)
		{
			newTheme = themes[Random.Range(0, themes.Count)];
		}

		currenTheme = newTheme;

		StopAllCoroutines();
		StartCoroutine("ApplyCurrentTheme");
	}

	IEnumerator ApplyCurrentTheme()
	{
		float overTime = 3.0f;
		float t = 0.0f;

		while(t < overTime)
		{
			float p = t / overTime;

			// Each frame blends from the current colour, not from a fixed start, by a factor p
			// rising toward 1. Colours therefore move fast at first, and the fade ends at t = 3
			// with p still just under 1.
			camera.backgroundColor = Color.Lerp(camera.backgroundColor, currenTheme.cameraColor, p);
			renderer.color = Color.Lerp(renderer.color, currenTheme.gradientColor, p);
			RenderSettings.ambientEquatorColor = Color.Lerp(RenderSettings.ambientEquatorColor, currenTheme.ambientColor, p);
			RenderSettings.fogColor = Color.Lerp(RenderSettings.fogColor, currenTheme.fogColor, p);

			t += Time.deltaTime;
			yield return null;
		}
	}
}

[System.Serializable]
public class Theme 
{
	public Color cameraColor;
	public Color gradientColor;
	public Color ambientColor;
	public Color fogColor;
}
