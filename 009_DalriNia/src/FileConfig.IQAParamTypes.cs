/*
 * Holds the nested value types behind FileConfig's image-quality-check thresholds and its
 * input/output file settings. Each check struct has a matching _map struct of bLoaded_ flags named
 * after its fields, and every flag starts false. Every struct has a constructor that takes an
 * ignored int. That constructor is the only way to get the defaults: a plain new or default value
 * zeroes every field, so bEnable is false, limits are 0 and strings are null. Check structs nest
 * into IQAPNImgParams, four of those make up an IQAPNParamsSet, and IQA pairs an IQAType with two
 * untyped ArrayLists. The file-setting structs override ToString to build one diagnostic string,
 * and on an exception they log through DebugView and return the error text.
 */
using System;
using System.IO;
using System.Collections;
using DalriNia.Utils;
using DalriNia.Utils.DebugViewer;


namespace DalriNia
{
    public partial class FileConfig
    {
        /// <summary>
        /// Flags for the DocFrameErr settings: one for Enable and one for each MaxAddScanLines side
        /// (TP_H, BM_H, LT_W, RT_W). The constructor clears all five, and like every constructor in
        /// this file it ignores its int parameter.
        /// </summary>
        public struct IQAPNImgParams_DocFrameErr_map
        {
            public bool bLoaded_Enable;
            public bool bLoaded_MaxAddScanLines_TP_H;
            public bool bLoaded_MaxAddScanLines_BM_H;
            public bool bLoaded_MaxAddScanLines_LT_W;
            public bool bLoaded_MaxAddScanLines_RT_W;

            public IQAPNImgParams_DocFrameErr_map(int x)
            {
                bLoaded_Enable = false;
                bLoaded_MaxAddScanLines_TP_H = false;
                bLoaded_MaxAddScanLines_BM_H = false;
                bLoaded_MaxAddScanLines_LT_W = false;
                bLoaded_MaxAddScanLines_RT_W = false;
            }
        }//struct

        /// <summary>
        /// Skew check: an enable flag plus separate limits for negative and positive angles, so the
        /// allowed range need not be symmetric. The constructor turns the check on and takes both
        /// limits from the c_IQAPNDefVal_DocSkew constants.
        /// </summary>
        public struct IQAPNImgParams_DocSkew
        {
            public bool bEnable;
            public int iMaxDocSkewAngle_Neg;
            public int iMaxDocSkewAngle_Pos;

            public IQAPNImgParams_DocSkew(int x)
            {
                bEnable = true;
                // Neg and Pos are held as two independent ints, and nothing here compares them or
                // forces either sign.
                iMaxDocSkewAngle_Neg = c_IQAPNDefVal_DocSkew_iMaxDocSkewAngle_Neg;
                iMaxDocSkewAngle_Pos = c_IQAPNDefVal_DocSkew_iMaxDocSkewAngle_Pos;
            }
        }//struct

        /// <summary>
        /// One flag per DocSkew field, named after that field without its type prefix. All start
        /// false.
        /// </summary>
        public struct IQAPNImgParams_DocSkew_map
        {
            public bool bLoaded_Enable;
            public bool bLoaded_MaxDocSkewAngle_Neg;
            public bool bLoaded_MaxDocSkewAngle_Pos;

            public IQAPNImgParams_DocSkew_map(int x)
            {
                bLoaded_Enable = false;
                bLoaded_MaxDocSkewAngle_Neg = false;
                bLoaded_MaxDocSkewAngle_Pos = false;
            }
        }//struct

        /// <summary>
        /// Oversize check with separate height and width ceilings. The constructor enables it and
        /// takes both ceilings from named constants, so new OversizeImg() without the argument
        /// would give 0 for both.
        /// </summary>
        public struct IQAPNImgParams_OversizeImg
        {
            public bool bEnable;
            public int iMaxImgH;
            public int iMaxImgW;

            public IQAPNImgParams_OversizeImg(int x)
            {
                bEnable = true;
                iMaxImgH = c_IQAPNDefVal_OversizeImg_iMaxImgH;
                iMaxImgW = c_IQAPNDefVal_OversizeImg_iMaxImgW;
            }
        }//struct

        /// <summary>
        /// Flags matching OversizeImg's three fields, all false after construction.
        /// </summary>
        public struct IQAPNImgParams_OversizeImg_map
        {
            public bool bLoaded_Enable;
            public bool bLoaded_MaxImgH;
            public bool bLoaded_MaxImgW;

            public IQAPNImgParams_OversizeImg_map(int x)
            {
                bLoaded_Enable = false;
                bLoaded_MaxImgH = false;
                bLoaded_MaxImgW = false;
            }
        }//struct

        /// <summary>
        /// Of the per-check constructors shown in this file, this is the only one that leaves its
        /// check off. Every other one sets bEnable to true, so a value built here stays disabled
        /// until bEnable is set explicitly.
        /// </summary>
        public struct IQAPNImgParams_PiggyBackDoc
        {
            public bool bEnable;

            public IQAPNImgParams_PiggyBackDoc(int x)
            {
                this.bEnable = false;//default is disabled!!!
            }
        }//struct

        /// <summary>
        /// Single flag tracking PiggyBackDoc.bEnable, cleared by the constructor.
        /// </summary>
        public struct IQAPNImgParams_PiggyBackDoc_map
        {
            public bool bLoaded_Enable;

