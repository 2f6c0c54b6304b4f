/// <summary>
/// Shows a small popup with three labels filled from a Shark.GuildMemberUnit and closes it when a
/// touch lands outside its first child. Awake binds the labels from the attribute list and Init
/// fills them. UpdatePosition shifts the popup sideways and clamps it vertically, and Update polls
/// touches each frame to decide on closing.
/// </summary>
public class GuildCretorTip : ComponentBase {
    private UILabel _GuildName;
    private UILabel _PopEquipmentName;
    private UILabel _PopEquipmentLevel;
    public override void Awake() {
        InitInspector();
    }
    private void InitInspector() {
        AttributeList b = GetAttrList();
        _ = b.m_lstGameObj;
        System.Collections.Generic.List<UILabel> a = b.m_lstLabel;
        _ = b.m_lstSprite;
        _ = b.m_lstTexture;
        _ = b.m_lstUIButton;
        _GuildName = a[0];
        _PopEquipmentName = a[1];
        _PopEquipmentLevel = a[2];
    }
    /// <summary>
    /// Fills name, creator and chief id; the id is shown in uppercase hex, so 255 appears as "FF".
    /// A null guildMember throws.
    /// </summary>
    public void Init(Shark.GuildMemberUnit guildMember) {
        _GuildName.text = guildMember.GuildName;
        _PopEquipmentName.text = guildMember.CreatorName;
        _PopEquipmentLevel.text = string.Format("{0:X}", (object)guildMember.GuildChiefGuidId);
    }
    public override void Update() {
        CheckToClose();
    }
    /// <summary>
    /// Each touch is raycast through the UI camera. Every touch before the first one that hits the
    /// popup's first child calls ClosePopEquipUI, and a hit ends the scan.
    /// </summary>
    public void CheckToClose() {
        if (UnityEngine.Input.touchCount > 0) {
            bool a = true;
            for (int b = 0; b < UnityEngine.Input.touchCount; b++) {
                UnityEngine.Touch g = UnityEngine.Input.GetTouch(b);
                foreach (UnityEngine.RaycastHit m in UnityEngine.Physics.RaycastAll(UICamera.mainCamera.ScreenPointToRay((UnityEngine.Vector3)g.position))) {
                    if ((UnityEngine.Object)((UnityEngine.Component)m.collider).gameObject == (UnityEngine.Object)((UnityEngine.Component)rootTransform.GetChild(0)).gameObject) {
                        a = false;
                        break;
                    }
                }
                if (!a) {
                    break;
                }
                if (a) {
                    ClosePopEquipUI();
                }
            }
        }
    }
    public void ClosePopEquipUI() {
        UIManager.CloseUI(156, true, false, null, new object[0]);
    }
    /// <summary>
    /// Shifts x by half the background width toward the chosen side; for example width 200 moves it
    /// 100. y is raised to at least height minus half of manualHeight, halved as an integer: with
    /// 720, half is 360, and y -300 with height 150 becomes -210.
    /// </summary>
    public void UpdatePosition(bool nIsRight) {
        UnityEngine.Vector3 a = rootTransform.localPosition;
        float b = ((UIWidget)((UnityEngine.Component)rootTransform.GetChild(0)).GetComponent<UISprite>()).width;
        float g = ((UIWidget)((UnityEngine.Component)rootTransform.GetChild(0)).GetComponent<UISprite>()).height;
        if (nIsRight) {
            a.x += b / 2f;
        } else {
            a.x -= b / 2f;
        }
        UIRoot n = UIRoot.list[0];
        if ((UnityEngine.Object)n == (UnityEngine.Object)null) {
            UnityEngine.Debug.LogError((object)"UIRoot is null !");
        }
        float i = n.manualHeight / 2;
        if (a.y + i < g) {
            a.y = g - i;
        }
        rootTransform.localPosition = a;
    }
}
