/*
 * Draws an IMGUI menu and a photo viewer for a marker-tracking AR scene. Update recomputes the
 * bar's rectangles each frame so it slides over FRAME_RATE frames. OnGUI checks tracking, which
 * also sets scriptNum from the tracked page, and then draws Eat, Roar, Event, Camera and toggle
 * buttons that set public flags, play sounds or load a scene. The Camera button runs CapturePhoto,
 * which renders the main camera into PNG bytes and opens a viewer whose Save and Share buttons
 * write the file and call Android intents. Start must run first, because it loads the textures,
 * styles and tagged objects the other methods use.
 */
using System.Collections;
using System;
using System.IO;

using UnityEngine;
using UnityEngine.SceneManagement;
using Vuforia;

public class BasebuttonScript : MonoBehaviour
{

    /// <summary>
    /// Set by the Eat, Roar and Close buttons and by the tracking resets in makeButtons; of these,
    /// only walk_onClick is read back here, to start walking once per detection.
    /// </summary>
    public bool onclick;
    public bool onclick_02;
    public bool walk;
    public bool eat_1;
    public bool roar;
    public bool walk_onClick;

    /// <summary>
    /// False while no target is tracked; the first tracked pass of makeButtons clears the action
    /// flags and sets it true, so that reset happens once per detection.
    /// </summary>
    public bool bContent;
    /// <summary>
    /// Page ID of the tracked target, written by IsTracking and GetTrackerState; pages 1 to 10 get
    /// the Eat and Roar buttons and a four-button-wide open bar, other values a three-button width.
    /// </summary>
    public int scriptNum;
    int preNum;   // 이전 스크립트 넘버
    /// <summary>
    /// Slide progress in frames, reset to 0 on each menu toggle and clamped at FRAME_RATE; cnt /
    /// FRAME_RATE is the fraction of the slide done.
    /// </summary>
    public float cnt;
    bool menu_open = true;
    /// <summary>
    /// A frame count, not frames per second: with 10, the slide fraction grows by 0.1 each Update,
    /// so a slide takes 10 frames.
    /// </summary>
    float FRAME_RATE = 10f;

    GameObject ScanObj;

    Texture2D MenuA, MenuD, Menubar, EatA, EatD, RoarA, RoarD, EventA, EventD;
    Rect MenuRect, MenubarRect, EatRect, RoarRect, EventRect;
    GUIStyle MenuStyle, MenubarStyle, EatStyle, RoarStyle, EventStyle;

    //call photoCapture
    Texture2D CameraA, CameraD;
    Rect CameraRect;
    GUIStyle CameraStyle;

    // Find Tag Object
    GameObject[] objs;

    //call PhotoSave
    static string PHOTO_PATH, PHOTO_FILE_PATH;

    Texture2D PhotoBox, PhotoSaveA, PhotoSaveD, PhotoShareA, PhotoShareD, PhotoCapture, PhotoSaved, PhotoBack;
    Texture2D CloseA, CloseD;

    GUIStyle PhotoBoxStyle, PhotoSaveStyle, PhotoShareStyle, PhotoCaptureStyle, PhotoSavedStyle, PhotoBackStyle;
    GUIStyle CloseStyle, CloseAni;

    Rect PhotoBoxRect, PhotoSaveRect, PhotoShareRect, PhotoCaptureRect, PhotoSavedRect, PhotoBackRect;
    Rect CloseRect;

    GameObject obj_Help;
    Help_ExitScript script_Help;

    CheckMarkerScript checkMarkerScript;

    public bool photo_Onclick;   // 포토 클릭시
    bool photosave_Onclick;     // 포토 저장 클릭시
    public bool photo_Show;      // 캡처 된 포토 보여주기

    // Camera
    Camera[] cameras;
    Camera photoCam;

    string photoName;
    byte[] photoByte;
    int photoState = 0; // <0:아무 상태아님 | 1:캡처중 | 2:캡처되어 보여짐>

    // 캡처된 이미지 텍스쳐 변수
    Texture2D photoTex;
    RenderTexture renderTex;

    // 클릭 소리
    AudioClip clickSound, shutterSound;   // 카메라 작동 소리

    /// <summary>
    /// Seconds the "saved" label has been shown; it stays up while this is at most 3.
    /// </summary>
    float saveCnt;


