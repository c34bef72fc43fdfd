using UnityEngine;
using System.Collections.Generic;

namespace Pelvato
{
	/// <summary>
	/// Text Mesh를 사용한 Text 모듈입니다. 
	/// </summary>
	public sealed class Text : ObjGeneric<TextMesh>
	{
		public float _outlineSize = 0.0f;
		public float _fontSize = 12.0f; // 기본값은 12
		public Color outlineColor = new Color(0, 0, 0);

		/// <summary>
		/// Four outline copies are kept as the first four children of this object.
		/// </summary>
		TextMesh[] outline = new TextMesh[4];

		public static Text Make(string _str)
		{
			GameObject newText = new GameObject(_str);
			newText.AddComponent<TextMesh>();
			Text newLabel = newText.AddComponent<Text>();
			newLabel.text = _str;
			newLabel.component.font = UFSettingData.a.font;
			newLabel.component.GetComponent<Renderer>().material = UFSettingData.a.font.material;
			newLabel.SetSize(UFSettingData.a.fontSize);
			return newLabel;
		}

		/// <summary> Label 문자열이 표시될 글자 색을 지정합니다 </summary>
		override public Color color
		{
			get { return component.color; }
			set { component.color = value; }
		}

		/// <summary> 출력할 텍스트 문자열을 지정합니다. \n 등 개행문자열으 정상 작동하나, Anchor에 _Center가 지정되어 있을 경우 정렬이 틀어질 수 있습니다. (프레임워크 버그)</summary>
		public string text
		{
			get { return component.text; }
			set 
			{
				component.text = value;
				if (_outlineSize > 0)
					for (int i = 0; i < 4; i++)
					{
						// Children are looked up again because the array may not be filled yet;
						// this assumes SetOutline already created four children.
						outline[i] = transform.GetChild(i).GetComponent<TextMesh>();
						outline[i].text = value;
					}
			}
		}

		/// <summary> Label 문자열의 정렬 방식을 정합니다 </summary>
		override public TextAnchor anchor
		{
			get { return component.anchor; }
			set
			{
				component.anchor = value;
				SetOutline(_outlineSize);
				__anchor = value;
			}
		}

		override public float width
		{
			get { return GetComponent<Renderer>().bounds.size.x; }
		}

		public void SetOutlineColor(Color _color)
		{
			SetOutline(_outlineSize, _color); 
		}
		/// <summary>외곽선의 색상은 변경되지 않습니다</summary>
		public void SetOutline(float _size)
		{
			SetOutline(_size, outlineColor);
		}
		
		void SetText(string str)
		{

		}
		
		public void SetOutline(float _size, Color _color)
		{
			outlineColor = _color;
			_outlineSize = _size;
			if (_size > 0)
			{
				// Outline objects are created only when fewer than four children exist; otherwise
				// the existing ones are reused.
				if (transform.childCount < 4)
				{
					for (int i = 0; i < 4; i++)
					{
						outline[i] = new GameObject("outline").AddComponent<TextMesh>();
						outline[i].transform.parent = transform;
					}
				}
				for (int i = 0; i < 4; i++)
				{
					outline[i] = transform.GetChild(i).GetComponent<TextMesh>();
					outline[i].color = outlineColor;
					outline[i].text = component.text;
					outline[i].alignment = component.alignment;
					outline[i].anchor = component.anchor;
					outline[i].characterSize = component.characterSize;
					outline[i].font = component.font;
					outline[i].fontSize = component.fontSize;
					outline[i].fontStyle = component.fontStyle;
					outline[i].richText = component.richText;
					outline[i].tabSize = component.tabSize;
					outline[i].lineSpacing = component.lineSpacing;
					// Each outline gets its own material copy so its color can differ from the
					// main text; the copy it had from an earlier call is destroyed.
					Destroy(outline[i].GetComponent<Renderer>().sharedMaterial);
					outline[i].GetComponent<Renderer>().sharedMaterial = new Material(GetComponent<Renderer>().sharedMaterial);
					outline[i].offsetZ = component.offsetZ;
				}
				for (int i = 0; i < 4; i++)
				{
					// For i = 0..3 this gives offsets (-s,0), (0,-s), (s,0), (0,s): one copy left,
					// below, right and above.
					outline[i].transform.localPosition = new Vector3(((i - 1) % 2) * _size, (i % 2) * (i - 2) * _size, 0);
					outline[i].color = outlineColor;
				}
			}
			else
			{
				// A size of zero or less removes every child, not only the outline copies.
				for (int i = transform.childCount - 1; i >= 0; i--)
				{
					GameObject.DestroyImmediate(transform.GetChild(i).gameObject);
				}
			}
		}
		/// <summary>입력된 길이가 되도록 문자열을 잘라냅니다. 개행문자열이 추가된 문자열은 사용하지 않습니다. </summary>
		public void SplitString(float len)
		{
			string originalText = text;
			text = string.Empty;
			// Grows the shown text one character at a time and breaks the line once the rendered
			// width reaches len; one pass past the end checks the last character too.
			int idx = 1;
			int tmp_idx = -1;
			// 한글 처리 별도로 함 
			if (Res.lang == 2)
			{
				while (idx <= originalText.Length + 1)
				{
					if (width < len) 
						text = originalText.Substring(0, Mathf.Min(idx, originalText.Length));
					else
					{
						// The break goes before the last added character, since that one pushed
						// the width over.
						text = text.Insert(idx - 2, "\n");
						originalText = originalText.Insert(idx - 2, "\n");
					}
					idx++;
				}
			}
			else
			{
				// The 2000 cap bounds the loop because inserted breaks lengthen originalText as it
				// runs.
				while (idx <= originalText.Length + 1 && idx < 2000)
				{
					if (width < len) 
						text = originalText.Substring(0, Mathf.Min(idx, originalText.Length));
					else
					{
						// Outside the lang 2 case a line is broken at its last space instead of
						// between characters; a line with no space breaks before the last added
						// character, as in the lang 2 case.
						tmp_idx = text.LastIndexOf(' ');
						if (tmp_idx <= text.LastIndexOf('\n'))
						{
							text = text.Insert(idx - 2, "\n");
							originalText = originalText.Insert(idx - 2, "\n");
						}
						else
						{
							text = text.Remove(tmp_idx, 1).Insert(tmp_idx, "\n");
							originalText = originalText.Remove(tmp_idx, 1).Insert(tmp_idx, "\n");
						}
					}
					idx++;
				}
			}
		}
		
		public void SetFont(string str)
		{
			Font font = (Font)Resources.Load(str);

			component.font = font;
			component.GetComponent<Renderer>().material = font.material;
		}

		public void SetSize(float _size)
		{
			_fontSize = _size;
		    // Example: size 12 gives fontSize 28 and characterSize 12 * 10 / 28, about 4.29, so
		    // the scale is set by _size while fontSize sets glyph sharpness.
		    component.fontSize = (int)(_size + 2f) * 2 ;
			component.characterSize = _size * 10.0f/ component.fontSize;

			SetOutline(_outlineSize);
		}

		/// <summary>
		/// Matches ObjGeneric.Awake but applies the stored font size first so the outline copies
		/// are built at that size.
		/// </summary>
		public void Awake()
		{
			component = GetComponent<TextMesh>();
			SetSize(_fontSize);
			anchor = __anchor;
			OnAwake();
		}

		public static implicit operator string(Text tx){
			return tx.text;
		}
	}
}
