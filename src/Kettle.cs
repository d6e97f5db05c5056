/*
 * This waters soil while the kettle is dragged. Each drag frame, it checks whether the spout is
 * within 1.7 units of the point two units above any Container_Soil. If so, it shows water, plays
 * its sound, advances that soil's growth and tilts 33 degrees; otherwise it turns upright and
 * hides the effects. The soil list is refreshed on each LoadedScene event. tiltTween and
 * uprightTween each kill the other, so only one rotation runs at a time.
 */
using UnityEngine;
using DG.Tweening;
using Util;


public class Kettle : MonoBehaviour
{
    Container_Soil[] _Soils;
    ModelDrag drag;
    Transform spout;
    SceneContrl contrl;
    Transform pouring;
    Tweener tiltTween;
    Tweener uprightTween;
   /// <summary>
   /// IsNPK changes both where the water object is found and which growth count the seed soils
   /// need.
   /// </summary>
   public bool IsNPK;

    /// <summary>
    /// 音效
    /// </summary>
    AudioSource source;
    /// <summary>
    /// 特效
    /// </summary>
    GameObject Water;
     /// <summary>
     /// When Play is false, Water is never looked up or toggled.
     /// </summary>
     public bool Play=true;


    void Start()
    {
        contrl = FindObjectOfType<SceneContrl>();
        source = GetComponent<AudioSource>();
        if (Play)
        {
            if (!IsNPK)
            {
                // A plain kettle uses its parent's second child as water, and an NPK kettle uses
                // its own. With Play set on an NPK kettle, pouring and Water are therefore the
                // same child.
                Water = transform.parent.GetChild(1).gameObject;
                
            }
            else
            {
                Water = transform.GetChild(1).gameObject;
             
            }
        }
        
        contrl.LoadedScene.AddListener(Init);
        // Init runs once now and again on every LoadedScene event.
        Init();
        drag = GetComponent<ModelDrag>();
        // The ModelDrag may sit on the parent instead of on this object.
        if (drag == null)
        {
            drag = transform.parent.GetComponent<ModelDrag>();
        }
        drag.DragEvent.AddListener(() => {
            if (!Watering())
            {
                if(uprightTween==null)
                {
                    tiltTween?.Kill();
                    tiltTween = null;
                    // Turns back upright and stops pouring when not over soil; uprightTween keeps
                    // this from restarting each frame.
                    uprightTween = transform.DORotate(Vector3.zero, 0.3f);
                    StopPouring();
                }
                   
            }
        });

        // The spout must be the first child. A second child, if present, is the pouring effect.
        spout = transform.GetChild(0);

        if (transform.childCount > 1)
        {
            pouring = transform.GetChild(1);
        }

        drag.OverEvent.AddListener(() =>
        {
            StopPouring();
            if (uprightTween == null)
            {
                tiltTween?.Kill();
                tiltTween = null;
                // Rotation snaps to zero at once. The tween is still created so that uprightTween
                // is set and a later drag frame does not start another one.
                transform.eulerAngles = Vector3.zero;
                uprightTween = transform.DORotate(Vector3.zero, 0.3f);
            }
        });
    }

    // Hides the water and the pouring effect.
    void StopPouring()
    {
        if (Play)
        {
            Water.SetActive(false);
        }
        if (pouring != null)
            pouring.gameObject.SetActive(false);
    }

    /// <summary>
    /// 真正的浇水方法
    /// </summary>
    bool Watering()
    {
        for (int i = 0; i < _Soils.Length; i++)
        {
            // For example, soil at (0,0) and a spout at (0,1) are 1 unit from the target point
            // (0,2), so watering happens.
            if (Vector2.Distance(_Soils[i].Pos()+Vector2.up*2, spout.position) < 1.7f)
            {
                if (Play)
                {
                    Water.SetActive(true);
                }
                if (source != null && !source.isPlaying)
                {
                    source.Play();
                }
                // These four seed names grow only at a set Count: 2 for an NPK kettle and 1 for a
                // plain one. A plain watering also switches the tips sprite to sf.
                if(_Soils[i].PlantName== "Seed_ym"|| _Soils[i].PlantName == "Seed_mz"|| _Soils[i].PlantName == "Seed_td"|| _Soils[i].PlantName == "Seed_xhs")
                {
                    if (IsNPK && _Soils[i].Count == 2)
                    {
                        print(_Soils[i].Count);
                        _Soils[i].GrowUp();
                    }
                    if(!IsNPK&&_Soils[i].Count==1)
                    {
                        _Soils[i].GrowUp(); _Soils[i].TipsSr.sprite = _Soils[i].sf;
                    }
                  

                }
                    
                else
                {
                    // Other plants grow on any watering, and the tips sprite becomes js when Count
                    // is 1.
                    _Soils[i].GrowUp();
                if(_Soils[i].Count == 1)
                        _Soils[i].TipsSr.sprite = _Soils[i].js;
                }
                if (pouring != null && !pouring.gameObject.activeSelf)
                {
                    pouring.gameObject.SetActive(true);
                }
                if (tiltTween == null)
                {
                    uprightTween?.Kill();
                    uprightTween = null;
                    tiltTween = transform.DORotate(Vector3.forward * 33, 0.3f);
                }
                // Only the first soil in range is watered in a given frame.
                return true;
            }
        }
        return false;
    }

    void Init()
    {
        // FindObjectsOfType returns only active soils, so soils activated later are missed until
        // the next LoadedScene.
        _Soils = FindObjectsOfType<Container_Soil>();

    }
}
