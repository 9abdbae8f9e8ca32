using UnityEngine;

namespace NekoKaidan
{
/// <summary>
/// One step of the stair. A climbed block drops a short while later and takes the cat along if it
/// is still standing on it; a fire block makes the cat fall.
/// </summary>
public class Block : MonoBehaviour
{
    public BlockType type;
    public int step;                    // 何段目か
    public bool canFall = true;         // 登られた後に落ちるか
    public float fallDelay = 1.0f;      // 登られてから落ちるまでの秒数
    public GameController gameController;
    public CameraController cameraController;

    void Update()
    {
        // 落ちて画面から消えたら破棄
        if( !GetComponent<Rigidbody2D>().isKinematic && cameraController.isOutsideViewport(transform.position) )
        {
            Destroy(gameObject);
        }
    }

    // 登られた
    public void StartFall()
    {
        if( type == BlockType.Fire )
        {
            gameController.player.HitFireBlock();
        }
        if( canFall ) Invoke("Drop", fallDelay);
    }

    // 即落下
    public void ForceFall()
    {
        CancelInvoke("Drop");
        Drop();
    }

    void Drop()
    {
        GetComponent<Rigidbody2D>().isKinematic = false;
        // まだ乗っていたら一緒に落ちる
        if( gameController.gameState == GameController.GameState.Playing && gameController.stepCount == step )
        {
            gameController.player.StartFallWithBlock();
        }
    }
}
}
