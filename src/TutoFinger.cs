/*
 * playAni enables only the SpriteRenderer whose object is named "sprite" plus the index, so
 * playAni(2) shows sprite2. Every other renderer under this object is disabled.
 */
using UnityEngine;

public class TutoFinger : MonoBehaviour
{
    public void playAni(int aniDex)
    {
        SpriteRenderer[] sprites = transform.GetComponentsInChildren<SpriteRenderer>();
        for (int i = 0; i < sprites.Length; i++)
        {
            if (sprites[i].gameObject.name == "sprite" + aniDex)
            {
                sprites[i].enabled = true;
            }
            else
            {
                sprites[i].enabled = false;
            }
        }
    }
}