            public IQAPNImgParams_PiggyBackDoc_map(int x)
            {
                bLoaded_Enable = false;
            }
        }//struct

        /// <summary>
        /// Too-light check with three percentage thresholds: minimum black pixels, maximum
        /// brightness and minimum contrast. All three defaults come from named constants.
        /// </summary>
        public struct IQAPNImgParams_ImgTooLight
        {
            public bool bEnable;
            public int iMinPercentBlackPix;
            public int iMaxPercentBright;
            public int iMinPercentContrast;

            public IQAPNImgParams_ImgTooLight(int x)
            {
                bEnable = true;
                iMinPercentBlackPix = c_IQAPNDefVal_ImgTooLight_iMinPercentBlackPix;
                iMaxPercentBright = c_IQAPNDefVal_ImgTooLight_iMaxPercentBright;
                iMinPercentContrast = c_IQAPNDefVal_ImgTooLight_iMinPercentContrast;
            }
        }//struct

        /// <summary>
        /// One flag per ImgTooLight field, all false at construction.
        /// </summary>
        public struct IQAPNImgParams_ImgTooLight_map
        {
            public bool bLoaded_Enable;
            public bool bLoaded_MinPercentBlackPix;
            public bool bLoaded_MaxPercentBright;
            public bool bLoaded_MinPercentContrast;

            public IQAPNImgParams_ImgTooLight_map(int x)
            {
                bLoaded_Enable = false;
                bLoaded_MinPercentBlackPix = false;
                bLoaded_MaxPercentBright = false;
                bLoaded_MinPercentContrast = false;
            }
        }//struct

        /// <summary>
        /// Too-dark check, roughly the mirror of ImgTooLight: a maximum black-pixel percentage and
        /// a minimum brightness, with no contrast setting. Both defaults come from named constants.
        /// </summary>
        public struct IQAPNImgParams_ImgTooDark
        {
            public bool bEnable;
            public int iMaxPercentBlackPix;
            public int iMinPercentBright;

            public IQAPNImgParams_ImgTooDark(int x)
            {
                bEnable = true;
                iMaxPercentBlackPix = c_IQAPNDefVal_ImgTooDark_iMaxPercentBlackPix;
                iMinPercentBright = c_IQAPNDefVal_ImgTooDark_iMinPercentBright;
            }
        }//struct

        /// <summary>
        /// Flags for ImgTooDark's enable switch and its two thresholds.
        /// </summary>
        public struct IQAPNImgParams_ImgTooDark_map
        {
            public bool bLoaded_Enable;
            public bool bLoaded_MaxPercentBlackPix;
            public bool bLoaded_MinPercentBright;

            public IQAPNImgParams_ImgTooDark_map(int x)
            {
                bLoaded_Enable = false;
                bLoaded_MaxPercentBlackPix = false;
                bLoaded_MinPercentBright = false;
            }
        }//struct

        /// <summary>
        /// Horizontal-streak limits in two suffixed groups, _GL and _B, plus iStreakContrastThr and
        /// an overall iMaxStreakH.
        /// </summary>
        public struct IQAPNImgParams_HorzStreaks
        {
            public bool bEnable;
            public int iMaxStreakCount_GL;
            public int iMaxStreakH_GL;
            public int iStreakContrastThr;
            public int iMaxStreakCount_B;
            public int iMaxStreakH_B;
            public int iStreakPercentThr_B;
            public int iMaxStreakH;

            /// <summary>
            /// Both group counts default to the literal 3 and both group heights to the literal 24.
            /// iStreakContrastThr, iStreakPercentThr_B and iMaxStreakH come from named constants,
            /// so changing a default means editing either this constructor or the constant
            /// declarations, depending on the field.
            /// </summary>
            public IQAPNImgParams_HorzStreaks(int x)
            {
                bEnable = true;
                iMaxStreakCount_GL = 3;
                iMaxStreakH_GL = 24;
                iStreakContrastThr = c_IQAPNDefVal_HorzStreaks_iStreakContrastThr;
                iMaxStreakCount_B = 3;
                iMaxStreakH_B = 24;
                iStreakPercentThr_B = c_IQAPNDefVal_HorzStreaks_iStreakPercentThr_B;
                iMaxStreakH = c_IQAPNDefVal_HorzStreaks_iMaxStreakH;
            }
        }//struct

        /// <summary>
        /// Eight flags, one per HorzStreaks field including Enable, all cleared by the constructor.
        /// </summary>
        public struct IQAPNImgParams_HorzStreaks_map
        {
            public bool bLoaded_Enable;
            public bool bLoaded_MaxStreakCount_GL;
            public bool bLoaded_MaxStreakH_GL;
            public bool bLoaded_StreakContrastThr;
            public bool bLoaded_MaxStreakCount_B;
            public bool bLoaded_MaxStreakH_B;
            public bool bLoaded_StreakPercentThr_B;
            public bool bLoaded_MaxStreakH;

            public IQAPNImgParams_HorzStreaks_map(int x)
            {
                bLoaded_Enable = false;
                bLoaded_MaxStreakCount_GL = false;
                bLoaded_MaxStreakH_GL = false;
                bLoaded_StreakContrastThr = false;
                bLoaded_MaxStreakCount_B = false;
                bLoaded_MaxStreakH_B = false;
                bLoaded_StreakPercentThr_B = false;
                bLoaded_MaxStreakH = false;
            }
        }//struct

