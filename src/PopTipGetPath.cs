/*
 * Fills a scrolling grid with acquisition-path entries for an item, places the panel beside a
 * given point, and closes it from a button or from a touch that lands outside its body. Awake
 * reads the scene references from the attribute list, so Init or Init_New must run after it. Each
 * of those looks up a Tab_GetPathInfo row, removes -1 ids, clears the grid, and clones the
 * template once per valid path, passing each clone a Tab_GetPathBase row through GetPathItem.
 * UpdatePosition and CheckToClose both treat the root's first child as the panel body.
 */
using UnityEngine;
using Shark;
using System.Collections.Generic;

public class PopTipGetPath : ComponentBase {

        private UIScrollView m_PathScrollView;
        private UIGrid m_PathGrid;
        private GameObject m_GetPathItemObj;

        private GameObject m_Row1Bg;
        private GameObject m_Row2Bg;
	    
        /// <summary>
        /// The attribute list is read by fixed index: objects 0 to 4 are the scroll view, the grid,
        /// the entry template and the two row backgrounds, and button 0 closes the UI.
        /// </summary>
        private void InitInspector()
        {
             AttributeList attrList = GetAttrList();
            List<GameObject> lstGameObj = attrList.m_lstGameObj;
            List<UIButton> lstUIButton = attrList.m_lstUIButton;
            m_PathScrollView = lstGameObj[0].GetComponent<UIScrollView>();
            m_PathGrid = lstGameObj[1].GetComponent<UIGrid>();
            m_GetPathItemObj = lstGameObj[2];

            m_Row1Bg = lstGameObj[3];
            m_Row2Bg = lstGameObj[4];
            lstUIButton[0].onClick.Add(new EventDelegate(ClosePopGetPathUI));
        }

        public override void Awake()
        {
            InitInspector();
        }

        public override void Update()
        {
        }

        /// <summary>
        /// pos and bIsRight are not used here; placement is done separately by UpdatePosition.
        /// </summary>
        public void Init(int nId, int nItemid,Vector3 pos,bool bIsRight)
        {
            Tab_GetPathInfo m_DataInfo = DataInstance<Tab_GetPathInfo>.Instance.GetDataById(nId);
            if (m_DataInfo == null)
            {
                return;
            }

            List<int> listPathId = GetPathIdList(m_DataInfo.GetPathInfoIDList);
            // When no valid ids remain, the grid keeps its earlier children and is not
            // repositioned.
            if (listPathId.Count > 0)
            {
                NGUITools.DestroyChildren(m_PathGrid.transform);
                for(int i=0;i<listPathId.Count;++i)
                {
                    Tab_GetPathBase data = DataInstance<Tab_GetPathBase>.Instance.GetDataById(listPathId[i]);
                    // A missing path row returns at once, leaving the entries already added in
                    // place and skipping Reposition and ResetPosition.
                    if (data == null)
                    {
                        return;
                    }

                    GameObject newObj = NGUITools.AddChild(m_PathGrid.gameObject, m_GetPathItemObj);

                    GetPathItem item = CheckAndAddComp<GetPathItem>(newObj);
                    // i is the entry's index among the valid ids, not its index in the raw table
                    // list.
                    item.InitItem(data,nItemid,i);  
                }
                m_PathGrid.Reposition();
                m_PathScrollView.ResetPosition();
            }
        }

        /// <summary>
        /// Builds the grid the same way as Init but also sets the row backgrounds; nIitemId is -1
        /// when no item is given.
        /// </summary>
        public void Init_New(int nId,int nIitemId = -1)
        {
            Tab_GetPathInfo m_DataInfo = DataInstance<Tab_GetPathInfo>.Instance.GetDataById(nId);
            if (m_DataInfo == null)
            {
                return;
            }

            List<int> listPathId = GetPathIdList(m_DataInfo.GetPathInfoIDList);
            if (listPathId.Count > 0)
            {
                NGUITools.DestroyChildren(m_PathGrid.transform);
                for(int i=0;i<listPathId.Count;++i)
                {
                    Tab_GetPathBase data = DataInstance<Tab_GetPathBase>.Instance.GetDataById(listPathId[i]);
                    if (data == null)
                    {
                        return;
                    }

                    GameObject newObj = NGUITools.AddChild(m_PathGrid.gameObject, m_GetPathItemObj);

                    GetPathItem item = CheckAndAddComp<GetPathItem>(newObj);
                    item.InitItem(data,nIitemId,i);  
                }
                m_PathGrid.Reposition();
                m_PathScrollView.ResetPosition();
            }
            // Four or more entries show both row backgrounds; otherwise only row 1 is switched on,
            // and row 2 is left in whatever state it already had.
            if (m_PathGrid.transform.childCount > 3)
            {
                m_Row1Bg.SetActive(true);
                m_Row2Bg.SetActive(true);
            }
            else
            {
                m_Row1Bg.SetActive(true);
            }
               
        }
        
        /// <summary>
        /// Shifts x by half the body sprite's width towards the chosen side, then raises y so the
        /// body fits above the bottom edge. With manualHeight 720 (half 360), height 200 and pos.y
        /// -300, -300 + 360 = 60 is below 200, so y becomes 200 - 360 = -160.
        /// </summary>
        public void UpdatePosition(Vector3 pos,bool bIsRight)
        {
            float width = rootObj.transform.GetChild(0).GetComponent<UISprite>().width;
            float height = rootObj.transform.GetChild(0).GetComponent<UISprite>().height;
            if(bIsRight)
            {
                pos.x += width / 2;
            }
            else
            {
                pos.x -= width / 2;
            }

            UIRoot uiRoot = UIRoot.list[0];
            if(uiRoot == null)
            {
                Debug.LogError("UIRoot is null !");
            }

            float halfRootHeight = uiRoot.manualHeight / 2;
            if (pos.y + halfRootHeight < height)
            {
                pos.y = height - halfRootHeight;
            }

            rootObj.transform.localPosition = pos;
        }

        /// <summary>
        /// Keeps order and drops every -1 entry, so {5, -1, 7} gives {5, 7}.
        /// </summary>
        List<int> GetPathIdList(List<int> vDataList)
        {
            List<int> vIDList = new List<int>();

            for (int i = 0; i < vDataList.Count; i++)
            {
                if (vDataList[i] != -1)
                {
                    vIDList.Add(vDataList[i]);
                }
            }

            return vIDList;
        }

        /// <summary>
        /// 检测遮罩，如果点击遮罩则关闭界面
        /// </summary>
        public void CheckToClose()
        {
            // Closes only when no active touch's ray hits the body's collider; with no touches it
            // does nothing.
            if(Input.touchCount > 0)
            {
                bool bMeetClose = true;
                for(int i=0;i<Input.touchCount;++i)
                {
                    Touch touch = Input.GetTouch(i);
                    //射线检测点击的GameObject
                    Ray ray = UICamera.mainCamera.ScreenPointToRay((Vector3)(touch.position));
                    RaycastHit[] hitLst = Physics.RaycastAll(ray);

	                foreach (var item in hitLst) 
	                {
                        if (item.collider.gameObject == rootObj.transform.GetChild(0).gameObject)
                        {
                            bMeetClose = false;
                            break;
                        }
	                }

                    if(!bMeetClose)
                    {
                        break;
                    }
                }

                if (bMeetClose)
                {
                    ClosePopGetPathUI();
                }
            }
        }

        /// <summary>
        /// Plays a sound effect, then closes the GetPath UI through UIManager.
        /// </summary>
        public void ClosePopGetPathUI()
        {
            GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
            UIManager.CloseUI(EUI.GetPath);
        }
}
