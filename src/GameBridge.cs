/*
 * Sends the game's requests for rewarded video, interstitial and banner ads, purchases, analytics
 * events, sharing and the system language to the platform layer. On Android it calls static
 * methods on the current activity object, on iOS it calls native entry points linked into the
 * player, and elsewhere it logs or reports success at once. Results come back through
 * VedioComplete, PayComplete, PayFailed and ShareSuccess, which raise CallBackType values on
 * CallBackEvent. Callers set VedioBackType or ShareBackType before a request so that a success is
 * reported under that type. One instance is kept in a static field and survives scene loads, and
 * the ads-removed flag is read from GameData in Start and written back through IsCanPlayAds.
 */
using System.Runtime.InteropServices;
using UnityEngine;

public class GameBridge : MonoBehaviour
{
    /// <summary>
    /// Subscribers get the result type and a string, which is the payment callback's argument for
    /// PayItem and PayFailed and empty for the other results.
    /// </summary>
    public delegate void CallBackHandle(CallBackType type, string info);

    /// <summary>
    /// Every result method checks this for null first, so with no subscriber a result is dropped,
    /// though PayComplete still records the purchase.
    /// </summary>
    public event CallBackHandle CallBackEvent;
    /// <summary>
    /// Assigned in Awake, so Instance returns null until this component has woken.
    /// </summary>
    private static GameBridge instance;
    /// <summary>
    /// When true, video and share report success at once, GetLanguage returns "en", and the
    /// interstitial, banner, purchase and event requests do nothing; mission start and failure
    /// ignore it.
    /// </summary>
    public bool isSDKUseful;
    /// <summary>
    /// Android handles are fetched in Awake and fetched again by each request that finds
    /// currentActivity still null; they stay null on other platforms.
    /// </summary>
    AndroidJavaClass unityClass;
    AndroidJavaObject currentActivity;

    /// <summary>
    /// Raised by VedioComplete("1"). It starts as None and is never reset after a callback, so it
    /// keeps whatever type a caller last set.
    /// </summary>
    CallBackType vedioBackType;
    CallBackType shareBackType;

    /// <summary>
    /// The value 1 marks ads as removed and is set by PayComplete. Interstitial and banner
    /// requests, and purchases on Android and iOS, return early on 1; any other value lets them
    /// through.
    /// </summary>
    int isCanPlayAds;

    /// <summary>
    /// Native entry points resolved from code linked into the iOS player; they are called only on
    /// the IPhonePlayer branches.
    /// </summary>
    [DllImport("__Internal", EntryPoint = "PaymentRequest")]
    private static extern void PaymentRequest(string id);
    [DllImport("__Internal", EntryPoint = "TDCustomEventTwo")]
    private static extern void TDCustomEventTwo(string eventStr, string paraStr);
    [DllImport("__Internal", EntryPoint = "AdShowVedio")]
    private static extern void AdShowVedio();
    [DllImport("__Internal", EntryPoint = "AdShowInsertAd")]
    private static extern void AdShowInsertAd();
    [DllImport("__Internal", EntryPoint = "AdShowBanner")]
    private static extern void AdShowBanner();
    [DllImport("__Internal", EntryPoint = "AdHideBanner")]
    private static extern void AdHideBanner();
    [DllImport("__Internal", EntryPoint = "ShareLink")]
    private static extern void ShareLink(string linkStr);
    [DllImport("__Internal", EntryPoint = "GetSystemLanguage")]
    private static extern string GetSystemLanguage();

    public static GameBridge Instance
    {
        get
        {
            return instance;
        }
    }

    public CallBackType VedioBackType
    {
        get
        {
            return vedioBackType;
        }

        set
        {
            vedioBackType = value;
        }
    }

    public CallBackType ShareBackType
    {
        get
        {
            return shareBackType;
        }

        set
        {
            shareBackType = value;
        }
    }

    /// <summary>
    /// Java class whose static currentActivity field supplies the object that receives every
    /// Android request.
    /// </summary>
    private static string UNITY_CLASS = "com.unity3d.player.UnityPlayer";

