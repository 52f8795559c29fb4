/*
 * Saves and restores the sheep on a field. DumpItems writes each occupied holder's item as a
 * Hashtable of id, birthtime, state and holder id. LoadItems reads those back through LoadItem,
 * places them, then fills every still-empty holder with a new Normal sheep born now. Every newly
 * created sheep starts Woolly.
 */
using System;
using System.Collections;
using System.Linq;


public class NyankoFieldSettings : FieldSettings {
    public override void LoadItems(Field field, IList items) {
        var settings = AppSettingsManager.cachedSettings;
        foreach (IDictionary item in items) {
            string holderId;
            SheepStatus status;
            LoadItem(item, out status, out holderId);
            // First throws if no holder has the saved id.
            field.PlaceItemAt(status, field.itemHolders.First(h => h.id == holderId));
        }

        // The loop ends only when no holder reports empty, so each placement must fill its holder.
        while (true) {
            var holder = field.itemHolders.FirstOrDefault(h => h.isEmpty);
            // Relies on the implicit bool of a Unity object, so a null result from FirstOrDefault
            // ends the loop.
            if (holder) {
                var metadata = settings.fieldItems["Normal"];
                var status = CreateStatus(metadata, DateTime.UtcNow);
                field.PlaceItemAt(status, holder);
                continue;
            }

            break;
        }
    }

    public override IList DumpItems(Field field) {
        var items = new ArrayList();
        foreach (var holder in field.itemHolders) {
            var item = holder.item;
            if (item != null) {
                var status = (SheepStatus)item.status;
                var dict = new Hashtable();
                dict["id"] = item.metadata.id;
                // The birthtime is stored as ToBinary output, which LoadItem reverses with
                // FromBinary.
                dict["birthtime"] = status.birthtime.ToBinary();
                dict["state"] = status.state.ToString();
                dict["holder"] = holder.id;
                items.Add(dict);
            }
        }
        return items;
    }

    public override FieldItemStatus CreateStatus(FieldItemMetadata metadata, DateTime birthtime) {
        var status = new SheepStatus();
        status.metadata = metadata;
        status.birthtime = birthtime;
        status.state = SheepState.Woolly;
        return status;
    }

    public void LoadItem(IDictionary item, out SheepStatus status, out string holderId) {
        var settings = AppSettingsManager.cachedSettings;
        status = new SheepStatus();
        status.metadata = settings.fieldItems[Convert.ToString(item["id"])];
        status.birthtime = DateTime.FromBinary(Convert.ToInt64(item["birthtime"]));
        // Enum.Parse throws if the saved state name is not a SheepState member.
        status.state = (SheepState)Enum.Parse(typeof(SheepState), Convert.ToString(item["state"]));
        holderId = Convert.ToString(item["holder"]);
    }
}
