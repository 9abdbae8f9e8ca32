using UnityEngine;

namespace NekoKaidan
{
/// <summary>
/// Speed lines behind the cat for a moment after each step.
/// </summary>
public class FastEffect : MonoBehaviour
{
    public GameObject effect;
    public float showTime = 0.2f;
    public float offsetX = 0.5f;

    public void ShowEffect(int direction)
    {
        // 進む向きの反対側に出す
        effect.transform.localPosition = new Vector3(-direction * offsetX, 0, 0);
        effect.SetActive(true);
        CancelInvoke("StopEffect");
        Invoke("StopEffect", showTime);
    }

    public void StopEffect()
    {
        CancelInvoke("StopEffect");
        effect.SetActive(false);
    }
}
}
