/*
 * Shared string keys for pool and resource lookups, kept in one place; SoundMgr spawns effect
 * sounds from the PoolSound pool name.
 */
using UnityEngine;

public static class PoolValueConst
{
    public static string PoolSprite = "spriteValue";
}

public static class PoolNameConst
{
    public static string PoolSound = "PoolSound";
}

public static class StrKeyConst
{
    public static string STRBest = "best";
    public static string ExitTip = "exitTip";
    public static string Language = "language";
    public static string NoADSpriteName = "no_adspritename";
   
}
