/*
 * Keeps four wall objects placed around the players every frame so both stay inside a bounded
 * area. Update takes players one and two, using player one for both when alone, and picks a depth
 * from config, or 26 while either player is in the ship. For each side it then either moves the
 * wall to the players' extreme coordinate plus that side's offset or, when that would cut into a
 * padded player or the empty ship is moving, grows the offset instead. ResizeWidth and
 * ResizeHeight shrink offsets back toward the defaults while the players draw together, and
 * SetWallSize reloads those defaults after scene transitions.
 */
using Entitas.Unity;
using DG.Tweening;
using System;
using UnityEngine;

public class InvisibleWall : EntitasMono<GameEntity, GameContext>, ISceneChangeStatusListener
{

    /// <summary>
    /// Set at the end of Start. OnEnable skips repositioning until then, since Unity calls OnEnable
    /// before Start.
    /// </summary>
    private bool initialised;

    public GameObject top;
    public GameObject bottom;
    public GameObject left;
    public GameObject right;
    private Vector3 lastPosition;

    /// <summary>
    /// Baseline offsets set by SetWallSize; Update also keeps defaultZ equal to wallDepth times
    /// depthMultiplier.
    /// </summary>
    private float defaultX;
    private float defaultZ;

    Collider[] colliders;
    public BoxCollider topCollider;
    public BoxCollider btmCollider;
    public BoxCollider leftCollider;
    public BoxCollider rightCollider;
    

    /// <summary>
    /// Wall positions from the previous frame, which the Check methods use to measure how far a
    /// target moved.
    /// </summary>
    private Vector3 lastLeft;
    private Vector3 lastRight;
    private Vector3 lastTop;
    private Vector3 lastBtm;

    /// <summary>
    /// Distance of each wall from the players' extreme coordinate. The Check and Resize methods
    /// grow and shrink these, and InvisibleWallHelper adds to them directly.
    /// </summary>
    public float rightOffset;
    public float leftOffset;
    public float topOffset;
    public float bottomOffset;
    /// <summary>
    /// Caps above which the Check methods stop growing offsets. InvisibleWallHelper raises them,
    /// and the Resize methods lower them, never below the default.
    /// </summary>
    public float maxWidth;
    public float maxHeight;

    /// <summary>
    /// Padding per body, set in Start: 0.195 on foot, 0.53 in the ship.
    /// </summary>
    float playerZSize;
    float shipZSize;

    /// <summary>
    /// Player separation on x and z from the previous frame, so the Resize methods act only while
    /// the players close in.
    /// </summary>
    float lastX;
    float lastZ;

    /// <summary>
    /// Base z offset before scaling: config maxInvisibleWallSize.y, or 26 while a player is in the
    /// ship.
    /// </summary>
    float wallDepth;
    /// <summary>
    /// Scene scale from SetWallSize: 1 in the overworld, 0.5 elsewhere.
    /// </summary>
    float depthMultiplier = 1f;

    void Start()
    {
        // SetWallSize reads wallDepth, so the config value is loaded first.
        wallDepth = AddressableSingletonScriptableObject<GameConfig>.Instance.player.maxInvisibleWallSize.y;
        SetWallSize();

        topCollider = top.GetComponent<BoxCollider>();
        btmCollider = bottom.GetComponent<BoxCollider>();
        leftCollider = left.GetComponent<BoxCollider>();
        rightCollider = right.GetComponent<BoxCollider>();

        colliders = new Collider[3];
        playerZSize = 0.195f;
        shipZSize = 0.53f;

        // Registering here lets OnSceneChangeStatus reload the defaults at each TransitOutroEnd.
        FrameworkContext gameContext = Contexts.sharedInstance.framework;
        if (gameContext.sceneCommandOwnerEntity != null)
        {
            gameContext.sceneCommandOwnerEntity.AddSceneChangeStatusListener(this);
        }
        initialised = true;
    }

