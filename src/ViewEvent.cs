/*
 * Declares event identifiers in three blank-line groups; without explicit values, MenuActive is 0
 * and GameOver is 14.
 */
using UnityEngine;

public enum ViewEvent
{
    MenuActive,
    FreeCoins,
    BuyCar,
    ShowNextCar,
    ShowLastCar,
    Racing,

    Play,
    ExitGame,
    GameStart,
    GameRestart,
    ToMenu,
    SetSound,

    ShowPause,

    Collider,
    FreeLife,
    GameOver
}
