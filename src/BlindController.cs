using UnityEngine;

namespace NekoKaidan
{
/// <summary>
/// Covers the view for blindTime seconds after a blind block.
/// </summary>
public class BlindController : MonoBehaviour
{
    public GameObject blind;
    public float blindTime = 3.0f;

    public void StartBlind()
    {
        blind.SetActive(true);
        CancelInvoke("StopBlind");
        Invoke("StopBlind", blindTime);
    }

    public void StopBlind()
    {
        CancelInvoke("StopBlind");
        blind.SetActive(false);
    }
}
}
