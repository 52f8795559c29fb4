/*
 * Keeps the login bonus's last update time and its total and consecutive login day counts in the
 * "login_bonus" table of the saved game dictionary. The time is stored as a DateTime binary value,
 * with -1 meaning that no time has been recorded.
 */
using System.Collections;
using UnityEngine;
using System;

public class LoginBonusData : MonoBehaviour, ILoginBonusData
{
    private static AppSettings settings { get { return AppSettingsManager.cachedSettings; } }
    private static IDictionary game { get { return SaveManager.finder.cached.storage.game; } }
    private static IDictionary loginBonus
    {
        get { return (IDictionary)game.SetDefault("login_bonus", () => new Hashtable()); }
    }

    #region ILoginBonusData implementation

    public DateTime? lastUpdatedAt
    {
        get
        {
            // A missing entry defaults to -1, so fresh data reads as no time.
            long binaryValue = Convert.ToInt64(loginBonus.SetDefault("last_updated_at", () => -1));
            if (binaryValue != -1L)
            {
                return DateTime.FromBinary(binaryValue);
            }
            else
            {
                return null;
            }
        }
        set
        {
            if (value != null)
            {
                // ToBinary keeps the full tick count and the DateTime kind, so FromBinary returns
                // the same moment.
                loginBonus["last_updated_at"] = value.Value.ToBinary();
            }
            else
            {
                loginBonus["last_updated_at"] = -1;
            }
        }
    }

    public int totalLoginDays
    {
        // Both day counts read as 0 until they are first written.
        get { return Convert.ToInt32(loginBonus.SetDefault("total_login_days", () => 0)); }
        set { loginBonus["total_login_days"] = value; }
    }

    public int continuousLoginDays
    {
        // The key text is what gets saved, so both accessors must spell it the same way to find
        // existing values.
        get { return Convert.ToInt32(loginBonus.SetDefault("continous_login_days", () => 0)); }
        set { loginBonus["continous_login_days"] = value; }
    }

    #endregion
}
