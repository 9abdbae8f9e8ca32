/*
 * On the home screen, Escape (the Android back key) opens the native quit dialog instead of
 * pausing.
 */
using UnityEngine;

namespace NekoKaidan
{
public class HomeInputController : MonoBehaviour
{
    void Update()
    {
        if( Input.GetKeyDown(KeyCode.Escape) )
        {
            NativePlugin.ShowQuitDialog();
        }
    }
}
}