        /// <summary>
        /// Minimum compressed-size limits with separate _BT and _GL values. Its enable switch is
        /// separate from MaxCmprsdImgSize's, so the lower bound can be on while the upper bound is
        /// off.
        /// </summary>
        public struct IQAPNImgParams_MinCmprsdImgSize
        {
            public bool bEnable;
            public int iMinCmprsdImgSize_BT;
            public int iMinCmprsdImgSize_GL;

            public IQAPNImgParams_MinCmprsdImgSize(int x)
            {
                bEnable = true;
                iMinCmprsdImgSize_BT = c_IQAPNDefVal_MinCmprsdImgSize_iMinCmprsdImgSize_BT;
                iMinCmprsdImgSize_GL = c_IQAPNDefVal_MinCmprsdImgSize_iMinCmprsdImgSize_GL;
            }
        }//struct

        /// <summary>
        /// Flags for MinCmprsdImgSize's enable switch and its two limits.
        /// </summary>
        public struct IQAPNImgParams_MinCmprsdImgSize_map
        {
            public bool bLoaded_Enable;
            public bool bLoaded_MinCmprsdImgSize_BT;
            public bool bLoaded_MinCmprsdImgSize_GL;

            public IQAPNImgParams_MinCmprsdImgSize_map(int x)
            {
                bLoaded_Enable = false;
                bLoaded_MinCmprsdImgSize_BT = false;
                bLoaded_MinCmprsdImgSize_GL = false;
            }
        }//struct

        /// <summary>
        /// Upper-bound counterpart of MinCmprsdImgSize, with the same _BT/_GL split and its own
        /// named-constant defaults.
        /// </summary>
        public struct IQAPNImgParams_MaxCmprsdImgSize
        {
            public bool bEnable;
            public int iMaxCmprsdImgSize_BT;
            public int iMaxCmprsdImgSize_GL;

            public IQAPNImgParams_MaxCmprsdImgSize(int x)
            {
                bEnable = true;
                iMaxCmprsdImgSize_BT = c_IQAPNDefVal_MaxCmprsdImgSize_iMaxCmprsdImgSize_BT;
                iMaxCmprsdImgSize_GL = c_IQAPNDefVal_MaxCmprsdImgSize_iMaxCmprsdImgSize_GL;
            }
        }//struct

        /// <summary>
        /// Flags for MaxCmprsdImgSize's enable switch and its two limits.
        /// </summary>
        public struct IQAPNImgParams_MaxCmprsdImgSize_map
        {
            public bool bLoaded_Enable;
            public bool bLoaded_MaxCmprsdImgSize_BT;
            public bool bLoaded_MaxCmprsdImgSize_GL;

            public IQAPNImgParams_MaxCmprsdImgSize_map(int x)
            {
                bLoaded_Enable = false;
                bLoaded_MaxCmprsdImgSize_BT = false;
                bLoaded_MaxCmprsdImgSize_GL = false;
            }
        }//struct

        /// <summary>
        /// Spot-noise check with a single ceiling, iMaxSpotNoise, defaulted from a named constant.
        /// </summary>
        public struct IQAPNImgParams_SpotNoise
        {
            public bool bEnable;
            public int iMaxSpotNoise;

            public IQAPNImgParams_SpotNoise(int x)
            {
                bEnable = true;
                iMaxSpotNoise = c_IQAPNDefVal_SpotNoise_iMaxSpotNoise;
            }
        }//struct

        /// <summary>
        /// Flags for SpotNoise's two fields.
        /// </summary>
        public struct IQAPNImgParams_SpotNoise_map
        {
            public bool bLoaded_Enable;
            public bool bLoaded_MaxSpotNoise;

            public IQAPNImgParams_SpotNoise_map(int x)
            {
                bLoaded_Enable = false;
                bLoaded_MaxSpotNoise = false;
            }
        }//struct

        /// <summary>
        /// Front/rear dimension-mismatch check with separate allowed differences for height and
        /// width.
        /// </summary>
        public struct IQAPNImgParams_FrontRearDimMismatch
        {
            public bool bEnable;
            public int iFrontRearDiff_H;
            public int iFrontRearDiff_W;

            public IQAPNImgParams_FrontRearDimMismatch(int x)
            {
                bEnable = true;
                // Both differences default to the literal 2 rather than to named constants.
                iFrontRearDiff_H = 2;
                iFrontRearDiff_W = 2;
            }
        }//struct

        /// <summary>
        /// Flags for FrontRearDimMismatch's enable switch and its two allowed differences.
        /// </summary>
        public struct IQAPNImgParams_FrontRearDimMismatch_map
        {
            public bool bLoaded_Enable;
            public bool bLoaded_FrontRearDiff_H;
            public bool bLoaded_FrontRearDiff_W;

            public IQAPNImgParams_FrontRearDimMismatch_map(int x)
            {
                bLoaded_Enable = false;
                bLoaded_FrontRearDiff_H = false;
                bLoaded_FrontRearDiff_W = false;
            }
        }//struct

        /// <summary>
        /// Carbon-strip check. The constructor enables it and sets iMinCarbonStripH to the literal
        /// 1; the this. qualifiers have the same effect as the unqualified assignments elsewhere.
        /// </summary>
        public struct IQAPNImgParams_CarbonStrip
        {
            public bool bEnable;
            public int iMinCarbonStripH;

