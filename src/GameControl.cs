/*
 * Runs the startup sequence once, as a coroutine from Start: it restores time, blocks touch behind
 * the logo, loads config and UI, plays the tutorial movie on a first run, initializes the player,
 * then reopens touch, destroys the logo and calls the analytics and banner services. The static
 * PaushGame and PlayGame switch the global time scale between 0 and 1.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class GameControl : MonoBehaviour
{
    public GameObject LogoPIC;
    
    void Start()
    {
        StartCoroutine(StartGame());
    }
	
	IEnumerator StartGame()
    {
        // Runs first so WaitForSeconds, which counts scaled time, cannot stall if time was left at
        // scale 0.
        PlayGame();
        LogoPIC.SetActive(true);
        GameTouch.OpenTouch = false;
        yield return new WaitForSeconds(0.1f);
        ConfigLoad.InitConfig();

        yield return new WaitForSeconds(0.1f);
        UI_Manager._Ins.LoadALLUI();
        yield return new WaitForSeconds(1f);
        UI_Manager._Ins.ShowUI("UI_Ofen");
        yield return new WaitForSeconds(0.1f);
        UI_Manager._Ins.ShowUI("UI_Start");
        yield return new WaitForSeconds(0.1f);

        // The movie plays only when GameData.IsFrist is set.
        if (GameData.IsFrist)
        {
            Handheld.PlayFullScreenMovie("NewHandle.mp4", Color.black, FullScreenMovieControlMode.Hidden);
            yield return new WaitForSeconds(0.1f);
        }

        // Touch reopens only after the player is initialized.
        Player._Ins.InitGame();
        GameTouch.OpenTouch = true;
        Destroy(LogoPIC);
        yield return new WaitForSeconds(0.5f);

       
        UmengManager._Ins.FinishSpecialBasket(GameData.BasketType);

        yield return new WaitForSeconds(0.5f);
        admobdemo.instance.showBannerAD();
    }

    public static void PaushGame()
    {
        // Time scale 0 freezes scaled time and physics until PlayGame sets it back to 1.
        Time.timeScale = 0f;
    }

    public static void PlayGame()
    {
        Time.timeScale =1f;
    }
}
