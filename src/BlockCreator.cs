/*
 * Lays out a stage's stair. Setup turns the run lengths in stage.blocks into a direction for each
 * step, starting from the start block. OnCreateBlock then creates blocks until it is aheadNum past
 * the given step or reaches the total. Each block moves one block width sideways and one height up
 * from the one before. A step listed in stage.fire also gets a fire block on the opposite side.
 */
using System.Collections.Generic;
using UnityEngine;

namespace NekoKaidan
{
/// <summary>
/// Lays the stair of a stage from the start block up, keeping aheadNum blocks ready above the cat.
/// A fire block is a trap beside the stair, on the side it does not go.
/// </summary>
public class BlockCreator : MonoBehaviour
{
    public Block block;                 // プレハブ
    public Sprite[] blockSprites;       // BlockType順
    public GameController gameController;
    public CameraController cameraController;
    public int aheadNum = 10;
    public int totalBlock { get; private set; }

    private Stage stage;
    private List<int> directions;       // 各段の置く向き
    private int createdNum;
    private Vector3 position;
    private Vector3 blockSize;

    public void Setup(Stage stage)
    {
        this.stage = stage;
        // The spacing comes from the prefab sprite's bounds, so the prefab's sprite size sets the
        // step size.
        blockSize = block.GetComponent<SpriteRenderer>().bounds.size;
        position = gameController.startBlock.transform.position;

        // blocksは同じ向きに続く段数の並び．区切りごとに向きが変わる
        directions = new List<int>();
        // For example, left false with blocks {3, 2} gives directions [1, 1, 1, -1, -1] and
        // totalBlock 5.
        int direction = stage.left ? -1 : 1;
        foreach( int run in stage.blocks )
        {
            for( int i = 0; i < run; i++ ) directions.Add(direction);
            direction *= -1;
        }
        totalBlock = directions.Count;
        createdNum = 0;
        OnCreateBlock(0);
    }

    public void OnCreateBlock(int step)
    {
        // Creates blocks up to step + aheadNum but never past totalBlock. With aheadNum 10, step 0
        // makes blocks 1 to 10, and a later call with step 3 adds 11 to 13.
        while( createdNum < totalBlock && createdNum < step + aheadNum )
        {
            // The pre-increment numbers blocks from 1, matching the step numbers and directions[no
            // - 1].
            CreateBlock(++createdNum);
        }
    }

    void CreateBlock(int no)
    {
        // position carries over between calls, so each block is placed relative to the one before.
        position.x += blockSize.x * directions[no - 1];
        position.y += blockSize.y;
        PutBlock(no, position, GetBlockType(no));

        // 炎ブロックは進む向きと逆の同じ段に置くわな
        if( System.Array.IndexOf(stage.fire, no) >= 0 )
        {
            Vector3 firePosition = position;
            // Subtracting twice the width puts the fire block one width on the other side of the
            // previous step. For example, after x = 2 with direction 1, the step lands at x = 3
            // and the fire block at x = 1, at the same height.
            firePosition.x -= 2 * blockSize.x * directions[no - 1];
            PutBlock(no, firePosition, BlockType.Fire);
        }
    }

    void PutBlock(int no, Vector3 blockPosition, BlockType type)
    {
        Block newBlock = Instantiate(block, blockPosition, Quaternion.identity) as Block;
        newBlock.transform.parent = transform;
        newBlock.type = type;
        newBlock.step = no;
        // fall段目までは登っても落ちない
        newBlock.canFall = no > stage.fall;
        newBlock.gameController = gameController;
        newBlock.cameraController = cameraController;
        // The sprite is picked by the BlockType value, so blockSprites must follow the enum order.
        newBlock.GetComponent<SpriteRenderer>().sprite = blockSprites[(int)type];
    }

    BlockType GetBlockType(int no)
    {
        // The last step is always the goal, even if it is listed as blind or front. Blind is
        // checked before front.
        if( no == totalBlock ) return BlockType.Goal;
        if( System.Array.IndexOf(stage.blind, no) >= 0 ) return BlockType.Blind;
        if( System.Array.IndexOf(stage.front, no) >= 0 ) return BlockType.Front;
        return BlockType.Normal;
    }
}
}