    GameObject[] Targets; // 스크린상에 존재하는 모든 Target들
    GameObject Target;  // 실제 트랙킹된 타겟.

    //각 Target별 ID를 얻어낼수 있는 스크립트.
    ContentIDScript script_ContentId;

    // Use this for initialization

    void Start ( )
    {

        // Two tag sets are used: "Target1" objects carry ContentIDScript and are matched in OnGUI,
        // while "Target" objects carry the tracking handler read by IsTracking and
        // GetTrackerState.
        Targets = GameObject.FindGameObjectsWithTag("Target1");

        GetButtonTextureFromResource();
        MakeBtnStyle();

        ScanObj = GameObject.FindGameObjectWithTag("Scan");
        // Looping keeps the scan animation running until a target is tracked, when makeButtons
        // stops it.
        ScanObj.transform.GetComponent<Animation>()["ani01"].wrapMode = WrapMode.Loop;

        //call Preview
        PHOTO_PATH = "/mnt/sdcard/DCIM/ARCard/";
        // URI form of the photo folder, handed to Uri.parse by the media scan and share intents;
        // PHOTO_PATH is the one used to write the file.
        PHOTO_FILE_PATH = "file:///sdcard/DCIM/ARCard/";

        objs = GameObject.FindGameObjectsWithTag("Target");

        obj_Help = GameObject.FindGameObjectWithTag("GUI_event");
        script_Help = obj_Help.GetComponent<Help_ExitScript>();

        checkMarkerScript = GameObject.FindGameObjectWithTag("TrackerCheck").GetComponent<CheckMarkerScript>();

        // If several cameras carry the MainCamera tag, the last one in allCameras becomes
        // photoCam.
        cameras = Camera.allCameras;
        for (int i = 0; i < cameras.Length; i++)
        {
            if (cameras [i].tag == "MainCamera")
            {
                photoCam = cameras [i];
            }
        }

        // The folder is created up front so File.WriteAllBytes in OnGUI has a directory to write
        // into.
        DirectoryInfo dir = new DirectoryInfo(PHOTO_PATH);

        if (!dir.Exists)
        {
            dir.Create();
        }
        
        // Textures load before MakeGUIStyle, which uses them as backgrounds; GetGUIRect reads the
        // screen size only here, so the viewer rects keep this size.
        GetTextureFromResource();
        MakeGUIStyle();
        GetGUIRect();

        clickSound = Resources.Load("Sound/click") as AudioClip;
        shutterSound = Resources.Load("Sound/shutter") as AudioClip;

        // Every later sound is a single Play of this one source, so looping is switched off and
        // anything already playing is stopped.
        transform.GetComponent<AudioSource>().loop = false;
        transform.GetComponent<AudioSource>().Stop();
    }

    /////////////////////////////////////////////////////
    public void GetButtonTextureFromResource ( )
    {
        // A is the normal texture and D the pressed one; for the menu toggle, MenuD is shown while
        // open and MenuA while closed, and MenuA must load because GetButtonRect reads its size
        // every frame.
        MenuA = Resources.Load("Images/GUI/hidden_btn") as Texture2D;
        MenuD = Resources.Load("Images/GUI/show_btn") as Texture2D;
        Menubar = Resources.Load("Images/GUI/Bt_bg") as Texture2D;
        EatA = Resources.Load("Images/GUI/EatA") as Texture2D;
        EatD = Resources.Load("Images/GUI/EatD") as Texture2D;
        RoarA = Resources.Load("Images/GUI/RoarA") as Texture2D;
        RoarD = Resources.Load("Images/GUI/RoarD") as Texture2D;
        EventA = Resources.Load("Images/GUI/EventA") as Texture2D;
        EventD = Resources.Load("Images/GUI/EventD") as Texture2D;
        // Photo Capture
        CameraA = Resources.Load("Images/GUI/CameraA") as Texture2D;
        CameraD = Resources.Load("Images/GUI/CameraD") as Texture2D;
    }

