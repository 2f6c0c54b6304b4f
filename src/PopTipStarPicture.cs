/*
 * Shows a star-map tooltip for the ID stored in PlayerDataPool.StarPictureIdToPop. Awake binds
 * widgets from the AttributeList, fills the name, description and required-card labels, sizes the
 * background to fit, and starts a pop animation. Each Update first checks for a closing touch,
 * then places the panel next to StarPictureBoxPos once, using the sizes Init set.
 */
using UnityEngine;
using Shark;

public class PopTipStarPicture : ComponentBase
{
    public UISprite m_bgSprite;
    public UISprite m_frameSprite;
    public UILabel m_nameLabel;

    public GameObject m_descriptionContaier;
    public UILabel m_descriptionNameLabel;

    public GameObject m_cardNeedContainer;
    public UIGrid m_cardContainer;
    private int m_starPictureId;

    /// <summary>
    /// False until UpdatePosition has run; LateUpdate checks it so positioning happens only once.
    /// </summary>
    public bool m_isUpdatedPosit;

    private void SetAttributes()
    {
        AttributeList attrList = this.rootObj.GetComponent<AttributeList>();
        // Slots are read by fixed index and must match the prefab's AttributeList order.
        m_bgSprite = attrList.m_lstGameObj[0].GetComponent<UISprite>();
        m_frameSprite = attrList.m_lstGameObj[1].GetComponent<UISprite>();
        m_nameLabel = attrList.m_lstGameObj[2].GetComponent<UILabel>();

        m_descriptionContaier = attrList.m_lstGameObj[3];
        m_descriptionNameLabel = attrList.m_lstGameObj[4].GetComponent<UILabel>();

        m_cardNeedContainer = attrList.m_lstGameObj[5];
        m_cardContainer = attrList.m_lstGameObj[6].GetComponent<UIGrid>();
    }

    public override void Update()
    {
        CheckToClose();
        LateUpdate();
    }

    public override void Awake()
    {
        m_isUpdatedPosit = false;
        SetAttributes();
        Init();
        UIAnimationUtil.AddPopUIAnimation(2, rootObj);
    }

    void LateUpdate()
    {
        if (!m_isUpdatedPosit)
        {
            this.UpdatePosition();
        }
    }

    private void Init()
    {
        m_starPictureId = GameManager.gameManager.PlayerDataPool.StarPictureIdToPop;

        Tab_StarmapBase tabData = DataInstance<Tab_StarmapBase>.Instance.GetDataById(m_starPictureId);
        if (tabData == null)
        {
            return;
        }

        m_nameLabel.text = tabData.Name;
        UIManager.Set3rdLevelUILabelColorByQuality(m_nameLabel, tabData.Quality);

        m_descriptionNameLabel.text = tabData.Tips;

        UILabel cardLabel;
        // Each required ID has a label named CardLabel_i. Indices at or past RequireNum are
        // hidden, and a listed card with no Tab_CardBase row leaves its label as it was.
        for (int i = 0; i < tabData.RequireIDList.Count; ++i)
        {
            cardLabel = m_cardContainer.transform.Find("CardLabel_" + i).GetComponent<UILabel>();
            if (i < tabData.RequireNum)
            {
                int needCardId = tabData.RequireIDList[i];
                Tab_CardBase tabCard = DataInstance<Tab_CardBase>.Instance.GetDataById(needCardId);
                if (tabCard != null)
                {
                    cardLabel.gameObject.SetActive(true);
                    cardLabel.text = tabCard.CardName;
                    UIManager.Set3rdLevelUILabelColorByQuality(cardLabel, tabCard.Quality);
                }
            }
            else
            {
                cardLabel.gameObject.SetActive(false);
            }
        }

        // The card block sits just below the description: its y is the description's y minus the
        // label height plus 15, so longer tips push it down.
        m_cardNeedContainer.transform.localPosition = new Vector3(m_cardNeedContainer.transform.localPosition.x, m_descriptionContaier.transform.localPosition.y - m_descriptionNameLabel.height + 15f,
                                                                    m_cardNeedContainer.transform.localPosition.z);
        // Rows of cards times cell height: RequireNum 5 with maxPerLine 2 gives ceil(2.5) = 3
        // rows, and with cellHeight 30 that is 90. The background then reaches the bottom of the
        // card block plus 82.
        float height =Mathf.CeilToInt(tabData.RequireNum * 1f / m_cardContainer.maxPerLine) * m_cardContainer.cellHeight;

        m_bgSprite.height = (int)Mathf.Abs(m_cardNeedContainer.transform.localPosition.y - height) + 82;
        m_frameSprite.height = m_bgSprite.height;
    }

    public void UpdatePosition()
    {
        Vector3 posit = GameManager.gameManager.PlayerDataPool.StarPictureBoxPos;
        float width = m_bgSprite.width;
        float height = m_bgSprite.height;
        // Moves the anchor right by half the width so the tip opens to the right of the box; the y
        // clamp keeps the bottom edge at or above -manualHeight / 2.
        posit.x += (width / 2f);

        UIRoot root = UIRoot.list[0];
        if (root == null)
        {
            Debug.LogError("UIRoot is null !");
        }
        float halfH = root.manualHeight / 2;
        if (posit.y + halfH < height)
        {
            posit.y = height - halfH;
        }

        rootTransform.localPosition = posit;

        m_isUpdatedPosit = true;
    }

    public void CheckToClose()
    {
        if (Input.touchCount > 0)
        {
            // Closes only if at least one touch began this frame and none of the new touches hits
            // the panel's first child; touches in other phases neither close the panel nor keep it
            // open.
            bool bClose = true;
            bool bBegan = false;
            for (int i = 0; i < Input.touchCount; ++i)
            {
                Touch touch = Input.GetTouch(i);
                if (touch.phase == TouchPhase.Began)
                {
                    bBegan = true;
                    RaycastHit[] results = Physics.RaycastAll(UICamera.mainCamera.ScreenPointToRay(touch.position));
                    foreach (var result in results)
                    {
                        if (result.collider.gameObject == this.rootTransform.GetChild(0).gameObject)
                        {
                            bClose = false;
                            break;
                        }
                    }
                }
                if (!bClose)
                {
                    break;
                }
            }
            if (bClose && bBegan)
            {
                ClosePopStarPictureUI();
            }
        }
    }

    public void ClosePopStarPictureUI()
    {
        UIManager.CloseUI(152);
    }

    /// <summary>
    /// Closes the same UI 152 as ClosePopStarPictureUI.
    /// </summary>
    void OnCloseFinish()
    {
        UIManager.CloseUI(152);
    }

    public override void Dispose()
    {

    }

}
