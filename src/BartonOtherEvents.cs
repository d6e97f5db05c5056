/*
 * Drives the scene's separate click and drag interactions. The computer and the mural each switch
 * between two sprites on every click. When the key is dropped near the lock, UnLock plays a
 * one-shot unlock animation, and Update then hides the lock armature and shows the dinosaurs and
 * dilao once. Running_water switches a water stream on and off by tweening its Y scale, and
 * BucketDrag fades in the bucket's water only while the stream is on and the bucket is close
 * enough.
 */
using UnityEngine;

using DragonBones;

using DG.Tweening;

using UnityEngine.Events;

using Transform = UnityEngine.Transform;

using AnimationState = DragonBones.AnimationState;





public class BartonOtherEvents : MonoBehaviour
{

    public SpriteRenderer Computer;
    public Sprite[] ComputerSprs;
    /// <summary>
    /// The parity of this click counter picks the sprite: the first click shows index 1, the second
    /// index 0, and so on. Each sprite array needs at least two entries.
    /// </summary>
    private int Computer_Click_Count;

    public SpriteRenderer Mural;

    public Sprite[] Mural_sprites;
    private int Mural_Click_Count;






    //解锁
    [Header("钥匙口")]
    public Transform LockPoint;
    [Header("解锁的钥匙")]
    public Transform Key;

    [Header("恐龙们")]
    public GameObject[] Dinosaurs;
    public UnityArmatureComponent UAC_kl_lock;
    /// <summary>
    /// Holds the unlock animation's state from UnLock until Update sees that it has finished; null
    /// means nothing is waiting.
    /// </summary>
    public AnimationState state_unlock;
    public GameObject dilao;


    public Transform Water;

    bool Unlocked;



    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (state_unlock != null && state_unlock.isCompleted)
        {
            // Clearing the state here means the reveal below happens a single time.
            state_unlock = null;
            UAC_kl_lock.gameObject.SetActive(false);
            for (int i = 0; i < Dinosaurs.Length; i++)
            {

                Dinosaurs[i].SetActive(true);
            }

            dilao.SetActive(true);
        }


    }
    public void ComputeClick()
    {
        Computer_Click_Count++;
        Computer.sprite = ComputerSprs[Computer_Click_Count % 2];
    }

    public void MuralClick()
    {
        Mural_Click_Count++;
        Mural.sprite = Mural_sprites[Mural_Click_Count % 2];
    }




    /// <summary>
    /// 解锁
    /// </summary>
    public void UnLock()
    {
        // The key must be within 0.8 units of the lock. Unlocked stops the animation from playing
        // twice.
        if (!Unlocked && Vector2.Distance(Key.position, LockPoint.position) < 0.8f)
        {


            AudionManager.GetInstance().PlaySound(12);

            state_unlock = UAC_kl_lock.animation.Play("开锁");
            state_unlock.playTimes = 1;
            Unlocked = true;
            // The scene needs an active GameObject named "eat" with a ParticleSystem; it is looked
            // up on every unlock and moved to the key.
            Transform eatEffect = GameObject.Find("eat").transform;
            eatEffect.GetComponent<ParticleSystem>().Play();
            eatEffect.position = Key.position;
            MyFlurry.LogEvent("羊圈救恐龙");
            // The key's own OrderContrl takes it out of play once the lock opens.
            Key.GetComponent<OrderContrl>().destroy();


        }

    }


    /// <summary>
    /// 地脚移动
    /// </summary>
    /// <param name="tf"></param>
    public void dijiao(Transform tf)
    {
        // The local z of child 4 records the state: at 5, children 3 and 4 move back to 0 and
        // child 3's collider turns on; at 0, both move out to 5 and the collider turns off. Any
        // other z leaves both unchanged. tf needs at least five children.
        if (tf.GetChild(4).localPosition.z == 5)
        {


            tf.GetChild(3).GetComponent<BoxCollider2D>().enabled = true;
            tf.GetChild(3).localPosition -= Vector3.forward * 5;
            tf.GetChild(4).localPosition -= Vector3.forward * 5;

        }
        else if (tf.GetChild(4).localPosition.z == 0)
        {

            tf.GetChild(3).GetComponent<BoxCollider2D>().enabled = false;
            tf.GetChild(3).localPosition += Vector3.forward * 5;
            tf.GetChild(4).localPosition += Vector3.forward * 5;
        }
    }

    int Water_Click_Count;
    public Transform WaterPoint;
    public SpriteRenderer WaterInBucket;
    public void Running_water()
    {
        Water_Click_Count++;
        // An odd count tweens the Y scale to 1.2 over 0.6 seconds (stream on), and an even count
        // tweens it to 0 (stream off).
        Water.DOScaleY(Water_Click_Count % 2 * 1.2f, 0.6f);
    }

    public void BucketDrag()
    {
        // Fills only while the stream is on and the bucket's water is within 0.7 units of
        // WaterPoint, fading it to full opacity.
        if (Water_Click_Count % 2 == 1)
        {
            if (Vector2.Distance(WaterInBucket.transform.position, WaterPoint.position) < 0.7f)
            {
                WaterInBucket.DOFade(1, 0.6f);
            }
        }
    }

    public void StopMic()
    {
        AudionManager.GetInstance().PauseSound(24);
    }


}