    /// <summary>
    /// Buttons are drawn with empty text, so each style shows only its textures: normal while idle,
    /// active while pressed.
    /// </summary>
    public void MakeBtnStyle ( )
    {
        MenuStyle = new GUIStyle();
        MenuStyle.alignment = TextAnchor.MiddleCenter;
        MenuStyle.normal.background = MenuD;
        MenubarStyle = new GUIStyle();
        MenubarStyle.alignment = TextAnchor.MiddleCenter;
        MenubarStyle.normal.background = Menubar;
        EatStyle = new GUIStyle();
        EatStyle.alignment = TextAnchor.MiddleCenter;
        EatStyle.normal.background = EatA;
        EatStyle.active.background = EatD;
        RoarStyle = new GUIStyle();
        RoarStyle.alignment = TextAnchor.MiddleCenter;
        RoarStyle.normal.background = RoarA;
        RoarStyle.active.background = RoarD;
        EventStyle = new GUIStyle();
        EventStyle.alignment = TextAnchor.MiddleCenter;
        EventStyle.normal.background = EventA;
        EventStyle.active.background = EventD;
        //Photo Capture
        CameraStyle = new GUIStyle();
        CameraStyle.alignment = TextAnchor.MiddleCenter;
        CameraStyle.normal.background = CameraA;
        CameraStyle.active.background = CameraD;
    }

    private void GetTextureFromResource ( )
    {
        PhotoSaveA = Resources.Load("Images/GUI/captureSaveA") as Texture2D;
        PhotoSaveD = Resources.Load("Images/GUI/captureSaveD") as Texture2D;
        PhotoShareA = Resources.Load("Images/GUI/captureShareA") as Texture2D;
        PhotoShareD = Resources.Load("Images/GUI/captureShareD") as Texture2D;
        PhotoCapture = Resources.Load("Images/GUI/capture_ing") as Texture2D;
        PhotoSaved = Resources.Load("Images/GUI/captureSave_ok") as Texture2D;
        PhotoBack = Resources.Load("Images/GUI/captureBack") as Texture2D;
        CloseA = Resources.Load("Images/GUI/close") as Texture2D;
        CloseD = Resources.Load("Images/GUI/close_gray") as Texture2D;
    }

    private void MakeGUIStyle ( )
    {
        // No background here; CapturePhoto sets it to the captured photo.
        PhotoBoxStyle = new GUIStyle();
        PhotoBoxStyle.alignment = TextAnchor.MiddleCenter;

        PhotoSaveStyle = new GUIStyle();
        PhotoSaveStyle.alignment = TextAnchor.MiddleCenter;
        PhotoSaveStyle.normal.background = PhotoSaveA;
        PhotoSaveStyle.active.background = PhotoSaveD;

        PhotoShareStyle = new GUIStyle();
        PhotoShareStyle.alignment = TextAnchor.MiddleCenter;
        PhotoShareStyle.normal.background = PhotoShareA;
        PhotoShareStyle.active.background = PhotoShareD;

        PhotoCaptureStyle = new GUIStyle();
        PhotoCaptureStyle.alignment = TextAnchor.MiddleCenter;
        PhotoCaptureStyle.normal.background = PhotoCapture;

        PhotoSavedStyle = new GUIStyle();
        PhotoSavedStyle.alignment = TextAnchor.MiddleCenter;
        PhotoSavedStyle.normal.background = PhotoSaved;

        PhotoBackStyle = new GUIStyle();
        PhotoBackStyle.alignment = TextAnchor.MiddleCenter;
        PhotoBackStyle.normal.background = PhotoBack;

        CloseStyle = new GUIStyle();
        CloseStyle.alignment = TextAnchor.MiddleCenter;
        CloseStyle.normal.background = CloseA;
        CloseStyle.active.background = CloseD;

        CloseAni = new GUIStyle();
        CloseAni.alignment = TextAnchor.MiddleCenter;
        CloseAni.normal.background = CloseD;
        CloseAni.active.background = CloseD;
    }

