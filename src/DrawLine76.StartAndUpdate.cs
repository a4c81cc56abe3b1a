using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using System;

public partial class DrawLine76 : MonoBehaviour
{
    /// <summary>
    /// Scroll offset for a scrollable detail view; it starts at the top-left (0, 0).
    /// </summary>
    Vector2 scrollPositionDetail = Vector2.zero;

    int scrollSpeedY = 2;

    //内容区域 行
    int rowNum = 3;
    //内容区域每行cell个数
    int cellCount = 12;
    //内容区域 cell间隔 横向
    int cellGap_H = 5;
    /// <summary>
    /// Vertical spacing between content cells, paired with cellGap_H for the horizontal spacing.
    /// </summary>
    int cellGap_V = 5;

    //内容区域 列
    int columNum = 4;

    //右侧区域 行
    int rowNum_right = 3;
    //右侧内容区域每行cell个数
    int cellCount_right = 12;
    /// <summary>
    /// Vertical spacing between cells in the right-hand area.
    /// </summary>
    int cellGap_V_right = 5;

    string ybj_id_from_page = "0";
    //是否展示菜单
    private bool isShowMenu = true;
    //是否可以画画标志位
    public bool canDraw = true;

    string currentChildrenModel_Num = string.Empty;


    bool canClick = true;
    /// <summary>
    /// Start builds colorPickerWindow from a literal 170 passed through ToolsDraw.getRealWidth, not
    /// from rightPartHeight. Changing this field alone does not resize that window.
    /// </summary>
    private int topPartHeight = 58;

    private int rightPartHeight = 170;

    //墙体高度
    float layHeight = 0.1f;
    /// <summary>
    /// The roof flag is a bool here, while isRecover below holds the same kind of choice as a
    /// string.
    /// </summary>
    bool showRoofFlag = true;

    //业态类型
    string ybjType = "0";
    //房型户型
    string fxHxType = "0";
    //家居类型
    string jiaJuType = "0";

    #region 登录账号密码
    string userName = string.Empty;
    string userPw = string.Empty;
    string userPw2 = string.Empty;
    #endregion

    /// <summary>
    /// Province and city filters start on the same placeholder value.
    /// </summary>
    private string selectProvince = "不限";
    private string selectCity = "不限";

    /// <summary>
    /// Update skips all per-frame work when this equals "anli". Start resets it to "customer"
    /// whatever this initializer says.
    /// </summary>
    private string menuType = "customer";

    private ArrayList quanBuHuiLu = new ArrayList();

    private ArrayList lineList = new ArrayList();//线的链表
    private ArrayList allLightList = new ArrayList();//灯光链表
    private string jiaju_buy_url = string.Empty;//提供家具资源的服务器地址

    string company_address = string.Empty;
    string company_telephone = string.Empty;

    private ArrayList floorList = new ArrayList();   //所有地（正房用）
    private ArrayList roofList = new ArrayList();    //所有顶（正房用）

    private ArrayList dianList = new ArrayList();
    public ArrayList dianObjectList = new ArrayList();
    private ArrayList geDuanLineList = new ArrayList();

    private string currentFocusObject = string.Empty;
    string operateMode = "moveMode";

    /// <summary>
    /// Starting position and rotation kept for the floor-plan model; the Y of 0.1 matches the wall
    /// and floor heights used elsewhere in this class.
    /// </summary>
    Vector3 fxHxInitPosition = new Vector3(24.639f, 0.1f, 15.009f);
    Vector3 fxHxInitAngle = new Vector3(0, 0, 0);
    Vector3 last_sphere_p1 = Vector3.zero;
    Vector3 last_sphere_p2 = Vector3.zero;
    /// <summary>
    /// Starts at -1, a value no list index can take.
    /// </summary>
    int splitEndNum = -1;

    Vector3 manYouInitPos = new Vector3(24.95f, 0f, 15.0435f);

    public ArrayList textPointList = new ArrayList();

    //中间板块
    private ArrayList centerPlaneList = new ArrayList();