            public IQAPNImgParams_CarbonStrip(int x)
            {
                this.bEnable = true;
                this.iMinCarbonStripH = 1;
            }
        }//struct

        /// <summary>
        /// Flags for CarbonStrip's two fields.
        /// </summary>
        public struct IQAPNImgParams_CarbonStrip_map
        {
            public bool bLoaded_Enable;
            public bool bLoaded_MinCarbonStripH;

            public IQAPNImgParams_CarbonStrip_map(int x)
            {
                this.bLoaded_Enable = false;
                this.bLoaded_MinCarbonStripH = false;
            }
        }//struct

        /// <summary>
        /// Focus check with a minimum focus score, defaulted from a named constant.
        /// </summary>
        public struct IQAPNImgParams_OutOfFocus
        {
            public bool bEnable;
            public int iMinImgFocusScore;

            public IQAPNImgParams_OutOfFocus(int x)
            {
                bEnable = true;
                iMinImgFocusScore = c_IQAPNDefVal_OutOfFocus_iMinImgFocusScore;
            }
        }//struct

        /// <summary>
        /// Flags for OutOfFocus's two fields.
        /// </summary>
        public struct IQAPNImgParams_OutOfFocus_map
        {
            public bool bLoaded_Enable;
            public bool bLoaded_MinImgFocusScore;

            public IQAPNImgParams_OutOfFocus_map(int x)
            {
                this.bLoaded_Enable = false;
                this.bLoaded_MinImgFocusScore = false;
            }
        }//struct

        /// <summary>
        /// One value of every check struct. All members are structs, so copying an IQAPNImgParams
        /// copies every threshold, and editing the copy leaves the original unchanged.
        /// </summary>
        public struct IQAPNImgParams
        {
            public IQAPNImgParams_UndersizeImg      UndersizeImg;
            public IQAPNImgParams_FoldedOrTornDocCorners FoldedOrTornDocCorners;
            public IQAPNImgParams_FoldedOrTornDocEdges   FoldedOrTornDocEdges;
            public IQAPNImgParams_DocFrameErr       DocFrameErr;
            public IQAPNImgParams_DocSkew           DocSkew;
            public IQAPNImgParams_OversizeImg       OversizeImg;
            public IQAPNImgParams_PiggyBackDoc      PiggyBackDoc;
            public IQAPNImgParams_ImgTooLight       ImgTooLight;
            public IQAPNImgParams_ImgTooDark        ImgTooDark;
            public IQAPNImgParams_HorzStreaks       HorzStreaks;
            public IQAPNImgParams_MinCmprsdImgSize  MinCmprsdImgSize;
            public IQAPNImgParams_MaxCmprsdImgSize  MaxCmprsdImgSize;
            public IQAPNImgParams_SpotNoise         SpotNoise;
            public IQAPNImgParams_FrontRearDimMismatch FrontRearDimMismatch;
            public IQAPNImgParams_CarbonStrip CarbonStrip;
            public IQAPNImgParams_OutOfFocus OutOfFocus;

            /// <summary>
            /// Use this constructor rather than new IQAPNImgParams(), because only this path runs
            /// each nested constructor. Without it, DocSkew would have bEnable false and both angle
            /// limits 0, and the same applies to every other shown check.
            /// </summary>
            public IQAPNImgParams(int x)
            {
                UndersizeImg        = new IQAPNImgParams_UndersizeImg(0);
                FoldedOrTornDocCorners = new IQAPNImgParams_FoldedOrTornDocCorners(0);
                FoldedOrTornDocEdges   = new IQAPNImgParams_FoldedOrTornDocEdges(0);
                DocFrameErr         = new IQAPNImgParams_DocFrameErr(0);
                DocSkew             = new IQAPNImgParams_DocSkew(0);
                OversizeImg         = new IQAPNImgParams_OversizeImg(0);
                PiggyBackDoc        = new IQAPNImgParams_PiggyBackDoc(0);
                ImgTooLight         = new IQAPNImgParams_ImgTooLight(0);
                ImgTooDark          = new IQAPNImgParams_ImgTooDark(0);
                HorzStreaks         = new IQAPNImgParams_HorzStreaks(0);
                MinCmprsdImgSize    = new IQAPNImgParams_MinCmprsdImgSize(0);
                MaxCmprsdImgSize    = new IQAPNImgParams_MaxCmprsdImgSize(0);
                SpotNoise           = new IQAPNImgParams_SpotNoise(0);
                FrontRearDimMismatch = new IQAPNImgParams_FrontRearDimMismatch(0);
                CarbonStrip = new IQAPNImgParams_CarbonStrip(0);
                OutOfFocus = new IQAPNImgParams_OutOfFocus(0);
            }
        }//struct

