/*
 * Turns touches into input for two on-screen joystick textures, plus some scene helpers.
 * LeftJoystick moves the object named "LookAt" forward or back, and LeftJoystick2 turns
 * "TPCLookAt" about the up axis or changes the ThirdPersonScript camera height. Each joystick
 * works out its pixel geometry once in Start; each Update then gates on a first touch inside the
 * box, latches one finger, drags the texture within clamped bounds and derives a dead-zoned
 * position from the texture's offset. LoadSkybox waits for the file manager before picking a
 * skybox, MathModule builds shuffled integer bags, and Rate uses PlayerPrefs timestamps to decide
 * whether to show a rating board.
 */
using Boo.Lang.Runtime;
using System.Collections;
using System;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

/// <summary>
/// Joystick that translates movingGO along its local forward axis while a finger is held above or
/// below the texture's centre, and publishes a normalized position each frame.
/// </summary>
[Serializable]
[RequireComponent(typeof(GUITexture))]
public class LeftJoystick : MonoBehaviour
{
    /// <summary>
    /// lastFingerId of -1 means no finger is latched, and guiBoundary is allocated here so Start
    /// can write its min and max.
    /// </summary>
    public LeftJoystick()
    {
        this.deadZone = Vector2.zero;
        this.lastFingerId = -1;
        this.firstDeltaTime = 0.5f;
        this.guiBoundary = new BoundaryLeft2();
    }

    public virtual void Start()
    {
        // Update translates this object, so the scene needs an object with this exact name.
        this.movingGO = GameObject.Find("LookAt");
        this.varianceInAxes = 30f;
        this.touchDamp = 100f;
        this.moveSpeed = 20f;
        this.gui = (GUITexture) base.GetComponent(typeof(GUITexture));
        // The transform position is read as a fraction of the screen and folded into the inset;
        // for example an inset x of 0, transform x 0.1 and a screen width of 800 give
        // defaultRect.x = 80.
        this.defaultRect = this.gui.pixelInset;
        Rect rect = this.defaultRect;
        rect.x += base.transform.position.x * Screen.width;
        rect.y += base.transform.position.y * Screen.height;
        this.defaultRect = rect;
        // The transform is zeroed after its offset is folded into defaultRect, so the screen
        // offset is not counted twice when the texture is placed.
        Vector3 pos = base.transform.position;
        pos.x = 0f;
        base.transform.position = pos;
        Vector3 pos2 = base.transform.position;
        pos2.y = 0f;
        base.transform.position = pos2;
        // With defaultRect at x 80, y 40, size 100 by 100: offset is (50, 50), centre (130, 90),
        // and the inset origin may range over x 30..130 and y -10..90, which lets the texture
        // centre move up to one half-size either way.
        this.guiTouchOffset.x = this.defaultRect.width * 0.5f;
        this.guiTouchOffset.y = this.defaultRect.height * 0.5f;
        this.guiCenter.x = this.defaultRect.x + this.guiTouchOffset.x;
        this.guiCenter.y = this.defaultRect.y + this.guiTouchOffset.y;
        this.guiBoundary.min.x = this.defaultRect.x - this.guiTouchOffset.x;
        this.guiBoundary.max.x = this.defaultRect.x + this.guiTouchOffset.x;
        this.guiBoundary.min.y = this.defaultRect.y - this.guiTouchOffset.y;
        this.guiBoundary.max.y = this.defaultRect.y + this.guiTouchOffset.y;
    }

    public virtual void Disable()
    {
        base.gameObject.SetActive(false);
    }

    /// <summary>
    /// Puts the texture back in its home position and drops the latched finger; Update then
    /// computes a position of zero from the restored inset.
    /// </summary>
    public virtual void ResetJoystick()
    {
        this.gui.pixelInset = this.defaultRect;
        this.lastFingerId = -1;
        this.position = Vector2.zero;
        this.fingerDownPos = Vector2.zero;
    }

    public virtual bool IsFingerDown()
    {
        return this.lastFingerId != -1;
    }

