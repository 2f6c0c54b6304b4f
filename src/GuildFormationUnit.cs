/// <summary>
/// Displays one formation entry: name, icon, a level or unlock-requirement label, selection
/// backgrounds and an alert marker. Awake binds the widgets from the attribute list.
/// SetFormationList then stores the level and index, reads the matching Tab_GuildFormationTypeNew
/// row and fills the widgets from it. The other setters let the owning list toggle selection and
/// alert state directly.
/// </summary>
public class GuildFormationUnit : ComponentBase {
    private UILabel m_NameLabel;
    private UILabel m_LevelLabel;
    private UISprite m_IconSprite;
    private UnityEngine.GameObject m_selectedBg;
    private UnityEngine.GameObject m_unSelectedBg;
    private UnityEngine.GameObject m_Alert;
    public int FormationIndex {
        get;
        set;
    }
    public int FormationLevel {
        get;
        set;
    }
    public override void Awake() {
        InitInspector();
    }
    private void InitInspector() {
        AttributeList i = GetAttrList();
        System.Collections.Generic.List<UnityEngine.GameObject> a = i.m_lstGameObj;
        System.Collections.Generic.List<UILabel> b = i.m_lstLabel;
        System.Collections.Generic.List<UISprite> g = i.m_lstSprite;
        _ = i.m_lstTexture;
        _ = i.m_lstUIButton;
        m_NameLabel = b[0];
        m_LevelLabel = b[1];
        m_IconSprite = g[0];
        m_selectedBg = a[0];
        m_unSelectedBg = a[1];
        m_Alert = a[2];
    }
    /// <summary>
    /// Selected and unselected backgrounds are separate objects, so callers set both when switching
    /// states.
    /// </summary>
    public void SetSelect(bool bState) {
        m_selectedBg.SetActive(bState);
    }
    public void SetUnSelect(bool bState) {
        m_unSelectedBg.SetActive(bState);
    }
    public void SetLevelLabel(string nContent, UnityEngine.Color nColor) {
        m_LevelLabel.text = nContent;
        ((UIWidget)m_LevelLabel).color = nColor;
    }
    public void SetAlert(bool bState) {
        m_Alert.SetActive(bState);
    }
    /// <summary>
    /// Reads activeSelf, so it reports the marker's own flag even while a parent is inactive.
    /// </summary>
    public bool GetAlertState() {
        return m_Alert.activeSelf;
    }
    /// <summary>
    /// The row id is index * 1000; for example index 3 reads row 3000. When the row is missing,
    /// only a log is written: FormationIndex and FormationLevel are already updated, but the
    /// widgets keep their old content. If the main player's level is below the row's LevelLimit,
    /// the label shows the required level in the locked color. Otherwise it shows the label text
    /// plus FormationLevel.
    /// </summary>
    public void SetFormationList(int level, int index) {
        FormationIndex = index;
        FormationLevel = level;
        Shark.Tab_GuildFormationTypeNew a = Shark.DataInstance<Shark.Tab_GuildFormationTypeNew>.Instance.GetDataById(index * 1000);
        if ((object)a != null) {
            m_NameLabel.text = a.Name;
            m_IconSprite.spriteName = a.Icon;
            if (Singleton<ObjManager>.Instance.MainPlayer.BaseAttr.Level < a.LevelLimit) {
                m_LevelLabel.text = ixlavo.hotfix.Utils.GetLvlString(a.LevelLimit, true) + StrDictionary.GetClientDictionaryString("#{1663085}", new object[0]);
                ((UIWidget)m_LevelLabel).color = ixlavo.hotfix.Utils.GetColorByString("C51C3C");
            } else {
                m_LevelLabel.text = StrDictionary.GetClientDictionaryString("#{1663086}", new object[0]) + " " + FormationLevel;
                ((UIWidget)m_LevelLabel).color = ixlavo.hotfix.Utils.GetColorByString("1851A6");
            }
            m_Alert.SetActive(GuildFormationUpgradeUI.CheckGuildFormationAlertByIndex(level, index));
            return;
        }
        NGUIDebug.Log("表Tab_GuildFormationTypeNew中的ID为" + (index * 1000) + "的字段缺失");
    }
}
