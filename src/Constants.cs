/*
 * Shared colours for floating score numbers: red for obstacle hits, blue for stamina, COLOR_POOP
 * for ammo.
 */
using UnityEngine;

public static class Constants
{
    public static Color COLOR_RED = new Color(.83f, .043f, .043f);
    public static Color COLOR_BLUE = new Color(0, .075f, .459f);
    public static Color COLOR_POOP = new Color(.83f, .318f, .133f);
}
