/*
 * Keeps one spawned copy of a prefab under this object: when the copy is gone, a new one is made
 * with the given sprite, this object's lower-case name and the given ObjType. With LargePattern
 * on, a copy moved to another parent counts as gone, so a replacement spawns while the moved copy
 * stays where it is. Start takes an existing single child as the copy and finds the particle
 * system named "eat".
 */
using UnityEngine;

public class ObjController: MonoBehaviour
{
    [SerializeField]
    private Sprite sprite;

    [SerializeField]
    private GameObject Prefabs;

    ModelDrag drag;

    public ObjType type;

    public GameObject clone;

    bool respawnQueued;

    bool spawnedOnce;

    ParticleSystem particle;

    [SerializeField]
    [Header("开启后改变父物体就立即克隆")]
    private bool LargePattern;

    // Use this for initialization
    void Start()
    {
        if (transform.childCount == 1)
        {
            // Only exactly one child is taken as the existing copy; otherwise clone stays null and
            // the first Update spawns at once.
            clone = transform.GetChild(0).gameObject;
        }

        particle = GameObject.Find("eat").GetComponent<ParticleSystem>();
    }

    /// <summary>
    /// The first spawn is immediate with no particles. Later spawns wait one second, and respawnQueued
    /// stops Invoke from being queued every frame.
    /// </summary>
    private void Update()
    {
        if (clone == null)
        {
            if (!respawnQueued)
            {
                if (!spawnedOnce)
                {
                    Spawn();
                    spawnedOnce = true;
                    return;
                }
                Invoke("Spawn", 1);
                respawnQueued = true;
            }
        }
        else
        {
            if (LargePattern)
            {
                if (clone.transform.parent != transform)
                {
                    clone = null;
                }
            }
        }
    }

    void Spawn()
    {
        clone = Instantiate(Prefabs, transform);
        clone.GetComponent<SpriteRenderer>().sprite = sprite;
        clone.transform.localPosition = Vector3.zero + Vector3.down * 0.00001f;
        clone.name = name.ToLower();
        drag = clone.GetComponent<ModelDrag>();
        var order = clone.GetComponent<OrderContrl>();
        // Both type fields on OrderContrl are set before FitBox runs.
        order.type = order._type = type;
        order.FitBox();
        if (spawnedOnce)
        {
            particle.transform.position = clone.transform.position;
            particle.Play();
        }
        // Clearing the flag lets Update queue the next delayed Spawn once this copy is gone again.
        respawnQueued = false;
    }
}
