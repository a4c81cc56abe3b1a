/*
 * Declares the state of a Unity MonoBehaviour that lets a user draw walls and manage a floor plan.
 * The state falls into a few groups: wall-drawing points and snapping values, scene object
 * references, immediate-mode GUI textures, styles, window rectangles and show flags, lighting
 * input values, and lists of saved floor and ceiling data. Every member here is a field or
 * constant; no methods are declared. Public fields and the one [HideInInspector] field are
 * serialized by Unity. The private fields are not serialized, so they start at their C# defaults
 * or their initializers each time the component is created.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using LitJson;
using UnityEngine.UI;

public partial class DrawLine76 : MonoBehaviour
{

    /// <summary>
    /// This is public, so Unity serializes it and it can be assigned in the Inspector. None of the
    /// private GUIStyle fields below are serialized, so they stay null until code assigns them.
    /// </summary>
    public GUISkin mySkin;

    /// <summary>
    /// These are private and unserialized, so each of these points starts at Vector3.zero until a
    /// method assigns it.
    /// </summary>
    private Vector3 currentPoint;
    private Vector3 movingPosition;
    private Vector3 lastPosition;
    private Vector3 newCurrentPoint;
    private Vector3 newMovingPoint;

    //存储生成的墙体
    public ArrayList cubeList = new ArrayList();
    //在画墙的过程中需要修改的墙体
    GameObject currentObject;


    /// <summary>
    /// These eight points are fields rather than locals, so their values carry over from one call
    /// or frame to the next.
    /// </summary>
    Vector3 p0;
    Vector3 p1;
    Vector3 p2;
    Vector3 p3;
    Vector3 p4;
    Vector3 p5;
    Vector3 p6;
    Vector3 p7;

    /// <summary>
    /// currentNum is set to 0 explicitly. sumNum has no initializer, but as a field it also starts
    /// at 0.
    /// </summary>
    int currentNum = 0;
    int sumNum;

    GUIStyle jieSuoStyle;
    GUIStyle suoDingStyle;

    //自建户型参数

    //保存当前子类模型的id
    int currentChildrenModel_ID = 0;
    /// <summary>
    /// The explicit false here is the same as the default value for a bool field.
    /// </summary>
    bool flag = false;
    //记录家具的数据来源： 数据库 ， 用户自己创建的户型
    int isFromDB;
    //记录当前选择的硬笔详id,用于精确查询或删除
    int select_ybj_id;
    //记录当前选择的户型Menu_id,用于获取Texture
    int select_hx_menu_id;

    // 保存服务器传回来的户型配置的文件夹的sql文件
    string jiaJuURL;
    //保存当前选择的家具模型底图
    int selectJiaJuID;
    int selectJiaJuMenuId;

    //记录当前可以编辑的检点图
    int currentYbjId;

    //存储三个墙体（内墙、外墙、地砖）上的纹理图片
    Texture2D pic;

    //记录当前楼层数
    int layerType;
    //记录是否可以保存模型
    private bool canMakeModel;

    /// <summary>
    /// canMove is public, so its value can come from the Inspector. canSetLight is forced to false
    /// by its initializer only when no serialized value overrides it.
    /// </summary>
    public bool canMove;
    public bool canSetLight = false;

    //定义home键的坐标
    Vector3 frontPoint = new Vector3(0, 0, 0);
    //定义end键的坐标
    Vector3 backPoint = new Vector3(0, 0, 0);

    //定义锁定和解锁按钮上面的纹理
    Texture2D suoDingTexture;
    Texture2D jieSuoTexture;

    //定义画墙线的顶点集合
    public List<Vector3> linePointContainer;

    /// <summary>
    /// These arrays are null until allocated. Indexing or reading Length before that throws a
    /// NullReferenceException.
    /// </summary>
    float[] allPointX;
    float[] allPointZ;

    //截图要用到的bool值
    public bool isJieTu;

    //记录当前的球体物体和正方体物体
    GameObject currentSphereObj;  //球
    GameObject currentCubeObj;   //正方体

    //记录上个患者选中的对象
    GameObject oldSelectObj;

    Vector3 oldPosition;

    //拖动物体要用到的三个变量
    Vector3 offset;

    Vector3 ScreenSpace;

    //记录两个端点的跨度中心
    Vector3 sphere_p1;
    Vector3 sphere_p2;

    //记录选中点的擦除绘制图的变量
    int num1;
    int num2;

    /// <summary>
    /// Both references are null until code assigns them. Unity's overloaded == also treats them as
    /// null after the GameObject they point to is destroyed.
    /// </summary>
    GameObject sphere1;
    GameObject sphere2;

    //记录从哪个布局点开始绘制
    int splitBeginNum;

	//存放图片的颜色列表
	Texture2D[] tuBiaoList;

	//保存当前选中的text
	GameObject currentTextObject;

	//保存parameter场景中控制灯光的 手机输入框的值
	float sliderValueAngleY=0;
	/// <summary>
	/// These hold values between OnGUI calls. Without them, a slider or field would snap back each
	/// frame. They start at 0 for both angles, 0.7 for intensity and 0.25 for environment
	/// intensity.
	/// </summary>
	float sliderValueAngleZ=0;
	float sliderValueIntensity=0.7f;
	float sliderValueEnvironmentIntensity=0.25f;


	/// <summary>
	/// This is public and serialized, so a value saved in the scene replaces the default 0.
	/// </summary>
	public float z_value;    //存储z的值
    public bool is3DForWalkthroughMode = false;

    public string currentFace;  //当前选中墙面或地板
    public Texture2D currentTexture; //当前选中的贴图
    public int currentTextureID; //当前贴图ID

    /// <summary>
    /// The texture and both tiling values are public. The tiling values start at 0 unless the
    /// Inspector or code sets them.
    /// </summary>
    public Texture2D fixedFloorTexture;
    public float fixedFloorTextureTllingX;
    public float fixedFloorTextureTllingY;

    /// <summary>
    /// These mirror the fixed floor fields above but apply to a separate texture with its own pair
    /// of tiling values.
    /// </summary>
    public Texture2D fixedQiangBiTexture;
    public float fixedQiangBiTextureTllingX;
    public float fixedQiangBiTextureTllingY;

    /// <summary>
    /// This is a serialized public array, so its length and elements come from the Inspector rather
    /// than from code here.
    /// </summary>
    public Texture2D[] AllCubeTextures; //正方体的六个面的纹理数组

    public Texture2D TextureAtlas;

    //UV运算相关的需要的变量
    Vector2[] theUVs;
    /// <summary>
    /// This is null until a mesh is assigned. theUVs is declared just above it and is also null
    /// until assigned.
    /// </summary>
    Mesh theMesh;		  //正方体块

    //底图
    Texture2D bt1Texture;
    Texture2D bt2Texture;
    Texture2D bt3Texture;
    Texture2D bt4Texture;

    //存放平面图室内顶部的纹理和室外顶部的纹理
    Texture2D wallTopTexture;
    //存放室内墙体的纹理
    Texture2D wall_1;
    //存储室外墙体的纹理
    Texture2D wall_2;

    /// <summary>
    /// These are public, unlike the private wall_1 and wall_2 above, so they can be set in the
    /// Inspector.
    /// </summary>
    public Texture2D wall_In;
    public Texture2D wall_Out;

    //存储其它一些贴图
    Texture2D xiugai_bg;
    Texture2D shanchu_bg;
    Texture2D topBgTexture;
    Texture2D logoTexture;
    Texture2D logoTexture2;
    Texture2D xjhxTexture;
    Texture2D hxkTexture;
    Texture2D ybjTexture;
    Texture2D carTexture;	  //购物车
    Texture2D arTexture;
    Texture2D zxTexture;		  //装修图
    Texture2D jhTexture;		  //家居
    Texture2D glTexture;		  //管理
    Texture2D toolTexture;	  //工具
    Texture2D moveTexture;	  //移动
    Texture2D delTexture;	  //删除
    Texture2D drawTexture;	  //自建
    Texture2D delAllTexture;  //删除全部
    Texture2D defaultTopTexture;	//默认房顶
    Texture2D new2dTexture;
    Texture2D new3dTexture;
    Texture2D new2dBlueTexture;
    Texture2D new3dBlueTexture;
    Texture2D newManYouBlueTexture;
    Texture2D newMyTexture;

    Texture2D delModelTexture;

    Texture2D newSaveTexture1;
    Texture2D newSaveTexture2;

    Texture2D helpTexture;
    Texture2D uploadTexture;
    Texture2D anLiJieTu;

    Texture2D newLeftArrTexture;
    Texture2D newRightArrTexture;

    Texture2D new2dHelpTexture;
    Texture2D new3dHelpTexture;
    Texture2D newMyHelpTexture;

    Texture2D new2dBgTexture;
    Texture2D new3dBgTexture;
    Texture2D newMyBgTexture;

    Texture2D gotoTexture;

    //选择楼层、平面图、户型模式的二级菜单的btn纹理
    Texture2D ybjBgTexture;
    Texture2D tsBgTexture;

    //更新硬笔详名称背景纹理
    Texture2D updateYbjNameBgTexture;

    //导航背景纹理
    Texture2D addressBgTexture;

    //产品详细的按钮纹理
    Texture2D detailTexture;
    Texture2D toolTipTexture1;
    Texture2D toolTipTexture2;
    //购物车背景
    Texture2D carBgTexture;
    //在线替换家具的tip背景图
    Texture2D tkTexture;
    //在线替换家具的pageLeft
    Texture2D pageLeftTexture;
    //在线替换家具的pageRight
    Texture2D pageRightTexture;

    Texture2D registWindowBg;


    //NGUI
    Texture2D rightBgTexture;
    Texture2D centerBgTexture;

    //装载默认的图片
    Texture2D defaultTexture;

    //装载默认的二维图片
    Texture2D defaultTexture2D;
    Texture2D defaultTexture3D;

    Texture2D jiahao;		  //加号
    Texture2D jianhao;		  //减号
    Texture2D shanchu;		  //删除

    //定义平面图的默认地板贴图
    Texture2D defaultFloorTexture;

    //定义平面图的默认房顶图片
    Texture2D defaultRoofTexture;

    //保存当前内置光标
    Texture2D currentCurrsor;
    Texture2D drawCursor;
    Texture2D moveCursor;
    Texture2D delCursor;
    Texture2D oldCursor;
    Texture2D dragCursor;
    Texture2D jiajuCursor;
    Texture2D bizhiCursor;

    Texture2D tietuBtnTexture;

    Texture2D anLiTypeBgTexture;

    Texture2D lightSetTexture;
    Texture2D dianDengTexture;
    Texture2D sheDengTexture;
    Texture2D colorChangeTexture;

    Texture2D sportCookie;// cookie 系统

    //保存X Z两个方向的10米的线

    public GameObject currentXZ;

    //定义起始的坐标
    Vector3 originAngles;
    float angleY;

    /// <summary>
    /// GUI scroll views return their new scroll position each frame, so the position must be stored
    /// in a field like these to survive to the next OnGUI call. Each one starts at (0,0), which is
    /// the top-left.
    /// </summary>
    Vector2 scrollPosition;
    Vector2 scrollPosition1;
    Vector2 scrollPositionAnLiType;

    //定义记录第几个菜单被点中
    int selectIndex;

    //定义整个滚动条的界面风格
    GUIStyle scrollStyle;

    //定义家具菜单滚动条的界面风格
    GUIStyle JiaJuMenuScrollStyle;


    GUIStyle registWindowBgStyle;
    GUIStyle loginWindowBgStyle;

    GUIStyle centerYbjStyle;
    GUIStyle companyPicStyle;
    GUIStyle companyNameStyle;
    GUIStyle centerYbjNameStyle;
    GUIStyle allYbjStyle;
    GUIStyle rightFontStyle;

    GUIStyle jiaJuTypeStyle;
    GUIStyle jiaJuHeadTypeStyle;
    GUIStyle threeBtnStyle;
    GUIStyle threeBtnStyle2;


    GUIStyle jianTouStyle;
    GUIStyle lineStyle;
    GUIStyle tanChuStyle;
    GUIStyle addressBgStyle;
    GUIStyle updateYbjNameBgStyle;

    GUIStyle jiaBtnStyle;
    GUIStyle jianBtnStyle;
    GUIStyle shanBtnStyle;

    GUIStyle colorPickerWindowStyle;
    GUIStyle saveAnLiStyle;

    GUIStyle anLiTypeBgStyle;
    GUIStyle ybjNameStyle;

    GUIStyle gotoStyle;

    public bool isSuoDing;

    GUIStyle tkPicStyle;


    //判断是否解锁
    bool isActive;
    bool isShowUI;

    GUIStyle listCellStyle;
    GUIStyle listCellStyle2;
    GUIStyle waitStyle;
    GUIStyle waitStyle2;
    GUIStyle caoZuoStyle;
    GUIStyle rightStyle;
    GUIStyle rightStyle2;
    GUIStyle centerStyle;

    GUIStyle selectSJStyle;

    GUIStyle noBgStyle;

    GUIStyle connectStyle;

    GUIStyle addressStyle;
    GUIStyle addressStyle1;
    GUIStyle addressStyle2;
    GUIStyle addressStyle3;
    GUIStyle addressStyle4;
    GUIStyle detailStyle3;

    GUIStyle leftStyle;
    GUIStyle centerPageStyle;

    GUIStyle rightPageStyle;
    GUIStyle rightPageBlueStyle;

    GUIStyle backStyle;
    GUIStyle tietuBtnStyle;
    GUIStyle tietuBtnGroupStyle;

    GUIStyle selectAnLiTypeStyle;
    GUIStyle anliTypeBlueStyle;

    GUIStyle detailFontStyle;

    GUIStyle showMenuStyle;

    GUIStyle lightSetStyle;
    GUIStyle colorChangeStyle;

    //定义家具菜单的三种风格样式
    Texture2D tableBgTexture;
    Texture2D rightArrowTexture;
    Texture2D downArrowTexture;
    Texture2D selectedBgTexture;

    Texture2D loginWindowBg;
    Texture2D scrollBarBg;
    /// <summary>
    /// This is null until an array is built. A GUI call that takes a GUIContent array needs it to
    /// be allocated first.
    /// </summary>
    GUIContent[] contentList;

    //定义产品详图
    Texture2D jiaJuPic;
    //保存老家具的id
    int oldJiaJuId;
    //定义产品细节查看图标


    Texture2D detailPic;


    //定义注册窗口的位置和开关
    Rect windowRect;
    /// <summary>
    /// Each window Rect is kept in a field so that position changes returned by GUI.Window persist
    /// across frames. Each Rect starts as a zero-size Rect at (0,0) until assigned. None of the
    /// private show flags has an initializer, so every one starts false and its window starts
    /// hidden.
    /// </summary>
    bool WindowSwitch;

    //地址导航窗口
    Rect addressWindowRect;
    bool showAddressWindow;

    //更新硬笔详名称的窗口
    Rect updateYbjNameWindow;
    bool showUpdateYbjNameWindow;

    //异常窗口的开关
    Rect exceptionWindowRect;
    bool exceptionWindowSwitch;

    //硬笔详窗口的位置和开关
    Rect ybjWindow;
    bool showYbjWindow;
    bool showCzWindow1;
    bool showCzWindow2;
    bool showCzWindow3;

    //产品详情窗口
    Rect productDetailWindow;
    bool showDetailWindow;

    //定义客户上传的开关
    bool showUploadWindow;
    //定义客户推荐的开关
    bool showRecommendWindow;
    //定义用户输入户型图的开关
    Rect ybjNameWindow;
    bool showYbjNameWindow;
    bool showProvinceWindow;
    bool showCityWindow;

    //注册窗口
    Rect registWindow;
    bool showRegistWindow;
    //登录窗口
    Rect loginWindow;
    bool showLoginWindow;
    //保存客户案例窗口
    Rect saveCustomerAnLiWindow;
    bool showSaveCustomerAnLiWindow;
    //保存案例窗口
    Rect saveAnLiWindow;
    bool showSaveAnLiWindow;
    //选择案例类型窗口
    Rect selectAnLiTypeWindow;
    bool showSelectAnLiTypeWindow;
    //更新数据窗口
    Rect updateDataWindow;
    bool showUpdateDataWindow;
    //户型名称窗口
    Rect hxNameWindow;
    bool showHxNameWindow;
    //户型窗口
    Rect hxWindow;
    bool showHxWindow;
    bool showJhWindow;
    //替换家具窗口
    Rect tkJiaJuWindow;
    /// <summary>
    /// Unlike the neighbouring flags, this one is public, so other classes and the Inspector can
    /// read or set it.
    /// </summary>
    public bool showTkJiaJuWindow;
    //购物车窗口
    Rect buyCarWindow;
    bool showBuyCarWindow;
    bool showCompanyListWindow;
    //帮助窗口
    bool showHelpWindow;
    bool show3dHelpWindow;
    bool showDrawHelpWindow;
    bool showMyHelpWindow;
    //等待窗口
    bool showWaitWindow;
    bool showWaitUpdateWindow;

    Texture2D btnBg;
    Texture2D textBg;
    GUIStyle typeLabelStyle;
    GUIStyle typeBtnStyle;
    Vector2 scrollPosition3;
    Vector2 scrollPositionList;
    GUIStyle jianTouStyleRight;
    GUIStyle jianTouStyleDown;
    GUIStyle ybjStyle;
    GUIStyle helpTitleStyle;
    GUIStyle tkBtnStyle;
    Texture2D closeTexture2D;
    int ybj_menu_id;
    GameObject currentFxHxObj;
    float currentTextureLength;
    float currentTextureWidth;
    /// <summary>
    /// This is public like showTkJiaJuWindow, so it can be toggled from outside this class.
    /// </summary>
    public bool showModalWindow;

    //颜色选择窗口
    Rect colorPickerWindow;
    public bool showColorPickerWindow;

    /// <summary>
    /// The value is a const, so it is fixed when the code is compiled. It ends with a slash, so a
    /// relative path appended to it should not start with one.
    /// </summary>
    private const string serverUrl = "http://203.0.113.66:8080/Company/";

    Texture2D tkPic;
    Vector3 oldModalPosition;
    Quaternion oldModalRotation;

    GUIStyle buyPicStyle;
    GUIStyle buyLableStyle;
    GUIStyle buyBtnStyle;
    GUIStyle shitidianBtnStyle;
    GUIStyle buyBlueStyle;
    GUIStyle closeStyle;
    GUIStyle leftBlueStyle;
    GUIStyle logoStyle;
    GUIStyle jhStyle;
    GUIStyle glStyle;
    GUIStyle topStyle;
    GUIStyle shejianliStyle;
    GUIStyle gudinghuxingStyle;
    GUIStyle zijianhuxingStyle;
    GUIStyle xuangouStyle;
    GUIStyle arStyle;
    GUIStyle toolTextureStyle;
    GUIStyle drawTextureStyle;
    GUIStyle moveTextureStyle;
    GUIStyle delTextureStyle;
    GUIStyle delAllTextureStyle;
    GUIStyle priceLableStyle;
    GUIStyle numLableStyle;
    GUIStyle newSaveStyle1;
    GUIStyle newSaveStyle2;
    GUIStyle new2dStyle;
    GUIStyle new3dStyle;
    GUIStyle newMyStyle;
    GUIStyle delModelStyle;
    GUIStyle helpStyle;
    GUIStyle uploadStyle;
    GUIStyle newLeftArrStyle;
    GUIStyle newRightArrStyle;
    GUIStyle new2dHelpStyle;
    GUIStyle new3dHelpStyle;
    GUIStyle newMyHelpStyle;
    GUIStyle new2dBgStyle;
    GUIStyle new3dBgStyle;
    GUIStyle newMyBgStyle;
    GUIStyle ybjBgStyle;
    GUIStyle banQuanStyle;
    GUIStyle hxBgStyle;
    GUIStyle toolTipStyle1;
    GUIStyle toolTipStyle2;
    GUIStyle detailStyle;
    GUIStyle carBgStyle;
    GUIStyle tkBgStyle;
    GUIStyle provinceBgStyle;
    GUIStyle cityBgStyle;
    GUIStyle pageLeftStyle;
    GUIStyle pageRightStyle;
    GUIStyle shanChuStyle;
    GUIStyle xiuGaiStyle;
    GUIStyle carStyle;
    GUIStyle shanChuLineStyle;
    GUIStyle dianDengStyle;
    GUIStyle sheDengStyle;
    GUIStyle centerYbjCellStyle;
    GUIStyle childerTieTuCellStyle;
    GUIStyle companyPicCellStyle;

    Texture2D defaultGifTexture;
    Texture2D saveAnliTexture;
    Texture2D selectSjBg;

    /// <summary>
    /// Public constants are read as DrawLine76.ArSence, DrawLine76.banquan or DrawLine76.gongsi
    /// without an instance. ArSence holds the same text as its own name.
    /// </summary>
    public const string ArSence = "ArSence";
    public const string banquan = "CopyRight 版权所有";
    public const string gongsi = "版权所有:Contoso Ltd.";

    /// <summary>
    /// This is null until assigned, so concatenating to it works but calling a method on it does
    /// not.
    /// </summary>
    string log;

    //灯光和家具属性面板的开关
    bool showDengGuang;
    bool showJiaJuShuXing;

    /// <summary>
    /// Each Color field starts at (0,0,0,0), which is transparent black, until assigned.
    /// ambientLightIntensity starts at 0.
    /// </summary>
    GameObject MyPicker;
    float ambientLightIntensity;
    Color initAmbientColor;
    Color currentLightColor;
    Color defaultLightColor;
    GameObject currentSelectLight;

    /// <summary>
    /// This is public and serialized, so its starting value can come from the scene instead of the
    /// default false.
    /// </summary>
    public bool jiaJuReceiveFlag;

    GUIStyle registInputStyle;
    GUIStyle typeInputStyle;
    GUIStyle shengFenStyle;
    Texture2D registInputBg;

    /// <summary>
    /// These three materials are public references that are expected to be assigned in the
    /// Inspector. They stay null if left empty.
    /// </summary>
    public Material insideMat;
    public Material outsidemat;
    public Material TopMat;

	/// <summary>
	/// This holds Inspector references to a camera script and a popup object. Each stays null until
	/// it is assigned.
	/// </summary>
	public switchCamera switchCameraScript;
	public GameObject clearAllWallsPopup;

    //家具替换
    public GameObject textBgPrefab;

    /// <summary>
    /// lastCreatedSphere belongs to each instance. lastSelectedSphere is static, so all DrawLine76
    /// instances share it, Unity does not serialize it, and it keeps its value until reassigned,
    /// even after the object it points to is destroyed.
    /// </summary>
    Pillar_New lastCreatedSphere;
    public static Pillar_New lastSelectedSphere;

    /// <summary>
    /// The thickness input is paired with an inch dropdown. Height has separate imperial and metric
    /// input fields plus its own inch dropdown.
    /// </summary>
    public InputField thicknessField;
    public Dropdown thicknessInchDropDown;

    public InputField heightFieldImperial;
    public InputField heightFieldMetric;

    public Dropdown heightInchDropDown;

    /// <summary>
    /// These colors and materials are serialized public fields. The colors start at (0,0,0,0)
    /// unless set in the Inspector.
    /// </summary>
    public Color selvitoOrangeColor;
    public Color buildBlackColor;
    public Color wall3DColor;
    public Material PillarOrangeMat;

    public Material wallBlackMat;

    public Material MaterialBase;

    /// <summary>
    /// This is private and unserialized, so it stays null until code assigns it. The same holds for
    /// selectedWallpanelScript below.
    /// </summary>
    productInfopannel productInfoPanelScript;

    // default width of all walls

    public static float wallThicknessImperial = .5f, WallThicknesMetric = .1356f;

    /// <summary>
    /// This is public, so the Inspector can supply a reference. settingsScript below works the same
    /// way.
    /// </summary>
    public createDragetitems createdragItemsScript;
    public SettingsMenu settingsScript;
    selectedWallPannel selectedWallpanelScript;

    /// <summary>
    /// createdLastWall is null until assigned. ifSnapReleased starts false.
    /// </summary>
    Wall_New createdLastWall;
    bool ifSnapReleased = false;

    /// <summary>
    /// Separate X and Z positions are kept, so each axis is tracked on its own.
    /// </summary>
    Vector3 theOtherposX;
    Vector3 theOtherpoZ;
    Vector3 matchedposX;
    Vector3 matchedposZ;

    /// <summary>
    /// Each axis keeps its own distance. Both start at 1000 rather than the default 0.
    /// </summary>
    float lastDistanceX = 1000;
    float lastDistanceZ = 1000;

    /// <summary>
    /// toPause is set to false explicitly. switchWalk has no initializer and also starts false.
    /// </summary>
    bool toPause = false;
    bool switchWalk;



    /// <summary>
    /// These are a second pair of dropdowns, separate from thicknessInchDropDown and
    /// heightInchDropDown above. Each needs its own Inspector reference.
    /// </summary>
    public Dropdown expandedThicknessInchDropdown;
    public Dropdown expandedHeightInchDropdown;

    /// <summary>
    /// Both lists are created at declaration, so they are never null when the component starts,
    /// though a serialized value can replace them. Their element types are nested in SaveXML.
    /// </summary>
    public List<SaveXML.SaveFloorNewLocal> savedFloorList = new List<SaveXML.SaveFloorNewLocal>();
    public List<SaveXML.SaveCeilingNewLocal> savedCeilingList = new List<SaveXML.SaveCeilingNewLocal>();
    /// <summary>
    /// Unlike the other counters, this one starts at 1 instead of 0.
    /// </summary>
    int roomCount = 1;
	/// <summary>
	/// These are public references to an outline system, a gizmo script and a prefab. Each stays
	/// null unless assigned.
	/// </summary>
	public OutlineSystem outlineSystemObj;
    public rotateGizmoOfff rotatGizmoOffScript;
    public GameObject pillarPosPrefab;
	/// <summary>
	/// This is private with no initializer, so it starts false.
	/// </summary>
	bool ifmaterialChangable;

	/// <summary>
	/// The field is public, so Unity still serializes it, but [HideInInspector] keeps it out of the
	/// Inspector view. Any saved value remains with the scene or prefab.
	/// </summary>
	[HideInInspector] public GameObject floorSkyboxBase;
    
}
