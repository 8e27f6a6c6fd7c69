/*
 * Wires up the YinSi, KeFu and More buttons under this object. Awake finds each child by path, so
 * a renamed child makes the lookup fail, and both panels start hidden. Opening a panel hides the
 * other one, pauses the game with timeScale 0 and sets IsClick. Closing it clears IsClick and sets
 * timeScale back to 1.
 */
using UnityEngine;
using UnityEngine.UI;


public class OtherButton : MonoBehaviour
{
    private Button wendangBtn; //隐私按钮
    private Button kefuBtn; //客服按钮

    private GameObject KeFuPanel;
    private GameObject YinSiPanel;


    private Button closeKeFuBtn; //关闭客服面板
    private Button closeYinSiBtn; //关闭隐私面板

    private Button MoreBtn;


    public static OtherButton instance;
    //点击屏蔽闯关
    public bool IsClick;
    /// <summary>
    /// Unlike the other managers, this one overwrites instance, so the last OtherButton to wake is
    /// kept.
    /// </summary>
    void Awake()
    {
        instance = this;
        wendangBtn = transform.Find("YinSiBtn").GetComponent<Button>();
        kefuBtn = transform.Find("KeFuBtn").GetComponent<Button>();
        closeKeFuBtn = transform.Find("KeFu/Panel/Button").GetComponent<Button>();
        closeYinSiBtn = transform.Find("YinSi/Panel/Button").GetComponent<Button>();

        MoreBtn = transform.Find("More").GetComponent<Button>();
        MoreBtn.gameObject.SetActive(true);


        wendangBtn.gameObject.SetActive(true);

        KeFuPanel = transform.Find("KeFu").gameObject;
        KeFuPanel.SetActive(false);
        YinSiPanel = transform.Find("YinSi").gameObject;
        YinSiPanel.SetActive(false);

    }

    void Start()
    {
        Debug.Log("响应");
        wendangBtn.onClick.AddListener(wendangBtnOnClick);
        kefuBtn.onClick.AddListener(kefuBtnOnClick);
        closeKeFuBtn.onClick.AddListener(closeKeFuPanel);
        closeYinSiBtn.onClick.AddListener(closeYinSiPanel);

        MoreBtn.onClick.AddListener(MoreBtnOnClickEvent);
    }
    void MoreBtnOnClickEvent()
    {
        SDKManager.Ins.JumpAndroid(3);
    }
    private void closeYinSiPanel()
    {
        IsClick = false;
        YinSiPanel.SetActive(false);
        // Closing always restores a timeScale of 1, whatever it was before the panel opened.
        Time.timeScale = 1.0f;
    }

    private void closeKeFuPanel()
    {
        IsClick = false;
        KeFuPanel.SetActive(false);
        Time.timeScale = 1.0f;
    }

    public void wendangBtnOnClick()
    {
        // UI button clicks still arrive at a timeScale of 0, which is what lets the close buttons
        // resume play.
        Time.timeScale = 0.0f;

        YinSiPanel.SetActive(true);
        KeFuPanel.SetActive(false);
        IsClick = true;
    }
    public void kefuBtnOnClick()
    {
        IsClick = true;
        KeFuPanel.SetActive(true);
        YinSiPanel.SetActive(false);
        Time.timeScale = 0.0f;
    }
    void Update()
    {
 
    }
}
