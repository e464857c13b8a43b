/*
 * Level flow controller: it restores the saved level number from PlayerPrefs, maps it to a grid
 * size with GetXY, and asks the BlackAndWhite game to build that board. Instance is set in Awake
 * so BlackAndWhite and PassCtrl can reach it; GameWin advances and saves the level, then builds
 * the next board.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class MainCanvas : MonoBehaviour
{
    public static MainCanvas Instance;
    public Button btn_HowToPlay;
    public Button btn_CloseHowToPlay;
    public GameObject howToPlayPanel;
    public Button btn_Reset;
    public Button btn_GetTip;
    public Text txt_CurGate;
    public BlackAndWhite game;
    public GameObject gameWin;
    private int curGateIndex = 0;
    AudioSource m_audio;
    private void Awake()
    {
        Instance = this;
        btn_CloseHowToPlay.onClick.AddListener(ClosePlayPanel);
    }
    void SetGame()
    {
        int x,y;
        GetXY(out x,out y);
        game.CreatePass(x,y);
    }
    void Start()
    {
        btn_HowToPlay.onClick.AddListener(OnHowPlayClick);
        btn_Reset.onClick.AddListener(OnResetClick);
        // Defaults to level 1 when nothing is saved; level 1 also opens the how-to-play panel.
        curGateIndex = PlayerPrefs.GetInt("curGateIndex",1);
        m_audio = GetComponent<AudioSource>();
        SetGateIndexTip();
        SetGame();
        if(curGateIndex == 1)
        {
            howToPlayPanel.SetActive(true);
        }
    }
    void SetGateIndexTip()
    {
        txt_CurGate.text = "第" + curGateIndex.ToString() + "关";
    }
    /// <summary>
    /// Started by BlackAndWhite after a winning click; the win panel stays shown until ClosePass
    /// hides it.
    /// </summary>
    public IEnumerator GameWin()
    {
        m_audio.Play();
        gameWin.SetActive(true);
        // The pause keeps the solved board on screen before SetGame replaces it.
        yield return new WaitForSeconds(1.2f);
        curGateIndex++;
        PlayerPrefs.SetInt("curGateIndex",curGateIndex);
        SetGateIndexTip();
        SetGame();
    }
    public void ClosePass()
    {
        gameWin.SetActive(false);
    }
    void OnResetClick()
    {
        game.RePlayGate();
    }
    void OnHowPlayClick()
    {
        howToPlayPanel.SetActive(true);
    }
    void ClosePlayPanel()
    {
        howToPlayPanel.SetActive(false);
    }
    void GetXY(out int x, out int y)
    {
        // Levels 1-3 are 2x2, 4-6 3x2, 7-12 3x3, 13-20 4x3, 21-32 4x4, and later ones 5x5.
        if(curGateIndex <= 3)
        {
            x = 2;
            y = 2;
            return;
        }
        else if(curGateIndex <= 6)
        {
            x = 3;
            y = 2;
            return;
        }
        else if(curGateIndex <= 12)
        {
            x = 3;
            y = 3;
            return;
        }
        else if(curGateIndex <= 20)
        {
            x = 4;
            y = 3;
            return;
        }
        else if(curGateIndex <= 32)
        {
            x = 4;
            y = 4;
            return;
        }
        else
        {
            x = 5;
            y = 5;
            return;
        }
    }
}
