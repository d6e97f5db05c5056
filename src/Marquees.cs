using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Cycles the sprite list across the child renderers so the lights appear to run in order.
/// </summary>
public class Marquees : MonoBehaviour
{
    [SerializeField]
    [Header("跑马灯的图片按照先后顺序放入")]
    List<Sprite> sprites;

    List<SpriteRenderer> Srs = new List<SpriteRenderer>();

    [SerializeField]
    [Header("间隔时间")]
    float time = 1;
    // Use this for initialization
    void Start()
    {
        for (int j = 0; j < transform.childCount; j++)
        {
            SpriteRenderer temp = transform.GetChild(j).GetComponent<SpriteRenderer>();
            if (temp != null)
            {
                Srs.Add(temp);
            }
        }
        StartCoroutine(Flashy());
    }

    int index = 0;

    IEnumerator Flashy()
    {
        while (true)
        {
            yield return new WaitForSeconds(time);
            // index only ever grows, and the modulo below keeps the lookup in range.
            index++;

            for(int i = 0; i < Srs.Count; i++)
            {
                // Wraps by the sprite count, so any number of sprites cycles through the renderers.
                // With 3 sprites at index 1, 3 renderers show sprites 1, 2 and 0.
                Srs[i].sprite = sprites[(i + index) % sprites.Count];
            }
        }
    }
}
