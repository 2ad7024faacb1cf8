/*
 * Declares a two-method contract: one method takes mobile check metadata and returns a bool, the
 * other takes an error message string.
 */
using Ci3fx;
using CI3CFL_Ifc;
using CI3DF_Ifc;
using CI3FX_Ifc;

using GS_MKLib;
using CI3RC;
using System.Collections.Concurrent;
using System.Media;
using System.Windows.Forms;
using NLog;
using PRIRENIX.DBServiceReference;

namespace PRIRENIX
{
    public interface IGuiBridge
    {
        bool handleImage(MobileCheckMetadataFromWeb metadata);
        void handleError(string errMsg);
    }

}
