/*
 * Checks PathUtil.GetShortenedPath against widths measured with TextUtil.GetTextWidth in one fixed
 * 9-point sans-serif font. The tests show that the optional last argument is subtracted from the
 * width and is 10 when omitted. For that reason, widths are passed with +10 and results are
 * checked against width - 10.
 */
using System.Drawing;
using Xunit;

namespace Vector.UtilityFunctions.Tests
{
	public class PathUtilTests
	{
		private static readonly Font Font = new Font(FontFamily.GenericSansSerif, 9f);

		[Fact]
		public void LongPathIsCutKeepingHeadAndFileNameAndThenFits()
		{
			string path = "/first folder/second folder/third folder/report.txt";
			// Half the path's width plus the 10-pixel offset, so the usable room is about half the
			// path.
			int width = TextUtil.GetTextWidth(path, Font) / 2 + 10;

			string shortened = PathUtil.GetShortenedPath(path, Font, width, false);

			Assert.StartsWith("/...", shortened);
			Assert.EndsWith("/report.txt", shortened);
			Assert.Contains("...", shortened);
			// The cut result must fit the width left after the offset.
			Assert.True(TextUtil.FitsText(shortened, Font, width - 10));
		}

		[Fact]
		public void PathThatFitsAfterTheOffsetComesBackUnchanged()
		{
			string path = "/folder/file.txt";
			int width = TextUtil.GetTextWidth(path, Font);

			Assert.Equal(path, PathUtil.GetShortenedPath(path, Font, width + 10, false));
			// One pixel less than width + 10 leaves too little room, so the path is cut.
			Assert.NotEqual(path, PathUtil.GetShortenedPath(path, Font, width + 9, false));
			// With an offset of 0, a path fits at exactly its own measured width.
			Assert.Equal(path, PathUtil.GetShortenedPath(path, Font, width, false, 0));
		}

		[Fact]
		public void RightEllipsisCutsTheFileNameAtItsEnd()
		{
			string path = "/a/a rather long file name for a narrow column.txt";
			// Room for "/a/a rather long" after the offset; with the right ellipsis the text is
			// cut at its end and "..." appended.
			int width = TextUtil.GetTextWidth("/a/a rather long", Font) + 10;

			string shortened = PathUtil.GetShortenedPath(path, Font, width, true);

			Assert.StartsWith("/a/a ra", shortened);
			Assert.EndsWith("...", shortened);
			Assert.True(TextUtil.FitsText(shortened, Font, width - 10));
		}

		[Fact]
		public void TextWidthGrowsWithTheTextAndEqualWidthFits()
		{
			int width = TextUtil.GetTextWidth("abc", Font);

			Assert.True(width > 0);
			Assert.True(TextUtil.GetTextWidth("abcabc", Font) > width);
			Assert.True(TextUtil.FitsText("abc", Font, width));
			// Fitting is inclusive: a text fits its measured width but not one pixel less.
			Assert.False(TextUtil.FitsText("abc", Font, width - 1));
			Assert.Equal(0, TextUtil.GetTextWidth(null, Font));
		}
	}
}
