/*
 * Drives the in-level HUD. At start it hides the win and lose canvases, shows the saved level
 * number and requests a banner ad. Every frame it sets two progress sliders from how close the
 * player and the opponent are to one finish line. In scenes past build index 1, it also rewrites a
 * fixed set of labels under its Canvas child and under GamePlay/Finish_Lines with Chinese text,
 * using a font loaded in Awake. Coins are added through AddCoins or AddFinishCoins, and either
 * slider can be frozen through calculateDist or calculateDistOpponent.
 */
using System.Collections;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start rather than Awake, so it is still null to code that reads it before this
    /// object's Start has run.
    /// </summary>
    public static UIManager instance;
    public GameObject winCanvas;
    public GameObject loseCanvas;
    public TextMeshProUGUI coinText;
    public GameObject holdToSlowText;
    public TextMeshProUGUI levelNumber;
    /// <summary>
    /// Update checks these flags every frame; clearing one freezes that slider at its last value.
    /// </summary>
    [HideInInspector] public bool calculateDist = true;
    [HideInInspector] public bool calculateDistOpponent = true;
    [HideInInspector] public GameObject player;
    [HideInInspector] public GameObject opponent;
    GameObject finishLine;
    public Slider playerSlider;
    public Slider opponentSlider;
    int coins;
    /// <summary>
    /// The player's distance to the finish line at Start; both sliders divide by it.
    /// </summary>
    float maxDist;

    GameObject Finish_Lines;
    TMP_FontAsset TMPFont;
    GameObject KeFuAndYinsiPanel;

    private Transform Canvas;

    GameObject LoserText;
    GameObject NoobText;
    GameObject WowText;
    GameObject ProText;
    GameObject JackpotText;

    GameObject LoserText1;
    GameObject NoobText1;
    GameObject WowText1;
    GameObject ProText1;

    GameObject Can;
    GameObject HoldToSlowDownText;
    GameObject LoseText;
    GameObject WinText;
    GameObject RetryText;
    GameObject EffectText;
    GameObject PlayButton;


    void Awake()
    {
        // Loaded in Awake so that the font is ready when Start and UpdateFont assign it; a wrong
        // path leaves it null.
        TMPFont = Resources.Load<TMP_FontAsset>("TextMeshPro_ChineseFont/huawenxihei");
    }
    private void Start()
    {

        if (!instance)
        {
            instance = this;

        }

        winCanvas.SetActive(false);
        loseCanvas.SetActive(false);
        // Needs objects tagged Player, opponent and opponentFinishLine; maxDist is computed
        // immediately, so a missing player or finish line throws here.
        player = GameObject.FindGameObjectWithTag("Player");
        opponent = GameObject.FindGameObjectWithTag("opponent");
        finishLine = GameObject.FindGameObjectWithTag("opponentFinishLine");
        maxDist = Vector3.Distance(player.transform.position, finishLine.transform.position);
        holdToSlowText.SetActive(false);


        // The level shown is 1 when the levelnumber key was never saved.
        levelNumber.text = "关卡 " + PlayerPrefs.GetInt("levelnumber", 1).ToString();
        levelNumber.font = TMPFont;
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex > 1)
        {
            UpdateFont();
        }
        // SDKManager.Ins creates the ad bridge if it does not exist yet, so this call works
        // without any prior setup.
        SDKManager.Ins.RequestAds(AdType.ShowBanner,10);
    }
    void UpdateFont()
    {
        // Each lookup uses a fixed child name or path. If a name changes, Find returns null and
        // the next gameObject or GetComponent access throws, so none of the later labels get
        // relabeled.
        Can = transform.Find("Canvas").gameObject;
        PlayButton = Can.transform.Find("Play Button").gameObject;
        PlayButton.GetComponent<RectTransform>().localPosition = new Vector3(0, -500, 0);

        HoldToSlowDownText = Can.transform.Find("Hold to Slow Down").transform.Find("text").gameObject;
        HoldToSlowDownText.GetComponent<TextMeshProUGUI>().text = "点击减速";
        HoldToSlowDownText.GetComponent<TextMeshProUGUI>().font = TMPFont;
        LoseText = Can.transform.Find("Lose Panel").transform.Find("Text (TMP)").gameObject;
        LoseText.GetComponent<TextMeshProUGUI>().text = "失败";
        LoseText.GetComponent<TextMeshProUGUI>().font = TMPFont;
        WinText = Can.transform.Find("WinPanel/Text (TMP) (1)").gameObject;
        WinText.GetComponent<TextMeshProUGUI>().text = "胜利";
        WinText.GetComponent<TextMeshProUGUI>().font = TMPFont;
        Can.transform.Find("WinPanel/PP").gameObject.SetActive(false);

        RetryText = Can.transform.Find("Lose Panel/Retry  Button/Text (TMP)").gameObject;
        RetryText.GetComponent<TextMeshProUGUI>().text = "重新开始";
        RetryText.GetComponent<TextMeshProUGUI>().font = TMPFont;
        RetryText.transform.localPosition = new Vector3(0, 15, 0);
        EffectText = Can.transform.Find("TextEffects/wow").gameObject;
        EffectText.GetComponent<TextMeshProUGUI>().text = "高级";
        EffectText.GetComponent<TextMeshProUGUI>().font = TMPFont;


        // GameObject.Find skips inactive objects, so these finish-line labels must be active under
        // GamePlay/Finish_Lines when Start runs.
        LoserText = GameObject.Find("GamePlay/Finish_Lines/Loser/text");
        LoserText.GetComponent<TextMeshProUGUI>().text = "低级";
        LoserText.GetComponent<TextMeshProUGUI>().font = TMPFont;
        NoobText = GameObject.Find("GamePlay/Finish_Lines/Noob/text");
        NoobText.GetComponent<TextMeshProUGUI>().text = "中级";
        NoobText.GetComponent<TextMeshProUGUI>().font = TMPFont;
        WowText = GameObject.Find("GamePlay/Finish_Lines/Wow/text");
        WowText.GetComponent<TextMeshProUGUI>().text = "高级";
        WowText.GetComponent<TextMeshProUGUI>().font = TMPFont;
        ProText = GameObject.Find("GamePlay/Finish_Lines/Pro/text");
        ProText.GetComponent<TextMeshProUGUI>().text = "太棒了";
        ProText.GetComponent<TextMeshProUGUI>().font = TMPFont;
        // The fitter makes this label's width follow the preferred width of its new text.
        ProText.AddComponent<ContentSizeFitter>().horizontalFit = ContentSizeFitter.FitMode.PreferredSize;
        JackpotText = GameObject.Find("GamePlay/Finish_Lines/Jackpot/text");
        JackpotText.GetComponent<TextMeshProUGUI>().text = "头彩";
        JackpotText.GetComponent<TextMeshProUGUI>().font = TMPFont;

        LoserText1 = GameObject.Find("GamePlay/Finish_Lines/Loser (1)/text");
        LoserText1.GetComponent<TextMeshProUGUI>().text = "低级";
        LoserText1.GetComponent<TextMeshProUGUI>().font = TMPFont;
        NoobText1 = GameObject.Find("GamePlay/Finish_Lines/Noob (1)/text");
        NoobText1.GetComponent<TextMeshProUGUI>().text = "中级";
        NoobText1.GetComponent<TextMeshProUGUI>().font = TMPFont;
        WowText1 = GameObject.Find("GamePlay/Finish_Lines/Wow (1)/text");
        WowText1.GetComponent<TextMeshProUGUI>().text = "高级";
        WowText1.GetComponent<TextMeshProUGUI>().font = TMPFont;
        ProText1 = GameObject.Find("GamePlay/Finish_Lines/Pro (1)/text");
        ProText1.GetComponent<TextMeshProUGUI>().text = "太棒了";
        ProText1.GetComponent<TextMeshProUGUI>().font = TMPFont;
        ProText1.AddComponent<ContentSizeFitter>().horizontalFit = ContentSizeFitter.FitMode.PreferredSize;
    }

    void Update()
    {
        if (player != null && calculateDist)
        {
            // Progress is one minus the remaining distance over maxDist. With maxDist 100 and dist
            // 25, the slider shows 0.75. A distance beyond maxDist gives a negative value, which
            // the slider clamps to its minimum.
            float dist = Vector3.Distance(player.transform.position, finishLine.transform.position);
            float progress = (dist / maxDist);
            playerSlider.value = 1 - progress;
        }

        if (opponent != null && calculateDistOpponent)
        {
            // The opponent is measured against the same finish line and the player's start
            // distance, so an opponent that starts closer begins with its slider above zero.
            float dist2 = Vector3.Distance(opponent.transform.position, finishLine.transform.position);
            float progress2 = (dist2 / maxDist);
            opponentSlider.value = 1 - progress2;
        }
    }

    /// <summary>
    /// AddCoins and AddFinishCoins both add c to the running total and redraw coinText; a negative
    /// c lowers the total.
    /// </summary>
    public void AddCoins(int c)
    {
        coins += c;
        UpdateCoinsDisplay();
    }

    public void AddFinishCoins(int c)
    {
        coins += c;
        UpdateCoinsDisplay();
    }

    void UpdateCoinsDisplay()
    {
        coinText.SetText(coins.ToString());
    }

    /// <summary>
    /// Must be run with StartCoroutine. Waits three seconds of scaled time, and overlapping runs
    /// let the first one hide the hint early.
    /// </summary>
    public IEnumerator EnableDisableHoldToSlowText()
    {
        holdToSlowText.SetActive(true);
        yield return new WaitForSeconds(3f);
        holdToSlowText.SetActive(false);
    }

    /// <summary>
    /// Opens a fixed contact web page through Application.OpenURL.
    /// </summary>
    public void pp()
    {
        Application.OpenURL("https://publisher.example/2021/01/contact.html");
    }
}
