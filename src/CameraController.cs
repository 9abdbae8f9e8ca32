/*
 * Moves the camera a share of the way to its target each frame. It ends the game when a falling
 * player leaves the view rectangle around the camera.
 */
using UnityEngine;

namespace NekoKaidan
{
/// <summary>
/// Follows the cat to each target position. A falling cat that leaves the view ends the game.
/// </summary>
public class CameraController : MonoBehaviour
{
    public GameController gameController;
    public float followRate = 0.2f;     // 1フレームで目標に寄る割合
    public float viewWidth = 8.0f;
    public float viewHeight = 12.0f;
    private Vector3 targetPosition;

    void Start()
    {
        targetPosition = transform.position;
    }

    void Update()
    {
        // With followRate 0.2 and a target 1 unit away, the camera moves 0.2, then 0.16, and so
        // on, closing in without a fixed arrival frame.
        transform.position += (targetPosition - transform.position) * followRate;

        if( gameController.gameState == GameController.GameState.Falling && isOutsideViewport(gameController.player.transform.position) )
        {
            gameController.OnGameOver();
        }
    }

    public void SetTargetPosition(Vector3 position)
    {
        // The camera keeps its own z.
        targetPosition = new Vector3(position.x, position.y, transform.position.z);
    }

    public bool isOutsideViewport(Vector3 position)
    {
        Vector3 distance = position - transform.position;
        // Uses half extents. With an 8 × 12 view, a point is outside when |dx| > 4 or |dy| > 6.
        return Mathf.Abs(distance.x) > viewWidth / 2 || Mathf.Abs(distance.y) > viewHeight / 2;
    }
}
}
