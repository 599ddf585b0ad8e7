/*
 * Checks a glyph's kerning table and its trimming to a rectangle on bare BMGlyph objects, with no
 * game or engine set up.
 */
using Xunit;

public class BMGlyphTests
{
	[Fact]
	public void KerningPairsAreSetOverwrittenAndReadBack()
	{
		BMGlyph glyph = new BMGlyph();
		Assert.Equal(0, glyph.GetKerning('A'));
		glyph.SetKerning('A', -2);
		glyph.SetKerning('V', 3);
		glyph.SetKerning('A', 5);
		Assert.Equal(5, glyph.GetKerning('A'));
		Assert.Equal(3, glyph.GetKerning('V'));
		Assert.Equal(0, glyph.GetKerning('W'));
		Assert.Equal(0, glyph.GetKerning(0));
		// Two distinct pairs give four entries, so setting 'A' again replaces its amount and adds
		// no entry.
		Assert.Equal(4, glyph.kerning.Count);
	}

	[Fact]
	public void TrimCutsEachEdgeToTheBounds()
	{
		BMGlyph glyph = new BMGlyph { x = 2, y = 4, width = 10, height = 10 };
		// The left edge moves from 2 to 5, giving offsetX 3, and the right edge 12 is cut to 9,
		// giving width 4; in the same way y 4→6 gives offsetY 2 and height 12−6 = 6.
		glyph.Trim(5, 6, 9, 12);
		Assert.Equal(5, glyph.x);
		Assert.Equal(6, glyph.y);
		Assert.Equal(4, glyph.width);
		Assert.Equal(6, glyph.height);
		Assert.Equal(3, glyph.offsetX);
		Assert.Equal(2, glyph.offsetY);
	}
}