    //GUI size 적용 & 정중앙 중심점 잡기.
    private void GetGUIRect ( )
    {
        // The viewer backdrop is 80% of the screen and the photo 65%; all positions follow from
        // these two fractions.
        float percent = 0.8f;

        float width_Temp = Screen.width * percent;
        float height_Temp = Screen.height * percent;

        float width_photobox = Screen.width * 0.65f;
        float height_photobox = Screen.height * 0.65f;

        float _size = Screen.width * 0.06f;
        float _h = _size;
        float btn2_w = Screen.width * 0.2f;
        float btn2_h = Screen.width * 0.05f;

        // Margins that centre the 80% box: (W - 0.8W) / 2 = 0.1W, so on 1920x1080 middle_W is 192
        // and middle_H is 108.
        float middle_W = (Screen.width - (Screen.width * percent)) / 2;
        float middle_H = (Screen.height - (Screen.height * percent)) / 2;

        // Centred across, and two thirds down the spare height: on 1920x1080, x = 192 + (1536 -
        // 1248) / 2 = 336 and y = 108 + (864 - 702) / 3 * 2 = 216.
        PhotoBoxRect = new Rect(middle_W + (width_Temp - width_photobox) / 2, middle_H + (height_Temp - height_photobox) / 3 * 2, width_photobox, height_photobox);

        // Multiples of the margins: 3.3 * 0.1W = 0.33W and 6 * 0.1W = 0.6W across, 7.5 * 0.1H =
        // 0.75H down; on 1920 wide, Save sits at x 633.6 and Share at x 1152.
        PhotoSaveRect = new Rect(middle_W * 3.3f, middle_H * 7.5f, _size, _h);
        PhotoShareRect = new Rect(middle_W * 6f, middle_H * 7.5f, _size, _h);

        // Screen.width * 2 / 6 is integer division; on 1920 wide it gives 640, centred from x 640,
        // and 0.253 of it, 161.92, as height.
        PhotoCaptureRect = new Rect(Screen.width / 3, Screen.height / 2, Screen.width * 2 / 6, (Screen.width * 2 / 6) * 0.253f);

        // Centred across, with its top at three fifths of the height, e.g. 1080 / 5 * 3 = 648.
        PhotoSavedRect = new Rect((Screen.width - btn2_w) / 2, Screen.height / 5 * 3, btn2_w, btn2_h);

        PhotoBackRect = new Rect(middle_W, middle_H, width_Temp, height_Temp);

        // Inside the backdrop's top-right corner: on 1920x1080 with a 115.2 button, x = 192 + 1536
        // - 145.2 = 1582.8 and y = 143.
        CloseRect = new Rect(middle_W + width_Temp - (_size + 30), middle_H + 35, _size, _h);
    }


    // Update is called once per frame
    void Update ( )
    {
        GetButtonRect();

    }

