/*
 * Stores field items and the logout time in the "field" table of the saved game dictionary. The
 * time is kept as invariant-culture text and read back as a nullable DateTime.
 */
using System.Collections;
using UnityEngine;
using System;
using System.Globalization;

public class FieldData : MonoBehaviour, IFieldData
{
    private static AppSettings settings { get { return AppSettingsManager.cachedSettings; } }
    private static IDictionary game { get { return SaveManager.finder.cached.storage.game; } }
    private static IDictionary field
    {
        get { return (IDictionary)game.SetDefault("field", () => new Hashtable()); }
    }

    #region IFieldData implementation

    public IList fieldItems
    {
        // A missing entry starts as an empty list; the setter replaces the whole list.
        get { return (IList)field.SetDefault("items", () => new ArrayList()); }
        set { field["items"] = value; }
    }

    public DateTime? logoutTime
    {
        get
        {
            // A missing entry falls back to null, which the getter reports as no logout time.
            var time = (string)field.SetDefault("logout_time", () => null);
            if (time != null)
            {
                // Parsed with the invariant culture, the same one ToString uses when saving, so a
                // change of the device's language or region doesn't change how it reads.
                return DateTime.Parse(time, CultureInfo.InvariantCulture);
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
                // With the invariant culture's general format, the text holds whole seconds, so
                // any fraction of a second is not kept.
                field["logout_time"] = value.Value.ToString(CultureInfo.InvariantCulture);
            }
            else
            {
                // Stores null, which reads back as no logout time.
                field["logout_time"] = null;
            }
        }
    }

    #endregion
}
