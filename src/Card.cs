/*
 * Animates one card of a memory-matching game and handles clicks on it. After being enabled, the
 * card rotates to zero over 0.8 s, wanders to random points for 3 s while a looping sound plays,
 * then glides to endPos and only then turns on its collider. Clicks read and write the pairing
 * state kept on the shared CardGameMagr: count, First_Card, Second_Card and SucceedCount.
 */
using UnityEngine;
using DG.Tweening;

public class Card : MonoBehaviour
{
    
    [SerializeField]float         Multiple=3;
    public  CardGameMagr          cardGameMagr;
            bool                  CanWash;
            Tweener               StartTweener;
            Tweener               tweener;
            Tweener               ClickTweener;
            float                 time;
            int                   Order;
            int                   ID;
    public  int                   TypeID;            
            Vector2               RandomPos;
    public  Vector2               endPos;
            SpriteRenderer        Sr;
            BoxCollider           box;
    private void Awake()
    {
        box = GetComponent<BoxCollider>();
        Sr = transform.GetChild(0).GetComponent<SpriteRenderer>();
        // Sound 24 is set to loop so that it keeps playing through the whole shuffle until
        // StopSound is called.
        AudionManager.GetInstance().GetSoundPoolList()[24].loop = true;
    }
    private void OnEnable()
    {
        StartTweener      = null;
        ClickTweener      = null;
        tweener           = null;
        time              = 3;
        // The collider stays off during the shuffle, so OnMouseUpAsButton cannot fire until the
        // card has settled.
        box.enabled=false;
    }
    void Update()
    {
        if (StartTweener==null)
        {
            // Starts once per enable because OnEnable nulls StartTweener. CanWash turns on only
            // when this rotation completes, so the card settles about 0.8 + 3 s after being
            // enabled.
            StartTweener=transform.DORotate(Vector3.zero,0.8f).OnComplete(()=>{CanWash=true;});
        }
        if (CanWash)
        {
            time -= Time.deltaTime;
            if (tweener == null)
            {
                if(!AudionManager.GetInstance().GetSoundPoolList()[24].isPlaying)
                {
                    AudionManager.GetInstance().PlaySound(24);
                }
                // insideUnitSphere is scaled by Multiple and loses z in the Vector2 conversion, so
                // the point lies within radius 3 of the parent origin when Multiple keeps its
                // default.
                RandomPos = Random.insideUnitSphere * Multiple;             
                // Dividing by 14 keeps the speed constant: a 7-unit hop takes 0.5 s.
                float duration = Vector2.Distance(transform.localPosition, RandomPos) / 14;
                tweener = transform.DOLocalMove(RandomPos, duration).OnComplete(() => { tweener = null; });
            }
        }
        if (time <= 0)
        {
            CanWash = false;
            transform.DOLocalMove(endPos, 0.6f);
            box.enabled=true;  
            AudionManager.GetInstance().StopSound(24);          
        }       
    }
    /// <summary>
    /// Sr is fetched here if it is still null, so the sprite can be set even when Awake has not yet
    /// assigned it.
    /// </summary>
    public void SetData(int id,Sprite spr)
    {
        ID = id;
        if (Sr == null)
        {
            Sr = transform.GetChild(0).GetComponent<SpriteRenderer>();
        }
        Sr.sprite = spr;
    }
    /// <summary>
    /// Flipping a card to 180 degrees reveals it. A second click on First_Card is ignored. While
    /// count is 2, or while Second_Card is set, clicks on every card are ignored until the flip
    /// callbacks clear that state.
    /// </summary>
    void OnMouseUpAsButton()
    {
         
        if (cardGameMagr.count == 0&&cardGameMagr.Second_Card==null) 
        { 
            cardGameMagr.First_Card = this;
            
            transform.DORotate(Vector3.up * 180, 0.5f);
            
            cardGameMagr.count++;
            return; 
        }
        if (cardGameMagr.count == 1&&this!=cardGameMagr.First_Card&&cardGameMagr.First_Card!=null)
        {
            cardGameMagr.count++;
            cardGameMagr.Second_Card = this;
            if (cardGameMagr.First_Card.TypeID == TypeID)
            {
                // SucceedCount rises only after each matched pair is hidden, so a value of 3 here
                // means this is the fourth and last pair of the eight cards.
                if (cardGameMagr.SucceedCount == 3)
                {
                    cardGameMagr.PlayFx();
                }
                AudionManager.GetInstance().PlaySound(26);
                transform.DORotate(Vector3.up * 180, 0.5f).onComplete +=()=>
               {
                   gameObject.SetActive(false);
                   cardGameMagr.First_Card.gameObject.SetActive(false);
                   cardGameMagr.First_Card = null;
                   cardGameMagr.Second_Card = null;
                   cardGameMagr.count = 0;
                   cardGameMagr.SucceedCount++;
               };
               
            }
            else
            {            
                // count resets at once, but Second_Card stays set until the flip-back callback
                // runs, and that is what blocks new clicks in the meantime.
                cardGameMagr.count = 0;
                AudionManager.GetInstance().PlaySound(27);
                transform.DORotate(Vector3.up * 180, 0.5f).onComplete +=()=>
               {
                   transform.DORotate(Vector3.zero, 0.5f);
                   cardGameMagr.First_Card.transform.DORotate(Vector3.zero, 0.5f);
                   cardGameMagr.First_Card = null;
                   cardGameMagr.Second_Card = null;
               };
            }
        }
        
        
    }
}
