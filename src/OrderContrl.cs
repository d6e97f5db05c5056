/*
 * Resolves where a draggable scene object ends up when it is dropped, and keeps its depth in step
 * with its screen height. Awake puts food-type and container colliders into the shared
 * ColliderController.AreaList and cliff colliders into cliffArea, and it looks up the ground
 * surface. Later drops scan those lists. Each drop runs from Update once the mouse is released:
 * food first tries BeEaten, then OutWorldBound may tween the object back into view. SetVessels
 * then picks a character's hand, head or body (TakeThing, Dressed, ChangeCap), a container
 * (CanMoveArea), a cliff endpoint (OnCliff), or the ground (Falled). Depth z comes from
 * SortingOrder. All placement goes through shared tween fields that KillDotween must clear before
 * a new move starts.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;
using UnityEngine.UI;
using Util;
using Object = UnityEngine.Object;
using UnityEngine.Audio;
using UnityArmatureComponent = DragonBones.UnityArmatureComponent;
using AnimationState = DragonBones.AnimationState;
using UnityEngine.Events;
using UnityEngine.Rendering;
using static UnityEngine.EventSystems.EventTrigger;

/// <summary>
/// Most of the object's setup depends on its ObjType: food and model objects take their collider
/// from a child named "box" and their renderer from a child named "zuotui", and every other type
/// uses its own components.
/// </summary>
public class OrderContrl : ObjProperty
{
    /// <summary>
    /// ModelDrag on the same object. Update watches its isClick to start a drop cycle, and Start
    /// subscribes to its Begin and Over events.
    /// </summary>
    public ModelDrag drag;

    /// <summary>
    /// Set to true the first frame drag.isClick is seen and cleared on mouse release, so each drag
    /// leads to exactly one drop resolution.
    /// </summary>
    private bool IsDrag = false;

    /// <summary>
    /// For food and model objects this is the renderer of the "zuotui" child, not the root's own
    /// renderer. Bounds, sprite swaps and sortingOrder fallbacks all use it.
    /// </summary>
    public SpriteRenderer Sr;
    /// <summary>
    /// Renderer of the optional "wuzi" child. Update shows it white while WashStain_time is
    /// non-negative and clear otherwise.
    /// </summary>
    private SpriteRenderer Wz;
    private List<SpriteRenderer> SRs = new List<SpriteRenderer>();


    /// <summary>
    /// Inspector value copied into the base type in Awake. Most drop logic reads _type, while
    /// GetObjType reads the base type, so code that changes the kind of object sets both.
    /// </summary>
    public ObjType _type;
    /// <summary>
    /// Inspector value copied into the base weight in Awake.
    /// </summary>
    public float _weight;

    /// <summary>
    /// Passed to SetVessels after a drop. CanMoveArea also uses it to test a container at the
    /// container's own centre height (true) or at this object's sprite bottom (false).
    /// </summary>
    [Header("使用重力")] public bool UseGravity = true;

    /// <summary>
    /// Only read on food-type objects that act as holders: TakeThing lists them as characters that
    /// can take items only while this is true and the component is enabled.
    /// </summary>
    [SerializeField] private bool CanTakeThing = true;

    public bool CantNeedFoodComeIn;

    /// <summary>
    /// Slots for the item held in the "zuoshou" hand, the "youshou" hand and on the "tou" head.
    /// TakeThing and ChangeCap fill them, and the held item clears its own slot in BeginEvent when
    /// it is dragged away.
    /// </summary>
    [HideInInspector] public OrderContrl OrderLeft;
    [HideInInspector] public OrderContrl OrderRight;
    [HideInInspector] public OrderContrl OrderCenter;

    public Vector3 position
    {
        get => transform.position;
        set => transform.position = value;
    }

    public Vector3 localPosition
    {
        get => transform.localPosition;
        set => transform.localPosition = value;
    }

    public Vector3 localScale
    {
        get => transform.localScale;
        set => transform.localScale = value;
    }

    /// <summary>
    /// World position recorded once in Awake, before any tween runs.
    /// </summary>
    public Vector3 StartPos;

    /// <summary>
    /// The active fall tween. Each Falled overload kills it and replaces it, so only one fall runs
    /// at a time.
    /// </summary>
    public Tweener FalledTween;

    /// <summary>
    /// Placement tweens for taking and hat fitting. They start only while the field is null, so
    /// KillDotween must null them before the next placement can animate.
    /// </summary>
    private Tweener PutTweener1;
    private Tweener PutTweener2;
    private Tweener PutTweener3;
    private Tweener PutTweener4;
    private Tweener PutTweener5;
    /// <summary>
    /// A negative value marks an ordinary item. Values 0 to 17 mark a hat and select which CapData
    /// table ChangeCap reads, and TakeThing's head placement applies only when this is negative.
    /// </summary>
    public int cap_ID = -1;
    public SortingGroup sorting;

    /// <summary>
    /// The single shared "eat" particle object, played when food is eaten or clothes are put on.
    /// </summary>
    private GameObject EatFx;

    private ParticleSystem system;

    private ScrollItem item;

    /// <summary>
    /// Supplies Cloths_Dic, which Dressed uses to find, by garment name, the sprite and offset for
    /// each limb.
    /// </summary>
    private Cloth cloth;

    /// <summary>
    /// The holder the object last left: a character, container or the ground. TakeThing, Dressed,
    /// ChangeCap and CanMoveArea skip this transform so a dropped item does not snap straight back
    /// to where it came from.
    /// </summary>
    public Transform LastParent;

    // 存放记录每一次的容器 主要用于卡牌还原
    public List<Transform> LastParents = new List<Transform>();


    /// <summary>
    /// Container filters, checked in CanMoveArea in this order. OnlySeed accepts only seed objects,
    /// OnlyHumanCantComeIn accepts anything but food, and OnlyHuman accepts only food.
    /// </summary>
    public bool OnlyHuman = false;
    public bool OnlyHumanCantComeIn = false;
    public bool OnlySeed = false;
    /// <summary>
    /// Slide tween toward a cliff endpoint started by OnCliff. InCliff stays true while the
    /// Neptune-scene slide runs.
    /// </summary>
    private Tweener Cliff;
    private bool InCliff = false;
    public bool CantModelHuman = false;
    /// <summary>
    /// When set, SetVessels drops any container that CanMoveArea found, so the object can only land
    /// on a character, a cliff or the ground.
    /// </summary>
    [Header("不能进任何容器的东西")] public bool CantComeIn = false;

    private MoveCamera moveCamera;


    public character Character;

    public BoxCollider box;

    public Sprite[] sprites;

    private SceneContrl sceneContrl;

    /// <summary>
    /// Seconds the stain stays visible. Stain sets it to 10 and Update counts it down.
    /// </summary>
    internal float WashStain_time;

    /// <summary>
    /// Number of SetVessels calls since the current drag began; BeginEvent resets it. Once it
    /// passes 9, SetVessels goes straight to the ground, which ends chains where OnCliff
    /// completions or ejected held items call SetVessels again.
    /// </summary>
    private int SetVesselsCount;

    /// <summary>
    /// Ground surface for this scene root. FutureYAboutGround gives the landing height under a
    /// point, and negative infinity means there is no ground below.
    /// </summary>
    public LinearEquation linearEquation;

    private void Awake()
    {
        // sceneContrl must be assigned before ScreenMaxY runs two lines below, because ScreenMaxY
        // reads its MainCamera.
        sceneContrl = GameObject.Find("SceneContrl").GetComponent<SceneContrl>();
        Init();
        // Called here so the first object to wake fills the static screen-top cache that every
        // instance's SortingOrder reads afterwards.
        ScreenMaxY();
        type = _type;
        weight = _weight;
        cloth = GameObject.Find("Cloth").GetComponent<Cloth>();
        if (type == ObjType.food || type == ObjType.model)
        {
            // A food or model object without a "box" child is reported by name here, just before
            // the lookup that needs it.
            if (transform.Find("box") == null)
            {
                Debug.LogError(name + "找不到box");
            }

            Collider2d = transform.Find("box").GetComponent<Collider2D>();
            Sr = transform.Find("zuotui").GetComponent<SpriteRenderer>();
        }
        else
        {
            Collider2d = GetComponent<Collider2D>();
            Sr = GetComponent<SpriteRenderer>();
        }

        if (type == ObjType.ground)
        {
            // Ground colliders overwrite the single shared GroundArea, so the last ground object
            // to wake is the one kept.
            ColliderController.GroundArea = Collider2d;
        }

        if (type == ObjType.cliff)
        {
            // Cliff colliders join the shared list that OnCliff scans on every drop.
            ColliderController.cliffArea.Add(Collider2d);
        }


        if (Collider2d != null)
        {
            if (type == ObjType.food || type == ObjType.container)
            {
                // Food colliders join this list so TakeThing can find characters, and container
                // colliders join it so CanMoveArea and GetMoveYDistance can find places to land.
                ColliderController.AreaList.Add(Collider2d);
            }
        }




        sorting = GetComponent<SortingGroup>();
        drag = GetComponent<ModelDrag>();
        if (drag != null && GetComponent<DragMoveCam>() == null) 
        {
            // DragMoveCam is added only when none is present, so waking a second time does not
            // stack components.
            gameObject.AddComponent<DragMoveCam>();
        }

        box = transform.GetComponent<BoxCollider>();


        Character = GetComponent<character>();

        FindObjectsOfType<OrderContrl>();
        StartPos = transform.position;

        EatFx = GameObject.Find("eat");

        // A single shared "eat" particle object is used. It is created from Resources only when
        // none is in the scene yet; every instance plays that one.
        if (!EatFx)
        {
            // Only the first instance that finds no "eat" object creates it. The fixed name lets
            // later instances and BeEaten find it with GameObject.Find.
            EatFx = Instantiate(Resources.Load<GameObject>("eat"));
            EatFx.name = "eat";
        }
        system = EatFx.GetComponent<ParticleSystem>();

        item = GetComponent<ScrollItem>();

        if (GetComponent<UnityArmatureComponent>() != null)
        {
            HasArmature = true;
        }

        // Non-food objects look up the ground now and again after every scene load, because
        // GetGround reads the "Ground" child of the current root.
        if (_type != ObjType.food)
        {
            GetGround();
        }


        sceneContrl.LoadedScene.AddListener(() =>
        {
            if (_type != ObjType.food)
            {
                GetGround();
            }
        });
    }

    private void Start()
    {
        // Read in Start rather than Awake, so SceneContrl.MainCamera only has to be ready by the
        // first frame. OutWorldBound uses its Left and Right limits.
        moveCamera = sceneContrl.MainCamera.GetComponent<MoveCamera>();
        if (transform.Find("wuzi"))
        {
            Wz = transform.Find("wuzi").GetComponent<SpriteRenderer>();
        }



        if (drag != null)
        {
            drag.BeginEvent.AddListener(() =>
            {
                // A new drag starts a fresh count for the SetVessels guard. Random.Range with
                // integers excludes the upper bound, so sound 15, 16, 17 or 18 plays.
                SetVesselsCount = 0;
                AudionManager.GetInstance().PlaySound(Random.Range(15, 19));
                // For clothes, sprites[1] is the sprite shown while dragging and sprites[0] the
                // one shown at rest (see OverEvent). With a single sprite it is kept while dragging.
                if (_type == ObjType.clothes && sprites.Length > 1)
                {
                    Sr.sprite = sprites[1];
                }

                if (sorting != null)
                {
                    // Sorting order 50 keeps the dragged object drawn above resting objects.
                    // Update and SetVessels set it back to 0 on release.
                    sorting.sortingOrder = 50;
                }

                // Hands and the head are children of a character, so a held item's grandparent is
                // that character. Clearing whichever slot points at this item lets the character
                // take something new.
                if (transform.parent != null)
                {
                    if (transform.parent.parent != null)
                    {
                        OrderContrl contrl = transform.parent.parent.GetComponent<OrderContrl>();
                        if (contrl != null)
                        {
                            if (contrl.OrderCenter == this)
                            {
                                contrl.OrderCenter = null;
                            }

                            if (contrl.OrderLeft == this)
                            {
                                contrl.OrderLeft = null;
                            }

                            if (contrl.OrderRight == this)
                            {
                                contrl.OrderRight = null;
                            }
                        }
                    }


                    // An object under a parent named "Grid" keeps that parent while being dragged.
                    // Anything else is detached through SetNullParent.
                    if (transform.parent.name != "Grid")
                    {
                        SetNullParent();
                    }
                }
                else
                {
                    SetNullParent();
                }

                if (Character != null)
                {
                    Character.SmileFace();
                }
            });

            drag.OverEvent.AddListener(() =>
            {
                if (_type == ObjType.clothes && sprites.Length != 0)
                {
                    Sr.sprite = sprites[0];
                }
            });
        }
    }

    private void Update()
    {
        // Clothes cannot be dragged while they sit anywhere under a FitScroll.
        if (ObjType.clothes == _type)
        {
            drag.enabled = transform.GetComponentInParent<FitScroll>() == null;
        }
        if (drag)
        {
            if (drag.isClick && !IsDrag)
            {
                IsDrag = true;
            }
        }

        if (IsDrag)
        {
            if (Input.GetMouseButtonUp(0))
            {
                // Undoes the layer 9 that SetNullParent set for the drag, on the object and on
                // every child CommonUtil.FindChild collects.
                gameObject.layer = 0;
               List<GameObject> list= new List<GameObject>() ;
                CommonUtil.FindChild(transform, list);
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i] != null)
                    {
                        list[i].layer = 0;
                    }
                }
                IsDrag = false;
                // Food that reaches a mouth is destroyed inside BeEaten. The early return skips
                // all placement for it.
                if (type == ObjType.food)
                {
                    if (BeEaten())
                    {
                        AudionManager.GetInstance().PlaySound(28);
                        return;
                    }
                }
                

                // The object goes back to sorting order 0 on the SortingGroup when there is one,
                // and otherwise on Sr.
                if(sorting != null)
                {
                    print("执行了没？");
                    sorting.sortingOrder = 0;
                }
                else
                {
                    Sr.sortingOrder = 0;

                }



                // Stops any tween still running from earlier so it cannot fight the placement that
                // follows.
                KillDotween();



                // Objects under "Grid" get no placement. For all others, OutWorldBound returning
                // true means a clamp tween is running and will call SetVessels when it completes,
                // so it is not called here.
                if (transform.parent != null)
                {
                    if (transform.parent.name != "Grid")
                    {
                        if (!OutWorldBound())
                        {
                            SetVessels(UseGravity);
                        }
                    }
                }
                else
                {
                    if (!OutWorldBound())
                    {
                        SetVessels(UseGravity);
                    }
                }

                if (Character != null)
                {
                    Character.GeneralFace();
                }
            }
        }

        #region levitate

        if (Wz != null)
        {
            // WashStain_time stops counting once below zero, so the stain stays hidden until Stain
            // sets it again.
            if (WashStain_time < 0)
            {
                Wz.color = UnityEngine.Color.clear;
            }
            else
            {
                WashStain_time -= Time.deltaTime;
                Wz.color = UnityEngine.Color.white;
            }
        }
        #endregion
        #region dragonBones
        // Plays "dj_2" in a loop once the one-shot "dj_1" started in LayEgg has finished.
        DragonBonesUtil.DragonPlayFinish(ref state_dj1, new DragonCallBack(() =>
        {
            state_dj2 = MyUAC.animation.Play("dj_2", -1);
        }));
        // After the one-shot "hd_ku" started in Falled finishes, the egg's muji armature loops
        // "hd".
        DragonBonesUtil.DragonPlayFinish(ref sui, new DragonCallBack(() =>
        {
            GetComponent<egg>().muji.animation.Play("hd", -1);
        }));
        #endregion
    }

    /// <summary>
    /// Prepares an object that is being picked up. It is cut loose from its holder and reparented
    /// to the scene root, and its history of containers is erased so any container can accept it
    /// again.
    /// </summary>
    public void SetNullParent()
    {
        if (Sr != null)
        {
            // Clears the sprite-mask setting so a container's mask no longer clips the sprite
            // while it is dragged.
            Sr.maskInteraction = SpriteMaskInteraction.None;
        }

        KillDotween();
        List<GameObject> objs = new List<GameObject>();
        CommonUtil.FindChild(transform, objs);
        // Layer 9 is set on the object and every child for the whole drag. Update sets them back
        // to 0 on release.
        gameObject.layer = 9;
        for (int i = 0; i < objs.Count; i++)
        {
            if (objs[i] != null)
            {
                objs[i].layer = 9;
            }
        }

        // Non-food objects ease back to unit scale, undoing the half scale given in a hand. An
        // object named "ym" eases to (2, 2, 1) instead. Food keeps its current scale.
        transform.DORotate(Vector3.zero, 0.15f);
        if (_type != ObjType.food)
        {
            if (name != "ym")
                transform.DOScale(Vector3.one, 0.15f);
            else
            {
                transform.DOScale(new Vector3(2, 2, 1), 0.15f);
            }
        }

        // The container the object came from is told through ComeOut before the link is cleared
        // below.
        if (LastParent != null)
        {
            var container = LastParent.GetComponent<Container>();
            if (container != null)
            {
                container.ComeOut();
            }
        }

        SetParent(transform.root);
        transform.DORotate(Vector3.zero, 0.2f);
        ClearLastParent();
    }

    /// <summary>
    /// Returns true and starts a 0.1 s clamp tween when the collider pokes past the bottom of the
    /// UICamera view or past MoveCamera's Left or Right limit. The tween calls SetVessels when it
    /// completes. Only one edge is handled per call, in the order bottom, left, right.
    /// </summary>
    private bool OutWorldBound()
    {
        var _box = GetComponent<BoxCollider>();
        if (GetBoundsBottomPoint(_box.bounds).y < GameObject.Find("UICamera").GetComponent<Camera>().ViewportToWorldPoint(Vector3.zero).y)
        {
            // The target keeps the pivot's offset from the collider bottom. Example: bottom at -6,
            // view bottom at -5 and pivot at -4 gives -5 + (-4 - -6) = -3, a lift of 2 that puts
            // the bottom on the edge.
            float move = GameObject.Find("UICamera").GetComponent<Camera>().ViewportToWorldPoint(Vector3.zero).y +
                         (transform.position.y - GetBoundsBottomPoint(_box.bounds).y);
            transform.DOMoveY(move, 0.1f).OnComplete(() => { SetVessels(UseGravity); });
            return true;
        }
        else if (GetBoundsLeftPoint(_box.bounds).x < moveCamera.Left)
        {
            // The edge is detected against moveCamera.Left, but the target is the left edge of
            // Camera.main's view, with the pivot's offset from the collider's left side added.
            float move = Camera.main.ViewportToWorldPoint(Vector3.zero).x +
                         (transform.position.x - GetBoundsLeftPoint(_box.bounds).x);
            transform.DOMoveX(move, 0.1f).OnComplete(() => { SetVessels(UseGravity); });
            return true;
        }
        else if (GetBoundsRightPoint(_box.bounds).x > moveCamera.Right)
        {
            // Mirror of the left case: the target is the right edge of Camera.main's view, with
            // the pivot's offset from the collider's right side added.
            var move = Camera.main.ViewportToWorldPoint(Vector3.one).x +
                       (transform.position.x - GetBoundsRightPoint(_box.bounds).x);
            transform.DOMoveX(move, 0.1f).OnComplete(() => { SetVessels(UseGravity); });
            return true;
        }


        return false;
    }

    /// <summary>
    /// Decides where a released object comes to rest. After 9 attempts it goes to the ground.
    /// Otherwise it tries a character through TakeThing, then the nearest container below, then a
    /// cliff, then the ground. The object can end up under a hand or head, inside a container
    /// through Container.ComeIn, sliding to a cliff endpoint, or falling onto the ground.
    /// </summary>
    public void SetVessels(bool UseGravity = false)
    {
        SetVesselsCount++;
        List<GameObject> objs = new List<GameObject>();
        CommonUtil.FindChild(transform, objs);
        // Puts the object and all of its children back on layer 0 and sorting order 0 before any
        // new parent is chosen.
        transform.gameObject.layer = 0;
        for (int i = 0; i < objs.Count; i++)
        {
            objs[i].layer = 0;
        }

        if (sorting != null)
        {
            sorting.sortingOrder = 0;
        }
        else
        {
            if (Sr != null)
            {
                Sr.sortingOrder = 0;
            }
        }

        if (Character)
        {
            // Resets the character component, if any, each time the object is set down.
            Character._Awake();
        }

        if (_type == ObjType.seed)
        {
            // Seeds always land upright.
            transform.eulerAngles = Vector3.zero;
        }

        var box = GetComponent<BoxCollider>();

        // A resting object keeps a box depth of 0.2. TakeThing sets the depth to 1 when the object
        // is held.
        box.size = new Vector3(box.size.x, box.size.y, 0.2f);


        // Landing height on the ground under the collider's bottom centre. Negative infinity means
        // no ground below, and each branch below checks for it.
        float y = linearEquation.FutureYAboutGround(GetBoundsBottomPoint(box.bounds));
        // Fallback after too many attempts: the object drops straight to the ground, and
        // containers, characters and cliffs are skipped.
        if (SetVesselsCount > 9)
        {
            SetParent(GameObject.FindGameObjectWithTag("Ground").transform);
            transform.DORotate(Vector3.zero, 0.15f);
            LastParent = linearEquation.transform;
            if (!float.IsNegativeInfinity(y))
            {
                // The pivot target y + Height/2 + (pivot - centre) sets the box bottom on the
                // ground. Example: ground at -3, height 2, pivot 0.5 above the centre gives a
                // pivot of -1.5, a centre of -2 and a bottom of -3.
                Falled(new Vector3(transform.position.x,
                    y + Height() / 2 + (transform.position.y - box.bounds.center.y),
                    SortingOrder(Vector2.up * y)), y);
            }
            else
            {
                Falled(
                    new Vector3(transform.position.x, transform.position.y,
                        SortingOrder(GetBoundsBottomPoint(box.bounds))), y);
            }
        }
        else
        {

            // Objects of type DontComeIn or animals are never offered to a character. When
            // TakeThing places the object, nothing else runs.
            if (_type != ObjType.DontComeIn && _type !=ObjType.animals)
            {
                if (TakeThing()){
                    return;
                }
            }

            // Clothes whose name contains "yi" are set to scale 1.5 before container or ground
            // placement.
            if (name.Contains("yi")&&type == ObjType.clothes)
            {
                localScale = new Vector3(1.5f, 1.5f, 1f);
            }



            var container = CanMoveArea();
            if (CantComeIn)
            {
                container = null;
            }

            // A container already recorded in LastParents is ignored, so an object just taken out
            // of it is not put straight back.
            if (container != null && !InLastParentsList(container))
            {
                if (!float.IsNegativeInfinity(y))
                {
                    // The container wins when its collider bottom is closer to the object's bottom
                    // than the ground is. Example: bottom at -1, ground at -4 (distance 3),
                    // container bottom at -2 (distance 1): the object enters the container.
                    if (Mathf.Abs(GetBoundsBottomPoint(box.bounds).y - y) >
                        Mathf.Abs(GetBoundsBottomPoint(container.GetComponent<OrderContrl>().Collider2d.bounds).y -
                                  GetBoundsBottomPoint(box.bounds).y))
                    {
                        container.GetComponent<Container>().ComeIn(LastParent, this);
                    }
                    else
                    {
                        if (OnCliff())
                        {
                            Debug.Log("进悬崖了！");
                        }
                        else


                        {
                            
                            SetParent(GameObject.FindGameObjectWithTag("Ground").transform);
                            transform.DORotate(Vector3.zero, 0.15f);
                            if (!float.IsNegativeInfinity(y))
                            {
                                // z is taken from the landing height, not the current height, so
                                // the object already sorts as if it were on the ground while it
                                // falls.
                                float z = SortingOrder(Vector2.up * y);
                                    
                                transform.position = new Vector3(position.x, position.y, z);
                                Falled(new Vector3(transform.position.x,
                                        y + Height() / 2 + (position.y - box.bounds.center.y),
                                        z), y);
                            }
                            else
                            {
                                // With no ground below, the object stays at its current height and
                                // z comes from the bottom of Sr's bounds.
                                float z = SortingOrder(Vector2.up * Sr.bounds.min.y);
                                transform.position = new Vector3(position.x, position.y, z);
                                Falled(
                                    new Vector3(transform.position.x, position.y, z), y);
                            }
                        }
                    }
                }
                else
                {
                    // With no ground below, a container that passed the checks is always entered.
                    container.GetComponent<Container>().ComeIn(LastParent, this);
                }
            }
            else
            {
                // With no container, a cliff gets the object first. OnCliff has already started
                // its slide when it returns true.
                if (OnCliff())
                {
                    return;
                }
                SetParent(GameObject.FindGameObjectWithTag("Ground").transform);
                transform.DORotate(Vector3.zero, 0.15f);
                // The ground's transform becomes LastParent, so it is the origin the next pick-up
                // skips.
                LastParent = linearEquation.transform;
                if (!float.IsNegativeInfinity(y))
                {
                    Falled(new Vector3(transform.position.x,
                        y + Height() / 2 + (transform.position.y - box.bounds.center.y),
                        SortingOrder(Vector2.up * y)), y);
                }
                else
                {
                    Falled(new Vector3(transform.position.x, transform.position.y,
                        SortingOrder(GetBoundsBottomPoint(box.bounds))), y);
                }
            }
        }
    }

    #region MyRegion

    public void SetParent(Transform parent)
    {
        transform.SetParent(parent);
    }

    public void SetActive(bool Active)
    {
        gameObject.SetActive(Active);
    }

    public Transform GetChild(int index)
    {
        return transform.GetChild(index);
    }

    /// <summary>
    /// Records tf in both places: LastParent steers the next holder search, and LastParents blocks
    /// re-entering any container recorded here until the object is picked up again.
    /// </summary>
    public void SetLastParent(Transform tf)
    {
        LastParent = tf;
        LastParents.Add(tf);
    }

    private bool InLastParentsList(Transform tf)
    {
        if (LastParents.Contains(tf))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    private void ClearLastParent()
    {
        LastParent = null;
        LastParents.Clear();
    }

    /// <summary>
    /// Swaps the BoxCollider for a freshly added one, used after the sprite changes. drag.box is
    /// set to the same new collider so dragging and placement share it.
    /// </summary>
    public void FitBox()
    {
        Destroy(box);
        drag.box = box = gameObject.AddComponent<BoxCollider>();
    }

    /// <summary>
    /// The fall time is sqrt(|dy| / 2) seconds with linear easing. Example: a drop of 8 units takes
    /// 2 s and a drop of 2 units takes 1 s.
    /// </summary>
    public void Falled(Vector3 vector)
    {
        FalledTween?.Kill();
        FalledTween = null;
        if (FalledTween == null)
        {
            FalledTween = transform.DOMove(vector, Mathf.Sqrt(Mathf.Abs(GetComponent<Collider>().bounds.center.y - vector.y) / 2))
                .SetEase(Ease.Linear);
        }
    }

    public void Falled(Vector3 vector, Transform Parent, Ease ease = Ease.Linear)
    {
        // The world target is converted into Parent's local space and then tweened as
        // localPosition. The result matches the world target only when Parent is the object's
        // current parent.
        Vector3 _vector = Parent.InverseTransformPoint(vector);
        FalledTween?.Kill();
        FalledTween = null;
        if (FalledTween == null)
        {
            FalledTween = transform
                .DOLocalMove(_vector, Mathf.Sqrt(Mathf.Abs(GetComponent<Collider>().bounds.center.y - vector.y) / 2))
                .SetEase(ease);
        }
    }

    private void Falled(Vector3 vector, float Y)
    {
        FalledTween?.Kill();
        FalledTween = null;
        // z is set at once, and only y is tweened, using the same sqrt(|dy| / 2) timing.
        transform.position = new Vector3(transform.position.x, transform.position.y, vector.z);
        print("调用这个方法了判断一下FalledTween" + FalledTween);
        if (FalledTween == null)
        {
            FalledTween = transform
                .DOMoveY(vector.y, Mathf.Sqrt(Mathf.Abs(GetComponent<Collider>().bounds.center.y - vector.y) / 2))
                .SetEase(Ease.Linear);
            FalledTween.OnComplete(() =>
            {
                if (name == "Egg")
                {
                    // An object named "Egg" turns into a container the first time it lands under a
                    // parent whose name contains "Ground". Checking that the sprite is not yet
                    // sprites[0] makes this happen only once.
                    if (transform.parent.name.Contains("Ground") && Sr.sprite != sprites[0])
                    {
                        AudionManager.GetInstance().GetSoundPoolList()[6].Play();
                        AudionManager.GetInstance().GetSoundPoolList()[7].Play();
                        egg egg =GetComponent<egg>();
                        if (egg != null)
                        {
                            if (egg.muji != null)
                            {
                                sui = egg.muji.animation.Play("hd_ku", -1);
                                sui.playTimes = 1;
                            }
                        }
                        
                        // The root and its first child both switch to sprites[0], and FitBox then
                        // resizes the collider to the new look.
                        Sr.sprite = sprites[0];
                        // Both the backing type and _type are switched, because GetObjType reads
                        // one and the drop logic reads the other.
                        type = _type = ObjType.container;
                        transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = sprites[0];
                        FitBox();
                    }
                }
            });
        }
    }


    /// <summary>
    /// Returns true when the object's bottom lies on a registered cliff and starts a slide to the
    /// nearer of the cliff's first two children. The object's own 2D collider is disabled during
    /// the raycasts, so the rays cannot hit it, and is enabled again before every return.
    /// </summary>
    private bool OnCliff()
    {
        if (Collider2d)
        {
            Collider2d.enabled = false;
        }

        var bottom = GetBoundsBottomPoint(GetComponent<BoxCollider>().bounds);
        // The bottom point counts as inside a collider when rays in all four directions hit the
        // same object.
        RaycastHit2D left = Physics2D.Raycast(bottom, Vector2.left);
        RaycastHit2D right = Physics2D.Raycast(bottom, Vector2.right);
        RaycastHit2D up = Physics2D.Raycast(bottom, Vector2.up);
        RaycastHit2D down = Physics2D.Raycast(bottom, Vector2.down);
        Collider2D CliffOfGround = null;
        if (left.collider != null && right.collider != null && up.collider != null && down.collider != null)
        {
            if (left.collider.gameObject == right.collider.gameObject &&
                up.collider.gameObject == right.collider.gameObject &&
                up.collider.gameObject == down.collider.gameObject)
            {
                CliffOfGround = down.collider;
            }
        }
            
        // Each cliff collider needs at least two children, whose positions are the two endpoints
        // the object can slide to.
        for (int i = 0; i < ColliderController.cliffArea.Count; i++)
        {
            var tmp = ColliderController.cliffArea[i];
            if (tmp != null)
            {
                    
                var itemBottom = GetBoundsBottomPoint(GetComponent<Collider>().bounds, tmp.transform);
                //悬崖判定
                if (SceneManager.GetActiveScene().name == "Neptune")
                {
                        
                    // In the Neptune scene, overlapping the cliff also counts as landing on it.
                    // The slide takes as many seconds as the distance in units, for example 3 s
                    // for 3 units, and InCliff stays set until it ends.
                    if (Intersects(GetComponent<Collider>().bounds, tmp.bounds,transform,tmp.transform)  || tmp==CliffOfGround)
                        
                    {
                        
                        Debug.Log("进悬崖了");
                        Vector3 A = tmp.transform.GetChild(0).position;
                        Vector3 B = tmp.transform.GetChild(1).position;
                        Vector3 tmpV =
                            Vector2.Distance(itemBottom, A) > Vector2.Distance(itemBottom, B)
                                ? B
                                : A;
                        InCliff = true;
                        KillDotween();
                        // A slide that is already running is not restarted, even though
                        // KillDotween ran just above.
                        if (Cliff == null)
                        {
                            Cliff = transform.DOMove(tmpV, Vector2.Distance(tmpV, transform.position));
                            Cliff.OnComplete((() => { InCliff = false; }));
                        }

                        if (Collider2d)
                        {
                            Collider2d.enabled = true;
                        }

                        return true;
                    }
                }
                else
                {
                    // Outside Neptune, only a bottom point inside the cliff counts. The slide runs
                    // six times faster (3 units take 0.5 s) and calls SetVessels again when it
                    // ends.
                    if (tmp == CliffOfGround)
                    {
                        Vector3 A = tmp.transform.GetChild(0).position;
                        Vector3 B = tmp.transform.GetChild(1).position;
                        Vector3 tmpV =
                            Vector2.Distance(itemBottom, A) > Vector2.Distance(itemBottom, B)
                                ? B
                                : A;
                        KillDotween();
                        if (Cliff == null)
                        {
                            Cliff = transform.DOMove(tmpV,  Vector2.Distance(tmpV, transform.position)/6).OnComplete((() =>
                            {
                                SetVessels(UseGravity);
                            }));

                        }

                        if (Collider2d)
                        {
                            Collider2d.enabled = true;
                        }

                        return true;
                    }
                }
            }
        }
        if (Collider2d)
        {
            Collider2d.enabled = true;
        }
        return false;
    }


    private bool TakeThing()
    {
        var boxCollider = GetComponent<BoxCollider>();
        // Holders are food-type objects from AreaList that allow taking and are enabled. The same
        // list is passed to Dressed, which appends model-type objects to it.
        List<OrderContrl> humanList = new List<OrderContrl>();
        for (int i = 0; i < ColliderController.AreaList.Count; i++)
        {
            if (ColliderController.AreaList[i] != null)
            {
                var tmp = ColliderController.AreaList[i].GetComponentInParent<OrderContrl>();
                if (tmp != null && tmp.GetObjType() == ObjType.food)
                {
                    if (tmp.CanTakeThing && tmp.enabled)
                    {
                        humanList.Add(tmp);
                    }
                }
            }
        }

        // Clothes go to Dressed. On success, sound 0 plays and the "eat" particles play at the
        // garment's position. If system is missing, the "eat" object is created again from
        // Resources.
        if (_type == ObjType.clothes && Dressed(humanList))
        {
            AudionManager.GetInstance().GetSoundPoolList()[0].Play();
            if (system != null)
                system.Play();
            else
            {
                EatFx = Instantiate(Resources.Load<GameObject>("eat"));
                EatFx.name = "eat";
                system = EatFx.GetComponent<ParticleSystem>();
            }

            EatFx.transform.position = position;
            system.Play();
            return true;
        }

        else if (GetObjType() != ObjType.container && GetObjType() != ObjType.cliff && GetObjType() != ObjType.ground &&
                 GetObjType() != ObjType.food && GetObjType() != ObjType.animals && GetObjType() != ObjType.dinosaur)
        {
            // Characters are tried in list order. For each one, the left hand is tried first, then
            // the right hand, then the head. The first match places the item and returns.
            for (int i = 0; i < humanList.Count; i++)
            {
                if (humanList[i].CanTakeThing && humanList[i].LastParent != transform)
                {
                    // A sleeping character takes nothing and the next one is tried.
                    if(humanList[i].Character.isSleep) continue;

                    // GetLeftHand returns negative infinity when there is no hand, so the 0.9
                    // distance check fails and no exception is raised.
                    if (humanList[i].OrderLeft != this && LastParent != humanList[i].transform &&
                        Vector2.Distance(transform.position, humanList[i].GetLeftHand()) < 0.9f)
                    {
                        var hand = humanList[i].transform.Find("zuoshou");
                        // When the hand has two children and the slot is filled, the item already
                        // held is pushed out. It gets its scale back unless it is "yi" clothing,
                        // its LastParent becomes this character, and it goes through SetVessels.
                        if (hand.childCount == 2 && humanList[i].OrderLeft != null)
                        {
                            if (!(humanList[i].OrderLeft.name.Contains("yi") &&
                                  humanList[i].OrderLeft._type == ObjType.clothes))
                            {
                                humanList[i].OrderLeft.transform.DOScale(Vector3.one, 0.3f);
                            }

                            humanList[i].OrderLeft.SetLastParent(humanList[i].transform);
                            humanList[i].OrderLeft.SetVessels(humanList[i].OrderLeft.UseGravity);
                        }

                        // The item joins the hand's layer, moves to the hand point over 0.3 s,
                        // shrinks to half scale unless it is "yi" clothing, draws at sorting order
                        // 6, and gets a box depth of 1.
                        transform.SetParent(hand);
                        gameObject.layer = hand.gameObject.layer;
                        if (PutTweener1 == null)

                        {
                            Vector2 vec = hand.InverseTransformPoint(humanList[i].GetLeftHand());
                            PutTweener1 = transform.DOLocalMove(vec, 0.3f);
                        }

                        if (PutTweener2 == null)
                        {
                            if (!(name.Contains("yi") && type == ObjType.clothes))
                            {
                                PutTweener2 = transform.DOScale(Vector3.one * 0.5f, 0.3f);
                            }
                        }

                        humanList[i].OrderLeft = this;
                        boxCollider.size = new Vector3(boxCollider.size.x, boxCollider.size.y, 1);
                        if (sorting != null)
                        {
                            sorting.sortingOrder = 6;
                        }
                        else
                        {
                            Sr.sortingOrder = 6;
                        }

                        return true;
                    }
                    else if (humanList[i].OrderRight != this && LastParent != humanList[i].transform &&
                             Vector2.Distance(transform.position, humanList[i].GetRightHand()) < 0.9f)
                    {
                        var hand = humanList[i].transform.Find("youshou");
                        if (hand.childCount == 2 && humanList[i].OrderRight != null)
                        {
                            if (!(humanList[i].OrderRight.name.Contains("yi") &&
                                  humanList[i].OrderRight._type == ObjType.clothes))
                            {
                                humanList[i].OrderRight.transform.DOScale(Vector3.one, 0.3f);
                            }

                            humanList[i].OrderRight.SetLastParent(humanList[i].transform);

                            humanList[i].OrderRight.SetVessels(humanList[i].OrderRight.UseGravity);
                        }

                        transform.SetParent(hand);
                        gameObject.layer = hand.gameObject.layer;
                        if (PutTweener1 == null)
                        {
                            Vector2 vec = hand.InverseTransformPoint(humanList[i].GetRightHand());
                            PutTweener1 = transform.DOLocalMove(vec, 0.3f);
                        }

                        if (PutTweener2 == null)
                        {
                            if (!(name.Contains("yi") && type == ObjType.clothes))
                            {
                                PutTweener2 = transform.DOScale(Vector3.one * 0.5f, 0.3f);
                            }
                        }

                        humanList[i].OrderRight = this;
                        boxCollider.size = new Vector3(boxCollider.size.x, boxCollider.size.y, 1);
                        if (sorting != null)
                        {
                            sorting.sortingOrder = 6;
                        }
                        else
                        {
                            Sr.sortingOrder = 6;
                        }

                        return true;
                    }
                    else if (cap_ID < 0 && humanList[i].OrderCenter != this && LastParent != humanList[i].transform)
                    {
                        // Only non-hat items (cap_ID below zero) go on a head this way. Hats go
                        // through Dressed and ChangeCap.
                        var head = humanList[i].transform.Find("tou");
                        
                        // The target sits above the head's top point by half the item's own
                        // height, so the item's bottom rests on the head. Its z is 0.0001 below
                        // the head point's z.
                        var headPos = new Vector3(humanList[i].GetHead().x,humanList[i].GetHead().y+(GetBoundsTopPoint(GetComponent<Collider>().bounds).y-GetBoundsBottomPoint(GetComponent<Collider>().bounds).y)/2,humanList[i].GetHead().z-0.0001f);
                        
                        

                        if (Vector2.Distance(GetBoundsBottomPoint(bounds()), head.position) < 0.900f)
                        {
                            // A single existing child of the head is treated as the item already
                            // on it: it goes back to sorting order 0, records this character as
                            // LastParent, and goes through SetVessels.
                            if (head.childCount == 1)
                            {
                                OrderContrl onHead = head.GetChild(0).GetComponent<OrderContrl>();
                                if (onHead != null)
                                {
                                    if (onHead.sorting != null)
                                    {
                                        onHead.sorting.sortingOrder = 0;
                                    }
                                    else
                                        onHead.Sr.sortingOrder = 0;

                                    onHead.LastParent = humanList[i].transform;
                                    onHead.SetVessels(onHead.UseGravity);
                                }
                            }

                            transform.SetParent(head);
                            LastParent = humanList[i].transform;
                            gameObject.layer = head.gameObject.layer;
                            if (sorting != null)
                            {
                                sorting.sortingOrder = 6;
                            }
                            else
                            {
                                Sr.sortingOrder = 6;
                            }

                            if (PutTweener1 == null)
                            {
                                Vector2 vec = head.InverseTransformPoint(headPos);
                                PutTweener1 = transform.DOLocalMove(vec, 0.3f);
                            }

                            humanList[i].OrderCenter = this;
                            boxCollider.size = new Vector3(boxCollider.size.x, boxCollider.size.y, 1);
                            return true;
                        }
                    }
                }
            }
        }

        return false;
    }

    private bool Dressed(List<OrderContrl> humanList)
    {
        
        // Hats (cap_ID of 0 or more) skip the garment table and go through ChangeCap.
        if (cap_ID >= 0)
        {
            print("是戴帽子的");
           return ChangeCap(humanList,cap_ID);
        }
        
        // Garment sprites are loaded from Resources under "yifu/" plus the object's name, and are
        // then picked per limb by name.
        Sprite[] sp = Resources.LoadAll<Sprite>("yifu/" + name);
        OrderContrl[] foods = FindObjectsOfType<OrderContrl>();
        for (var i = 0; i < foods.Length; i++)
        {
            if (foods[i]._type == ObjType.model)
            {
                humanList.Add(foods[i]);
            }
        }

        for (int i = 0; i < humanList.Count; i++)
        {
            Transform human = humanList[i].transform;
            if (LastParent != human)
            {
                // A character is dressed when the garment is within 0.9 units of that character's
                // "shenti" child.
                if (Vector2.Distance(transform.position, humanList[i].transform.Find("shenti").position) < 0.9f)
                {
                    print(cloth + name + "$$$$" + GetInstanceID());
                    if (cloth.Cloths_Dic.ContainsKey(name))
                    {
                        var clothData = cloth.Cloths_Dic[name];
                        // For each limb child named in the condition below, the limb's first child
                        // is the clothing layer. Limbs found in the garment data get its position
                        // and sprite and turn white. The others turn clear.
                        for (int j = 0; j < human.childCount; j++)
                        {
                            var limb = human.GetChild(j).name;
                            if (limb == "zuoshou" || limb == "youshou" || limb == "zuotui" || limb == "youtui" ||
                                limb == "shenti")
                            {
                                if (clothData.clothDataDic.ContainsKey(limb))
                                {
                                    human.GetChild(j).GetChild(0).localPosition = clothData.clothDataDic[limb].Pos;
                                    human.GetChild(j).GetChild(0).GetComponent<SpriteRenderer>().sprite =
                                        GetClothSprite(sp, clothData.clothDataDic[limb].name);
                                    human.GetChild(j).GetChild(0).GetComponent<SpriteRenderer>().color =
                                        UnityEngine.Color.white;
                                }
                                else
                                {
                                    human.GetChild(j).GetChild(0).GetComponent<SpriteRenderer>().color =
                                        UnityEngine.Color.clear;
                                }
                            }
                        }
                    }
                    else
                    {
                        Debug.LogError("没有这件衣服" + name);
                    }


                    // The garment worn before is taken as the character's last child before this
                    // garment is appended. That works because SetParent adds children at the end.
                    Transform act =
                        humanList[i].transform.GetChild(humanList[i].transform.childCount - 1);
                    print("判断换装成功！！ ");
                    
                    // The new garment is stored under the character and hidden rather than
                    // destroyed, so it can come back as the last child when it is replaced.
                    transform.SetParent(humanList[i].transform);
                    Debug.LogError(transform.parent);
                    SetActive(false);
                    // The garment taken off is shown again, moved toward the character collider's
                    // minimum corner, detached, and dropped through SetVessels with this character
                    // as LastParent.
                    if (act.name.Contains("yi") && _type == ObjType.clothes)
                    {
                        act.gameObject.SetActive(true);
                        act.DOMove(humanList[i].Collider2d.bounds.min, 0.3f);
                        act.SetParent(null);
                        act.GetComponent<OrderContrl>().LastParent = humanList[i].transform;
                        act.GetComponent<OrderContrl>().SetVessels(UseGravity);
                    }
                    
                    return true;
                }
                else
                {
                    print(Vector2.Distance(transform.position, humanList[i].Collider2d.bounds.center) +
                          humanList[i].name);
                }
            }
        }

        print("换装失败" + humanList.Count);
        return false;
    }
    
    /// <summary>
    /// Puts the hat on the first character whose "tou" is within 1.3 units. Position, rotation and
    /// scale come from the CapData table for index, looked up by the character's name, so each name
    /// must be in that table.
    /// </summary>
    private bool ChangeCap(List<OrderContrl> humanList, int index)
    {
        
        print("换帽子的方法执行了");
        for (int i = 0; i < humanList.Count; i++)
        {
            if (LastParent != humanList[i].transform)
            {
                var head = humanList[i].transform.Find("tou");
                CapPlacement capData = null;
                print("换帽子"+humanList[i]+"i"+i+humanList[i].name+name+Vector2.Distance(head.position, transform.position));
                // Hats snap from 1.3 units, wider than the 0.9 used for hands, heads and bodies.
                if (Vector2.Distance(head.position,transform.position)<1.3f)
                {
                    transform.SetParent(head);
                    gameObject.layer = humanList[i].gameObject.layer;
                    humanList[i].OrderCenter = this;
                    print("到这里还行");
                    // Each index from 0 to 17 reads the matching CapData table, TransData1 to
                    // TransData18, keyed by the character's name.
                    switch (index)
                    {
                        case 0:
                            capData = CapData.GetInstance().TransData1[humanList[i].name];
                            break;
                        case 1:
                            capData = CapData.GetInstance().TransData2[humanList[i].name];
                            break;
                        case 2:
                            capData = CapData.GetInstance().TransData3[humanList[i].name];
                            break;
                        case 3:
                            capData = CapData.GetInstance().TransData4[humanList[i].name];
                            break;
                        case 4:
                            capData = CapData.GetInstance().TransData5[humanList[i].name];
                            break;
                        case 5:
                            capData = CapData.GetInstance().TransData6[humanList[i].name];
                            break;
                        case 6:
                            capData = CapData.GetInstance().TransData7[humanList[i].name];
                            break;
                        case 7:
                            capData = CapData.GetInstance().TransData8[humanList[i].name];
                            break;
                        case 8:
                            capData = CapData.GetInstance().TransData9[humanList[i].name];
                            break;
                        case 9:
                            capData = CapData.GetInstance().TransData10[humanList[i].name];
                            break;
                        case 10:
                            capData = CapData.GetInstance().TransData11[humanList[i].name];
                            break;
                        case 11:
                            capData = CapData.GetInstance().TransData12[humanList[i].name];
                            break;
                        case 12:
                            capData = CapData.GetInstance().TransData13[humanList[i].name];
                            break;
                        case 13:
                            capData = CapData.GetInstance().TransData14[humanList[i].name];
                            break;
                        case 14:
                            capData = CapData.GetInstance().TransData15[humanList[i].name];
                            break;
                        case 15:
                            capData = CapData.GetInstance().TransData16[humanList[i].name];
                            break;
                        case 16:
                            capData = CapData.GetInstance().TransData17[humanList[i].name];
                            break;
                        case 17:
                            capData = CapData.GetInstance().TransData18[humanList[i].name];
                            break;
                    }
                    if (PutTweener1 == null)

                    {
                        
                        PutTweener1 = transform.DOLocalRotate(capData.Rotation, 0.3f);
                    }
                    print("帽子位置为"+capData.pos);
                    

                    if (PutTweener2 == null)
                    {
                        PutTweener2 = transform.DOLocalMove(capData.pos, 0.3f);
                    }
                    
                    

                    if (PutTweener3 == null)
                    {
                        PutTweener3 = transform.DOScale(capData.Scale, 0.3f);
                    }
                    
                    

                    // The new hat is now the head's last child. With two children, child 0 is the
                    // older hat: it is detached, its rotation is reset, it is put back on layer 0,
                    // and it goes through SetVessels.
                    if (head.childCount == 2)
                    {
                        var top = head.GetChild(0);
                        OrderContrl oldHat = top.GetComponent<OrderContrl>();
                        top.eulerAngles = Vector3.zero;
                        top.SetParent(null);
                        top.GetComponent<OrderContrl>().LastParent = humanList[i].transform;
                        top.gameObject.layer = 0;
                        if (oldHat != null)
                            oldHat.SetVessels(UseGravity);
                    }

                    return true;
                }
            }
        }
        
        Debug.LogError("换帽子失败……");
        return false;
    }


    public void GetGround()
    {
        // Roots whose name contains "Run" keep their current linearEquation. Any other root must
        // have a "Ground" child carrying a LinearEquation.
        if (!transform.root.name.Contains("Run"))
        {
            linearEquation = transform.root.Find("Ground").GetComponent<LinearEquation>();
        }
    }

    /// <summary>
    /// Linear search by sprite name. It returns null when there is no match, and Dressed assigns
    /// that result directly as the limb sprite.
    /// </summary>
    private Sprite GetClothSprite(Sprite[] sprites, string name)
    {
        for (int i = 0; i < sprites.Length; i++)
        {
            if (sprites[i].name == name)
            {
                print(sprites[i]);
                return sprites[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Uses the minimum corner of the "zuoshou" sprite's bounds. An object without that child
    /// returns negative infinity on all axes, so no distance check against it can pass.
    /// </summary>
    public Vector3 GetLeftHand()
    {
        var leftHand = transform.Find("zuoshou");
        if (leftHand != null)
        {
            return leftHand.GetComponent<SpriteRenderer>().bounds.min;
        }

        return new Vector3(Mathf.NegativeInfinity, Mathf.NegativeInfinity, Mathf.NegativeInfinity);
    }

    /// <summary>
    /// Uses the bottom-right corner of the "youshou" sprite's bounds. A missing child gives
    /// negative infinity, as with the left hand.
    /// </summary>
    public Vector3 GetRightHand()
    {
        var rightHand = transform.Find("youshou");
        if (rightHand != null)
        {
            return GetBoundsRightBottomPoint(rightHand.GetComponent<SpriteRenderer>().bounds);
        }

        return new Vector3(Mathf.NegativeInfinity, Mathf.NegativeInfinity, Mathf.NegativeInfinity);
    }
    /// <summary>
    /// Uses the top centre of the "tou" child's BoxCollider2D bounds.
    /// </summary>
    public Vector3 GetHead()
    {
        var head = transform.Find("tou");
        if (head != null)
        {
            return GetBoundsTopPoint(head.GetComponent<BoxCollider2D>().bounds);
        }

        return new Vector3(Mathf.NegativeInfinity, Mathf.NegativeInfinity, Mathf.NegativeInfinity);
    }
    #endregion

    #region Distance

    /// <summary>
    /// A negative MoveDistance (the default) uses the renderer's position. Any other value first
    /// lowers that y by MoveDistance. A null renderer returns negative infinity.
    /// </summary>
    private float SortingOrder(SpriteRenderer sr = null, float MoveDistance = Mathf.NegativeInfinity)
    {
        if (sr == null)
        {
            return Mathf.NegativeInfinity;
        }

        if (MoveDistance < 0)
        {
            return SortingOrder(sr.transform.position);
        }

        return SortingOrder(
            new UnityEngine.Vector2(sr.transform.position.x, sr.transform.position.y - MoveDistance));
    }

    /// <summary>
    /// Returns Parent's z whenever the computed depth is positive, and negative infinity otherwise.
    /// A negative MoveDistance returns the plain depth instead.
    /// </summary>
    private float SortingOrder(Transform Parent, SpriteRenderer sr = null,
        float MoveDistance = Mathf.NegativeInfinity)
    {
        if (sr == null)
        {
            return Mathf.NegativeInfinity;
        }

        if (MoveDistance < 0)
        {
            return SortingOrder(sr.transform.position);
        }

        print("" + sr + MoveDistance + Parent);
        var SortOrder =
            SortingOrder(
                new UnityEngine.Vector2(sr.transform.position.x, sr.transform.position.y - MoveDistance));
        if (SortOrder > 0)
        {
            return Parent.position.z;
        }

        return Mathf.NegativeInfinity;
    }

    /// <summary>
    /// Depth falls as y moves away from the cached screen top: z = 1 - |y - top| / 10. Example: top
    /// 5 and y -3 give 0.2. Points more than 10 units from the top give a negative z.
    /// </summary>
    public float SortingOrder(Vector2 Position)
    {
        return 1 - Mathf.Abs(Position.y - ScreenMaxY()) / 10;
    }

    /// <summary>
    /// The move distance comes from GetMoveYDistance. A negative z result, which includes the
    /// null-renderer case, leaves the position unchanged.
    /// </summary>
    public void SetOrderOfZ(SpriteRenderer sr = null, Transform Parent = null)
    {
        print("SetOrderOfZ该方法执行了！！！");
        if (sr == null)
        {
            return;
        }

        float z = 0;
        float dis = GetMoveYDistance(sr);
        if ((Parent == null))
        {
            z = SortingOrder(sr, dis);
        }
        else
        {
            z = SortingOrder(Parent, sr, dis);
        }

        if (z < 0)
        {
            return;
        }

        transform.position = new Vector3(transform.position.x, transform.position.y, z);
        print(sr.transform.position + "本地坐标" + transform.localPosition);
    }

    /// <summary>
    /// Without gravity, this falls through to the overload above. With a Parent, z comes from the
    /// Parent's position. Otherwise it comes from the bottom of Sr's bounds.
    /// </summary>
    public void SetOrderOfZ(SpriteRenderer sprite, bool UseGravity, Transform Parent = null)
    {
        if (!UseGravity)
        {
            SetOrderOfZ(sprite, Parent);
            return;
        }

        float z = 0;
        if (Parent != null || Parent == transform.root)
        {
            z = SortingOrder(Parent.position);
        }
        else
        {
            z = SortingOrder(GetBoundsBottomPoint(Sr.bounds));
        }

        transform.position = new Vector3(transform.position.x, transform.position.y, z);
    }

    #endregion

    #region VesselsMath

    private static float _ScreenMaxY = Mathf.NegativeInfinity;

    /// <summary>
    /// The first call by any instance stores the main camera's top edge in the static field. Every
    /// later call returns that stored value, even if the camera moves.
    /// </summary>
    private float ScreenMaxY()
    {
        float y = sceneContrl.MainCamera.GetComponent<Camera>().ViewportToWorldPoint(Vector2.one).y;
        if (Mathf.NegativeInfinity == _ScreenMaxY)
        {
            _ScreenMaxY = y;
        }

        return _ScreenMaxY;
    }

    private static float _ScreenMinY = Mathf.NegativeInfinity;

    /// <summary>
    /// Same static caching as ScreenMaxY, but it reads Camera.main's bottom edge.
    /// </summary>
    public float ScreenMinY()
    {
        float y = Camera.main.ViewportToWorldPoint(Vector2.zero).y;
        if (Mathf.NegativeInfinity == _ScreenMinY)
        {
            _ScreenMinY = y;
        }

        return _ScreenMinY;
    }

    public float GetMoveYDistance(SpriteRenderer sr)
    {
        float y = Mathf.NegativeInfinity;
        // The ground height is measured under Sr's bottom, not under the renderer passed in.
        y = linearEquation.FutureYAboutGround(GetBoundsBottomPoint(Sr.bounds, linearEquation.transform));
        if (ColliderController.AreaList.Count == 0)
        {
            return y;
        }

        float drop = 0;
        // With a positive ground height, each area whose box spans sr's x gives a candidate drop.
        // The smallest positive one wins. Example: y 3 with drops 2 and 5 gives 2.
        if (y > 0)
        {
            for (int i = 0; i < ColliderController.AreaList.Count; i++)
            {
                Bounds areaBounds = ColliderController.AreaList[i].bounds;
                if (areaBounds.Contains(new Vector3(sr.transform.position.x, ColliderController.AreaList[i].bounds.center.y,
                        ColliderController.AreaList[i].bounds.center.z)))
                {
                    drop = CanMoveArea(sr.bounds, ColliderController.AreaList[i]);
                    if (y < 0)
                        y = drop;
                    else
                    {
                        if (y > drop && drop > 0)
                        {
                            y = drop;
                        }
                    }
                }
            }
        }

        return y;
    }

    /// <summary>
    /// Returns true after destroying this food when it touches a food-type character's "tou" child.
    /// If that character has a "box/zui" mouth, the food must also be within 0.4 units of it. Every
    /// food-type object must have a "tou" child with a Renderer.
    /// </summary>
    private bool BeEaten()
    {
        OrderContrl[] foods = FindObjectsOfType<OrderContrl>();
        for (int i = 0; i < foods.Length; i++)
        {
            if (foods[i].GetObjType() == ObjType.food)
            {
                var head = foods[i].transform.Find("tou");
                var mouth = foods[i].transform.Find("box/zui");
                if (Intersects(Sr.bounds, head.GetComponent<Renderer>().bounds, transform, head))
                {
                    if (mouth != null)
                    {
                        if (Vector2.Distance(mouth.position, transform.position) < 0.4f)
                        {
                            if (foods[i].Character != null)
                            {
                                foods[i].Character.EatFace();
                            }

                            // The shared particles are found again by name, moved to the head, and
                            // played before the food is destroyed.
                            system = GameObject.Find("eat").GetComponent<ParticleSystem>();
                            system.transform.position = head.position;
                            system.Play();
                            destroy();
                            return true;
                        }
                    }
                    else
                    {
                        system = GameObject.Find("eat").GetComponent<ParticleSystem>();
                        system.transform.position = head.position;
                        system.Play();
                        destroy();
                        return true;
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Returns how far the item's bottom sits above the area's bottom. The result is negative
    /// infinity when there is no area, when the area has the same bounds as the item, or when the
    /// item is not above it. Example: bottom 2 and area bottom -1 give 3.
    /// </summary>
    public float CanMoveArea(Bounds bounds, Collider2D collider2D = null)
    {
        float drop = Mathf.NegativeInfinity;
        if (collider2D != null)
        {
            if (collider2D.bounds == bounds)
            {
                return drop;
            }

            float itemBottom = GetBoundsBottomPoint(bounds).y;
            float areaBottom = GetBoundsBottomPoint(collider2D.bounds).y;
            if (itemBottom > areaBottom)
            {
                drop = itemBottom - areaBottom;
            }
        }

        return drop;
    }

    /// <summary>
    /// Returns the container whose bottom is the shortest positive drop below the object, or null.
    /// </summary>
    private Transform CanMoveArea()
    {
        int best = -1;

        float bestDrop = Mathf.NegativeInfinity;

        List<Transform> candidates = new List<Transform>();
        for (int i = 0; i < ColliderController.AreaList.Count; i++)
        {
            var area = ColliderController.AreaList[i];
            if (area != null)
            {
                
                var contrl = area.GetComponent<OrderContrl>();
                if (contrl != null && contrl.GetObjType() == ObjType.container && contrl.transform != LastParent)
                {
                    
                    Bounds bounds1 = area.bounds;
                    // The point uses the object's x and the area's centre z. Its y is the area's
                    // centre when UseGravity is set and Sr's bottom otherwise, so a gravity object
                    // only needs to be horizontally over the container.
                    if (bounds1.Contains(new Vector3(transform.position.x,
                            UseGravity ? area.bounds.center.y : GetBoundsBottomPoint(Sr.bounds).y,
                            area.bounds.center.z)))
                    {
                        if (contrl.transform != LastParent)
                        {
                            if (contrl.OnlySeed)
                            {
                                if (_type == ObjType.seed)
                                {
                                    candidates.Add(area.transform);
                                }
                            }
                            else if (contrl.OnlyHumanCantComeIn)
                            {
                                if (_type != ObjType.food)
                                {
                                    candidates.Add(area.transform);
                                }
                            }
                            else if (contrl.OnlyHuman)
                            {
                                if (_type == ObjType.food)
                                {
                                    candidates.Add(area.transform);
                                }
                            }
                            else
                            {
                                candidates.Add(area.transform);
                            }
                        }
                    }
                }
            }
        }

        // While bestDrop is not yet positive, each candidate replaces it outright. After that,
        // only smaller positive drops do. Example: drops of negative infinity, 4 and 1.5 pick the
        // third candidate.
        for (int i = 0; i < candidates.Count; i++)
        {
            if (bestDrop < 0)
            {
                bestDrop = CanMoveArea(box.bounds, candidates[i].GetComponent<OrderContrl>().Collider2d);
                if (bestDrop > 0)
                {
                    best = i;
                }
            }
            else
            {
                float drop = CanMoveArea(box.bounds, candidates[i].GetComponent<OrderContrl>().Collider2d);
                if (drop > 0 && bestDrop > drop)
                {
                    bestDrop = drop;

                    best = i;
                }
            }
        }

        if (best >= 0)
        {
            var area = candidates[best].GetComponent<OrderContrl>().Collider2d;

            var bounds1 = area.bounds;

            Vector3 pos = bounds1.ClosestPoint(GetBoundsBottomPoint(box.bounds, candidates[best]));
            return candidates[best];
        }

        return null;
    }

    /// <summary>
    /// Returns false unless both transforms are given. A's corner and edge points are tested at
    /// boundB's z so B's depth range does not reject them. Boxes that overlap, or A's transform
    /// position falling inside B, also count.
    /// </summary>
    public bool Intersects(Bounds A, Bounds B, Transform boundA = null, Transform boundB = null)
    {
        if (boundA == null || boundB == null)
        {
            return false;
        }

        if (B.Contains(GetBoundsTopPoint(A, boundB)) || B.Contains(GetBoundsBottomPoint(A, boundB)) ||
            B.Contains(GetBoundsLeftPoint(A, boundB))
            || B.Contains(GetBoundsRightPoint(A, boundB)) || B.Contains(GetBoundsLeftTopPoint(A, boundB)) ||
            B.Contains(GetBoundsRightBottomPoint(A, boundB)) ||
            B.Contains(new Vector3(A.min.x, A.min.y, boundB.position.z)) ||
            B.Contains(new Vector3(A.max.x, A.max.y, boundB.position.z))
            || B.Intersects(A) || B.Contains(new Vector3(boundA.position.x, boundA.position.y, boundB.position.z)))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Each bounds helper has two forms. The Vector2 form has z 0. The form with a Transform takes
    /// z from it, so the point can be tested with Contains against another object's bounds.
    /// </summary>
    public Vector2 GetBoundsTopPoint(Bounds bounds)

    {
        return new Vector2(bounds.center.x, bounds.max.y);
    }

    public Vector3 GetBoundsTopPoint(Bounds bounds, Transform tf)
    {
        return new Vector3(bounds.center.x, bounds.max.y, tf.position.z);
    }

    public Vector2 GetBoundsBottomPoint(Bounds bounds)
    {
        return new Vector2(bounds.center.x, bounds.min.y);
    }

    public Vector3 GetBoundsBottomPoint(Bounds bounds, Transform tf)
    {
        return new Vector3(bounds.center.x, bounds.min.y, tf.position.z);
    }

    public Vector2 GetBoundsLeftPoint(Bounds bounds)
    {
        return new Vector2(bounds.min.x, bounds.center.y);
    }

    public Vector3 GetBoundsLeftPoint(Bounds bounds, Transform tf)
    {
        return new Vector3(bounds.min.x, bounds.center.y, tf.position.z);
    }

    public Vector2 GetBoundsRightPoint(Bounds bounds)
    {
        return new Vector2(bounds.max.x, bounds.center.y);
    }

    public Vector3 GetBoundsRightPoint(Bounds bounds, Transform tf)
    {
        return new Vector3(bounds.max.x, bounds.center.y, tf.position.z);
    }

    public Vector2 GetBoundsLeftTopPoint(Bounds bounds)
    {
        return new Vector2(bounds.min.x, bounds.max.y);
    }

    public Vector3 GetBoundsLeftTopPoint(Bounds bounds, Transform tf)
    {
        return new Vector3(bounds.min.x, bounds.max.y, tf.position.z);
    }

    public Vector2 GetBoundsRightBottomPoint(Bounds bounds)
    {
        return new Vector2(bounds.max.x, bounds.min.y);
    }

    public Vector3 GetBoundsRightBottomPoint(Bounds bounds, Transform tf)
    {
        return new Vector3(bounds.max.x, bounds.min.y, tf.position.z);
    }


    /// <summary>
    /// The order is Sr for seeds, then Collider2d, the BoxCollider and Sr. When none exists, the
    /// error is logged and an empty Bounds at the origin is returned.
    /// </summary>
    public Bounds bounds()
    {
        if (_type == ObjType.seed)
        {
            return Sr.bounds;
        }

        if (Collider2d != null)
        {
            return Collider2d.bounds;
        }

        if (box != null)
        {
            return box.bounds;
        }

        if (Sr != null)
        {
            return Sr.bounds;
        }

        Debug.LogError("获取不到该物品的bounds");
        return new Bounds();
    }

    #endregion

    public ObjType GetObjType()
    {
        return type;
    }

    /// <summary>
    /// Uses the BoxCollider, then Collider2d, then Sr, and returns NaN when none exists. Height,
    /// below, reads only the BoxCollider.
    /// </summary>
    public float Width()
    {
        if (box)
        {
            return box.bounds.max.x - box.bounds.min.x;
        }

        if (Collider2d)
        {
            return Collider2d.bounds.max.x - Collider2d.bounds.min.x;
        }

        if (Sr)
        {
            return Sr.bounds.max.x - Sr.bounds.min.x;
        }

        return float.NaN;
    }

    public float Height()
    {
        return box.bounds.max.y - box.bounds.min.y;
    }


    /// <summary>
    /// Kills each tween and sets it to null, so the "start only when null" checks in TakeThing,
    /// ChangeCap and OnCliff can start new tweens.
    /// </summary>
    public void KillDotween()
    {
        if (FalledTween != null)
        {
            FalledTween.Kill();
            FalledTween = null;
        }

        if (PutTweener1 != null)
        {
            PutTweener1.Kill();
            PutTweener1 = null;
        }


        if (PutTweener2 != null)
        {
            PutTweener2.Kill();
            PutTweener2 = null;
        }

        if (PutTweener3 != null)
        {
            PutTweener3.Kill();
            PutTweener3 = null;
        }

        if (Cliff != null)
        {
            Cliff.Kill();
            Cliff = null;
        }
    }

    /// <summary>
    /// Works only on objects with a "wuzi" child: it plays sound 5 and keeps the stain visible for
    /// 10 seconds.
    /// </summary>
    public void Stain()
    {
        if (Wz != null)
        {
            WashStain_time = 10f;
            AudionManager.GetInstance().GetSoundPoolList()[5].Play();
        }
    }

    public void Layeggs()
    {
        // LayEgg is called through Invoke by its name string after 0.001 s, so renaming LayEgg
        // breaks this call.
        Invoke("LayEgg", 0.001f);
    }

    private void LayEgg()
    {
        Debug.LogError(transform.parent.GetComponent<Henhouse>() + transform.parent.name);
        Henhouse henhouse = transform.parent.GetComponent<Henhouse>();
        // An egg is laid only when the armature is set and the parent carries a Henhouse without
        // an egg. Setting haveEgg blocks further eggs in that henhouse.
        if (MyUAC != null && henhouse && !henhouse.haveEgg)
        {
   
            //声音
            AudionManager.GetInstance().GetSoundPoolList()[8].Play();
            henhouse.haveEgg = true;
            // Random.Range(0, 8) returns 0 to 7, so a GoldEgg from Prefab_jd2 appears one time in
            // eight and a plain Egg the rest of the time.
            int randomnum = Random.Range(0, 8);
            GameObject eggObj = null;
            if (randomnum != 0)
            {
                eggObj = Instantiate(Prefab_jd1, transform.position, transform.root.rotation, transform.root);
                eggObj.name = "Egg";
            }
            else
            {
                eggObj = Instantiate(Prefab_jd2, transform.position, transform.root.rotation, transform.root);
                eggObj.name = "GoldEgg";
            }
            eggObj.GetComponent<SortingGroup>().sortingOrder = -1;
            float randomPos = Random.Range(-0.2f, 0.2f);
            // The egg appears 0.7 units above the henhouse with up to 0.2 units of sideways offset
            // and is tilted by -100 times that offset. Example: an offset of 0.2 gives -20
            // degrees.
            eggObj.transform.position = transform.parent.position + new Vector3(randomPos, 0.7f, 0);
            eggObj.transform.eulerAngles = Vector3.forward * -100f * randomPos;
            // Starts the one-shot "dj_1". Update sees it finish and switches to the looping
            // "dj_2". The egg keeps references to this armature and to the henhouse.
            state_dj1 = MyUAC.animation.Play("dj_1", -1);
            print(state_dj1 + "!!!!!!" + MyUAC);
            eggObj.GetComponent<egg>().muji = MyUAC;
            eggObj.GetComponent<egg>().henhouse = henhouse;
        }
    }

    #region DragonBonesTmp

    /// <summary>
    /// The hen armature that LayEgg animates. Update plays "dj_2" on it after "dj_1".
    /// </summary>
    public UnityArmatureComponent MyUAC;
    public GameObject Prefab_jd1;
    public GameObject Prefab_jd2;
    private AnimationState state_dj1;
    private AnimationState state_dj2;
    private AnimationState state_dj3;
    /// <summary>
    /// State of the "hd_ku" shot started when an egg lands in Falled. Update watches it to start
    /// the looping "hd".
    /// </summary>
    private AnimationState sui;

    #endregion
}
