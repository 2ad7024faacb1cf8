/*
 * Enumerations for scan and archive image kinds, and for the scan image format, paging and archive
 * file and subfolder naming settings.
 */
using System;

namespace CI3DF_Ifc
{
    public enum ScanImgType : int
    {
        F1 = 0,
        F2,
        R1,
        R2,
    }

    public enum ArchImgType : int
    {
        F1 = 0,
        F2,
        R1,
        R2,
        /// <summary>
        /// M is 4, the one archive kind with no ScanImgType match.
        /// </summary>
        M,
    }

    public enum CfgData_ScanImgFormat
    {
        None = 0,
        jpg = 2,
        tiff = 1,
        jpg_color = 3,
        /// <summary>
        /// Values continue from jpg_color, so jpg_color_true is 4 through bmp_color_true at 8.
        /// </summary>
        jpg_color_true,
        bmp,
        bmp_native,
        bmp_color,
        bmp_color_true,
    }

    public enum CfgData_ScanImgPaging
    {
        Single = 0,
        Multi = 1,
        Single_and_Multi = 2,
    }

    public enum CfgData_ArchImgNameTypes
    {
        Fixed = 0,
        ByChequeDetails = 1,
        ByTime = 2,
        Custom = 3,
    }

    public enum CfgData_ArchSubDirNameTypes
    {
        ByDate = 0,
        ByChequeDetails = 1,
    }
}
