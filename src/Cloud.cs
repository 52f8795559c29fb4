/*
 * Scrolls a cloud sideways from its starting x by speed times an elapsed time. That time runs ten
 * times faster during fever, and the position wraps into a 2000-unit window.
 */
using UnityEngine;


public class Cloud : MonoBehaviour {
    public float speed = 100f;

    private Transform _cachedTransform;
    private float _initialX;
    private CountUpTimer _timer;
    private float _t;

    private static float timeScale {
        get { return FeverManager.finder.cached.isRunning ? 10f : 1f; }
    }

    private void Awake() {
        // x軸の初期値を記録しておきます
        _cachedTransform = transform;
        _initialX = _cachedTransform.position.x;
    }

    private void Start() {
        // フィーバータイムがあったとしても雲の位置が不連続にならないようにタイマーをカスタムします
        _timer = CountUpTimer.StartNew(() => _t);
    }

    private void Update() {
        // タイマーをカスタムしているのでコルーチンを利用できません
        // フィーバータイムの有無で雲の速度が変わります
        _t += Time.deltaTime * timeScale;

        // 初期位置を基準に雲を動かします
        var x = _initialX;
        x += speed * _timer.elapsed;

        // 雲の表示が途切れないように微調整します
        x -= Mathf.RoundToInt(x / 2000f) * 2000f;

        // 雲の位置を修正します
        _cachedTransform.localPosition = _cachedTransform.localPosition.ReplaceX(x);
    }
}
