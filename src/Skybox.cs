using UnityEngine;

public class skybox : MonoBehaviour
{
    [SerializeField] float time = 2.5f;
    [SerializeField] private Color currentColor, targetColor, lerpedColor;
    [SerializeField] private float lerpedFactor;
    /// <summary>
    /// Only red, green and blue are randomised. The Color constructor sets alpha to 1.
    /// </summary>
    [SerializeField] private float[] rgba = new float[3];
    Material sbox;
    // Start is called before the first frame update
    void Start()
    {
        sbox = RenderSettings.skybox;
        currentColor = sbox.GetColor("_GroundColor");
    }

    void FixedUpdate()
    {
        ColorChange();
    }
    
    // Color change function that will over a time of n from a "target color" to a "current color" 
    // while updating what the current color is
    void ColorChange()
    {
        // With time = 2.5, one fade takes about 2.5 seconds. Inside FixedUpdate, Time.deltaTime is
        // the fixed timestep.
        lerpedFactor += Time.deltaTime / time;

        // The new fade starts from the old target, so the colour never jumps. A new random target
        // is then picked.
        if (lerpedFactor >= 1f | lerpedColor == targetColor)
        {
            lerpedFactor = 0f;
            currentColor = targetColor;
            for(int i = 0; i < rgba.Length; i++)
            {
                rgba[i] = Random.Range(0f, 1f);
            }
            targetColor = new Color(rgba[0], rgba[1], rgba[2]);
        }

        lerpedColor = Color.Lerp(currentColor, targetColor, lerpedFactor);
        sbox.SetColor("_GroundColor", lerpedColor);
    }
}
