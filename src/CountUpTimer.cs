using System;
using UnityEngine;

/// <summary>
/// Seconds since the start on a clock (Time.time unless given); 0 before the first start.
/// </summary>
public class CountUpTimer
{
    Func<float> _clock;
    float _startTime;
    bool _running;

    public CountUpTimer() : this(() => Time.time)
    {
    }

    public CountUpTimer(Func<float> clock)
    {
        _clock = clock;
    }

    public static CountUpTimer StartNew(Func<float> clock)
    {
        var timer = new CountUpTimer(clock);
        timer.Start();
        return timer;
    }

    public float elapsed
    {
        get { return _running ? _clock() - _startTime : 0f; }
    }

    /// <summary>
    /// Starts counting; a timer already running keeps counting.
    /// </summary>
    public void Start()
    {
        if (_running) return;
        _startTime = _clock();
        _running = true;
    }

    public void Restart()
    {
        _running = false;
        Start();
    }
}
