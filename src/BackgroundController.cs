using UnityEngine;

namespace NekoKaidan
{
/// <summary>
/// The background of the area the cat has reached: a new area every areaSteps steps, 0 to 7.
/// </summary>
public class BackgroundController : MonoBehaviour
{
    public SpriteRenderer background;
    public Sprite[] areaSprites;        // エリア0〜7
    public int areaSteps = 5;
    public float moveX = 0.1f;          // 1段でずらす幅

    public void Setup()
    {
        CreateBackground(0);
    }

    public void CreateBackground(int step)
    {
        background.sprite = areaSprites[GetAreaNo(step)];
    }

    public int GetAreaNo(int step)
    {
        return Mathf.Min(step / areaSteps, 7);
    }

    // 猫と反対に少しずらして奥行きを出す
    public void Move(int direction)
    {
        Vector3 position = transform.localPosition;
        position.x -= moveX * direction;
        transform.localPosition = position;
    }
}
}
