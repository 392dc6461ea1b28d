/*
 * Static holder for a message string and an integer, kept across scene loads as static fields.
 */
using UnityEngine;

public static class ForKeyEscape
{
    public static string CurrentMessege;
    public static int toCore;
}
