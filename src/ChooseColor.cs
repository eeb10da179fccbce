/*
 * On each enable, the renderer gets a texture drawn at random from the textures array.
 */
using UnityEngine;

public class ChooseColor : MonoBehaviour
{
    public Texture[] textures;
    private void OnEnable()
    {
        Color();
    }

    public void Color()
    {
        int ran = Random.Range(0, textures.Length);
        GetComponent<Renderer>().material.mainTexture = textures[ran];
    }
}
