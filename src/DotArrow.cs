/*
 * Bobs two arrow sprites mirrored across the local x axis each frame. SetArrow gives both arrows
 * the same sprite, taken from GameController's spriteDotArrows list according to a Spot colour.
 */
using UnityEngine;

public class DotArrow : MonoBehaviour
{
    public Transform arrow1, arrow2;
    public SpriteRenderer renderArrow1, renderArrow2;
    public float rootPosition = 0.5f, amplitude = 0.05f, speed = 0.01f;
    Vector2 position;

    // Update is called once per frame
    void Update()
    {
        // The y offset is rootPosition plus amplitude times Handle.OscillateConsecutive at time
        // scaled by speed. x is never set and stays zero.
        position.y = rootPosition + amplitude * Handle.OscillateConsecutive(Time.time * speed);
        arrow1.localPosition = position;
        // arrow2 takes the negated y, so the two arrows move toward and away from each other
        // symmetrically.
        position.y = -position.y;
        arrow2.localPosition = position;
    }

    public void SetArrow(Spot spot)
    {
        // The six Spot values map to indices 0 to 5 in the order blue, green, purple, red, white,
        // yellow. Any other value leaves both sprites as they were.
        switch (spot)
        {
            case Spot.blue:
                renderArrow1.sprite = GameController.main.spriteDotArrows[0];
                renderArrow2.sprite = GameController.main.spriteDotArrows[0];
                return;
            case Spot.green:
                renderArrow1.sprite = GameController.main.spriteDotArrows[1];
                renderArrow2.sprite = GameController.main.spriteDotArrows[1];
                return;
            case Spot.purple:
                renderArrow1.sprite = GameController.main.spriteDotArrows[2];
                renderArrow2.sprite = GameController.main.spriteDotArrows[2];
                return;
            case Spot.red:
                renderArrow1.sprite = GameController.main.spriteDotArrows[3];
                renderArrow2.sprite = GameController.main.spriteDotArrows[3];
                return;
            case Spot.white:
                renderArrow1.sprite = GameController.main.spriteDotArrows[4];
                renderArrow2.sprite = GameController.main.spriteDotArrows[4];
                return;
            case Spot.yellow:
                renderArrow1.sprite = GameController.main.spriteDotArrows[5];
                renderArrow2.sprite = GameController.main.spriteDotArrows[5];
                return;
        }
    }
}
