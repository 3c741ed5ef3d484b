/*
 * Builds a vertical zigzag path of alternating straight runs and curves into two LineRenderers,
 * the second copy lowered by 0.05 as a shadow, then shifts every point up or down as the main
 * camera travels. Start calls DrawLine once to fill positionsLine and shadowsLine; Update calls
 * UpdateCamera, which calls MoveUp when the camera leaves a band of one height around
 * positionYCamera. MoveUp edits those same arrays in place, so DrawLine must have run first, and
 * it then asks MapController.current to reposition its buttons.
 */
using UnityEngine;

using Random = System.Random;

/// <summary>
/// Start and Update also run in the editor, so the line is drawn and follows the camera without
/// entering play mode.
/// </summary>
[ExecuteInEditMode]

public class LineMap : MonoBehaviour
{

    public int halfCount = 1;

    public int Length = 10;

    public int LengthLine = 4;

    public float width = 1f;

    public float height = 2f;

    public int countUnit;

    public float currentHeight;

    public Vector2 positionRoot;

    private Vector2 position1;

    private Vector2 position2;

    private Vector2 position3;

    private Vector2 position4;

    private Vector2 positionL1;

    private Vector2 positionL2;

    public Vector3[] positionsLine;

    public Vector3[] shadowsLine;

    public LineRenderer lineRender;

    public LineRenderer shadowLineRender;

    public int currentCountUnit;

    private int lastLength;

    private int lastLengthLine;

    private int currentLimitLength;

    private int lastCount;

    private float lastWidth;

    private float lastHeight;

    private Vector2 lastRootPosition;

    private bool isMoved = true;

    private float positionYCamera;

    private float widthCurve;

    void Start()

    {

        DrawLine();

    }



    void Update()

    {

        UpdateCamera();

    }



    void DrawLine()

