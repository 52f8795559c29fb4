/*
 * Keeps a count and a last-cleaning time in a "fun" Hashtable inside the game save dictionary. The
 * table and each default are created on first read.
 */
using System;
using System.Collections;
using UnityEngine;


public class FunData : MonoBehaviour, IFunData {
    public DateTime? lastCleanTime {
        get {
            // -1 means no time is stored; any other value is DateTime.ToBinary output, and setting
            // null writes -1 back.
            var time = Convert.ToInt64(fun.SetDefault("last_clean_time", () => -1));
            if (time == -1) {
                return null;
            }
            return DateTime.FromBinary(time);
        }
        set {
            fun["last_clean_time"] = value.HasValue ? value.Value.ToBinary() : -1L;
        }
    }

    public int funCount {
        get { return Convert.ToInt32(fun.SetDefault("count", () => 0)); }
        set { fun["count"] = value; }
    }

    private IDictionary game {
        get { return SaveManager.finder.cached.storage.game; }
    }

    private IDictionary fun {
        get { return (IDictionary)game.SetDefault("fun", () => new Hashtable()); }
    }
}