    /// <summary>
    /// Lets other code release this joystick only when it holds the given finger; any other id is
    /// ignored.
    /// </summary>
    public virtual void LatchedFinger(int fingerId)
    {
        if (this.lastFingerId == fingerId)
        {
            this.ResetJoystick();
        }
    }

    /// <summary>
    /// Runs once a frame after Start, because it relies on guiCenter, guiTouchOffset and
    /// guiBoundary set there.
    /// </summary>
    public virtual void Update()
    {
        int touchCount = Input.touchCount;
        // The tap window counts down by frame time, and tapCount drops to zero once it has run
        // out.
        if (this.tapTimeWindow > 0f)
        {
            this.tapTimeWindow -= Time.deltaTime;
        }
        else
        {
            this.tapCount = 0;
        }
        // With no touches the joystick recentres and the movement gate closes, so the next touch
        // must again start inside the box.
        if (touchCount == 0)
        {
            this.ResetJoystick();
            this.goIsMoving = false;
        }
        else
        {
            // Every touch is visited in index order; touchCount is at least one here, so the guard
            // always passes.
            int index = 0;
            int lastIndex = touchCount - 1;
            if (index <= lastIndex)
            {
                do
                {
                    Touch touch = Input.GetTouch(index);
                    // The gate opens only for a touch strictly inside the box around guiCenter;
                    // touches that land on its edge do not count. That touch is not dragged in
                    // this same pass.
                    if (!this.goIsMoving)
                    {
                        if (!(touch.position.x <= this.guiCenter.x - this.guiTouchOffset.x) && !(touch.position.x >= this.guiCenter.x + this.guiTouchOffset.x) && !(touch.position.y <= this.guiCenter.y - this.guiTouchOffset.y) && !(touch.position.y >= this.guiCenter.y + this.guiTouchOffset.y))
                        {
                            this.goIsMoving = true;
                        }
                    }
                    else
                    {
                        // A touch at or right of 49% of the screen width closes the gate, which
                        // stops the translation below, yet the drag handling in this pass still
                        // runs.
                        if (touch.position.x >= Screen.width * 0.49f)
                        {
                            this.goIsMoving = false;
                        }
                        // Subtracting half the texture size keeps the texture's centre under the
                        // finger rather than its lower-left corner.
                        Vector2 insetPos = touch.position - this.guiTouchOffset;
                        this.touchPoint = touch.position;
                        if (this.goIsMoving)
                        {
                            // Movement is speed times frame time, for example 20 * 0.016 = 0.32
                            // units in one frame; a touch exactly level with the centre moves
                            // nothing.
                            if (this.touchPoint.y > this.guiCenter.y)
                            {
                                this.movingGO.transform.Translate(Vector3.forward * (this.moveSpeed * Time.deltaTime));
                            }
                            if (this.touchPoint.y < this.guiCenter.y)
                            {
                                this.movingGO.transform.Translate(-Vector3.forward * (this.moveSpeed * Time.deltaTime));
                            }
                        }
                        bool hit = false;
                        if (this.gui.HitTest(touch.position))
                        {
                            hit = true;
                        }
                        // A finger that hits the texture and is not the latched one takes over the
                        // latch, even when another finger was latched.
                        if (hit && (this.lastFingerId == -1 || this.lastFingerId != touch.fingerId))
                        {
                            this.lastFingerId = touch.fingerId;
                            // A new latch inside the open window adds a tap; otherwise counting
                            // restarts at one and a 0.3 second window opens.
                            if (this.tapTimeWindow > 0f)
                            {
                                this.tapCount++;
                            }
                            else
                            {
                                this.tapCount = 1;
                                this.tapTimeWindow = LeftJoystick.tapTimeDelta;
                            }
                        }
                        if (this.lastFingerId == touch.fingerId)
                        {
                            // The platform's own tap count wins when it is higher.
                            if (touch.tapCount > this.tapCount)
                            {
                                this.tapCount = touch.tapCount;
                            }
                            // pixelInset is a struct property, so each axis is changed on a copy
                            // and written back.
                            float clampedX = Mathf.Clamp(insetPos.x, this.guiBoundary.min.x, this.guiBoundary.max.x);
                            Rect pixelInset = this.gui.pixelInset;
                            pixelInset.x = clampedX;
                            this.gui.pixelInset = pixelInset;
                            float clampedY = Mathf.Clamp(insetPos.y, this.guiBoundary.min.y, this.guiBoundary.max.y);
                            Rect pixelInset2 = this.gui.pixelInset;
                            pixelInset2.y = clampedY;
                            this.gui.pixelInset = pixelInset2;
                            // When the latched touch ends or is cancelled the joystick recentres,
                            // so no finger stays latched into the next frame.
                            if ((touch.phase == TouchPhase.Canceled) || (touch.phase == TouchPhase.Ended))
                            {
                                this.ResetJoystick();
                            }
                        }
                    }
                }
                while (index++ != lastIndex);
            }
        }
        // Position is the texture centre's offset from guiCenter in half-sizes, so it lies in
        // -1..1; in the Start example, an inset x of 130 gives (130 + 50 - 130) / 50 = 1.
        this.position.x = ((this.gui.pixelInset.x + this.guiTouchOffset.x) - this.guiCenter.x) / this.guiTouchOffset.x;
        this.position.y = ((this.gui.pixelInset.y + this.guiTouchOffset.y) - this.guiCenter.y) / this.guiTouchOffset.y;
        float absJoyPos = Mathf.Abs(this.position.x);
        float absJoyPosY = Mathf.Abs(this.position.y);
        // Below the dead zone an axis reads zero; when normalize is set, the remainder is rescaled
        // so the output still reaches 1, e.g. dead zone 0.2 and input -0.6 give -(0.6 - 0.2) / 0.8
        // = -0.5.
        if (absJoyPos < this.deadZone.x)
        {
            this.position.x = 0;
        }
        else if (this.normalize)
        {
            this.position.x = (Mathf.Sign(this.position.x) * (absJoyPos - this.deadZone.x)) / (1f - this.deadZone.x);
        }
        if (absJoyPosY < this.deadZone.y)
        {
            this.position.y = 0;
        }
        else if (this.normalize)
        {
            this.position.y = (Mathf.Sign(this.position.y) * (absJoyPosY - this.deadZone.y)) / (1f - this.deadZone.y);
        }
    }

