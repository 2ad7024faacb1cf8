/*
 * Locates, checks and, when needed, derives the four cheque images (front and rear, JPEG and TIFF)
 * for the cheque described by a shared InputCheckData. fetchImages builds a ChequeDetails from
 * that data, asks sclsCI3DF_Ifc.eGetArchiveProps for archive file names, and passes each enabled
 * side to a fetchSingleImage method that fills the JpegFront, JpegRear, TiffFront or TiffRear
 * property. A side that is not found is retried once with action code 11 swapped for 31, or 31 for
 * 11. Afterwards a 200 dpi JPEG can be turned into a missing TIFF plus a 100 dpi JPEG copy.
 * try2FetchDataFromArchive, refreshImagesOnDisk and fetchImagesFromWeb are other routes: they
 * correct the input from recovery text files, move old files aside before fetching again, or
 * download the four files over HTTP; several of these paths write back into InputCheckData.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using CI3DF_Ifc;
using FreeImageAPI;
using static CI3DF_Ifc.sclsCI3DF_Ifc;
using Drawing = System.Drawing;

namespace ZalleRo
{
    /// <summary>
    /// Holds one fetch result at a time. The four image properties keep their values across calls
    /// until resetImageFiles clears them, so a later fetch that fills no slot leaves the earlier
    /// value in place.
    /// </summary>
    public class ImageFetcher
    {
        public ImageInfo JpegFront { get; set; }
        public ImageInfo JpegRear { get; set; }
        public ImageInfo TiffFront { get; set; }
        public ImageInfo TiffRear { get; set; }
        public bool GenerateMissingFiles { get; set; }
        /// <summary>
        /// True only when all four slots are set and each ImageInfo reports Exists; a slot built
        /// from an archive entry whose bExist was false still counts as missing.
        /// </summary>
        public bool hasAllImageData()
        {
            return JpegFront != null && JpegFront.Exists &&
                JpegRear != null && JpegRear.Exists &&
                TiffFront != null && TiffFront.Exists &&
                TiffRear != null && TiffRear.Exists;
        }

        /// <summary>
        /// Set by fetchSingleImageF1 from the front JPEG comment; left unchanged when F1 fails its
        /// resolution check or is reported as not existing.
        /// </summary>
        public bool isManualInput { get; set; }

        /// <summary>
        /// The two action codes that fetchImages swaps when an enabled side is not found; they are
        /// compared against the two-digit, zero-padded strActionCode.
        /// </summary>
        private readonly string _num11 = "11";
        private readonly string _num31 = "31";
        /// <summary>
        /// Comment value that marks manual input; the comparison is an exact, case-sensitive
        /// ordinal match.
        /// </summary>
        private readonly string _jpegFrontComment = "GS_Data";
        
        /// <summary>
        /// Shared with the caller and changed here: OperationCode, AccountNumber, CheckNumber and
        /// DataChangedDuringImageFetch can all be overwritten during a fetch.
        /// </summary>
        private readonly InputCheckData _inputCheckData;
        public ImageFetcher(InputCheckData inputCheckData)
        {
            _inputCheckData = inputCheckData;
            JpegFront = null;
            JpegRear = null;
            TiffFront = null;
            TiffRear = null;
            // With this flag true, fetchImages ends by converting 200 dpi JPEGs into a TIFF and a
            // 100 dpi JPEG unless a caller turns it off.
            GenerateMissingFiles = true;
        }
        
        /// <summary>
        /// Clears only the four image slots; isManualInput and GenerateMissingFiles keep their
        /// values.
        /// </summary>
        public void resetImageFiles()
        {
            JpegFront = null;
            JpegRear = null;
            TiffFront = null;
            TiffRear = null;
        }

        /// <summary>
        /// Check if jpg file exists and it has 100 or 200 dpi
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private static bool HasRightResolution(string fileName)
        {
            // A missing file is rejected without being opened.
            if(File.Exists(fileName))
            {
                using (var img = Drawing.Image.FromFile(fileName))
                {
                    // Both axes must match the same value: 100x100 and 200x200 dpi pass, 100x200
                    // or 150x150 fail. The using block disposes the GDI+ image, which releases the
                    // file handle that Image.FromFile keeps open.
                    return (img.VerticalResolution == 100f && img.HorizontalResolution == 100f)
                           || (img.VerticalResolution == 200f && img.HorizontalResolution == 200f);
                }
            }
            return false;
        }

        /// <summary>
        /// Puts the F1 archive entry into JpegFront or TiffFront by extension and returns its
        /// bExist flag. The extension test is case-sensitive, so a name ending in .JPG fills
        /// neither slot but still reaches the existence check. A JPEG that is missing or not at
        /// 100/200 dpi makes the method return false before any slot is set, and fetchImages then
        /// retries with the other action code.
        /// </summary>
        public bool fetchSingleImageF1(ArchiveProps sArchive)
        {
            ZalleRoAPI.s_logger.Debug("fetchImages: front 1 image enabled");
            var fileName = sArchive.F1.strFileNameFull;
            ZalleRoAPI.s_logger.Debug("fetchImages: found front 1 image name:" + fileName);
            if (fileName.EndsWith(".jpg") || fileName.EndsWith(".jpeg"))
            {
                if(!HasRightResolution(fileName))
                {
                    return false;
                }
                // The ImageInfo takes its existence flag from the DLL entry, not from a
                // file-system check.
                JpegFront = new ImageInfo(sArchive.F1.bExist, fileName);
            }
            else if(fileName.EndsWith(".tif") || fileName.EndsWith(".tiff"))
            {
                TiffFront = new ImageInfo(sArchive.F1.bExist, fileName);
            }

            if (sArchive.F1.bExist)
            {
                ZalleRoAPI.s_logger.Debug("fetchImages: found front 1 image:" + fileName);
            }
            else
            {
                ZalleRoAPI.s_logger.Debug("fetchImages: front 1 image missing: " + fileName);
            }

            // The manual-input flag is read only when the DLL reports the file as existing. A null
            // comment is compared as empty, so isManualInput becomes false. Any error is logged
            // with its details and rethrown as a plain Exception with no inner exception, so
            // callers of fetchImages see only the message.
            if (sArchive.F1.bExist)
            {
                try
                {
                    JpegMetadataAdapter jpg = new JpegMetadataAdapter(fileName);
                    var jpegFrontComment = jpg.Metadata.Comment ?? "";
                    isManualInput = jpegFrontComment.Equals(_jpegFrontComment);
                    ZalleRoAPI.s_logger.Debug("Manual input is : " + isManualInput);
                }
                catch (Exception e)
                {
                    ZalleRoAPI.s_logger.Debug("Exception occurred during comment check. e : " + e);
                    throw new Exception("Exception occurred during comment check.");
                }
            }

            // For a TIFF or any other extension, the result is just the DLL's existence flag.
            return sArchive.F1.bExist;
        }
        
        /// <summary>
        /// Same pattern as F1 for the second front entry, with three differences: it replaces
        /// whatever F1 stored in the matching slot after logging a warning, it checks resolution
        /// for TIFFs as well as JPEGs, and it does no comment check.
        /// </summary>
        public bool fetchSingleImageF2(ArchiveProps sArchive)
        {
            ZalleRoAPI.s_logger.Debug("fetchImages: front 2 image enabled");
            string fileName = sArchive.F2.strFileNameFull;
            if (fileName.EndsWith(".jpg") || fileName.EndsWith(".jpeg"))
            {
                if (!HasRightResolution(fileName))
                {
                    return false;
                }
                if (JpegFront != null)
                {
                    ZalleRoAPI.s_logger.Warn("fetchImages: gonna replace JpegFront file name " +
                        JpegFront + " with " + fileName);
                }
                JpegFront = new ImageInfo(sArchive.F2.bExist, sArchive.F2.strFileNameFull);
            }
            else if (fileName.EndsWith(".tif") || fileName.EndsWith(".tiff"))
            {
                if (!HasRightResolution(fileName))
                {
                    return false;
                }
                if (TiffFront != null)
                {
                    ZalleRoAPI.s_logger.Warn("fetchImages: gonna replace TiffFront front file name " +
                        TiffFront + " with " + fileName);
                }
                TiffFront = new ImageInfo(sArchive.F2.bExist, sArchive.F2.strFileNameFull);
            }
            if (sArchive.F2.bExist)
            {
                ZalleRoAPI.s_logger.Debug("fetchImages: found front 2 image:" + fileName);
            }
            else
            {
                ZalleRoAPI.s_logger.Debug("fetchImages: front 2 image missing: " + fileName);
            }
            return sArchive.F2.bExist;
        }
        
        /// <summary>
        /// Rear counterpart of F1. It fills JpegRear or TiffRear, checks resolution only for JPEGs
        /// and returns R1.bExist.
        /// </summary>
        public bool fetchSingleImageR1(ArchiveProps sArchive)
        {
            ZalleRoAPI.s_logger.Debug("fetchImages: rear 1 image enabled");
            string fileName = sArchive.R1.strFileNameFull;
            if (fileName.EndsWith(".jpg") || fileName.EndsWith(".jpeg"))
            {
                if (!HasRightResolution(fileName))
                {
                    return false;
                }
                JpegRear = new ImageInfo(sArchive.R1.bExist, sArchive.R1.strFileNameFull);
            }
            else if (fileName.EndsWith(".tif") || fileName.EndsWith(".tiff"))
            {
                TiffRear = new ImageInfo(sArchive.R1.bExist, sArchive.R1.strFileNameFull);
            }
            if (sArchive.R1.bExist)
            {
                ZalleRoAPI.s_logger.Debug("fetchImages: found rear 1 image:" + fileName);
            }
            else
            {
                ZalleRoAPI.s_logger.Debug("fetchImages: rear 1 image missing: " + fileName);
            }
            return sArchive.R1.bExist;
        }
        
        /// <summary>
        /// Second rear entry. It overwrites the JpegRear or TiffRear set by R1 and logs a warning.
        /// Only the JPEG branch checks resolution; a TIFF is taken as listed.
        /// </summary>
        public bool fetchSingleImageR2(ArchiveProps sArchive)
        {
            ZalleRoAPI.s_logger.Debug("fetchImages: rear 2 image enabled");
            string fileName = sArchive.R2.strFileNameFull;
            if (fileName.EndsWith(".jpg") || fileName.EndsWith(".jpeg"))
            {
                if (!HasRightResolution(fileName))
                {
                    return false;
                }
                if (JpegRear != null)
                {
                    ZalleRoAPI.s_logger.Warn("fetchImages: gonna replace JpegRear file name " +
                        JpegRear + " with " + fileName);
                }
                JpegRear = new ImageInfo(sArchive.R2.bExist, sArchive.R2.strFileNameFull);
            }
            else if (fileName.EndsWith(".tif") || fileName.EndsWith(".tiff"))
            {
                if (TiffRear != null)
                {
                    ZalleRoAPI.s_logger.Warn("fetchImages: gonna replace TiffRear file name " +
                        TiffRear + " with " + fileName);
                }
                TiffRear = new ImageInfo(sArchive.R2.bExist, sArchive.R2.strFileNameFull);
            }

            if (sArchive.R2.bExist)
            {
                ZalleRoAPI.s_logger.Debug("fetchImages: found rear 2 image:" + fileName);
            }
            else
            {
                ZalleRoAPI.s_logger.Debug("fetchImages: rear 2 image missing: " + fileName);
            }
            return sArchive.R2.bExist;
        }
        
        /// <summary>
        /// Queries the archive DLL for the current cheque and fills the image slots. With
        /// cutAccountNumberToEightDigits set, the account sent is the original string kept by
        /// InputCheckData; without it, the numeric AccountNumber is sent as its plain digits.
        /// </summary>
        public void fetchImages(bool cutAccountNumberToEightDigits)
        {
            CI3DFIFC_ResultType retEnum = default(CI3DFIFC_ResultType);
            ArchiveProps sArchive = new ArchiveProps(0);
            ZalleRoAPI.s_logger.Debug("fetchImages: sArchive object initialized. currently empty. ");

            ChequeDetails sChq = new ChequeDetails(0);

            // this data is entered by the user
            sChq.strBankNo = _inputCheckData.BankNumber.ToString();
            sChq.strBranchNo = _inputCheckData.BranchNumber.ToString();
            // The action code is padded to two digits, e.g. OperationCode 1 gives "01" and 11
            // stays "11". This is the form the 11/31 swap below compares.
            sChq.strActionCode = _inputCheckData.OperationCode.ToString().PadLeft(2, '0');
            if (cutAccountNumberToEightDigits)
            {
                // Both the conversion flag and a non-empty original string are required. Otherwise
                // the method returns before the DLL call and before the conversion step, leaving
                // every slot as it was.
                if (!_inputCheckData.AccountNumberWasConverted ||
                    string.IsNullOrEmpty(_inputCheckData.OriginalAccountNumberString))
                {
                    ZalleRoAPI.s_logger.Warn("fetchImages: m_inputCheckData.OriginalAccountNumberString is " +
                        "null or was not converted, bailing out");
                    return;
                }
                sChq.strAccountNo = _inputCheckData.OriginalAccountNumberString;
            }
            else
            {
                sChq.strAccountNo = _inputCheckData.AccountNumber.ToString();
            }

            sChq.strChequeNo = _inputCheckData.CheckNumber.ToString();
            // The invariant culture keeps '/' as the separator between day, month and two-digit
            // year, whatever the machine's regional settings are.
            sChq.strPaymentDate = _inputCheckData.Date.ToString("dd/MM/yy", CultureInfo.InvariantCulture);
            sChq.strAmount = _inputCheckData.Amount.ToString();
            ZalleRoAPI.s_logger.Debug("fetchImages: saved info from m_inputCheckData into sChq. ");

            // sArchive is passed by ref; the strPath and the F1, F2, R1 and R2 entries read below
            // come from what this call leaves in it.
            retEnum = CI3DF_Ifc.sclsCI3DF_Ifc.eGetArchiveProps(sChq, true, ref sArchive); // get the filenames from the DLL
            ZalleRoAPI.s_logger.Debug("fetchImages: calculated eRes and populated sArchive with image paths. ");
            ZalleRoAPI.s_logger.Debug("fetchImages: DLL call result: " + retEnum);
            // Only result codes below 2000 lead to image lookups. For any other code all four
            // sides are skipped, but the GenerateMissingFiles step still runs on whatever the
            // slots already hold.
            if((int)retEnum < 2000)
            {
                ZalleRoAPI.s_logger.Debug("fetchImages: images directory path: " + sArchive.strPath);
                if (sArchive.F1.bEnabled)
                {
                    var result = fetchSingleImageF1(sArchive);
                    ZalleRoAPI.s_logger.Debug("fetchImages: fetchSingleImageF1 result : " + result);
                    // std 11 check and 31 deposit are different, for some reason image is still saved
                    // with the wrong operation code. try the other one and save it if we find the images
                    if (!result)
                    {
                        ZalleRoAPI.s_logger.Debug("fetchImages: cheque action code is : " + sChq.strActionCode);
                        // The swap changes sChq itself, so it carries over to later sides: if F1
                        // switches 11 to 31, a failing F2 switches it back to 11. The repeat DLL
                        // call replaces sArchive for all remaining sides. OperationCode is written
                        // back only when the retried side is found, e.g. 11 fails, 31 succeeds,
                        // OperationCode becomes 31.
                        bool updateRequired = true;
                        if (sChq.strActionCode.Equals(_num11))
                        {
                            sChq.strActionCode = _num31;
                        }
                        else if (sChq.strActionCode.Equals(_num31))
                        {
                            sChq.strActionCode = _num11;
                        }
                        else
                        {
                            // Codes other than 11 and 31 get no retry, and the side simply stays
                            // unfound.
                            updateRequired = false;
                        }

                        if (updateRequired)
                        {
                            retEnum = sclsCI3DF_Ifc.eGetArchiveProps(sChq, true, ref sArchive);
                            ZalleRoAPI.s_logger.Debug("fetchImages: new eRes call : " + retEnum);
                            result = fetchSingleImageF1(sArchive);
                            ZalleRoAPI.s_logger.Debug("fetchImages: new fetchSingleImageF1 result : " + result);
                            if (result)
                            {
                                // int.Parse turns the swapped two-digit string back into the
                                // number, e.g. "31" becomes 31.
                                _inputCheckData.OperationCode = int.Parse(sChq.strActionCode);
                            }
                        }
                    }
                }
                // F2 uses the same retry scheme, starting from whatever action code F1 left in
                // sChq.
                if (sArchive.F2.bEnabled)
                {
                    var result = fetchSingleImageF2(sArchive);
                    ZalleRoAPI.s_logger.Debug("fetchImages: fetchSingleImageF2 result : " + result);
                    // std 11 check and 31 deposit are different, for some reason image is still saved
                    // with the wrong operation code. try the other one and save it if we find the images
                    if (!result)
                    {
                        ZalleRoAPI.s_logger.Debug("fetchImages: cheque action code is : " + sChq.strActionCode);
                        bool updateRequired = true;
                        if (sChq.strActionCode.Equals(_num11))
                        {
                            sChq.strActionCode = _num31;
                        }
                        else if (sChq.strActionCode.Equals(_num31))
                        {
                            sChq.strActionCode = _num11;
                        }
                        else
                        {
                            updateRequired = false;
                        }

                        if (updateRequired)
                        {
                            retEnum = sclsCI3DF_Ifc.eGetArchiveProps(sChq, true, ref sArchive);
                            ZalleRoAPI.s_logger.Debug("fetchImages: new eRes call : " + retEnum);
                            result = fetchSingleImageF2(sArchive);
                            ZalleRoAPI.s_logger.Debug("fetchImages: new fetchSingleImageF2 result : " + result);
                            if (result)
                            {
                                _inputCheckData.OperationCode = int.Parse(sChq.strActionCode);
                            }
                        }
                    }
                }
                // R1 also reuses the possibly swapped action code and the sArchive from the most
                // recent DLL call.
                if (sArchive.R1.bEnabled)
                {
                    var result = fetchSingleImageR1(sArchive);
                    ZalleRoAPI.s_logger.Debug("fetchImages: fetchSingleImageR1 result : " + result);
                    // std 11 check and 31 deposit are different, for some reason image is still saved
                    // with the wrong operation code. try the other one and save it if we find the images
                    if (!result)
                    {
                        ZalleRoAPI.s_logger.Debug("fetchImages: cheque action code is : " + sChq.strActionCode);
                        bool updateRequired = true;
                        if (sChq.strActionCode.Equals(_num11))
                        {
                            sChq.strActionCode = _num31;
                        }
                        else if (sChq.strActionCode.Equals(_num31))
                        {
                            sChq.strActionCode = _num11;
                        }
                        else
                        {
                            updateRequired = false;
                        }

                        if (updateRequired)
                        {
                            retEnum = sclsCI3DF_Ifc.eGetArchiveProps(sChq, true, ref sArchive);
                            ZalleRoAPI.s_logger.Debug("fetchImages: new eRes call : " + retEnum);
                            result = fetchSingleImageR1(sArchive);
                            ZalleRoAPI.s_logger.Debug("fetchImages: new fetchSingleImageR1 result : " + result);
                            if (result)
                            {
                                _inputCheckData.OperationCode = int.Parse(sChq.strActionCode);
                            }
                        }
                    }
                }
                // Last side. A retry here can still change OperationCode even after earlier sides
                // succeeded with the other code.
                if (sArchive.R2.bEnabled)
                {
                    var result = fetchSingleImageR2(sArchive);
                    ZalleRoAPI.s_logger.Debug("fetchImages: fetchSingleImageR2 result : " + result);
                    // std 11 check and 31 deposit are different, for some reason image is still saved
                    // with the wrong operation code. try the other one and save it if we find the images
                    if (!result)
                    {
                        ZalleRoAPI.s_logger.Debug("fetchImages: cheque action code is : " + sChq.strActionCode);
                        bool updateRequired = true;
                        if (sChq.strActionCode.Equals(_num11))
                        {
                            sChq.strActionCode = _num31;
                        }
                        else if (sChq.strActionCode.Equals(_num31))
                        {
                            sChq.strActionCode = _num11;
                        }
                        else
                        {
                            updateRequired = false;
                        }

                        if (updateRequired)
                        {
                            retEnum = sclsCI3DF_Ifc.eGetArchiveProps(sChq, true, ref sArchive);
                            ZalleRoAPI.s_logger.Debug("fetchImages: new eRes call : " + retEnum);
                            result = fetchSingleImageR2(sArchive);
                            ZalleRoAPI.s_logger.Debug("fetchImages: new fetchSingleImageR2 result : " + result);
                            if (result)
                            {
                                _inputCheckData.OperationCode = int.Parse(sChq.strActionCode);
                            }
                        }
                    }
                }

            }

            // ConvertSingleImage returns null when it made nothing, so a TIFF slot is replaced
            // only by a non-null result. The call may also repoint the JPEG slot's FullPath to the
            // 100 dpi copy.
            if(GenerateMissingFiles)
            {
                var newTiffFront = ConvertSingleImage(JpegFront, TiffFront);
                if(newTiffFront != null)
                {
                    TiffFront = newTiffFront;
                }
                var newTiffRear = ConvertSingleImage(JpegRear, TiffRear);
                if (newTiffRear != null)
                {
                    TiffRear = newTiffRear;
                }
            }
        }

        /// <summary>
        /// Converts jpegImageinfo file to downscaled jpeg.
        /// If accompanying tiff file is missing, convert jpeg to tiff to the same location
        /// </summary>
        /// <param name="jpegImageInfo"></param>
        /// <param name="tiffImageInfo"></param>
        private ImageInfo ConvertSingleImage(ImageInfo jpegImageInfo, ImageInfo tiffImageInfo)
        {
            // The TIFF encoder is looked up by MIME type and gets a single compression parameter
            // of value 4, which the TIFF save below passes in.
            var codec = GetEncoderInfo("image/tiff");
            var myEncoder = Drawing.Imaging.Encoder.Compression;
            var myEncoderParameters = new Drawing.Imaging.EncoderParameters(1);
            var myEncoderParameter = new Drawing.Imaging.EncoderParameter(myEncoder, 4L);
            myEncoderParameters.Param[0] = myEncoderParameter;

            var encoderDepth = Drawing.Imaging.Encoder.ColorDepth;
            var depth = new Drawing.Imaging.EncoderParameters(1);
            var encoderParameter = new Drawing.Imaging.EncoderParameter(encoderDepth, 8L);
            depth.Param[0] = encoderParameter;

            // Only an existing JPEG at exactly 200x200 dpi is converted. A 100 dpi or missing JPEG
            // logs an error and returns null, so the caller keeps its TIFF slot.
            if (jpegImageInfo != null && jpegImageInfo.Exists)
            {   // front_l
                var img = Drawing.Image.FromFile(jpegImageInfo.FullPath);
                if(img.HorizontalResolution == 200f && img.VerticalResolution == 200f)
                {
                    ZalleRoAPI.s_logger.Debug("convertSingleImage: try to convert large jpeg image to small jpeg");
                    int lastIndexOfDot = jpegImageInfo.FullPath.LastIndexOf('.');
                    // A path without a dot cannot give the derived names, so the image is released
                    // and null is returned.
                    if (lastIndexOfDot == -1)
                    {
                        img.Dispose();
                        ZalleRoAPI.s_logger.Error("convertSingleImage: got wrong filename for jpegImageInfo: " +
                            jpegImageInfo?.ToString());
                        return null;
                    }

                    string destFileNameLargeJpeg = jpegImageInfo.FullPath.Substring(0, lastIndexOfDot) + "1.jpg";

                    // The GDI+ image is disposed before the file is reopened as a Bitmap. The grey
                    // copy keeps the original pixel size and is tagged 200 dpi for the TIFF.
                    img.Dispose();
                    var bitmap = resizeAndConvert2BW(jpegImageInfo.FullPath);
                    bitmap.SetResolution(200f, 200f);

                    // A TIFF is made only when the slot is empty or not existing. The name drops
                    // the one character before the dot and appends "1G.tif", so a stem ending in
                    // F2 would also give F1G. An existing file at that name is not overwritten,
                    // but the slot is still pointed at it with Exists true.
                    if (tiffImageInfo == null || !tiffImageInfo.Exists)
                    {
                        ZalleRoAPI.s_logger.Debug("convertSingleImage: try to convert large jpeg image to tiff");
                        // 12_11_04_24_00_0000040219_04000138_11_F1.jpg > 
                        // 12_11_04_24_00_0000040219_04000138_11_F1G.tif
                        string destFileName = jpegImageInfo.FullPath.Substring(0,
                                lastIndexOfDot - 1) + "1G.tif";
                        var fileInfo = new FileInfo(destFileName);
                        if (!fileInfo.Exists)
                        {
                            bitmap.Save(destFileName, codec, myEncoderParameters);
                        }

                        tiffImageInfo = new ImageInfo(true, destFileName);
                    }
                    // 12_11_04_24_00_0000040219_04000138_11_F1.jpg > 
                    // 12_11_04_24_00_0000040219_04000138_11_F11.jpg
                    
                    convertAndSaveJpeg(jpegImageInfo.FullPath, destFileNameLargeJpeg);

                    // Once the copy is written, the caller's ImageInfo is changed in place, so
                    // JpegFront or JpegRear now points to the 100 dpi "...1.jpg" file rather than
                    // the 200 dpi original.
                    jpegImageInfo.FullPath = destFileNameLargeJpeg;
                    
                    img.Dispose();
                    // Returns the new TIFF info, or, when a TIFF already existed, the same object
                    // that was passed in.
                    return tiffImageInfo;
                }

                img.Dispose();
                ZalleRoAPI.s_logger.Error("convertSingleImage: ImageInfo is not 200dpi");
            }
            else
            {
                ZalleRoAPI.s_logger.Error("convertSingleImage: ImageInfo does not exist");
            }

            return null;
        }
        
        /// <summary>
        /// Halves both pixel dimensions with bicubic filtering, forces 8-bit greyscale and sets 100
        /// dpi, so the printed size stays the same: 1700x800 px at 200 dpi (8.5x4 in) becomes
        /// 850x400 px at 100 dpi. Odd sizes round down, e.g. 1701 gives 850.
        /// </summary>
        private static void convertAndSaveJpeg(string srcFile, string destFile)
        {
            FIBITMAP dib = FreeImage.LoadEx(srcFile);
            int width = (int)FreeImage.GetWidth(dib) / 2;
            int height = (int)FreeImage.GetHeight(dib) / 2;

            var srcDib = dib;
            dib = FreeImage.Rescale(srcDib, width, height, FREE_IMAGE_FILTER.FILTER_BICUBIC);
            // The source bitmap is freed right after rescaling, whether or not Rescale succeeded.
            FreeImage.UnloadEx(ref srcDib);
            if(dib.IsNull)
            {
                ZalleRoAPI.s_logger.Error("Could not load 200dpi jpeg file " + srcFile);
                return;
            }
            const FREE_IMAGE_COLOR_DEPTH colorDepth =
                FREE_IMAGE_COLOR_DEPTH.FICD_08_BPP | FREE_IMAGE_COLOR_DEPTH.FICD_FORCE_GREYSCALE;
            // The final true argument unloads the rescaled bitmap once the converted one exists,
            // so only dib needs freeing afterwards.
            dib = FreeImage.ConvertColorDepth(dib, colorDepth, true);

            FreeImage.SetResolutionX(dib, 100);
            FreeImage.SetResolutionY(dib, 100);
            
            var fileInfo = new FileInfo(destFile);
            // An existing destination is only logged; SaveEx is called with overwrite set, so the
            // file is replaced.
            if(fileInfo.Exists)
            {
                ZalleRoAPI.s_logger.Error("convertAndSaveJpeg: File exists: " + destFile);
            }
            // The save is attempted only when the result is 8 bits per pixel; otherwise nothing is
            // written and the bitmap is just released.
            if (FreeImage.GetBPP(dib) == 8 && !FreeImage.SaveEx(ref dib, destFile, FREE_IMAGE_FORMAT.FIF_JPEG,
                   FREE_IMAGE_SAVE_FLAGS.JPEG_QUALITYNORMAL, FREE_IMAGE_COLOR_DEPTH.FICD_08_BPP, true /*overwrite*/))
            {
                FreeImage.UnloadEx(ref dib);
            }
            FreeImage.UnloadEx(ref dib);
        }
        
        /// <summary>
        /// Recovery path. It looks for a text file under root/bank/branch whose lines end in the
        /// cheque number. On a hit it rewrites AccountNumber and CheckNumber in the shared
        /// InputCheckData, marks the data changed and reruns fetchImages with the numeric account.
        /// Returns true after the first hit, and false when the directory, the files or a matching
        /// line is missing.
        /// </summary>
        public bool try2FetchDataFromArchive(string fullPath2RecoveryImagesData)
        {
            var bankNum = _inputCheckData.BankNumber.ToString();
            // Bank is padded to two digits and branch to three, e.g. bank 5 and branch 12 give
            // root/05/012/ with a trailing separator.
            if (bankNum.Length < 2)
            {
                bankNum = bankNum.PadLeft(2, '0');
            }

            string[] dirPath =
            {
                fullPath2RecoveryImagesData, Path.DirectorySeparatorChar.ToString(),
                bankNum, Path.DirectorySeparatorChar.ToString(),
                _inputCheckData.BranchNumber.ToString().PadLeft(3, '0'), Path.DirectorySeparatorChar.ToString()
            };
            
            var accountFileName = String.Concat(dirPath);
            var accountDir = new DirectoryInfo(accountFileName);
            if (!accountDir.Exists)
            {
                ZalleRoAPI.s_logger.Info("try2FetchDataFromArchive: account file does not exist " + accountFileName);
                return false;
            }
            // Account part of the file pattern: fewer than four digits are padded to four (42
            // becomes *0042.txt). Otherwise a converted account uses the original string with
            // leading zeros trimmed, padded back to four if that leaves fewer; an unconverted one
            // is used as its digits.
            var accountNumberString = _inputCheckData.AccountNumber.ToString();
            if (accountNumberString.Length < 4)
            {
                accountNumberString = accountNumberString.PadLeft(4, '0');
            }
            else if (_inputCheckData.AccountNumberWasConverted)
            {
                accountNumberString = _inputCheckData.OriginalAccountNumberString.TrimStart('0');
                if (accountNumberString.Length < 4)
                {
                    accountNumberString = accountNumberString.PadLeft(4, '0');
                }
            }
            // Directory.GetFiles searches only that folder, not its subfolders.
            var files = Directory.GetFiles(accountFileName,
                "*" + accountNumberString + ".txt");
            if (files.Length == 0)
            {
                ZalleRoAPI.s_logger.Info("try2FetchDataFromArchive: files not found for the pattern: *" +
                    _inputCheckData.AccountNumber + ".txt");
                return false;
            }

            bool success = false;
            var checkNumber = _inputCheckData.CheckNumber.ToString();
            // The cheque number is padded to four digits, e.g. 7 becomes "0007", and longer
            // numbers are used as they are. Because EndsWith is used, a line ending in 10007 also
            // matches "0007".
            if (checkNumber.Length < 4)
            {
                checkNumber = checkNumber.PadLeft(4, '0');
            }
            foreach (var file in files)
            {
                using (StreamReader sr = new StreamReader(file))
                {
                    String line;

                    while ((line = sr.ReadLine()) != null)
                    {
                        // A cheque matches when a line ends with the padded cheque number. The
                        // account number then comes from the file name between the last separator
                        // and the dot, e.g. "05000001.txt" gives 5000001.
                        if (line.EndsWith(checkNumber))
                        {
                            // 05000001.txt

                            var startIdx4AccNum = file.LastIndexOf(Path.DirectorySeparatorChar);
                            var lastDotIdx = file.LastIndexOf('.');
                            var accountNumberSubstring = file.Substring(startIdx4AccNum + 1,
                                lastDotIdx - startIdx4AccNum - 1);

                            _inputCheckData.AccountNumber = Convert.ToInt64(accountNumberSubstring);
                            // The whole matching line is parsed as the new cheque number, so a
                            // line holding any non-digit text makes Convert.ToInt64 throw out of
                            // this method.
                            _inputCheckData.CheckNumber = Convert.ToInt64(line);
                            _inputCheckData.DataChangedDuringImageFetch = true;
                            // fetchImages runs with the updated numbers before the recovery line
                            // is registered, so an exception from it skips the registration.
                            fetchImages(false);
                            success = true;

                            // The matched file and line go to the shared recovery janitor. The
                            // inner loop then stops, and the outer loop stops on success, so at
                            // most one line is used.
                            DepositGenerator.s_recoveryJanitor.addRecoveryLine(file, line);
                            break;
                        }
                    }
                }

                if (success)
                {
                    break;
                }
            }

            return success;
        }
        
        private static void moveImageFileToBackup(string backupSuffix, string srcFileName)
        {
            // Inserts the suffix before the last dot, e.g. "..._F1.jpg" with "_OVR..." becomes
            // "..._F1_OVR....jpg". A name without a dot stays where it is, and File.Move throws if
            // the target already exists.
            var lIndexDot = srcFileName.LastIndexOf(".");
            if (lIndexDot > -1)
            {
                var destFileName = srcFileName.Substring(0, lIndexDot) + backupSuffix +
                                   srcFileName.Substring(lIndexDot);
                ZalleRoAPI.s_logger.Debug("moveImageFileToBackup: move " + srcFileName + " to " + destFileName);
                File.Move(srcFileName, destFileName);
            }
        }

        /// <summary>
        /// Do not back up already backup or refreshed images
        /// </summary>
        /// <param name="fn"></param>
        /// <returns></returns>
        private static bool need2Backup(string fn)
        {
            // Upper-casing makes the checks case-insensitive. "..._f1.jpg" is backed up, while
            // names already holding _OVR and the F0/R0 JPEG names that fetchImagesFromWeb writes
            // are skipped.
            fn = fn.ToUpper();
            return !fn.Contains("_OVR") && !fn.Contains("F0.") && !fn.Contains("R0.");
        }
        /// <summary>
        /// Moves every image of the current cheque aside, then fetches again. JpegFront must be set
        /// beforehand, because its path supplies both the directory and the name prefix.
        /// </summary>
        public void refreshImagesOnDisk()
        {
            ZalleRoAPI.s_logger.Debug("refreshImagesOnDisk: start ");
            //backing up old images
            // 12_11_04_24_00_0000040219_04000138_11_F1.jpg -> 
            // 12_11_04_24_00_0000040219_04000138_11_F1_OVR201511161519462.jpg
            var strFileNameAdd = "_OVR" + DateTime.Now.ToString("yyyyMMddHHmmssf");
            var directoryPath = Path.GetDirectoryName(JpegFront.FullPath);
            var lIndexUnderscore = Path.GetFileNameWithoutExtension(JpegFront.FullPath).LastIndexOf("_");
            // The pattern keeps the stem up to its last underscore, e.g. "..._11_F1" becomes
            // "..._11*", which matches the front, rear, JPEG and TIFF files of the same cheque.
            var allFilesInTheDirectory = Path.GetFileNameWithoutExtension(JpegFront.FullPath)
                .Substring(0, lIndexUnderscore) + "*";
            Directory.GetFiles(directoryPath, allFilesInTheDirectory)
                .Where(fn => need2Backup(fn))
                .ToList()
                .ForEach(e =>
                    moveImageFileToBackup(strFileNameAdd, e));

            // The refetch uses the numeric account, so the DLL is queried with the same inputs
            // after the files have moved.
            fetchImages(false);

            ZalleRoAPI.s_logger.Debug("refreshImagesOnDisk: end");
        }

        /// <summary>
        /// A missing trailing slash is added before the API path, so "x" and "x/" both give
        /// "x/api/v2/workspace/".
        /// </summary>
        private static string getBaseUrl(Configuration configuration)
        {
            var baseUrl = configuration.m_hw.MobileUrl;
            if (!baseUrl.EndsWith("/"))
            {
                baseUrl += "/";
            }

            return baseUrl + "api/v2/workspace/";
        }
        /// <summary>
        /// Downloads the four images from the mobile-scan service into the archive folder and fills
        /// all four slots on success. The configuration is reloaded from disk on each call. A
        /// missing ApiKey, WorkspaceId or TerminalId, or MobileScan off, ends the attempt with
        /// false before any request is sent.
        /// </summary>
        public bool fetchImagesFromWeb()
        {
            ZalleRoAPI.s_logger.Debug("fetchImagesFromWeb: start");
            var configuration = Configuration.reloadConfiguration("CI3GS_config.xml");
            if (!configuration.m_hw.ApiKey.NonEmpty())
            {
                ZalleRoAPI.s_logger.Debug("fetchImagesFromWeb: configuration.m_hw.ApiKey is empty . bailing out");
                return false;
            }
            if (!configuration.m_hw.MobileScan)
            {
                ZalleRoAPI.s_logger.Debug("fetchImagesFromWeb: configuration.m_hw.MobileScan = false. bailing out");
                return false;
            }

            if (!configuration.m_hw.WorkspaceId.NonEmpty())
            {
                ZalleRoAPI.s_logger.Debug("fetchImagesFromWeb: WorkspaceId is empty. bailing out");
                return false;
            }

            if (!configuration.m_hw.ApiKey.NonEmpty())
            {
                ZalleRoAPI.s_logger.Debug("fetchImagesFromWeb: ApiKey is empty. bailing out");
                return false;
            }

            if (!configuration.m_hw.TerminalId.NonEmpty())
            {
                ZalleRoAPI.s_logger.Debug("fetchImagesFromWeb: TerminalId is empty. bailing out");
                return false;
            }

            // Remote paths end in bank/branch/account/cheque without padding, e.g. 12/7/1234/56.
            // The JPEG folder is jpeg200 when the configured F1 or R1 resolution is 200 and jpg
            // otherwise; TIFFs always use tif.
            var fullUrl = getBaseUrl(configuration) +
                          $"{configuration.m_hw.WorkspaceId}/in/check/image/";
            var urlAffix = String.Format("{0}/{1}/", _inputCheckData.BankNumber, _inputCheckData.BranchNumber) +
                           String.Format("{0}/{1}", _inputCheckData.AccountNumber, _inputCheckData.CheckNumber);
            // Image entries are matched on Source case-insensitively, and the first f1 and first
            // r1 entries are taken.
            var front1Image =
                configuration.m_hw.m_scan.Images.Where(i => i.Source.ToLower() == "f1").FirstOrDefault();
            var rear1Image =
                configuration.m_hw.m_scan.Images.Where(i => i.Source.ToLower() == "r1").FirstOrDefault();
            var jpegFolderFront = front1Image.Resolution == 200 ? "jpeg200" : "jpg";
            var jpegFolderRear = rear1Image.Resolution == 200 ? "jpeg200" : "jpg";
            var tiffUrlPath = "tif/" + urlAffix;
            var urlJpgFront = fullUrl + "front/" + jpegFolderFront + "/" + urlAffix;
            var urlJpgRear = fullUrl + "rear/" + jpegFolderRear + "/" + urlAffix;
            var urlTiffFront = fullUrl + "front/" + tiffUrlPath;
            var urlTiffRear = fullUrl + "rear/" + tiffUrlPath;


            // The directory uses at most the first three characters of the branch, padded to
            // three, plus a ten-digit account, e.g. branch 7 and account 1234 give
            // ".../007/0000001234".
            var branchNumberAffix = _inputCheckData.BranchNumber.ToString();
            if (branchNumberAffix.Length > 3)
            {
                branchNumberAffix = branchNumberAffix.Substring(0, 3);
            }
            var fullPath2Directory = String.Format("{0}/{1}/", configuration.m_hw.m_archive.m_path,
                                         _inputCheckData.BankNumber) +
                                     String.Format("{0}/{1:0000000000}", branchNumberAffix.PadLeft(3, '0'),
                                         _inputCheckData.AccountNumber);
            ZalleRoAPI.s_logger.Debug("fetchImagesFromWeb: got directoryPath = " + fullPath2Directory);

            Directory.CreateDirectory(fullPath2Directory);

            // File names pad branch to three digits, operation code to two, and account and cheque
            // to ten, e.g. CHQ_12_007_11_0000001234_0000000056. Unlike the directory, a branch
            // longer than three digits is kept whole here.
            var fileNameAffix = String.Format("CHQ_{0}_{1:000}_", _inputCheckData.BankNumber,
                                    _inputCheckData.BranchNumber) +
                                String.Format("{0:00}_{1:0000000000}_{2:0000000000}",
                                    _inputCheckData.OperationCode,
                                    _inputCheckData.AccountNumber, _inputCheckData.CheckNumber);
            // JPEGs are saved as F0/R0 and TIFFs as F1/R1; need2Backup skips the F0/R0 names when
            // refreshImagesOnDisk moves files aside.
            var fullPath2JpgFront = fullPath2Directory + "/" + fileNameAffix + "_F0.jpg";
            var fullPath2JpgRear = fullPath2Directory + "/" + fileNameAffix + "_R0.jpg";

            var fullPath2TiffFront = fullPath2Directory + "/" + fileNameAffix + "_F1.tif";
            var fullPath2TiffRear = fullPath2Directory + "/" + fileNameAffix + "_R1.tif";

            // The && chain stops at the first download that returns 0 or -1. Later files are then
            // not fetched, files already written stay on disk, and the slots keep their old
            // values.
            if (downloadSingleImage(fullPath2JpgFront, urlJpgFront) > 0 &&
                downloadSingleImage(fullPath2JpgRear, urlJpgRear) > 0 &&
                downloadSingleImage(fullPath2TiffFront, urlTiffFront) > 0 &&
                downloadSingleImage(fullPath2TiffRear, urlTiffRear) > 0)
            {
                JpegFront = new ImageInfo(File.Exists(fullPath2JpgFront), fullPath2JpgFront);
                JpegRear = new ImageInfo(File.Exists(fullPath2JpgRear), fullPath2JpgRear);
                TiffFront = new ImageInfo(File.Exists(fullPath2TiffFront), fullPath2TiffFront);
                TiffRear = new ImageInfo(File.Exists(fullPath2TiffRear), fullPath2TiffRear);

                ZalleRoAPI.s_logger.Debug("fetchImagesFromWeb: finished successfully");
                return true;
            }
            else
            {
                ZalleRoAPI.s_logger.Warn("fetchImagesFromWeb: failed to download one of image files");
            }

            return false;
        }

        /// <summary>
        /// return count bytes written
        /// </summary>
        /// <param name="FilePath"></param>
        /// <param name="URL"></param>
        /// <returns></returns>
        public long downloadSingleImage(string FilePath, string URL)
        {
            // Returns the number of bytes written. It returns -1 on any exception or length
            // mismatch, and 0 for an empty body, which fetchImagesFromWeb treats as a failure.
            ZalleRoAPI.s_logger.Debug("downloadSingleImage: start, FilePath = " + FilePath + ", URL = " + URL);
            long totalBytesWritten = 0;
            try
            {
                // This sets the protocol choice for the whole process, so it affects every later
                // ServicePointManager connection, not just this request.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                var myRequest = (HttpWebRequest)WebRequest.Create(URL);
                // Obtaining the response is allowed 5000 ms.
                myRequest.Timeout = 5000;
                addAuthorisationHeader(myRequest);
                WebResponse myResponse = myRequest.GetResponse();

                var buffer = new byte[81920];

                var reader = new BinaryReader(myResponse.GetResponseStream());

                // Any old file is removed first. If deletion fails, the method waits 500 ms and
                // tries once more; a second failure falls to the outer catch and returns -1.
                if (File.Exists(FilePath))
                {
                    try
                    {
                        File.Delete(FilePath);
                    }
                    catch (Exception)
                    {
                        ZalleRoAPI.s_logger.Debug("downloadSingleImage: failed to delete a file " + FilePath +
                            ". Sleep for 500ms");
                        Thread.Sleep(500);
                        File.Delete(FilePath);
                    }
                }
                int bytesRead = 0;
                long bytesTotalRead = 0;
                using (var fileWriter = File.Open(FilePath, FileMode.Create))
                {
                    // Copies the stream in 81920-byte chunks until Read returns 0, counting bytes
                    // as it goes.
                    while ((bytesRead = reader.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        fileWriter.Write(buffer, 0, bytesRead);

                        bytesTotalRead += bytesRead;
                    }
                }
                reader.Close();

                // ContentLength is -1 when the server sends no length, and then the check is
                // skipped. Otherwise a body shorter or longer than announced returns -1 and leaves
                // the partial file on disk.
                if (myResponse.ContentLength >= 0 && bytesTotalRead != myResponse.ContentLength)
                {
                    ZalleRoAPI.s_logger.Error("downloadSingleImage: expected " + myResponse.ContentLength +
                        " bytes but received " + bytesTotalRead);
                    myResponse.Close();
                    return -1;
                }
                myResponse.Close();

                totalBytesWritten = bytesTotalRead;
            }
            catch (Exception e)
            {
                ZalleRoAPI.s_logger.Error("downloadSingleImage: exception occurred: " + e.Message + ", stack: " + e.StackTrace);
                return -1;
            }
            ZalleRoAPI.s_logger.Debug(String.Format("downloadSingleImage: finish, wrote {0} byte", totalBytesWritten));
            return totalBytesWritten;
        }
        private void addAuthorisationHeader(HttpWebRequest httpWebRequest)
        {
            // The configuration is reloaded for every request, and the key is sent in an api-key
            // header.
            var configuration = Configuration.reloadConfiguration("CI3GS_config.xml");

            httpWebRequest.Headers["api-key"] = configuration.m_hw.ApiKey;
        }

        /// <summary>
        /// Makes a same-size copy in which each pixel becomes the integer mean of its red, green
        /// and blue values, with alpha kept; e.g. (30, 60, 90) gives grey 60 and (1, 1, 2) gives 1.
        /// No resizing or thresholding takes place, and the per-pixel GetPixel/SetPixel calls grow
        /// with width times height.
        /// </summary>
        private static Drawing.Bitmap resizeAndConvert2BW(string fileName)
        {
            var srcImage = new Drawing.Bitmap(fileName);
            int width = srcImage.Width;
            int height = srcImage.Height;
            Drawing.Color pixel;

            // Bitmap(width, height) creates a 32bpp ARGB image at the default resolution, which is
            // why ConvertSingleImage sets 200 dpi on the result.
            var dstImage = new Drawing.Bitmap(width, height);
            for (int row = 0; row < height; row++)
            {
                for (int col = 0; col < width; col++)
                {
                    pixel = srcImage.GetPixel(col, row);
                    var alpha = pixel.A;
                    var red = pixel.R;
                    var green = pixel.G;
                    var blue = pixel.B;
                    var newVal = (red + green + blue) / 3;
                    dstImage.SetPixel(col, row, Drawing.Color.FromArgb(alpha, newVal, newVal, newVal));
                }
            }

            return dstImage;
        }

        /// <summary>
        /// Linear search over the installed GDI+ encoders for an exact MIME string; returns null
        /// when none matches.
        /// </summary>
        private static Drawing.Imaging.ImageCodecInfo GetEncoderInfo(string mimeType)
        {
            // Get image codecs for all image formats
            Drawing.Imaging.ImageCodecInfo[] codecs = Drawing.Imaging.ImageCodecInfo.GetImageEncoders();

            // Find the correct image codec
            for (var i = 0; i < codecs.Length; i++)
                if (codecs[i].MimeType == mimeType)
                    return codecs[i];
            return null;
        }

    }
}
