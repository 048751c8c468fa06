// Stand-in replacing the NGUI toolkit: widgets, atlases, fonts, panels and roots.
// Written from the game's callers in src; widgets keep their state and nothing is drawn.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum Pivot
	{
		TopLeft,
		Top,
		TopRight,
		Left,
		Center,
		Right,
		BottomLeft,
		Bottom,
		BottomRight,
	}

	public Pivot pivot = Pivot.Center;

	private Color m_color = Color.white;
	private int m_depth;
	private Transform m_trans;

	public Color color
	{
		get { return m_color; }
		set { m_color = value; }
	}

	public float alpha
	{
		get { return m_color.a; }
		set { m_color.a = value; }
	}

	public int depth
	{
		get { return m_depth; }
		set { m_depth = value; }
	}

	public Transform cachedTransform
	{
		get
		{
			if (m_trans == null)
			{
				m_trans = transform;
			}
			return m_trans;
		}
	}

	// Nothing is drawn, so a change needs no rebuild.
	public void MarkAsChanged() { }

	// Rounds the widget to whole pixels; a sprite or texture also takes its art's pixel size.
	public virtual void MakePixelPerfect()
	{
		Vector3 scale = cachedTransform.localScale;
		Vector3 pos = cachedTransform.localPosition;
		cachedTransform.localScale = new Vector3(Mathf.Round(scale.x), Mathf.Round(scale.y), 1f);
		cachedTransform.localPosition = new Vector3(Mathf.Round(pos.x), Mathf.Round(pos.y), Mathf.Round(pos.z));
	}

	// The widget's size in its own space: a unit that its scale stretches to pixels.
	internal virtual Vector2 localSize
	{
		get { return Vector2.one; }
	}

	// The widget's corners in its own space, from its pivot and size.
	internal void GetLocalCorners(out Vector3 min, out Vector3 max)
	{
		int p = (int)pivot;
		Vector2 size = localSize;
		float x = (p % 3 == 0) ? 0f : (p % 3 == 1) ? -0.5f : -1f;
		float y = (p / 3 == 0) ? -1f : (p / 3 == 1) ? -0.5f : 0f;
		min = new Vector3(x * size.x, y * size.y, 0f);
		max = new Vector3((x + 1f) * size.x, (y + 1f) * size.y, 0f);
	}
}

public class UILabel : UIWidget
{
	public UIFont font;
	public bool supportEncoding = true;
	public UIFont.SymbolStyle symbolStyle = UIFont.SymbolStyle.None;
	public int lineWidth;
	public int maxLineCount;
	public bool shrinkToFit;
	public Color effectColor = Color.black;

	// Kept in the prefab, as NGUI serializes it: a copy holds the text its prefab gave.
	[SerializeField]
	private string m_text = "";

	public string text
	{
		get { return m_text; }
		set { m_text = value ?? ""; }
	}

	public bool multiLine
	{
		get { return maxLineCount != 1; }
		set { maxLineCount = value ? 0 : 1; }
	}

	// The text wrapped to lineWidth (in pixels of the label's scale) and cut to maxLineCount lines.
	public string processedText
	{
		get
		{
			float scale = cachedTransform.localScale.x;
			float width = (lineWidth > 0 && scale > 0f) ? lineWidth / scale : 0f;
			List<string> lines = UIFont.WrapLines(m_text, width);
			if (maxLineCount > 0 && lines.Count > maxLineCount)
			{
				lines.RemoveRange(maxLineCount, lines.Count - maxLineCount);
			}
			return string.Join("\n", lines.ToArray());
		}
	}

	// The printed size of the processed text, in units of the font size.
	public Vector2 relativeSize
	{
		get
		{
			string shown = supportEncoding ? UIFont.StripColors(processedText) : processedText;
			Vector2 size = UIFont.MeasureText(shown);
			return new Vector2(Mathf.Max(size.x, 1f), Mathf.Max(size.y, 1f));
		}
	}

	internal override Vector2 localSize
	{
		get { return relativeSize; }
	}
}

public class UISprite : UIWidget
{
	public UIAtlas atlas;
	public float fillAmount = 1f;

	[SerializeField]
	private string m_spriteName;

	public string spriteName
	{
		get { return m_spriteName; }
		set { m_spriteName = value; }
	}

