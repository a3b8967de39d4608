/*
 * Each tap shows the next material, wrapping back to index 0 after the last.
 */
using UnityEngine;

public class SkinBell : BaseSkin
{
	public Renderer renderer;
	public Material[] materials;
	public int current = -1;

	public override void OnTap()
	{
		current++;
		if(current >= materials.Length)
		{
			current = 0;
		}

		renderer.material = materials[current];

		base.OnTap();
	}
}
