// Stand-in for the NGUI widgets. NGUI draws the UI and a renderer is not rebuilt: these keep the
// state the scripts set and read. UIGrid lays its active children out in cells.
using UnityEngine;

/// <summary>Stands for a sprite atlas.</summary>
public class UIAtlas : MonoBehaviour { }

public class UISprite : MonoBehaviour
{
	public string spriteName = "";
	public UIAtlas atlas;
	public Color color = Color.white;
	public int depth;
	/// <summary>The colour's alpha, kept as given (no clamping).</summary>
	public float alpha { get { return color.a; } set { color.a = value; } }
}

public class UILabel : MonoBehaviour
{
	public string text = "";
	public int maxLineCount;
}

public class UIPanel : MonoBehaviour
{
	public float alpha = 1;
	public Vector4 clipRange;
}

public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200;
	public float cellHeight = 200;
	/// <summary>Cells per line; 0 keeps them all on one line.</summary>
	public int maxPerLine;

	public void Reposition()
	{
		int i = 0;
		for (int c = 0; c < transform.childCount; c++)
		{
			Transform child = transform.GetChild(c);
			if (!child.gameObject.activeSelf) continue;
			int column = maxPerLine > 0 ? i % maxPerLine : i;
			int row = maxPerLine > 0 ? i / maxPerLine : 0;
			child.localPosition = new Vector3(column * cellWidth, -row * cellHeight, child.localPosition.z);
			i++;
		}
	}
}

public class UIRoot : MonoBehaviour
{
	public enum Scaling { PixelPerfect, FixedSize, FixedSizeOnMobiles }
	public Scaling scalingStyle = Scaling.PixelPerfect;
	public int manualHeight = 720;
	public int minimumHeight = 320;
	public int maximumHeight = 1536;
}
