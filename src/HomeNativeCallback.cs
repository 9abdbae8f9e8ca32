/*
 * Handles the quit choice from the native dialog and hides the native clear screen after each
 * scene load.
 */
using UnityEngine;

namespace NekoKaidan
{
public class HomeNativeCallback : MonoBehaviour
{
    public void OnSelectQuitApp()
    {
        Application.Quit();
    }
    
    void OnLevelWasLoaded(int level) {
        NativePlugin.HideGameClear();
    }
}
}
