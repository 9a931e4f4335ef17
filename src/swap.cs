/*
 * Moves gems on a grid puzzle and gathers groups for breaking, using the value grid
 * mainGameInstance.array and scene objects named row + type name + column. TwoSwap, FourSwapCW and
 * FourSwapCCW update the grid, then animate and rename each object through moveATwoGem. After that
 * they test for three in a line with whatToDo and either pass on to checkRows or start the reverse
 * move with check set to 10. KeepCheckingItems flood-fills a same-valued group for BreakPops.
 * RaycastForChain builds a chain of hovered gems for ObjectToDestroyAfterChain. Shared fields such
 * as i, xxx, go, isBreak and check carry state between calls, so call order matters.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class swap : MonoBehaviour
{
    public mainGame mainGameInstance;

    public scoreText scoreTextInstance;

    public levelBuilder levelBuilderInstance;

    public destroyGems destroyGemsInstance;

    public int lastCellValue;

    /// <summary>
    /// Value GetGameObject uses to rebuild an object's name; callers set it to the gem's value
    /// before the move, because objects are renamed only inside moveATwoGem.
    /// </summary>
    public int currentCellValue;

    public int rows;

    public int cols;

    public GameObject go;

    public GameObject go1;

    public Vector3 currentGO;

    public int upLeft;

    public int upRight;

    public int downLeft;

    public int downRight;

    public GameObject leftUp;

    public GameObject rightUp;

    public GameObject leftDown;

    public GameObject rightDown;

    public bool reverse;

    public GameObject tempGO;

    /// <summary>
    /// Four (row, column) pairs in the order up-left, up-right, down-left, down-right.
    /// </summary>
    public int[] fourSwapij;

    public int temp;

    public int tempi;

    public int tempj;

    /// <summary>
    /// Result of the last IsMoveable call; CheckFourSwapMove and TwoSwap leave it false if any
    /// tested cell is blocked.
    /// </summary>
    public bool isMoveable;

    public int xxx;

    /// <summary>
    /// Name of the clip last played on highlighted gems; the rewind code in BreakPops and
    /// ObjectToDestroyAfterChain looks that clip up by this name.
    /// </summary>
    public string currentAnimation;

    public int gemsBroken;

    /// <summary>
    /// Value of the cell whose neighbours are being compared; names pushed to popDestroyArray and
    /// popCheckedArray are built from it, which fits because only neighbours holding the same value
    /// are added.
    /// </summary>
    public int firstCellVal;

    public string adjElement;

    public Array popDestroyArray;

    public Array popCheckedArray;

    /// <summary>
    /// Scratch flag for CheckItemInArray, reset to false at the end of each call so the next search
    /// starts from false.
    /// </summary>
    public bool duplicateInDestroy;

    /// <summary>
    /// True until the first AddItemToCheckedArray of a search starts KeepCheckingItems; keeps later
    /// calls from re-entering that loop.
    /// </summary>
    public bool isFirstCheck;

    /// <summary>
    /// Number of cells already expanded, which is also the index in popDestroyArray of the next
    /// name to expand.
    /// </summary>
    public int checkCounter;

    public bool samePop;

    public int chki;

    public int chkj;

    public int i;

    /// <summary>
    /// RaycastForChain does nothing unless this is true; it sets it false to stop following the
    /// pointer.
    /// </summary>
    public bool afterClick;

    public bool duplicate;

    /// <summary>
    /// newObject, nexti and nextj hold the object hovered on the previous RaycastForChain pass, for
    /// the same-object and adjacency tests.
    /// </summary>
    public string newObject;

    public Array gameObjectToDestroy;

    public int newi;

    public int newj;

    public int nexti;

    public int nextj;

    /// <summary>
    /// 0 means the next finished move is tested for a line; 10 marks a reverse move started by
    /// CallSwapAgain or CallFourSwapAgain, which skips the test and ends by clearing cascading.
    /// </summary>
    public int check;

    /// <summary>
    /// Set to 1 by whatToDo when a line is found; whatToDo never clears it, so the swap coroutines
    /// reset it to 0 first.
    /// </summary>
    public int isBreak;

    public string obj1;

    public string obj2;

    /// <summary>
    /// Tells CallFourSwapAgain which rotation just ran, so it starts the opposite one.
    /// </summary>
    public bool fourswapccw;

    public bool fourswapcw;

    public swap()
    {
        fourSwapij = new int[8];
        popDestroyArray = new Array();
        popCheckedArray = new Array();
        newObject = string.Empty;
        gameObjectToDestroy = new Array();
    }

    public virtual void Start()
    {
        mainGameInstance = (mainGame)gameObject.GetComponent(typeof(mainGame));
        scoreTextInstance = (scoreText)gameObject.GetComponent(typeof(scoreText));
        levelBuilderInstance = (levelBuilder)gameObject.GetComponent(typeof(levelBuilder));
        destroyGemsInstance = (destroyGems)gameObject.GetComponent(typeof(destroyGems));
        isFirstCheck = true;
    }

    public virtual void Update()
    {
    }

    public virtual void IsMoveable(int di, int dj)
    {
        // A cell is blocked when its level value is 1, lies from c_SC to c_TC + c_TB inclusive, or
        // is at least c_Frz; && binds tighter than ||, so these are three separate alternatives.
        if (levelBuilderInstance.levelArray2[di, dj] == 1 ||
            (levelBuilderInstance.levelArray2[di, dj] >= levelBuilderInstance.c_SC &&
            levelBuilderInstance.levelArray2[di, dj] <= levelBuilderInstance.c_TC + levelBuilderInstance.c_TB ||
            levelBuilderInstance.levelArray2[di, dj] >= levelBuilderInstance.c_Frz))
        {
            isMoveable = false;
        }
        else
        {
            isMoveable = true;
        }
    }

    /// <summary>
    /// Sets isBreak to 1 if either given cell now sits in three equal values in a line. Each cell
    /// is tested first as the middle of a row or column line, then as an end with the next two
    /// cells in each direction. Each bound check keeps indices inside the grid; for example tempdi
    /// &lt; rows - 2 keeps tempdi + 2 at most rows - 1.
    /// </summary>
    public virtual void whatToDo(int tempdi, int tempdj, int tempui, int tempuj)
    {
        if (tempdi < mainGameInstance.rows - 1 && tempdi > 0 && mainGameInstance.array[tempdi, tempdj] == mainGameInstance.array[tempdi + 1, tempdj] && mainGameInstance.array[tempdi, tempdj] == mainGameInstance.array[tempdi - 1, tempdj])
        {
            isBreak = 1;
        }
        else if (tempdj < mainGameInstance.cols - 1 && tempdj > 0 && mainGameInstance.array[tempdi, tempdj] == mainGameInstance.array[tempdi, tempdj + 1] && mainGameInstance.array[tempdi, tempdj] == mainGameInstance.array[tempdi, tempdj - 1])
        {
            isBreak = 1;
        }
        else if (tempui < mainGameInstance.rows - 1 && tempui > 0 && mainGameInstance.array[tempui, tempuj] == mainGameInstance.array[tempui + 1, tempuj] && mainGameInstance.array[tempui, tempuj] == mainGameInstance.array[tempui - 1, tempuj])
        {
            isBreak = 1;
        }
        else if (tempuj < mainGameInstance.cols - 1 && tempuj > 0 && mainGameInstance.array[tempui, tempuj] == mainGameInstance.array[tempui, tempuj + 1] && mainGameInstance.array[tempui, tempuj] == mainGameInstance.array[tempui, tempuj - 1])
        {
            isBreak = 1;
        }
        else if (tempdi < mainGameInstance.rows - 2 && mainGameInstance.array[tempdi, tempdj] == mainGameInstance.array[tempdi + 1, tempdj] && mainGameInstance.array[tempdi, tempdj] == mainGameInstance.array[tempdi + 2, tempdj])
        {
            isBreak = 1;
        }
        else if (tempdj < mainGameInstance.cols - 2 && mainGameInstance.array[tempdi, tempdj] == mainGameInstance.array[tempdi, tempdj + 1] && mainGameInstance.array[tempdi, tempdj] == mainGameInstance.array[tempdi, tempdj + 2])
        {
            isBreak = 1;
        }
        else if (tempdj > 1 && mainGameInstance.array[tempdi, tempdj] == mainGameInstance.array[tempdi, tempdj - 1] && mainGameInstance.array[tempdi, tempdj] == mainGameInstance.array[tempdi, tempdj - 2])
        {
            isBreak = 1;
        }
        else if (tempdi > 1 && mainGameInstance.array[tempdi, tempdj] == mainGameInstance.array[tempdi - 1, tempdj] && mainGameInstance.array[tempdi, tempdj] == mainGameInstance.array[tempdi - 2, tempdj])
        {
            isBreak = 1;
        }
        else if (tempui < mainGameInstance.rows - 2 && mainGameInstance.array[tempui, tempuj] == mainGameInstance.array[tempui + 1, tempuj] && mainGameInstance.array[tempui, tempuj] == mainGameInstance.array[tempui + 2, tempuj])
        {
            isBreak = 1;
        }
        else if (tempuj < mainGameInstance.cols - 2 && mainGameInstance.array[tempui, tempuj] == mainGameInstance.array[tempui, tempuj + 1] && mainGameInstance.array[tempui, tempuj] == mainGameInstance.array[tempui, tempuj + 2])
        {
            isBreak = 1;
        }
        else if (tempuj > 1 && mainGameInstance.array[tempui, tempuj] == mainGameInstance.array[tempui, tempuj - 1] && mainGameInstance.array[tempui, tempuj] == mainGameInstance.array[tempui, tempuj - 2])
        {
            isBreak = 1;
        }
        else if (tempui > 1 && mainGameInstance.array[tempui, tempuj] == mainGameInstance.array[tempui - 1, tempuj] && mainGameInstance.array[tempui, tempuj] == mainGameInstance.array[tempui - 2, tempuj])
        {
            isBreak = 1;
        }
    }

    /// <summary>
    /// Returns at the first blocked pair, so isMoveable is true afterwards only when all four cells
    /// passed.
    /// </summary>
    public virtual void CheckFourSwapMove()
    {
        xxx = 0;
        while (xxx < 4)
        {
            // Pair xxx sits at indices 2*xxx and 2*xxx+1; xxx = 2 reads the down-left cell at
            // indices 4 and 5.
            chki = fourSwapij[2 * xxx];
            chkj = fourSwapij[2 * xxx + 1];
            IsMoveable(chki, chkj);
            if (!isMoveable)
            {
                return;
            }
            xxx++;
        }
    }

    public virtual void CallSwapAgain(int downi, int downj, int upi, int upj)
    {
        // Names are read while the grid still holds the values matching the objects' current
        // names.
        obj1 = ReturnGameObjectName(downi, downj);
        obj2 = ReturnGameObjectName(upi, upj);

        // StartCoroutine_Auto runs TwoSwap up to its first yield before returning, so the
        // swap-back reads check as 10 when it reaches its match test and neither tests nor swaps
        // again.
        StartCoroutine_Auto(TwoSwap(downi, downj, upi, upj, obj1, obj2));
        isBreak = 0;
        check = 10;
    }

    /// <summary>
    /// Swaps the gems at the down and up cells when both pass IsMoveable. The grid values are
    /// exchanged first, then both objects are animated and renamed. After a 0.15 s pause the move
    /// stands only if whatToDo finds a line; otherwise CallSwapAgain swaps the gems back.
    /// </summary>
    public virtual IEnumerator TwoSwap(int downi, int downj, int upi, int upj, string objectName1, string objectName2)
    {
        isBreak = 0;
        xxx = 0;
        // Stops at the down cell if it is blocked; otherwise isMoveable ends as the up cell's
        // result, so it is true only when both passed.
        while (xxx < 2)
        {
            if (xxx == 0)
            {
                IsMoveable(downi, downj);
                if (!isMoveable)
                {
                    break;
                }
            }
            else if (xxx == 1)
            {
                IsMoveable(upi, upj);
            }
            xxx++;
        }
        if (!isMoveable)
        {
            mainGameInstance.cascading = false;
        }
        else
        {
            // The passed names still match the old cells, because renaming happens inside
            // moveATwoGem.
            go = GameObject.Find(objectName1);
            go1 = GameObject.Find(objectName2);

            // mainGameInstance.lastCellValue serves as the temporary; the grid must change before
            // moveATwoGem, which names each object from the value now at its destination.
            mainGameInstance.lastCellValue = mainGameInstance.array[downi, downj];
            mainGameInstance.array[downi, downj] = mainGameInstance.array[upi, upj];
            mainGameInstance.array[upi, upj] = mainGameInstance.lastCellValue;

            // go started at the down cell, so it goes to the up cell and go1 goes the other way;
            // moveATwoGem takes the destination first.
            yield return StartCoroutine(moveATwoGem(upi, upj, downi, downj, go));
            yield return StartCoroutine(moveATwoGem(downi, downj, upi, upj, go1));
            yield return new WaitForSeconds(.15f);

            if (check == 0)
            {
                whatToDo(downi, downj, upi, upj);

                if (isBreak == 0)
                {
                    CallSwapAgain(downi, downj, upi, upj);
                }

                if (isBreak == 1)
                {
                    mainGameInstance.checkGiftBox();

                    yield return StartCoroutine(mainGameInstance.checkRows());
                    check = 0;
                }
            }
            // Reached after a swap-back was started above, and at the end of the swap-back itself.
            if (check == 10)
            {
                mainGameInstance.cascading = false;
            }
        }
    }

    /// <summary>
    /// Animates got from cell (ei, ej) to cell (si, sj), renames it for its new cell and copies
    /// that cell's grid value into cloneArray. It contains no yield, so the body runs at the call
    /// and the returned enumerator is empty. Any exception skips the remaining steps and is
    /// ignored.
    /// </summary>
    public virtual IEnumerator moveATwoGem(int si, int sj, int ei, int ej, GameObject got)
    {
        try
        {
            // Reads the destination value after the caller has updated the grid; it selects the
            // type name for the rename.
            mainGameInstance.lastCellValue = mainGameInstance.array[si, sj];
            int colDelta = ej - sj;
            int rowDelta = ei - si;
            // k is the distance of a straight move, giving 0.18 s per cell; moving from (2,4) to
            // (2,3) gives colDelta -1, rowDelta 0, k 1.
            int k = Mathf.Abs(rowDelta + colDelta);

            // Cell index n maps to local coordinate 2n+1; in that example z runs from 9 to 7, x
            // stays 5 and y stays 1.8.
            AnimationCurve zCurve = AnimationCurve.Linear(0, 2 * ej + 1, .18f * k, 2 * sj + 1);
            AnimationCurve xCurve = AnimationCurve.Linear(0, 2 * ei + 1, .18f * k, 2 * si + 1);
            AnimationCurve yCurve = AnimationCurve.Linear(0, 1.8f, .18f * k, 1.8f);

            AnimationClip animationClip;
            animationClip = new AnimationClip();
            animationClip.SetCurve(string.Empty, typeof(Transform), "localPosition.z", zCurve);
            animationClip.SetCurve(string.Empty, typeof(Transform), "localPosition.x", xCurve);
            animationClip.SetCurve(string.Empty, typeof(Transform), "localPosition.y", yCurve);

            got.animation.AddClip(animationClip, "moveGem");
            got.animation.Play("moveGem");

            // Name is row text, gameObjNameArray entry for the value (values start at 1), column
            // text; row 2, column 3, value 4 gives "2" + gameObjNameArray[3] + "3".
            got.name = RuntimeServices.op_Addition(RuntimeServices.op_Addition(si.ToString(), mainGameInstance.gameObjNameArray[mainGameInstance.lastCellValue - 1]), sj.ToString());

            mainGameInstance.cloneArray[si, sj] = mainGameInstance.array[si, sj];
        }
        catch (Exception)
        {
        }
        return UnityRuntimeServices.EmptyEnumerator;
    }

    /// <summary>
    /// Rotates four gems when all four cells are movable: up-left to up-right, up-right to
    /// down-right, down-right to down-left, down-left to up-left. As in TwoSwap, the grid changes
    /// first and each object is then animated and renamed. If whatToDo finds no line,
    /// CallFourSwapAgain starts the opposite rotation.
    /// </summary>
    public virtual IEnumerator FourSwapCW(int uli, int ulj, int uri, int urj, int dli, int dlj, int dri, int drj)
    {
        isBreak = 0;
        upLeft = mainGameInstance.array[uli, ulj];
        upRight = mainGameInstance.array[uri, urj];
        downLeft = mainGameInstance.array[dli, dlj];
        downRight = mainGameInstance.array[dri, drj];

        fourSwapij = new int[] { uli, ulj, uri, urj, dli, dlj, dri, drj };
        CheckFourSwapMove();

        if (isMoveable)
        {
            // With A, B, C, D at up-left, up-right, down-left, down-right, the grid becomes C, A,
            // D, B in that order; temp keeps A after up-left is overwritten.
            temp = upLeft;

            mainGameInstance.array[uli, ulj] = downLeft;
            mainGameInstance.array[dli, dlj] = downRight;

            mainGameInstance.array[dri, drj] = upRight;
            mainGameInstance.array[uri, urj] = temp;


            // Each object is found under its old name, so currentCellValue is set to the value it
            // held there before moveATwoGem renames it.
            currentCellValue = upLeft;
            leftUp = GetGameObject(uli, ulj);
            yield return StartCoroutine(moveATwoGem(uri, urj, uli, ulj, leftUp));

            currentCellValue = upRight;
            rightUp = GetGameObject(uri, urj);
            yield return StartCoroutine(moveATwoGem(dri, drj, uri, urj, rightUp));

            currentCellValue = downLeft;
            leftDown = GetGameObject(dli, dlj);
            yield return StartCoroutine(moveATwoGem(uli, ulj, dli, dlj, leftDown));

            currentCellValue = downRight;
            rightDown = GetGameObject(dri, drj);
            yield return StartCoroutine(moveATwoGem(dli, dlj, dri, drj, rightDown));

            yield return new WaitForSeconds(.15f);


            // Both whatToDo calls together cover all four cells, and isBreak keeps a hit from
            // either one.
            if (check == 0)
            {
                whatToDo(uli, ulj, uri, urj);
                whatToDo(dli, dlj, dri, drj);

                if (isBreak == 0)
                {
                    fourswapcw = true;
                    CallFourSwapAgain(uli, ulj, uri, urj, dli, dlj, dri, drj);
                }

                if (isBreak == 1)
                {
                    mainGameInstance.checkGiftBox();

                    yield return StartCoroutine(mainGameInstance.checkRows());
                    check = 0;
                }
            }

            if (check == 10)
            {
                mainGameInstance.cascading = false;
            }
        }

        // Blocked case: no grid value or object was changed.
        if (!isMoveable)
        {
            mainGameInstance.cascading = false;
        }
    }

    /// <summary>
    /// Inverse of FourSwapCW on the same cells: up-left to down-left, down-left to down-right,
    /// down-right to up-right, up-right to up-left. Running one rotation after the other restores
    /// the grid.
    /// </summary>
    public virtual IEnumerator FourSwapCCW(int uli, int ulj, int uri, int urj, int dli, int dlj, int dri, int drj)
    {
        isBreak = 0;
        upLeft = mainGameInstance.array[uli, ulj];
        upRight = mainGameInstance.array[uri, urj];
        downLeft = mainGameInstance.array[dli, dlj];
        downRight = mainGameInstance.array[dri, drj];

        fourSwapij = new int[] { uli, ulj, uri, urj, dli, dlj, dri, drj };
        CheckFourSwapMove();

        if (isMoveable)
        {
            // With A, B, C, D at up-left, up-right, down-left, down-right, the grid becomes B, D,
            // A, C; temp keeps C after down-left is overwritten.
            temp = downLeft;

            mainGameInstance.array[dli, dlj] = upLeft;
            mainGameInstance.array[uli, ulj] = upRight;

            mainGameInstance.array[uri, urj] = downRight;
            mainGameInstance.array[dri, drj] = temp;


            currentCellValue = downLeft;
            leftDown = GetGameObject(dli, dlj);
            yield return StartCoroutine(moveATwoGem(dri, drj, dli, dlj, leftDown));

            currentCellValue = downRight;
            rightDown = GetGameObject(dri, drj);
            yield return StartCoroutine(moveATwoGem(uri, urj, dri, drj, rightDown));

            currentCellValue = upLeft;
            leftUp = GetGameObject(uli, ulj);
            yield return StartCoroutine(moveATwoGem(dli, dlj, uli, ulj, leftUp));

            currentCellValue = upRight;
            rightUp = GetGameObject(uri, urj);
            yield return StartCoroutine(moveATwoGem(uli, ulj, uri, urj, rightUp));


            yield return new WaitForSeconds(.15f);


            if (check == 0)
            {
                whatToDo(uli, ulj, uri, urj);
                whatToDo(dli, dlj, dri, drj);

                if (isBreak == 0)
                {
                    fourswapccw = true;
                    CallFourSwapAgain(uli, ulj, uri, urj, dli, dlj, dri, drj);
                }

                if (isBreak == 1)
                {
                    mainGameInstance.checkGiftBox();

                    yield return StartCoroutine(mainGameInstance.checkRows());
                    check = 0;
                }
            }

            if (check == 10)
            {
                mainGameInstance.cascading = false;
            }
        }

        if (!isMoveable)
        {
            mainGameInstance.cascading = false;
        }
    }

    /// <summary>
    /// Starts the rotation opposite to the flagged one, undoing a rotation that made no line. check
    /// becomes 10 after the reverse coroutine reaches its first yield, so it ends without testing
    /// or reversing again.
    /// </summary>
    public virtual void CallFourSwapAgain(int uli, int ulj, int uri, int urj, int dli, int dlj, int dri, int drj)
    {
        if (fourswapccw)
        {
            StartCoroutine_Auto(FourSwapCW(uli, ulj, uri, urj, dli, dlj, dri, drj));
            isBreak = 0;
            check = 10;
        }
        if (fourswapcw)
        {
            StartCoroutine_Auto(FourSwapCCW(uli, ulj, uri, urj, dli, dlj, dri, drj));
            isBreak = 0;
            check = 10;
        }
        fourswapccw = false;
        fourswapcw = false;
    }

    /// <summary>
    /// Finds the object named row + gameObjNameArray[currentCellValue - 1] + column and also stores
    /// it in go.
    /// </summary>
    public virtual GameObject GetGameObject(int tempi, int tempj)
    {
        go = GameObject.Find(RuntimeServices.op_Addition(RuntimeServices.op_Addition(tempi.ToString(), mainGameInstance.gameObjNameArray[currentCellValue - 1]), tempj.ToString()));
        return go;
    }

    public virtual void RenameGameobject(int i, int j, int currentCellValue, GameObject go)
    {
        go.name = RuntimeServices.op_Addition(RuntimeServices.op_Addition(i.ToString(), mainGameInstance.gameObjNameArray[currentCellValue - 1]), j.ToString());
    }

    /// <summary>
    /// Builds the gem's name from its current grid value and returns the found object's name, so
    /// such an object must exist; leaves the value in currentCellValue and the object in go.
    /// </summary>
    public virtual string ReturnGameObjectName(int tempi, int tempj)
    {
        currentCellValue = mainGameInstance.array[tempi, tempj];
        go = GameObject.Find(RuntimeServices.op_Addition(RuntimeServices.op_Addition(tempi.ToString(), mainGameInstance.gameObjNameArray[currentCellValue - 1]), tempj.ToString()));
        return go.name;
    }

    /// <summary>
    /// Up means column + 1; down, left and right below mean column - 1, row - 1 and row + 1. Each
    /// adds the centre before the neighbour, which puts a search's start cell at index 0 of
    /// popDestroyArray.
    /// </summary>
    public virtual void CheckUpAdj(int ci, int cj)
    {
        if (cj < mainGameInstance.cols - 1 && mainGameInstance.array[ci, cj] == mainGameInstance.array[ci, cj + 1])
        {
            AddItemToDestroyArray(ci, cj);
            AddItemToDestroyArray(ci, cj + 1);
        }
    }

    public virtual void CheckDownAdj(int ci, int cj)
    {
        if (cj > 0 && mainGameInstance.array[ci, cj] == mainGameInstance.array[ci, cj - 1])
        {
            AddItemToDestroyArray(ci, cj);
            AddItemToDestroyArray(ci, cj - 1);
        }
    }

    public virtual void CheckLeftAdj(int ci, int cj)
    {
        if (ci > 0 && mainGameInstance.array[ci - 1, cj] == mainGameInstance.array[ci, cj])
        {
            AddItemToDestroyArray(ci, cj);
            AddItemToDestroyArray(ci - 1, cj);
        }
    }

    public virtual void CheckRightAdj(int ci, int cj)
    {
        if (ci < mainGameInstance.rows - 1 && mainGameInstance.array[ci, cj] == mainGameInstance.array[ci + 1, cj])
        {
            AddItemToDestroyArray(ci, cj);
            AddItemToDestroyArray(ci + 1, cj);
        }
    }

    /// <summary>
    /// Expands one cell: adds any equal neighbour pairs to popDestroyArray and records the cell as
    /// checked. Called from outside, it starts a new search, because AddItemToCheckedArray then
    /// enters KeepCheckingItems.
    /// </summary>
    public virtual void CheckPopAdj(int di, int dj)
    {
        firstCellVal = mainGameInstance.array[di, dj];
        CheckUpAdj(di, dj);
        CheckDownAdj(di, dj);
        CheckLeftAdj(di, dj);
        CheckRightAdj(di, dj);
        AddItemToCheckedArray(di, dj);
    }

    /// <summary>
    /// Expands popDestroyArray breadth-first until every name in it is checked, giving the
    /// connected group of equal values. Example: start (2,3) with an equal cell at (2,4) gives
    /// destroy [start, (2,4)] and checked [start]. Expanding index 1 finds nothing new, and both
    /// lists then hold two entries. That group is under three, so the state is reset.
    /// </summary>
    public virtual void KeepCheckingItems()
    {
        if (popDestroyArray.length > 0)
        {
            while (true)
            {
                // checkCounter equals the count of checked names, so it indexes the next unchecked
                // one; this lines up because the start cell is entry 0.
                adjElement = (string)RuntimeServices.Coerce(popDestroyArray[checkCounter], typeof(string));
                // ParseObjectNameToij leaves the row and column text in hitdowni and hitdownj.
                mainGameInstance.ParseObjectNameToij(adjElement);
                mainGameInstance.downi = UnityBuiltins.parseInt(mainGameInstance.hitdowni);
                mainGameInstance.downj = UnityBuiltins.parseInt(mainGameInstance.hitdownj);
                CheckPopAdj(mainGameInstance.downi, mainGameInstance.downj);
                if (popDestroyArray.length == popCheckedArray.length)
                {
                    break;
                }
            }
            // Groups of three or more stay highlighted for BreakPops; smaller ones are dropped and
            // the search state reset.
            if (popDestroyArray.length >= 3)
            {
                CheckZerosForPop();
            }
            else
            {
                mainGameInstance.cascading = false;
                mainGameInstance.popClickCount = 0;

                popDestroyArray.length = 0;
                popCheckedArray.length = 0;
                checkCounter = 0;
                isFirstCheck = true;
            }
        }
        else
        {
            mainGameInstance.cascading = false;
            mainGameInstance.popClickCount = 0;

            popDestroyArray.length = 0;
            popCheckedArray.length = 0;
            checkCounter = 0;
            isFirstCheck = true;
        }
    }

    /// <summary>
    /// Plays turnALittle on each gem of the group and records the clip name in currentAnimation for
    /// later rewinding.
    /// </summary>
    public virtual void CheckZerosForPop()
    {
        i = 0;
        while (i < popDestroyArray.length)
        {
            tempGO = GameObject.Find((string)RuntimeServices.Coerce(popDestroyArray[i], typeof(string)));
            currentAnimation = "turnALittle";
            tempGO.animation.Play(currentAnimation);
            i++;
        }
    }

    /// <summary>
    /// Acts on the group left by KeepCheckingItems when it has three or more names. If objectName1
    /// is among them, the animations are rewound, the cloneArray cells set to 0, the score computed
    /// and checkZeros awaited. Otherwise the animations are only rewound and cascading is cleared.
    /// The search state is reset in every case.
    /// </summary>
    public virtual IEnumerator BreakPops()
    {
        gemsBroken = popDestroyArray.length;

        if (gemsBroken >= 3)
        {
            // The iterator step sets samePop back to false after every pass that doesn't break, so
            // it ends true only when objectName1 was found.
            for (i = 0; i < popDestroyArray.length; samePop = false, i++)
            {
                if (mainGameInstance.objectName1.Equals(popDestroyArray[i]))
                {
                    samePop = true;
                    break;
                }
            }
            if (samePop)
            {
                i = 0;
                while (i < popDestroyArray.length)
                {
                    tempGO = GameObject.Find((string)RuntimeServices.Coerce(popDestroyArray[i], typeof(string)));
                    try
                    {
                        // Time 0, Sample and disable return the object to the clip's first pose;
                        // an exception here is ignored so the remaining names are still handled.
                        tempGO.animation[currentAnimation].time = 0;
                        tempGO.animation.Sample();
                        tempGO.animation[currentAnimation].enabled = false;
                    }
                    catch (Exception)
                    {
                    }
                    mainGameInstance.ParseObjectNameToij((string)RuntimeServices.Coerce(popDestroyArray[i], typeof(string)));
                    mainGameInstance.tempi = UnityBuiltins.parseInt(mainGameInstance.hitdowni);
                    mainGameInstance.tempj = UnityBuiltins.parseInt(mainGameInstance.hitdownj);
                    mainGameInstance.cloneArray[mainGameInstance.tempi, mainGameInstance.tempj] = 0;
                    i++;
                }
                scoreTextInstance.CalculateScore();
                yield return StartCoroutine(destroyGemsInstance.checkZeros());
            }
            else
            {
                i = 0;
                while (i < popDestroyArray.length)
                {
                    tempGO = GameObject.Find((string)RuntimeServices.Coerce(popDestroyArray[i], typeof(string)));
                    try
                    {
                        tempGO.animation[currentAnimation].time = 0;
                        tempGO.animation.Sample();
                        tempGO.animation[currentAnimation].enabled = false;
                    }
                    catch (Exception)
                    {
                    }
                    i++;
                }
                mainGameInstance.cascading = false;
            }
        }
        // gemsBroken keeps the group size until CalculateScore and checkZeros have run.
        gemsBroken = 0;

        popDestroyArray.length = 0;
        popCheckedArray.length = 0;
        checkCounter = 0;
        isFirstCheck = true;
    }

    /// <summary>
    /// Only the first call after a reset, with isFirstCheck true, enters KeepCheckingItems; later
    /// calls come from inside that loop.
    /// </summary>
    public virtual void AddItemToCheckedArray(int chki, int chkj)
    {
        popCheckedArray.Push(RuntimeServices.op_Addition(RuntimeServices.op_Addition(chki.ToString(), mainGameInstance.gameObjNameArray[firstCellVal - 1]), chkj.ToString()));
        checkCounter++;
        if (isFirstCheck)
        {
            isFirstCheck = false;
            KeepCheckingItems();
        }
    }

    /// <summary>
    /// The first name goes in without a search; later ones pass through CheckItemInArray so each
    /// cell appears once.
    /// </summary>
    public virtual void AddItemToDestroyArray(int addi, int addj)
    {
        if (popDestroyArray.length == 0)
        {
            popDestroyArray.Push(RuntimeServices.op_Addition(RuntimeServices.op_Addition(addi.ToString(), mainGameInstance.gameObjNameArray[firstCellVal - 1]), addj.ToString()));
        }
        else
        {
            adjElement = RuntimeServices.op_Addition(RuntimeServices.op_Addition(addi.ToString(), mainGameInstance.gameObjNameArray[firstCellVal - 1]), addj.ToString());
            CheckItemInArray(adjElement);
        }
    }

    public virtual void CheckItemInArray(string adjname)
    {
        for (int a = 0; a < popDestroyArray.length; a++)
        {
            if (adjname.Equals(popDestroyArray[a]))
            {
                duplicateInDestroy = true;
                break;
            }
        }
        if (!duplicateInDestroy)
        {
            popDestroyArray.Push(adjname);
        }
        if (duplicateInDestroy)
        {
            duplicateInDestroy = false;
        }
    }

    /// <summary>
    /// While afterClick is true, adds the object under the mouse to gameObjectToDestroy if it has
    /// objectName1's type, is not yet in the chain, and lies one row or column from the previously
    /// hovered object. A hit of another type, or an unparsable name, stops tracking and resolves
    /// the chain. Nothing is added to an empty chain.
    /// </summary>
    public virtual void RaycastForChain()
    {
        if (afterClick)
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit raycastHit = default(RaycastHit);
            // The type key is the four characters from index 2 of the name; a name shorter than
            // six characters makes Substring throw.
            string firstType = mainGameInstance.objectName1.Substring(2, 4);
            string hitType = null;
            if (Physics.Raycast(ray, out raycastHit))
            {
                mainGameInstance.objectName2 = raycastHit.transform.gameObject.name;
                try
                {
                    // Row and column are read as one character each, the first and the last, so
                    // names are expected to carry single-digit indices.
                    mainGameInstance.hitdowni = mainGameInstance.objectName2.Substring(0, 1);
                    newi = UnityBuiltins.parseInt(mainGameInstance.hitdowni);
                    int lastCharIndex = mainGameInstance.objectName2.Length - 1;
                    mainGameInstance.hitdownj = mainGameInstance.objectName2.Substring(lastCharIndex, 1);
                    newj = UnityBuiltins.parseInt(mainGameInstance.hitdownj);
                    hitType = mainGameInstance.objectName2.Substring(2, 4);
                }
                catch (Exception)
                {
                    afterClick = false;
                    ObjectToDestroyAfterChain();
                }
                // The object hit on the previous pass is ignored, so resting on a gem adds
                // nothing.
                if (mainGameInstance.objectName2 == newObject)
                {
                }
                else if (hitType == firstType)
                {
                    if (gameObjectToDestroy.length == 0)
                    {
                    }
                    else
                    {
                        CheckDuplicate();
                        if (!duplicate)
                        {
                            // Same row as the previous object needs a column distance of 1, and
                            // the same column needs a row distance of 1; other distances add
                            // nothing.
                            if (newi == nexti)
                            {
                                if (Mathf.Abs(newj - nextj) == 1)
                                {
                                    gameObjectToDestroy.Push(mainGameInstance.objectName2);
                                    tempGO = GameObject.Find(mainGameInstance.objectName2);
                                    currentAnimation = "turnALittle";
                                    tempGO.animation.Play(currentAnimation);
                                }
                            }
                            else if (newj == nextj)
                            {
                                if (Mathf.Abs(newi - nexti) == 1)
                                {
                                    gameObjectToDestroy.Push(mainGameInstance.objectName2);
                                    tempGO = GameObject.Find(mainGameInstance.objectName2);
                                    currentAnimation = "turnALittle";
                                    tempGO.animation.Play(currentAnimation);
                                }
                            }
                            else
                            {
                                // Neither row nor column matches the previous object: tracking
                                // stops without resolving the chain.
                                afterClick = false;
                            }
                        }
                    }
                }
                else if (hitType != firstType)
                {
                    afterClick = false;
                    ObjectToDestroyAfterChain();
                }

                // The hit becomes the reference for the next pass even when it was a duplicate, so
                // the chain can continue from a gem already in it.
                newObject = mainGameInstance.objectName2;
                nexti = newi;
                nextj = newj;
            }
        }
    }

    /// <summary>
    /// Sets duplicate to true if objectName2 is already in the chain, else false; on an empty list
    /// duplicate is left unchanged.
    /// </summary>
    public virtual void CheckDuplicate()
    {
        for (i = 0; i < gameObjectToDestroy.length; i++)
        {
            object chainGem = gameObjectToDestroy[i];
            if (RuntimeServices.EqualityOperator(mainGameInstance.objectName2, chainGem))
            {
                duplicate = true;
                break;
            }
            duplicate = false;
        }
    }

    /// <summary>
    /// Resolves the chain as BreakPops resolves a group. Three or more gems are rewound, their
    /// cloneArray cells set to 0, the score computed and checkZeros started without waiting; a
    /// shorter chain is only rewound. The chain is emptied either way.
    /// </summary>
    public virtual void ObjectToDestroyAfterChain()
    {
        gemsBroken = gameObjectToDestroy.length;
        if (gameObjectToDestroy.length >= 3)
        {
            i = 0;
            while (i < gameObjectToDestroy.length)
            {
                tempGO = GameObject.Find((string)RuntimeServices.Coerce(gameObjectToDestroy[i], typeof(string)));
                try
                {
                    tempGO.animation[currentAnimation].time = 0;
                    tempGO.animation.Sample();
                    tempGO.animation[currentAnimation].enabled = false;
                }
                catch (Exception)
                {
                }
                mainGameInstance.ParseObjectNameToij((string)RuntimeServices.Coerce(gameObjectToDestroy[i], typeof(string)));
                // Reuses newi and newj, overwriting the hovered cell they held for
                // RaycastForChain.
                newi = UnityBuiltins.parseInt(mainGameInstance.hitdowni);
                newj = UnityBuiltins.parseInt(mainGameInstance.hitdownj);
                mainGameInstance.cloneArray[newi, newj] = 0;
                i++;
            }
            scoreTextInstance.CalculateScore();
            StartCoroutine_Auto(destroyGemsInstance.checkZeros());
        }
        else
        {
            i = 0;
            while (i < gameObjectToDestroy.length)
            {
                tempGO = GameObject.Find((string)RuntimeServices.Coerce(gameObjectToDestroy[i], typeof(string)));
                try
                {
                    tempGO.animation[currentAnimation].time = 0;
                    tempGO.animation.Sample();
                    tempGO.animation[currentAnimation].enabled = false;
                }
                catch (Exception)
                {
                }
                i++;
            }
        }
        gameObjectToDestroy.length = 0;
    }

    public virtual void Main()
    {
    }
}
