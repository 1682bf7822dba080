/*
 * Draws the 2048 board by setting each cell's UISprite name to the matching value in
 * Game2048Root's GameArray, where "0" means an empty cell.
 */
using UnityEngine;

public class Game2048Show : MonoBehaviour
{
    /// <summary>
    /// Expects 16 items in row-major order: item i*4+j shows board cell [i][j].
    /// </summary>
    public GameObject[] ui2048Items;

    public Game2048Root gc;

    /// <summary>
    /// Shows every cell as empty before any board exists.
    /// </summary>
    void Start()
    {
        for (int i = 0; i <= 3; i++)
        {
            for (int j = 0; j <= 3; j++)
            {
                int index = i * 4 + j;
                UISprite curImg = this.ui2048Items[index].GetComponent<UISprite>();
                curImg.spriteName = "0";
            }
        }
    }


    /// <summary>
    /// Reads GameArray, so it must not run before BeginNewGame has created the board.
    /// </summary>
    public void Update2048Panel()
    {
        int[][] arr = this.gc.GameArray;
        for (int i = 0; i <= 3; i++)
        {
            for (int j = 0; j <= 3; j++)
            {
                int index = i * 4 + j;
                UISprite curImg = this.ui2048Items[index].GetComponent<UISprite>();
                curImg.spriteName = arr[i][j].ToString();
            }
        }
    }
}
