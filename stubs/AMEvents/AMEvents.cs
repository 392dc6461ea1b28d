// Plain stand-in for the app's ad service (AMEvents): popups always on, an interstitial always
// loaded, shows logged.
using System.Collections;
using UnityEngine;
using FenriVo;

namespace AMEvents
{
    public delegate void ChangeStatusHandler(string status, float velocity);

    public static class AMEvents
    {
        public static event ChangeStatusHandler ChangeStatus;
        public static event EmptyEventHandler EndShowStatus;

        public static bool isShowStartPopup() { return true; }

        public static bool isShowExitPopup() { return true; }

        /// <summary>
        /// Steps through the statuses but the last, one a second, then ends: the last status is the
        /// closing one. The steps run on the engine's clock, on a hidden object of their own.
        /// </summary>
        public static void SetStatus(string[] statuses, bool show)
        {
            GameObject go = new GameObject("AMEvents status");
            go.AddComponent<StatusRunner>().StartCoroutine(StepStatuses(statuses, go));
        }

        static IEnumerator StepStatuses(string[] statuses, GameObject go)
        {
            for (int i = 0; i < statuses.Length - 1; i++)
            {
                yield return new WaitForSeconds(1f);
                if (ChangeStatus != null) ChangeStatus(statuses[i], 0.5f);
            }
            yield return new WaitForSeconds(1f);
            if (EndShowStatus != null) EndShowStatus();
            UnityEngine.Object.Destroy(go);
        }

        public static void ShowExitInterstitials(bool quit)
        {
            Ad.Interstitial.Show("exit");
            if (quit)
                Application.Quit();
        }

        public static void OnApplicationInactive()
        {
            Ad.Interstitial.Show("inactive");
        }
    }

    /// <summary>Runs SetStatus's coroutine.</summary>
    class StatusRunner : MonoBehaviour { }
}

namespace AMEvents.Ad
{
    public static class Interstitial
    {
        public static event EmptyEventHandler Impression;

        public static bool IsInterstitialLoaded() { return true; }

        internal static void Show(string place)
        {
            Debug.Log("Ad: interstitial shown (" + place + ")");
            if (Impression != null) Impression();
        }
    }
}