    /// <summary>
    /// Every menu rect is rebuilt each frame from t = cnt / FRAME_RATE. While open, the bar moves
    /// from off-screen right at t = 0 to fully shown at t = 1; while closed, it moves back out.
    /// </summary>
    private void GetButtonRect ( )
    {
        if (menu_open)
        {
            if (cnt < FRAME_RATE)
                cnt += 1f;
            else if (cnt >= FRAME_RATE)
                cnt = FRAME_RATE;

            float padding = 10f;    // 버튼 사이의 간격
            float barWidth = Screen.width / 3f;

            // The toggle keeps MenuA's aspect ratio, scaled to the bar's height below.
            float menuRatio = (float) MenuA.width / MenuA.height;
            float buttonWidth;

            if (scriptNum == 1 || scriptNum == 2 || scriptNum == 3 || scriptNum == 4 || scriptNum == 5 || scriptNum == 6
                || scriptNum == 7 || scriptNum == 8 || scriptNum == 9 || scriptNum == 10)
            {
                buttonWidth = Screen.width * 0.09f * 4f + padding * 5f;
            }
            else
            {
                buttonWidth = Screen.width * 0.09f * 3f + padding * 4f;
            }
            float _buttonHeight = barWidth * 0.27f;
            // Bar height is W / 3 * 0.27 = 0.09W, the icon size. On 1920 wide with a page from 1
            // to 10, the bar is 4 * 172.8 + 50 = 741.2 wide, and at t = 0.5 its x is 1920 - 370.6
            // = 1549.4.
            float _x = Screen.width - buttonWidth * cnt / FRAME_RATE;
            float _y = Screen.height - _buttonHeight - padding;

            MenubarRect = new Rect(_x, _y, buttonWidth, _buttonHeight);

            // The toggle sits just left of the bar and moves with it.
            buttonWidth = MenubarRect.height * menuRatio;
            _x = Screen.width - buttonWidth - MenubarRect.width * cnt / FRAME_RATE;

            MenuRect = new Rect(_x, _y, buttonWidth, _buttonHeight);

            buttonWidth = Screen.width * 0.09f;
            _buttonHeight = buttonWidth;
            // Icons count leftwards from the right edge, each one icon plus 10 px further left; at
            // t = 1 on 1920 wide, Camera is at 1737.2 and Eat at 1188.8, 10 px inside the bar's
            // left edge at 1178.8.
            _x = Screen.width - buttonWidth - padding + MenubarRect.width - MenubarRect.width * cnt / FRAME_RATE;
            _y = Screen.height - _buttonHeight - padding;

            CameraRect = new Rect(_x, _y, buttonWidth, _buttonHeight);

            _x = Screen.width - (buttonWidth * 2) - (padding * 2) + MenubarRect.width - MenubarRect.width * cnt / FRAME_RATE;

            EventRect = new Rect(_x, _y, buttonWidth, _buttonHeight);

            _x = Screen.width - (buttonWidth * 3) - (padding * 3) + MenubarRect.width - MenubarRect.width * cnt / FRAME_RATE;

            RoarRect = new Rect(_x, _y, buttonWidth, _buttonHeight);

            _x = Screen.width - (buttonWidth * 4) - (padding * 4) + MenubarRect.width - MenubarRect.width * cnt / FRAME_RATE;

            EatRect = new Rect(_x, _y, buttonWidth, _buttonHeight);
        }
        //////////////////////////////////////////////////////////////////////
        else
        {
            if (cnt < FRAME_RATE)
                cnt += 1f;
            else if (cnt >= FRAME_RATE)
                cnt = FRAME_RATE;

            float padding = 10f;    // 버튼 사이의 간격

            // Closing always uses the four-button width, whatever scriptNum is: x = W - width +
            // width * t goes from fully shown at t = 0 to just off-screen at t = 1.
            float buttonWidth = Screen.width * 0.09f * 4f + padding * 5f;
            float _buttonHeight = Screen.width * 0.09f;

            float _x = Screen.width - buttonWidth + buttonWidth * cnt / FRAME_RATE;
            float _y = Screen.height - _buttonHeight - padding;

            MenubarRect = new Rect(_x, _y, buttonWidth, _buttonHeight);

            _buttonHeight = Screen.width * 0.09f;
            buttonWidth = _buttonHeight * MenuA.width / MenuA.height;

            // At t = 1 this gives W - buttonWidth, so the toggle stays on screen at the right edge
            // and the bar can be opened again.
            _x = Screen.width - MenubarRect.width - buttonWidth + MenubarRect.width * cnt / FRAME_RATE;
            _y = Screen.height - _buttonHeight - padding;

            MenuRect = new Rect(_x, _y, buttonWidth, _buttonHeight);

            buttonWidth = Screen.width * 0.09f;
            _buttonHeight = buttonWidth;

            _x = Screen.width - buttonWidth - padding + MenubarRect.width * cnt / FRAME_RATE;
            _y = Screen.height - _buttonHeight - padding;

            CameraRect = new Rect(_x, _y, buttonWidth, _buttonHeight);

            _x = Screen.width - (buttonWidth * 2) - (padding * 2) + MenubarRect.width * cnt / FRAME_RATE;

            EventRect = new Rect(_x, _y, buttonWidth, _buttonHeight);

            _x = Screen.width - (buttonWidth * 3) - (padding * 3) + MenubarRect.width * cnt / FRAME_RATE;

            RoarRect = new Rect(_x, _y, buttonWidth, _buttonHeight);

            _x = Screen.width - (buttonWidth * 4) - (padding * 4) + MenubarRect.width * cnt / FRAME_RATE;

            EatRect = new Rect(_x, _y, buttonWidth, _buttonHeight);
        }
    }

    /////////////////////////////////////////////////////