    private void Awake()
    {
        // Both callback types start at None, so a success reported before a caller sets them is
        // raised as None.
        vedioBackType = CallBackType.None;
        shareBackType = CallBackType.None;
        instance = this;
        DontDestroyOnLoad(this.gameObject);
        if (Application.platform == RuntimePlatform.Android)
        {
            unityClass = new AndroidJavaClass(UNITY_CLASS);
            currentActivity = unityClass.GetStatic<AndroidJavaObject>("currentActivity");
        }
    }


    /// <summary>
    /// Passed unchanged to the native share call on Android and iOS.
    /// </summary>
    string shareUrl = "https://image.baidu.com/search/detail?ct=503316480&z=0&ipn=d&word=yezi&hs=2&pn=1&spn=0&di=212653463440&pi=0&rn=1&tn=baiduimagedetail&is=0%2C0&ie=utf-8&oe=utf-8&cl=2&lm=-1&cs=108951881%2C697333436&os=3864784765%2C3260745692&simid=3432287160%2C456746889&adpicid=0&lpn=0&ln=30&fr=ala&fm=&sme=&cg=&bdtype=0&oriquery=yezi&objurl=http%3A%2F%2Fb-ssl.duitang.com%2Fuploads%2Fitem%2F201602%2F01%2F20160201171024_C32u5.jpeg&fromurl=ippr_z2C%24qAzdH3FAzdH3Fooo_z%26e3B17tpwg2_z%26e3Bv54AzdH3Fks52AzdH3F%3Ft1%3Dcdbmabdbm&gsm=0&islist=&querylist=";


    // Use this for initialization
    void Start()
    {
        // Read in Start rather than Awake, so GameData.Instance must exist by then; before Start
        // runs the field is 0 and ads are not treated as removed.
        isCanPlayAds = GameData.Instance.IsCanPlayADS;
    }

    public int IsCanPlayAds
    {
        get
        {
            return isCanPlayAds;
        }

        // Writing through the setter also updates GameData, while assigning the field directly, as
        // Start does, leaves GameData untouched.
        set
        {
            isCanPlayAds = value;

            GameData.Instance.IsCanPlayADS = value;
        }
    }

    // Update is called once per frame
    void Update()
    { }

    /// <summary>
    /// On Android and iOS with isSDKUseful false the outcome arrives later through VedioComplete;
    /// in every other case VedioComplete("1") runs synchronously, so subscribers see success before
    /// this returns. Unlike the other ad requests it ignores isCanPlayAds.
    /// </summary>
    public void OnClickPlayVedio()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // The activity handle is fetched again here in case Awake ran on a platform check that
            // failed or the handle was lost.
            if (currentActivity == null)
            {
                unityClass = new AndroidJavaClass(UNITY_CLASS);
                currentActivity = unityClass.GetStatic<AndroidJavaObject>("currentActivity");
            }