    /// <summary>
    /// Length in seconds of the window in which repeated latches add to tapCount.
    /// </summary>
    [NonSerialized]
    private static float tapTimeDelta = 0.3f;

    public Vector2 deadZone;

    public bool normalize;

    public Vector2 position;

    public int tapCount;

    /// <summary>
    /// Touch id of the finger that owns the joystick, or -1 for none.
    /// </summary>
    private int lastFingerId;

    private float tapTimeWindow;

    private Vector2 fingerDownPos;

    private float fingerDownTime;

    private float firstDeltaTime;

    private GUITexture gui;

    private Rect defaultRect;

    /// <summary>
    /// Bounds for the inset's lower-left corner, not for the touch point.
    /// </summary>
    public BoundaryLeft2 guiBoundary;

    /// <summary>
    /// Half the texture's width and height in pixels.
    /// </summary>
    public Vector2 guiTouchOffset;

    /// <summary>
    /// Screen-pixel centre of the texture at rest.
    /// </summary>
    public Vector2 guiCenter;

    public Vector2 touchPoint;

    public GameObject movingGO;

    /// <summary>
    /// Gate that must be opened by a touch inside the box before any movement happens.
    /// </summary>
    public bool goIsMoving;

    public float deltax;

    public float deltay;

    public float varianceInAxes;

    public float touchDamp;

    public float moveSpeed;

    [NonSerialized]
    private static LeftJoystick[] joysticks;

    [NonSerialized]
    private static bool enumeratedJoysticks;
}

