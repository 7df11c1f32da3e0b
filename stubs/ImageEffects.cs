// Stand-in for the standard image effects that TwirlEffect, VortexEffect and SepiaToneEffect extend: the material made from the shader, and the distortion blit, over the engine stand-in's renderer.
using UnityEngine;

public class ImageEffectBase : MonoBehaviour
{
	public Shader shader;
	Material madeMaterial;
	protected Material material
	{
		get
		{
			if (madeMaterial == null) madeMaterial = new Material(shader);
			return madeMaterial;
		}
	}
}

public static class ImageEffects
{
	public static void RenderDistortion(Material material, RenderTexture source, RenderTexture destination, float angle, Vector2 center, Vector2 radius)
	{
		material.SetFloat("_Angle", angle);
		material.SetVector("_CenterRadius", new Vector4(center.x, center.y, radius.x, radius.y));
		Graphics.Blit(source, destination, material);
	}
}
