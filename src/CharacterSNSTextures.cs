/*
 * Loads a character's SNS image from Resources at Character SNS Images/{number}_{id};
 * Resources.Load gives null when the image is absent.
 */
using UnityEngine;

public static class CharacterSNSTextures
{
    public static Texture2D GetTexture(CharacterMetadata character)
    {
        var path = string.Format("Character SNS Images/{0}_{1}", character.number, character.id);
        return (Texture2D)Resources.Load(path, typeof(Texture2D));
    }
}
