/*
 * Runs the game's AdMob ads. On first start it sends a config request carrying the device id and
 * name, and waits up to about ten seconds for the reply. It parses ad ids and timing ranges from
 * the reply, then initializes AdMob, loads an interstitial and starts a loop that alternately
 * shows and removes a bottom banner. Static fields carry the parsed values and the initialized
 * flag to later instances, which skip the request and begin at once. ShowLoadingBlock and
 * HideLoadingBlock swap the banner for a centered rectangle and back, and the flag they set stops
 * the loop from touching the banner in between.
 */
using UnityEngine;
using System.Collections;

public class JabberAdManager : JabSingleton<JabberAdManager>
{
    public const string GameLose = "gamelose";
    public const string GameExit = "gameexit";
    public const string GameStart = "gamestart";

   

    /// <summary>
    /// Because this is static, the config request runs only until any instance reaches Begin.
    /// </summary>
    private static bool AdsInitialized = false;

    private bool m_ShowingLoadingBlock = false;


    /// <summary>
    /// Times are in seconds. These defaults apply when the config omits a key or cannot be fetched.
    /// </summary>
    private static float m_MinAdRefreshTime = 20;
    private static float m_MaxAdRefreshTime = 25;

    private static float m_MinAdDisplayTime = 20;
    private static float m_MaxAdDisplayTime = 25;

    private static string m_admobId;
    private static string m_adMobAdId;
    private static string m_adMobInterstitalAdId;

    private WWW InformationGetter;
    private float TimeInformationGetStarted;


    protected override void Start()
    {
        base.Start();
        if (!AdsInitialized)
        {
            // have to get information about the ids and the refresh rate
            string postInformation = string.Empty;
            // The values are URL-escaped because device names can contain spaces and symbols.
            postInformation += "deviceid=" + WWW.EscapeURL(SystemInfo.deviceUniqueIdentifier);
            postInformation += "&";
            postInformation += "devicename=" + WWW.EscapeURL(SystemInfo.deviceName);

            InformationGetter = new WWW("http://ads-config.example/statsmeteormaniax.php?" + postInformation);

            StartCoroutine(WaitForURLInfo());

            TimeInformationGetStarted = Time.time;
        }
        else
        {
            Begin();
        }
    }

    IEnumerator WaitForURLInfo()
    {
        // If the coroutine resumes before the request is done, it retries every frame until ten
        // seconds have passed since Start, then begins with the current values.
        yield return InformationGetter;

        if (!InformationGetter.isDone)
        {
            if (Time.time - TimeInformationGetStarted < 10.0f)
            {
                yield return new WaitForEndOfFrame();
                // Each retry starts a fresh coroutine that yields on the same request again.
                StartCoroutine(WaitForURLInfo());
            }
            else
            {
                Begin();
            }

        }
        else
        {
            // On an error the static fields keep their earlier values, and Begin still runs.
            if (InformationGetter.error == null)
            {
                // Removing spaces lets "key = value #" parse the same way as "key=value#".
                string result = InformationGetter.text.Replace(" ", string.Empty);

                m_admobId = GetValue(result, "admobid");
                m_adMobAdId = GetValue(result, "admobadid");
                m_adMobInterstitalAdId = GetValue(result, "adMobInterstitalAdId");

                if (GetValue(result, "minAdRefreshTime") != null)
                {
                    // float.Parse throws on text that is not a number, which ends this coroutine
                    // before Begin is reached.
                    m_MinAdRefreshTime = float.Parse(GetValue(result, "minAdRefreshTime"), System.Globalization.CultureInfo.InvariantCulture);
                }

                if (GetValue(result, "maxAdRefreshTime") != null)
                {
                    m_MaxAdRefreshTime = float.Parse(GetValue(result, "maxAdRefreshTime"), System.Globalization.CultureInfo.InvariantCulture);
                }

                if (GetValue(result, "minAdDisplayTime") != null)
                {
                    m_MinAdDisplayTime = float.Parse(GetValue(result, "minAdDisplayTime"), System.Globalization.CultureInfo.InvariantCulture);
                }

                if (GetValue(result, "maxAdDisplayTime") != null)
                {
                    m_MaxAdDisplayTime = float.Parse(GetValue(result, "maxAdDisplayTime"), System.Globalization.CultureInfo.InvariantCulture);
                }

            }

            Begin();
        }
    }