    /// <summary>
    /// Default line width and wall height; wallHeight equals layHeight and floorHeight at 0.1.
    /// </summary>
    private float LineWidth = 0.4f;
    private float wallHeight = 0.1f;

    //正房屋顶的高度
    float DisplayHeight = 9.6f;
    //电带浑算法——点的大小（墙面上点的大小）
    float dianX = 0.8f;
    float dianY = 0.6f;
    float dianZ = 0.8f;

    string JiaJuMenuType = "jiaju";

    //灯光比例控制
    float sliderValueRange = 10;
    float sliderValueHeight = 2.6f;
    float sliderValueSpotAngle = 61;
    float sliderValueAngleX = 90;

    /// <summary>
    /// Update calls Deal2DModel only while this is exactly "2D". The string.Equals comparison is
    /// ordinal and case-sensitive, so "2d" would not match.
    /// </summary>
    private string showModel = "2D";//2D  3D
    #region 用户uid 子用户uid
    string uid = "0";
    string current_shangjia_uid = "0";
    #endregion
    #region 注册用户名 密码
    string registUserName = string.Empty;
    string registPw = string.Empty;
    string registPw2 = string.Empty;
    #endregion

    //是否显示屋顶
    string isRecover = "1";

    string currentCubeName = string.Empty;

    //贴图列表
    private Hashtable texturesTable = new Hashtable();
    //贴图名称table
    private Hashtable texturesNameTable = new Hashtable();
    //墙宽度table
    private Hashtable cubeWidthTable = new Hashtable();
    //墙体宽度
    private float widthNum = 1f;
    //墙体高度
    private float heightNum = 1f;

    //建地板时选择的地板贴图
    private Hashtable floorTextureTable = new Hashtable();
    /// <summary>
    /// Floor texture IDs and tiling values, keyed per entry, alongside floorTextureTable.
    /// </summary>
    private Hashtable floorTextureIDTable= new Hashtable();
    private Hashtable QbDbTextureIDTable= new Hashtable();
    private Hashtable QbDbTillingTable = new Hashtable();

    /// <summary>
    /// Cursor image size in pixels used for the custom cursor textures.
    /// </summary>
    int cursorWidth = 32;
    int cursorHeight = 32;

    //墙角相关
    float xSpeed = 20.0F;//鼠标拖转的速度   

    int addFlag = -1;//向墙体中增加节点的地方

    //地板的高度
    float floorHeight = 0.1f;

    /// <summary>
    /// Start assigns 1 again, so this value holds after startup regardless of earlier changes.
    /// </summary>
    private int resourceType = 1;//资源类型

    private ArrayList typeList = new ArrayList();//墙体类型列表

    private ArrayList selectAnLiTypeList = new ArrayList();//案例类型列表

    private ArrayList jiaJuList = new ArrayList();//家具列表

    //注册信息
    string key = string.Empty;
    string msg = string.Empty;

    #region 操作窗口确认框相关
    //这是确保操作窗口可以体现在窗口中间
    Rect caoZuoWindow1;
    Rect caoZuoWindow2;
    Rect caoZuoWindow3;

    //上传窗口
    Rect uploadWindow;
    //设计库设计友情推荐窗口
    Rect recommendWindow;

    #endregion

    //上传设计，国家省份列表
    Rect provinceWindow;
    //上传设计，国家省份列表
    Rect cityWindow;
    private ArrayList cityList = new ArrayList();

    //激活窗口
    Rect jhWindow;
    //激活码
    private string jihuoma_num = string.Empty;

    private ArrayList carList = new ArrayList();
    //主窗口
    Rect companyListWindow;
    //帮助窗口2维
    Rect helpWindow;
   
    //帮助窗口3维
    Rect Help3dWindow;
   
    //绘制帮助实现操作窗口
    Rect drawHelpWindow;
    //看房说明
    Rect myHelpWindow;
    //等待窗口
    Rect waitWindow;
    //提示更新的窗口
    Rect waitUpdateWindow;
    //设计库设计列表
    private ArrayList ybjList = new ArrayList();
    //业态名称
    string ybjName = string.Empty;
    //业态菜单名称
    string ybjMenuName = string.Empty;
    //户型名称
    string hxName = string.Empty;
    //户型列表
    private ArrayList hxList = new ArrayList();
    //家具列表
    private ArrayList userJiaJuList = new ArrayList();

