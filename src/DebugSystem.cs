/*
 * Debug overlay that hides its own panels at start and logs device hardware and screen data once.
 * Each frame it rebuilds the debug text from the text field, which other scripts append to, then
 * empties text. Content written before Update therefore shows for one frame only. Button presses
 * arrive through DebugButton into DebugCommand, and checkCommand compares that press history with
 * a given sequence.
 */
using Cyz.Common;
using ElteLin;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DebugSystem : MonoBehaviour 
{
	//	デバッグ時表示
	public Text DebugText;
    public Text SpecData;
	public Text FPSData;
    private float nowFPS;
    private float FPS;
    public string text;
    private int count;

    public Image Background;
    public Image[] Button;
    private string CommandData;
    private List<int> DebugCommand;

    // Use this for initialization
    void Start () 
	{
        DebugCommand = new List<int>();

        //	不要なデバッグ表示を消す
        if (FPSData != null)
        {
            Destroy(FPSData.gameObject);
        }
        for (int i = 0; i < Button.Length; i++)
        {
            Color color = Button[i].color;
            // Buttons are made nearly transparent instead of destroyed, so they stay in place and
            // can still be pressed.
            color.a = 0.003f;
            Button[i].color = color;
        }
        if (SpecData != null)
        {
            Destroy(SpecData.gameObject);
        }
        if (Background != null)
        {
            Destroy(Background.gameObject);
        }

        //	端末情報をログに出力
        Debug.Log("zaldenix:csv");
        // The header row and the data row share the same prefix and tab-separated columns, so the
        // log lines can be read as one table.
        Debug.Log("zaldenix:\tOS\tCPU\tコア数\t周波数\tグラフィックメモリ\tシステムメモリ\tグラフィックデバイスVer\tグラフィックデバイス名\tグラフィックデバイスタイプ\tベンダ\tシェーダーLV\t最大テクスチャサイズ\t画面解像度x\ty\t画面サイズx\ty\t");
        Debug.Log(
            "zaldenix:\t" + SystemInfo.operatingSystem +
            "\t" + SystemInfo.processorType +
            "\t" + SystemInfo.processorCount +
            "\t" + SystemInfo.processorFrequency + "MHz" +
            "\t" + SystemInfo.graphicsMemorySize +
            "\t" + SystemInfo.systemMemorySize +
            "\t" + SystemInfo.graphicsDeviceVersion +
            "\t" + SystemInfo.graphicsDeviceName +
            "\t" + SystemInfo.graphicsDeviceType +
            "\t" + SystemInfo.graphicsDeviceVendor +
            "\t" + SystemInfo.graphicsShaderLevel +
            "\t" + SystemInfo.maxTextureSize +
            "\t" + Screen.width +
            "\t" + Screen.height +
            "\t" + Screen.currentResolution.width +
            "\t" + Screen.currentResolution.height);
    }
	
	// Update is called once per frame
	void Update () 
	{
        DebugCommandUpdate();

        //	デバッグ時
        if (DebugText != null)
        {
            DebugText.text = string.Empty;
            DebugText.text += text + CommandData;
        }

        text = string.Empty;
    }

    void DebugCommandUpdate()
    {

    }

    /// <summary>
    /// Returns true only when the recorded presses match command exactly, in length and order. A
    /// match clears the history for the next command; a mismatch keeps it.
    /// </summary>
    bool checkCommand(int[] command)
    {
        if (DebugCommand.Count != command.Length)
        {
            return false;
        }

        for (int i = 0; i < DebugCommand.Count; i++)
        {
            if (DebugCommand[i] != command[i])
            {
                return false;
            }
        }
        DebugCommand.Clear();
            return true;
    }
    public void DebugButton(int id)
    {
        DebugCommand.Add(id);
    }
}
