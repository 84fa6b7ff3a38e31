/*
 * The host's part of the engine: loads the game's scenes on the Unity stand-in, puts the game's own
 * scripts on their named objects, fires the start animation's events and runs frames, taps and
 * input from commands read on standard input, one a line, until "quit" or the end of input:
 *   frames N | click PATH [METHOD] | set PATH [VALUE] | touch X Y | release | key NAME | show | quit
 * The scenes are not written: each holds only which scripts sit on which object, in this order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Player
{
    /// <summary>
    /// The scene that Start loads first; it is also the key of the first entry in Scenes.
    /// </summary>
    public const string FirstScene = "00_First";

    /// <summary>Windows that a script shows by raising them 1920: they wait one screen below, and show lists those on the screen.</summary>
    static readonly string[] Windows =
    {
        "UserNameWindow", "DataDelete_YesNo", "Window2", "BackKeyWindow", "UserNameChange", "NewsDisp", "HelpDisp",
        "ProfDisp", "OptionDisp", "StagePlay", "NotPlayMSG", "Panel", "KanjiPage", "PlayVideo", "NewKanji", "Pause",
        "GameOver", "GameRestart",
    };

    /// <summary>Which scripts sit on which object, in order; an inputField path where the script has one.</summary>
    public static readonly Dictionary<string, (string path, Type[] scripts, string inputField)[]> Scenes =
        new Dictionary<string, (string, Type[], string)[]>
    {
        // Each entry is (path, scripts, inputField). The path goes to GameObject.Find, so a slash
        // separates a parent's name from its child's. Build adds the scripts in array order and
        // works through the entries in list order. For example, the first scene gets an
        // EventSystem on FadeManager before FadeManager itself, and Run's click command checks
        // that EventSystem. An entry with Type.EmptyTypes, such as NewKanji/Piece in the result
        // scene, still looks up its object but adds nothing.
        [FirstScene] = new[]
        {
            ("FadeManager", new[] { typeof(EventSystem), typeof(FadeManager) }, (string)null),
            ("AudioManager", new[] { typeof(AudioManager) }, null),
            ("AdmobManager", new[] { typeof(AdmobManager) }, null),
            ("PlayTitle", new[] { typeof(PlayTitle) }, null),
        },
        ["01_Title/01_Title"] = new[]
        {
            ("StartButton", new[] { typeof(StartButton) }, (string)null),
            ("UserNameWindow/OkButton", new[] { typeof(NameOkButton) }, "UserNameWindow/InputField"),
            ("DataDelete", new[] { typeof(DataDelete) }, null),
            ("DataDelete_YesNo/Yes", new[] { typeof(DataDelete_Yes) }, null),
            ("DataDelete_YesNo/No", new[] { typeof(DataDelete_No) }, null),
            ("Window2/OK", new[] { typeof(DataDelete_OK) }, null),
            ("BackKeyWindow/Yes", new[] { typeof(BackKey_GameEndYes) }, null),
            ("BackKeyWindow/No", new[] { typeof(BackKey_GameEndNo) }, null),
        },
        ["02_Home/02_Home"] = new[]
        {
            ("HomeMain", new[] { typeof(HomeMain) }, (string)null),
            ("UserInfo", new[] { typeof(UserInfo) }, null),
            ("ExpGage", new[] { typeof(ExpGage) }, null),
            ("FirstPlayButton", new[] { typeof(FirstPlayTalkButton) }, null),
            ("NewMSGKakitori", new[] { typeof(NewsButton) }, null),
            ("HelpDisp/NewsDispButton", new[] { typeof(NewsButton) }, null),
            ("NewsDisp/Back", new[] { typeof(News_Back) }, null),
            ("UI_BackGround/Profile", new[] { typeof(Prof) }, null),
            ("ProfDisp/Back", new[] { typeof(Prof_Back) }, null),
            ("UI_BackGround/Help", new[] { typeof(Help) }, null),
            ("HelpDisp/Back", new[] { typeof(Help_Back) }, null),
            ("UI_BackGround/Option", new[] { typeof(Option) }, null),
            ("OptionDisp/Back", new[] { typeof(Option_Back) }, null),
            ("UserNameChangeButton", new[] { typeof(UserNameChangeButton) }, "UserNameChange/InputField"),
            ("UserNameChange/OkButton", new[] { typeof(NameChangeOKButton) }, "UserNameChange/InputField"),
            ("StageModePlayButton", new[] { typeof(StageModePlayButton) }, null),
            ("TimeModePlay", new[] { typeof(TimeModePlayButton) }, null),
            ("DeckModePlayButton", new[] { typeof(DeckModePlayButton) }, null),
            ("DictionaryPlayButton", new[] { typeof(DictionaryPlayButton) }, null),
            ("GoTitle", new[] { typeof(GoTitle) }, null),
            ("SNSShare", new[] { typeof(SNSShare) }, null),
            ("OtherApps", new[] { typeof(ZALDENIX_OhterAppURL) }, null),
            ("BackKeyWindow/Yes", new[] { typeof(BackKey_GameEndYes) }, null),
            ("BackKeyWindow/No", new[] { typeof(BackKey_GameEndNo) }, null),
        },
        ["03_StageMode/03_StageSelect"] = new[]
        {
            ("UI_BackGround/Help", new[] { typeof(Help) }, (string)null),
            ("HelpDisp/Back", new[] { typeof(Help_Back) }, null),
            ("StageMain", new[] { typeof(StageMain) }, null),
            ("StageSelectButton1", new[] { typeof(StageSelect) }, null),
            ("StageSelectButton2", new[] { typeof(StageSelect) }, null),
            ("StageSelectButton3", new[] { typeof(StageSelect) }, null),
            ("LeftButton", new[] { typeof(Stage_LeftButton) }, null),
            ("RightButton", new[] { typeof(Stage_RightButton) }, null),
            ("StagePlay/Back", new[] { typeof(Back) }, null),
            ("StagePlay/Play", new[] { typeof(StagePlay) }, null),
            ("TutorialNextButton", new[] { typeof(Stage_Tutorial_Next) }, null),
            ("TutorialBackButton", new[] { typeof(Stage_Tutorial_Back) }, null),
            ("ReturnHome", new[] { typeof(ReturnHome) }, null),
        },
        ["04_TimeMode/04_TimeMode"] = new[]
        {
            ("PlayButton", new[] { typeof(TimeModePlay) }, (string)null),
            ("BackButton", new[] { typeof(TimeMode_BackButton) }, null),
            ("NextButton", new[] { typeof(TimeMode_NextButton) }, null),
            ("ReturnHome", new[] { typeof(ReturnHome) }, null),
        },
        ["05_DeckSet/05_DeckSet"] = new[]
        {
            ("DeckSetMain", new[] { typeof(DeckSetMain) }, (string)null),
            ("Kanji1", new[] { typeof(DeckButton) }, null),
            ("Kanji2", new[] { typeof(DeckButton) }, null),
            ("Kanji3", new[] { typeof(DeckButton) }, null),
            ("Kanji4", new[] { typeof(DeckButton) }, null),
            ("Kanji5", new[] { typeof(DeckButton) }, null),
            ("OutButton", new[] { typeof(DeckKanjiOut) }, null),
            ("Piece", new[] { typeof(Deck_SetPiece) }, null),
            ("BackButton", new[] { typeof(Deck_BackButtom) }, null),
            ("NextButton", new[] { typeof(Deck_NextButton) }, null),
            ("HomeButton", new[] { typeof(Deck_HomeButton) }, null),
        },
        ["06_Dictionary/06_Dictionary"] = new[]
        {
            ("Note", new[] { typeof(DicMain) }, (string)null),
            ("Piece", new[] { typeof(PushKanjiPiece) }, null),
            ("VideoButton", new[] { typeof(Dic_VideoPlayButton) }, null),
            ("KanjiPage/Back", new[] { typeof(DicBack) }, null),
            ("PlayVideo/Yes", new[] { typeof(Video_YesButton) }, null),
            ("PlayVideo/No", new[] { typeof(Video_NoButton) }, null),
            ("ReturnHome", new[] { typeof(ReturnHome) }, null),
        },
        ["07_GameMain/GameMain"] = new[]
        {
            ("NextKanji1", new[] { typeof(NextKanji_First) }, (string)null),
            ("NextKanji2", new[] { typeof(NextKanji_Second) }, null),
            ("KanjiFormation", new[] { typeof(KanjiFormation) }, null),
            ("GameMain", new[] { typeof(GameMain) }, null),
            ("Piece", new[] { typeof(PieceTouch) }, null),
            ("Piece/PieceImage/Text", new[] { typeof(PartsKanji) }, null),
            ("Image", new[] { typeof(Pauser) }, null),
            ("FieldButton", new[] { typeof(FieldButton) }, null),
            ("DButton", new[] { typeof(DownButton) }, null),
            ("LButton", new[] { typeof(LeftButton) }, null),
            ("RButton", new[] { typeof(RightButton) }, null),
            ("PauseButton", new[] { typeof(PauseButton) }, null),
            ("Pause/Play", new[] { typeof(Pause_GamePlay) }, null),
            ("Pause/End", new[] { typeof(GameEndButton) }, null),
            ("GameRestart/Restart", new[] { typeof(RestartButton) }, null),
            ("GameOver/Yes", new[] { typeof(Video_YesButton) }, null),
            ("GameOver/No", new[] { typeof(Video_NoButton) }, null),
            ("Timer", new[] { typeof(TimerManager) }, null),
            ("Score", new[] { typeof(ScoreManager) }, null),
            ("Mission", new[] { typeof(GameMain_MissionDisp) }, null),
            ("StartAnim", new[] { typeof(StartAnim) }, null),
        },
        ["08_Result/08_Result"] = new[]
        {
            ("Mission", new[] { typeof(Result_MissionDisp) }, (string)null),
            ("NewKanji/Piece", Type.EmptyTypes, null),
            ("Slider", new[] { typeof(Result_ExpGage) }, null),
            ("Score", new[] { typeof(Result_Score) }, null),
            ("OkButton", new[] { typeof(OkButton) }, null),
            ("ReturnHome", new[] { typeof(ReturnHome) }, null),
            ("SNSShare", new[] { typeof(SNSShare) }, null),
        },
    };

    /// <summary>Builds a scene from the table: the windows one screen below, then each script on its object.</summary>
    public static void Build(string scene)
    {
        // A name missing from the table builds nothing. Engine.LoadScene has already destroyed the
        // roots that are not kept, so such a scene loads empty.
        if (!Scenes.TryGetValue(scene, out var objects)) return;
        // All 18 windows are looked up and parked in every scene in the table, before any script
        // is added. Scripts added below therefore find each window already 1920 below its place.
        foreach (string window in Windows)
        {
            GameObject.Find(window).transform.localPosition = new Vector3(0f, -1920f, 0f);
        }
        foreach (var (path, scripts, inputField) in objects)
        {
            GameObject go = GameObject.Find(path);
            foreach (Type type in scripts)
            {
                Component script = go.AddComponent(type);
                // The same inputField path is resolved again for each script in the entry. The
                // script type needs a public field named inputField, because Type.GetField returns
                // null for any other name and SetValue on null throws.
                if (inputField != null) type.GetField("inputField").SetValue(script, GameObject.Find(inputField).GetComponent<InputField>());
                // The coroutine belongs to the StartAnim itself. If that script is destroyed
                // before the coroutine resumes, Engine.Frame drops the coroutine and neither event
                // fires.
                if (script is StartAnim anim) anim.StartCoroutine(StartAnimation(anim));
            }
        }
    }

    /// <summary>The start animation has no art and so no length: its events fire once the scene has started.</summary>
    static IEnumerator StartAnimation(StartAnim anim)
    {
        // Engine.StartCoroutine runs the first step at once, inside Build. Without this yield,
        // both events would fire while the scene is still being built. With it, they run in a
        // later frame's coroutine pass, after that frame's Start and Update calls.
        yield return null;
        // Engine.Call skips a method the script does not have, so PlayStartSE and
        // OnAnimationFinish each fire only if StartAnim defines them, always in this order.
        Engine.Call(anim, "PlayStartSE");
        Engine.Call(anim, "OnAnimationFinish");
    }

    /// <summary>Starts the game at its first scene.</summary>
    public static void Start()
    {
        // This must be set before the first LoadScene, which invokes it. Later scene changes made
        // through SceneManager.LoadScene reach Build the same way, at the end of a frame.
        Engine.SceneLoader = Build;
        // The first scene is built at once, not at the end of a frame.
        Engine.LoadScene(FirstScene);
    }

    /// <summary>Carries out one command line; false once the player should stop.</summary>
    public static bool Run(string line)
    {
        // The split keeps at most three words, so the last one keeps its inner spaces. For
        // example, "set A/B hello world" gives the path A/B and the value "hello world". Paths
        // therefore cannot contain spaces.
        string[] word = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        // A blank line does nothing and keeps the loop going.
        if (word.Length == 0) return true;
        switch (word[0])
        {
            case "quit":
                return false;
            case "frames":
                // This runs up to N frames and stops early once the app has asked to quit, so
                // "frames 0" or a negative count runs none. A missing or non-numeric count throws
                // out of Run.
                for (int i = int.Parse(word[1]); i > 0 && !Application.QuitRequested; i--) Engine.Frame();
                break;
            case "click":
                // While the EventSystem that is found is disabled, the click is refused with a
                // note and no frame runs.
                if (!UnityEngine.Object.FindObjectOfType<EventSystem>().enabled)
                {
                    Console.WriteLine("(input is blocked during a fade)");
                    break;
                }
                // The method is called on every MonoBehaviour of the object in component order,
                // and scripts without it are skipped. Engine.Call looks only for methods with no
                // parameters, so a named METHOD must take none.
                foreach (MonoBehaviour script in GameObject.Find(word[1]).GetComponents<MonoBehaviour>())
                {
                    Engine.Call(script, word.Length > 2 ? word[2] : "OnClick");
                }
                // One frame runs after the calls so that queued work, such as a Destroy or a scene
                // load, happens before the next command.
                Engine.Frame();
                break;
            case "set":
                GameObject target = GameObject.Find(word[1]);
                // A missing value is the empty string. That clears an InputField, but it fails
                // float.Parse for a Slider.
                string value = word.Length > 2 ? word[2] : string.Empty;
                foreach (InputField field in target.GetComponents<InputField>()) field.text = value;
                // The invariant culture means a slider value is always written with a dot, as in
                // "0.5". The set command runs no frame, so scripts see the new value only when
                // they next read it.
                foreach (Slider slider in target.GetComponents<Slider>()) slider.value = float.Parse(value, CultureInfo.InvariantCulture);
                break;
            case "touch":
                // Button 0 stays down across later commands until release. Each touch also moves
                // the pointer to X Y, read with the invariant culture, and runs one frame.
                Input.mouseButtons[0] = true;
                Input.mousePosition = new Vector3(float.Parse(word[1], CultureInfo.InvariantCulture), float.Parse(word[2], CultureInfo.InvariantCulture), 0f);
                Engine.Frame();
                break;
            case "release":
                // Only the button is cleared; the pointer keeps the last position that touch gave
                // it.
                Input.mouseButtons[0] = false;
                Engine.Frame();
                break;
            case "key":
                // NAME must match a KeyCode member exactly, because Enum.Parse here is
                // case-sensitive (for example "key Escape"). One frame then runs so that scripts'
                // Update can see the key.
                Input.keysUp.Add(Enum.Parse<KeyCode>(word[1]));
                Engine.Frame();
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("unknown command: " + word[0]);
                break;
        }
        // Every command, unknown ones included, returns false once a script has requested quit,
        // and that ends Main's loop.
        return !Application.QuitRequested;
    }

    /// <summary>
    /// Prints the scene name, then one line per window, Text, Image and Slider on each live object,
    /// in hierarchy order. Each line is prefixed with the object's full path and world position.
    /// </summary>
    static void Show()
    {
        Console.WriteLine("scene " + Engine.SceneName);
        foreach (GameObject go in Engine.LiveObjects())
        {
            string path = go.name;
            // The path is built by prepending each parent's name up to the root, so the output is
            // the full slash-separated path from the root.
            for (Transform t = go.transform.parent; t != null; t = t.parent) path = t.name + "/" + path;
            Vector3 position = go.transform.position;
            string at = " @" + position;
            // A window is matched by its own name wherever it sits. It counts as shown only when
            // its world y lies strictly between 0 and the screen height, whereas Build parks
            // windows by their local position.
            if (Windows.Contains(go.name) && 0 < position.y && position.y < Screen.height) Console.WriteLine(path + at + " window");
            // Line breaks in a text are escaped so that each component stays on one output line.
            foreach (Text text in go.GetComponents<Text>()) Console.WriteLine(path + at + " text \"" + text.text.Replace("\n", "\\n") + "\" " + text.color);
            foreach (Image image in go.GetComponents<Image>()) Console.WriteLine(path + at + " image " + image.color);
            foreach (Slider slider in go.GetComponents<Slider>()) Console.WriteLine(path + at + " slider " + slider.value + "/" + slider.maxValue);
        }
    }

    /// <summary>
    /// Main builds the first scene, then runs one frame before reading any command, so the scripts'
    /// Start methods have already run. It reads one command per line until end of input or until
    /// Run returns false.
    /// </summary>
    public static void Main()
    {
        Start();
        Engine.Frame();
        string line;
        while ((line = Console.ReadLine()) != null && Run(line)) { }
    }
}