    //子模型名称
    string assetName = string.Empty;
    //地板模型的大小
    private Hashtable floorTextureSizeTable = new Hashtable();
    // 墙体模型的大小
    private Hashtable cubeTextureSizeTable = new Hashtable();

    /// <summary>
    /// Covers the whole screen as measured when the component starts.
    /// </summary>
    private Rect modalWindow;//modal窗口

    //图片列表
    private Hashtable listPic = new Hashtable();
    //子部件图片
    private Hashtable childrenTieTulistPic = new Hashtable();
    /// <summary>
    /// Pictures for the selected child parts, kept apart from childrenTieTulistPic.
    /// </summary>
    private Hashtable selectChildrenTieTulistPic = new Hashtable();

    //已下载图片列表
    private Hashtable alreadyDownLoadPic = new Hashtable();

    //商城的列表
    private Hashtable buyListPic = new Hashtable();

    /// <summary>
    /// Public, so other components can read or fill the picture tables for cases and floor plans.
    /// </summary>
    public Hashtable listYbjPic = new Hashtable();

    private Hashtable listHxPic = new Hashtable();

    private Hashtable companyPicList = new Hashtable();

    public ArrayList shaderCubeList = new ArrayList();

    public Vector3 manYouCenter = Vector3.zero;

    private string dbName = string.Empty;
    public ArrayList qiangXianList = new ArrayList();

    private bool showJiaJuList = true;

    private string color_type = "ambient_color";
    private string lightType = "spot_light";
    //灯光颜色列表
    private Hashtable lightColorTable = new Hashtable();



    /// <summary>
    /// These masks are public, so Unity serializes them. Values set in the Inspector replace the
    /// defaults written here.
    /// </summary>
    public LayerMask LayerMaskBuild = new LayerMask();
    public LayerMask LayerMask3D = new LayerMask();
    public LayerMask LayerMask2D = new LayerMask();
    public LayerMask LayerMaskNoMeasureBuild = new LayerMask();
    public LayerMask LayerMaskNoMeasure2D = new LayerMask();



    //created walls are stored in this array
    public List<GameObject> createdMaskedWalls = new List<GameObject>();
    //this array stores all created regular 2d model walls
    public List<Wall_New> all2DmodeWalls = new List<Wall_New>();
    /// <summary>
    /// These lists are kept parallel to all2DmodeWalls: masked walls, room label meshes and room
    /// records.
    /// </summary>
    public List<GameObject> allcreatedRoomLabelMesh = new List<GameObject>();//store all the created floors masks
    private List<Room_New> allCreatedRooms = new List<Room_New>();//store all created room information
    private bool cleanCreate = true;
            


    //wall snap
    private Vector3 onDownPillarPos = Vector3.zero;
    /// <summary>
    /// A drawn point within 0.3 world units of an existing pillar is meant to snap to it.
    /// </summary>
    public float distanceForPillarSnap = 0.3f;


    //draw wall
    public LayerMask drawWallLayerMask = new LayerMask();

    /// <summary>
    /// Remembers the previous camera mode so a later switch can return to it.
    /// </summary>
    string lastCameraMode = string.Empty;


    public List<SaveXML.SaveWallNewLocal> savedList = new List<SaveXML.SaveWallNewLocal>();//record number of walls saved, the index will be transfered to ID DATABASES

    //room
    public List<Room_New> roomNewList = new List<Room_New>();
    public List<SaveXML.SaveRoomNewLocal> saveRoomList = new List<SaveXML.SaveRoomNewLocal>();//record number of floor saved, the index will be transfered to ID DATABASES

    //ceiling
    public List<Ceiling_New> ceilNewList = new List<Ceiling_New>();
    private List<Vector3> savedPointList = new List<Vector3>();//created pillars, used for previewmode

    
    //flag old pillars created after import a JSON file
    public List<GameObject> AllCreatedOldPillars = new List<GameObject>();


