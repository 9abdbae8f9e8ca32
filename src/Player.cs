/*
 * Moves the player cat one block diagonally for each climb or turn, and decides what the landing
 * block does. A climb triggers block creation, steps up and sideways by one block size, increments
 * GameController's shared stepCount and casts a line downward from two child transforms to find
 * the block underneath. Landing on a block runs its special effect and makes it start falling;
 * finding no block, or touching a fire block, pauses the cat for a second and then drops it under
 * physics. While falling, any block the cast hits is forced down and the cat's collider becomes a
 * trigger so it passes through.
 */
using UnityEngine;

namespace NekoKaidan
{
public class Player : MonoBehaviour
{
    public LayerMask groundLayer;   // 床
    public Block block;
    public GameController gameController;
    public BackgroundController backgroundController;
    public CameraController cameraController;
    private Transform linecastStart;
    private Transform linecastEnd;
    /// <summary>
    /// Either -1 or 1, and it multiplies the x step in Move; Turn flips it and passes it to the
    /// Animator.
    /// </summary>
    private int direction = -1;     // 進む方向
    public int catSEInterval = 20;
    
    private enum State
    {
        None,
        Climb,
        Turn,
        Move,
        Fall,
        Goal,
    }
    
    /// <summary>
    /// Goal and Fall block all further input; Move and Climb are only set briefly while a step is
    /// running.
    /// </summary>
    private State state;
    private Vector3 blockSize;
    private Animator animator;

    void Start()
    {
        animator            = GetComponent<Animator>();
        blockSize           = block.GetComponent<SpriteRenderer>().bounds.size;
        rigidBody           = GetComponent<Rigidbody2D>();

        // The cast runs from LinecastStart to LinecastEnd, so both child objects must exist on the
        // player.
        linecastStart       = transform.FindChild("LinecastStart");
        linecastEnd         = transform.FindChild("LinecastEnd");
        state               = State.None;
        triggerMoved        = false;
        animator.SetInteger( "Direction", direction );
    }

    void Update()
    {
        // Only checked while falling, to catch blocks the cat drops onto.
        if(state == State.Fall)CheckFallCollision();
    }

    // レイキャストして判定を探す
    void UpdatePlay()
    {
        // 通路またぎ判定
        Block groundBlock                   = null;
        // Only colliders on groundLayer count, and the hit object must carry a Block component to
        // count as ground.
        RaycastHit2D hit                    = Physics2D.Linecast (linecastStart.position, linecastEnd.position,groundLayer);

        if( hit.transform != null )
        {
            groundBlock                     = hit.transform.GetComponent<Block>();
        }
        // 着地した
        if( groundBlock != null ) HitGround(groundBlock);

        // 着地できていない
        else if( state != State.Fall )
        {
            // Skipped while already falling, so the fall is not started twice.
            NoGround();
        }
    }

    // ブロックの上から着地しているか
    void CheckFallCollision()
    {
        Block groundBlock                   = null;
        RaycastHit2D hit                    = Physics2D.Linecast (linecastStart.position, linecastEnd.position,groundLayer);
        if( hit.transform != null )
        {
            groundBlock                     = hit.transform.GetComponent<Block>();
        }

        if( groundBlock != null )
        {
            groundBlock.ForceFall();    // 即落下して炭になる
            Collider2D boxCollider2D        = GetComponent<BoxCollider2D>();
            // Once the block under the cat is forced down, the cat's collider becomes a trigger so
            // it keeps falling through instead of landing on it.
            boxCollider2D.isTrigger         = true;
        }
    }
    
    // 前か後ろに移動する
    private Rigidbody2D rigidBody;
    
    /// <summary>
    /// Set by each Move and cleared after the next ground check, so landing reactions run once per
    /// step.
    /// </summary>
    private bool triggerMoved;
    public FastEffect fastEffect;
    void Move()
    {
        // 位置日移動する
        Vector3 position                    = transform.position;

        // One step is exactly one block width sideways and one block height up, e.g. a 0.5 by 0.4
        // block moves the cat by (±0.5, 0.4).
        position.x                          += blockSize.x * direction;
        position.y                          += blockSize.y;
        transform.position                  = position;
        state                               = State.None;
        // GameController.stepCount is owned by GameController but advanced only here.
        gameController.stepCount++;
        triggerMoved                         = true;
        // The ground check runs right after the position change, so the landing is decided in the
        // same call as the step.
        UpdatePlay();
    }

    // もっと上に進む
    void Climb()
    {
        animator.SetTrigger("Climb");
        state                               = State.Move;
        // The block for the step is requested before Move increments stepCount.
        gameController.OnCreateBlock();
        Move();
    }

    // 向きを変える
    void Turn()
    {
        // A turn is a direction flip followed by an ordinary climb, so it also costs one step.
        direction                           *= -1;
        animator.SetInteger("Direction",direction);
        animator.SetTrigger("Turn");
        state                               = State.Climb;
        Climb();
    }
    