    public void OnGUI ( )
    {
        //Target이 인식되고 있는지 상태 체크
        if (this.IsTracking() || checkMarkerScript.IsShowing())
        {

            // Target 을 찾아서 각 Target의 ID를 비교해 일치하는 Target을 Target 변수로 담아낸다.
            for (int i = 0; i < Targets.Length; i++)
            {
                // IsTracking in the condition above has already copied the tracked pageID into
                // scriptNum, so the match uses this frame's page; Target ends as the last match
                // and keeps its old value if none match.
                script_ContentId = Targets [i].GetComponentInChildren<ContentIDScript>();      // target의 모든 child의 ContentIDScript를 얻어낸다.

                if (scriptNum == script_ContentId.ContentID)
                    Target = Targets [i];
            }
        }

        // help_onclick hides both the menu and the viewer.
        GameObject obj_Help = GameObject.FindGameObjectWithTag("GUI_event");
        Help_ExitScript script_Help = obj_Help.GetComponent<Help_ExitScript>();

        // makeButtons also runs the tracking resets and the scan animation, so those pause as well
        // while help or the viewer is up.
        if (!script_Help.help_onclick && !photo_Show)
        {
            makeButtons();
        }

        if (!script_Help.help_onclick)
        {
            //call PhotoSave
            /////////////////////////////////////////////////////////////////////////////////
            if (photo_Show)
            {
                // The backdrop is drawn first, so the photo box lies on top of it.
                GUI.Label(PhotoBackRect, string.Empty, PhotoBackStyle);
                GUI.Label(PhotoBoxRect, string.Empty, PhotoBoxStyle);

                // Closing the viewer frees this capture's textures, so it waits for the capture to
                // end. The flags are set so the paused creature walks again with no eat or roar
                // pending.
                if (GUI.Button(CloseRect, string.Empty, CloseStyle) && photoState == 0)
                {
                    this.transform.GetComponent<AudioSource>().clip = clickSound;
                    this.transform.GetComponent<AudioSource>().Play();

                    Destroy(renderTex);
                    Destroy(photoTex);

                    photo_Onclick = false;
                    photo_Show = false;

                    // 일시정지 되어 있는 몬스터 작동.
                    walk = true;
                    walk_onClick = true;
                    eat_1 = false;
                    roar = false;
                    onclick = true;
                }

                // Save and Share write photoByte, which the capture sets at its end.
                if (GUI.Button(PhotoSaveRect, string.Empty, PhotoSaveStyle) && photoState == 0)
                {
                    this.transform.GetComponent<AudioSource>().clip = clickSound;
                    this.transform.GetComponent<AudioSource>().Play();

                    // photoName begins with "/" and PHOTO_PATH ends with one, giving
                    // ".../ARCard//yyyyMMdd_HHmmss.png"; saving again rewrites the same file, as
                    // the name changes only per capture.
                    File.WriteAllBytes(PHOTO_PATH + photoName + ".png", photoByte);
                    StartCoroutine(MediaScanner());

                    photosave_Onclick = true;
                }

                if (GUI.Button(PhotoShareRect, string.Empty, PhotoShareStyle) && photoState == 0)
                {
                    this.transform.GetComponent<AudioSource>().clip = clickSound;
                    this.transform.GetComponent<AudioSource>().Play();

                    // Share writes the file first so the intent's URI names an existing file, then
                    // starts the share at once without waiting for the scan coroutine.
                    File.WriteAllBytes(PHOTO_PATH + photoName + ".png", photoByte);
                    StartCoroutine(MediaScanner());

                    PhotoShare();
                }

                // After a save, the "saved" label shows until about 3 seconds of repaints have
                // passed.
                if (photosave_Onclick)
                {
                    if (saveCnt <= 3f)
                    {
                        // OnGUI runs for several events a frame; the time counts once, at repaint.
                        if (Event.current.type == EventType.Repaint)
                            saveCnt += Time.deltaTime;
                        GUI.Label(PhotoSavedRect, string.Empty, PhotoSavedStyle);
                    }
                    else
                    {
                        photosave_Onclick = false;

                    }
                }
                else
                {
                    // Resetting here gives the next save a full 3 seconds.
                    saveCnt = 0f;
                }
            }
            // Drawn while a capture is in progress, whether or not the viewer is open.
            if (photoState == 1)
            {
                GUI.Label(PhotoCaptureRect, string.Empty, PhotoCaptureStyle);
            }
            /////////////////////////////////////////////////////////////////////////////////
        }
    }