    /// <summary>
    /// Gives the linked entity this transform and an InvisibleWall component that points at this
    /// GameObject.
    /// </summary>
    protected override void Link(GameEntity e)
    {
        e.AddTransform(transform);
        e.AddInvisibleWall(gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        GameEntity playerOneEntity = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
        GameEntity playerTwoEntity = Contexts.sharedInstance.game.GetEntityWithPlayerId(1);
        // With one player, both roles use player one, so the centres and extremes collapse to that
        // single position.
        if (playerTwoEntity == null) playerTwoEntity = playerOneEntity;


        #region Size
        if ((playerOneEntity.isInShip) || (playerTwoEntity.isInShip))
        {
            wallDepth = 26f;
        }
        else
        {
            wallDepth = AddressableSingletonScriptableObject<GameConfig>.Instance.player.maxInvisibleWallSize.y;
        }

        // A depth change, such as entering the ship in the overworld (26 × 1), moves defaultZ.
        // ResetHeight then lifts any smaller top, bottom or max height up to it. A lower defaultZ
        // leaves larger offsets for ResizeHeight.
        if (defaultZ != wallDepth * depthMultiplier)
        {
            defaultZ = wallDepth * depthMultiplier;
            ResetHeight();
        }
        #endregion

        //broders in the middle
        float zCenter = (playerOneEntity.transform.value.position.z + playerTwoEntity.transform.value.position.z) * 0.5f;
        // Midpoints keep each wall level with both players along its length: left and right walls
        // at the z midpoint, top and bottom at the x midpoint.
        float xCenter = (playerOneEntity.transform.value.position.x + playerTwoEntity.transform.value.position.x) * 0.5f;

        // All four checks run before the resizes. The last* fields are then set from the walls'
        // final positions, so the next frame measures movement from where each wall really stands.
        LeftCheck(playerOneEntity, playerTwoEntity, zCenter);
        RightCheck(playerOneEntity, playerTwoEntity, zCenter);
        TopCheck(playerOneEntity, playerTwoEntity, xCenter);
        BottomCheck(playerOneEntity, playerTwoEntity, xCenter);


        ResizeWidth(playerOneEntity, playerTwoEntity, zCenter);
        ResizeHeight(playerOneEntity, playerTwoEntity, xCenter);

           
        lastLeft = left.transform.position;
        lastRight = right.transform.position;
        lastTop = top.transform.position;
        lastBtm = bottom.transform.position;
    }



    /// <summary>
    /// Works out where each player counts as standing and how much padding it needs. While
    /// transitioning out of a building, that is the ship's position with ship padding. For other
    /// transitions it is the transition target with foot padding. Otherwise it is the current
    /// position, with ship padding when in the ship.
    /// </summary>
    void GetPositionAndSize(GameEntity P1, GameEntity P2, out Vector3 P1Position, out Vector3 P2Position, out float P1size, out float P2size)
    {
        P1size = playerZSize;
        P2size = playerZSize;

        P1Position = P1.transform.value.position;
        P2Position = P2.transform.value.position;

        if (P1.isInShip)
        {
            P1size = shipZSize;
        }

        if (P2.isInShip)
        {
            P2size = shipZSize;
        }


        if (P1.hasTransitioning)
        {
            if (P1.transitioning.transitionType == TransitionType.OutOfBuilding)
            {
                P1Position = Contexts.sharedInstance.game.playerShipEntity.transform.value.position;
                P1size = shipZSize;
            }
            else
            {
                P1Position = P1.transitioning.targetPosition;
                P1size = playerZSize;
            }
        }

        if (P2.hasTransitioning)
        {
            if (P2.transitioning.transitionType == TransitionType.OutOfBuilding)
            {
                P2Position = Contexts.sharedInstance.game.playerShipEntity.transform.value.position;
                P2size = shipZSize;
            }
            else
            {
                P2Position = P2.transitioning.targetPosition;
                P2size = playerZSize;
            }
        }
    }

    /// <summary>
    /// Example: players at x 4 and 6 with leftOffset 10 give a target of 6 - 10 = -4. The padded
    /// edges are 4 - 0.195 - 0.5 = 3.305 and 5.305, so the limit is 3.305. Since -4 lies below it,
    /// the wall moves unless the empty ship is moving.
    /// </summary>
    void LeftCheck(GameEntity P1, GameEntity P2, float zCenter)
    {
        float newXPosition = Mathf.Max(P1.transform.value.position.x, P2.transform.value.position.x) - leftOffset;
        Vector3 targetPos = new Vector3(newXPosition, 0, zCenter);

        Vector3 P1Position;
        Vector3 P2Position;
        float P1size;
        float P2size;
        GetPositionAndSize(P1, P2, out P1Position, out P2Position, out P1size, out P2size);

        #region assume player is in specific position
        float P1Offset = P1Position.x - P1size - 0.5f;
        float P2Offset = P2Position.x - P2size - 0.5f;



        //find the smaller offset
        float playerZOffset = 0;
        if (P1Offset < P2Offset)
        {
            playerZOffset = P1Offset;
        }
        else
        {
            playerZOffset = P2Offset;
        }
        #endregion

        if ((newXPosition < playerZOffset) && isShipMoving() == false)
        {
            //change wall to keeping with the player
            left.transform.position = targetPos;
        }
        else
        {
            // Otherwise the wall stays, and the offset grows by how far the target moved since the
            // last frame, unless it already reached maxWidth.
            float width = right.transform.position.x - left.transform.position.x;

            float newOffset = leftOffset;
            if (newOffset < maxWidth)
            {
                newOffset += Mathf.Abs((lastLeft - targetPos).x);
            }
            
            //calculate the new delusional offset to see if it is valid
            float newDelusionOffset = Mathf.Max(P1.transform.value.position.x, P2.transform.value.position.x) - newOffset;

            // The grown offset is kept only if the wall position it implies is no further left
            // than the current left wall, so the span to the right wall does not exceed the
            // present width.
            if (right.transform.position.x - newDelusionOffset <= width)
            {
                leftOffset = newOffset;
            }
        }
        lastLeft = targetPos;
    }

    /// <summary>
    /// Mirror of LeftCheck: the right wall sits rightOffset above the smaller player x and must lie
    /// beyond both players' padded right edges.
    /// </summary>
    void RightCheck(GameEntity P1, GameEntity P2, float zCenter)
    {
        float newXPosition = Mathf.Min(P1.transform.value.position.x, P2.transform.value.position.x) + rightOffset;
        Vector3 targetPos = new Vector3(newXPosition, 0, zCenter);

        Vector3 P1Position;
        Vector3 P2Position;
        float P1size;
        float P2size;
        GetPositionAndSize(P1, P2, out P1Position, out P2Position, out P1size, out P2size);

        #region assume player is in specific position
        //create default positions.
        float P1Offset = P1Position.x + P1size + 0.5f;
        float P2Offset = P2Position.x + P2size + 0.5f;

        //find the larger offset
        float playerZOffset = 0;
        if (P1Offset > P2Offset)
        {
            playerZOffset = P1Offset;
        }
        else
        {
            playerZOffset = P2Offset;
        }
        #endregion

        if ((newXPosition > playerZOffset) && isShipMoving()==false)
        {
            // Above the default, the wall holds and the offset shrinks instead. If the target
            // lands 0.4 beyond the previous wall position, rightOffset drops by 0.4.
            if (rightOffset <= defaultX)
            {
                right.transform.position = targetPos;
            }
            else
            {
                float HowMuchRightOffsetShouldDecrease = targetPos.x - lastRight.x;
                if (HowMuchRightOffsetShouldDecrease > 0)
                    rightOffset -= HowMuchRightOffsetShouldDecrease;
            }
        }
        else
        {
            float width = right.transform.position.x - left.transform.position.x;

            float newOffset = rightOffset;
            if (newOffset < maxWidth)
            {
                newOffset += Mathf.Abs((lastRight - targetPos).x);
            }

            //calculate the new delusional offset to see if it is valid
            float newDelusionOffset = Mathf.Min(P1.transform.value.position.x, P2.transform.value.position.x) + newOffset;

            // The grown offset is kept only if its position is no further right than the current
            // right wall.
            if (newDelusionOffset - left.transform.position.x <= width)
            {
                rightOffset = newOffset;
            }
        }
        lastRight = targetPos;
    }


    


    /// <summary>
    /// Each re-enable after Start snaps all four walls straight to their offset positions around
    /// the players, without the padding checks.
    /// </summary>
    protected override void OnEnable()
    {
        base.OnEnable();
        if (initialised == false) return;

        GameEntity playerOneEntity = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
        GameEntity playerTwoEntity = Contexts.sharedInstance.game.GetEntityWithPlayerId(1);
        if (playerTwoEntity == null) playerTwoEntity = playerOneEntity;

        //broders in the middle
        float zCenter = (playerOneEntity.transform.value.position.z + playerTwoEntity.transform.value.position.z) * 0.5f;
        float xCenter = (playerOneEntity.transform.value.position.x + playerTwoEntity.transform.value.position.x) * 0.5f;


        //topSide
        float newPosition = Mathf.Min(playerOneEntity.transform.value.position.z, playerTwoEntity.transform.value.position.z) + topOffset;
        Vector3 targetPos = new Vector3(xCenter, 0, newPosition);
        top.transform.position = targetPos;

        //rightSide
        float newXPosition = Mathf.Min(playerOneEntity.transform.value.position.x, playerTwoEntity.transform.value.position.x) + rightOffset;
        Vector3 targetPos2 = new Vector3(newXPosition, 0, zCenter);
        right.transform.position = targetPos2;

        //LeftSide
        float newXPosition2 = Mathf.Max(playerOneEntity.transform.value.position.x, playerTwoEntity.transform.value.position.x) - leftOffset;
        Vector3 targetPos3 = new Vector3(newXPosition2, 0, zCenter);
        left.transform.position = targetPos3;

        //btmSide
        float newPosition4 = Mathf.Max(playerOneEntity.transform.value.position.z, playerTwoEntity.transform.value.position.z) - bottomOffset;
        Vector3 targetPos4 = new Vector3(xCenter, 0, newPosition4);
        bottom.transform.position = targetPos4;
    }

    /// <summary>
    /// Same scheme on z: the top wall sits topOffset above the smaller player z and moves only when
    /// it is past both players' padded upper edges.
    /// </summary>
    void TopCheck(GameEntity P1, GameEntity P2, float xCenter)
    {
        float newPosition = Mathf.Min(P1.transform.value.position.z, P2.transform.value.position.z) + topOffset;
        Vector3 targetPos = new Vector3(xCenter, 0, newPosition);

        Vector3 P1Position;
        Vector3 P2Position;
        float P1size;
        float P2size;
        GetPositionAndSize(P1, P2, out P1Position, out P2Position, out P1size, out P2size);

        #region assume player is in specific position
        //create default positions.
        float P1Offset = P1Position.z + P1size + 0.5f;
        float P2Offset = P2Position.z + P2size + 0.5f;

        //find the larger offset
        float playerZOffset = 0;
        if (P1Offset > P2Offset)
        {
            playerZOffset = P1Offset;
        }
        else
        {
            playerZOffset = P2Offset;
        }
        #endregion

        if ((newPosition > playerZOffset) && isShipMoving() == false)
        {
            //change wall to keeping with the player
            top.transform.position = targetPos;
        }
        else
        {
            float height = top.transform.position.z - bottom.transform.position.z;

            float newOffset = topOffset;
            if (newOffset < maxHeight)
            {
                newOffset += Mathf.Abs((lastTop - targetPos).z);
            }

            //calculate the new delusional offset to see if it is valid
            float newDelusionOffset = Mathf.Min(P1.transform.value.position.z, P2.transform.value.position.z) + newOffset;

            if (newDelusionOffset - bottom.transform.position.z <= height)
            {
                topOffset = newOffset;
            }
        }
        lastTop = targetPos;
    }

    /// <summary>
    /// Mirror of TopCheck: the bottom wall sits bottomOffset below the larger player z, limited by
    /// the smaller padded lower edge.
    /// </summary>
    void BottomCheck(GameEntity P1, GameEntity P2, float xCenter)
    {
        float newPosition = Mathf.Max(P1.transform.value.position.z, P2.transform.value.position.z) - bottomOffset;
        Vector3 targetPos = new Vector3(xCenter, 0, newPosition);

        Vector3 P1Position;
        Vector3 P2Position;
        float P1size;
        float P2size;
        GetPositionAndSize(P1, P2, out P1Position, out P2Position, out P1size, out P2size);

        #region assume player is in specific position
        //create default positions.
        float P1Offset = P1Position.z - P1size - 0.5f;
        float P2Offset = P2Position.z - P2size - 0.5f;

        //find the smaller offset
        float playerZOffset = 0;
        if (P1Offset < P2Offset)
        {
            playerZOffset = P1Offset;
        }
        else
        {
            playerZOffset = P2Offset;
        }
        #endregion

        if ((newPosition < playerZOffset) && isShipMoving() == false)
        {
            bottom.transform.position = targetPos;
        }
        else
        {
            float height = top.transform.position.z - bottom.transform.position.z;

            float newOffset = bottomOffset;
            if (newOffset < maxHeight)
            {
                newOffset += Mathf.Abs((lastBtm - targetPos).z);
            }

            //calculate the new delusional offset to see if it is valid
            float newDelusionOffset = Mathf.Max(P1.transform.value.position.z, P2.transform.value.position.z) - newOffset;

            if (top.transform.position.z - newDelusionOffset <= height)
            {
                bottomOffset = newOffset;
            }
        }
        lastBtm = targetPos;
    }

    /// <summary>
    /// True only when the ship exists, has a positive moveSpeed and carries no players. The four
    /// checks then hold their walls and grow offsets instead.
    /// </summary>
    bool isShipMoving()
    {
        GameEntity ship = Contexts.sharedInstance.game.playerShipEntity;
        if ((ship != null) && (Contexts.sharedInstance.game.playerShipEntity.moveSpeed.value > 0) && (ship.playerReference.players.Count <= 0))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// While the players' x separation shrinks, each offset above defaultX drops by 0.05 per frame,
    /// and maxWidth drops by the same step for each, all clamped at defaultX. Example: both offsets
    /// at 10.03 with default 10 fall to 10, and maxWidth 12 falls by 0.1 to 11.9.
    /// </summary>
    void ResizeWidth(GameEntity P1, GameEntity P2, float zCenter)
    {
        float newWidth = Mathf.Abs(P1.transform.value.position.x - P2.transform.value.position.x);

        if (newWidth < lastX)
        {
            if (rightOffset > defaultX)
            {
                rightOffset -= 0.05f;

                maxWidth -= 0.05f;
                if (maxWidth < defaultX)
                {
                    maxWidth = defaultX;
                }

                if (rightOffset < defaultX)
                {
                    rightOffset = defaultX;
                }
            }

            if (leftOffset > defaultX)
            {
                leftOffset -= 0.05f;

                maxWidth -= 0.05f;
                if (maxWidth < defaultX)
                {
                    maxWidth = defaultX;
                }

                if (leftOffset < defaultX)
                {
                    leftOffset = defaultX;
                }
            }

            
        }
        lastX = newWidth;
    }

    /// <summary>
    /// Only raises values: any height below the new defaultZ is lifted to it.
    /// </summary>
    void ResetHeight()
    {
        if (maxHeight < defaultZ)
        {
            maxHeight = defaultZ;
        }

        if (topOffset < defaultZ)
        {
            topOffset = defaultZ;
        }

        if (bottomOffset < defaultZ)
        {
            bottomOffset = defaultZ;
        }
    }

    /// <summary>
    /// Vertical counterpart of ResizeWidth, with a smaller step of 0.01 per frame, clamped at
    /// defaultZ.
    /// </summary>
    void ResizeHeight(GameEntity P1, GameEntity P2, float xCenter)
    {
        float newheight = Mathf.Abs(P1.transform.value.position.z - P2.transform.value.position.z);

        if (newheight < lastZ)
        {
            if (topOffset > defaultZ)
            {
                topOffset -= 0.01f;

                maxHeight -= 0.01f;
                if(maxHeight < defaultZ)
                {
                    maxHeight = defaultZ;
                }

                if (topOffset < defaultZ)
                {
                    topOffset = defaultZ;
                }
            }

            if (bottomOffset > defaultZ)
            {
                bottomOffset -= 0.01f;

                maxHeight -= 0.01f;
                if (maxHeight < defaultZ)
                {
                    maxHeight = defaultZ;
                }

                if (bottomOffset < defaultZ)
                {
                    bottomOffset = defaultZ;
                }
            }
        }
        lastZ = newheight;
    }

    void ISceneChangeStatusListener.OnSceneChangeStatus(FrameworkEntity entity, SceneChangeStatus status)
    {
        if(status == SceneChangeStatus.TransitOutroEnd)
        {
            SetWallSize();
        }
    }

    /// <summary>
    /// Without a scene controller nothing changes. Overworld scenes use the full config size and
    /// other scenes half, so a config x of 10 gives defaultX 10 or 5. All offsets and caps are then
    /// overwritten with these defaults.
    /// </summary>
    void SetWallSize()
    {
        if (Contexts.sharedInstance.world.hasSceneController)
        {
            SceneController sceneController = Contexts.sharedInstance.world.sceneController.value;
            if (sceneController)
            {
                float sizeMultiplier = sceneController.sceneData.isOverworld ? 1.0f : 0.5f;
                defaultX = AddressableSingletonScriptableObject<GameConfig>.Instance.player.maxInvisibleWallSize.x * sizeMultiplier;
                depthMultiplier = sizeMultiplier;
                defaultZ = wallDepth * sizeMultiplier;
                maxWidth = rightOffset = leftOffset = defaultX;
                maxHeight = topOffset = bottomOffset = defaultZ;
            }
        }
    }

    /// <summary>
    /// Passing false makes physics ignore contacts between the ship's CharacterController and all
    /// four wall colliders; true restores them. Relies on the colliders fetched in Start.
    /// </summary>
    public void EnableWallColliderForShip(bool enable)
    {
        GameEntity ship = Contexts.sharedInstance.game.playerShipEntity;
        if (ship != null)
        {
            Physics.IgnoreCollision(ship.characterController.value, topCollider, !enable);
            Physics.IgnoreCollision(ship.characterController.value, btmCollider, !enable);
            Physics.IgnoreCollision(ship.characterController.value, leftCollider, !enable);
            Physics.IgnoreCollision(ship.characterController.value, rightCollider, !enable);
        }
    }
}
