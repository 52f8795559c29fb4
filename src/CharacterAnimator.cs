/*
 * Drives a character's sprite animation. PlayAnimation picks a random animation of the requested
 * type from the character metadata, swaps in the atlas and base sprite name it needs, and plays it
 * with its loop flag and a frame rate scaled by timeScale. CharacterAtlases loads atlases from
 * Resources and builds idle sprites, optionally as a grey shadow copy, handing back a cleanup
 * action through a ref parameter.
 */
using UnityEngine;

public class CharacterAnimator : MonoBehaviour
{
    public SpriteAnimator controller;
    public CharacterMetadata character;

    public SpriteAnimator spriteAnimator
    {
        get { return controller; }
    }

    public AnimationOnAtlas PlayAnimation(string animationType, float timeScale = 1)
    {
        var anim = character.GetRandomAnimation(animationType);
        RefreshSpriteAnimator(anim);

        var loop = character.IsLoopAnimation(animationType);
        // For example, 12 fps with timeScale 0.5 plays at 6.
        var fps = Mathf.RoundToInt(anim.fps * timeScale);
        spriteAnimator.PlayAnimation(anim.animationName, loop, fps);

        return anim;
    }

    void RefreshSpriteAnimator(AnimationOnAtlas anim)
    {
        var characterId = character.id;
        // The DEFAULT id loads its atlases from the Normal folder.
        if (characterId == "DEFAULT")
        {
            characterId = "Normal";
        }
        spriteAnimator.Sprite.atlas = CharacterAtlases.LoadAtlas(characterId, anim.atlasName);
        spriteAnimator.SpriteBaseName = anim.baseName;
    }
}

public static class CharacterAtlases
{
    public static UIAtlas LoadAtlas(string characterId, string atlasName)
    {
        // For id Normal and atlas Normal_Idle1 this gives Character
        // Atlases/Normal/Normal_Idle1/Normal_Idle1.
        var path = string.Format("Character Atlases/{0}/{1}/{1}", characterId, atlasName);
        return (UIAtlas)Resources.Load(path, typeof(UIAtlas));
    }

    public static void MakeIdleSprite(UISprite sprite, string characterId, bool isShadow, ref System.Action clean)
    {
        // Clean
        if (clean != null)
        {
            clean();
            clean = null;
        }

        // Make
        var animName = "Idle1";
        var atlas = LoadAtlas(characterId, characterId + "_" + animName);
        
        if(isShadow)
        {
            // The shadow uses an instantiated copy of the atlas with its own tinted material, so
            // the shared atlas keeps its normal look.
            atlas = (UIAtlas)Object.Instantiate(atlas);
            var shadowMaterial = new Material(Shader.Find("Custom/Shadow"));
            shadowMaterial.color = new Color(0.4f, 0.4f, 0.4f);
            shadowMaterial.mainTexture = atlas.texture;
            atlas.spriteMaterial = shadowMaterial;
        }

        var spriteName = string.Format("{0}_{1}_1", characterId, animName);
        sprite.atlas = atlas;
        sprite.spriteName = spriteName;
        sprite.MakePixelPerfect();

        bool cleaned = false;
        clean = () =>
        {
            // The cleaned flag makes repeated calls harmless; only the shadow copy is destroyed,
            // because the loaded atlas is shared.
            if(cleaned)
            {
                return;
            }
            // Clean
            if(isShadow && atlas)
            {
                Object.Destroy(atlas.spriteMaterial);
                Object.Destroy(atlas.gameObject);
            }
            sprite.atlas = null;
            cleaned = true;
        };
    }
}