/// <summary>
/// Plain min and max corner pair, both starting at zero; Start in each joystick sets them.
/// </summary>
[Serializable]
public class BoundaryLeft2
{
    public BoundaryLeft2()
    {
        this.min = Vector2.zero;
        this.max = Vector2.zero;
    }

    public Vector2 min;

    public Vector2 max;
}

/// <summary>
/// Joystick that turns lookAtGO about the world up axis on horizontal drags and moves the camera
/// height on vertical drags, using the same latch, drag and position logic as LeftJoystick.
/// </summary>
[Serializable]
[RequireComponent(typeof(GUITexture))]
public class LeftJoystick2 : MonoBehaviour
{
    public LeftJoystick2()
    {
        this.deadZone = Vector2.zero;
        this.lastFingerId = -1;
        this.firstDeltaTime = 0.5f;
        this.guiBoundary = new BoundaryLeft2();
    }

    public virtual void Start()
    {
        // Requires a scene object named "ThirdPersonCamera" that has a ThirdPersonScript, whose
        // height field this joystick changes.
        this.smoothCam = (ThirdPersonScript) GameObject.Find("ThirdPersonCamera").GetComponent(typeof(ThirdPersonScript));
        this.gui = (GUITexture) base.GetComponent(typeof(GUITexture));
        this.lookAtGO = GameObject.Find("TPCLookAt");
        this.touchDamp = 100f;
        // Both speeds are per second; rotationSpeed is in degrees and is converted with π/180
        // where it is applied.
        this.rotationSpeed = 35f;
        this.heightSpeed = 35f;
        this.varianceInAxes = 30f;
        this.defaultRect = this.gui.pixelInset;
        Rect rect = this.defaultRect;
        rect.x += base.transform.position.x * Screen.width;
        rect.y += base.transform.position.y * Screen.height;
        this.defaultRect = rect;
        Vector3 pos = base.transform.position;
        pos.x = 0f;
        base.transform.position = pos;
        Vector3 pos2 = base.transform.position;
        pos2.y = 0f;
        base.transform.position = pos2;
        this.guiTouchOffset.x = this.defaultRect.width * 0.5f;
        this.guiTouchOffset.y = this.defaultRect.height * 0.5f;
        this.guiCenter.x = this.defaultRect.x + this.guiTouchOffset.x;
        this.guiCenter.y = this.defaultRect.y + this.guiTouchOffset.y;
        this.guiBoundary.min.x = this.defaultRect.x - this.guiTouchOffset.x;
        this.guiBoundary.max.x = this.defaultRect.x + this.guiTouchOffset.x;
        this.guiBoundary.min.y = this.defaultRect.y - this.guiTouchOffset.y;
        this.guiBoundary.max.y = this.defaultRect.y + this.guiTouchOffset.y;
    }

    public virtual void Disable()
    {
        base.gameObject.SetActive(false);
    }

    public virtual void ResetJoystick()
    {
        this.gui.pixelInset = this.defaultRect;
        this.lastFingerId = -1;
        this.position = Vector2.zero;
        this.fingerDownPos = Vector2.zero;
    }

    public virtual bool IsFingerDown()
    {
        return this.lastFingerId != -1;
    }

    public virtual void LatchedFinger(int fingerId)
    {
        if (this.lastFingerId == fingerId)
        {
            this.ResetJoystick();
        }
    }