    public void makeButtons ( )
    {
        GameObject joyStick = GameObject.FindGameObjectWithTag("JoyStick");
        JoyStickScript script = joyStick.GetComponent<JoyStickScript>();


        // A target counts as visible when a tracking handler reports it or CheckMarkerScript is
        // showing; only then is the bar drawn.
        if (IsTracking() || checkMarkerScript.IsShowing())
        {
            // 화면상 옆부분 위치 버튼들

            if (!bContent)
            {
                // Both branches clear walk_onClick, so for pages 1 to 10 the block below sets walk
                // true again on this same pass; a new page other than those leaves walk false.
                if (preNum != scriptNum)
                {
                    walk = false;
                    eat_1 = false;
                    roar = false;
                    onclick = false;
                    walk_onClick = false;
                    preNum = scriptNum;
                }
                else
                {
                    eat_1 = false;
                    roar = false;
                    onclick = false;
                    walk_onClick = false;
                }
                bContent = true;
            }

            GUI.Label(MenubarRect, string.Empty, MenubarStyle);
            if (scriptNum == 1 || scriptNum == 2 || scriptNum == 3 || scriptNum == 4 || scriptNum == 5 || scriptNum == 6
                || scriptNum == 7 || scriptNum == 8 || scriptNum == 9 || scriptNum == 10)
            {
                // walk_onClick latches, so walk is forced true only once per detection; the
                // viewer's Close button sets both back to true.
                if (!walk_onClick)
                {
                    walk = true;
                    walk_onClick = true;
                }

                if (GUI.Button(RoarRect, string.Empty, RoarStyle))
                {
                    eat_1 = false;
                    roar = true;
                    onclick = true;
                    // Play uses whichever clip the source holds, which after a photo is the click
                    // or shutter sound last assigned.
                    this.transform.GetComponent<AudioSource>().Play();

                }

                MakeEatButton();
            }

            if (GUI.Button(EventRect, string.Empty, EventStyle))
            {
                // PlayerPrefs carries the page number across the scene load that replaces this
                // scene.
                PlayerPrefs.SetInt("TargetNum", scriptNum);
                Application.LoadLevel("smartTOevent");

                this.transform.GetComponent<AudioSource>().Play();

            }

            //Photo Capture
            if (GUI.Button(CameraRect, string.Empty, CameraStyle))
            {
                this.transform.GetComponent<AudioSource>().clip = shutterSound;
                this.transform.GetComponent<AudioSource>().Play();

                // photoState 1 shows the capturing label and blocks Close, Save and Share until
                // CapturePhoto sets it to 0; photo_Show opens the viewer at once and hides this
                // menu from the next GUI event.
                photoState = 1;
                StartCoroutine(CapturePhoto());
                photo_Onclick = true;
                photo_Show = true;
            }

            // 오른쪽 원형 버튼 (메뉴바 펼치고 접기)
            if (GUI.Button(MenuRect, string.Empty, MenuStyle))
            {
                // Each toggle resets cnt to 0, so a toggle during a slide jumps to the far end and
                // slides back.
                if (!menu_open)
                {
                    cnt = 0f;
                    menu_open = true;
                }
                else
                {
                    cnt = 0f;		
                    menu_open = false;
                }
                transform.GetComponent<AudioSource>().Play();

            }

            if (menu_open == false)
            {
                MenuStyle.normal.background = MenuA;
            }
            else
            {
                MenuStyle.normal.background = MenuD;
            }

            // The IsPlaying checks make this and the branch below act only on a change, hiding the
            // scan object's renderers once tracking starts.
            if (ScanObj.transform.GetComponent<Animation>().IsPlaying("ani01") == true)
            {
                ScanObj.transform.GetComponent<Animation>().Stop();

                SetRenderControl(false);
            }
        }
        else
        {
            // Losing the target shows the scan animation again, reopens the menu for the next
            // detection and re-arms the bContent reset.
            if (ScanObj.transform.GetComponent<Animation>().IsPlaying("ani01") == false)
            {
                ScanObj.transform.GetComponent<Animation>().Play("ani01");
                SetRenderControl(true);
            }

            menu_open = true;
            bContent = false;
            eat_1 = false;
            roar = false;
        }
    }
    
    //call PhotoSave
    IEnumerator MediaScanner ( )
    {
        // Broadcasts Android's MEDIA_SCANNER_SCAN_FILE with the photo's file URI so the media
        // store indexes it; the waits only delay the coroutine's end, and nothing here waits for
        // it.
        AndroidJavaClass classPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject objActivity = classPlayer.GetStatic<AndroidJavaObject>("currentActivity");

        AndroidJavaClass classUri = new AndroidJavaClass("android.net.Uri");
        AndroidJavaObject objIntent = new AndroidJavaObject("android.content.Intent", new object[]{ "android.intent.action.MEDIA_SCANNER_SCAN_FILE", classUri.CallStatic<AndroidJavaObject>("parse", PHOTO_FILE_PATH + photoName + ".png") });
        objActivity.Call("sendBroadcast", objIntent);
        yield return new WaitForSeconds(0.5f);
        yield return new WaitForEndOfFrame();
    }

