using UnityEngine;

/// <summary>
/// On an effect inside a scrolled, clipped panel: Clip shows the effect's renderers only while the
/// effect, localHeight tall around its position, lies wholly inside the panel's window.
/// </summary>
public class UIParticleClip : MonoBehaviour
{
    public float localHeight = 0f;

    public void SetLocalHeight(float fHeight)
    {
        localHeight = fHeight;
        Clip();
    }

    public void Clip()
    {
        UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
        bool bVisible = true;
        if (panel != null)
        {
            Vector3 half = transform.TransformVector(new Vector3(0f, localHeight * 0.5f, 0f));
            bVisible = panel.IsVisible(transform.position + half) && panel.IsVisible(transform.position - half);
        }
        foreach (Renderer renderer in GetComponentsInChildren<Renderer>(true))
        {
            renderer.enabled = bVisible;
        }
    }
}
