/*
 * Gives lazy access to the single instance of T. The first access searches the scene with
 * FindObjectOfType and caches the result. If no instance exists, it logs an error and returns
 * null. Unity's null check is also true for a destroyed object, so a destroyed instance is
 * searched for again.
 */
using UnityEngine;

/// <summary>
/// Singleton mono behaviour.
/// </summary>
public class SingletonMonoBehaviour< T > : MonoBehaviour where T : MonoBehaviour
{
	// インスタンス
	private static T instance;
	
	// インスタンスアクセサ
	public static T Instance
	{
		get {
			
			if (instance == null) {
				
				// インスタンス検索
				instance = ( T )FindObjectOfType (typeof( T ));
				
				if (instance == null) {
					
					// エラー検知
					Debug.LogError (typeof( T ) + "is nothing");
				}
			}
			
			return instance;
		}
	}
}
