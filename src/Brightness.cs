/*
 * Applies a full-screen brightness pass: each rendered frame is copied through a material built
 * from the assigned shader, with the current brightness pushed into its _Brightness property. The
 * value starts from the saved PREF_gamma preference when one exists and can be changed at runtime
 * through SetBrightness. The material is made on first use and destroyed when the component is
 * disabled.
 */
using UnityEngine;
using System;

[ExecuteInEditMode]
[AddComponentMenu("Image Effects/Color Adjustments/Brightness")]
public class Brightness : MonoBehaviour
{
    #region Variables
    public Shader shaderDerp;
    /// <summary>
    /// Range only limits the inspector slider, so SetBrightness and the saved preference can still
    /// set values outside 0.5 to 2.
    /// </summary>
    [Range(0.5f, 2f)]
    public float brightnessf = 1f;
    private Material m_Material;
    #endregion

    #region Monobehaviour Functions
    void OnEnable()
    {
        if (!SystemInfo.supportsImageEffects)
        {
            enabled = false;
            return;
        }
        if (!shaderDerp || !shaderDerp.isSupported)
            enabled = false;
        if (PlayerPrefs.HasKey("PREF_gamma"))
            brightnessf = PlayerPrefs.GetFloat("PREF_gamma");
    }
    #endregion

    #region Properties
    Material material
    {
        get
        {
            if (m_Material == null)
            {
                m_Material = new Material(shaderDerp);
                m_Material.hideFlags = HideFlags.HideAndDontSave;
            }
            return m_Material;
        }
    }
    #endregion

    #region Monobehaviour Functions
    void OnDisable()
    {
        if (m_Material)
        {
            DestroyImmediate(m_Material);
        }
    }
    #endregion

    #region Public Functions
    public void SetBrightness(float f)
    {
        brightnessf = f;
    }
    #endregion

    #region OnRenderImage
    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        material.SetFloat("_Brightness", brightnessf);
        Graphics.Blit(source, destination, material);
    }
    #endregion

}
