/*
 * Maps the Escape key, which is the Android back key, to the pause button, so it toggles pause and
 * plays the button sound.
 */
using UnityEngine;

namespace NekoKaidan
{
public class GameInputController : MonoBehaviour
{
    // Androidのバックキー
    public GameGUIController GUIController;

    void Update()
    {
        if( Input.GetKeyDown(KeyCode.Escape) )
        {
            GUIController.OnClickPauseButton();
        }
    }
}
}
