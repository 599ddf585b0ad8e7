using System.Collections.Generic;

/// <summary>
/// Character descriptor.
/// </summary>
[System.Serializable]
public class BMGlyph {
	public int index;
	public int x;
	public int y;
	public int width;
	public int height;
	public int offsetX = 0;
	public int offsetY = 0;
	public int advance = 0;
	public int channel = 0;

	/// <summary>
	/// List of kerning values, if the font defines any.
	/// Stored as int pairs for speed and efficiency.
	/// </summary>

	public List<int> kerning;

	/// <summary>
	/// Convenience function -- get the kerning offset between two characters, if possible.
	/// </summary>

	public int GetKerning (int previousChar) {
		// Kerning is a flat list of pairs: an even index holds the previous character and the next
		// index holds its offset. With no list or character 0, the result is 0.
		if (kerning != null && previousChar != 0) {
			for (int i = 0, imax = kerning.Count; i < imax; i += 2) {
				if (kerning[i] == previousChar)
					return kerning[i + 1];
			}
		}
		return 0;
	}

	/// <summary>
	/// Save the specified kerning value.
	/// </summary>

	public void SetKerning (int previousChar, int amount) {
        if (kerning == null) kerning = new List<int>();

		// An existing pair is overwritten in place, so each previous character appears only once.
		for (int i = 0; i < kerning.Count; i += 2) {
			if (kerning[i] == previousChar) {
				kerning[i + 1] = amount;
				return;
			}
		}

		kerning.Add(previousChar);
		kerning.Add(amount);
	}

	/// <summary>
	/// Trim the glyph based on the bounding area.
	/// </summary>

	public void Trim (int xMin, int yMin, int xMax, int yMax) {
		// The far edges are taken before x and y move, so the right and bottom trims use the
		// original bounds. For example, x=2, width=10, xMin=5 gives x=5, width=7 and offsetX+3.
		int x1 = x + width;
		int y1 = y + height;

		if (x < xMin) {
			int offset = xMin - x;
			x += offset;
			width -= offset;
			offsetX += offset;
		}

		if (y < yMin) {
			int offset = yMin - y;
			y += offset;
			height -= offset;
			offsetY += offset;
		}

		if (x1 > xMax) width -= x1 - xMax;
		if (y1 > yMax) height -= y1 - yMax;
	}
}