    public virtual void Update()
    {
        int touchCount = Input.touchCount;
        if (this.tapTimeWindow > 0f)
        {
            this.tapTimeWindow -= Time.deltaTime;
        }
        else
        {
            this.tapCount = 0;
        }
        if (touchCount == 0)
        {
            this.ResetJoystick();
            // Clearing goIsRotating means a fresh touch inside the box is needed before rotation
            // or height changes resume.
            this.goIsRotating = false;
        }
        else
        {
            int index = 0;
            int lastIndex = touchCount - 1;
            if (index <= lastIndex)
            {
                do
                {
                    Touch touch = Input.GetTouch(index);
                    if (!this.goIsRotating)
                    {
                        if (!(touch.position.x <= this.guiCenter.x - this.guiTouchOffset.x) && !(touch.position.x >= this.guiCenter.x + this.guiTouchOffset.x) && !(touch.position.y <= this.guiCenter.y - this.guiTouchOffset.y) && !(touch.position.y >= this.guiCenter.y + this.guiTouchOffset.y))
                        {
                            this.goIsRotating = true;
                        }
                    }
                    else
                    {
                        // Same 49% screen-width cut-off as LeftJoystick: a touch on the right
                        // closes the gate but is still dragged below.
                        if (touch.position.x >= Screen.width * 0.49f)
                        {
                            this.goIsRotating = false;
                        }
                        Vector2 insetPos = touch.position - this.guiTouchOffset;
                        this.touchPoint = touch.position;
                        // Hit testing happens before the rotation step but is only used by the
                        // latch check further down.
                        bool hit = false;
                        if (this.gui.HitTest(touch.position))
                        {
                            hit = true;
                        }
                        if (this.goIsRotating)
                        {
                            // Horizontal or vertical action is chosen only when one distance beats
                            // the other by varianceInAxes pixels: with a margin of 30, deltax 80
                            // against deltay 40 rotates, while 60 against 40 does nothing.
                            this.deltax = Mathf.Abs(this.guiCenter.x - this.touchPoint.x);
                            this.deltay = Mathf.Abs(this.guiCenter.y - this.touchPoint.y);
                            if (this.deltax > this.deltay + this.varianceInAxes)
                            {
                                if (this.touchPoint.x > this.guiCenter.x)
                                {
                                    // A touch right of centre turns by a negative angle;
                                    // 0.017453292 is π/180, so 35 degrees per second becomes about
                                    // 0.61 radians per second.
                                    this.lookAtGO.transform.RotateAround(Vector3.up, -this.rotationSpeed * 0.017453292f * Time.deltaTime);
                                }
                                if (this.touchPoint.x < this.guiCenter.x)
                                {
                                    this.lookAtGO.transform.RotateAround(Vector3.up, this.rotationSpeed * 0.017453292f * Time.deltaTime);
                                }
                            }
                            else if (this.deltay > this.deltax + this.varianceInAxes)
                            {
                                // Height changes by heightSpeed times frame time and is clamped to
                                // 50..200; for example 199.8 plus 0.56 becomes 200.
                                if (this.touchPoint.y > this.guiCenter.y && !(this.smoothCam.height >= 200f)) { this.smoothCam.height += this.heightSpeed * Time.deltaTime; this.smoothCam.height = Mathf.Clamp(this.smoothCam.height, 50, 200); }
                                if (this.touchPoint.y < this.guiCenter.y && !(this.smoothCam.height <= 50f)) { this.smoothCam.height -= this.heightSpeed * Time.deltaTime; this.smoothCam.height = Mathf.Clamp(this.smoothCam.height, 50, 200); }
                            }
                        }
                        // Latching and tap counting match LeftJoystick and do not depend on the
                        // rotation gate.
                        if (hit && (this.lastFingerId == -1 || this.lastFingerId != touch.fingerId))
                        {
                            this.lastFingerId = touch.fingerId;
                            if (this.tapTimeWindow > 0f)
                            {
                                this.tapCount++;
                            }
                            else
                            {
                                this.tapCount = 1;
                                this.tapTimeWindow = LeftJoystick2.tapTimeDelta;
                            }
                        }
                        if (this.lastFingerId == touch.fingerId)
                        {
                            if (touch.tapCount > this.tapCount)
                            {
                                this.tapCount = touch.tapCount;
                            }
                            float clampedX = Mathf.Clamp(insetPos.x, this.guiBoundary.min.x, this.guiBoundary.max.x);
                            Rect pixelInset = this.gui.pixelInset;
                            pixelInset.x = clampedX;
                            this.gui.pixelInset = pixelInset;
                            float clampedY = Mathf.Clamp(insetPos.y, this.guiBoundary.min.y, this.guiBoundary.max.y);
                            Rect pixelInset2 = this.gui.pixelInset;
                            pixelInset2.y = clampedY;
                            this.gui.pixelInset = pixelInset2;
                            if ((touch.phase == TouchPhase.Canceled) || (touch.phase == TouchPhase.Ended))
                            {
                                this.ResetJoystick();
                            }
                        }
                    }
                }
                while (index++ != lastIndex);
            }
        }
        // Same half-size based position and dead-zone rescaling as in LeftJoystick.
        this.position.x = ((this.gui.pixelInset.x + this.guiTouchOffset.x) - this.guiCenter.x) / this.guiTouchOffset.x;
        this.position.y = ((this.gui.pixelInset.y + this.guiTouchOffset.y) - this.guiCenter.y) / this.guiTouchOffset.y;
        float absJoyPos = Mathf.Abs(this.position.x);
        float absJoyPosY = Mathf.Abs(this.position.y);
        if (absJoyPos < this.deadZone.x)
        {
            this.position.x = 0;
        }
        else if (this.normalize)
        {
            this.position.x = (Mathf.Sign(this.position.x) * (absJoyPos - this.deadZone.x)) / (1f - this.deadZone.x);
        }
        if (absJoyPosY < this.deadZone.y)
        {
            this.position.y = 0;
        }
        else if (this.normalize)
        {
            this.position.y = (Mathf.Sign(this.position.y) * (absJoyPosY - this.deadZone.y)) / (1f - this.deadZone.y);
        }
    }

