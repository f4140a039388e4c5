/*
 * Holds the resource paths of the game's sound effects as static strings, one per effect, for the
 * code that plays them.
 */
using UnityEngine;

public static class VSoundData
{
    public static string EFFECT_DEAD = "Resources/Music/Dead.mp3";
    public static string EFFECT_GAMEEND = "Resources/Music/GameEnd.mp3";
    public static string EFFECT_JUMP = "Resources/Music/Jump.mp3";
    public static string EFFECT_RELIFE = "Resources/Music/Relife.mp3";
    public static string EFFECT_SAFEONFLOOR = "Resources/Music/SafeOnFloor.mp3";
    public static string EFFECT_SUPERJUMP = "Resources/Music/SuperJump.mp3";
}