            if (isSDKUseful)
            {
                VedioComplete("1");
            }
            else
            {
               currentActivity.CallStatic("ShowVedioAd");
            }
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (isSDKUseful)
            {
                VedioComplete("1");
            }
            else
            {
                AdShowVedio();
            }   
        }
        else
        {
            VedioComplete("1");
        }
    }
    /// <summary>
    /// The analytics event is sent only after the native show request has been issued; outside
    /// Android and iOS nothing is shown or logged as an event.
    /// </summary>
    public void OnClickPlayInserAd()
    {
        if (isCanPlayAds == 1)
            return;
        if (Application.platform == RuntimePlatform.Android)
        {
            if (currentActivity == null)
            {
                unityClass = new AndroidJavaClass(UNITY_CLASS);
                currentActivity = unityClass.GetStatic<AndroidJavaObject>("currentActivity");
            }

            if (isSDKUseful)
            {
            }
            else
            {
                currentActivity.CallStatic("ShowInserAd");
                OnClickTriggerEvent("C播放插屏", string.Empty);
            }
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (isSDKUseful)
            {
            }
            else
            {
                AdShowInsertAd();
                OnClickTriggerEvent("C播放插屏", string.Empty);
            }
        }
        else
        {
            Debug.Log("play Inser");
        }

    }

    /// <summary>
    /// Banner show and hide follow the same gate: skipped once ads are removed, and skipped when
    /// isSDKUseful is true.
    /// </summary>
    public void OnClickShowBanner()
    {
        if (isCanPlayAds == 1)
            return;
        if (Application.platform == RuntimePlatform.Android)
        {
            if (currentActivity == null)
            {
                unityClass = new AndroidJavaClass(UNITY_CLASS);
                currentActivity = unityClass.GetStatic<AndroidJavaObject>("currentActivity");
            }

            if (isSDKUseful)
            {
            }
            else
            {
                currentActivity.CallStatic("ShowBannerAd");
            }
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (isSDKUseful)
            {
            }
            else
            {
                AdShowBanner();
            }
        }
        else
        {
            Debug.Log("show banner");
        }
    }

    public void OnClickHideBanner()
    {
        if (isCanPlayAds == 1)
            return;
        if (Application.platform == RuntimePlatform.Android)
        {
            if (currentActivity == null)
            {
                unityClass = new AndroidJavaClass(UNITY_CLASS);
                currentActivity = unityClass.GetStatic<AndroidJavaObject>("currentActivity");
            }

            if (isSDKUseful)
            {
            }
            else
            {
                currentActivity.CallStatic("HideBannerAd");
            }
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (isSDKUseful)
            {
            }
            else
            {
                AdHideBanner();
            }
        }
        else
        {
            Debug.Log("hide bannaer");
        }
    }
    /// <summary>
    /// Android and iOS request different item ids. Outside mobile there is no isCanPlayAds check,
    /// and PayComplete is called directly with the Android id, so an editor run ends with ads
    /// marked removed.
    /// </summary>
    public void OnClickBuy()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (isCanPlayAds == 1)
                return;

            if (currentActivity == null)
            {
                unityClass = new AndroidJavaClass(UNITY_CLASS);
                currentActivity = unityClass.GetStatic<AndroidJavaObject>("currentActivity");
            }
            if (isSDKUseful)
            {
            }
            else
            {
                currentActivity.CallStatic("PayForItem", "removeads_03");
                OnClickTriggerEvent("F去广告", string.Empty); 
            }
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (isCanPlayAds == 1)
                return;

            if (isSDKUseful)
            {
            }
            else
            {
                PaymentRequest("removeads_01");
                OnClickTriggerEvent("F去广告", string.Empty);
            }
        }
        else
        {
            Debug.Log("PayForItem");
            PayComplete("removeads_03");
        }
    }
    /// <summary>
    /// Only Android sends this; iOS does nothing, and isSDKUseful is not consulted.
    /// </summary>
    public void OnClickStartMission(string eventName)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (currentActivity == null)
            {
                unityClass = new AndroidJavaClass(UNITY_CLASS);
                currentActivity = unityClass.GetStatic<AndroidJavaObject>("currentActivity");
            }

            currentActivity.CallStatic("TDStartMission", eventName);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {

        }
        else
        {
            Debug.Log("TDStartMission");
        }
    }

    public void OnClickMissionFailure(string eventName)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (currentActivity == null)
            {
                unityClass = new AndroidJavaClass(UNITY_CLASS);
                currentActivity = unityClass.GetStatic<AndroidJavaObject>("currentActivity");
            }

            currentActivity.CallStatic("TDMissionFailed", eventName);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {

        }
        else
        {
            Debug.Log("TDMissionFailed");
        }
    }

    /// <summary>
    /// Only an exact empty string is replaced by the default parameter; null is passed to the
    /// native call as it is.
    /// </summary>
    public void OnClickTriggerEvent(string eventName, string paraName)
    {
        if (paraName == string.Empty)
            paraName = "事件触发";

        if (Application.platform == RuntimePlatform.Android)
        {
            if (currentActivity == null)
            {
                unityClass = new AndroidJavaClass(UNITY_CLASS);
                currentActivity = unityClass.GetStatic<AndroidJavaObject>("currentActivity");
            }

            if (isSDKUseful)
            {
            }
            else
            {
                currentActivity.CallStatic("TDTriggerEvent", eventName, paraName);
            }
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (isSDKUseful)
            {
                
            }else
            {
                TDCustomEventTwo(eventName, paraName);            
            }
        }
        else
        {
            Debug.Log("TDTriggerEvent");
        }
    }



    /// <summary>
    /// Share success is reported only through ShareSuccess, which raises the current ShareBackType.
    /// </summary>
    public void OnClickShare()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (currentActivity == null)
            {
                unityClass = new AndroidJavaClass(UNITY_CLASS);
                currentActivity = unityClass.GetStatic<AndroidJavaObject>("currentActivity");
            }

            if (isSDKUseful)
            {
                Debug.Log("FBShare");
                ShareSuccess();
            }
            else
            {
                currentActivity.CallStatic("FBShare", shareUrl);
            }
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (isSDKUseful)
            {
                Debug.Log("FBShare");
                ShareSuccess();
            }
            else
            {
                ShareLink(shareUrl);
            }

        }
        else
        {
            Debug.Log("FBShare");
            ShareSuccess();
        }
    }
    /// <summary>
    /// Returns "en" unless the platform is queried on Android or iOS. The result is not cached, so
    /// each call goes to native code again.
    /// </summary>
    public string GetLanguage()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (currentActivity == null)
            {
                unityClass = new AndroidJavaClass(UNITY_CLASS);
                currentActivity = unityClass.GetStatic<AndroidJavaObject>("currentActivity");
            }

            if (isSDKUseful)
            {
                return "en";
            }else
            {
                return currentActivity.CallStatic<string>("getLanguage");
            }
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (isSDKUseful)
            {
                return "en";
            }
            else
            {
                return GetSystemLanguage();
            }
        }
        else
        {
            return "en";
        }
    }


    //视频回调 0 出问题 1 正确播放， 2没有缓存
    public void VedioComplete(string vedioInfo)
    {
        // Codes: "0" raises VedioFailure, "1" raises the current VedioBackType, and "2" raises
        // VedioNoLoaded and opens TipPanel. Any other string, for example "3", does nothing.
        if (CallBackEvent != null)
        {
            if (vedioInfo == "0")
            {
                CallBackEvent.Invoke(CallBackType.VedioFailure, string.Empty);
            }
            else if (vedioInfo == "1")
            {
                CallBackEvent.Invoke(vedioBackType, string.Empty);
            }
            else if(vedioInfo == "2")
            {

                CallBackEvent.Invoke(CallBackType.VedioNoLoaded, string.Empty);
                // Because this sits inside the null check, the tip panel opens only when someone
                // is subscribed.
                UIManager.Instance.ShowHidePanel("TipPanel", true, (int)DepthCode.Normal);
            }
        }
    }

    //插屏回调
    public void InserComplete()
    {

    }
    //支付回调
    public void PayComplete(string Str)
    {
        if (CallBackEvent != null)
        {
            CallBackEvent.Invoke(CallBackType.PayItem, Str);
        }

        // The flag is set after the event is raised, so subscribers that read IsCanPlayAds during
        // the event still see the old value.
        IsCanPlayAds = 1;

        OnClickTriggerEvent("F去广告_成功", string.Empty);
    }
    //支付失败
    public void PayFailed(string Str)
    {
        if(CallBackEvent != null)
        {     
              CallBackEvent.Invoke(CallBackType.PayFailed, Str);
        }   
    }
    //分享回调
    public void ShareSuccess()
    {
        if (CallBackEvent != null)
        {
            CallBackEvent.Invoke(shareBackType, string.Empty);
        }
    }
    //语言回调
    public void ReturnLanguage(string lanStr)
    {
        // Replaces the game's whole text table with the one LanguageData builds for the given
        // code.
        GameData.Instance.textArray = LanguageData.GetTextData(lanStr);
    }
}
