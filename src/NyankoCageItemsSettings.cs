/// <summary>
/// Default item ids: "Cat" for the background type, "DEFAULT" for Ball, Tower and Litterbox, and
/// the base class default otherwise.
/// </summary>
public class NyankoCageItemsSettings : CageItemsSettings {
    public override string DefaultId(string type) {
        if (type == backgroundType) {
            return "Cat";
        }

        if (type == "Ball" || type == "Tower" || type == "Litterbox") {
            return "DEFAULT";
        }

        return base.DefaultId(type);
    }
}