    {



        position1.y = positionRoot.y;

        // position1 starts the first curve one width left of the root and position4 ends it one
        // height higher at the same x; position2 and position3 share an x and take the y of those
        // two ends.
        position4.x = position1.x = positionRoot.x - width;

        position4.y = position1.y + height;

        position3.x =

        -widthCurve - width;

        position2.x = position3.x;

        position2.y = position1.y;

        position3.y = position4.y;



        // An x is mirrored as positionRoot.x minus x, so the straight run lies between position1
        // and its mirror on the other side.
        positionL1.x = positionRoot.x - position1.x;

        positionL2.x = position1.x;



        var count = halfCount * 2;



        // Example: halfCount 1, Length 10, LengthLine 4 gives count 2 and 2*10 + 4*2*2 = 36
        // points: 4 in the opening run, 10 per curve, 8 in each inner run and 4 in the closing
        // run.
        positionsLine = new Vector3[Length * count + LengthLine * 2 * count];

        shadowsLine = new Vector3[positionsLine.Length];



        lineRender.positionCount = positionsLine.Length;

        shadowLineRender.positionCount = positionsLine.Length;



        var i = 0;

        // Length 10 gives 1/9, so the ten curve samples go from 0 to 1; the clamp below keeps
        // float rounding from passing 1.
        var step = 1f / (Length - 1);



        // LengthLine 4 gives 1/9; starting from 4/9, the opening run passes 5/9 through 8/9, only
        // the later half of its segment, while inner runs pass 1/9 through 8/9 and the closing run
        // 1/9 through 4/9.
        float stepStraight = 1f / (LengthLine * 2 + 1);

        float fixedStep = stepStraight * LengthLine;

        currentLimitLength = LengthLine;

        positionL1.y = position1.y;

        positionL2.y = position1.y;



        for (; i < currentLimitLength; i++)

        {

            fixedStep += stepStraight;

            positionsLine[i] = Handle.PositionStraightLine(fixedStep, positionL1, positionL2);

            shadowsLine[i].y = positionsLine[i].y - 0.05f;

            shadowsLine[i].x = positionsLine[i].x;

        }



        currentLimitLength += Length;

        fixedStep = 0;

        for (; i < currentLimitLength; i++)

        {

            positionsLine[i] = Curve.GetPosition(position1, position2, position3, position4, fixedStep);

            shadowsLine[i].y = positionsLine[i].y - 0.05f;

            shadowsLine[i].x = positionsLine[i].x;



            fixedStep += step;



            if (fixedStep > 1)

            {

                fixedStep = 1;

            }


        }



        // Each pass starts the next curve where the last ended, flips x about positionRoot.x,
        // raises the end by height, and writes an inner run then a curve, so i keeps advancing
        // through the one array.
        for (int listIndex = 1; listIndex < count; listIndex++)

        {

            position1 = position4;

            position4.x = position1.x = positionRoot.x - position1.x;

            position4.y += height;

            position2.y = position1.y;

            position3.y = position4.y;

            position3.x = positionRoot.x - position3.x;

            position2.x = position3.x;



            positionL1.x = positionRoot.x - position1.x;

            positionL2.x = position1.x;



            positionL1.y = position1.y;

            positionL2.y = position1.y;



            fixedStep = 0;



            currentLimitLength += LengthLine * 2;



            for (; i < currentLimitLength; i++)

            {

                fixedStep += stepStraight;



                positionsLine[i] = Handle.PositionStraightLine(fixedStep, positionL1, positionL2);

                shadowsLine[i].y = positionsLine[i].y - 0.05f;

                shadowsLine[i].x = positionsLine[i].x;





            }



            currentLimitLength += Length;

            fixedStep = 0;

            for (; i < currentLimitLength; i++)

            {

                positionsLine[i] = Curve.GetPosition(position1, position2, position3, position4, fixedStep);

                shadowsLine[i].y = positionsLine[i].y - 0.05f;

                shadowsLine[i].x = positionsLine[i].x;



                fixedStep += step;



                if (fixedStep > 1)

                {

                    fixedStep = 1;

                }



            }

        }



        // The closing run starts at the last curve end and heads toward its mirror at the same y.
        positionL1.x = position4.x;

        positionL2.x = positionRoot.x - position4.x;

        positionL1.y = position4.y;

        positionL2.y = position4.y;



        fixedStep = 0;



        currentLimitLength += LengthLine;

        for (; i < currentLimitLength; i++)

        {

            fixedStep += stepStraight;

            positionsLine[i] = Handle.PositionStraightLine(fixedStep, positionL1, positionL2);

            shadowsLine[i].y = positionsLine[i].y - 0.05f;

            shadowsLine[i].x = positionsLine[i].x;

        }



        lineRender.SetPositions(positionsLine);

        shadowLineRender.SetPositions(shadowsLine);



    }



    public void UpdateCamera()

    {

        // Example: height 2, positionYCamera 0, camera at y 5 gives MoveUp(2); at y -5 the int
        // cast truncates toward zero, giving MoveUp(-2).
        if (Camera.main.transform.localPosition.y > positionYCamera + height)
        {
            // Moving up is allowed only while currentCountUnit is below countUnit, moving down
            // only while it is above 0.
            if (currentCountUnit < countUnit)
            {

                MoveUp((int)((

        Camera.main.transform.localPosition.y - positionYCamera)

        / height));

            }

        }

        else if (Camera.main.transform.localPosition.y < positionYCamera - height)
        {

            if (currentCountUnit > 0)
            {
                MoveUp((int)((

         Camera.main.transform.localPosition.y - positionYCamera)

         / height));

            }

        }
    }

    public void MoveUp(int count)

    {

        currentCountUnit += count;

        // Each unit shifts two heights: MoveUp(2) with height 2 adds 8 to every y and to
        // positionYCamera, so the band the camera is checked against moves with the line.
        var shift = height * count * 2;

        positionYCamera += shift;

        isMoved = true;



        for (int i = 0; i < positionsLine.Length; i++)

        {

            positionsLine[i].y += shift;



            // The shadow is rebuilt from the moved point to keep its 0.05 offset.
            shadowsLine[i].y = positionsLine[i].y - 0.05f;

            shadowsLine[i].x = positionsLine[i].x;

        }



        lineRender.SetPositions(positionsLine);

        shadowLineRender.SetPositions(shadowsLine);



        if (MapController.current)

        {

            MapController.current.UpdatePositionButton();

        }

    }



}