	// The atlas art is not loaded here, so a sprite has no texture.
	public Texture mainTexture
	{
		get { return null; }
	}

	public UIAtlas.Sprite GetAtlasSprite()
	{
		return (atlas != null) ? atlas.GetSprite(m_spriteName) : null;
	}

	public override void MakePixelPerfect()
	{
		UIAtlas.Sprite sp = GetAtlasSprite();
		if (sp == null)
		{
			base.MakePixelPerfect();
			return;
		}
		cachedTransform.localScale = new Vector3(sp.outer.width, sp.outer.height, 1f);
	}
}

public class UISlicedSprite : UISprite
{
}

public class UITexture : UIWidget
{
	private Texture m_texture;

	public Texture mainTexture
	{
		get { return m_texture; }
		set { m_texture = value; }
	}

	public override void MakePixelPerfect()
	{
		if (m_texture == null)
		{
			base.MakePixelPerfect();
			return;
		}
		cachedTransform.localScale = new Vector3(m_texture.width, m_texture.height, 1f);
	}
}

public class UIAtlas : MonoBehaviour
{
	public class Sprite
	{
		internal string name;
		public Rect outer = new Rect(0f, 0f, 1f, 1f);
		public Rect inner = new Rect(0f, 0f, 1f, 1f);
	}

	private List<Sprite> m_spriteList = new List<Sprite>();

	// A sprite that no art describes gets a blank one-pixel entry, so callers can size against it.
	public Sprite GetSprite(string spriteName)
	{
		if (string.IsNullOrEmpty(spriteName))
		{
			return null;
		}
		Sprite sp = m_spriteList.Find(s => s.name == spriteName);
		if (sp == null)
		{
			sp = new Sprite();
			sp.name = spriteName;
			m_spriteList.Add(sp);
		}
		return sp;
	}
}

public class UIFont : MonoBehaviour
{
	public enum SymbolStyle
	{
		None,
	}

	public int size = 20;
	public int verticalSpacing;

	// The printed size of a text in units of the font size: a wide (non-ASCII) glyph takes one
	// unit, any other half a unit, and each line one unit of height.
	public Vector2 CalculatePrintedSize(string text, bool encoding, SymbolStyle symbolStyle)
	{
		return MeasureText(encoding ? StripColors(text) : text);
	}

	internal static Vector2 MeasureText(string text)
	{
		if (string.IsNullOrEmpty(text))
		{
			return Vector2.zero;
		}
		float width = 0f;
		string[] lines = text.Split('\n');
		foreach (string line in lines)
		{
			width = Mathf.Max(width, LineWidth(line));
		}
		return new Vector2(width, lines.Length);
	}

	internal static float LineWidth(string line)
	{
		float width = 0f;
		foreach (char c in line)
		{
			width += (c < 0x80) ? 0.5f : 1f;
		}
		return width;
	}

	// Splits the text into lines no wider than width font units (0: only at line breaks).
	internal static List<string> WrapLines(string text, float width)
	{
		List<string> lines = new List<string>();
		foreach (string paragraph in (text ?? "").Split('\n'))
		{
			if (width <= 0f)
			{
				lines.Add(paragraph);
				continue;
			}
			StringBuilder line = new StringBuilder();
			foreach (char c in paragraph)
			{
				if (line.Length > 0 && LineWidth(line.ToString() + c) > width)
				{
					lines.Add(line.ToString());
					line.Length = 0;
				}
				line.Append(c);
			}
			lines.Add(line.ToString());
		}
		return lines;
	}

	// Removes [rrggbb] and [-] colour codes.
	internal static string StripColors(string text)
	{
		if (string.IsNullOrEmpty(text))
		{
			return text;
		}
		StringBuilder sb = new StringBuilder();
		for (int i = 0; i < text.Length; i++)
		{
			if (text[i] == '[')
			{
				if (i + 2 < text.Length && text[i + 1] == '-' && text[i + 2] == ']')
				{
					i += 2;
					continue;
				}
				if (i + 7 < text.Length && text[i + 7] == ']' && IsHex(text.Substring(i + 1, 6)))
				{
					i += 7;
					continue;
				}
			}
			sb.Append(text[i]);
		}
		return sb.ToString();
	}

	private static bool IsHex(string s)
	{
		foreach (char c in s)
		{
			if (!Uri.IsHexDigit(c))
			{
				return false;
			}
		}
		return true;
	}
}

