/*
 * Handles the main scene map's camera: drag scrolling with a short flick inertia, a fixed-sequence
 * screen shake, and the map size reported to the base class. Update waits half a second after
 * MapInit and skips input while the pointer ray from the UI camera hits a collider. Otherwise it
 * runs the drag logic. UpdateFrame advances the shake and keeps shakePrevPos as the unshaken
 * position that each offset is added to.
 */
using UnityEngine;
using System;

public class KMainSceneMap : KMapBase
{
    private const float mCloudMoveTime = 312;

    private const float mCloudMoveDistance = 1200;
    /// <summary>
    /// Each row is one shake type read as four x,y pairs. Row 0 moves only vertically, and row 1
    /// alternates horizontal and vertical steps.
    /// </summary>
    public static int[,] sf_arr_iShakeSeq = new int[, ] {
                {
                        0, -4, 0, 3, 0, -3, 0, 2
                }, {
                        4, 0, 0, -4, -4, 0, 0, -4
                }
        };
    private int _shakeMaxCnt = 0;    // 抖動需要持續幾個 frame
    private int _shakeType = 0;
    /// <summary>
    /// -1 means no shake is running, and SetShake sets it to 0 to start one.
    /// </summary>
    private int _shakeCnt = -1;
    private float _shakeScreenX = 0;
    private float _shakeScreenY = 0;
    private int __shakeCntTemp = 0;
    public Vector3 shakePrevPos;

    public GameObject mDragMoveColliderBox;

    private bool _smoothMoveCam = false;
    private Vector3 _smoothMoveCamStartPos;
    private float _smoothMoveCamDeltaX;
    private float _smoothMoveCamDeltaY;
    private int _smoothMoveCamCnt;
    private Vector3 _dragCamStartPos;
    private bool _inMoveCamMode = false;
    private Transform _mDistantViewTrans;

    public GameObject mBigCloudLeft;
    public GameObject mBigCloudRight;

    private Transform mTrans_CloudLeft;
    private Transform mTrans_CloudRight;
    private UISprite mSprite_CloudLeft;
    private UISprite mSprite_CloudRight;
    public Vector2 _mapSize;
    private Transform _mCloudLeftTrans;
    private Transform _mCloudRightTrans;


    void Awake()
    {
        base.Awake();
    }

    public void BtnCallback_Statue(GameObject obj)
    {
        Debug.Log("!!!statue");
    }

    public override void Init()
    {
        base.Init();
    }

    void Start()
    {
        this.Init();
        MapInit();
    }

    public void MapInit()
    {
        // Resetting the timer restarts the half-second input delay checked in Update.
        mDelayForUpdateCont = 0;

        this.mDragMoveColliderBox.gameObject.SetActive(false);
        KDelayEventExecutor.sDelayExecute(new CommCallback(this.DelayProcInit), 0.3f);
    }

    private void DelayProcInit()
    {
    }

    public override Vector2 GetSize()
    {
        return new Vector2(_mapSize.x, _mapSize.y);
    }

    public void SetShake(int limitCount, int type)
    {
        // A request with a smaller limit keeps the running count and base position, but still
        // switches the row used from the next step.
        if (limitCount >= this._shakeMaxCnt)    //使用優先等級高的 shake type
        {
            this._shakeCnt = 0;
            this.__shakeCntTemp = 0;
            this._shakeMaxCnt = limitCount;

            shakePrevPos = this.transform.localPosition;
        }
        _shakeType = type;
    }

    public void SetShake(int limitCount)
    {
        this.SetShake(limitCount, 0);
    }

    public void UpdateFrame()
    {
        UpdateShake();
        // The current shake offset is subtracted, so shakePrevPos holds the position without
        // shake, including any scrolling done this frame.
        shakePrevPos = this.transform.localPosition;
        shakePrevPos.x -= this._shakeScreenX;
        shakePrevPos.y -= this._shakeScreenY;
    }

