/*
 * Applies a language by assigning textures[t] to the _MainTex slot of materials[t]. textures needs
 * at least as many entries as materials.
 */
using UnityEngine;

public class MultilanguageBank : MonoBehaviour
{
    public Material[] materials;
    public Texture[] textures;

    public void Set()
    {
        for (int t = 0; t < materials.Length; t++)
        {
            materials[t].SetTexture("_MainTex", textures[t]);
        }
    }
}
