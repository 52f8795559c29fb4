/*
 * Serializable record naming an animation on an atlas, with its frame rate.
 */
using System;
using UnityEngine;

[Serializable]
public class AnimationOnAtlas {
    public string baseName;
    public string animationName;
    public string atlasName;
    public int fps;
    public String extra;
}