    [NonSerialized]
    private static float tapTimeDelta = 0.3f;

    public Vector2 deadZone;

    public bool normalize;

    public Vector2 position;

    public int tapCount;

    private int lastFingerId;

    private float tapTimeWindow;

    private Vector2 fingerDownPos;

    private float fingerDownTime;

    private float firstDeltaTime;

    private GUITexture gui;

    private Rect defaultRect;

    public BoundaryLeft2 guiBoundary;

    public Vector2 guiTouchOffset;

    public Vector2 guiCenter;

    public Vector2 touchPoint;

    public GameObject lookAtGO;

    public bool goIsRotating;

    public float touchDamp;

    public float rotationSpeed;

    public float deltax;

    public float deltay;

    public float varianceInAxes;

    public float heightSpeed;

    public ThirdPersonScript smoothCam;

    [NonSerialized]
    private static LeftJoystick2[] joysticks;

    [NonSerialized]
    private static bool enumeratedJoysticks;
}

/// <summary>
/// Sets the scene skybox from the stored "epoch" value once the file manager reports its file
/// ready.
/// </summary>
[Serializable]
public class LoadSkybox : MonoBehaviour
{
    public virtual void Awake()
    {
        // Looked up in Awake so the reference exists before Start launches the coroutine.
        this.fileReadWriteInstance = (fileReadWrite) GameObject.Find("FileManager").GetComponent(typeof(fileReadWrite));
    }

    public virtual void Start()
    {
        StartCoroutine(LoadSkyBox());
    }

    public virtual void Update()
    {
    }

    /// <summary>
    /// Polls fileReady once per frame, at the end of the frame, and does nothing else until it
    /// becomes true.
    /// </summary>
    public virtual IEnumerator LoadSkyBox()
    {
        if (!this.fileReadWriteInstance.fileReady)
        {
            while (true)
            {
                yield return new WaitForEndOfFrame();
                if (this.fileReadWriteInstance.fileReady)
                {
                    break;
                }
            }
        }
        // Only the first value read for "epoch" is used; it is appended to the resource path, so a
        // value of 3 loads "SkyBoxes/skyEpoch3".
        Array vals = this.fileReadWriteInstance.ReadSpecific("epoch");
        object val = vals[0];
        Material skyBox = (Material) Resources.Load(RuntimeServices.op_Addition("SkyBoxes/skyEpoch", val.ToString()), typeof(Material));
        RenderSettings.skybox = skyBox;
    }

