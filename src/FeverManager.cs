/*
 * Runs a timed fever. StartFever starts a countdown and fever music. Each frame while it runs, the
 * field's item generator and every field item get the fever timeScale, so items added mid-fever
 * pick it up on the next frame. When the timer hits zero, the scales return to 1, field music
 * resumes and feverFinished is raised.
 */
using System;
using UnityEngine;

public class FeverManager : MonoBehaviour
{
    public static readonly ComponentFinderWithTag<FeverManager> finder = new ComponentFinderWithTag<FeverManager>("FeverManager");

    public float duration = 15.0f;
    public float timeScale = 100.0f;

    Field _field;
    FieldItemGenerator _fieldItemGenerator;
    CountDownTimer _timer;

    public float normalizedRemainingTime
    {
        // Valid only while a timer exists; with 6 of 15 seconds left it returns 0.4.
        get { return Mathf.Clamp01(_timer.current / _timer.maxTime); }
    }

    public bool isRunning
    {
        get { return _timer != null && _timer.isRunning; }
    }

    public event EventHandler feverStarted;
    public event EventHandler feverFinished;

    public void StartFever()
    {
        if (isRunning) return;

        _timer = CountDownTimer.StartNew(duration);
        BGMManager.finder.cached.PlayBGM(BGMType.Fever);

        OnFeverStarted(EventArgs.Empty);
    }

    protected virtual void OnFeverStarted(EventArgs e)
    {
        if (feverStarted != null)
            feverStarted(this, e);
    }

    protected virtual void OnFeverFinished(EventArgs e)
    {
        if (feverFinished != null)
            feverFinished(this, e);
    }

    void Awake()
    {
        _field = Field.finder.cached;
        _fieldItemGenerator = _field.GetComponent<FieldItemGenerator>();
    }

    void Update()
    {
        if (isRunning)
        {
            if (_timer.isZero)
            {
                _fieldItemGenerator.timeScale = 1;
                foreach (var fieldItem in _field.items)
                    fieldItem.timeScale = 1;
                // Dropping the timer makes isRunning false, so the finish branch runs once per
                // fever.
                _timer = null;
                BGMManager.finder.cached.PlayBGM(BGMType.Field);
                OnFeverFinished(EventArgs.Empty);
            }
            else
            {
                _fieldItemGenerator.timeScale = timeScale;
                foreach (var fieldItem in _field.items)
                    fieldItem.timeScale = timeScale;
            }
        }
    }
}
