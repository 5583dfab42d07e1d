/*
 * Keeps images under integer keys and mirrors each added image into both a WinForms ImageList and
 * a DevExpress ImageCollection. In both lists, the key's invariant-culture string is the image
 * name. The enum overloads convert an enum value to its integer, so an enum member and its number
 * address the same image. Dispose releases both lists and every stored image.
 */
namespace Vector.UtilityFunctions {
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Globalization;
    using System.Windows.Forms;

    using DevExpress.Utils;

    public class XtraImageCollection : IDisposable {
        /// <summary>
        /// Lookups read only this dictionary and never the two lists.
        /// </summary>
        private readonly IDictionary<int, Image> mDicKey2Images;
        private bool mIsDisposed = false;

        public XtraImageCollection() {
            mDicKey2Images = new Dictionary<int, Image>();
            ImageList = new ImageList();
            ImageCollection = new ImageCollection();
            // A 32-bit colour depth keeps the alpha channel of the added images.
            ImageList.ColorDepth = ColorDepth.Depth32Bit;
        }

        /// <summary>
        /// Runs Dispose if the owner never called it. mIsDisposed makes a second run return at
        /// once.
        /// </summary>
        ~XtraImageCollection() {
            Dispose();
        }

        public ImageList ImageList {
            get;
            private set;
        }
        public ImageCollection ImageCollection {
            get;
            private set;
        }

        public Image this[int index] {
            get {
                return GetImage(index);
            }
            set {
                // Assigning to a key that is already used is ignored, because Add refuses
                // duplicates. It does not replace the image.
                Add(index, value);
            }
        }

        public bool Add(int idx, Icon img) {
            // The icon is converted to a new bitmap, and the collection then owns that bitmap; a
            // refused bitmap is disposed.
            Image bitmap = img.ToBitmap();
            bool added = Add(idx, bitmap);
            if(!added) {
                bitmap.Dispose();
            }
            return added;
        }

        public bool Add(int idx, Image img) {
            // Returns false and stores nothing when the key is taken or the image is null.
            // Example: Add(3, a) followed by Add(3, b) keeps a and returns false for b.
            if(!mDicKey2Images.ContainsKey(idx) && img != null) {
                mDicKey2Images.Add(idx, img);

                ImageList.Images.Add(idx.ToString(CultureInfo.InvariantCulture), img);
                ImageCollection.AddImage(img, idx.ToString(CultureInfo.InvariantCulture));
                return true;
            }
            return false;
        }

        public Image GetImage(int key) {
            if(mDicKey2Images.ContainsKey(key)) {
                return mDicKey2Images[key];
            }
            return null;
        }

        public bool Add<T>(T enumValue, Icon img) where T : struct, IConvertible {
            // ToInt32 gives the enum's numeric value. Example: a member declared as 7 is stored
            // under key 7 and is named "7" in both lists.
            int key = enumValue.ToInt32(CultureInfo.InvariantCulture);
            return Add(key, img);
        }

        public bool Add<T>(T enumValue, Image img) where T : struct, IConvertible {
            int key = enumValue.ToInt32(CultureInfo.InvariantCulture);
            return Add(key, img);
        }

        public Image GetImage<T>(T enumValue) where T : struct, IConvertible {
            int key = enumValue.ToInt32(CultureInfo.InvariantCulture);
            return GetImage(key);
        }

        /// <summary>
        /// 破棄処理
        /// </summary>
        public void Dispose() {
            if(mIsDisposed) {
                return;
            }
            // The flag is set first, so a repeated call, including the one from the finalizer,
            // returns at once.
            mIsDisposed = true;
            ImageList.Dispose();
            ImageList = null;
            ImageCollection.Dispose();
            ImageCollection = null;
            foreach(var img in mDicKey2Images.Values) {
                img.Dispose();
            }
            mDicKey2Images.Clear();
        }
    }
}
