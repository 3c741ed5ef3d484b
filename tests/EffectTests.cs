/*
 * Runs the game's effect components frame by frame and checks what they do to a transform,
 * renderer or object lifetime. The base GameTest starts the game afresh, and this constructor then
 * loads Gameplay, which the dot test needs for GameController.main and its arrow prefab. Each test
 * makes bare GameObjects through Make, fills in the fields a component reads, advances time with
 * Engine.Step or Engine.StepSeconds and asserts on the result. Unity's bool test on an object
 * checks that an effect has destroyed it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class EffectTests : GameTest
{
    public EffectTests()
    {
        Load("Gameplay");
    }

    /// <summary>
    /// Creates a named GameObject at the given local position (the origin when none is passed) and
    /// returns the T component added to it.
    /// </summary>
    static T Make<T>(string name, Vector3 position = default(Vector3)) where T : Component
    {
        var go = new GameObject(name);
        go.transform.localPosition = position;
        return go.AddComponent<T>();
    }

    [Fact]
    public void DotEffectsPickHintShuffleAndDisappear()
    {
        Dot dot = null;
        DotEffect effect = null;
        Engine.Build(() =>
        {
            dot = Make<Dot>("Dot");
            dot.serialSpot = 3;
            dot.dotArrow = Object.Instantiate(GameController.main.dotArrowPrefab, dot.transform).GetComponent<DotArrow>();
            effect = dot.gameObject.AddComponent<DotEffect>();
            effect.holder = dot;
            effect.render = dot.gameObject.AddComponent<SpriteRenderer>();
            effect.rootScale = Vector2.one;
        });
        effect.StartPick();
        Engine.Step();
        Assert.Equal(1.08f, dot.transform.localScale.x, 2);
        Assert.Equal(0.92f, dot.transform.localScale.y, 2);

        // The pick is cleared first; twenty frames of hint must grow the dot past 1.15, and one
        // second later the effect must be back to none at scale 1.
        effect.SetNone();
        effect.Hint();
        Engine.Step(20);
        Assert.True(dot.transform.localScale.x > 1.15f);
        Engine.StepSeconds(1);
        Assert.Equal(TypeDotEffect.none, effect.type);
        Assert.Equal(1, dot.transform.localScale.x);

        DotArrow oldArrow = dot.dotArrow;
        effect.Shuffle(new Sprite("DotGreen"));
        Engine.StepSeconds(0.5f);
        Assert.Equal("DotGreen", effect.render.sprite.name);
        // False because the shuffle has destroyed the old arrow and put a new one in its place.
        Assert.False(oldArrow);
        Assert.Equal("ArrowRed", dot.dotArrow.renderArrow1.sprite.name);
        Assert.Equal(dot.dotArrow.arrow1.localPosition.y, -dot.dotArrow.arrow2.localPosition.y);
        Assert.InRange(dot.dotArrow.arrow1.localPosition.y, 0.5f, 0.55f);
        Assert.Equal(1, dot.transform.localScale.x, 3);

        effect.Disappear(Spot.blue);
        Assert.False(dot.gameObject.activeSelf);
        // The crash effect is found by the "(Clone)" suffix Unity gives to instantiated copies;
        // 2.1 seconds later it must be gone.
        Assert.NotNull(GameObject.Find("CrashBlue(Clone)"));
        Engine.StepSeconds(2.1f);
        Assert.Null(GameObject.Find("CrashBlue(Clone)"));
    }

    [Fact]
    public void RainbowRingGrowsFliesToItsDotAndGrowsTheDotBack()
    {
        Dot dot = Make<Dot>("Dot", new Vector3(3, 0, 0));
        CircleRainbow ring = Make<CircleRainbow>("Ring");
        ring.Begin(Vector2.zero, dot, 10, 1, true);
        float largest = 0;
        for (int i = 0; i < 10; i++)
        {
            Engine.Step();
            // Using the running largest as min and 2 as max keeps a capped running maximum: with
            // largest 1.05, a frame scale of 1.02 gives 1.05 and a scale of 1.07 gives 1.07.
            largest = Mathf.Clamp(ring.transform.localScale.x, largest, 2);
        }
        Assert.InRange(largest, 1.01f, 1.1f);
        // At most 20 frames are stepped, so the test ends even if the ring never reaches the dot;
        // the assert after it then fails.
        for (int i = 0; i < 20 && !dot.isLineDot; i++)
        {
            Engine.Step();
        }
        Assert.True(dot.isLineDot);
        Engine.Step();
        Assert.True(ring.transform.localScale.x > 0.9f);
        Engine.StepSeconds(2);
        Assert.False(ring);
        Assert.True(dot.isLineDot);
        Assert.Equal(1, dot.transform.localScale.x, 3);
        Assert.Equal("SoundRainbowSpot", Controller.main.sound.clip.name);
    }

    [Fact]
    public void CagesShakeThenIceSettlesAndOthersFallAway()
    {
        Cage cage = Make<Cage>("Cage"), ice = Make<Cage>("Ice");
        ice.render = ice.gameObject.AddComponent<SpriteRenderer>();
        ice.spriteIce = new Sprite("Ice");
        ice.SetIce(2);
        // Both get the crash flag, but only the cage set to ice with SetIce(2) must clear it and
        // settle upright; the plain cage must drop below -1 and be destroyed within two more
        // seconds.
        cage.crash = ice.crash = true;
        Engine.StepSeconds(0.5f);
        Assert.False(ice.crash);
        Assert.Equal(0, ice.transform.localRotation.eulerAngles.z);
        Assert.True(cage.transform.localPosition.y < -1);
        Engine.StepSeconds(2);
        Assert.False(cage);
    }

    [Fact]
    public void MotionsRunOutAndReturn()
    {
        Move move = null;
        Zoom zoom = null;
        BasicTurnAround turn = null;
        Engine.Build(() =>
        {
            move = Make<Move>("Move");
            move.speed = new Vector3(0, 1, 0);
            move.force = new Vector3(0, -0.25f, 0);
            zoom = Make<Zoom>("Zoom");
            zoom.speed = 0.5f;
            zoom.force = -0.125f;
            turn = Make<BasicTurnAround>("Turn");
            turn.speed = 10;
            turn.force = -1;
        });
        // The speeds and forces are integers, halves, quarters and eighths, which float holds
        // exactly, so the exact compares below can pass.
        Engine.Step(10);
        Assert.Equal(2.5f, move.transform.localPosition.y);
        Assert.Equal(2.25f, zoom.transform.localScale.x);
        Assert.Equal(55, turn.transform.localRotation.eulerAngles.z);

        move.ReverseY();
        zoom.Reverse();
        Engine.Step(10);
        Assert.Equal(0, move.transform.localPosition.y);
        Assert.Equal(1, zoom.transform.localScale.x);
        Assert.False(move.enabled || zoom.enabled);

        Throw thrown = Make<Throw>("Throw", new Vector3(1, 2, 0));
        Rigidbody2D body = thrown.gameObject.AddComponent<Rigidbody2D>();
        // Enable must make the body dynamic with an upward velocity of 120; after a move and a
        // second Enable, within 0.6 seconds the object must shrink to nothing, return to its start
        // (1, 2, 0) and turn static.
        thrown.Enable();
        Assert.Equal(RigidbodyType2D.Dynamic, body.bodyType);
        Assert.Equal(120, body.velocity.y);
        thrown.transform.localPosition = new Vector3(5, 5, 0);
        Engine.StepSeconds(0.2f);
        thrown.Enable();
        Engine.StepSeconds(0.6f);
        Assert.Equal(0, thrown.transform.localScale.x);
        Assert.Equal(new Vector3(1, 2, 0), thrown.transform.localPosition);
        Assert.Equal(RigidbodyType2D.Static, body.bodyType);
    }

    [Fact]
    public void VibrateAndOscillateSwingAroundWhereTheyStart()
    {
        Vibrate vibrate = null;
        OcillateEffect ocillate = null;
        Engine.Build(() =>
        {
            vibrate = Make<Vibrate>("Vibrate");
            vibrate.border = 10;
            vibrate.decreese = 1;
            vibrate.speed = 0.5f;
            vibrate.times = 1;
            vibrate.distanceTime = 0.1f;
            ocillate = Make<OcillateEffect>("Ocillate", new Vector3(3, 0, 0));
            ocillate.border = new Vector2(2, 0);
            ocillate.speed = new Vector2(0.1f, 0);
        });
        Engine.Step(3);
        Assert.NotEqual(0, vibrate.transform.localRotation.eulerAngles.z);
        Assert.InRange(ocillate.transform.localPosition.x, 2, 3);
        Engine.Step(13);
        Assert.InRange(ocillate.transform.localPosition.x, 3.9f, 4);
        Engine.StepSeconds(1);
        Assert.Equal(0, vibrate.transform.localRotation.eulerAngles.z);
        // Turning the object off and on again after it has settled back to 0 must restart the
        // vibration.
        vibrate.gameObject.SetActive(false);
        vibrate.gameObject.SetActive(true);
        Engine.Step(18);
        Assert.NotEqual(0, vibrate.transform.localRotation.eulerAngles.z);
    }

    [Fact]
    public void FadesAndPulsesComeAndGo()
    {
        SmoothAppear appear = null;
        ZoomEffect pulse = null;
        Engine.Build(() =>
        {
            appear = Make<SmoothAppear>("Appear");
            appear.speedShowUp = 0.1f;
            appear.speedHide = 0.05f;
            appear.timeShow = 0.5f;
            appear.destroyWentHide = true;
            appear.gameObject.AddComponent<SpriteRenderer>();
            pulse = Make<ZoomEffect>("Pulse");
        });
        // appear.render is never set here, so the component itself must pick up the renderer added
        // in the build.
        Engine.Step(5);
        Assert.Equal(0.5f, appear.render.color.a, 3);
        Engine.StepSeconds(0.6f);
        Assert.Equal(1, appear.render.color.a);
        Engine.StepSeconds(0.5f);
        Assert.False(appear);

        pulse.OnPointerEnter(new PointerEventData());
        Engine.StepSeconds(0.5f);
        pulse.gameObject.SetActive(false);
        pulse.gameObject.SetActive(true);
        Assert.Equal(1, pulse.transform.localScale.x, 2);
        Engine.StepSeconds(2);
        Assert.Equal(1.1f, pulse.transform.localScale.x, 3);
        pulse.OnPointerExit(new PointerEventData());
        Engine.StepSeconds(1.2f);
        Assert.Equal(1, pulse.transform.localScale.x, 3);
    }
}
