/*
 * Steps a material's main texture through a grid of frames, uvAnimationTileX across by
 * uvAnimationTileY down, advancing framesPerSecond frames each second and looping.
 */
using UnityEngine;

[System.Serializable]
public class animated_textureUV : MonoBehaviour
{

    public int uvAnimationTileX = 3;
    public int uvAnimationTileY = 3;//nb de frame par ligne & colonne
    public float framesPerSecond = 10.0f;
    public int oldIndex;
    public void Update()
    {
        int index = (int)(Time.time * framesPerSecond);
        index = index % (uvAnimationTileX * uvAnimationTileY);

        // The material is only touched when the frame index changes.
        if (oldIndex == index) return;
        oldIndex = index;

        Vector2 size = new Vector2(1.0f / uvAnimationTileX, 1.0f / uvAnimationTileY);
        int uIndex = index % uvAnimationTileX;

        int vIndex = index / uvAnimationTileX;

        // For a 3 by 3 grid at 10 fps, at 1.25 s the index is 12 % 9 = 3, giving u 0 and v 1. The
        // offset is then (0, 1 - 1/3 - 1/3 = 1/3), the second row from the top.
        Vector2 offset = new Vector2(uIndex * size.x, 1.0f - size.y - vIndex * size.y);
        renderer.material.SetTextureOffset("_MainTex", offset);
        renderer.material.SetTextureScale("_MainTex", size);
    }
}
