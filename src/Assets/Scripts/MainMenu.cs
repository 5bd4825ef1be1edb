/*
 * Runs the main menu. It logs a Firebase event and shows DMAD's custom MoreFun on entry, hides it
 * when Play is pressed, and toggles the exit menu with Escape.
 */
using UnityEngine;
using Firebase.Analytics;
public class MainMenu : MonoBehaviour
{
    public GameObject exitMenu;

    // Use this for initialization
    void Start()
    {
        FirebaseAnalytics.LogEvent("MainMenu");
        DMAD.Instance.ShowCustomMoreFun();

        // The flag is forced to true afterwards, so only an entry that finds it false skips the
        // interstitial.
        if (Tk2dGameManager.Instance.isShowAd)
        {
            AdsCalling.Instance.ShowInterstitial();
        }
        Tk2dGameManager.Instance.isShowAd = true;
    }

    public void onRateUsClick()
    {
        Application.OpenURL(DMAD.Instance.ShowRateUs());
    }

    public void onMoreFunClick()
    {
        Application.OpenURL(DMAD.Instance.ShowMoreFun());
    }

    public void onExitClick()
    {
        Application.Quit();
    }

    public void onPlayClick()
    {
        // The custom MoreFun is hidden before leaving, since Start showed it.
        DMAD.Instance.HideCustomMoreFun();
        Application.LoadLevel("LevelSelection");
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (!exitMenu.activeSelf)
            {
                exitMenu.SetActive(true);
            }
            else
            {
                exitMenu.SetActive(false);
            }
        }
    }
}
