/*
 * Stores images under int or enum keys, where an enum counts by its number: Icons.Folder and 3 are
 * one key. Add returns false for a taken key or a null image. Keys appear as decimal strings in
 * both ImageList and ImageCollection, in insertion order. Dispose disposes the stored images and
 * may be called twice.
 */
using System;
using System.Drawing;
using System.Linq;
using Xunit;

namespace Vector.UtilityFunctions.Tests
{
	public class XtraImageCollectionTests
	{
		private enum Icons { Folder = 3 }

		[Fact]
		public void ImagesAddedByIntAndEnumKeysAreReadBackAndRefusedASecondTime()
		{
			Image first = new Bitmap(16, 16), second = new Bitmap(16, 16);
			XtraImageCollection collection = new XtraImageCollection();

			Assert.True(collection.Add(12, first));
			Assert.True(collection.Add(Icons.Folder, second));
			// An Icon is accepted as well and can be read back under its key.
			Assert.True(collection.Add(20, SystemIcons.Application));
			Assert.False(collection.Add(12, second));
			// 3 is already taken through Icons.Folder.
			Assert.False(collection.Add(3, first));
			Assert.False(collection.Add(13, (Image)null));

			Assert.Same(first, collection[12]);
			Assert.Same(second, collection.GetImage(Icons.Folder));
			Assert.Same(second, collection.GetImage(3));
			Assert.NotNull(collection.GetImage(20));
			Assert.Null(collection.GetImage(13));
			Assert.Equal(new[] { "12", "3", "20" }, collection.ImageList.Images.Keys.Cast<string>());
			Assert.Same(first, collection.ImageCollection.Images["12"]);
			Assert.Equal(3, collection.ImageCollection.Images.Count);
		}

		[Fact]
		public void DisposeDisposesTheImagesOnce()
		{
			Image image = new Bitmap(16, 16);
			XtraImageCollection collection = new XtraImageCollection();
			collection.Add(1, image);

			collection.Dispose();
			collection.Dispose();

			Assert.Null(collection.ImageList);
			Assert.Null(collection.ImageCollection);
			// A disposed Bitmap throws ArgumentException when its Width is read.
			Assert.Throws<ArgumentException>(() => image.Width);
		}
	}
}