        /// <summary>
        /// Parallel tree of flag structs with the same member names as IQAPNImgParams, so a field
        /// and its flag are reached by the same path, e.g. DocSkew.bLoaded_MaxDocSkewAngle_Neg.
        /// </summary>
        public struct IQAPNImgParams_map
        {
            public IQAPNImgParams_UndersizeImg_map      UndersizeImg;
            public IQAPNImgParams_FoldedOrTornDocCorners_map FoldedOrTornDocCorners;
            public IQAPNImgParams_FoldedOrTornDocEdges_map   FoldedOrTornDocEdges;
            public IQAPNImgParams_DocFrameErr_map       DocFrameErr;
            public IQAPNImgParams_DocSkew_map           DocSkew;
            public IQAPNImgParams_OversizeImg_map       OversizeImg;
            public IQAPNImgParams_PiggyBackDoc_map      PiggyBackDoc;
            public IQAPNImgParams_ImgTooLight_map       ImgTooLight;
            public IQAPNImgParams_ImgTooDark_map        ImgTooDark;
            public IQAPNImgParams_HorzStreaks_map       HorzStreaks;
            public IQAPNImgParams_MinCmprsdImgSize_map  MinCmprsdImgSize;
            public IQAPNImgParams_MaxCmprsdImgSize_map  MaxCmprsdImgSize;
            public IQAPNImgParams_SpotNoise_map         SpotNoise;
            public IQAPNImgParams_FrontRearDimMismatch_map FrontRearDimMismatch;
            public IQAPNImgParams_CarbonStrip_map CarbonStrip;
            public IQAPNImgParams_OutOfFocus_map OutOfFocus;

            /// <summary>
            /// Builds every nested map through its constructor. The end result matches the zeroed
            /// default, since all flags are false either way.
            /// </summary>
            public IQAPNImgParams_map(int x)
            {
                UndersizeImg        = new IQAPNImgParams_UndersizeImg_map(0);
                FoldedOrTornDocCorners = new IQAPNImgParams_FoldedOrTornDocCorners_map(0);
                FoldedOrTornDocEdges   = new IQAPNImgParams_FoldedOrTornDocEdges_map(0);
                DocFrameErr         = new IQAPNImgParams_DocFrameErr_map(0);
                DocSkew             = new IQAPNImgParams_DocSkew_map(0);
                OversizeImg         = new IQAPNImgParams_OversizeImg_map(0);
                PiggyBackDoc        = new IQAPNImgParams_PiggyBackDoc_map(0);
                ImgTooLight         = new IQAPNImgParams_ImgTooLight_map(0);
                ImgTooDark          = new IQAPNImgParams_ImgTooDark_map(0);
                HorzStreaks         = new IQAPNImgParams_HorzStreaks_map(0);
                MinCmprsdImgSize    = new IQAPNImgParams_MinCmprsdImgSize_map(0);
                MaxCmprsdImgSize    = new IQAPNImgParams_MaxCmprsdImgSize_map(0);
                SpotNoise           = new IQAPNImgParams_SpotNoise_map(0);
                FrontRearDimMismatch = new IQAPNImgParams_FrontRearDimMismatch_map(0);
                CarbonStrip = new IQAPNImgParams_CarbonStrip_map(0);
                OutOfFocus = new IQAPNImgParams_OutOfFocus_map(0);
            }
        }//struct

        /// <summary>
        /// A named set holding four independent IQAPNImgParams values, F1, F2, R1 and R2.
        /// </summary>
        public struct IQAPNParamsSet
        {
            public string strID;

            public IQAPNImgParams F1;
            public IQAPNImgParams F2;
            public IQAPNImgParams R1;
            public IQAPNImgParams R2;

            public IQAPNParamsSet(int x)
            {
                // strID starts as an empty string rather than null, so string operations on it
                // work without a null check.
                strID = "";

                // Each of the four members gets its own fully defaulted copy, so later changes to
                // one never affect the other three.
                F1 = new IQAPNImgParams(0);
                F2 = new IQAPNImgParams(0);
                R1 = new IQAPNImgParams(0);
                R2 = new IQAPNImgParams(0);
            }
        }//struct

        /// <summary>
        /// Mirrors IQAPNParamsSet: one flag for strID and a full flag tree for each of F1, F2, R1
        /// and R2.
        /// </summary>
        public struct IQAPNParamsSet_map
        {
            public bool bLoaded_ID;

            public IQAPNImgParams_map F1;
            public IQAPNImgParams_map F2;
            public IQAPNImgParams_map R1;
            public IQAPNImgParams_map R2;

            public IQAPNParamsSet_map(int x)
            {
                bLoaded_ID = false;

                F1 = new IQAPNImgParams_map(0);
                F2 = new IQAPNImgParams_map(0);
                R1 = new IQAPNImgParams_map(0);
                R2 = new IQAPNImgParams_map(0);
            }
        }//struct

        /// <summary>
        /// Holds only an ID, which the constructor initialises to an empty string.
        /// </summary>
        public struct IQARCParamsSet
        {
            public string strID;

            public IQARCParamsSet(int x)
            {
                strID = "";
            }
        }//struct

        /// <summary>
        /// Single flag tracking IQARCParamsSet.strID.
        /// </summary>
        public struct IQARCParamsSet_map
        {
            public bool bLoaded_ID;

            public IQARCParamsSet_map(int x)
            {
                bLoaded_ID = false;
            }
        }//struct

        /// <summary>
        /// Panini and Reco are ArrayList references. Copying this struct, or an IQA that contains
        /// it, shares the same two lists, unlike the value-copied structs above.
        /// </summary>
        public struct IQAParamsSets
        {
            /// <summary>
            /// ArrayList stores object, so adding a struct boxes a copy. To change an element you
            /// must cast it out, edit it, and write it back through the indexer.
            /// </summary>
            public ArrayList Panini;
            public ArrayList Reco;

