using UnityEngine;
using System;
using System.Runtime.InteropServices;

public class PhoneInfoLogic : ComponentBase
{
    public override void Awake()
    {
        mNetRefreshFrequency = 30.0f;
        AttributeList attrList = GetAttrList();
        m_PingLabel = attrList.m_lstLabel[0];
        m_NetLabel = attrList.m_lstLabel[1];
        m_BatterSlider = attrList.m_lstGameObj[0].GetComponent<UISlider>();
        m_Time = attrList.m_lstLabel[2];
        mBatteryStateIcon = attrList.m_lstGameObj[1];
        HandleOnEnable(rootObj.name);
        Start();
        CEventManager.Instance.RegisterEvent<string>(EEventType.EET_OnSwitchScene, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.EET_OnSwitchSceneEnd, HandleOnDisable);
    }

    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.EET_OnSwitchScene, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.EET_OnSwitchSceneEnd, HandleOnDisable);
    }

    void Start()
    {
        SetStartNet();
        CheckBatteryPower();
        CheckBatteryState();
    }

    void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.RegisterEvent<int>(EEventType.EET_OnPingInfoChange, UpdatePing);

    }

    void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.EET_OnPingInfoChange, UpdatePing);
    }

    void CheckBatteryPower()
    {
        if (BattertyPowerHaveChange())
        {
            UpdateBatterPower();
        }
    }

    void CheckBatteryState()
    {
        if (BatteryStateHaveChange())
        {
            UpdateBatteryState();
        }
    }


    public override void Update()
    {
        SetPing();
        SetNet();
        if (CheckRefreshTime(1, 1))
        {
            if (TimeHaveChange())
            {
                UpdateTime();
            }
        }
        if (GameManager.gameManager.IsUpdateBatteryStateNow || CheckRefreshTime(3, 2))
        {
            CheckBatteryPower();
        }
        if (GameManager.gameManager.IsUpdateBatteryStateNow || CheckRefreshTime(1, 3))
        {
            CheckBatteryState();
        }
        GameManager.gameManager.IsUpdateBatteryStateNow = false;
    }
    /*每时每分*/
    int nLastRefreshTime = 0;
    int nLastRefreshBatteryPower = 0;
    int nLastRefreshBatterState = 0;
    public bool CheckRefreshTime(int nTriggerTime, int type)
    {
        bool flag = false;
        int nHour = System.DateTime.Now.Hour;
        int nMinute = System.DateTime.Now.Minute;

        int nCurrentTime = nHour * 60 + nMinute;
        if (nTriggerTime == 0)
        {
            return flag;
        }

        if (nCurrentTime % nTriggerTime == 0)
        {
            if (type == 1)
            {
                if (nCurrentTime != nLastRefreshTime)
                {
                    nLastRefreshTime = nCurrentTime;
                    flag = true;
                }
            }
            if (type == 2)
            {
                if (nCurrentTime != nLastRefreshBatteryPower)
                {
                    nLastRefreshBatteryPower = nCurrentTime;
                    flag = true;
                }
            }
            if (type == 3)
            {
                
                if (nCurrentTime != nLastRefreshBatterState)
                {
                    nLastRefreshBatterState = nCurrentTime;
                    flag = true;
                }
            }

        }
        return flag;
    }

    void SetPing()
    {
        mPingRefreshFrequency -= Time.deltaTime;
        if (mPingRefreshFrequency < 0)
        {
            RefreshPing = true;
            mPingRefreshFrequency = 1.0f;
        }
    }

    void SetNet()
    {
        mNetRefreshFrequency -= Time.deltaTime;
        if (mNetRefreshFrequency < 0)
        {
            mNetRefreshFrequency = 30.0f;
            SetStartNet();
        }
    }

    void UpdatePing(int pingTime)
    {
        if (!RefreshPing)
        {
            return;
        }

        if (pingTime > PingLimit)
        {
            m_PingLabel.text = "";
            return;
        }

        m_PingLabel.text = "";
    }

    void SetStartNet()
    {
        RefreshNet = true;
        UpdateNet();
    }

    void UpdateNet()
    {
        if (!RefreshNet)
        {
            return;
        }

        if (netWorkType == Application.internetReachability)
        {
            return;
        }

        switch (Application.internetReachability)
        {
            case NetworkReachability.NotReachable:
                {
                    netWorkType = NetworkReachability.NotReachable;
                    m_NetLabel.text = "None";
                    break;
                }
            case NetworkReachability.ReachableViaLocalAreaNetwork:
                {
                    netWorkType = NetworkReachability.ReachableViaLocalAreaNetwork;
                    m_NetLabel.text = "Wifi";
                    break;
                }
            case NetworkReachability.ReachableViaCarrierDataNetwork:
                {
                    netWorkType = NetworkReachability.ReachableViaCarrierDataNetwork;
                    m_NetLabel.text = "4G";
                    break;
                }
        }
    }

    bool BatteryStateHaveChange()
    {
        if (mLastBatteryStatus != GetBatteryState())
        {
            mLastBatteryStatus = GetBatteryState();
            return true;
        }
        return false;
    }

    bool BattertyPowerHaveChange()
    {
        if ((int)(mLatstBatteryPower * 100) != (int)(GetBatteryPower() * 100))
        {
            mLatstBatteryPower = GetBatteryPower();
            return true;
        }
        return false;
    }




    int GetBatteryState()
    {
#if UNITY_IPHONE
        return _getiOSBatteryState();
#elif UNITY_ANDROID
        return GetAndroidBatteryState();
#else
        return 0;
#endif

    }
    float GetBatteryPower()
    {
#if UNITY_IPHONE
        return _getiOSBatteryLevel();
#elif UNITY_ANDROID
        return GetBatteryLevel() / 100;
#else
        return 0.0f;
#endif

    }





    int GetAndroidBatteryState()
    {
        try
        {
            return 0;
        }
        catch (Exception ex)
        {
            Debug.LogError("Failed to read battery status; " + ex.Message);
        }
        return 0;
    }


    float GetBatteryLevel()
    {
        try
        {
            return 0;
        }
        catch (Exception ex)
        {
            Debug.Log("Failed to read battery power; " + ex.Message);
        }
        return -1.0f;
    }





    void UpdateBatterPower()
    {
        float BatteryPower = mLatstBatteryPower;
        m_BatterSlider.value = BatteryPower;
    }

    void UpdateBatteryState()
    {
        mBatteryStateIcon.gameObject.SetActive(mLastBatteryStatus == (int)E_Battery_State.BatteryStatusCharging);
    }

    bool TimeHaveChange()
    {
        long nTime = ServerTimeHelper.CurServerTime * 10000;
        System.DateTime now = new System.DateTime(nTime);
        string time = now.ToString("HH:mm");
        DateTime t1 = Convert.ToDateTime(time);
        DateTime t2 = Convert.ToDateTime(mLastTime);

        if (t1 != t2)
        {
            mHaveChangeTime = true;
        }
        else
        {
            mHaveChangeTime = false;
        }

        mLastTime = time;
        return mHaveChangeTime;
    }

    void UpdateTime()
    {
        long nTime = ServerTimeHelper.CurServerTime * 10000;
        System.DateTime now = new System.DateTime(nTime);
        mLastTime = now.ToString("HH:mm");
        m_Time.text = now.ToString("HH:mm");
        mHaveChangeTime = false;
    }

    public UILabel m_PingLabel;
    public UILabel m_NetLabel;
    public UISlider m_BatterSlider;
    private float mLatstBatteryPower = 0.0f;
    public UILabel m_Time;
    private string mLastTime = null;
    private bool mHaveChangeTime = false;

    const int PingLimit = 200;
    private static PhoneInfoLogic _instance = null;

    private float mPingRefreshFrequency = 0.0f;
    private bool RefreshPing = false;
    private bool RefreshNet = false;
    private float mNetRefreshFrequency = 30.0f;
    private int mLastBatteryStatus = -1;
    NetworkReachability netWorkType;

    public GameObject mBatteryStateIcon;

    [DllImport("__Internal")]
    private static extern float _getiOSBatteryLevel();

    [DllImport("__Internal")]
    private static extern int _getiOSBatteryState();
}
