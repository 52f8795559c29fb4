using System.Collections;
using UnityEngine;
using System;

/// <summary>
/// Field items and logout time, stored in the save dictionary.
/// </summary>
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
        get { return (IList)field.SetDefault("items", () => new ArrayList()); }
        set { field["items"] = value; }
    }

    public DateTime? logoutTime
    {
        get
        {
            // Stored as a string. A null value means no logout time was recorded.
            var time = (string)field.SetDefault("logout_time", () => (string)null);
            if (time != null)
            {
                // Parsed with the current culture, the same one ToString uses when saving.
                return DateTime.Parse(time);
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
                // Written with ToString, so reading it back depends on the culture at save time.
                field["logout_time"] = value.Value.ToString();
            }
            else
            {
                field["logout_time"] = null;
            }
        }
    }

    #endregion
}