    /// <summary>
    /// Runs once before the first Update. It sizes every pop-up window from the screen size at
    /// startup and loads GUI textures. It then builds a coordinate grid and sets up lighting,
    /// ending in the 2D editing mode. Nothing here recomputes the rects later.
    /// </summary>
    void Start()
    {
        // The offsets equal half of each size, 95 = 190/2 and 90 = 180/2. The window is therefore
        // centered on ((W - 200) / 2, H / 2). At 1280×720 this gives x = 1080/2 - 95 = 445 and y =
        // 360 - 90 = 270. Screen.width is an int, so the division truncates.
        caoZuoWindow1 = new Rect((Screen.width - 200) / 2 - 95, Screen.height / 2 - 90, 190, 180);
        caoZuoWindow2 = new Rect((Screen.width - 200) / 2 - 112, Screen.height / 2 - 155, 225, 310);
        caoZuoWindow3 = new Rect((Screen.width - 200) / 2 - 112, Screen.height / 2 - 170, 225, 345);
        // These rects go through ToolsDraw.getRealRect, while caoZuoWindow1–3, jhWindow and
        // waitWindow are computed directly from Screen.
        uploadWindow = ToolsDraw.getRealRect(new Rect(259, 233, 240, 180));
        recommendWindow = ToolsDraw.getRealRect(new Rect(345, 233, 240, 180));
        provinceWindow = ToolsDraw.getRealRect(new Rect(214, 120, 500, 220));
        cityWindow = ToolsDraw.getRealRect(new Rect(214, 120, 500, 250));
        jhWindow = new Rect((Screen.width - 200) / 2 - 120, Screen.height / 2 - 50, 240, 100);
        companyListWindow = ToolsDraw.getRealRect(new Rect(164, 70, 600, 500));
        helpWindow = ToolsDraw.getRealRect(new Rect(164, 70, 600, 500));
        Help3dWindow = ToolsDraw.getRealRect(new Rect(164, 70, 600, 500));
        drawHelpWindow = ToolsDraw.getRealRect(new Rect(164, 70, 600, 500));
        myHelpWindow = ToolsDraw.getRealRect(new Rect(164, 70, 600, 500));
        waitWindow = new Rect((Screen.width - 200) / 2 - 194, Screen.height / 2 - 72, 388, 144);
        waitUpdateWindow = ToolsDraw.getRealRect(new Rect(344, 298, 240, 100));
        modalWindow = new Rect(0, 0, Screen.width, Screen.height);
        // Both panel scripts must sit on mousePointer.guiCamera. GetComponent returns null when
        // the component is absent.
        productInfoPanelScript = mousePointer.guiCamera.GetComponent<productInfopannel>();
        selectedWallpanelScript = mousePointer.guiCamera.GetComponent<selectedWallPannel>();
        resourceType = 1;
        isJieTu = false;

        Font smallFont = Resources.Load("simhei") as Font;

        btnBg = Resources.Load("wall-256-top2") as Texture2D;
        // The line point buffer and cube list are replaced with empty collections on each Start.
        linePointContainer = new List<Vector3>();
        cubeList = new System.Collections.ArrayList();

        #region 设置笛卡尔坐标系
        float lineStep = 0.0f;
        float zStep = 0.0f;
        //100米一单位
        float lineSetp2 = 0.2f;

        // At a step of 0.2, 1010 / 0.2 is 5050 and 900 / 0.2 is 4500. Each array therefore holds
        // 5051 × 4501 = 22,734,551 floats, a large allocation made at startup.
        float linezuida = 1010 / lineSetp2;
        float zzuida = 900 / lineSetp2;

        allPointX = new float[(int)(linezuida + 1) * (int)(zzuida + 1)];
        allPointZ = new float[(int)(linezuida + 1) * (int)(zzuida + 1)];
        int ddd = 0;
        // The outer loop (bound from 1010) advances Z by one step per row. The inner loop (bound
        // from 900) fills X within a row. Entry ddd is j × 4501 + i; for example ddd = 4502 gives
        // j = 1, i = 1, so X = 0.4 and Z = 0.2.
        for (int j = 0; j <= linezuida; j++)
        {
            for (int i = 0; i <= zzuida; i++)
            {
                // X is advanced before it is stored, so a row runs 0.2, 0.4, … and never holds 0.
                // Values are built by repeated addition, so they can drift slightly from exact
                // multiples of 0.2.
                lineStep = lineStep + lineSetp2;
                allPointX[ddd] = lineStep;
                allPointZ[ddd] = zStep;
                ddd++;
            }
            zStep = zStep + lineSetp2;
            // Resetting X here restarts the next row at the first step.
            lineStep = 0;
        }
        #endregion

        #region 初始化图片资源

        // Resources.Load returns null for a missing path, and "as Texture2D" gives null for a
        // non-texture asset. A bad name only surfaces when the texture is drawn.
        topBgTexture = Resources.Load("new_top_bg") as Texture2D;
        rightBgTexture = Resources.Load("new_right_bg") as Texture2D;
        centerBgTexture = Resources.Load("center_bg") as Texture2D;
        defaultTexture2D = Resources.Load("lvse") as Texture2D;
        defaultTexture3D = Resources.Load("wall-256") as Texture2D;
        jiahao = Resources.Load("jia") as Texture2D;
        jianhao = Resources.Load("jian") as Texture2D;
        shanchu = Resources.Load("shanchu") as Texture2D;
        defaultFloorTexture = Resources.Load("diban_huang") as Texture2D;
        // These defaults alias already loaded textures: the roof shares the 3D wall texture and
        // the general default shares the 2D one.
        defaultRoofTexture = defaultTexture3D;
        defaultTexture = defaultTexture2D;
        logoTexture = Resources.Load("new_logo") as Texture2D;

        // Names wrapped in ToolsDraw.getRealPicName are resolved through that helper before
        // loading; plain names are loaded as written.
        selectSjBg = Resources.Load(ToolsDraw.getRealPicName("select_sj")) as Texture2D;
        gotoTexture = Resources.Load("goto") as Texture2D;

        //锁定图片，解锁图片
        suoDingTexture = Resources.Load(ToolsDraw.getRealPicName("suoding")) as Texture2D;
        jieSuoTexture = Resources.Load(ToolsDraw.getRealPicName("jiesuo")) as Texture2D;

        logoTexture2 = defaultTexture2D;

        bt1Texture = Resources.Load("bizhi_brown") as Texture2D;
        // bt2Texture and bt3Texture use the same resource paths as defaultTexture3D and
        // defaultFloorTexture.
        bt2Texture = Resources.Load("wall-256") as Texture2D;
        bt3Texture = Resources.Load("diban_huang") as Texture2D;
        bt4Texture = Resources.Load("diban_zong") as Texture2D;
        wallTopTexture = Resources.Load("wall-256-top") as Texture2D;

        wall_1 = Resources.Load("default_wall") as Texture2D;
        wall_2 = Resources.Load("wall-256-2") as Texture2D;

        drawCursor = Resources.Load("draw_cursor") as Texture2D;
        moveCursor = Resources.Load("move_cursor") as Texture2D;
        delCursor = Resources.Load("del_cursor") as Texture2D;
        dragCursor = Resources.Load("drag_cursor") as Texture2D;
        bizhiCursor = Resources.Load("youqitong1") as Texture2D;

        defaultGifTexture = Resources.Load("wait") as Texture2D;

        xjhxTexture = Resources.Load(ToolsDraw.getRealPicName("zijianhuxing")) as Texture2D;
        hxkTexture = Resources.Load(ToolsDraw.getRealPicName("gudinghuxing")) as Texture2D;
        ybjTexture = Resources.Load(ToolsDraw.getRealPicName("shejianli")) as Texture2D;
        carTexture = Resources.Load(ToolsDraw.getRealPicName("xuangouqingdan")) as Texture2D;

        arTexture = Resources.Load(ToolsDraw.getRealPicName("ar")) as Texture2D;

        zxTexture = Resources.Load("new_zx") as Texture2D;
        jhTexture = Resources.Load("new_jh") as Texture2D;
        glTexture = Resources.Load("new_gl") as Texture2D;

        toolTexture = Resources.Load("new_tool") as Texture2D;
        delTexture = Resources.Load("new_del") as Texture2D;
        drawTexture = Resources.Load("new_draw") as Texture2D;
        moveTexture = Resources.Load("new_move") as Texture2D;
        delAllTexture = Resources.Load("new_del_all") as Texture2D;

        saveAnliTexture = Resources.Load(ToolsDraw.getRealPicName("saveanli_bg")) as Texture2D;

        lightSetTexture = Resources.Load("light_set") as Texture2D;
        dianDengTexture = Resources.Load("diandeng") as Texture2D;
        sheDengTexture = Resources.Load("shedeng") as Texture2D;
        colorChangeTexture = Resources.Load("color_change") as Texture2D;

        new2dTexture = Resources.Load(ToolsDraw.getRealPicName("new_2d")) as Texture2D;
        new3dTexture = Resources.Load(ToolsDraw.getRealPicName("new_3d")) as Texture2D;

        new2dBlueTexture = Resources.Load(ToolsDraw.getRealPicName("new_2d_blue")) as Texture2D;
        new3dBlueTexture = Resources.Load(ToolsDraw.getRealPicName("new_3d_blue")) as Texture2D;
        newManYouBlueTexture = Resources.Load(ToolsDraw.getRealPicName("new_manyou_blue")) as Texture2D;

        newMyTexture = Resources.Load(ToolsDraw.getRealPicName("new_manyou")) as Texture2D;

        delModelTexture = Resources.Load(ToolsDraw.getRealPicName("del_model")) as Texture2D;
        newSaveTexture1 = Resources.Load(ToolsDraw.getRealPicName("new_save1")) as Texture2D;
        newSaveTexture2 = Resources.Load(ToolsDraw.getRealPicName("baocunanli")) as Texture2D;
        newLeftArrTexture = Resources.Load(ToolsDraw.getRealPicName("leftjt")) as Texture2D;
        newRightArrTexture = Resources.Load(ToolsDraw.getRealPicName("rightjt")) as Texture2D;
        helpTexture = Resources.Load(ToolsDraw.getRealPicName("help")) as Texture2D;
        uploadTexture = Resources.Load(ToolsDraw.getRealPicName("upload")) as Texture2D;

        new2dHelpTexture = Resources.Load("new_2d_help") as Texture2D;
        new3dHelpTexture = Resources.Load(ToolsDraw.getRealPicName("diaoding")) as Texture2D;
        newMyHelpTexture = Resources.Load("new_my_help") as Texture2D;

        new2dBgTexture = Resources.Load("190-180") as Texture2D;
        new3dBgTexture = Resources.Load("225-240") as Texture2D;
        newMyBgTexture = Resources.Load("225-310") as Texture2D;



        ybjBgTexture = Resources.Load("ybj") as Texture2D;

        tsBgTexture = Resources.Load(ToolsDraw.getRealPicName("240-100")) as Texture2D;

        detailTexture = Resources.Load(ToolsDraw.getRealPicName("detail_bg")) as Texture2D;

        updateYbjNameBgTexture = Resources.Load(ToolsDraw.getRealPicName("320-100")) as Texture2D;

        toolTipTexture1 = Resources.Load("200-210") as Texture2D;
        toolTipTexture2 = Resources.Load("200-240") as Texture2D;

        carBgTexture = Resources.Load(ToolsDraw.getRealPicName("600-500")) as Texture2D;

        addressBgTexture = Resources.Load(ToolsDraw.getRealPicName("300-240")) as Texture2D;

        tkTexture = Resources.Load(ToolsDraw.getRealPicName("tietubg_big")) as Texture2D;
        defaultTopTexture = Resources.Load("default_top") as Texture2D;

        pageLeftTexture = Resources.Load("pageLeft") as Texture2D;
        pageRightTexture = Resources.Load("pageRight") as Texture2D;

        tietuBtnTexture = Resources.Load("tietubg") as Texture2D;//贴图按钮背景

        anLiTypeBgTexture = Resources.Load(ToolsDraw.getRealPicName("anlitype_bg")) as Texture2D;

        sportCookie = Resources.Load("FlashlightIrregularCookie") as Texture2D;

        xiugai_bg = Resources.Load("xiugai") as Texture2D;

        // Uses the same resource path as delCursor.
        shanchu_bg = Resources.Load("del_cursor") as Texture2D;


        registWindowBg = Resources.Load("324-184") as Texture2D;

        loginWindowBg = Resources.Load("320-150") as Texture2D;

        scrollBarBg = Resources.Load("scrollBar") as Texture2D;

        // Same base rect as waitUpdateWindow.
        windowRect = ToolsDraw.getRealRect(new Rect(344, 298, 240, 100));

        addressWindowRect = ToolsDraw.getRealRect(new Rect(314, 228, 300, 240));

        updateYbjNameWindow = ToolsDraw.getRealRect(new Rect(304, 298, 320, 100));

        registWindow = ToolsDraw.getRealRect(new Rect(302, 258, 324, 180));
        loginWindow = ToolsDraw.getRealRect(new Rect(302, 273, 324, 150));

        exceptionWindowRect = ToolsDraw.getRealRect(new Rect(259, 269, 240, 100));

        // Spans the full screen height and the width minus the scaled 170-pixel strip.
        colorPickerWindow = new Rect(0, 0, Screen.width - ToolsDraw.getRealWidth(170), Screen.height);

        #endregion

        #region 初始化菜单变量

        // Color32 uses 0–255 channels, so an alpha of 1 becomes about 0.004 after the cast to
        // Color. RGB 214 becomes about 0.839.
        initAmbientColor = (Color)new Color32(214, 214, 214, 1);//环境光颜色
        currentLightColor = (Color)new Color32(255, 235, 221, 1);//灯光颜色
        defaultLightColor = (Color)new Color32(255, 235, 221, 1);

        // The key matches color_type's initial value "ambient_color".
        addToLightColorTable("ambient_color", initAmbientColor);

        #endregion

        // The intensity and ambient color are assigned again after beginNew2d. Whatever that call
        // sets, these values are in place before RenderSettings is updated.
        sliderValueEnvironmentIntensity = 0.8f;

        isRecover = "0";
        menuType = "customer";
        isShowMenu = true;
        beginNew2d();
        // Camera.main needs a camera tagged MainCamera; without one, this line throws. The fixed
        // 3D camera script is disabled while editing starts in 2D.
        Camera.main.GetComponent<Camera3DFixed>().enabled = false;
        isFromDB = 0;
        sliderValueEnvironmentIntensity = 0.8f;
        initAmbientColor = (Color)new Color32(214, 214, 214, 1);//环境光颜色
        // Applies the 0.8 intensity to the scene's ambient light.
        RenderSettings.ambientIntensity = sliderValueEnvironmentIntensity;
        // The order matters: beginNew2d runs first, then the switch to 2D. The thickness and
        // height fields are refreshed last, so they show the state after the switch.
        Switch2D();

        UpdateThicknessField();
        UpdateHeightField();
    }

    /// <summary>
    /// Runs every frame. While the exception window is open nothing else runs, and the "anli" menu
    /// does no per-frame work. Otherwise 2D editing advances each frame in "2D" mode.
    /// </summary>
    void Update()
    {

        if (exceptionWindowSwitch)
        {
            //只需要处理鼠标点击效果
            return;
        }
        if (menuType.Equals("anli"))
        {
        }
        else
        {
            if (showModel.Equals("2D"))
            {
                // An exception from Deal2DModel is logged and handed to dealException instead of
                // propagating. The next frame calls Deal2DModel again unless dealException changes
                // the state checked above.
                try
                {
                    Deal2DModel();
                }
                catch (System.Exception e)
                {
                    Debug.Log(e);
                    dealException();
                }
            }
        }
    }
}
