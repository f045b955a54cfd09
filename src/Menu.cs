/*
 * Keeps one ad controller alive across scenes. Awake gives MuestraPubli a default of 1, marks the
 * object to survive scene loads and removes duplicates. Start initializes the ad SDK, registers
 * the listener, preloads an interstitial and shows the banner a second later. Each show or hide
 * method acts only when MuestraPubli is 1. Ad events pause time while an interstitial is on screen
 * and resume it afterwards.
 */
using UnityEngine;

public class Menu : MonoBehaviour {

        public void MuestraCompleto()
        {
            if (PlayerPrefs.GetInt("MuestraPubli") == 1)
            {
                Debug.Log("Completo banner");

                if (AppLovin.HasPreloadedInterstitial())
                    AppLovin.ShowInterstitial();
            }
        }

        public void MuestraVideo()
        {

        }
        public void OcultaTodos()
        {
            Debug.Log("Oculta banner");
            if (PlayerPrefs.GetInt("MuestraPubli") == 1)
            {
                AppLovin.HideAd();
            }
        }

        public void MuestraBanner()
        {
            Debug.Log("Muestra Banner");
            if (PlayerPrefs.GetInt("MuestraPubli") == 1)
            {
                AppLovin.ShowAd(-10000f, -50000f);
            }
        }

        // GameObject siempre vivo
        public void Awake()
        {

            // The default is written only when the key is absent, so a stored 0 is kept and turns
            // every ad method into a no-op.
            if (!PlayerPrefs.HasKey("MuestraPubli"))
            {
                PlayerPrefs.SetInt("MuestraPubli", 1);
            }
            PlayerPrefs.Save();

            DontDestroyOnLoad(this);
            // An instance arriving with a reloaded scene finds the surviving one, counts more than
            // one and destroys its own object.
            if (FindObjectsOfType(GetType()).Length > 1)
            {
                Destroy(gameObject);
            }
        }

        public void onAppLovinEventReceived(string ev)
        {
            // The first three checks match substrings, but the failure event must match exactly.
            if (ev.Contains("DISPLAYEDINTER"))
            {
                // An ad was shown.  Pause the game.
                Time.timeScale = 0.0f;
            }
            else if (ev.Contains("HIDDENINTER"))
            {
                // Ad ad was closed.  Resume the game.
                AppLovin.PreloadInterstitial();
                // A new interstitial is preloaded as soon as one closes, so the next
                // MuestraCompleto has one ready.
                Time.timeScale = 1.0f;
            }
            else if (ev.Contains("LOADEDINTER"))
            {
                // An interstitial ad was successfully loaded.
                Time.timeScale = 1.0f;
            }
            else if (string.Equals(ev, "LOADINTERFAILED"))
            {
                // An interstitial ad failed to load.
                Time.timeScale = 1.0f;
            }
        }

        public void Start()
        {
            AppLovin.InitializeSdk();
                        AppLovin.SetUnityAdListener("publicidadadmob");

                        AppLovin.PreloadInterstitial();

            Invoke("MuestraBanner", 1);
        }


}
