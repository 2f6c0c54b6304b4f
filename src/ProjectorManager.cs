/*
 * Produces the main player's real-time shadow: a child camera renders selected layers
 * orthographically into a render texture, and a projector on this object casts that texture
 * through its material. ResetProjectorConfig does the full setup from the shadow-level table and
 * the current scene's angles, and it runs again whenever Level is assigned. ShowShadow shows
 * nothing until a reset has passed all its checks. After that, LateUpdate keeps the rig a fixed
 * distance back from the player along its view direction, and Update binds the texture to the
 * material again each frame. DeleteShadow releases the texture and the target, returning to the
 * unset state.
 */
using UnityEngine;
using Shark;
using Games.LogicObj;

public class ProjectorManager : ComponentBase
{
    //主角阴影的Camera
    public Camera m_Camera;
    //主角阴影的Projector
    public Projector m_Projector;
    //主角阴影 RenderTexture
    private RenderTexture m_Texture;
    /// <summary>
    /// Taken from the projector on the first successful reset and reused after that, including
    /// after DeleteShadow.
    /// </summary>
    private Material m_Material;

    //摄像机的移动参数
    //阴影旋转的时候需要跟随画面旋转
    //所以需要知道摄像机的旋转角度及参数
    private float m_RotateX = 60;
    /// <summary>
    /// Stays 0 until a scene table entry supplies a yaw.
    /// </summary>
    private float m_RotateY;
    private float m_Distance = 20f;

    //高度补偿
    private float m_OffSetY = 1.5f;
    
    //阴影颜色
    private Color m_ShadowColor = Color.black;
    
    //阴影透明度
    private float m_Alpha = 1f;
    
    //阴影判定
    private bool bInited = true;

    //对玩家的锁定
    private GameObject m_Target;

    /// <summary>
    /// Points from the target back toward the rig, opposite the rig's forward; it is recomputed
    /// whenever the rotation is applied.
    /// </summary>
    private Vector3 m_Direction = Vector3.forward;

    //坐骑大小
    float m_RideSize = 10;

    //正常大小
    float m_NormalSize = 3;

    private int m_Level;
    /// <summary>
    /// Every assignment, even of the same value, runs the whole reset again, which reallocates the
    /// render texture.
    /// </summary>
    public int Level
    {
        get { return m_Level; }
        set
        {
            m_Level = value;
            ResetProjectorConfig();
            
        }
    }

    //实例
    public static ProjectorManager Instance;

    public ProjectorManager()
    {
    }
    
    //主角信息
    Obj_MainPlayer vMainPlayer
    {
        get { return ObjManager.Instance.MainPlayer; }
    }

    public override void Awake()
    {
        // Static reference for other code; a later Awake on another instance replaces it.
        Instance = this;

        //获取组件，绑定到对应字段
        m_Camera = rootTransform.Find("Camera").GetComponent<Camera>();
        m_Projector = rootTransform.GetComponent<Projector>();
        //加载时不摧毁
        UnityEngine.Object.DontDestroyOnLoad(rootObj);

        HideShadow();

        // Awake leaves the manager unset. The next line writes m_Level directly, bypassing the
        // Level setter, so no reset runs here and the shadow stays hidden until Level is assigned
        // or ResetProjectorConfig is called.
        bInited = false;

        m_RotateX = 60;
        
        m_Distance = 20;

        //渲染技术标记获取
        m_Level = PlayerPreferenceData.SettingShadow;        

        // Applies the stored angles now, so m_Direction is valid before LateUpdate first places
        // the rig.
        OnEnable();
    }

    //OnEnable
    public void OnEnable()
    {
        //旋转
        rootObj.transform.rotation = Quaternion.Euler(m_RotateX, m_RotateY, 0);

        //方向为朝向的反方向
        m_Direction = -rootObj.transform.forward.normalized;
    }

    //LateUpdate
    public void LateUpdate()
    {
        //没有绑定目标
        if (m_Target == null)
        {
            return;
        }
        //自身丢失
        if (rootObj == null)
        {
            return;
        }

        //位置为玩家位置增加补偿位置
        Vector3 pos = m_Target.transform.position + new Vector3(0, m_OffSetY, 0);
        //root物体的位置调整为pos位置上方distance的位置
        rootObj.transform.position = pos + m_Direction * m_Distance;
    }

    //Update
    public override void Update()
    {
        // m_Target is set only in ResetProjectorConfig, just before m_Material is filled in the
        // same pass. A non-null target therefore means the material exists.
        if (m_Target == null)
        {
            return;
        }

        //将主材料的阴影贴图设定为阴影贴图
        m_Material.SetTexture("_ShadowTex", m_Texture);

        return;
    }

