/*
 * Back-navigation contract, plus the view identifiers UIManager switches between.
 */
using UnityEngine;

public interface IUIView
{
    void OnBack(UI thizview);
}

public enum UI
{
    TITLE,
    LEVELSELECTION,
    GAMEOVER,
    CONTINUE,
    TIMESUP,
    LEVELCOMPLETED,
    GAMEPLAY,
    SETTINGS,
}