    /// <summary>
    /// The offset changes only every second frame, so a limit of 8 shows 8 offsets over 16 frames,
    /// cycling through the four pairs of the row twice, and the step after puts the map back.
    /// </summary>
    private void UpdateShake()
    {
        if (_shakeCnt >= 0)
        {
            this.__shakeCntTemp++;
            if (this.__shakeCntTemp % 2 == 0)
            {
                int idx = this._shakeCnt % 4;
                this._shakeScreenX = sf_arr_iShakeSeq[_shakeType, idx * 2];
                this._shakeScreenY = sf_arr_iShakeSeq[_shakeType, idx * 2 + 1];
                Vector3 pos = new Vector3(this.shakePrevPos.x, this.shakePrevPos.y, this.shakePrevPos.z);
                pos.x += this._shakeScreenX;
                pos.y += this._shakeScreenY;
                this.transform.localPosition = pos;
                this._shakeCnt++;

                if (_shakeCnt > this._shakeMaxCnt)
                {
                    this._shakeCnt = -1;
                    this._shakeType = -1;
                    this._shakeMaxCnt = 0;
                    _shakeScreenX = 0;
                    _shakeScreenY = 0;
                    this.transform.localPosition = shakePrevPos;
                }
            }
        }
    }
    public Camera cam = null;
    private float mDelayForUpdateCont = 0;
    void Update()
    {
        mDelayForUpdateCont += Time.deltaTime;
        if (mDelayForUpdateCont < 0.5f)
        {
            return;
        }
        try
        {
            if (UICamera.mainCamera == null)
            {
                return;
            }
            // A hit within 6.5 units means the pointer is over a collider, so inertia stops, the
            // drag origin moves to the pointer and this frame's drag handling is skipped.
            Ray ray = UICamera.mainCamera.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, 6.5f))
            {
                _smoothMoveCam = false;
                _smoothMoveCamCnt = 0;

                _dragCamStartPos = Input.mousePosition;
                _smoothMoveCamStartPos = _dragCamStartPos;
                return;
            }
        }
        catch (Exception e)
        {
            // Any exception from the ray test is only logged, and the drag logic below still runs.
            Debug.Log("ray exception e:" + e);
        }
        UpdateSmoothMoveCamera();
    }

    void UpdateDistantView(Vector2 movedOff)
    {
    }


    void UpdateSmoothMoveCamera()
    {
        if (_smoothMoveCam)
        {
            // Speed decays by a tenth each frame before it is applied. A 200-pixel flick starts at
            // 40, so the first inertial step scrolls 36, then 32.4, and so on.
            _smoothMoveCamDeltaX = _smoothMoveCamDeltaX * 0.9f;
            _smoothMoveCamDeltaY = _smoothMoveCamDeltaY * 0.9f;

            Vector2 movedOff = this.scroll(_smoothMoveCamDeltaX, _smoothMoveCamDeltaY);
            UpdateDistantView(movedOff);

            // Only the horizontal speed ends the glide, so a purely vertical flick stops after one
            // step. Reaching a horizontal border also ends it.
            if (Mathf.Abs(_smoothMoveCamDeltaX) <= 1 || this.AtHorizontalBorder())
            {
                _smoothMoveCam = false;
            }
        }

        if (Input.GetMouseButtonDown(0))
        {
            _smoothMoveCam = false;
            _smoothMoveCamCnt = 0;

            _dragCamStartPos = Input.mousePosition;
            _smoothMoveCamStartPos = _dragCamStartPos;
        }
        else if (Input.GetMouseButton(0))
        {
            // The drag collider box is active only while the button is held.
            mDragMoveColliderBox.gameObject.SetActive(true);

            // The delta is measured from the previous frame's pointer, so each frame scrolls by
            // the movement since the last one.
            float deltaX = Input.mousePosition.x - _dragCamStartPos.x;
            float deltaY = Input.mousePosition.y - _dragCamStartPos.y;

            Vector2 movedOff = this.scroll(deltaX, deltaY);
            UpdateDistantView(movedOff);

            _smoothMoveCamCnt++;
            _dragCamStartPos = Input.mousePosition;

            if (deltaX != 0 || deltaY != 0)
            {
                _inMoveCamMode = true;
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            mDragMoveColliderBox.gameObject.SetActive(false);


            // A press counts as a flick when it lasted fewer frames than a quarter second at the
            // current frame time, for example under 15 frames at 60 frames per second. Its speed
            // is the whole drag distance divided by 5.
            if (_smoothMoveCamCnt < 0.25f / Time.deltaTime)
            {
                _smoothMoveCam = true;

                float deltaX = (Input.mousePosition.x - _smoothMoveCamStartPos.x) / 5f;
                float deltaY = (Input.mousePosition.y - _smoothMoveCamStartPos.y) / 5f;

                _smoothMoveCamDeltaX = deltaX;
                _smoothMoveCamDeltaY = deltaY;
            }
        }
    }


}