    public fileReadWrite fileReadWriteInstance;
}

/// <summary>
/// Builds integer bags in the shared unshuffledArr field and shuffles them in place.
/// </summary>
[Serializable]
public class MathModule : MonoBehaviour
{
    public MathModule()
    {
        this.unshuffledArr = new Array();
    }

    public virtual void Awake()
    {
        this.mainGameInstance = (mainGame) GameObject.Find("Main Camera").GetComponent(typeof(mainGame));
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    /// <summary>
    /// Pushes every integer from min to max inclusive, e.g. min 3 and max 6 give 3, 4, 5, 6, then
    /// shuffles. If max is less than min nothing is pushed. The field is not emptied here, so items
    /// left by earlier calls are shuffled in too, and every call returns that same Array.
    /// </summary>
    public virtual Array ShufflebagUniform(int min, int max)
    {
        this.length1 = max - min + 1;
        this.num = min;
        int index = 0;
        if (index < this.length1)
        {
            do
            {
                this.unshuffledArr.Push(this.num);
                this.num++;
                index++;
            }
            while (index < this.length1);
        }
        // Walks from the last slot down to the first and swaps each with a random slot at or below
        // it; at i = 0 the swap is with itself.
        this.i = this.unshuffledArr.length - 1;
        for (; this.i >= 0; this.i--)
        {
            this.temp = RuntimeServices.UnboxInt32(this.unshuffledArr[this.i]);
            // Random.Range with int bounds excludes the upper one, so i + 1 lets j be any of 0 to i.
            this.j = System.Math.Abs(UnityEngine.Random.Range(0, this.i + 1));
            this.unshuffledArr[this.i] = this.unshuffledArr[this.j];
            this.unshuffledArr[this.j] = this.temp;
        }
        return this.unshuffledArr;
    }

    /// <summary>
    /// Returns null without touching the bag when the two arrays differ in length. Otherwise each
    /// value is pushed as many times as its chance, e.g. vals 7, 9 with chances 2, 1 give 7, 7, 9
    /// before shuffling; a chance of zero or less adds nothing.
    /// </summary>
    public virtual Array ShuffleNonUniform(Array vals, Array chances)
    {
        if (vals.length != chances.length)
        {
            return null;
        }
        this.i = 0;
        while (this.i < vals.length)
        {
            this.count = RuntimeServices.UnboxInt32(chances[this.i]);
            this.num = RuntimeServices.UnboxInt32(vals[this.i]);
            int copy = 0;
            if (copy < this.count)
            {
                do
                {
                    this.unshuffledArr.Push(this.num);
                    copy++;
                }
                while (copy < this.count);
            }
            this.i++;
        }
        this.i = this.unshuffledArr.length - 1;
        for (; this.i >= 0; this.i--)
        {
            this.temp = RuntimeServices.UnboxInt32(this.unshuffledArr[this.i]);
            this.j = System.Math.Abs(UnityEngine.Random.Range(0, this.i + 1));
            this.unshuffledArr[this.i] = this.unshuffledArr[this.j];
            this.unshuffledArr[this.j] = this.temp;
        }
        // Only this successful path tells mainGame the bag is filled; the null return leaves
        // fillingShuffleBag as it was.
        this.mainGameInstance.fillingShuffleBag = false;
        return this.unshuffledArr;
    }

    /// <summary>
    /// The loop counters and temp are fields, so they are overwritten by every call on this
    /// instance.
    /// </summary>
    public mainGame mainGameInstance;

    public int length1;

    public Array unshuffledArr;

    public int num;

    public int i;

    public int j;

    public int temp;

    public int count;
}

/// <summary>
/// Shows a rating prompt on a timer and records the player's answer in PlayerPrefs under "bheek"
/// and "pichla".
/// </summary>
[Serializable]
public class Rate : MonoBehaviour
{
    public Rate()
    {
        this.bheek = string.Empty;
        this.daysToNext = 2;
    }