            public IQAParamsSets(int x)
            {
                // Both lists are created empty here. A defaulted IQAParamsSets would hold null
                // references instead, and calling Add on them would throw.
                Panini = new ArrayList();
                Reco   = new ArrayList();
            }
        }//struct

        /// <summary>
        /// Same two-list shape as IQAParamsSets. Its lists are separate instances, created empty by
        /// the constructor.
        /// </summary>
        public struct IQAParamsSets_map
        {
            public ArrayList Panini;
            public ArrayList Reco;

            public IQAParamsSets_map(int x)
            {
                Panini = new ArrayList();
                Reco   = new ArrayList();
            }
        }//struct

        /// <summary>
        /// Pairs a type selector with the parameter-set lists.
        /// </summary>
        public struct IQA
        {
            public IQAType eType;
            public IQAParamsSets ParamsSets;

            public IQA(int x)
            {
                // The type defaults to IQAType.Panini.
                eType = IQAType.Panini;
                ParamsSets = new IQAParamsSets(0);
            }
        }//struct

        /// <summary>
        /// Tracks only whether the type was loaded, plus the parallel list pair; it has no single
        /// flag for ParamsSets as a whole.
        /// </summary>
        public struct IQA_map
        {
            public bool bLoaded_Type;

            public IQAParamsSets_map ParamsSets;

            public IQA_map(int x)
            {
                bLoaded_Type = false;

                ParamsSets = new IQAParamsSets_map(0);
            }
        }//struct

        /// <summary>
        /// Cheque field values, all held as strings and initialised to empty text rather than null.
        /// </summary>
        public struct IOFiles_INFile_ChequeFields
        {
            public string strChequeNo;
            public string strBankNo;
            public string strBranchNo;
            public string strOpcode;
            public string strAccount;
            public string strSum;
            public string strDate;
            /// <summary>
            /// deposit2Chex is private and only assigned in the constructor, so outside code sees
            /// it only through ToString.
            /// </summary>
            private bool deposit2Chex;

            public IOFiles_INFile_ChequeFields(int x)
            {
                this.strChequeNo = "";
                this.strBankNo = "";
                this.strBranchNo = "";
                this.strOpcode = "";
                this.strAccount = "";
                this.strSum = "";
                this.strDate = "";
                this.deposit2Chex = false;
            }


            /// <summary>
            /// Builds Key="value" pairs. C# string concatenation turns a null string field into
            /// empty text instead of throwing, and bool.ToString cannot fail.
            /// </summary>
            public override string ToString()
            {
                try
                {
                    return "Chq=\"" + this.strChequeNo +
                               "\", Bank=\"" + this.strBankNo +
                               "\", Brnch=\"" + this.strBranchNo +
                               "\", OPC=\"" + this.strOpcode +
                               "\", Acc=\"" + this.strAccount +
                               "\", Sum=\"" + this.strSum +
                               "\", Date=\"" + this.strDate + "\"." +
                               "\", deposit2Chex=\"" + this.deposit2Chex.ToString() + "\".";
                }
                catch (Exception e)
                {
                    // On failure, the method logs through DebugView as an Error, tagged with the
                    // struct and method names. It returns the same message, so anyone formatting
                    // the config always gets a string rather than an exception.
                    string errMsg = "Fatal Error (Struct)..." + e.Message;
                    DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "FileCfg.IOFiles_INFile_ChequeFields", "ToString", errMsg);

                    return errMsg;
                }
            }
        }//struct

        /// <summary>
        /// Eight flags, one per ChequeFields value, including one for the private deposit2Chex.
        /// </summary>
        public struct IOFiles_INFile_ChequeFields_map
        {
            public bool bLoaded_ChequeNo;
            public bool bLoaded_BankNo;
            public bool bLoaded_BranchNo;
            public bool bLoaded_Opcode;
            public bool bLoaded_Account;
            public bool bLoaded_Sum;
            public bool bLoaded_Date;
            public bool bLoaded_Deposit2Chex;

            public IOFiles_INFile_ChequeFields_map(int x)
            {
                this.bLoaded_ChequeNo = false;
                this.bLoaded_BankNo = false;
                this.bLoaded_BranchNo = false;
                this.bLoaded_Opcode = false;
                this.bLoaded_Account = false;
                this.bLoaded_Sum = false;
                this.bLoaded_Date = false;
                this.bLoaded_Deposit2Chex = false;
            }

        }//struct

        /// <summary>
        /// Account settings for an input file. Unlike its neighbours, deposit2Chex is an
        /// auto-property, not a field, so reflection over public fields will not list it.
        /// </summary>
        public struct IOFiles_INFile_AccountFields
        {
            public bool bEnable;
            public string strName;
            public string strBankNo;
            public string strBranchNo;
            public string strAccountType;
            public string strAccountNo;
            public string strPath;
            public string strPathSafe;
            public bool bImagesEn;
            public long iSumLimit;
            public string strRestrictedBankNums;
            public bool deposit2Chex { get; set; }


            /// <summary>
            /// Default settings: disabled, empty strings, images off, a sum limit of 500000 and a
            /// fixed restricted-bank list.
            /// </summary>
            public IOFiles_INFile_AccountFields(int x)
            {
                bEnable      = false;
                strName      = "";
                strBankNo    = "";
                strBranchNo  = "";
                strAccountType  = "";
                strAccountNo    = "";
                strPath      = "";
                strPathSafe  = "";
                bImagesEn    = false;
                // iSumLimit is a long, so limits beyond the int range fit without overflow.
                iSumLimit    = 500000;
                // The restricted banks are kept as one comma-separated string; nothing here splits
                // or validates it.
                strRestrictedBankNums = "37,38,43,49,66,67,71,73,74,76,82,84,89,93";
                this.deposit2Chex = false;
            }

