/*
 * Widens an InvisibleWall when a given position comes near one of its walls, by adding to that
 * side's offset and the matching max. For a player, a position within 0.5 plus foot padding of a
 * wall adds the caller's offset amount. With ship set, the side grows by exactly the ship-padded
 * overlap, and the wall object itself moves out by that amount at once. On the top and bottom
 * sides the player-padding test is checked first, so the ship branch runs only when it fails; left
 * and right choose by the ship flag alone.
 */
using UnityEngine;
using UnityEngine.AI;

public class InvisibleWallHelper : MonoBehaviour
{
    /// <summary>
    /// Same paddings that InvisibleWall sets in Start.
    /// </summary>
    static float playerZSize = 0.195f;
    static float shipZSize = 0.53f;
    public static void CheckLeft(InvisibleWall wallScript, Vector3 position, float offset, bool ship = false)
    {
        //position should be the players' position
        float newXPosition = wallScript.left.transform.position.x + 0.5f + playerZSize;

        if (ship == true)
        {
            float newXPosition2 = wallScript.left.transform.position.x + 0.5f;
            float newPosition2 = position.x - shipZSize;

            if (newPosition2 < newXPosition2)
            {
                // Example: a left wall at x 0 and a ship at x 0.2 give an edge of 0.2 - 0.53 =
                // -0.33 against a limit of 0.5, so the wall, leftOffset and maxWidth all move out
                // by 0.83.
                float widthDelta = newXPosition2 - newPosition2;
                wallScript.leftOffset += widthDelta;
                wallScript.maxWidth += widthDelta;
                wallScript.left.transform.position = new Vector3(wallScript.left.transform.position.x - widthDelta, 0, wallScript.left.transform.position.z);
            }
        }
        else
        {
            // A player closer than 0.695 to the left wall adds the fixed offset to both leftOffset
            // and maxWidth. The wall itself is not moved here.
            if (position.x < newXPosition)
            {
                //add to max
                wallScript.maxWidth += offset;
                wallScript.leftOffset += offset;
            }
        }
    }

    public static void CheckTop(InvisibleWall wallScript, Vector3 position, float offset, bool ship = false)
    {
        //position should be the players' position
        float newPosition = wallScript.top.transform.position.z - 0.5f - playerZSize;
        if (position.z > newPosition)
        {
            //add to max
            wallScript.maxHeight += offset;
            wallScript.topOffset += offset;
        }
        else
        {
            if (ship == true)
            {
                float newPosition2 = wallScript.top.transform.position.z - 0.5f;
                float newPosition3 = position.z + shipZSize;

                if (newPosition3 > newPosition2)
                {
                    // Growth equals how far the ship's padded edge passes the point 0.5 inside the
                    // top wall.
                    float heightDelta = newPosition3 - newPosition2;
                    wallScript.topOffset += heightDelta;
                    wallScript.maxHeight += heightDelta;
                    wallScript.top.transform.position = new Vector3(wallScript.top.transform.position.x, 0, wallScript.top.transform.position.z + heightDelta);
                }
            }
        }
    }

    public static void CheckRight(InvisibleWall wallScript, Vector3 position, float offset, bool ship = false)
    {
        //position should be the players' position
        float newPosition = wallScript.right.transform.position.x - 0.5f - playerZSize;

        if (ship == true)
        {
            float newPosition2 = wallScript.right.transform.position.x - 0.5f;
            float newPosition3 = position.x + shipZSize;

            if (newPosition3 > newPosition2)
            {
                // Same as the left case, mirrored: the right wall moves up in x by the overlap.
                float widthDelta = newPosition3 - newPosition2;
                wallScript.rightOffset += widthDelta;
                wallScript.maxWidth += widthDelta;
                wallScript.right.transform.position = new Vector3(wallScript.right.transform.position.x + widthDelta, 0, wallScript.right.transform.position.z);
            }
        }
        else
        {
            if (position.x > newPosition)
            {
                //add to max
                wallScript.maxWidth += offset;
                wallScript.rightOffset += offset;
            }
        }
    }

    public static void CheckBottom(InvisibleWall wallScript, Vector3 position, float offset, bool ship = false)
    {
        //position should be the players' position
        float newPosition = wallScript.bottom.transform.position.z + 0.5f + playerZSize;
        if (position.z < newPosition)
        {
            //add to max
            wallScript.maxHeight += offset;
            wallScript.bottomOffset += offset;
        }
        else
        {
            if (ship == true)
            {
                float newPosition2 = wallScript.bottom.transform.position.z + 0.5f;
                float newPosition3 = position.z - shipZSize;

                if (newPosition3 < newPosition2)
                {
                    // Growth equals how far the ship's padded lower edge passes the point 0.5
                    // inside the bottom wall.
                    float heightDelta = newPosition2 - newPosition3;
                    wallScript.bottomOffset += heightDelta;
                    wallScript.maxHeight += heightDelta;
                    wallScript.bottom.transform.position = new Vector3(wallScript.bottom.transform.position.x, 0, wallScript.bottom.transform.position.z - heightDelta);
                }
            }
        }
    }
}
