/*
 * Scales and moves this object once at start so a layout built for the Width x Height reference
 * fits the device screen. The screen size is reduced to its aspect ratio, then either width or
 * height is fitted to the reference, depending on how tall the ratio is.
 */
using UnityEngine;

public class UI_SizeChanger : MonoBehaviour 
{
    //  基準となる解像度
    public float Width = 1080;
    public float Height = 1920;

    private Vector3 Pos;

    // Use this for initialization
    void Start()
    {
        //  実機の解像度取得
        float ScreenHeight = Screen.height;
        float ScreenWidth = Screen.width;

        //  実機の解像度を元に比を求める
        //  約分
        float gcdWidth = ScreenHeight % ScreenWidth;
        // Euclid's algorithm on floats. For 1080x1920: 1920%1080 = 840, 1080%840 = 240, 840%240 =
        // 120, 240%120 = 0, so the GCD of 120 ends up in ScreenWidth.
        while (gcdWidth != 0)
        {
            ScreenHeight = ScreenWidth;
            ScreenWidth = gcdWidth;
            gcdWidth = ScreenHeight % ScreenWidth;
        }
        // The ratio becomes 16:9 here. Screens taller than 1:2, such as 1080x2340 (6:13, since 12
        // < 13), fit the reference width; all others fit the reference height.
        ScreenHeight = Screen.height / ScreenWidth;
        ScreenWidth = Screen.width / ScreenWidth;

        //  求めた比のどちらが短いかを求める
        if((ScreenWidth * 2) < ScreenHeight)
        {
            //  画面幅を1080に合うスケールを求める
            float ScreenScale = Width / ScreenWidth;

            //  高さの比を新しいスケールに変更
            float Height2 = ScreenHeight * ScreenScale;

            //  最終スケールを作る
            Vector2 FinalSize = new Vector2(Screen.width / Width, Screen.height / Height2);

            transform.localScale = FinalSize;

            Pos = transform.localPosition;
            // The position is scaled by the same factors so the object keeps its relative place.
            transform.localPosition = new Vector2(Pos.x * FinalSize.x, Pos.y * FinalSize.y);
        }
        else
        {
            //  画面高さを1920に合うスケールを求める
            float ScreenScale = Height / ScreenHeight;

            //  幅の比を新しいスケールに変更
            float Width2 = ScreenWidth * ScreenScale;

            //  最終スケールを作る
            Vector2 FinalSize = new Vector2(Screen.width / Width2, Screen.height / Height);

            transform.localScale = FinalSize;

            Pos = transform.localPosition;
            transform.localPosition = new Vector2(Pos.x * FinalSize.x, Pos.y * FinalSize.y);
        }
    }
}
