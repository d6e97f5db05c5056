/*
 * Sets up a fresh round of the card game each time the object is enabled. Awake treats every child
 * except the last as a Card and the last as the particle system used for the finishing effect.
 * OnEnable picks sprites, pairs the cards by type and deals them a random permutation of their
 * positions. PlayFx ends the round by deactivating the object after 3 s, so enabling it again
 * starts a new round.
 */
using System.Collections.Generic;
using UnityEngine;

public class CardGameMagr : MonoBehaviour
{
    
    
            List<Card>    cards            =new  List<Card>();
    public  Card          First_Card;
    public  Card          Second_Card;
            List<Vector2> CardsVector      =new List<Vector2>();
    public  Sprite[]      Allsprites;
    public  List<Sprite>  sprites;
    public  int           count;
    public  int           SucceedCount;
    public  ParticleSystem particle;
    private void Awake()
    {       
        for (int j = 0; j < transform.childCount-1; j++)
        {
            Card c = transform.GetChild(j).GetComponent<Card>();
            c.cardGameMagr = this;
            cards.Add(c);
        }
        particle = transform.GetChild(transform.childCount - 1).GetComponent<ParticleSystem>();
    }
    private void OnEnable()
    {
        sprites.Clear();
        sprites = new List<Sprite>(Allsprites);
        print(sprites.Count+"!!!!!!"+Allsprites.Length);
        // Two random sprites are dropped, so Allsprites needs at least cards.Count / 2 + 2
        // entries. For example, with 6 sprites, 4 remain for TypeIDs 0 to 3.
        sprites.RemoveAt(Random.Range(0, sprites.Count));
        sprites.RemoveAt(Random.Range(0, sprites.Count));
        print(sprites.Count + "!!!!!!" + Allsprites.Length);
        
        for (int i = 0; i < 8; i++)
        {
            
            cards[i].gameObject.SetActive(true);
            CardsVector.Add(cards[i].transform.localPosition);                            
        }
        for (int i = 0; i < cards.Count; i++)
        {
           
            // i / 2 pairs neighbouring cards: cards 0 and 1 get type 0, cards 2 and 3 get type 1,
            // and so on.
            cards[i].TypeID = i /2;
            print("sprites" + sprites.Count + "typeid" + cards[i].TypeID);
            print(i + "!!!" + sprites[cards[i].TypeID] + i / 2);
            cards[i].SetData(i, sprites[cards[i].TypeID]);
        }      
        // Each pass removes the position it picks, so the eight cards receive a permutation of
        // their current positions and CardsVector ends up empty.
        int j = 8;
        while (j > 0)
        {
            j--;
            int i = Random.Range(0, CardsVector.Count);
            cards[j].endPos = CardsVector[i];            
            print(CardsVector[i]);
            CardsVector.RemoveAt(i);
        }
             
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(true);
        }
        SucceedCount = 0;
        count = 0;
        particle.Stop();
    }
    public void PlayFx()
    {
        particle.Play();
        AudionManager.GetInstance().PlaySound(25);
        Invoke("SetActiveFalse", 3);
    }
    void SetActiveFalse()
    {
        gameObject.SetActive(false);
    }

}
