/*
 * Level-target popup that, on each enable, shows the third star score, the level number and one
 * icon for each target of the current map. FindTarget destroys the icons left from the last
 * showing, then creates a dot for each target in a fixed order: the three-star goal, each spot
 * colour, the cage, and the two hard items. PlaceTargets then spreads the dots in a row centred on
 * the parent. ShowTargetEscape destroys the dots and hides the popup, and Play hands control to
 * MapController.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupShowTarget : MonoBehaviour
{
    private int countTargetObject;

    /// <summary>
    /// Only the first countTargetObject entries hold dots made for the current showing.
    /// </summary>
    private GameObject[] targetObject = new GameObject[5];

    public GameObject targetDotPrefab;

    public Sprite[] spriteTargets;

    public Sprite[] spriteSpots;

    public Transform targetTfm;

    public EscapeController escapePopupShowTarget;

    public Text textTargetScore;

    public Text textSerialMap;

    void OnEnable()
    {
        // Index 2 is the third entry of scoresOfStar, and the int cast drops any fraction.
        textTargetScore.text = ((int)GameObjectBundle.map.scoresOfStar[2]).ToString();
        FindTarget(GameObjectBundle.map);
        PlaceTargets();
        textSerialMap.text = "LEVEL " + MapController.serialMap;
    }

    private void FindTarget(Map map)
    {
        // Removes the previous showing's dots so repeated enables don't pile them up.
        while (countTargetObject > 0)
        {
            countTargetObject--;
            Destroy(targetObject[countTargetObject]);
        }
        int i;
        if (map.targetGet3Star)
        {
            targetObject[countTargetObject] = Instantiate(targetDotPrefab, targetTfm);
            Image image = targetObject[countTargetObject++].GetComponent<Image>();
            image.sprite = spriteTargets[3];
        }
        // Adds one dot per entry, with the sprite chosen by the colour of targetSpot at the same
        // index; a value with no case, such as space, none, hard1 or hard2, keeps the prefab's
        // sprite.
        if (map.numberTargetSpot != null)
        {
            for (i = 0; i < map.numberTargetSpot.Length; i++)
            {
                targetObject[countTargetObject] = Instantiate(targetDotPrefab, targetTfm);
                Image image = targetObject[countTargetObject].GetComponent<Image>();
                switch (map.targetSpot[i])
                {
                    case Spot.blue:
                        image.sprite = spriteSpots[0];
                        break;
                    case Spot.green:
                        image.sprite = spriteSpots[1];
                        break;
                    case Spot.purple:
                        image.sprite = spriteSpots[2];
                        break;
                    case Spot.red:
                        image.sprite = spriteSpots[3];
                        break;
                    case Spot.white:
                        image.sprite = spriteSpots[4];
                        break;
                    case Spot.yellow:
                        image.sprite = spriteSpots[5];
                        break;
                }
                countTargetObject++;
            }
        }
        if (map.targetCage > 0)
        {
            targetObject[countTargetObject] = Instantiate(targetDotPrefab, targetTfm);
            Image image = targetObject[countTargetObject].GetComponent<Image>();
            image.sprite = spriteTargets[0];
            countTargetObject++;
        }
        if (map.hardItem1 > 0)
        {
            targetObject[countTargetObject] = Instantiate(targetDotPrefab, targetTfm);
            Image image = targetObject[countTargetObject].GetComponent<Image>();
            image.sprite = spriteTargets[1];
            countTargetObject++;
        }
        if (map.hardItem2 > 0)
        {
            targetObject[countTargetObject] = Instantiate(targetDotPrefab, targetTfm);
            Image image = targetObject[countTargetObject].GetComponent<Image>();
            image.sprite = spriteTargets[2];
            countTargetObject++;
        }
    }

    private void PlaceTargets()
    {
        Vector2 position;
        float width = 100;
        // Centres the row: with 3 dots, move = 2 * 100 / 2 = 100, so x becomes -100, 0 and 100.
        float move = (countTargetObject - 1) * width / 2;
        for (int i = 0; i < countTargetObject; i++)
        {
            // Each dot keeps the y it got from the prefab; only x is set.
            position.y = targetObject[i].transform.localPosition.y;
            position.x = width * i - move;
            targetObject[i].transform.localPosition = position;
        }
    }

    public void ShowTargetEscape()
    {
        // Destroys slots from countTargetObject down to 0, first clamping the start to the last
        // index, and leaves the count at 0 for the next showing.
        while (true)
        {
            if (countTargetObject >= targetObject.Length)
            {
                countTargetObject = targetObject.Length - 1;
            }
            Destroy(targetObject[countTargetObject--]);
            if (countTargetObject < 0)
            {
                countTargetObject = 0;
                break;
            }
        }
        this.gameObject.SetActive(false);
    }

    public void ButtonShowTargetCanel()
    {
        escapePopupShowTarget.Escape();
    }

    public void Play()
    {
        MapController.main.Play();
    }
}