    private void PhotoShare ( )
    {
        // Builds an ACTION_SEND intent carrying the PNG's URI as EXTRA_STREAM with type image/png;
        // startActivity hands it to Android to resolve a sending app.
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");

        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

        AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
        AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", PHOTO_FILE_PATH + photoName + ".png");

        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);

        intentObject.Call<AndroidJavaObject>("setType", "image/png");

        AndroidJavaClass unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject unityActivity = unityClass.GetStatic<AndroidJavaObject>("currentActivity");
        unityActivity.Call("startActivity", intentObject);
    }

    // call Photo Capture
    IEnumerator CapturePhoto ( )
    {
        // The shot is taken 0.5 s after the press; WaitForEndOfFrame resumes after the frame has
        // rendered, when pixels can be read back.
        yield return new WaitForSeconds(0.5f);
        yield return new WaitForEndOfFrame();

        // Local time to the second, so two captures in the same second get the same name.
        photoName = "/" + System.DateTime.Now.ToString("yyyyMMdd_HHmmss");
        renderTex = new RenderTexture(Screen.width, Screen.height, 24);
        // Layer 5 is left out of the culling mask for this one render, so objects on it are absent
        // from the photo; it is added back after the read.
        photoCam.cullingMask = ~(1 << 5);
        photoCam.targetTexture = renderTex;
        photoCam.Render();
        // ReadPixels reads from RenderTexture.active, so the render target must be made active
        // first.
        RenderTexture.active = renderTex;

        // RGB24 stores no alpha; the texture has mipmaps, and ReadPixels' last argument rebuilds
        // them.
        photoTex = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, true);
        photoTex.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0, true);

        // Clearing both sends the camera's output back to the screen.
        RenderTexture.active = null;
        photoCam.targetTexture = null;
        photoCam.cullingMask |= 1 << 5;

        // Apply uploads the read pixels to the GPU so the GUI can draw the texture.
        photoTex.Apply();

        PhotoBoxStyle.normal.background = photoTex;

        // No yield separates these two steps, so OnGUI never sees photoState 0 before photoByte is
        // set.
        photoState = 0;
        photoByte = photoTex.EncodeToPNG( );
    }

    /// <summary>
    /// Searches "Target" objects by tag on every call and returns at the first whose handler has
    /// markerfindFlag set, copying its pageID into scriptNum; each such object needs a
    /// DefaultTrackableEventHandler in its children.
    /// </summary>
    bool IsTracking ( )
    {

        GameObject[] objs = GameObject.FindGameObjectsWithTag("Target");

        foreach (GameObject target in objs)
        {
            DefaultTrackableEventHandler tracker = target.GetComponentInChildren<DefaultTrackableEventHandler>();
            if (tracker.markerfindFlag)
            {
                scriptNum = tracker.pageID;
                return true;
            }
        }
        return false;

    }

    private void MakeEatButton ( )
    {
       
        // Eat and Roar clear each other, so at most one action flag is set at a time.
        if (GUI.Button(EatRect, string.Empty, EatStyle))
        {
            eat_1 = true;
            roar = false;
            onclick = true;
            this.transform.GetComponent<AudioSource>().Play();

        }
    }

    private void SetRenderControl (bool flag)
    {
        // GetComponentsInChildren without includeInactive skips renderers on inactive children.
        Renderer[] mr = ScanObj.transform.GetComponentsInChildren<Renderer>();
        foreach (Renderer r in mr)
        {
            r.enabled = flag;
        }
    }

    /// <summary>
    /// Same check as IsTracking, but over the objs array found in Start, so Target objects created
    /// after Start are not seen.
    /// </summary>
    public bool GetTrackerState ( )
    {
        foreach (GameObject target in objs)
        {
            DefaultTrackableEventHandler tracker = target.GetComponentInChildren<DefaultTrackableEventHandler>();
            if (tracker.markerfindFlag)
            {
                scriptNum = tracker.pageID;
                return true;
            }
        }
        return false;
    }
}