            /// <summary>
            /// deposit2Chex is concatenated without an explicit ToString, which yields True or
            /// False just as the explicit calls do. The \r\n breaks place Path, PathSf and ImgsEn
            /// on separate lines of the output.
            /// </summary>
            public override string ToString()
            {
                try
                {
                    return "Name=\"" + this.strName +
                           "\", En=\"" + this.bEnable.ToString() +
                           "\", Bank=\"" + this.strBankNo +
                           "\", Brnch=\"" + this.strBranchNo +
                           "\", AccTyp=\"" + this.strAccountType +
                           "\", AccNo=\"" + this.strAccountNo + "\", depositToChex=\"" + this.deposit2Chex +
                            "\"\r\n, Path=\"" + this.strPath +
                            "\"\r\n, PathSf=\"" + this.strPathSafe +
                            "\"\r\n, ImgsEn=\"" + this.bImagesEn.ToString() +
                            "\", SumLmt=\"" + this.iSumLimit.ToString() +
                            "\", RestBanks=\"" + this.strRestrictedBankNums + "\".";
                }
                catch (Exception e)
                {
                    string errMsg = "Fatal Error (Struct)..." + e.Message;
                    // Same error path as the other ToString overrides: the exception message is
                    // logged to DebugView and returned as the result.
                    DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "FileCfg.IOFiles_INFile_AccountFields", "ToString", errMsg);

                    return errMsg;
                }
            }
        }//struct

        /// <summary>
        /// Twelve flags, one per AccountFields member, including Deposit2Chex for the property.
        /// </summary>
        public struct IOFiles_INFile_AccountFields_map
        {
            public bool bLoaded_Enable;
            public bool bLoaded_Name;
            public bool bLoaded_BankNo;
            public bool bLoaded_BranchNo;
            public bool bLoaded_AccountType;
            public bool bLoaded_AccountNo;
            public bool bLoaded_Path;
            public bool bLoaded_PathSafe;
            public bool bLoaded_ImagesEn;
            public bool bLoaded_SumLimit;
            public bool bLoaded_RestrictedBankNums;
            public bool bLoaded_Deposit2Chex;

            public IOFiles_INFile_AccountFields_map(int x)
            {
                bLoaded_Enable = false;
                bLoaded_Name = false;
                bLoaded_BankNo = false;
                bLoaded_BranchNo = false;
                bLoaded_AccountType = false;
                bLoaded_AccountNo = false;
                bLoaded_Path = false;
                bLoaded_PathSafe = false;
                bLoaded_ImagesEn = false;
                bLoaded_SumLimit = false;
                bLoaded_RestrictedBankNums = false;
                bLoaded_Deposit2Chex = false;
            }
        }//struct

        /// <summary>
        /// Settings for one input file: location, operating mode, format, parsing rules and two
        /// nested field groups.
        /// </summary>
        public struct IOFiles_INFile
        {
            public string strName;
            public bool bEnable;
            public string strPath;
            public IOFiles_INFile_OprMode eOprMode;

            public IOFiles_FileType eFileType;
            public bool bFileDeleteAtEnd;

            public IOFiles_ParsingMode eParsingMode;
            public IOFiles_ParsingDir eParsingDir;
            public int iHeaderNofLines;
            public string strDateFormat;
            public bool bSumDotEn;

            public IOFiles_INFile_ChequeFields ChequeFields;
            public IOFiles_INFile_AccountFields AccountFields;


            /// <summary>
            /// A default value uses a relative path, by-command operation, TXT format,
            /// position-based left-to-right parsing, no header lines, a dot enabled in sums, and
            /// the file kept after use.
            /// </summary>
            public IOFiles_INFile(int x)
            {
                strName = "";
                bEnable = false;
                // The path is relative, so it resolves against the process working directory. It
                // uses Windows backslash separators.
                strPath = ".\\CI3DF\\IN_Files";
                eOprMode = IOFiles_INFile_OprMode.ByCmd;
                eFileType = IOFiles_FileType.TXT;
                bFileDeleteAtEnd = false;
                eParsingMode = IOFiles_ParsingMode.ByPos;
                eParsingDir = IOFiles_ParsingDir.L2R;
                iHeaderNofLines = 0;
                // Standard .NET custom format: two-digit day, two-digit month and four-digit year.
                // The '/' is the culture's date separator unless the text is formatted or parsed
                // with the invariant culture.
                strDateFormat = "dd/MM/yyyy";
                bSumDotEn = true;

                ChequeFields = new IOFiles_INFile_ChequeFields(0);
                AccountFields = new IOFiles_INFile_AccountFields(0);
            }

            /// <summary>
            /// Embeds the ChequeFields and AccountFields strings. Those overrides catch their own
            /// errors, so a failure inside either appears as error text within this result rather
            /// than reaching this catch.
            /// </summary>
            public override string ToString()
            {
                try
                {
                    // strDateFormat is the one member with an explicit ToString on a string. If it
                    // is null, this throws NullReferenceException, and the catch below then logs
                    // and returns "Fatal Error (Struct)..." followed by the exception message.
                    return "Name=\"" + this.strName +
                              "\", En=\"" + this.bEnable.ToString() +
                              "\"\r\n, Path=\"" + this.strPath +
                              "\"\r\n, OprMode=\"" + this.eOprMode.ToString() +
                              "\", FileTyp=\"" + this.eFileType.ToString() +
                              "\", FileDel=\"" + this.bFileDeleteAtEnd.ToString() +
                              "\", PrsMode=\"" + this.eParsingMode.ToString() +
                              "\", PrsDir=\"" + this.eParsingDir.ToString() +
                              "\", HdrSize=\"" + this.iHeaderNofLines.ToString() +
                              "\", DateFrmt=\"" + this.strDateFormat.ToString() +
                              "\", SumDotEn=\"" + this.bSumDotEn.ToString() +
                              "\",\r\n [ChqDtls]:\r\n   (\"" + this.ChequeFields.ToString() +
                              "\"),\r\n [AccFields]:\r\n   (\"" + this.AccountFields.ToString() + "\").";
                }
                catch (Exception e)
                {
                    string errMsg = "Fatal Error (Struct)..." + e.Message;
                    DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "FileCfg.IOFiles_INFile", "ToString", errMsg);

                    return errMsg;
                }
            }
        }//struct

        /// <summary>
        /// Flag mirror of IOFiles_INFile. ChequeFields and AccountFields hold nested flag structs,
        /// so flags follow the same nesting as the values.
        /// </summary>
        public struct IOFiles_INFile_map
        {
            public bool bLoaded_Name;
            public bool bLoaded_Enable;
            public bool bLoaded_Path;
            public bool bLoaded_OprMode;
            public bool bLoaded_FileType;
            public bool bLoaded_FileDeleteAtEnd;
            public bool bLoaded_ParsingMode;
            public bool bLoaded_ParsingDir;
            public bool bLoaded_HeaderNofLines;
            public bool bLoaded_DateFormat;
            public bool bLoaded_SumDotEn;

            public IOFiles_INFile_ChequeFields_map ChequeFields;
            public IOFiles_INFile_AccountFields_map AccountFields;
            

            public IOFiles_INFile_map(int x)
            {
                bLoaded_Name = false;
                bLoaded_Enable = false;
                bLoaded_Path = false;
                bLoaded_OprMode = false;
                bLoaded_FileType = false;
                bLoaded_FileDeleteAtEnd = false;
                bLoaded_ParsingMode = false;
                bLoaded_ParsingDir = false;
                bLoaded_HeaderNofLines = false;
                bLoaded_DateFormat = false;
                bLoaded_SumDotEn = false;

                // The nested flag structs are built through their constructors, which clear every
                // flag.
                ChequeFields = new IOFiles_INFile_ChequeFields_map(0);
                AccountFields = new IOFiles_INFile_AccountFields_map(0);
            }
        }//struct

        /// <summary>
        /// Output-file settings with the same members and defaults as IOFiles_INFile_AccountFields.
        /// Here, though, the deposit flag is a plain public field named depositToChex, so code that
        /// handles both structs cannot rely on a shared member name.
        /// </summary>
        public struct IOFiles_OUTFile
        {
            public bool bEnable;
            public string strName;
            public string strBankNo;
            public string strBranchNo;
            public string strAccountType;
            public string strAccountNo;
            public string strPath;
            public string strPathSafe;
            public bool bImagesEn;
            public long iSumLimit;
            public string strRestrictedBankNums;
            public bool depositToChex;

            /// <summary>
            /// Defaults match those in AccountFields, including the 500000 limit and the same
            /// restricted-bank string.
            /// </summary>
            public IOFiles_OUTFile(int x)
            {
                bEnable = false;
                strName = "";
                strBankNo = "";
                strBranchNo = "";
                strAccountType = "";
                strAccountNo = "";
                strPath = "";
                strPathSafe = "";
                bImagesEn = false;
                iSumLimit = 500000;
                strRestrictedBankNums = "37,38,43,49,66,67,71,73,74,76,82,84,89,93";
                depositToChex = false;
            }

            /// <summary>
            /// Same layout as the AccountFields output except that depositToChex comes right after
            /// AccNo. Errors are logged and returned under the IOFiles_OUTFile tag.
            /// </summary>
            public override string ToString()
            {
                try
                {
                   return "Name=\"" + strName +
                           "\", En=\"" + bEnable.ToString() +
                           "\", Bank=\"" + strBankNo +
                           "\", Brnch=\"" + strBranchNo +
                           "\", AccTyp=\"" + strAccountType +
                           "\", AccNo=\"" + strAccountNo +
                           "\", depositToChex=\"" + depositToChex.ToString() +
                           "\"\r\n, Path=\"" + strPath +
                           "\"\r\n, PathSf=\"" + strPathSafe +
                           "\"\r\n, ImgsEn=\"" + bImagesEn.ToString() +
                           "\", SumLmt=\"" + iSumLimit.ToString() +
                           "\", RestBanks=\"" + strRestrictedBankNums + "\".";
                }
                catch (Exception e)
                {
                    string errMsg = "Fatal Error (Struct)..." + e.Message;
                    DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "FileCfg.IOFiles_OUTFile", "ToString", errMsg);
                    
                    return errMsg;
                }
            }

        }//struct

    }//class
}//namespace
