/*
 * Moves a draggable character between the scrolling tray grid and a room, driven by ModelDrag's
 * begin, drag and release events. Dragging from the tray only pulls the item out once the finger
 * has moved mostly upward; after that it is detached from the grid and its room behaviour is
 * turned on. Releasing it over the tray box puts it back into the grid at a position ordered by x.
 * ToGrid and ToScene do the same moves on demand for SceneContrl, saving and restoring per-room
 * data through OrderContrl. The yizi child being active marks "in the tray", and layer 9 versus
 * layer 0 separates tray items from room items.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Util;

[RequireComponent(typeof(ModelDrag))]
public class ScrollItem : MonoBehaviour
{
    ModelDrag Drag;
    RectTransform GridRect;
    bool canMove;
    BoxCollider trayBox;
    public Vector2 endPos;
    /// <summary>
    /// Set when a free item is dragged over the tray box and cleared on any drag of a tray item.
    /// </summary>
    bool isDragIn;
    public Vector3 startTouchPos;
    public Vector3 touchPos;
    //拖拽一出去时的事件
    [Header("拖拽出去的回调")]
    public UnityEvent OutEvent;

    ScrollRect scroll;
    Transform Grid;
    BoxCollider this_Coll;
    OrderContrl order;
    DragMoveCam dragMoveCam;
    character character;
    FitScroll fitScroll;
    Collider trayCollider;
    AudioSource source;
    public Tweener tweener;
 

    GameObject yz;

	private void Start()
    {
        Drag = GetComponent<ModelDrag>();
        order = GetComponent<OrderContrl>();
        dragMoveCam = GetComponent<DragMoveCam>();
        character = GetComponent<character>();
        scroll = GameObject.Find("Scroll View").GetComponentInParent<ScrollRect>();
        this_Coll = GetComponent<BoxCollider>();
        trayBox = GameObject.Find("Renwubanshi_1").GetComponent<BoxCollider>();
        Grid = scroll.transform.GetChild(0);
        GridRect = Grid.GetComponent<RectTransform>();
        fitScroll = Grid.GetComponent<FitScroll>();
        yz = transform.Find("yizi").gameObject;
        // Registered before OnTouchDrag on the begin event, so the start point is recorded before
        // the first direction check uses it.
        Drag.BeginEvent.AddListener(() => startTouchPos = Drag.TouchPOS);
        Drag.BeginEvent.AddListener(OnTouchDrag);
        Drag.DragEvent.AddListener(() => OnTouchDrag());
        Drag.OverEvent.AddListener(MouseUp);
        endPos = GetComponent<RectTransform>().anchoredPosition;
        trayCollider = trayBox.GetComponent<Collider>();
        source = GetComponent<AudioSource>();
    }

    private void Update()
    {
    }
    public void OnTouchDrag()
    {
        touchPos = Drag.TouchPOS;
         
        // An active yizi child means the item still sits in the tray, so room behaviours stay off
        // until the drag is allowed to pull it out.
        if (yz.activeSelf)
        {
            isDragIn = false;//只要拖拽  不管拖拽多长时间 只要移动 都置否
            dragMoveCam.canMove = false;
            Drag.isClick = false;
            order.enabled = false;
            character.enabled = false;
            // The first moves only decide direction. The slope dy/dx must be at least 1 in size,
            // with dy not negative and dx not zero. Example: moving by (1, 3) gives slope 3, so
            // the item comes out; moving by (3, 1) gives slope 0.33, so it returns and the grid
            // scrolls instead.
            if (!Drag.Canmove)
            {
                float angle = (touchPos.y - startTouchPos.y) / (touchPos.x - startTouchPos.x);
                if (touchPos.x - startTouchPos.x == 0 || ((angle < 1.0f && angle > -1.0f) || (touchPos.y - startTouchPos.y) < 0))
                    return;
                Drag.Canmove = true;
                return;
            }
            // Once pulled out, the item leaves the grid, tray scrolling is disabled while it is
            // carried, and room behaviours, sound and OutEvent start.
            order.SetNullParent();
            Drag.isClick = true;
            Drag.Canmove = true;
            tweener?.Kill();
            transform.SetParent(null);
            dragMoveCam.canMove = true;
            character.enabled = true;
            fitScroll.MinusCharacter(transform);
            scroll.enabled = false;
            yz.gameObject.SetActive(false);
            OutEvent.Invoke();
            order.enabled = true;
            character.SmileFace();
            if(!source.isPlaying)
            source.Play();
        }
        else
        {
            Drag.Canmove = true;
            dragMoveCam.canMove = true;
            Drag.isClick = true;
            // An item already in the room only raises the flag when it overlaps the tray; the
            // actual drop is handled in MouseUp.
            if (trayBox.bounds.Intersects(this_Coll.bounds))
            {
                isDragIn = true;
            }

        }
    }
    private void MouseUp()
    {
        character.GeneralFace();
        // Drops are only handled while the grid is shown; otherwise the item stays in the room and
        // its tweens are stopped.
        if (Grid.gameObject.activeSelf)
        {
            transform.DOScale(1.0f, 0.1f);
            if (Input.touchCount <= 0)
            {
                scroll.enabled = true;
            }
            //拖拽出去时 初始化动画脚本
            if (order.Intersects(trayBox.bounds, GetComponent<Collider>().bounds, trayBox.transform, transform) || trayCollider.bounds.Intersects(this_Coll.bounds))
            {
                // Only an item dropped over the tray that is not already in the grid is inserted.
                // Its saved room data is removed while transform.root is still the room's root.
                if (transform.parent != Grid && !yz.activeSelf)
                {
                    order._RemoveData(transform.root.name);
                    Drag.Canmove = false;
                    yz.gameObject.SetActive(true);
                    order.enabled = false;//放到里面不会冲突
                    transform.SetParent(Grid);
                    // After SetParent the item is the last child, so a count of one means the grid
                    // was empty and it sits half the grid height plus 0.4 below the grid's centre.
                    if (Grid.childCount <= 1)
                    {
                        transform.localPosition = Vector3.down * (GridRect.sizeDelta.y / 2) + Vector3.down * 0.4f;
                        endPos = GetComponent<RectTransform>().anchoredPosition;
                    }
                    else if (transform.position.x > Grid.GetChild(Grid.childCount - 2).position.x)
                    {
                        // When the item lands right of the previous last child, it goes last, half
                        // that child's width further right. Example: neighbour endPos (100, -50)
                        // with width 80 gives (140, -50).
                        ScrollItem scrollItem = Grid.GetChild(Grid.childCount - 2).GetComponent<ScrollItem>();
                        transform.SetAsLastSibling();
                        endPos = new Vector2(scrollItem.endPos.x + scrollItem.GetComponent<RectTransform>().sizeDelta.x / 2, scrollItem.endPos.y);
                        transform.GetComponent<RectTransform>().anchoredPosition = endPos;
                    }
                    else
                    {
                        // Otherwise the item is inserted before the first child at or right of it,
                        // half that child's width to its left.
                        for (int i = 0; i < Grid.childCount; i++)
                        {
                            if (transform.position.x <= Grid.GetChild(i).position.x)
                            {
                                ScrollItem scrollItem = Grid.GetChild(i).GetComponent<ScrollItem>();
                                transform.SetSiblingIndex(i);
                                endPos = new Vector2(scrollItem.endPos.x - scrollItem.GetComponent<RectTransform>().sizeDelta.x / 2, scrollItem.endPos.y);
                                transform.GetComponent<RectTransform>().anchoredPosition = endPos;
                                break;
                            }
                        }
                    }
                    // The tray item is pushed to local z -1 and its collider depth set to 1.
                    transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, -1);
                    this_Coll.size = new Vector3(this_Coll.size.x, this_Coll.size.y, 1);
                    List<GameObject> gameObjects = new List<GameObject>();
                    CommonUtil.FindChild(transform, gameObjects);
                    // The item and all children go onto layer 9, the same layer ToGrid uses for
                    // tray items.
                    transform.gameObject.layer = 9;
                    print("输出一下");
                    for (int i = 0; i < gameObjects.Count; i++)
                    {
                        gameObjects[i].layer = 9;
                    }
                    tweener?.Kill();//关闭物体活动
                    fitScroll.AddCharacter(transform); 
                }
            }
            scroll.enabled = true;
        }
        else
        {

            order.KillDotween();
        }
    }

    public void ToScene(string sceneName)
    { 
        // Nothing happens when no data was saved for this scene name, so items that were not left
        // in that room stay in the tray.
        ObjData objData = order._GetData(sceneName);
        if (objData != null)
        {
 

            tweener?.Kill();//关闭物体活动 在场景里
            order.enabled = true;
            Drag.Canmove = true;
            // Restores the parent, sleep state, pose and scale recorded for this room. Then it
            // turns room behaviours back on and takes the item out of the tray count.
            transform.SetParent(objData.Parent);
            if (objData.IsSleep)
            {
                character.Sleep();
            }
            List<GameObject> gameObjects = new List<GameObject>();
            CommonUtil.FindChild(transform, gameObjects);
            // Layer 0 moves the item and its children off the tray layer 9.
            transform.gameObject.layer = 0;
            for (int i = 0; i < gameObjects.Count; i++)
            {
                gameObjects[i].layer = 0;
            }
            transform.position = objData.Position;
            transform.eulerAngles = objData.eulerAngles;
            transform.localScale = objData.LocalScale;
            dragMoveCam.canMove = true;
            character.enabled = true;
            fitScroll.MinusCharacter(transform);
            yz.gameObject.SetActive(false);
            OutEvent.Invoke();
        }
    }
    public void ToGrid()
    {
        // An item already in the grid only has its saved data dropped; anything else is stored and
        // moved into the tray.
        if (transform.parent != Grid)
        {
            transform.gameObject.layer = 9;
            // The item and all its children go onto the tray layer 9.
            List<GameObject> gameObjects = new List<GameObject>();
            CommonUtil.FindChild(transform, gameObjects);
            for (int i = 0; i < gameObjects.Count; i++)
            {
                gameObjects[i].layer = 9;
            }
            // Must run before SetParent(Grid), because transform.root is still the room's root
            // here and is used as the save key.
            order._SetData(transform.root.name,character.isSleep);
            character._Awake();
            transform.eulerAngles = Vector3.zero; 
            Drag.Canmove = false;
            yz.gameObject.SetActive(true);
            order.enabled = false;//放到里面不会冲突
            // Same ordered insertion as in MouseUp, except that the z position is not set to -1
            // here.
            transform.SetParent(Grid);
            if (Grid.childCount <= 1)
            {
                transform.localPosition = Vector3.down * (GridRect.sizeDelta.y / 2) + Vector3.down * 0.4f;
                endPos = GetComponent<RectTransform>().anchoredPosition;
            }
            else if (transform.position.x > Grid.GetChild(Grid.childCount - 2).position.x)
            {
                ScrollItem scrollItem = Grid.GetChild(Grid.childCount - 2).GetComponent<ScrollItem>();
                transform.SetAsLastSibling();
                endPos = new Vector2(scrollItem.endPos.x + scrollItem.GetComponent<RectTransform>().sizeDelta.x / 2, scrollItem.endPos.y);//修复坐标错误问题
                transform.GetComponent<RectTransform>().anchoredPosition = endPos; 
            }
            else
            {
                for (int i = 0; i < Grid.childCount; i++)
                {
                    if (transform.position.x <= Grid.GetChild(i).position.x)
                    {
                        ScrollItem scrollItem = Grid.GetChild(i).GetComponent<ScrollItem>(); 
                        transform.SetSiblingIndex(i);
                        endPos = new Vector2(scrollItem.endPos.x - scrollItem.GetComponent<RectTransform>().sizeDelta.x / 2, scrollItem.endPos.y);
                        transform.GetComponent<RectTransform>().anchoredPosition = endPos; 
                        break;
                    }
                }
            }
            this_Coll.size = new Vector3(this_Coll.size.x, this_Coll.size.y, 1);
            tweener?.Kill();//关闭物体活动
            fitScroll.AddCharacter(transform);
        }
        else
        {
            print("删除了在该场景的数据");
            order._RemoveData(transform.root.name);
        }
    }
}
