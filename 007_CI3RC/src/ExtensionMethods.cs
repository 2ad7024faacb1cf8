/*
 * Adds a string extension that tests for neither null nor empty.
 */
using System;
using System.Drawing.Imaging;
using System.Management;
using System.Windows.Forms;

namespace CI3RC {
    public static class ExtensionMethods {
        /// <summary>
        /// Whitespace-only text counts as non-empty, and a null receiver returns false.
        /// </summary>
        public static bool NonEmpty(this string str) => !String.IsNullOrEmpty(str);
    }
}