    //重置阴影
    public void ResetProjectorConfig()
    {
        // The shadow is hidden first, so any early return below leaves it hidden while bInited
        // keeps its earlier value.
        int nLevel = m_Level;

        //隐藏阴影
        HideShadow();

        //Tab_RealTimeShadowConfig这里保存的是渲染技术等级
        Tab_RealTimeShadowConfig tabData = DataInstance<Tab_RealTimeShadowConfig>.Instance.GetDataById(nLevel);
        //没有对应数据的话，停止改变阴影
        if (tabData == null)
        {
            return;
        }
        if (m_Camera == null)
        {
            Debug.LogError("Projector Camera is Null !");
            return;
        }
        if (m_Projector == null)
        {
            Debug.LogError("Projector is Null !");
            return;
        }
        if (m_Projector.material == null)
        {
            Debug.LogError("Projector Material is Null !");
            return;
        }
        if (vMainPlayer == null)
        {
            Debug.LogError("Main Player is Null !");
            return;
        }

        //初始化判定
        bInited = true;

        //根据渲染技术不同，调整相机的渲染条件
        if (nLevel == 1)
        {
            //单位
            m_Camera.cullingMask = BitOperator.SetBitFlag(0, LayerMask.NameToLayer("MainPlayer"));
        }
        else if (nLevel == 2)
        {
            // Level 1 renders only the MainPlayer layer into the shadow, and level 2 adds LogicObj
            // and Npc. Any other level found in the table keeps the camera's previous culling
            // mask.
            int flag = 0;
            //单位
            flag = BitOperator.SetBitFlag(flag, LayerMask.NameToLayer("MainPlayer"));
            //实体
            flag = BitOperator.SetBitFlag(flag, LayerMask.NameToLayer("LogicObj"));
            //Npc
            flag = BitOperator.SetBitFlag(flag, LayerMask.NameToLayer("Npc"));
            //广角阴影的camera渲染条件设置为对应
            m_Camera.cullingMask = flag;
        }

        //阴影颜色和透明
        m_ShadowColor = UIManager.Instance().getColorByString(tabData.ShadowColor);
        m_Alpha = tabData.Alpha;

        //阴影材质
        if (m_Texture != null)
        {
            // The texture is released and then recreated, so every reset allocates a fresh 512×512
            // ARGB32 texture with no depth buffer; clamp wrapping stops the projection from tiling
            // past its edges.
            m_Texture.Release();
            m_Texture = null;
        }

        //如果没有的话，设定为new一个

        if (m_Texture == null)
        {

            m_Texture = new RenderTexture(512, 512, 0, RenderTextureFormat.ARGB32);
            m_Texture.wrapMode = TextureWrapMode.Clamp;
            m_Texture.filterMode = FilterMode.Bilinear;
            m_Texture.anisoLevel = 0;
        }
        //默认角色     

        float fSize = m_NormalSize;

        //坐骑的话尺寸要切换大一点
        if (vMainPlayer.MountID > 0 || vMainPlayer.IsInTeamShip())
        {
            // Ride size 10 is used when the player is mounted or in a team ship, and normal size 3
            // otherwise; it is the orthographic half-height shared by camera and projector.
            fSize = m_RideSize;
        }
        //角色阴影摄像机渲染材料为角色阴影材料
        m_Camera.targetTexture = m_Texture;
        //角色阴影摄像机为平行投影
        m_Camera.orthographic = true;
        //平行投影的尺寸
        m_Camera.orthographicSize = fSize;

        //角色阴影的设定跟上述相同
        m_Projector.orthographic = true;
        // Camera and projector get the same size, so the area captured into the texture and the
        // area cast onto the scene match in extent.
        m_Projector.orthographicSize = fSize;

        //目标主角
        m_Target = vMainPlayer.rootObj;


        int nSceneID = GameManager.gameManager.RunningScene;

        //地图数据设置
        Tab_SceneClass tabScene = DataInstance<Tab_SceneClass>.Instance.GetDataById(nSceneID);
        // Without a scene entry, the angles from Awake or from the previous scene stay in use.
        if (tabScene != null)
        {
            m_RotateX = tabScene.ShadowRotateX;
            m_RotateY = tabScene.ShadowRotateY;
        }

        //角色阴影的旋转设置
        rootObj.transform.rotation = Quaternion.Euler(m_RotateX, m_RotateY, 0);

        //阴影移动方向相反
        m_Direction = -rootObj.transform.forward.normalized;

        // With pitch 60 and distance 20, -forward has height sin60 ≈ 0.866 and horizontal length
        // 0.5, so the rig sits about 17.3 above and 10 back from the point 1.5 above the target;
        // LateUpdate repeats this placement every frame.
        Vector3 pos = m_Target.transform.position + new Vector3(0, m_OffSetY, 0);

        //设置阴影的位置
        rootObj.transform.position = pos + m_Direction * m_Distance;

        //阴影材料的应用
        if (m_Material == null)
        {
            m_Material = m_Projector.material;
        }

        //传入到角色阴影的材料设置中
        Vector3 dir = (rootTransform.position - vMainPlayer.ObjTransform.position).normalized;
        // _Direction gets the normalised vector from the player to the rig, taken after the rig
        // was moved above.
        m_Material.SetTexture("_ShadowTex", m_Texture);
        m_Material.SetColor("_Color", m_ShadowColor);
        m_Material.SetFloat("_Alpha", m_Alpha);
        m_Material.SetVector("_Direction", dir);

        //显示
        ShowShadow();
    }

    //改变阴影的尺寸
    public void ChangeSize()
    {
        // Recomputes only the size, using the same mount rule as the reset, with no reallocation.
        // It uses camera, projector and main player without null checks, so a completed reset must
        // come first.
        float fSize = m_NormalSize;
        if (vMainPlayer.MountID > 0 || vMainPlayer.IsInTeamShip())
        {
            fSize = m_RideSize;
        }
        m_Camera.orthographicSize = fSize;
        m_Projector.orthographicSize = fSize;
    }

    //隐藏阴影
    public void HideShadow()
    {
        rootObj.SetActive(false);
    }

    //显示阴影
    public void ShowShadow()
    {
        //阴影未设置的情况下
        if (!bInited)
        {
            Debug.LogError("Need Reset Projector!");
            return;
        }
        // Showing also reapplies rotation and direction through OnEnable, so angles changed since
        // the last placement take effect.
        rootObj.SetActive(true);
        OnEnable();
    }

    //删除阴影
    public void DeleteShadow()
    {
        HideShadow();
        if (m_Texture != null)
        {
            m_Texture.Release();
            m_Texture = null;
        }
        // With no target, LateUpdate and Update do nothing until the next reset.
        m_Target = null;
        //阴影设未设置
        bInited = false;
    }
    
}
