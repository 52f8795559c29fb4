using System;
using UnityEngine;

/// <summary>
/// Counts down from maxTime on a clock (Time.time unless given). It stays running at zero until
/// Reset or a restart.
/// </summary>
public class CountDownTimer
{
    Func<float> _clock;
    float _startTime;
    float _maxTime;
    bool _running;

    public CountDownTimer() : this(() => Time.time)
    {
    }

    public CountDownTimer(Func<float> clock)
    {
        _clock = clock;
    }

    public static CountDownTimer StartNew(float seconds)
    {
        var timer = new CountDownTimer();
        timer.Start(seconds);
        return timer;
    }

    #region Accessors

    public float maxTime
    {
        get { return _maxTime; }
    }

    public bool isRunning
    {
        get { return _running; }
    }

    /// <summary>
    /// Seconds left, never below 0; 0 when not running.
    /// </summary>
    public float current
    {
        get { return _running ? Mathf.Max(0f, _maxTime - (_clock() - _startTime)) : 0f; }
    }

    public bool isZero
    {
        get { return _running && current <= 0f; }
    }

    #endregion

    #region Methods

    public void Start(float seconds)
    {
        _maxTime = seconds;
        _startTime = _clock();
        _running = true;
    }

    public void Restart(float seconds)
    {
        Reset();
        Start(seconds);
    }

    public void Reset()
    {
        _running = false;
    }

    #endregion
}
