using UnityEngine;
using AdNetwork;

/// <summary>
/// Persistent singleton that hands the game's ads on to the ad network: the banner and rectangle
/// around the result screens, the interstitial, the rewarded videos of the hint panels and the
/// start-up and Ending promotions.
/// </summary>
public class AdManager : MonoBehaviour
{
    public static AdManager instance;
    public static int interstitialCount;

    [HideInInspector] public bool awakePromoLoaded;

    private Ad banner;
    private Ad rectangle;
    private Ad interstitial;
    private Ad awakePromo;
    private Ad promotion;
    private bool bannerShown = true;
    private bool rectangleShown = false;

    private void Awake()
    {
        // A second copy destroys itself, keeping the first instance and its loaded ads.
        if (instance != null) { Destroy(gameObject); }
        else if (instance == null) { instance = this; }
        DontDestroyOnLoad(gameObject);
    }

    private void Start()
    {
        // The banner shows from the start; the rectangle waits for a result screen.
        banner = new Ad("banner");
        LoadBanner();
        rectangle = new Ad("rectangle");
        LoadRectangle();
        interstitial = new Ad("interstitial");
        interstitial.Load(null);

        awakePromo = new Ad("start-up promotion");
        awakePromo.Load(loaded =>
        {
            awakePromoLoaded = loaded;
            if (loaded) { awakePromo.Show(); }
        });
    }

    // An ad that could not be loaded (the device was offline) is loaded again when next asked for.
    private void LoadBanner()
    {
        banner.Load(loaded => { if (loaded && bannerShown) banner.Show(); });
    }

    private void LoadRectangle()
    {
        rectangle.Load(loaded => { if (loaded && rectangleShown) rectangle.Show(); });
    }

    public void ShowBanner(bool show)
    {
        bannerShown = show;
        if (!banner.loaded) { LoadBanner(); return; }
        if (show) { banner.Show(); } else { banner.Hide(); }
    }

    public void ShowRectangle(bool show)
    {
        rectangleShown = show;
        if (!rectangle.loaded) { LoadRectangle(); return; }
        if (show) { rectangle.Show(); } else { rectangle.Hide(); }
    }

    /// <summary>
    /// Shows the interstitial if one is loaded and loads the next (or loads one for next time);
    /// interstitialCount is kept by UIManager.
    /// </summary>
    public void ShowInterstitial()
    {
        if (!interstitial.loaded) { interstitial.Load(null); return; }
        interstitial.Show();
        interstitial.Load(null);
    }

    /// <summary>
    /// "hint" and "answer" reward the open stage's hint panel with 1 and 2, "picture" the album;
    /// a video that cannot be loaded opens that screen's cant-load error. The screen is the one
    /// open when the video is asked for; once it is gone, nothing is rewarded.
    /// </summary>
    public void ShowRewardedVideo(string rewardType)
    {
        PictureLibraryManager picture = rewardType == "picture" ? FindPictureLibrary() : null;
        HintManager hint = rewardType == "picture" ? null : FindHintManager();
        Ad video = new Ad("rewarded video");
        video.Load(loaded =>
        {
            if (!loaded) { CantLoad(picture, hint); return; }
            video.Play(() => Reward(rewardType, picture, hint));
        });
    }

    private void Reward(string rewardType, PictureLibraryManager picture, HintManager hint)
    {
        if (picture != null) { picture.ReturnReward(); }
        if (hint == null) { return; }
        if (rewardType == "hint") { hint.ReturnReward(1); }
        else if (rewardType == "answer") { hint.ReturnReward(2); }
    }

    private void CantLoad(PictureLibraryManager picture, HintManager hint)
    {
        if (picture != null) { picture.OpenCantLoad(); }
        if (hint != null) { hint.OpenCantLoad(); }
    }

    private HintManager FindHintManager()
    {
        GameObject ui = GameObject.Find("UIManager");
        if (ui == null) { return null; }
        return ui.GetComponent<UIManager>().hintPanel.GetComponent<HintManager>();
    }

    private PictureLibraryManager FindPictureLibrary()
    {
        GameObject library = GameObject.Find("PictureLibraryManager");
        if (library == null) { return null; }
        return library.GetComponent<PictureLibraryManager>();
    }

    public void DestroyAwakePromotion()
    {
        awakePromo.Destroy();
    }

    public void RequestPromotion()
    {
        promotion = new Ad("promotion");
        promotion.Load(null);
    }

    public void ShowPromotion()
    {
        if (promotion != null && promotion.loaded) { promotion.Show(); }
    }
}
