/*
 * This sows seeds from a dragged object. Each drag frame, it calls Sow with its OrderContrl on
 * every Container_Soil within 1 unit, and it starts a 53-degree tilt and the optional child
 * particle effect once. On drop, it snaps upright and stops the particles. With isF set, it only
 * tilts near soil and sows nothing. The soil list is refreshed on SceneContrl's LoadedScene event.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 播种
/// </summary>
public class SowSeed : MonoBehaviour
{
    ModelDrag drag;
    Container_Soil[] _Soils;
    OrderContrl order;
    Tweener tiltTween;
    Tweener tweener_2;
    ParticleSystem Ps;
    public bool isF;

    void Start()
    {
        drag = GetComponent<ModelDrag>();
        order = GetComponent<OrderContrl>();
        if (drag == null)
        {
            // When this object has no ModelDrag, both the ModelDrag and the OrderContrl come from
            // the parent.
            drag = transform.parent.GetComponent<ModelDrag>();
            order = transform.parent.GetComponent<OrderContrl>();
        }
        drag.DragEvent.AddListener(Sow);
        drag.OverEvent.AddListener(StopSow);

        _Soils = FindObjectsOfType<Container_Soil>();
        GameObject.Find("SceneContrl").GetComponent<SceneContrl>().LoadedScene.AddListener(() => _Soils = FindObjectsOfType<Container_Soil>());

        // The first child, if there is one, is expected to hold the particle system.
        if (transform.childCount > 0)
            Ps = transform.GetChild(0).GetComponent<ParticleSystem>();
    }



    void Update()
    {
      
    }
    /// <summary>
    /// 播种
    /// </summary>
    void Sow()
    {
        if(isF)
        {
            for (int i = 0; i < _Soils.Length; i++)
            {
                // The tiltTween check lets the isF tilt start only once per drag, however many
                // soils are near.
                if (Vector2.Distance(_Soils[i].transform.position, transform.position) < 1 && tiltTween == null)
                {
                    tiltTween = transform.DORotate(Vector3.forward * 53, 0.5f);
                }
            }
            return;
        }
        for (int i = 0; i < _Soils.Length; i++)
        {
            if (Vector2.Distance(_Soils[i].transform.position, transform.position) < 1)
            {
                // Sow is called on every nearby soil each drag frame; tiltTween only stops the
                // tilt and particles from restarting.
                _Soils[i].Sow(order);
                if (tiltTween == null)
                {
                    tiltTween = transform.DORotate(Vector3.forward * 53, 0.5f);
                    if (Ps != null)
                    {
                        Ps.Play();
                    }
                }
            }
        }
    }
    /// <summary>
    /// 停止播种
    /// </summary>
    void StopSow()
    {

        tiltTween.Kill();
        // Clearing the field lets the next drag start a fresh tilt and particles.
        tiltTween = null;
        // The object snaps upright at once, with no return tween.
        transform.eulerAngles = Vector3.zero;
        if (Ps != null)
        {
            Ps.Stop();
        }
    }
    void Init()
    {
      
    }
}
