/*
 * Keeps a horizontal UI container as wide as the summed widths of its children, and slides the
 * children when a character is added or removed. AddCharacter and MinusCharacter compare each
 * child's ScrollItem.endPos.x with the character's. They shift that child by half the character's
 * width with a 0.3 second anchor tween, then call Fit. Start looks up a sibling collider and the
 * parent's ScrollAnimation before the first Fit.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
public class FitScroll : MonoBehaviour
{
    RectTransform rect;
    ScrollAnimation scroll;
    public Collider Collider_bs;

    private void Start()
    {
        Collider_bs = transform.parent.Find("Renwubanshi_1").GetComponent<Collider>();
        rect = GetComponent<RectTransform>();
        scroll = transform.parent.GetComponent<ScrollAnimation>();
        Fit();
    }

    public void Fit()
    {
        // The width is a plain sum of child sizeDelta.x values with no spacing: children 100 and
        // 150 wide give 250, and the height is kept.
        float width = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            width += transform.GetChild(i).GetComponent<RectTransform>().sizeDelta.x;
        }
        rect.sizeDelta = new Vector2(width, rect.sizeDelta.y);
    }



    public void MinusCharacter(Transform character)//任务角色数量减一
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            Component child = transform.GetChild(i);
            Vector2 characterSize = character.GetComponent<RectTransform>().sizeDelta;
            RectTransform childRect = child.GetComponent<RectTransform>();
            ScrollItem item = child.GetComponent<ScrollItem>();
            // Children to the left of the removed character move right by half its width and those
            // to its right move left, which closes the gap from both sides; a child with an equal
            // endPos.x, such as the character itself, is not moved.
            if (item.endPos.x < character.GetComponent<ScrollItem>().endPos.x)
            {
                item.endPos = new Vector2(item.endPos.x + characterSize.x / 2, item.endPos.y);
                // Killing without completing leaves the child where it currently is, so the new
                // tween starts from there instead of snapping to the old target.
                item.tweener.Kill(complete: false);
                item.tweener = childRect.DOAnchorPos(item.endPos, .3f);
            }
            else if (item.endPos.x > character.GetComponent<ScrollItem>().endPos.x)
            {
                item.tweener.Kill(complete: false);
                item.endPos = new Vector2(item.endPos.x - characterSize.x / 2, item.endPos.y);
                item.tweener = childRect.DOAnchorPos(item.endPos, .3f);
            }
        }

        Fit();
    }


    public void AddCharacter(Transform character)//任务角色数量加一
    {

        print("tianjia了吗？");

        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            Vector2 characterSize = character.GetComponent<RectTransform>().sizeDelta;
            RectTransform childRect = child.GetComponent<RectTransform>();
            ScrollItem item = child.GetComponent<ScrollItem>();
            // This mirrors MinusCharacter: for a 200-wide character, children to its left move 100
            // further left and those to its right move 100 further right.
            if (item.endPos.x < character.GetComponent<ScrollItem>().endPos.x)
            {
                item.tweener.Kill(complete: false);
                item.endPos = new Vector2(item.endPos.x - characterSize.x / 2, item.endPos.y);
                item.tweener = childRect.DOAnchorPos(child.GetComponent<ScrollItem>().endPos, .3f);
            }
            else if (item.endPos.x > character.GetComponent<ScrollItem>().endPos.x)
            {
                item.tweener.Kill(complete: false);
                item.endPos = new Vector2(item.endPos.x + characterSize.x / 2, item.endPos.y);
                item.tweener = childRect.DOAnchorPos(child.GetComponent<ScrollItem>().endPos, .3f);
            }
        }
        Fit();
    }

}
