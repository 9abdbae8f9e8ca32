/*
 * Moves an obstacle sprite sideways with a sine bob, fading it in on spawn and out near the edge
 * before destroying it. Start randomizes bob height, bob speed and travel speed so obstacles
 * differ. Position changes in FixedUpdate by physics steps, while alpha changes in Update by
 * frames. Removal takes two steps: crossing destroyXPos starts the fade-out, and reaching zero
 * alpha destroys the object.
 */
using UnityEngine;

namespace NekoKaidan
{
public class Obstacle : MonoBehaviour
{
    public Vector3 startPosition;       // フェードさせた初期位置
    public float moveSpeed = 0.01f;     // 進む幅
    public float destroyXPos;            // 消滅を開始するX座標
    public int direction = -1;          // 進む方向
    private Renderer spriteRenderer;
    private int alphaDirection = 1;
    public float fadeSpeed = 0.05f; // 透明度が変化するスピード

    private float swingAdjustment = 0.25f; // 上下する幅調整
    private float sinAdjustment = 0.1f;   // sinカーブの調整
    private float baseY;
    private int frameCounter;

    // Use this for initialization
    void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        // Start runs after ObstacleController has offset the new obstacle, so the bob centres on
        // the final spawn height.
        baseY = transform.position.y;
        frameCounter = 0;
        swingAdjustment = UnityEngine.Random.Range(0.0f,0.2f);
        sinAdjustment = Random.Range(0.05f,0.1f);
        // With the default 0.01 the speed ends up between 0.01 and 0.025 units per physics step.
        moveSpeed = Random.Range(moveSpeed,moveSpeed + 0.015f);
        FadeIn();
    }

    void FixedUpdate()
    {
        // 移動処理
        Vector3 position = transform.position;
        
        position.x += (direction * moveSpeed);
        // The sine argument grows by sinAdjustment every step; at 0.1 one full bob takes about 63
        // steps.
        position.y = baseY + (Mathf.Sin(frameCounter++ * sinAdjustment) * swingAdjustment);
        transform.position = position;
    }

    // Update is called once per frame
    void Update()
    {
        UpdateAlpha();
        CheckDestroy();
    }

    // マテリアルに設定されている透明度を更新する
    private void UpdateAlpha()
    {
        Color color = spriteRenderer.material.color;

        // At fadeSpeed 0.05 a full fade from 0 to 1, or back, takes 20 frames, and the clamp stops
        // exactly at 0 or 1.
        color.a = Mathf.Clamp01(color.a + (alphaDirection * fadeSpeed));
        spriteRenderer.material.color = color;
    }

    private void FadeIn()
    {
        Color color = spriteRenderer.material.color;
        color.a = 0.0f;
        spriteRenderer.material.color = color;
        alphaDirection = 1;
    }

    // フェードアウトを開始する
    private void FadeOut()
    {
        alphaDirection = -1;
    }

    // 自身を消滅させるかどうかの判定
    private void CheckDestroy()
    {
        // The x test assumes leftward travel, which fits the default direction of -1.
        if(transform.position.x < destroyXPos && alphaDirection > 0)
        {
            FadeOut();
        }
        else if(spriteRenderer.material.color.a == 0 && alphaDirection < 0)
        {
            Destroy(gameObject);
        }
    }
}
}
