/*
 * Spawns obstacles at a touched block and removes ones that have left the view. Awake builds a
 * list of sprite sets indexed by area number and measures a block from the block prefab.
 * CreateObstacle places each new obstacle at an offset counted in block units and gives it a
 * random sprite from its area's set. New obstacles are made children of this object so that Update
 * can check them against the camera viewport.
 */
using System.Collections;
using UnityEngine;
using Belravio;

namespace NekoKaidan
{
public class ObstacleController : MonoBehaviour
{
    public Obstacle obstacle;
    public GameObject block;
    public Sprite[] area1;
    public Sprite[] area4;
    public Sprite[] area5;
    public Sprite[] area6;
    public Sprite[] area7;
    public CameraController cameraController;

    private ArrayList areaSprites;
    private Vector3 blockSize;
    
    void Awake()
    {
        // エリア別に背景を格納するArrayListを生成する
        // 変化するエリア区分単位でリストを作る
        areaSprites = new ArrayList();
        // The list holds eight entries: areas 0 to 3 share area1 and areas 4 to 7 use area4 to
        // area7, so areaNo must lie between 0 and 7.
        areaSprites.Add(area1);
        areaSprites.Add(area1);
        areaSprites.Add(area1);
        areaSprites.Add(area1);
        areaSprites.Add(area4);
        areaSprites.Add(area5);
        areaSprites.Add(area6);
        areaSprites.Add(area7);
        
        SpriteRenderer spriteRenderer           = block.GetComponent<SpriteRenderer>();
        blockSize                               = spriteRenderer.bounds.size;
    }

    void Update()
    {
        // Destroys at most one off-screen child per frame by stopping after the first one found.
        foreach( Transform child in transform )
        {
            if( cameraController.isOutsideViewport( child.position ) )
            {
                Destroy(child.gameObject);
                break;
            }
        }
    }

    public void CreateObstacle(Transform targetTransform,int areaNo)
    {
        Obstacle newObstacle = Instantiate(obstacle,targetTransform.position,Quaternion.identity) as Obstacle;
        newObstacle.transform.parent = this.transform;

        Vector3 translate;
        // startPosition is in block units; for example (3, 1) with a block of (0.5, 0.4) moves the
        // obstacle by (1.5, 0.4).
        translate.x = newObstacle.startPosition.x * blockSize.x;
        translate.y = newObstacle.startPosition.y * blockSize.y;
        translate.z = 0;

        newObstacle.transform.position += translate;
        
        Sprite[] spritesArray = (Sprite[])areaSprites[areaNo];
        // The upper bound of the integer Range is exclusive, so every index is valid, but each
        // area array needs at least one sprite.
        int randomIndex = UnityEngine.Random.Range(0,spritesArray.Length);
        ChangeSprite( newObstacle, spritesArray[ randomIndex ] );
    }

    void ChangeSprite(Obstacle obstacle,Sprite sprite)
    {
        SpriteRenderer spriteRenderer = obstacle.GetComponent<SpriteRenderer>();
        spriteRenderer.sprite = sprite;
    }
}
}
