/*
 * Static helpers used across the game. They cover input that treats a touch index and the left
 * mouse button alike, vector rotation and angle math, axis-to-matrix building, byte, sign and
 * absolute-value utilities, a download-once file cache under persistentDataPath, a rank sort and a
 * time formatter. Most methods stand alone, with a few chains: EulerVec calls VecToRad,
 * VecToRot_Normalize calls VecToRot, CreateMatrix calls AxisToMatrix, which calls VecToNormal, and
 * WebLoading_Texture calls WebLoading. Analyze is a small parser that builds an integer one
 * character at a time. It keeps a negative flag between calls until Init resets it.
 */
using System;
using System.IO;
using UnityEngine;
using ElteLin;
using UnityEngine.UI;

namespace ElteLin
{
    public class Func : MonoBehaviour
    {
        /// <summary>
        /// マウスかタッチか判定し返答
        /// </summary>
        public static bool GetTouch(int id)
        {
            // Touch indexes run from 0 to touchCount-1, so any index below the count is a finger
            // that is down now.
            if (id < Input.touchCount)
            {
                return true;
            }
            else if (id == 0)
            {
                // With no touch at index 0, a held left mouse button counts as the first finger.
                if (Input.GetMouseButton(0))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// マウスかタッチか判定し返答
        /// </summary>
        public static Vector3 GetTouchPos(int id)
        {
            // A zero vector comes back when nothing is pressed, so call GetTouch first to tell "no
            // input" apart from a press at the screen origin.
            Vector3 touchPos = new Vector3(0.0f, 0.0f, 0.0f);

            if (id < Input.touchCount)
            {
                return Input.GetTouch(id).position;
            }
            else if (id == 0)
            {
                if (Input.GetMouseButton(0))
                {
                    touchPos = Input.mousePosition;
                }
                return touchPos;
            }
            return touchPos;
        }

        /// <summary>
        /// vecをrot回転させたベクトルを返す
        /// </summary>
        /// <param name="dir"></param>
        /// <param name="vec"></param>
        /// <returns></returns>
        public static Vector3 RotationVec(Vector3 dir, Vector3 vec, float rot)
        {
            // No rotation, a zero axis or a zero input vector returns dir unchanged; a zero axis
            // could not be normalized.
            if (rot == 0.0f || vec.magnitude == 0.0f || dir.magnitude == 0.0f)
            {
                return dir;
            }

            // The axis must be unit length for the rotation formula below to keep dir's length.
            vec.Normalize();
            // Rodrigues' rotation matrix about axis vec by rot radians, applied to dir. Example:
            // dir (1,0,0), vec (0,0,1), rot π/2 gives x = cos·1 = 0, y = sin·1 = 1, z = 0, so the
            // result is (0,1,0).
            return new Vector3(0.0f, 0.0f, 0.0f)
            {
                x = (float)(
                 (vec.x * vec.x * (1.0f - System.Math.Cos(rot)) + System.Math.Cos(rot)) * dir.x +
                 (vec.x * vec.y * (1.0f - System.Math.Cos(rot)) - vec.z * System.Math.Sin(rot)) * dir.y +
                 (vec.z * vec.x * (1.0f - System.Math.Cos(rot)) + vec.y * System.Math.Sin(rot)) * dir.z
             ),
             y = (float)(
                 (vec.x * vec.y * (1.0f - System.Math.Cos(rot)) + vec.z * System.Math.Sin(rot)) * dir.x +
                 (vec.y * vec.y * (1.0f - System.Math.Cos(rot)) + System.Math.Cos(rot)) * dir.y +
                 (vec.y * vec.z * (1.0f - System.Math.Cos(rot)) - vec.x * System.Math.Sin(rot)) * dir.z
             ),
             z = (float)(
                 (vec.z * vec.x * (1.0 - System.Math.Cos(rot)) - vec.y * System.Math.Sin(rot)) * dir.x +
                 (vec.y * vec.z * (1.0 - System.Math.Cos(rot)) + vec.x * System.Math.Sin(rot)) * dir.y +
                 (vec.z * vec.z * (1.0 - System.Math.Cos(rot)) + System.Math.Cos(rot)) * dir.z)
            };
        }

        /// <summary>
        /// ベクトルから角度を返す
        /// </summary>
        /// <param name="vec"></param>
        /// <returns></returns>
        public static Vector3 EulerVec(Vector3 vec)
        {
            vec.Normalize();

            Vector3 outVec;
            Vector3 temp = vec;
            // The copy is flattened onto the XZ plane so the yaw angle ignores height.
            temp.y = 0.0f;
            // Yaw in degrees, measured from -Z by VecToRad. Example: vec (1,0,0) gives acos(0) =
            // π/2 with a negative cross.y, so the result is 90.
            outVec.y = (float)VecToRad(new Vector3(0.0f, 0.0f, -1.0f), temp) / (float)Math.PI * 180.0f;
            // Roll is always 0; pitch below comes from the normalized y component only.
            outVec.z = 0.0f;
            outVec.x = (float)(Math.Asin(vec.y) / Math.PI * 180.0);
            return outVec;
        }

        /// <summary>
        /// Unsigned angle in radians between two vectors taken as unit length. The result lies in
        /// 0..π and carries no turning direction; VecToRad adds a sign.
        /// </summary>
        public static double VecToRot(Vector3 FrontVec, Vector3 TargetVec)
        {
            if (FrontVec == TargetVec) return 0.0;
            double Rot = Math.Acos(Vector3.Dot(FrontVec,TargetVec));
            // Acos returns NaN when float rounding pushes the dot product outside -1..1; that case
            // becomes 0.
            if (double.IsNaN(Rot)) Rot = 0;
            return Rot;
        }

        /// <summary>
        /// ベクトルから生成した角度を返す(Vectorを自動的に正規化する)
        /// </summary>
        /// <param name="FrontVec"></param>
        /// <param name="TargetVec"></param>
        /// <returns></returns>
        public static double VecToRot_Normalize(Vector3 FrontVec, Vector3 TargetVec)
        {
            // Normalizing the copies lets inputs of any length work, since VecToRot needs unit
            // vectors to return a true angle.
            FrontVec.Normalize();
            TargetVec.Normalize();
            return VecToRot(FrontVec,TargetVec);
        }

        public static char Sign(char value)
        {
            if(value >= 0)
            {
                return (char)1;
            }
            return unchecked((char)-1);
        }
        /// <summary>
        /// Zero counts as positive, so Sign(0) is 1, never 0.
        /// </summary>
        public static int Sign(int value)
        {
            if (value >= 0)
            {
                return 1;
            }
            return -1;
        }
        /// <summary>
        /// -0.0f &gt;= 0.0f is true, so negative zero also gives 1; NaN fails the test and gives
        /// -1.
        /// </summary>
        public static float Sign(float value)
        {
            if (value >= 0.0f)
            {
                return 1.0f;
            }
            return -1.0f;
        }
        public static double Sign(double value)
        {
            if (value >= 0.0)
            {
                return 1;
            }
            return -1;
        }


        public static char Abs(char value)
        {
            if (value >= 0)
			{
				return value;
			}
			return (char)(value * uint.MaxValue);
        }
        public static int Abs(int value)
		{
			if (value >= 0)
			{
				return value;
			}
			return value * -1;
        }
        public static float Abs(float value)
        {
            if (value >= 0.0f)
            {
                return value;
            }
            return value * -1.0f;
        }
        public static double Abs(double value)
        {
            if (value >= 0.0)
            {
                return value;
            }
            return value * -1.0;
        }

        /// <summary>
        /// These swap and negate components to turn vec 90 degrees about the X axis (Top, Under) or
        /// the Y axis (Left, Right). For vec (0,0,1): Top gives (0,-1,0), Under (0,1,0), Left
        /// (1,0,0) and Right (-1,0,0).
        /// </summary>
        public static Vector3 GetVecTop(Vector3 vec)
        {
            return new Vector3(vec.x, -vec.z, vec.y);
        }
        public static Vector3 GetVecLeft(Vector3 vec)
        {
            return new Vector3(vec.z, vec.y, -vec.x);
        }
        public static Vector3 GetVecRight(Vector3 vec)
        {
            return new Vector3(-vec.z, vec.y, vec.x);
        }
        public static Vector3 GetVecFront(Vector3 vec)
        {
            return vec;
        }
        public static Vector3 GetVecBack(Vector3 vec)
        {
            return vec * -1.0f;
        }
        public static Vector3 GetVecUnder(Vector3 vec)
        {
            return new Vector3(vec.x, vec.z, -vec.y);
        }

        /// <summary>
        /// Unit normal of the plane through both vectors, via the cross product. Equal or exactly
        /// opposite vectors have a zero cross product, so GetVecLeft(FrontVec) is returned instead,
        /// without normalizing.
        /// </summary>
        public static Vector3 VecToNormal(Vector3 FrontVec, Vector3 TargetVec)
        {
            if (FrontVec == TargetVec)
            {
                return GetVecLeft(FrontVec);
            }
            if (FrontVec == -TargetVec)
            {
                return GetVecLeft(FrontVec);
            }

            Vector3 outVec = new Vector3();
            outVec = Vector3.Cross(FrontVec, TargetVec);
            outVec.Normalize();
            return outVec;
        }

        /// <summary>
        /// FrontとUpの軸を回転のない行列にして返す
        /// </summary>
        /// <param name="Front"></param>
        /// <param name="Up"></param>
        /// <param name="pOut"></param>
        public static void AxisToMatrix(Vector3 Front, Vector3 Up, ref Matrix4x4 pOut)
        {
            // The side axis is Up × Front, stored in column 0. Up goes in column 1 and Front in
            // column 2, so local X, Y and Z map to side, up and front.
            Vector3 temp = VecToNormal(Up, Front);
            pOut = Matrix4x4.identity;

            pOut.m00 = temp.x;
            pOut.m10 = temp.y;
            pOut.m20 = temp.z;

            pOut.m01 = Up.x;
            pOut.m11 = Up.y;
            pOut.m21 = Up.z;

            pOut.m02 = Front.x;
            pOut.m12 = Front.y;
            pOut.m22 = Front.z;

            pOut.m03 = 1;
            pOut.m13 = 1;
            pOut.m23 = 1;
        }

        /// <summary>
        /// Front,Up,scale,Posに合わせて行列を返す
        /// </summary>
        /// <returns></returns>
        public static Matrix4x4 CreateMatrix(Vector3 Pos,Vector3 front , Vector3 scale, Vector3 up)
        {
            Matrix4x4 pOut = Matrix4x4.identity;

            // Scale multiplies on the right, so it acts in local space before the axis columns.
            // SetColumn(3, Pos with w 1) then replaces the column 3 values written by AxisToMatrix.
            AxisToMatrix(front, up, ref pOut);
            pOut *= Matrix4x4.Scale(scale);
            pOut.SetColumn(3, new Vector4(Pos.x, Pos.y, Pos.z, 1.0f));

            return pOut;
        }

        /// <summary>
        /// ベクトルから角度を返す
        /// Y角のみ求める
        /// </summary>
        /// <param name="FrontVec"></param>
        /// <param name="TargetVec"></param>
        /// <returns></returns>
        public static double VecToRad(Vector3 FrontVec, Vector3 TargetVec)
        {
            // Signed yaw in radians between two directions. The size comes from acos of the dot
            // product and the sign from the y of their cross product.
            FrontVec.Normalize();
            TargetVec.Normalize();

            if (FrontVec == TargetVec) return 0.0;
            // Exactly opposite vectors return π directly.
            if (FrontVec == -TargetVec) return 3.1415926535;


            Vector3 temp = new Vector3();
            double Rot = Mathf.Acos(Vector3.Dot(FrontVec,TargetVec));
            temp = Vector3.Cross(FrontVec,TargetVec);
            // A positive cross.y makes the angle negative. From (0,0,-1) to (-1,0,0) the cross is
            // (0,1,0), giving -π/2; turning to (1,0,0) gives +π/2.
            if(temp.y > 0)
            {
                Rot *= -1;
            }

            return Rot;
        }


        /// <summary>
        /// 引数をバイトから0~255までのint型に変換して返す
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        public static int ConvBinToInt(byte val)
        {
            // The value is rebuilt bit by bit from low to high, so the result always equals the
            // byte's unsigned value in 0..255. For example, 0b101 adds 1<<0 and 1<<2 to give 5.
            int temp = 0;

            for (int i = 0, length = 8; i < length; ++i)
            {
                if ((val & 1) == 1)
                {
                    temp += 1 << i;
                }
                val >>= 1;
            }

            return temp;
        }

        /// <summary>
        /// ファイルがない場合ウェブから取りに行きローカルに保存する
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public static string WebLoading(string filename)
        {
            string path = Application.persistentDataPath + "/" + filename;
            //	ファイルがローカルにあるか
            if (File.Exists(path) == false)
            {
                //	ファイルが無いのでサーバーからダウンロード
                using WWW www = new WWW(
                    "http://www.files.example/test/m/000user/Unity/" + filename
                    );
                //	ダウンロード完了を待つ
                while (!www.isDone)
                {
                    //	進捗状況
                    Debug.Log(Mathf.CeilToInt(www.progress * 100));
                }

                // The loop above spins on isDone, so this method blocks the calling thread until
                // the transfer ends. On success the bytes are written to persistentDataPath, so
                // later calls find the file and skip the download.
                if (string.IsNullOrEmpty(www.error))
                {
                    //	エラーが無ければ書き込む
                    Debug.Log("DownloadComplete!\r\n");

                    //	ストレージに書き込み
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                    File.WriteAllBytes(path, www.bytes);
                }
                else
                {
                    Debug.Log(www.error);
                    // Nothing is cached on failure, and the empty string tells the caller that no
                    // file is available.
                    return string.Empty;
                }
            }
            // Both the cached case and the just-downloaded case return the same local path.
            return path;
        }

        /// <summary>
        /// ファイルからスプライトを返す
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public static Sprite WebLoading_Texture(string filename, int width, int height)
        {
            //	あればこちらを使う
            filename = WebLoading(filename);
            // WebLoading returns string.Empty on failure, which leads to a null sprite here.
            if (filename != string.Empty)
            {
                byte[] bytes = File.ReadAllBytes(filename);
                // LoadImage resizes the texture to the decoded image. The sprite rect below takes
                // the given width and height, with its pivot at the bottom-left corner.
                Texture2D result = new Texture2D(width, height);
                result.LoadImage(bytes);

                return Sprite.Create(
                    result,
                    new Rect(0.0f, 0.0f, width, height),
                    new Vector2(0.0f, 0.0f));
            }
            return null;
        }

        /// <summary>
        /// MaxItem数分ソート
        /// </summary>
        /// <param name="MaxItem">アイテムの数</param>
        /// <param name="rankData">元データ</param>
        /// <param name="outdata">参照渡しで結果を返す</param>
        public static void SortRank(int MaxItem, int[] rankData, ref int[] outData, bool reverse = false)
        {
            // DataHave marks ranks already handed out, indexed by rank.
            bool[] DataHave = new bool[rankData.Length];
            for (int i = 0; i < MaxItem; i++)
            {
                DataHave[i] = false;
            }
            for (int i = 0; i < MaxItem; i++)
            {
                // An item's rank is the number of items that beat it: higher values, or lower ones
                // when reverse is set. The best item gets 0.
                int rank = 0;
                for (int j = 0; j < MaxItem; j++)
                {
                    if (reverse)
                    {
                        if (rankData[i] > rankData[j])
                        {
                            rank++;
                        }
                    }
                    else
                    {
                        if (rankData[i] < rankData[j])
                        {
                            rank++;
                        }
                    }
                }

                // Tied items count the same rank; a later tie moves up to the next free rank, in
                // index order.
                if (DataHave[rank])
                {
                    for (int k = rank; k < MaxItem; k++)
                    {
                        rank++;

                        if (DataHave[rank] == false)
                        {
                            break;
                        }
                    }
                }
                // outData[i] holds the rank of rankData[i], not a sorted list. Example: {50, 80,
                // 50} gives item 0 rank 1, item 1 rank 0, and item 2 counts 1, finds it taken and
                // gets 2, so outData is {1,0,2}.
                outData[i] = rank;
                DataHave[rank] = true;
            }
        }

        public static string TimeText(int time)
        {
            // int.MaxValue stands for "no time" and shows as a dashed placeholder.
            if (time == int.MaxValue)
            {
                return "--:--.--";
            }

            // Fields are time/3600 mod 100, time/60 mod 60, and time mod 60 scaled by 1.666 into
            // 0..98. Example: 3725 gives 1, 2 and 5·1.666 = 8.33, shown as "01:02.08".
            return
                (time / 3600 % 100).ToString("00") + ":" +
                (time / 60 % 60f).ToString("00") + "." +
                (time % 60 * 1.666f).ToString("00");
        }
    }

    /// <summary>
    /// 文字列解析
    /// </summary>
    public class Analyze
    {
        /* ---------------------------       宣言   ------------------------------- */
        /* --- protected --- */
        protected bool minFlg;


        /**
         * コンストラクタ
         */
        public Analyze()
        {
            Init();
        }


        /// <summary>
        /// Call Init before parsing a new number, because minFlg stays set after a '-'.
        /// </summary>
        public void Init()
        {
            minFlg = false;
        }

        /// <summary>
        /// Feed characters left to right, starting baseData at 0 and passing each return back in.
        /// After '-', digits are subtracted, so 0,'-' gives 0, then '1' gives -1 and '2' gives -12.
        /// Other characters are not rejected; their code minus '0' is used as the digit.
        /// </summary>
        public int getVal(int baseData, char val)
        {
            if (val == '-')
            {
                minFlg = true;
                return baseData;
            }

            if (minFlg)
            {
                baseData = (baseData * 10) - (val - '0');
            }
            else
            {
                baseData = (baseData * 10) + (val - '0');
            }

            return baseData;
        }
    }
}
