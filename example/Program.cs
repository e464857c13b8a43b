// The host's part, in place of the Unity scene: builds the objects, wakes and starts the scripts,
// turns typed lines into clicks and prints the screen.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public static class Program
{
    /// <summary>
    /// Every cell reads its Button, Image and Animator from a clone of this prefab, so the prefab
    /// carries all three, plus the AudioSource a click's sound is checked on.
    /// </summary>
    public static MainCanvas LoadScene()
    {
        var itemPrefab = new GameObject();
        itemPrefab.AddComponent<Button>();
        itemPrefab.AddComponent<Image>();
        itemPrefab.AddComponent<Animator>();
        itemPrefab.AddComponent<AudioSource>();
        itemPrefab.AddComponent<BWItem>();
        var board = new GameObject();
        board.AddComponent<GridLayoutGroup>();
        var game = board.AddComponent<BlackAndWhite>();
        game.itemPrefab = itemPrefab;
        var gameWin = new GameObject();
        // The listener goes on before any Awake; the "ok" command in Enter clicks this button,
        // which calls PassCtrl.Close.
        gameWin.AddComponent<Button>().onClick.AddListener(gameWin.AddComponent<PassCtrl>().Close);
        // Hidden from the start, so Show prints no "[level passed]" marker until the game shows
        // this object.
        gameWin.SetActive(false);
        var howToPlayPanel = new GameObject();
        howToPlayPanel.SetActive(false);
        var canvas = new GameObject();
        canvas.AddComponent<AudioSource>();
        var mainCanvas = canvas.AddComponent<MainCanvas>();
        mainCanvas.btn_HowToPlay = new GameObject().AddComponent<Button>();
        mainCanvas.btn_CloseHowToPlay = new GameObject().AddComponent<Button>();
        mainCanvas.btn_Reset = new GameObject().AddComponent<Button>();
        mainCanvas.howToPlayPanel = howToPlayPanel;
        mainCanvas.txt_CurGate = new GameObject().AddComponent<Text>();
        mainCanvas.game = game;
        mainCanvas.gameWin = gameWin;
        // The prefab is left out, so its own BWItem is never woken; only clones made by
        // Instantiate are woken.
        var scene = new[] { board, gameWin, canvas };
        // Every Awake runs before any Start, as in Unity, so a Start can rely on what another
        // object's Awake set up.
        foreach(var go in scene)
        {
            go.SendMessage("Awake");
        }
        foreach(var go in scene)
        {
            go.SendMessage("Start");
        }
        // Objects destroyed during Start only leave their parent here, so the first Show counts
        // only the live cells.
        UnityEngine.Object.EndFrame();
        return mainCanvas;
    }

    // Runs one typed line and ends the frame; false when the line means nothing.
    public static bool Enter(MainCanvas mainCanvas, string line)
    {
        var buttons = new Dictionary<string, Button>
        {
            ["help"] = mainCanvas.btn_HowToPlay,
            ["close"] = mainCanvas.btn_CloseHowToPlay,
            ["reset"] = mainCanvas.btn_Reset,
            ["ok"] = mainCanvas.gameWin.GetComponent<Button>()
        };
        // Command words are trimmed, and the split drops empty pieces, so " 1  0 " is read as row
        // 1, column 0.
        if(!buttons.TryGetValue(line.Trim(), out var button))
        {
            var items = mainCanvas.game.bwItems;
            var cell = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Bounds come from the current bwItems, whose size changes with the level: on a 2x2
            // board "2 0" fails here and returns false.
            if(cell.Length != 2 || !int.TryParse(cell[0], out var m) || !int.TryParse(cell[1], out var n)
                || m < 0 || n < 0 || m >= items.GetLength(0) || n >= items.GetLength(1))
            {
                return false;
            }
            button = items[m, n].GetComponent<Button>();
        }
        // Invoke ignores the enabled flag and activeSelf, so a button on a hidden panel still
        // fires.
        button.onClick.Invoke();
        // Cells destroyed by the click only leave the board here.
        UnityEngine.Object.EndFrame();
        return true;
    }

    public static string Show(MainCanvas mainCanvas)
    {
        var screen = mainCanvas.txt_CurGate.text
            + (mainCanvas.howToPlayPanel.activeSelf ? "  [how to play]" : "")
            + (mainCanvas.gameWin.activeSelf ? "  [level passed]" : "") + "\n";
        var items = mainCanvas.game.bwItems;
        for(int m = 0; m < items.GetLength(0); m++)
        {
            for(int n = 0; n < items.GetLength(1); n++)
            {
                var anim = items[m, n].GetComponent<Animator>();
                // The last trigger decides while the animator is enabled: "ToBlack" prints ■ and
                // any other state prints □. Before any trigger, or with the animator disabled, any
                // Image colour other than white prints ■.
                var dark = anim.enabled && anim.state != null ? anim.state == "ToBlack"
                    : !items[m, n].GetComponent<Image>().color.Equals(Color.white);
                screen += dark ? "■" : "□";
            }
            screen += "\n";
        }
        return screen;
    }

    static void Main()
    {
        var mainCanvas = LoadScene();
        while(true)
        {
            Console.Write(Show(mainCanvas) + "> ");
            var line = Console.ReadLine();
            // ReadLine gives null once input ends, which ends the program.
            if(line == null)
            {
                return;
            }
            if(!Enter(mainCanvas, line))
            {
                Console.WriteLine("Type ROW COL (from 0) to click a cell, or help, close, reset, ok.");
            }
        }
    }
}
