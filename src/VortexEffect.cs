/*
 * Full-screen vortex: on every rendered frame, including in edit mode, passes angle, center and a
 * 0.4 default radius with the inherited material to ImageEffects.RenderDistortion.
 */
using UnityEngine;

[ExecuteInEditMode, AddComponentMenu("Image Effects/Displacement/Vortex")]
public class VortexEffect : ImageEffectBase
{
    public float angle = 50f;
    public Vector2 center = new Vector2(0.5f, 0.5f);
    public Vector2 radius = new Vector2(0.4f, 0.4f);

    private void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        ImageEffects.RenderDistortion(material, source, destination, this.angle, this.center, this.radius);
    }
}