    // 落下する
    void Fall()
    {
        Belravio.Log.D( "Fall" );
        // Until now ReadyFall held the body kinematic; switching it off lets gravity take over.
        rigidBody.isKinematic               = false;    // 落下させる
        
        // The cast end is lowered by half a unit on each call so the falling check reaches blocks
        // further below.
        Vector3 pos                         = linecastEnd.position;
        pos.y                               += (-0.5f);
        linecastEnd.position                = pos;
        Belravio.Singleton<SoundManager>.Instance.PlaySE(SoundManager.SEType.Fall);
    }

    //-----------------------------------------------------
    // ボタン
    //-----------------------------------------------------
    
    // もっと上に進む
    public void OnClickClimb()
    {
        // Input is ignored once the cat is falling or has reached the goal.
        if (state == State.Goal || state == State.Fall) return;

        // ※途中で入力があった場合は途中
        if (state == State.Move || state == State.Climb)
        {
            // If a step is still in progress it is finished at once, and any pending Move invoke
            // is cancelled first so it cannot run twice.
            CancelInvoke("Move");
            Move();
        }

        state = State.Climb;
        Climb();
    }
    
    // 向きを変える
    public void OnClickTurn()
    {
        if (state == State.Goal || state == State.Fall) return;

        // ※途中で入力があった場合は途中
        if (state == State.Move || state == State.Climb)
        {
            CancelInvoke("Move");
            Move();
        }
		
        state = State.Turn;
        Turn();
    }

    // 足場と一緒に落下する
    public void StartFallWithBlock()
    {
        // Used when the block falls with the cat under it, so the drop starts at once with no
        // one-second wait.
        ReadyFall();
        Fall();
    }

    // 足場なしで落下開始
    private void ReadyFall()
    {
        animator.SetTrigger("Fall");
        // Kinematic freezes the cat in place during the pause before Fall, and setting Fall here
        // blocks any further input.
        rigidBody.isKinematic = true;
        state               = State.Fall;
        // GameController switches to Falling, shows the fall effect and removes any blindfold.
        gameController.OnFallPlayer();
        Belravio.Singleton<SoundManager>.Instance.PlaySE(SoundManager.SEType.Surprise);
        fastEffect.StopEffect();
    }

    //-----------------------------------------------------
    // ブロックタイプ別判定
    //-----------------------------------------------------
    
    // 着地できていない
    void NoGround()
    {
        Belravio.Log.D( "No Ground :" + state );
        // Unlike StartFallWithBlock, the drop is delayed by one second after the freeze.
        ReadyFall();
        Invoke("Fall",1.0f);
    }

    // 着地できた
    void HitGround(Block block)
    {
        // Reactions only run on the first ground check after a Move, which is what triggerMoved
        // marks.
        if( block != null && triggerMoved ) // triggerMoveは最初回だけ
        {
            // ゴール判定
            if (block.type == BlockType.Goal)
            {
                state = State.Goal;
                // The clear screen is delayed half a second, and Goal state blocks input during
                // that wait.
                Invoke("HitGoalBlock", 0.5f);
            }
            // 目隠し判定
            else if (block.type == BlockType.Blind)
            {
                HitBlindBlock();
            }
            // 障害物判定
            else if (block.type == BlockType.Front)
            {
                HitObstacleBlock();
            }
            // 鳴き声
            else if (gameController.stepCount % catSEInterval == 0)
            {
                // Only plain blocks reach this check; with catSEInterval 20 the cry plays on steps
                // 20, 40, 60 and so on.
                Belravio.Singleton<SoundManager>.Instance.PlaySE(SoundManager.SEType.Noise);
            }

            // 登った足場は短時間で消える
            block.StartFall();

            // 背景を切り替える
            backgroundController.Move(direction);
            
            // カメラの位置もあわせて移動
            cameraController.SetTargetPosition(transform.position);

            // SE再生
            Belravio.Singleton<SoundManager>.Instance.PlaySE(SoundManager.SEType.Climb);

            // タイムブースト
            fastEffect.ShowEffect(direction);
        }

        // Cleared even when no reaction ran, so only a new Move can enable the next one.
        triggerMoved = false;
    }

    // 目隠しブロックを踏んだ時の挙動
    public void HitBlindBlock()
    {
        // ゲームで目隠しさせる
        gameController.OnTouchBlindBlock();
        Belravio.Singleton<SoundManager>.Instance.PlaySE(SoundManager.SEType.Blind);
    }

    public void HitFireBlock()
    {
        // Ignored while already falling, so ReadyFall and the delayed Fall are not started twice.
        if( state == State.Fall ) return;

        ReadyFall();
        
        // 続けて入力無かったら落ちるの１秒待つ
        Invoke("Fall",1.0f);
    }

    public void HitObstacleBlock()
    {
        // 障害物を出現させる
        gameController.OnTouchObstacleBlock(transform);
    }

    private void HitGoalBlock()
    {
        gameController.OnGameClear();
    }
}
}
