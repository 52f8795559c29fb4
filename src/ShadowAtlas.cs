/*
 * Clones an atlas and gives the copy a grey Custom/Shadow material over the same texture. The
 * returned dispose action destroys that material and the clone's object the first time it is
 * called; later calls do nothing.
 */
using UnityEngine;
using System;

public static class ShadowAtlas {
    public static UIAtlas Create(UIAtlas sourceAtlas, out Action dispose) {
        var atlas = (UIAtlas)UnityEngine.Object.Instantiate(sourceAtlas);

        var mat = new Material(Shader.Find("Custom/Shadow"));
        mat.color = new Color(0.4f, 0.4f, 0.4f);
        mat.mainTexture = atlas.texture;
        atlas.spriteMaterial = mat;

        bool disposed = false;
        dispose = () => {
            if (disposed) return;
            if (atlas) {
                UnityEngine.Object.Destroy(atlas.spriteMaterial);
                UnityEngine.Object.Destroy(atlas.gameObject);
            }
            disposed = true;
        };
        return atlas;
    }
}
