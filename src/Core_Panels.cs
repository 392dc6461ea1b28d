/*
 * Hides slide panels: one overload hides those whose Side is in the given array, and the other
 * hides every panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class Conteiner
{
}

public static class HandelPanel
{
    public static void CloseAllPanel(List<SlidePanel> _panels, SlidePanel.Sides[] _sides)
    {
        foreach (var element in _panels)
        {
            foreach (var side in _sides)
            {
                // Stops at the first matching side, so each panel is hidden at most once.
                if (element.Side == side)
                {
                    element.Hide();
                    break;
                }
            }
        }
    }
    public static void CloseAllPanel(List<SlidePanel> _panels)
    {
        foreach (var element in _panels)
        {
            element.Hide();
        }
    }
}
