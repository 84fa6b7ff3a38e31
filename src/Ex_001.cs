using UnityEngine;

/// <summary>
/// 解説画面コメントアニメーション
/// </summary>
/// <remarks>
/// 解説コメントのアニメーションを制御します。
/// </remarks>
public class Ex_001 : MonoBehaviour
{

    public Ex_001() { }

    void OnAnimationFinish()
    {
        Destroy(this.gameObject);
    }
}