public class UIPanel : MonoBehaviour
{
	public delegate void OnChangeDelegate();

	public OnChangeDelegate onChange;
	public Vector4 clipRange;
	public Vector2 clipSoftness;

	private float m_alpha = 1f;

	public float alpha
	{
		get { return m_alpha; }
		set { m_alpha = Mathf.Clamp01(value); }
	}

	public Transform cachedTransform
	{
		get { return transform; }
	}

	// Nothing is drawn, so a refresh only tells the listener.
	public void Refresh()
	{
		if (onChange != null)
		{
			onChange();
		}
	}

	public void RefreshForceChanged()
	{
		Refresh();
	}

	// Sets the alpha of every widget under the panel (and of the panel itself).
	public void SetAlphaRecursive(float val, bool rebuildList)
	{
		alpha = val;
		foreach (UIWidget w in GetComponentsInChildren<UIWidget>(true))
		{
			w.alpha = val;
		}
	}

	// The offset that brings the area min..max (in the panel's space) inside the clip range.
	public Vector3 CalculateConstrainOffset(Vector2 min, Vector2 max)
	{
		float halfX = clipRange.z * 0.5f;
		float halfY = clipRange.w * 0.5f;
		Vector2 clipMin = new Vector2(clipRange.x - halfX + clipSoftness.x, clipRange.y - halfY + clipSoftness.y);
		Vector2 clipMax = new Vector2(clipRange.x + halfX - clipSoftness.x, clipRange.y + halfY - clipSoftness.y);
		if (clipRange.z <= 0f)
		{
			clipMin.x = min.x;
			clipMax.x = max.x;
		}
		if (clipRange.w <= 0f)
		{
			clipMin.y = min.y;
			clipMax.y = max.y;
		}
		return NGUIMath.ConstrainRect(min, max, clipMin, clipMax);
	}
}

public class UIRoot : MonoBehaviour
{
	public enum Scaling
	{
		PixelPerfect,
		FixedSize,
	}

	public Scaling scalingStyle = Scaling.FixedSize;
	public int manualHeight = 720;

	// How many UI units one screen pixel is.
	public float pixelSizeAdjustment
	{
		get
		{
			if (scalingStyle == Scaling.FixedSize && Screen.height > 0)
			{
				return (float)manualHeight / Screen.height;
			}
			return 1f;
		}
	}
}

public class UIAnchor : MonoBehaviour
{
	public Camera uiCamera;
}

// A list of text lines shown through one label, scrolled by line.
public class UITextList : MonoBehaviour
{
	protected class Paragraph
	{
		public string text;
		public string[] lines;
	}

	public UILabel textLabel;
	public float maxHeight;

	public int mTotalLines;
	public float mScroll;
	protected List<Paragraph> mParagraphs = new List<Paragraph>();

	public virtual void Awake()
	{
		if (textLabel == null)
		{
			textLabel = GetComponentInChildren<UILabel>();
		}
	}

	public virtual void Add(string text, bool updateVisible)
	{
		Paragraph p = new Paragraph();
		p.text = text;
		float scale = (textLabel != null) ? textLabel.cachedTransform.localScale.x : 1f;
		float width = (textLabel != null && textLabel.lineWidth > 0 && scale > 0f) ? textLabel.lineWidth / scale : 0f;
		p.lines = UIFont.WrapLines(text, width).ToArray();
		mParagraphs.Add(p);
		mTotalLines = 0;
		foreach (Paragraph para in mParagraphs)
		{
			mTotalLines += para.lines.Length;
		}
		if (updateVisible)
		{
			UpdateVisibleText();
		}
	}

	// Shows the lines from mScroll on, as many as maxHeight holds.
	public void UpdateVisibleText()
	{
		if (textLabel == null)
		{
			return;
		}
		int maxLines = (maxHeight > 0f) ? Mathf.FloorToInt(maxHeight / textLabel.cachedTransform.localScale.y) : 100000;
		List<string> all = new List<string>();
		foreach (Paragraph p in mParagraphs)
		{
			all.AddRange(p.lines);
		}
		int start = Mathf.Clamp((int)mScroll, 0, Mathf.Max(0, all.Count - maxLines));
		textLabel.text = string.Join("\n", all.GetRange(start, Mathf.Min(maxLines, all.Count - start)).ToArray());
	}
}
