/*
 * On start, puts a copy of Prefab under each child in order, one every 0.3 seconds, so with 4
 * children the last appears after 1.2 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StartPointTree : MonoBehaviour
{
    [SerializeField]
    private Sprite[] sprites;
    [SerializeField]
    private GameObject Prefab;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(GrowUp());
    }

   private IEnumerator GrowUp()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            yield return new WaitForSeconds(0.3f);
            Instantiate(Prefab,transform.GetChild(i));
        }
    }
}
