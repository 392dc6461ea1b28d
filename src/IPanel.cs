/*
 * Contract for panel types, which must provide Init, Show and Hide.
 */
using UnityEngine;

    interface IPanel
    {
        void Init();
        void Show();
        void Hide();
    }
