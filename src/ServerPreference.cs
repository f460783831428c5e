/*
 * Stores server-side weapon ownership flags and currency totals in Unity PlayerPrefs under fixed
 * string keys.
 */
using UnityEngine;

public class ServerPreference
{
    // Weapon purchase
    public const string SERVER_PURCAHSED_WEAPON_ID = "SERVER_PURCAHSED_WEAPON_ID";

    public static bool GetIsWeaponPurchased(int weaponId)
    {
        // The key is the constant with the id appended, so id 7 reads
        // "SERVER_PURCAHSED_WEAPON_ID7"; a key never set reads as 0, giving false.
        return PlayerPrefs.GetInt(SERVER_PURCAHSED_WEAPON_ID + weaponId) > 0;
    }

    public static void SetIsWeaponPurchased(int weaponId, bool flag)
    {
        // Stores 1 or 0 to match the greater-than-zero test in the getter.
        if (flag) {
            PlayerPrefs.SetInt(SERVER_PURCAHSED_WEAPON_ID + weaponId, 1);
        } else {
            PlayerPrefs.SetInt(SERVER_PURCAHSED_WEAPON_ID + weaponId, 0);
        }
    }

    public const int DEFAULT_CASH = 200;
    public const string SERVER_CASH_AMOUNT = "SERVER_CASH_AMOUNT";

    /// <summary>
    /// Overwrites the stored total rather than adding to it, as do the other setters below.
    /// </summary>
    public static void SetCash(int cash)
    {
        PlayerPrefs.SetInt(SERVER_CASH_AMOUNT, cash);
    }

    public const int DEFAULT_GOLD =	5;
    public const string SERVER_GOLD_AMOUNT = "SERVER_GOLD_AMOUNT";

    public static void SetGold(int gold)
    {
        PlayerPrefs.SetInt(SERVER_GOLD_AMOUNT, gold);
    }

    public const int DEFAULT_KP =	0;
    public const string SERVER_KP_AMOUNT = "SERVER_KP_AMOUNT";

    public static void SetKP(int kp)
    {
        PlayerPrefs.SetInt(SERVER_KP_AMOUNT, kp);
    }

    public const int DEFAULT_XP = 0;
    public const string SERVER_XP_AMOUNT = "SERVER_XP_AMOUNT";

    public static void SetXP(int xp)
    {
        PlayerPrefs.SetInt(SERVER_XP_AMOUNT, xp);
    }
}
