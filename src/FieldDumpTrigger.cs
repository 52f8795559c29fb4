/*
 * Makes the Field on the same object dump its items when the save manager raises saving, and again
 * just before the Field screen is destroyed. Handlers are attached in Start and detached in
 * OnDestroy, where each manager is detached from only when its finder's Cached(true) check passes.
 */
using System;
using UnityEngine;

public class FieldDumpTrigger : MonoBehaviour
{
    private Field _field;

    private void Awake()
    {
        _field = GetComponent<Field>();
    }

    private void Start()
    {
        SaveManager.finder.cached.saving += OnSaving;
        ScreenManager.finder.cached.GetState("Field").beforeScreenDestroy += OnBeforeScreenViewDestroy;
    }

    private void OnDestroy()
    {
        if (SaveManager.finder.Cached(true))
        {
            SaveManager.finder.cached.saving -= OnSaving;
        }

        if (ScreenManager.finder.Cached(true))
        {
            ScreenManager.finder.cached.GetState("Field").beforeScreenDestroy -= OnBeforeScreenViewDestroy;
        }
    }

    private void OnSaving(object sender, EventArgs e)
    {
        _field.DumpItems();
    }

    private void OnBeforeScreenViewDestroy(object sender, EventArgs e)
    {
        _field.DumpItems();
    }
}
