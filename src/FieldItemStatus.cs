/*
 * Pairs a field item's metadata with its birth time. The base status is never harvestable or
 * replaceable and ignores writes to harvestable; subclasses can override both.
 */
using System;
using UnityEngine;

/// <summary>
/// Serializable so name-to-animation pairs can be edited inside metadata assets.
/// </summary>
[Serializable]
public class FieldItemAnimation
{
    public string name;
    public AnimationOnAtlas animation;
}

public class FieldItemStatus
{
    private FieldItemMetadata _metadata;
    private DateTime _birthtime;

    public FieldItemMetadata metadata
    {
        get
        {
            return _metadata;
        }
        set
        {
            _metadata = value;
        }
    }

    public DateTime birthtime
    {
        get
        {
            return _birthtime;
        }
        set
        {
            _birthtime = value;
        }
    }

    public virtual bool harvestable { get { return false; } set { } }
    public virtual bool replaceableWithNewOne { get { return false; } }
}
