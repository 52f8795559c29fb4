/*
 * Defines a field item type: spawn probability, harvested product and count, harvest delay and
 * named animations.
 */
using System.Linq;
using UnityEngine;

public class FieldItemMetadata : ScriptableObject
{
    public string id;
    public float probability;
    public string productItemType;
    public int productCount;
    public FieldItemAnimation[] animations;
    public float timeToBeHarvestable = 60.0f;

    public AnimationOnAtlas GetAnimation(string name)
    {
        // First throws if no animation has the given name.
        return animations.First(group => group.name == name).animation;
    }
}
