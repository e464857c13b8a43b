/*
 * Builds and runs a lights-out style grid puzzle: CreatePass spawns x by y cells that each know
 * their coordinates, then ResetScramble applies three random cross flips without animation.
 * SetClick toggles a cell's row and column in colorIndexs and updates each cell's visuals,
 * starting MainCanvas's win coroutine when a player click leaves every value equal. answerList
 * keeps the scramble so RePlayGate can rebuild the same starting board.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class BlackAndWhite : MonoBehaviour
{
    public GameObject itemPrefab;
    private int x;
    private int y;
    public BWItem[,] bwItems;
    /// <summary>
    /// Holds 0 or 1 per cell, the state CheckWin compares; a fresh array starts all 0.
    /// </summary>
    private int[,] colorIndexs;
    private GridLayoutGroup group;
    /// <summary>
    /// Distinct flat indices of the scrambled cells; each cross flip undoes itself and flips
    /// commute, so clicking these cells again restores a uniform board.
    /// </summary>
    private List<int> answerList;
    private void Awake()
    {
        group = GetComponent<GridLayoutGroup>();
    }
    void Update()
    {

    }
    public void CreatePass(int tmpx,int tmpy)
    {
        DestoryChild();
        x = tmpx;
        y = tmpy;
        // constraintCount follows y, the number of cells created for each m below; any y outside 2
        // to 4 gets 5.
        if(y == 2)
        {
            group.cellSize = new Vector2(300,300);
            group.constraintCount = 2;
        }
        else if(y == 3)
        {
            group.cellSize = new Vector2(300,300);
            group.constraintCount = 3;
        }
        else if(y == 4)
        {
            group.cellSize = new Vector2(200,200);
            group.constraintCount = 4;
        }
        else
        {
            group.cellSize = new Vector2(200,200);
            group.constraintCount = 5;
        }
        bwItems = new BWItem[x,y];
        colorIndexs = new int[x,y];
        for(int m = 0; m < x; m ++)
        {
            for(int n = 0; n < y; n ++)
            {
                var itemGo = Instantiate(itemPrefab,transform);
                bwItems[m,n] = itemGo.GetComponent<BWItem>();
                bwItems[m,n].SetItem(this,m,n);
            }
        }
        ResetScramble(tmpx,tmpy);
    }
    public void ResetScramble(int tx,int ty)
    {
        answerList = new List<int>();

        // Three distinct indices are drawn from 0 to x*y-1, so the grid needs at least three cells
        // for this loop to finish.
        int maxNumber = x * y;
        int num;
        for(int i = 0; i < 3; i++)
        {
            num = Random.Range(0,maxNumber);
            while(answerList.Contains(num))
            {
                num = Random.Range(0,maxNumber);
            }          
            answerList.Add(num);
        }
        foreach(var item in answerList)
        {
            // Flat index to coordinates: with y = 3, item 7 gives outx 2 and outy 1.
            int outx = item / y;
            int outy = item - (outx * y);
            Debug.Log(outx.ToString() + ":" + outy.ToString() + "=" + item.ToString());
            bwItems[outx,outy].SetScrambleClick();
        }
        // If the scramble happens to leave all cells equal, the whole board is rebuilt and
        // scrambled again.
        if(CheckWin())
        {
            CreatePass(tx,ty);
        }
    }

    /// <summary>
    /// Rebuilds with the stored x, y and answerList, so CreatePass must have run first.
    /// </summary>
    public void RePlayGate()
    {
        DestoryChild();
        bwItems = new BWItem[x,y];
        colorIndexs = new int[x,y];
        for(int m = 0; m < x; m ++)
        {
            for(int n = 0; n < y; n ++)
            {
                var itemGo = Instantiate(itemPrefab,transform);
                bwItems[m,n] = itemGo.GetComponent<BWItem>();
                bwItems[m,n].SetItem(this,m,n);
            }
        }
        foreach(var item in answerList)
        {
            int outx = item / y;
            int outy = item - (outx * y);
            Debug.Log(outx.ToString() + ":" + outy.ToString() + "=" + item.ToString());
            bwItems[outx,outy].SetScrambleClick();
        }
    }
    void DestoryChild()
    {
        for(int i = 0; i < transform.childCount; i++)
        {
            Destroy(transform.GetChild(i).gameObject);
        }
    }
    
    public void SetClick(int tmpx,int tmpy,bool isAnim)
    {
        // Cross flip: column tmpy in every other row, then row tmpx in every other column, then
        // the clicked cell once. On a 3x3 grid, clicking (1,1) flips (0,1), (2,1), (1,0), (1,2)
        // and (1,1).
        for(int i = 0; i < x; i ++)
        {
            if(i != tmpx)
            {
                if(colorIndexs[i,tmpy] == 0)
                {
                    colorIndexs[i,tmpy] = 1;
                    bwItems[i,tmpy].SetColor(1,isAnim);
                }
                else
                {
                    colorIndexs[i,tmpy] = 0;
                    bwItems[i,tmpy].SetColor(0,isAnim);
                }
            }
        }
        for(int i = 0; i < y; i ++)
        {
            if(i != tmpy)
            {
                if(colorIndexs[tmpx,i] == 0)
                {
                    colorIndexs[tmpx,i] = 1;
                    bwItems[tmpx,i].SetColor(1,isAnim);
                }
                else
                {
                    colorIndexs[tmpx,i] = 0;
                    bwItems[tmpx,i].SetColor(0,isAnim);
                }
            }
        }
        if(colorIndexs[tmpx,tmpy] == 0)
        {
            colorIndexs[tmpx,tmpy] = 1;
            bwItems[tmpx,tmpy].SetColor(1,isAnim);
        }
        else
        {
            colorIndexs[tmpx,tmpy] = 0;
            bwItems[tmpx,tmpy].SetColor(0,isAnim);
        }
        
        // isAnim is false during scrambling, so only player clicks can trigger a win.
        if(CheckWin() && isAnim)
        {
            StartCoroutine(MainCanvas.Instance.GameWin());
        }
    
    }
    public bool CheckWin()
    {
        var firstVal = colorIndexs[0,0];
        for(int i = 0; i < x; i ++)
        {
            for(int j = 0; j < y; j ++)
            {
                if(colorIndexs[i,j] != firstVal)
                {
                    return false;
                }
            }
        }
        return true;
    }
}
