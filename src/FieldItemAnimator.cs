/*
 * Plays a named animation from the metadata by loading its atlas from Resources, pointing the
 * sprite at it and starting playback at that animation's fps.
 */
using UnityEngine;

public class FieldItemAnimator : MonoBehaviour
{
    public SpriteAnimator spriteAnimator;
    public FieldItemMetadata metadata;

    public void PlayAnimation(string animationName, bool loop = false)
    {
        AnimationOnAtlas animation = metadata.GetAnimation(animationName);
        // Example: atlasName Tree loads Field Item Atlases/Tree/Tree.
        string atlasPath = string.Format("Field Item Atlases/{0}/{0}", animation.atlasName);
        spriteAnimator.Sprite.atlas = (UIAtlas)Resources.Load(atlasPath, typeof(UIAtlas));
        spriteAnimator.SpriteBaseName = animation.baseName;
        spriteAnimator.PlayAnimation(animation.animationName, loop, animation.fps);
    }
}
