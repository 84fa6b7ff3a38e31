/*
 * The helpers and UI effects that no scene script reaches: ElteLin's Func, Analyze, gamepad keys
 * and flick input, RotateText, UI_SizeChanger and DebugSystem.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using ElteLin;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Tests may change the platform, screen size, input, console and HTTP_PROXY, so the fields capture
/// them when xUnit builds the instance and the explicit Dispose puts them back before calling the
/// inherited public Dispose.
/// </summary>
public class HelperTests : SceneTest, IDisposable
{
    readonly RuntimePlatform platform = Application.platform;
    readonly int screenWidth = Screen.width, screenHeight = Screen.height;
    readonly TextWriter console = Console.Out;
    readonly string proxy = Environment.GetEnvironmentVariable("HTTP_PROXY");
    readonly StringWriter log = new StringWriter();

    public HelperTests() => Console.SetOut(log);

    void IDisposable.Dispose()
    {
        Application.platform = platform;
        (Screen.width, Screen.height) = (screenWidth, screenHeight);
        // Input state is static, so held buttons, touches and the mouse are cleared for the next
        // test.
        Array.Clear(Input.mouseButtons);
        Input.mousePosition = Vector3.zero;
        Input.touches = new Touch[0];
        Input.buttons.Clear();
        Input.buttonsDown.Clear();
        Console.SetOut(console);
        Environment.SetEnvironmentVariable("HTTP_PROXY", proxy);
        Dispose();
    }

    /// <summary>
    /// Vectors are compared by the length of their difference, within one thousandth.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual) =>
        Assert.True((expected - actual).magnitude < 1e-3f, $"expected {expected}, got {actual}");

    // ---- Func ----

    [Fact]
    public void TouchOrMouseGivesTheFirstFinger()
    {
        // With no mouse or touch input, finger 0 is up and its position is zero.
        Assert.False(Func.GetTouch(0));
        Near(Vector3.zero, Func.GetTouchPos(0));

        Input.mouseButtons[0] = true;
        Input.mousePosition = new Vector3(5, 6, 0);
        // The left mouse button counts as finger 0 only.
        Assert.True(Func.GetTouch(0));
        Assert.False(Func.GetTouch(1));
        Near(new Vector3(5, 6, 0), Func.GetTouchPos(0));

        // Once touches exist they are used instead of the mouse: two touches make fingers 0 and 1
        // down, and the positions come from the touches, not from the mouse at (5, 6).
        Input.touches = new[] { new Touch { position = new Vector2(1, 2) }, new Touch { position = new Vector2(3, 4) } };
        Assert.True(Func.GetTouch(1));
        Assert.False(Func.GetTouch(2));
        Near(new Vector3(1, 2, 0), Func.GetTouchPos(0));
        Near(new Vector3(3, 4, 0), Func.GetTouchPos(1));
    }

    [Fact]
    public void VectorsTurnAndAnglesAreMeasured()
    {
        // The axis is normalised first, so a quarter turn about (0, 0, 2) takes x to y; a third of
        // a turn about (1, 1, 1) cycles (1, 2, 3) to (3, 1, 2), and a zero axis leaves the vector
        // as it was.
        Near(new Vector3(0, 1, 0), Func.RotationVec(new Vector3(1, 0, 0), new Vector3(0, 0, 2), Mathf.PI / 2));
        Near(new Vector3(3, 1, 2), Func.RotationVec(new Vector3(1, 2, 3), new Vector3(1, 1, 1), Mathf.PI * 2 / 3));
        Near(new Vector3(1, 2, 3), Func.RotationVec(new Vector3(1, 2, 3), Vector3.zero, 1f));

        // A vector along +x gives a yaw of 90 degrees; adding an equal y part adds 45 on the first
        // component.
        Near(new Vector3(0, 90, 0), Func.EulerVec(new Vector3(3, 0, 0)));
        Near(new Vector3(45, 90, 0), Func.EulerVec(new Vector3(3, 3, 0)));
        // Angles are signed: from -z, +x is +π/2 and -x is -π/2, and the opposite direction is π;
        // vector lengths do not matter.
        Assert.Equal(Math.PI / 2, Func.VecToRad(new Vector3(0, 0, -1), new Vector3(2, 0, 0)), 4);
        Assert.Equal(-Math.PI / 2, Func.VecToRad(new Vector3(0, 0, -1), new Vector3(-1, 0, 0)), 4);
        Assert.Equal(Math.PI, Func.VecToRad(new Vector3(0, 0, 1), new Vector3(0, 0, -5)), 4);
        Assert.Equal(Math.PI / 4, Func.VecToRot_Normalize(new Vector3(0, 3, 0), new Vector3(2, 2, 0)), 4);

        // The normal of x and y is z; for opposite vectors, which have no single normal, (1, 0, 0)
        // comes back.
        Near(new Vector3(0, 0, 1), Func.VecToNormal(new Vector3(2, 0, 0), new Vector3(0, 3, 0)));
        Near(new Vector3(1, 0, 0), Func.VecToNormal(new Vector3(0, 0, 1), new Vector3(0, 0, -1)));

        var v = new Vector3(0, 0, 1);
        // Relative to the forward (0, 0, 1), top comes out as -y and left as +x.
        Near(new Vector3(0, -1, 0), Func.GetVecTop(v));
        Near(new Vector3(0, 1, 0), Func.GetVecUnder(v));
        Near(new Vector3(1, 0, 0), Func.GetVecLeft(v));
        Near(new Vector3(-1, 0, 0), Func.GetVecRight(v));
        Near(v, Func.GetVecFront(v));
        Near(new Vector3(0, 0, -1), Func.GetVecBack(v));
    }

    [Fact]
    public void MatricesHoldSideUpFrontScaleAndPosition()
    {
        Matrix4x4 m = Matrix4x4.identity;
        // Worked case: passing (1, 0, 0) and then (0, 1, 0) keeps the second as the up column,
        // puts the first into the third column and sets the first column to (0, 0, -1).
        Func.AxisToMatrix(new Vector3(1, 0, 0), new Vector3(0, 1, 0), ref m);
        Near(new Vector3(0, 0, -1), new Vector3(m.m00, m.m10, m.m20));
        Near(new Vector3(0, 1, 0), new Vector3(m.m01, m.m11, m.m21));
        Near(new Vector3(1, 0, 0), new Vector3(m.m02, m.m12, m.m22));

        // The third vector scales the three axis columns by 2, 3 and 4, the first becomes the
        // translation, and the bottom-right entry stays 1.
        m = Func.CreateMatrix(new Vector3(5, 6, 7), new Vector3(1, 0, 0), new Vector3(2, 3, 4), new Vector3(0, 1, 0));
        Near(new Vector3(0, 0, -2), new Vector3(m.m00, m.m10, m.m20));
        Near(new Vector3(0, 3, 0), new Vector3(m.m01, m.m11, m.m21));
        Near(new Vector3(4, 0, 0), new Vector3(m.m02, m.m12, m.m22));
        Near(new Vector3(5, 6, 7), new Vector3(m.m03, m.m13, m.m23));
        Assert.Equal(1f, m.m33);
    }

    [Fact]
    public void SignAbsAndBinaryToInt()
    {
        // Zero counts as positive.
        Assert.Equal(1, Func.Sign(0));
        Assert.Equal(-1, Func.Sign(-3));
        Assert.Equal(-1f, Func.Sign(-0.5f));
        Assert.Equal(1.0, Func.Sign(2.0));
        Assert.Equal(5, Func.Abs(-5));
        Assert.Equal(2.5f, Func.Abs(-2.5f));
        // 0b1010_0101 is 128 + 32 + 4 + 1 = 165.
        Assert.Equal(165, Func.ConvBinToInt(0b1010_0101));
    }

    [Fact]
    public void SortRankGivesTiesTheNextFreeRank()
    {
        // Ranks are descending by default: 80 gets rank 0 and the three tied 50s take 1, 2 and 3
        // in index order; with the last argument true they are ascending, so 10 is 0, the 50s are
        // 1 and 2, and 80 is 3.
        int[] ranks = new int[4];
        Func.SortRank(4, new[] { 50, 80, 50, 50 }, ref ranks);
        Assert.Equal(new[] { 1, 0, 2, 3 }, ranks);
        Func.SortRank(4, new[] { 50, 80, 50, 10 }, ref ranks, true);
        Assert.Equal(new[] { 1, 3, 2, 0 }, ranks);
    }

    [Fact]
    public void TimeTextShowsMinutesSecondsAndHundredths()
    {
        // Both results fit a count of sixtieths of a second: 3725 / 60 = 62.08 s reads 01:02.08
        // and 59 / 60 = 0.98 s; int.MaxValue shows dashes.
        Assert.Equal("01:02.08", Func.TimeText(3725));
        Assert.Equal("00:00.98", Func.TimeText(59));
        Assert.Equal("--:--.--", Func.TimeText(int.MaxValue));
    }

    // ---- WebLoading, through a proxy of the test's own on 127.0.0.1 ----

    static readonly byte[] Png = { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10, 0, 0, 0, 13, (byte)'I', (byte)'H', (byte)'D', (byte)'R', 0, 0, 1, 44, 0, 0, 0, 70 };

    /// <summary>Answers GETs from the files it is given (404 for others) and counts the requests.</summary>
    sealed class Server : IDisposable
    {
        /// <summary>
        /// Port 0 lets the system choose a free port, which is then read back for HTTP_PROXY.
        /// </summary>
        readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        public readonly List<string> Requests = new List<string>();

        public Server(Dictionary<string, byte[]> files)
        {
            listener.Start();
            // Pointing HTTP_PROXY at this listener sends the downloads here; Dispose of the test
            // class restores the variable.
            Environment.SetEnvironmentVariable("HTTP_PROXY", "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
            // Serves one connection at a time until Stop makes the pending accept fail, which ends
            // the loop.
            Task.Run(async () =>
            {
                while (true)
                {
                    using TcpClient c = await listener.AcceptTcpClientAsync();
                    NetworkStream s = c.GetStream();
                    var head = new StringBuilder();
                    var buf = new byte[4096];
                    // Reads until the blank line that ends the headers, or until the client
                    // closes.
                    for (int n; !head.ToString().Contains("\r\n\r\n") && (n = await s.ReadAsync(buf)) > 0;) head.Append(Encoding.ASCII.GetString(buf, 0, n));
                    // The second token of the request line is the URL, and its last path segment
                    // is the file name, so absolute proxy-style URLs work too.
                    string name = head.ToString().Split(' ')[1].Split('/').Last();
                    // The list is locked because this loop runs on a different thread from the
                    // test.
                    lock (Requests) Requests.Add(name);
                    // A missing name leaves b null, which selects a 404 with an empty body;
                    // Connection: close tells the client that nothing more follows.
                    byte[] body = files.TryGetValue(name, out byte[] b) ? b : new byte[0];
                    await s.WriteAsync(Encoding.ASCII.GetBytes((b != null ? "HTTP/1.1 200 OK" : "HTTP/1.1 404 Not Found")
                        + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n"));
                    await s.WriteAsync(body);
                }
            });
        }

        public void Dispose() => listener.Stop();
    }

    [Fact]
    public void MissingFileIsDownloadedOnceSavedAndUsed()
    {
        using var server = new Server(new Dictionary<string, byte[]> { ["logo.png"] = Png });

        // Worked case: logo.png is not saved yet, so it is fetched once, written to the save
        // folder and loaded as a 300 by 70 sprite covering the whole texture; the following
        // WebLoading finds the file and returns its local path without a second request.
        Sprite sprite = Func.WebLoading_Texture("logo.png", 300, 70);

        Assert.Equal(new[] { "logo.png" }, server.Requests);
        Assert.Equal(Png, File.ReadAllBytes(Path.Combine(SaveFolder, "logo.png")));
        Assert.Equal((300, 70), (sprite.texture.width, sprite.texture.height));
        Assert.Equal(new Rect(0, 0, 300, 70), sprite.rect);
        Assert.Equal(Application.persistentDataPath + "/logo.png", Func.WebLoading("logo.png"));
        Assert.Single(server.Requests);
    }

    [Fact]
    public void SavedFileIsUsedAsItIsAndAFailedDownloadGivesNothing()
    {
        using var server = new Server(new Dictionary<string, byte[]> { ["a.txt"] = new byte[] { 1 } });
        // A file that is already saved is returned as it is, with no request made.
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "a.txt"), "kept");

        Assert.Equal(Application.persistentDataPath + "/a.txt", Func.WebLoading("a.txt"));
        Assert.Equal("kept", File.ReadAllText(Path.Combine(SaveFolder, "a.txt")));
        Assert.Empty(server.Requests);

        // A failed download is not remembered: the empty path and the null sprite each cost one
        // request and save nothing.
        Assert.Equal(string.Empty, Func.WebLoading("gone.png"));
        Assert.Null(Func.WebLoading_Texture("gone.png", 256, 64));
        Assert.False(File.Exists(Path.Combine(SaveFolder, "gone.png")));
        Assert.Equal(new[] { "gone.png", "gone.png" }, server.Requests);
    }

    [Fact]
    public void AnalyzeBuildsANumberAndAMinusHoldsUntilInit()
    {
        // Digits build the number left to right; a minus makes it negative and stays in effect for
        // later calls, so '3' alone gives -3 until Init clears it.
        var a = new Analyze();
        int n = 0;
        foreach (char c in "12") n = a.getVal(n, c);
        Assert.Equal(12, n);
        n = 0;
        foreach (char c in "-12") n = a.getVal(n, c);
        Assert.Equal(-12, n);
        Assert.Equal(-3, a.getVal(0, '3'));
        a.Init();
        Assert.Equal(3, a.getVal(0, '3'));
    }

    // ---- Gamepad and flick input ----

    [Fact]
    public void GamepadKeysReadThePlatformsButton()
    {
        // The same held and pushed buttons read differently per platform: on Android, JoyBtn_13
        // held is A and JoyBtn_02 pushed is X; on Windows, Option held is MENU and JoyBtn_02
        // pushed is A; on Linux none of these keys reads as down.
        Input.buttons.Add("JoyBtn_13");
        Input.buttonsDown.Add("JoyBtn_02");
        Input.buttons.Add("Option");

        Application.platform = RuntimePlatform.Android;
        Assert.True(ZALDENIX_Controller.GetKey(KEYCODE.A));
        Assert.False(ZALDENIX_Controller.GetKey(KEYCODE.MENU));
        Assert.True(ZALDENIX_Controller.PushKey(KEYCODE.X));
        Assert.False(ZALDENIX_Controller.PushKey(KEYCODE.A));

        Application.platform = RuntimePlatform.WindowsPlayer;
        Assert.False(ZALDENIX_Controller.GetKey(KEYCODE.A));
        Assert.True(ZALDENIX_Controller.GetKey(KEYCODE.MENU));
        Assert.True(ZALDENIX_Controller.PushKey(KEYCODE.A));
        Assert.False(ZALDENIX_Controller.PushKey(KEYCODE.X));

        Application.platform = RuntimePlatform.LinuxPlayer;
        Assert.False(ZALDENIX_Controller.GetKey(KEYCODE.MENU));
        Assert.False(ZALDENIX_Controller.PushKey(KEYCODE.A));
    }

    /// <summary>Holds the left button and moves it by step each frame, then lets go; gives the flags on release.</summary>
    static int[] Flick(ZALDENIX_FlickSystem flick, Vector2 step)
    {
        // The position moves after each frame, so the pointer travels four steps over four frames
        // before release.
        Input.mouseButtons[0] = true;
        for (int i = 0; i < 4; i++)
        {
            Engine.Frame();
            Input.mousePosition += (Vector3)step;
        }
        Input.mouseButtons[0] = false;
        // The flags are read on the release frame and copied, so later frames do not change the
        // returned array.
        Engine.Frame();
        return flick.FlickFlg.ToArray();
    }

    [Fact]
    public void DragSetsItsDirectionForTenFrames()
    {
        var flick = new GameObject("x").AddComponent<ZALDENIX_FlickSystem>();
        // A mostly rightward drag of (120, 20) in total sets slot 3 to 10; it drops by one per
        // frame, reaching 1 after nine more frames and 0 on the tenth.
        Assert.Equal(new[] { 0, 0, 0, 10 }, Flick(flick, new Vector2(30, 5)));
        for (int i = 0; i < 9; i++) Engine.Frame();
        Assert.Equal(1, flick.FlickFlg[3]);
        Engine.Frame();
        Assert.Equal(0, flick.FlickFlg[3]);
    }

    [Fact]
    public void FlickTakesTheLargerAxisAndIgnoresSmallMoves()
    {
        var flick = new GameObject("x").AddComponent<ZALDENIX_FlickSystem>();
        // The larger axis decides: up fills slot 0, down slot 1 and left slot 2, and Init clears
        // the flags between flicks; four steps of (0.5, -0.7) move only (2, -2.8), too little to
        // count.
        Assert.Equal(new[] { 10, 0, 0, 0 }, Flick(flick, new Vector2(-5, 30)));
        flick.Init();
        Assert.Equal(new[] { 0, 10, 0, 0 }, Flick(flick, new Vector2(5, -30)));
        flick.Init();
        Assert.Equal(new[] { 0, 0, 10, 0 }, Flick(flick, new Vector2(-30, 5)));
        flick.Init();
        Assert.Equal(new[] { 0, 0, 0, 0 }, Flick(flick, new Vector2(0.5f, -0.7f)));
    }

    // ---- UI effects ----

    /// <summary>One quad (six stream vertices: TL TR BR BR BL TL) a character, 10 wide and 16 high, centred 20 apart on x.</summary>
    static List<UIVertex> Quads(int count)
    {
        // Quad k is shifted 20·k on x, with six vertices per quad in the order of VertexHelper's
        // stream.
        var list = new List<UIVertex>();
        for (int k = 0; k < count; k++)
            foreach ((int x, int y) in new[] { (-5, 8), (5, 8), (5, -8), (5, -8), (-5, -8), (-5, 8) })
                list.Add(new UIVertex { position = new Vector3(20 * k + x, y, 0) });
        return list;
    }

    [Fact]
    public void RotateTextTurnsRaisesAndNudgesCharacters()
    {
        var go = new GameObject("t");
        go.AddComponent<Text>().text = "漢ょー、うト１";
        var effect = go.AddComponent<RotateText>();
        Engine.Frame();

        var vh = new VertexHelper(Quads(7));
        effect.ModifyMesh(vh);
        var outList = new List<UIVertex>();
        vh.GetUIVertexStream(outList);
        // First(k) is quad k's first vertex with its 20·k shift removed, so each character can be
        // compared with the untouched (-5, 8).
        Vector3 First(int k) => outList[6 * k].position - new Vector3(20 * k, 0, 0);

        // 漢 turns (-5, 8) into (-8, -5) and its second vertex (5, 8) into (-8, 5); ー keeps (-5,
        // 8), and the other characters end at offsets of their own.
        Near(new Vector3(-8, -5, 0), First(0));
        Near(new Vector3(-8, 5, 0), outList[1].position);
        Near(new Vector3(-8, 5, 0), First(1));
        Near(new Vector3(-5, 8, 0), First(2));
        Near(new Vector3(-8, 20, 0), First(3));
        Near(new Vector3(-6, -6, 0), First(4));
        Near(new Vector3(-13, -2, 0), First(5));
        Near(new Vector3(-8, -7.5f, 0), First(6));

        // A disabled effect leaves every vertex where it was.
        effect.enabled = false;
        vh = new VertexHelper(Quads(7));
        effect.ModifyMesh(vh);
        vh.GetUIVertexStream(outList);
        Assert.Equal(Quads(7).Select(v => v.position), outList.Select(v => v.position));
    }

    [Fact]
    public void SizeChangerFitsTheLayoutByWidthOnTallScreensElseByHeight()
    {
        // Each case makes a fresh object at (300, 600), so the position check shows that the same
        // scale is applied to the position.
        Vector3 Fit(int w, int h)
        {
            (Screen.width, Screen.height) = (w, h);
            var go = new GameObject("ui");
            go.transform.localPosition = new Vector3(300, 600, 0);
            go.AddComponent<UI_SizeChanger>();
            Engine.Frame();
            Assert.Equal(go.transform.localScale.x, go.transform.localScale.y);
            Near(go.transform.localPosition, new Vector3(300, 600, 0) * go.transform.localScale.x);
            return go.transform.localScale;
        }

        // Traced: 720×1280 gives 2/3; the taller 1440×2960 follows its width, 1440 / 1080 = 4/3;
        // 1080×2160 follows its height, 2160 / 1920 = 1.125.
        Assert.Equal(2f / 3f, Fit(720, 1280).x, 4);
        Assert.Equal(4f / 3f, Fit(1440, 2960).x, 4);
        Assert.Equal(1.125f, Fit(1080, 2160).x, 4);
    }

    [Fact]
    public void DebugSystemHidesItsPanelsAndShowsTextForOneFrame()
    {
        (Screen.width, Screen.height) = (720, 1280);
        var debug = new GameObject("debug").AddComponent<DebugSystem>();
        Image button = new GameObject("button").AddComponent<Image>();
        debug.Button = new[] { button };
        Text fps = debug.FPSData, spec = debug.SpecData;
        Image background = debug.Background;
        Engine.Frame();

        // Destroyed Unity objects compare equal to null, so this shows that all three panels were
        // destroyed on the first frame.
        Assert.True(fps.gameObject == null && spec.gameObject == null && background.gameObject == null);
        // The button stays, but is made nearly invisible.
        Assert.Equal(0.003f, button.color.a);
        // The first frame also writes a tab-separated line with the operating system and the
        // screen sizes to the console, where the log captures it.
        Assert.Contains("zaldenix:\t" + SystemInfo.operatingSystem + "\t", log.ToString());
        Assert.Contains("\t720\t1280\t720\t1280", log.ToString());

        // Text set before a frame is shown for that frame and the field is cleared; on the next
        // frame, with nothing new set, the display empties.
        debug.text = "hello";
        Engine.Frame();
        Assert.Equal("hello", debug.DebugText.text);
        Assert.Equal(string.Empty, debug.text);
        Engine.Frame();
        Assert.Equal(string.Empty, debug.DebugText.text);
    }
}