    public virtual void Awake()
    {
        // Needs a "FileManager" object with an othersWrapper and a child named "RateBoard" under
        // this object.
        GameObject fileManager = GameObject.Find("FileManager");
        this.othersWrapperObject = (othersWrapper) fileManager.GetComponent(typeof(othersWrapper));
        this.rateBoard = base.gameObject.transform.Find("RateBoard").gameObject;
    }

    public virtual void Start()
    {
        // Identifier passed to othersWrapper.startActivity when the player agrees to rate.
        this.packageName = "com.ixritec.jote";
        this.daysToNext = 2;
        this.timeSinceZero = (long) 6.349389e+17f;
        // DateTime ticks are 100-nanosecond units, so dividing by 10,000,000 turns the difference
        // into whole seconds from the timeSinceZero reference.
        this.timeNow = (int) ((DateTime.Now.Ticks - this.timeSinceZero) / 10000000);
        this.timeInDay = 86400;
        // GetString returns an empty string for a key never stored, so the first run records
        // "true" and the prompt stays enabled.
        this.bheek = PlayerPrefs.GetString("bheek");
        if (this.bheek == string.Empty)
        {
            PlayerPrefs.SetString("bheek", "true");
            PlayerPrefs.Save();
            this.bheek = "true";
        }
        this.lastAsk = PlayerPrefs.GetInt("pichla");
        // A stored value of zero is read as first launch, so the clock starts now and the first
        // prompt waits a full interval.
        if (this.lastAsk == 0)
        {
            PlayerPrefs.SetInt("pichla", this.timeNow);
            PlayerPrefs.Save();
            this.lastAsk = this.timeNow;
        }
        // Runs only once, from Start, so later changes to the stored values take effect on the
        // next load.
        this.ShowBheekMaang();
    }

    /// <summary>
    /// Plays the board's show animation only while "bheek" is "true" and more than daysToNext *
    /// timeInDay seconds have passed, which is 2 * 86400 = 172800 seconds with the defaults.
    /// </summary>
    public virtual void ShowBheekMaang()
    {
        if (this.timeNow - this.lastAsk != 0)
        {
            if (this.bheek == "true")
            {
                if (this.timeNow - this.lastAsk > this.daysToNext * this.timeInDay)
                {
                    this.rateBoard.animation.Play("QuitBoardShow");
                }
            }
        }
    }

    /// <summary>
    /// Handles the board's three buttons by name; any other string does nothing. Yes and No both
    /// store "false", which stops future prompts; only Yes also opens packageName.
    /// </summary>
    public virtual void BheekMaang(string whatClick)
    {
        if (whatClick == "RateYes")
        {
            this.bheek = "false";
            PlayerPrefs.SetString("bheek", this.bheek);
            PlayerPrefs.Save();
            this.othersWrapperObject.startActivity(this.packageName);
        }
        else if (whatClick == "RateNo")
        {
            this.bheek = "false";
            PlayerPrefs.SetString("bheek", this.bheek);
            PlayerPrefs.Save();
        }
        else if (whatClick == "RateLater")
        {
            // Later stores the current time as the new start point, so the next prompt comes one
            // full interval after this click; lastAsk in memory is not changed.
            this.timeNow = (int) ((DateTime.Now.Ticks - this.timeSinceZero) / 10000000);
            PlayerPrefs.SetInt("pichla", this.timeNow);
            PlayerPrefs.Save();
        }
    }

    public int daysTillRate;

    public int playsTillRate;

    public string bheek;

    public int timeNow;

    public long timeSinceZero;

    public int timeInDay;

    public int lastAsk;

    public int daysToNext;

    public GameObject rateBoard;

    public string packageName;

    public othersWrapper othersWrapperObject;
}

/// <summary>
/// Plain min and max corner pair, both starting at zero.
/// </summary>
[Serializable]
public class BoundaryRight
{
    public BoundaryRight()
    {
        this.min = Vector2.zero;
        this.max = Vector2.zero;
    }

    public Vector2 min;

    public Vector2 max;
}
