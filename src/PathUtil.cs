using System;
using System.Drawing;
using System.IO;

namespace Vector.UtilityFunctions
{
    public class PathUtil
    {
        #region Const

        private const string ELLIPSIS = "...";

        private const int DEFAULT_OFFSET = 10;

        #endregion

        #region Public methods

        /// <summary>
        /// Returns a path (directory hierarchy) shortened to fit its display width.
        /// The path is cut so that the drive letter is always present, giving no ellipsis between directory and drive letter.
        /// </summary>
        /// <param name="fullPath">The full path.</param>
        /// <param name="font">The font.</param>
        /// <param name="availableWidth">Maximum width in pixel.</param>
        /// <param name="fileNameRightEllipsis">If true, the file name will be shortened by appending the ellipsis to the end. If false, the shortening will be done by deleting the characters inside a directory or the file name and replacing the leftover parts with an ellipsis. </param>
        /// <returns>A shortened path</returns>
        public static string GetShortenedPath(string fullPath, Font font, int availableWidth, bool fileNameRightEllipsis)
        {
            // Reserves the default 10 pixel margin from the available width.
            return GetShortenedPath(fullPath, font, availableWidth, fileNameRightEllipsis, DEFAULT_OFFSET);
        }

        /// <summary>
        /// Returns a path (directory hierarchy) shortened to fit its display width.
        /// The path is cut so that the drive letter is always present, giving no ellipsis between directory and drive letter.
        /// </summary>
        /// <param name="fullPath">The full path.</param>
        /// <param name="font">The font.</param>
        /// <param name="availableWidth">Maximum width in pixel.</param>
        /// <param name="fileNameRightEllipsis">If true, the file name will be shortened by appending the ellipsis to the end. If false, the shortening will be done by deleting the characters inside a directory or the file name and replacing the leftover parts with an ellipsis. </param>
        /// <param name="offSet">An offset, reducing the maximum width for security.</param>
        /// <returns>A shortened path</returns>
        public static string GetShortenedPath(string fullPath, Font font, int availableWidth, bool fileNameRightEllipsis, int offSet)
        {

            string _path;
            try {
                _path = fullPath;
                // The margin is subtracted before the first fit test, so a path exactly as wide as
                // availableWidth minus offSet is returned unchanged.
                availableWidth = availableWidth - offSet;
                if (TextUtil.FitsText(fullPath, font, availableWidth)) {
                    return _path;
                }

                int _ellipsisWidth = TextUtil.GetTextWidth(ELLIPSIS, font);

                // find the first backslash. Not necessarily the drive letter separator for network paths
                int _firstPathSeparatorIndex = fullPath.IndexOfAny(new char[] { '/', '\\' });
                // Without any separator both indices are -1, so the head and middle are empty and
                // the whole path is treated as the file name.
                int _lastPathSeparatorIndex = fullPath.LastIndexOfAny(new char[] { '/', '\\' });

                // string containing the path up to and including the first separator
                string _pathWithoutFilename = fullPath.Substring(0, _firstPathSeparatorIndex + 1);
                // For a network path such as \\server\share\a.txt, both leading separators go into
                // the head, so the result begins with \\ instead of cutting between them.
                if (_firstPathSeparatorIndex == 0 && fullPath.Length > 1 && IsDirectorySeperator(fullPath[1])) {
                    _pathWithoutFilename += fullPath[1];
                    _firstPathSeparatorIndex++;
                }
                // measure width of this string without the filename
                int _pathWithoutFilenameWidth = TextUtil.GetTextWidth(_pathWithoutFilename, font);

                // this is the filename
                string _fileName = Path.GetFileName(fullPath);
                // measure width of this string
                int _fileNameWitdh = TextUtil.GetTextWidth(_fileName, font);

                // now we have to consider all intermediate directories.
                // that means everything between the first backslash (possibly) and the last

                // determine substring of intermediate dirs without ending separator
                string _intermediatePath = "";
                // The middle exists only when the last separator lies beyond the head. For
                // C:\a.txt the head C:\ already ends at the last separator, so there is no middle
                // and no extra separator.
                if (_pathWithoutFilename.Length < _lastPathSeparatorIndex) {
                    _intermediatePath = fullPath.Substring(_pathWithoutFilename.Length, _lastPathSeparatorIndex - _pathWithoutFilename.Length);
                }

                // store whether there is an ending separator
                string _lastPathSeparator = _intermediatePath != "" ? fullPath[_lastPathSeparatorIndex].ToString() : "";

                // measure the width of the separator
                int _lastSeparatorWidth = TextUtil.GetTextWidth(_lastPathSeparator, font);
                //  measure width of the intermediate directories
                int _intermediatePathWidth = TextUtil.GetTextWidth(_intermediatePath, font);

                // now we should definitely shorten the intermediate path to the necessary length.
                if (_ellipsisWidth >= _intermediatePathWidth) {
                    // The reserved ellipsis width is capped at the middle's own width, so a short
                    // or empty middle never reserves more room than it takes up.
                    _ellipsisWidth = _intermediatePathWidth;
                }

                // if this is too long/wide, the first part of the filename itself has to be cut and an ellipsis appended
                if (_pathWithoutFilenameWidth + _ellipsisWidth + _fileNameWitdh + _lastSeparatorWidth> availableWidth) {
                    // substract filename because this will be displayed afterwards
                    _fileName = CutToFit(_fileName, availableWidth - _pathWithoutFilenameWidth - _ellipsisWidth - _lastSeparatorWidth, font, fileNameRightEllipsis);
                    // A middle no wider than an ellipsis is kept as it is, because replacing it
                    // would not save space.
                    if (_intermediatePathWidth > _ellipsisWidth) {
                        _intermediatePath = ELLIPSIS;
                    }
                }
                else {
                    // intermediate folders have to be shortened as well
                    _intermediatePath = CutToFit(_intermediatePath, availableWidth - _pathWithoutFilenameWidth - _fileNameWitdh - _lastSeparatorWidth, font, false, false);
                }

                // The head always stays whole; only the middle and the file name are ever
                // shortened.
                _path = _pathWithoutFilename + _intermediatePath + _lastPathSeparator + _fileName;

                return _path;
            }
            catch {
                // Any failure while measuring or cutting falls back to the unshortened input.
                return fullPath;
            }
        }

