/*
 * Drives the whole user interface of a cooking level game: it shows the main menu, the optional
 * tutorial, the level target, pause, results, shop, store and dialog panels, and forwards button
 * clicks to the level, customer, cooking, data, audio and native ad controllers. Start waits until
 * localization is ready before it shows the main menu. After that, Update mirrors the level
 * controller every frame: it draws coin progress and the timer bar, shows a "+n" popup when level
 * coins rise, and opens the results panel once when the level finishes. Most popups grow from
 * scale zero with an elastic ease and shrink back before they are deactivated. Most popups also
 * show or hide the banner ad. A typical run goes main menu, then tutorial or target, then level,
 * then results, then next level or restart.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using TeltaNix.DiffuseX;
using TeltaNix.Localization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DCG_UI_Cooking : MonoBehaviour, DiffuseResponse
{
    /// <summary>
    /// Filled every frame with countDownTime divided by the level's levelTime.
    /// </summary>
    public Image timeFillImage;

    [Header("Coin")]
    public GameObject coinTextObj;
    public Text coinText;
    /// <summary>
    /// Captured once in Start. showCoin restores it before each drop-in, so repeated hide and show
    /// cycles do not pile up their 400-unit offsets.
    /// </summary>
    private Vector3 initCoinLocalPosition;

    [Header("Main")]
    public GameObject mainPanel;
    public GameObject titleObj;
    public GameObject mainBottomObj;
    public GameObject showCustomerCanvas;
    public GameObject showCookingCanvas;
    public Toggle soundToggle;

    [Header("Game")]
    public GameObject gamePanel;
    public GameObject cookingObj;
    public Text levelCoinText;
    public Text addCoinText;
    /// <summary>
    /// The level coin count last seen by Update. showTargetPanel resets it to 0, so the first coins
    /// of a new or restarted level trigger the popup again.
    /// </summary>
    private int lastCoin;

    [Header("Over")]
    public GameObject overPanel;

    [Space(7)]
    public GameObject overSuccessPanel;
    public Text successCoinText;
    [Space(7)]
    public GameObject overFailPanel;
    public Text failCoinText;
    public Text failTargetCoinText;
    public Text restartPayCoinCountText;
    public GameObject restartGameObj;

    [Header("Pause")]
    public GameObject pausePanel;

    [Header("Target")]
    public GameObject targetPanel;
    public Text levelText;
    public Text levelTimeText;
    public Text levelTargetCoinCountText;

    [Header("Shop")]
    public GameObject shopPanel;

    [System.Serializable]
    public class Unlock
    {
        /// <summary>
        /// Default prefix of the identifier the data manager uses to test and store whether this
        /// item is unlocked.
        /// </summary>
        public string key = "KEY_LOCK_";
        public int unlockCoin;
        public GameObject lockImageObj;
        public GameObject lockCoinObj;
    }

    /// <summary>
    /// Indexed by the int argument the shop buttons pass to OnUnlockByCoinClick.
    /// </summary>
    public Unlock[] unlockInfos;

    [Header("Store")]
    public GameObject storePanel;

    [System.Serializable]
    public class IAP
    {
        public string iapMoney;
        public int coin;
        public Text moneyText;
        public Text coinText;
    }

    /// <summary>
    /// The array position is both the suffix of the product id built in OnIAPClick and the string
    /// index parsed by IAP_AddCoinCall.
    /// </summary>
    public IAP[] iapInfos;

    [Header("Explain")]
    public GameObject explainPanel;
    public Sprite[] explainSprites;
    public Image explainImage;
    /// <summary>
    /// Counts presses of the tutorial's next button. It is never reset, so the tutorial advances
    /// only once per scene load.
    /// </summary>
    private int explainIndex;

    [Header("Dialog")]
    public GameObject dialogPanel;
    public Text dialogText;

    /// <summary>
    /// Runs as a coroutine and polls once per frame until localization is ready. The coin's start
    /// position is captured before showMainPanel, because showCoin relies on it.
    /// </summary>
    IEnumerator Start()
    {
        while (!LocalizationManager.instance.IsReady())
        {
            yield return null;
        }

        DiffuseManager.instance.Diffuse(this, 5);
        DiffuseManager.instance.ShowThumb(ThumbPosition.BOTTOM_RIGHT);

        DRADELIX_AudioManager.instance.PlayBGM("game_music");

        initCoinLocalPosition = coinTextObj.transform.localPosition;

        showMainPanel();
    }

    void Update()
    {
        // Only this text field is null-checked. The other references read in Update must be
        // assigned.
        if (coinText != null)
        {
            coinText.text = DCG_DataManager.instance.coinCount.ToString();
        }

        // For example, 35 coins against a target of 50 displays "35/50".
        levelCoinText.text = DCG_LevelController.controller.coinCount.ToString() + "/" + DCG_LevelController.controller.currentLevelInfo.targetCoinCount.ToString();
        // Only increases trigger the popup. For example, with lastCoin at 20 and coinCount at 35,
        // the label shows "+15" and lastCoin becomes 35.
        if (DCG_LevelController.controller.coinCount > lastCoin)
        {
            // The coroutine is started by its string name, so renaming IE_AddCoin would silently
            // stop the popup.
            StartCoroutine("IE_AddCoin", (DCG_LevelController.controller.coinCount - lastCoin));
            lastCoin = DCG_LevelController.controller.coinCount;
        }

        // showOverPanel activates overPanel, which blocks this branch on later frames. Ending the
        // level therefore banks coins, stops customers and clears cooking only once.
        if (!overPanel.activeSelf && DCG_LevelController.controller.isLevelFinish)
        {
            showOverPanel();

            DCG_CustomerController.controller.StopCreateCustomer();
            DCG_CookingController.controller.CleanCooking();
        }

        timeFillImage.fillAmount = DCG_LevelController.controller.countDownTime / DCG_LevelController.controller.currentLevelInfo.levelTime;

        // Only the music state is read. The toggle handler always sets music and sound together,
        // so the two stay in step.
        soundToggle.isOn = DRADELIX_AudioManager.instance.GetMusicIsOpen();
    }

    IEnumerator IE_AddCoin(int count)
    {
        addCoinText.gameObject.SetActive(true);
        addCoinText.text = "+" + count.ToString();
        yield return new WaitForSeconds(1.0f);
        addCoinText.gameObject.SetActive(false);
    }

    /// <summary>
    /// Diffuse returns false when it shows nothing, and an interstitial ad is shown instead.
    /// timeScale is reset because pausing sets it to 0 and the value survives the scene reload,
    /// which rebuilds every panel from scratch.
    /// </summary>
    public void OnHomeClick()
    {
        DRADELIX_AudioManager.instance.PlaySound("sound_button_click");

        if (!DiffuseManager.instance.Diffuse(this, 5))
        {
            NativePlugin.ShowInsertAd();
        }

        Time.timeScale = 1.0f;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void OnCoinClick()
    {
        DRADELIX_AudioManager.instance.PlaySound("sound_button_click");

        showStorePanel();
    }

    private void showCoin()
    {
        coinTextObj.transform.localPosition = initCoinLocalPosition;

        // The text jumps 400 units up almost instantly and then falls back elastically over 2
        // seconds. The target y is read after the reset above, so it ends at
        // initCoinLocalPosition.y.
        DOTween.Sequence()
               .Append(coinTextObj.transform.DOLocalMoveY(initCoinLocalPosition.y + 400.0f, 0.0001f))
               .Append(coinTextObj.transform.DOLocalMoveY(coinTextObj.transform.localPosition.y, 2.0f).SetEase(Ease.InOutElastic));
    }

    private void hideCoin()
    {
        // Moves 400 units up from wherever the text currently sits. showCoin later snaps it back.
        coinTextObj.transform.DOLocalMoveY(coinTextObj.transform.localPosition.y + 400.0f, 1.5f).SetEase(Ease.OutQuad);
    }

    public void OnMoreGameClick()
    {
        DRADELIX_AudioManager.instance.PlaySound("sound_button_click");

        NativePlugin.ShowMoreGame();
    }

    /// <summary>
    /// The tutorial is shown only when its panel is assigned and the data manager still asks for
    /// it. Otherwise the game and target panels open directly.
    /// </summary>
    public void OnStartGameClick()
    {
        DRADELIX_AudioManager.instance.PlaySound("sound_button_click");

        DiffuseManager.instance.HideThumb();

        hideMainPanel();

        if (explainPanel != null && DCG_DataManager.instance.IsShowExplain())
        {
            showExplainPanel();
        }
        else
        {
            showGamePanel();
            showTargetPanel();
        }
    }

    public void OnShopClick()
    {
        DRADELIX_AudioManager.instance.PlaySound("sound_button_click");

        showShopPanel();
    }

    /// <summary>
    /// One toggle controls music and sound together, and the choice is saved right away.
    /// </summary>
    public void OnAudioToggleClick()
    {
        DRADELIX_AudioManager.instance.PlaySound("sound_button_click");

        if (soundToggle.isOn)
        {
            DRADELIX_AudioManager.instance.SetMusicState(true);
            DRADELIX_AudioManager.instance.SetSoundState(true);
        }
        else
        {
            DRADELIX_AudioManager.instance.SetMusicState(false);
            DRADELIX_AudioManager.instance.SetSoundState(false);
        }

        DRADELIX_AudioManager.instance.SaveAudioData();
    }

    private void showMainPanel()
    {
        NativePlugin.HideBannerAd();

        mainPanel.SetActive(true);

        showCoin();

        // After the shake, the title bobs 50 units up and back forever, because the yoyo loop
        // count is -1. Both end points are fixed when the sequence is built.
        titleObj.transform.DOShakeScale(1.0f, 1.0f, 10, 90.0f, true).OnComplete(() =>
        {
            DOTween.Sequence()
                   .Append(titleObj.transform.DOLocalMoveY(titleObj.transform.localPosition.y + 50.0f, 1.5f))
                   .Append(titleObj.transform.DOLocalMoveY(titleObj.transform.localPosition.y, 1.0f))
                   .SetLoops(-1, LoopType.Yoyo);
        });

        //Main Bottom
        DOTween.Sequence()
               .Append(mainBottomObj.transform.DOLocalMoveY(mainBottomObj.transform.localPosition.y - 400.0f, 0.0001f))
               .Append(mainBottomObj.transform.DOLocalMoveY(mainBottomObj.transform.localPosition.y, 2.0f).SetEase(Ease.InOutElastic));

        //Audio
        DOTween.Sequence()
               .Append(soundToggle.transform.DOLocalMoveY(soundToggle.transform.localPosition.y + 400.0f, 0.0001f))
               .Append(soundToggle.transform.DOLocalMoveY(soundToggle.transform.localPosition.y, 2.0f).SetEase(Ease.InOutElastic));
    }

    /// <summary>
    /// Uses world-space moves for the toggle and the bottom bar, while showMainPanel uses local
    /// moves. The menu and both preview canvases are deactivated only when the bottom bar's 1.5
    /// second slide completes. Each preview canvas must carry a CanvasGroup for its fade.
    /// </summary>
    private void hideMainPanel()
    {
        NativePlugin.HideBannerAd();

        hideCoin();

        titleObj.transform.GetComponent<Image>().DOFade(0, 1.3f);

        soundToggle.gameObject.transform.DOMoveY(soundToggle.gameObject.transform.position.y + 400.0f, 1.5f).SetEase(Ease.OutQuad);

        if (showCustomerCanvas != null)
        {
            showCustomerCanvas.GetComponent<CanvasGroup>().DOFade(0, 1.3f);
        }

        if (showCookingCanvas != null)
        {
            showCookingCanvas.GetComponent<CanvasGroup>().DOFade(0, 1.3f);
        }

        mainBottomObj.transform.DOMoveY(mainBottomObj.transform.position.y - 400.0f, 1.5f).SetEase(Ease.OutQuad).OnComplete(() => {
            mainPanel.SetActive(false);

            if (showCustomerCanvas != null)
            {
                showCustomerCanvas.SetActive(false);
            }

            if (showCookingCanvas != null)
            {
                showCookingCanvas.SetActive(false);
            }
        });
    }

    public void OnPauseClick()
    {
        DRADELIX_AudioManager.instance.PlaySound("sound_button_click");

        // Freezes scaled time. For that reason the pause panel's grow tween runs on unscaled time.
        Time.timeScale = 0.0f;

        showPausePanel();
    }

    private void showGamePanel()
    {
        NativePlugin.HideBannerAd();

        showCoin();

        gamePanel.SetActive(true);

        DOTween.Sequence()
               .Append(gamePanel.transform.DOLocalMoveY(gamePanel.transform.localPosition.y + 400.0f, 0.0001f))
               .Append(gamePanel.transform.DOLocalMoveY(gamePanel.transform.localPosition.y, 2.0f).SetEase(Ease.InOutElastic));
    }

    public void OnResumeClick()
    {
        DRADELIX_AudioManager.instance.PlaySound("sound_button_click");

        // timeScale is restored before hidePausePanel, because its shrink tween runs on scaled
        // time and would not advance while time is frozen.
        Time.timeScale = 1.0f;

        hidePausePanel();
    }

    private void showPausePanel()
    {
        NativePlugin.ShowBannerAd();

        pausePanel.SetActive(true);

        pausePanel.transform.localScale = Vector3.zero;
        pausePanel.transform.DOScale(1.0f, 1.5f).SetEase(Ease.OutElastic).SetUpdate(true);
    }

    private void hidePausePanel()
    {
        NativePlugin.HideBannerAd();

        pausePanel.transform.localScale = Vector3.one;
        pausePanel.transform.DOScale(0.0f, 0.5f).SetEase(Ease.OutQuint).OnComplete(() => {
            pausePanel.SetActive(false);
        });
    }

    /// <summary>
    /// Starts customer spawning and the level countdown, and resets the cooking step to 0 for the
    /// new round.
    /// </summary>
    public void OnStartTargetClick()
    {
        DRADELIX_AudioManager.instance.PlaySound("sound_button_click");

        hideTargetPanel();

        if (cookingObj != null)
        {
            cookingObj.SetActive(true);
        }

        DCG_CustomerController.controller.StartCreateCustomer();
        DCG_LevelController.controller.StartLevel();

        DCG_CookingController.controller.currentStep = 0;
    }

    private void showTargetPanel()
    {
        NativePlugin.ShowBannerAd();

        // Reset here so a fresh level or restart counts coin gains from zero.
        lastCoin = 0;

        targetPanel.SetActive(true);
        targetPanel.transform.localScale = Vector3.zero;
        targetPanel.transform.DOScale(1.0f, 1.5f).SetEase(Ease.OutElastic);

        if (LocalizationManager.instance.IsChinese())
        {
            // For example, level 3 with 60 seconds shows "TARGET 3" and "60S", or the Chinese
            // equivalents.
            levelText.text = "目标 " + DCG_LevelController.controller.currentLevel.ToString();
            levelTimeText.text = DCG_LevelController.controller.currentLevelInfo.levelTime.ToString() + "秒";
        }
        else
        {
            levelText.text = "TARGET " + DCG_LevelController.controller.currentLevel.ToString();
            levelTimeText.text = DCG_LevelController.controller.currentLevelInfo.levelTime.ToString() + "S";
        }
         
        levelTargetCoinCountText.text = DCG_LevelController.controller.currentLevelInfo.targetCoinCount.ToString();
    }

    private void hideTargetPanel()
    {
        NativePlugin.HideBannerAd();

        targetPanel.transform.localScale = Vector3.one;
        targetPanel.transform.DOScale(0.0f, 0.5f).SetEase(Ease.OutQuint).OnComplete(() => {
            targetPanel.SetActive(false);
        });
    }

    /// <summary>
    /// The level's coins are added to the saved total immediately, whether the target was met or
    /// not. The success or failure details appear 0.2 seconds later through a coroutine started by
    /// name.
    /// </summary>
    private void showOverPanel()
    {
        NativePlugin.ShowBannerAd();

        overPanel.SetActive(true);

        overPanel.transform.localScale = Vector3.zero;
        overPanel.transform.DOScale(1.0f, 1.5f).SetEase(Ease.OutElastic);

        StartCoroutine("IE_showOverPanel", 0.2f);

        DCG_DataManager.instance.AddCoin(DCG_LevelController.controller.coinCount);
    }

    IEnumerator IE_showOverPanel(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        if (DCG_LevelController.controller.isTargetSuccess)
        {
            DRADELIX_AudioManager.instance.PlaySound("sound_success");

            overSuccessPanel.SetActive(true);
            overFailPanel.SetActive(false);

            successCoinText.text = DCG_LevelController.controller.coinCount.ToString();
        }
        else
        {
            DRADELIX_AudioManager.instance.PlaySound("sound_fail");

            overSuccessPanel.SetActive(false);
            overFailPanel.SetActive(true);

            failCoinText.text = DCG_LevelController.controller.coinCount.ToString();
            failTargetCoinText.text = DCG_LevelController.controller.currentLevelInfo.targetCoinCount.ToString();

            // The paid restart is offered only after level 1. Its price is the level times 10, so
            // level 4 costs 40, the same amount OnRestartGameByCoin deducts.
            if (DCG_LevelController.controller.currentLevel > 1)
            {
                restartGameObj.SetActive(true);
                restartPayCoinCountText.text = (DCG_LevelController.controller.currentLevel * 10).ToString();
            }
            else
            {
                restartGameObj.SetActive(false);
            }
        }
    }

    private void hideOverPanel()
    {
        NativePlugin.HideBannerAd();

        overPanel.transform.localScale = Vector3.one;
        overPanel.transform.DOScale(0.0f, 0.5f).SetEase(Ease.OutQuint).OnComplete(() => {
            overPanel.SetActive(false);
        });
    }

    public void OnNextLevelClick()
    {
        DRADELIX_AudioManager.instance.PlaySound("sound_button_click");

        if (!DiffuseManager.instance.Diffuse(this, 5))
        {
            NativePlugin.ShowInsertAd();
        }

        // Advances the level data before showTargetPanel, so the target panel shows the new
        // level's time and coin goal.
        DCG_LevelController.controller.ToNextLevelData();

        hideOverPanel();
        showTargetPanel();
    }

    public void OnRestartGameByCoin()
    {
        DRADELIX_AudioManager.instance.PlaySound("sound_button_click");

        // ReduceCoin reports whether the player could pay. When they cannot, the store opens
        // instead of restarting.
        if (DCG_DataManager.instance.ReduceCoin(DCG_LevelController.controller.currentLevel * 10))
        {
            if (!DiffuseManager.instance.Diffuse(this, 5))
            {
                NativePlugin.ShowInsertAd();
            }

            restartGame();
        }
        else
        {
            showStorePanel();
        }
    }

    public void OnRestartGameByVideo()
    {
        DRADELIX_AudioManager.instance.PlaySound("sound_button_click");

        // ShowVideoAd returning false means no video was available. A message in the current
        // language is shown instead.
        if (NativePlugin.ShowVideoAd())
        {
            restartGame();
        }
        else
        {
            if (LocalizationManager.instance.IsChinese())
            {
                showDialogPanel("没有可以观看的视频，请使用其它方式");
            }
            else
            {
                showDialogPanel("No ads can be viewed, please choose other ways.");
            }
        }
    }

    private void restartGame()
    {
        // Stores the level below the current one as finished, then resets the current level's
        // data, before the target panel reads it.
        DCG_DataManager.instance.SaveFinishLevel(DCG_LevelController.controller.currentLevel - 1);
        DCG_LevelController.controller.ToRestartLevelData();

        hideOverPanel();
        showTargetPanel();
    }

    public void OnShopCloseClick()
    {
        DRADELIX_AudioManager.instance.PlaySound("sound_button_click");

        hideShopPanel();
    }

    public void OnUnlockByCoinClick(int index)
    {
        DRADELIX_AudioManager.instance.PlaySound("sound_button_click");

        // Items that are already unlocked return early, so they are never charged twice.
        if (DCG_DataManager.instance.IsUnlock(unlockInfos[index].key))
        {
            return;
        }

        if (DCG_DataManager.instance.ReduceCoin(unlockInfos[index].unlockCoin))
        {
            DCG_DataManager.instance.SaveUnlock(unlockInfos[index].key);
            setUnlockState(index);
        }
        else
        {
            showStorePanel();
        }
    }

    /// <summary>
    /// Only plays the click sound.
    /// </summary>
    public void OnUnlockByIAPClick(int index)
    {
        DRADELIX_AudioManager.instance.PlaySound("sound_button_click");
    }

    private void showShopPanel()
    {
        NativePlugin.ShowBannerAd();

        shopPanel.SetActive(true);
        shopPanel.transform.localScale = Vector3.zero;
        shopPanel.transform.DOScale(1.0f, 1.5f).SetEase(Ease.OutElastic);

        for (int x = 0; x < unlockInfos.Length; x++)
        {
            // The price goes into the first Text found under the coin badge. Items the data
            // manager reports as unlocked then lose their lock and price. Nothing here turns these
            // objects back on.
            if (unlockInfos[x].lockCoinObj.transform.GetComponentInChildren<Text>() != null)
            {
                unlockInfos[x].lockCoinObj.transform.GetComponentInChildren<Text>().text = unlockInfos[x].unlockCoin.ToString();
            }

            if (DCG_DataManager.instance.IsUnlock(unlockInfos[x].key))
            {
                setUnlockState(x);
            }
        }
    }

    private void setUnlockState(int index)
    {
        unlockInfos[index].lockCoinObj.SetActive(false);
        unlockInfos[index].lockImageObj.SetActive(false);
    }

    private void hideShopPanel()
    {
        NativePlugin.HideBannerAd();

        shopPanel.transform.localScale = Vector3.one;
        shopPanel.transform.DOScale(0.0f, 0.5f).SetEase(Ease.OutQuint).OnComplete(() => {
            shopPanel.SetActive(false);
        });
    }

    public void OnStoreCloseClick()
    {
        DRADELIX_AudioManager.instance.PlaySound("sound_button_click");

        hideStorePanel();
    }

    public void OnIAPClick(int index)
    {
        DRADELIX_AudioManager.instance.PlaySound("sound_button_click");

        // The product id is "coin_" plus the index, so index 2 buys "coin_2".
        NativePlugin.IAPBuy("coin_" + index.ToString());
    }

    public void IAP_AddCoinCall(string index)
    {
        // The index arrives as a string. For example, "2" credits iapInfos[2].coin, and int.Parse
        // throws on text that is not a number.
        DCG_DataManager.instance.AddCoin(iapInfos[int.Parse(index)].coin);
    }

    private void showStorePanel()
    {
        NativePlugin.ShowBannerAd();

        storePanel.SetActive(true);

        storePanel.transform.localScale = Vector3.zero;
        storePanel.transform.DOScale(1.0f, 1.5f).SetEase(Ease.OutElastic);

        // Price and coin labels are rewritten each time the store opens, from the inspector
        // values.
        for (int x = 0; x < iapInfos.Length; x++)
        {
            iapInfos[x].moneyText.text = iapInfos[x].iapMoney;
            iapInfos[x].coinText.text = iapInfos[x].coin.ToString();
        }
    }

    private void hideStorePanel()
    {
        NativePlugin.HideBannerAd();

        storePanel.transform.localScale = Vector3.one;
        storePanel.transform.DOScale(0.0f, 0.5f).SetEase(Ease.OutQuint).OnComplete(() => {
            storePanel.SetActive(false);
        });
    }

    private void showExplainPanel()
    {
        NativePlugin.HideBannerAd();

        explainPanel.SetActive(true);

        explainPanel.transform.localScale = Vector3.zero;
        explainPanel.transform.DOScale(1.0f, 1.5f).SetEase(Ease.OutElastic);
    }

    private void hideExplainPanel()
    {
        NativePlugin.HideBannerAd();

        explainPanel.transform.localScale = Vector3.one;
        explainPanel.transform.DOScale(0.0f, 0.5f).SetEase(Ease.OutQuint).OnComplete(() => {
            explainPanel.SetActive(false);
        });
    }

    public void OnNextExplain()
    {
        DRADELIX_AudioManager.instance.PlaySound("sound_button_click");

        // Presses beyond the last sprite leave the image unchanged. The image shown before the
        // first press is whatever explainImage already holds.
        if (explainIndex < explainSprites.Length)
        {
            explainImage.sprite = explainSprites[explainIndex];
        }

        explainIndex++;

        // With 3 sprites, presses 1 to 3 show sprites 0 to 2. Press 4 pushes the index to 4, which
        // is greater than 3, so the tutorial closes, the level screens open and the tutorial is
        // marked as seen.
        if (explainIndex > explainSprites.Length)
        {
            hideExplainPanel();
            showGamePanel();
            showTargetPanel();

            DCG_DataManager.instance.SaveHideExplain();
        }
    }

    private void showDialogPanel(string text)
    {
        NativePlugin.ShowBannerAd();

        dialogPanel.SetActive(true);

        dialogPanel.transform.localScale = Vector3.zero;
        dialogPanel.transform.DOScale(1.0f, 1.5f).SetEase(Ease.OutElastic);

        dialogText.text = text;
    }

    private void hideDialogPanel()
    {
        NativePlugin.HideBannerAd();

        dialogPanel.transform.localScale = Vector3.one;
        dialogPanel.transform.DOScale(0.0f, 0.5f).SetEase(Ease.OutQuint).OnComplete(() => {
            dialogPanel.SetActive(false);
        });
    }

    public void OnDialogCloseClick()
    {
        DRADELIX_AudioManager.instance.PlaySound("sound_button_click");

        hideDialogPanel();
    }

    /// <summary>
    /// Satisfies DiffuseResponse. The codes it receives are not acted on.
    /// </summary>
    public void OnDiffuseResponse(ResponseCode code)
    {
        
    }
}
