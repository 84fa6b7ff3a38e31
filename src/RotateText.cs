/*
 * Turns a horizontal UI Text mesh into vertical Japanese text by moving each glyph's vertices
 * after layout. ModifyMesh pulls the vertex stream, passes it to ModifyVertices and writes the
 * changed stream back. The code treats every six vertices as the quad of one character. Most
 * glyphs are turned a quarter turn, small kana are raised, and certain characters get a small
 * per-character offset.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Rotate text.
/// </summary>
[AddComponentMenu("UI/Effects/_RotateText")]
public class RotateText : BaseMeshEffect
{
	// テキスト
	Text textComponent;
	/// <summary>
	/// Filled from the current text each time the mesh is rebuilt; the entry at index n is matched
	/// with the quad that starts at vertex n*6.
	/// </summary>
	private char[] characters;

	string tmpText = string.Empty;
	bool		txtChangeFlg = true;
	/// <summary>
	/// Characters in this string keep their horizontal orientation; every other character is
	/// rotated.
	/// </summary>
	string		notRotateChar= "ー（）()「」【】～＝";
	string		smallChar= "ぁぃぅぇぉっゃゅょァィゥェォッャュョ";
	
	/// <summary>
	/// The same list is used by ModifyVertices and OtherAdjustMoji, which index it directly.
	/// </summary>
	private List<UIVertex> vertexList = new List<UIVertex>();
	
	//================================
	// Start
	//================================
	void Start()
	{
		// テキスト
		textComponent = GetComponent<Text>();
	}
	
	//================================
	// Mesh
	//================================
	public override void ModifyMesh(VertexHelper vertexHelper)
	{
		if (!IsActive())
		{
			return;
		}
		
		// 文章が変わった場合
		if( ( tmpText.CompareTo( textComponent.text ) != 0 ) && (textComponent.text != null) ){
			
			tmpText = textComponent.text;
			txtChangeFlg = true;
			
			// 配列を空にする
			vertexList = new List<UIVertex>();
		}
		
		// The list is filled with six vertices per character, two triangles each, which is the
		// layout the loops below rely on.
		vertexHelper.GetUIVertexStream(vertexList);
		// 頂点座標の移動
		ModifyVertices(vertexList);
		
		// The mesh is cleared and rebuilt from the changed list, so the output contains only the
		// moved triangles.
		vertexHelper.Clear();
		vertexHelper.AddUIVertexTriangleStream(vertexList);
	}
	
	//================================
	// 文字ごとに頂点座標を修正
	//================================
	private void ModifyVertices(List<UIVertex> vertexList)
	{
		if (textComponent != null && textComponent.text != null  && textComponent.text != String.Empty) {
			
			characters = textComponent.text.ToCharArray();
			
			if (characters.Length == 0)
			{
				return;
			}
			
			for( int i=0, n=vertexList.Count; i<n; i+=6 ){
				// 何文字目か
				int	count	= i/6;
				
				// 回転させる文字の場合
				if( IsRotateChar( characters[count] ) ){
					// The midpoint of stream vertices 0 and 3 is used as the glyph's centre, and
					// the glyph is rotated around that point.
					Vector2 center = Vector2.Lerp(vertexList[i].position, vertexList[i + 3].position, 0.5f);
					for (int j = 0; j < 6; j++)
					{
						UIVertex data = vertexList[i+j];
						
						Vector3 pos = data.position - (Vector3)center;
						// The angle is 90 degrees, so cos is about 0 and sin is 1, and (x, y)
						// becomes (-y, x); a vertex at (2, 5) from the centre moves to (-5, 2).
						Vector2 position = new Vector2(
						    pos.x * Mathf.Cos(Mathf.PI * 0.5f) - pos.y * Mathf.Sin(Mathf.PI * 0.5f),
						    pos.x * Mathf.Sin(Mathf.PI * 0.5f) + pos.y * Mathf.Cos(Mathf.PI * 0.5f)
						    );
						data.position = position + center;
						
						vertexList[i+j] = data;
					}
				}
				
				// 小さい文字の場合
				if( IsSmallChar( characters[count] ) ){
					Vector2 center = Vector2.Lerp(vertexList[i].position, vertexList[i + 3].position, 0.5f);
					for (int j = 0; j < 6; j++)
					{
						UIVertex data = vertexList[i+j];
						
						Vector3 pos = data.position - (Vector3)center;
						// Small kana are shifted 10 units up along y after any rotation, leaving x
						// unchanged.
						Vector2 position = new Vector2(
						    pos.x,
						    pos.y + 10.0f
						    );
						data.position = position + center;
						
						vertexList[i+j] = data;
					}
				}
				
				// 文章調整
				switch( characters[count] ){
				case '、':
				case '。':
				case '．':
					OtherAdjustMoji(i, 25.0f, 0);
					break;
				case 'う':
					OtherAdjustMoji(i, -1.0f, 2.0f);
					break;
				case 'く':
					OtherAdjustMoji(i, -1.0f, 2.0f);
					break;
				case 'け':
				case 'げ':
				case 'ほ':
				case 'ぼ':
					OtherAdjustMoji(i, 2.0f, 0);
					break;
				case 'ト':
				case 'ド':
					OtherAdjustMoji(i, 3.0f, -5.0f);
					break;
				case '１':
					OtherAdjustMoji(i, -2.5f, 0);
					break;
					
				}
			}

			// フラグ
			txtChangeFlg = false;
		}
	}

	//================================
	// 回転しない判定
	//================================
	private bool IsRotateChar( char moji)
	{
		for( int i=0; i<notRotateChar.Length; ++i ){
			// 回転させない文字の場合はfalse
			if( notRotateChar[i] == moji ){
				return false;
			}
		}
		return true;
	}

	//================================
	// 小文字判定
	//================================
	private bool IsSmallChar( char moji)
	{
		for( int i=0; i<smallChar.Length; ++i ){
			// 小さい文字の場合はtrue
			if( smallChar[i] == moji ){
				return true;
			}
		}
		return false;
	}
	
	//================================
	// 図形の微調整
	//================================
	private void OtherAdjustMoji(int i, float dy, float dx){
		Vector2 center = Vector2.Lerp( vertexList[i].position, vertexList[i + 3].position, 0.5f );
		for (int j = 0; j < 6; j++)
		{
			UIVertex data = vertexList[i+j];
			
			Vector3 pos = data.position - (Vector3)center;
			Vector2 position = new Vector2(
				pos.x + dx,
				pos.y + dy
				);
			data.position = position + center;
			
			vertexList[i+j] = data;
		}

	}
}
