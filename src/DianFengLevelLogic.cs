/*
 * Shows a level number on a label. Levels above 370 are shown as the amount past 370, with an
 * extra sprite turned on and the label moved right. SetLevel calls Awake itself, so the node
 * lookups are done again before each use.
 */
using UnityEngine;

public class DianFengLevelLogic : ComponentBase
{
    public GameObject DianFengSp;
    public UILabel LevelLabel;  //等级
    float OffsetX = 22f;

    public override void Awake()
    {
        DianFengSp = rootTransform.Find("DianFengSp").gameObject;
        LevelLabel = rootTransform.Find("Level").GetComponent<UILabel>();
        OffsetX = 22f;
    }

    public override void Dispose()
    {
        DianFengSp = null;
        LevelLabel = null;
    }

    public void SetLevel(int nLevel, bool bShowStr = true, int nSize = 18, string strColor = null)
    {
        Awake();

        Vector3 vec3OldPos = LevelLabel.transform.localPosition;
        vec3OldPos.x = 0;
        DianFengSp.SetActive(false);

        // For example, 375 shows as 5 with the sprite on and the label at x 22. A level of exactly
        // 370 shows as 370 with the sprite off and the label at x 0.
        if (nLevel > 370)
        {
            nLevel = nLevel - 370;

            DianFengSp.SetActive(true);
            vec3OldPos.x = OffsetX;
        }
        LevelLabel.transform.localPosition = vec3OldPos;
        LevelLabel.fontSize = nSize;

        UIManager.SetLabel(LevelLabel, nLevel + (bShowStr ? StrDictionary.GetClientDictionaryString("#{1669144}") : ""));

        if (!string.IsNullOrEmpty(strColor))
        {
            LevelLabel.color = UIManager.Instance().getColorByString(strColor);
        }
    }
}