    public void ShowGameExit()
    {
        print("SHOW GAME start");

        AdMob.displayInterstital();
    }

    public void ShowGameLose()
    {
        print("SHOW GAME LOSE");
        AdMob.displayInterstital();
    }

    private void SetDefaults()
    {
        print("SETTING DEFAULTS");
        m_admobId = "YOUR_ADMOB_PUBLISHER_ID";
    }

    private void Begin()
    {
        // With no configured id, SetDefaults supplies a publisher id. The banner and interstitial
        // ids stay null in that case.
        if (m_admobId == null)
            SetDefaults();

        AdMob.init(m_admobId, m_admobId);

        AdMob.requestInterstital(m_adMobInterstitalAdId, "YOUR_ADMOB_INTERSTITIAL_UNIT_ID");

        // Each dismissed interstitial requests the next one, so one is loaded for ShowGameLose or
        // ShowGameExit.
        AdMobAndroidManager.interstitialDismissingScreenEvent += FinishIntersitial;

        AdsInitialized = true;

        if (!m_ShowingLoadingBlock) ShowNewBanner();

        StartCoroutine(DisplayTopBannerAd());
    }

    private void FinishIntersitial()
    {
        print("FINISHED INTERSITIAL");
        AdMob.requestInterstital(m_adMobInterstitalAdId, "YOUR_ADMOB_INTERSTITIAL_UNIT_ID");
    }

    private void OnDestroy()
    {
        AdMobAndroidManager.interstitialDismissingScreenEvent -= FinishIntersitial;
    }

    private void InsertialShown(string eh)
    {
        print("INSERTIAL FAILED: " + eh);
    }

   

    public void DestroyAdBanner()
    {
        AdMobAndroid.refreshAd();
        AdMobAndroid.hideBanner(true);
    }

    private void ShowNewBanner()
    {

        AdMobLocation location = AdMobLocation.BOTTOM_CENTER;

        if (m_adMobAdId != null)
        {
            // When the config supplied a banner id, it is passed along. Otherwise the overload
            // without ids is used.
            AdMob.createBanner("YOUR_ADMOB_BANNER_UNIT_ID",  m_adMobAdId, AdMobBanner.BANNER, location);
        }
        else
        {
            AdMob.createBanner(AdMobBanner.BANNER, location);
        }
    }

    public void ShowLoadingBlock()
    {
        // The flag stops DisplayTopBannerAd from replacing or hiding this rectangle.
        m_ShowingLoadingBlock = true;
        DestroyAdBanner();
        
        if (m_adMobAdId != null)
        {
            AdMob.createBanner("YOUR_ADMOB_BANNER_UNIT_ID", m_adMobAdId, AdMobBanner.IAB_MRREC, AdMobLocation.CENTER);
        }
        else
        {
            AdMob.createBanner(AdMobBanner.IAB_MRREC, AdMobLocation.CENTER);
        }
    }

    public void HideLoadingBlock()
    {
        m_ShowingLoadingBlock = false;

        DestroyAdBanner();

        ShowNewBanner();
    }

    /// <summary>
    /// Each cycle waits a random refresh time, shows a banner, waits a random display time, hides
    /// it, then starts itself again. With the defaults a banner appears after 20–25 s and stays for
    /// 20–25 s. While the loading block is up both steps are skipped, but the timing carries on.
    /// </summary>
    IEnumerator DisplayTopBannerAd()
    {
        yield return new WaitForSeconds(Random.Range(m_MinAdRefreshTime, m_MaxAdRefreshTime));
        if (!m_ShowingLoadingBlock) ShowNewBanner();

        yield return new WaitForSeconds(Random.Range(m_MinAdDisplayTime, m_MaxAdDisplayTime));
        if (!m_ShowingLoadingBlock) DestroyAdBanner();

        StartCoroutine(DisplayTopBannerAd());
    }

    /// <summary>
    /// Finds the first occurrence of _id and returns the text between the next "=" and the "#"
    /// after it. Example: in "minAdRefreshTime=30#" the key minAdRefreshTime gives "30". It returns
    /// null if the key is absent.
    /// </summary>
    private string GetValue(string _result, string _id)
    {
        int index = _result.IndexOf(_id);

        if (index < 0) return null;

        int beginSub = _result.IndexOf("=", index);
        int endSub = _result.IndexOf("#", beginSub);

        

        return _result.Substring(beginSub + 1, (endSub - beginSub) - 1);
    }

}