        private static bool IsDirectorySeperator(char dirChar)
        {
            return (dirChar == '/' || dirChar == '\\');
        }

        /// <summary>
        /// Returns the text unchanged when it fits. Otherwise it cuts from the right or from the
        /// middle, keeping the tail. The right cut needs the result to be strictly narrower than
        /// availableWidth, while the initial fit test allows equal width.
        /// </summary>
        private static string CutToFit(string fileName, int availableWidth, Font font, bool rightEllipsis, bool keepFirstLetter = true)
        {

            string _fileName = fileName;

            // Get the default (entire) length of the file name.
            int _fileLengthDefault = _fileName.Length;

            // Measure the width of the ellipsis.
            int _ellipsisWidth = TextUtil.GetTextWidth(ELLIPSIS, font);

            // Check if the file name fits into the text field anyway. If it does, no shortening is thus necessary and the original file name is taken and returned.
            if (TextUtil.FitsText(fileName, font, availableWidth))
            {
                return _fileName;
            }

            // If the caller wants to have the filename shortened by appending the ellipsis...
            if (rightEllipsis)
            {

                // ... cut off as much chatacters as the length of the ellipsis, measuring if the file name plus the ellipsis fits in, and then trying suppressing with a cut file name less by one character until the width of the name plus the ellipsis fits. The result is inserted in the text field.
                for (int i = _fileLengthDefault; i >= 0; i--)
                {

                    if (TextUtil.GetTextWidth(_fileName + ELLIPSIS, font) < availableWidth)
                    {
                        _fileName += ELLIPSIS;
                        break;
                    }
                    else
                    {
                        // The first pass keeps every character, so the full name is measured twice
                        // before trimming starts. If nothing fits, the name shrinks to empty and
                        // no ellipsis is appended.
                        _fileName = _fileName.Substring(0, i);
                    }
                }
            }
            else
            {
                // Else use the middle method.

                var _lineStart = keepFirstLetter ? fileName[0].ToString() : "";
                // Check if the file name overhangs into the part where the file extension is. In this case, a full delete of the file name would be performed which results in a folder icon in the Explorer.
                for (int j = 3; j <= _fileLengthDefault; j++)
                {
                    // Drops characters after the kept first letter, always at least two, and keeps
                    // the end. For example, Document.txt first becomes D...ument.txt. Names
                    // shorter than three characters skip the loop and come back whole. If no
                    // attempt fits, the last one, D..., is kept even though it is too wide.
                    _fileName = _lineStart + ELLIPSIS + fileName.Substring(j, _fileLengthDefault - j);
                    if (TextUtil.GetTextWidth(_fileName, font) < availableWidth)
                    {
                        break;
                    }
                }
            }

            // An empty result only comes from the right cut removing every character; it becomes a
            // bare ellipsis even if that does not fit.
            if (_fileName == "") _fileName = ELLIPSIS;

            return _fileName;
        }

        #endregion
    }
}
