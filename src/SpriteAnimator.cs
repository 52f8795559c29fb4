using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Shows the atlas frames "{SpriteBaseName}{animationName}_{n}" (n from 1 to the last one the
/// sprite's atlas holds) one after another at fps.
/// </summary>
public class SpriteAnimator : MonoBehaviour
{
    public UISprite Sprite;
    public string SpriteBaseName;

    /// <summary>
    /// Raised each time the animation passes its last frame; a one-shot animation then stops
    /// on it.
    /// </summary>
    public event EventHandler<SpriteAnimatorEventArgs> AnimationLooped;

    string _frameBaseName;
    int _frameCount;
    int _frame;
    bool _loop;
    int _fps;
    float _elapsed;
    bool _playing;

    public void PlayAnimation(string animationName, bool loop, int fps)
    {
        _frameBaseName = SpriteBaseName + animationName + "_";
        _frameCount = 0;
        var atlas = Sprite.atlas;
        if (atlas)
            while (atlas.spriteNames.Contains(_frameBaseName + (_frameCount + 1))) _frameCount++;

        _loop = loop;
        _fps = fps;
        _frame = 0;
        _elapsed = 0f;
        _playing = _frameCount > 0;
        if (_playing) ShowFrame();
    }

    protected virtual void OnAnimationLooped(SpriteAnimatorEventArgs e)
    {
        if (AnimationLooped != null) AnimationLooped(this, e);
    }

    void ShowFrame()
    {
        Sprite.spriteName = _frameBaseName + (_frame + 1);
    }

    void Update()
    {
        if (!_playing || _fps <= 0) return;

        _elapsed += Time.deltaTime;
        var duration = 1f / _fps;
        while (_playing && _elapsed >= duration)
        {
            _elapsed -= duration;
            if (_frame + 1 < _frameCount)
            {
                _frame++;
                ShowFrame();
            }
            else
            {
                if (_loop)
                {
                    _frame = 0;
                    ShowFrame();
                }
                else
                {
                    _playing = false;
                }
                // A handler may start another animation, which resets the elapsed time.
                OnAnimationLooped(new SpriteAnimatorEventArgs());
            }
        }
    }
}
