using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace WPF3DImageCarousel
{
    class ImageFetcher
    {
        private static string FRONT = "_F0.jpg";
        private static string REAR = "_R0.jpg";
        private static string JPG = ".jpg";

        /// <summary>
        /// This list is shared and is cleared before each account search, so it holds only what
        /// the latest scan collected.
        /// </summary>
        private static List<string> s_imagePathsList = new List<string>();

        public static void ProcessDirectory(string targetDirectory) 
        {
            // Process the list of files found in the directory.
            string [] fileEntries = Directory.GetFiles(targetDirectory);
            foreach(string fileName in fileEntries)
                ProcessFile(fileName);

            // Recurse into subdirectories of this directory.
            string [] subdirectoryEntries = Directory.GetDirectories(targetDirectory);
            foreach(string subdirectory in subdirectoryEntries)
                ProcessDirectory(subdirectory);
        }

        public static void ProcessFile(string path)
        {
            s_imagePathsList.Add(path);
        }

        /// <summary>
        /// The account number may match anywhere in the full path, including folder names, not only
        /// in the file name.
        /// </summary>
        public static List<string> getFilesForAccountNumber(string accountNumber, string FolderUrl)
        {
            List<string> filteredPaths = new List<string>(); 
            s_imagePathsList.Clear();
            ProcessDirectory(FolderUrl);

            foreach (string t in s_imagePathsList)
            {
                if (t.Contains(accountNumber))
                {
                    filteredPaths.Add(t);
                }
            }

            return filteredPaths;
        }

        private static bool CheckImage(string element)
        {
            return (element.Contains(JPG) && (element.Contains(FRONT) || element.Contains(REAR)));
        }

        public static Tuple<Image, Image>[] getImagesObjects(string accountNumber, string FolderUrl)
        {
            List<string> allImages = getFilesForAccountNumber(accountNumber, FolderUrl);
            // The array is sized for the most pairs the matching files could form, then trimmed.
            // For example, 3 fronts and 2 rears give 5 / 2 = 2 slots, and Resize cuts the array to
            // the pairs actually found.
            Tuple<Image, Image> [] tuplesArray = new Tuple<Image, Image>[allImages.Count(element => CheckImage(element)) / 2];

            int tuplesArrayCounter = 0;
            for (int i = 0; i < allImages.Count; i++)
            {
                string imagePath = allImages[i];

                if (imagePath.Contains(JPG) && imagePath.Contains(FRONT))
                {
                    // A rear is found only by an exact, case-sensitive match of the whole path
                    // with _F0.jpg swapped for _R0.jpg. A front with no matching rear is skipped.
                    string rearImage = imagePath.Replace(FRONT, REAR);
                    bool rearNotExists = true;
                    for (int j = 0; j < allImages.Count && rearNotExists; j++)
                    {
                        if (allImages[j].Equals(rearImage))
                        {
                            rearNotExists = false;
                        }
                    }

                    if (!rearNotExists)
                    {
                        Image frontImageUI = new Image();
                        Image rearImageUI = new Image();
                        try
                        {
                            frontImageUI.Source = new BitmapImage(new Uri(imagePath, UriKind.Relative));
                            rearImageUI.Source = new BitmapImage(new Uri(rearImage, UriKind.Relative));
                        }
                        catch (Exception e)
                        {
                            frontImageUI.Source = new BitmapImage(new Uri(imagePath, UriKind.Absolute));
                            rearImageUI.Source = new BitmapImage(new Uri(rearImage, UriKind.Absolute));
                        }

                        tuplesArray[tuplesArrayCounter] = new Tuple<Image, Image>(frontImageUI, rearImageUI);
                        tuplesArrayCounter++;
                    }
                }
            }

            Array.Resize(ref tuplesArray, tuplesArrayCounter);
            return tuplesArray;
        }
    }
}
