// Plain stand-in for the app's analytics service (FenriVo.EventManager): each event is logged.
using UnityEngine;

namespace FenriVo
{
    public static class EventManager
    {
        public static void ButtonClick(string name)
        {
            Debug.Log("Analytics: ButtonClick " + name);
        }

        public static void InappShopButtonClick()
        {
            Debug.Log("Analytics: InappShopButtonClick");
        }
    }
}
