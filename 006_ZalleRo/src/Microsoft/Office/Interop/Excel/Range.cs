/*
 * Declares, for late-bound COM calls through IDispatch, the few Excel Range members the program
 * uses: rows, columns, a cell indexer, displayed text, raw value and count. The TypeIdentifier
 * attribute marks it as an embedded interop type. The runtime matches it to Excel's own interface
 * by the Guid, so no separate interop assembly is needed.
 */
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("00020846-0000-0000-C000-000000000046")]
    [TypeIdentifier]
    public interface Range : IEnumerable
    {
        [DispId(241)]
        Range Columns {
            [DispId(241)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get; }

        /// <summary>
        /// DispId 0 is the default member, so range[row, column] maps to Excel's default cell
        /// access. Both indices are optional.
        /// </summary>
        [IndexerName("_Default")]
        [DispId(0)]
        object this[[In, Optional, MarshalAs(UnmanagedType.Struct)] object RowIndex, [In, Optional, MarshalAs(UnmanagedType.Struct)] object ColumnIndex] {
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(0)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Struct)]
            set; }

        [DispId(258)]
        Range Rows {
            [DispId(258)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get; }

        [DispId(138)]
        object Text {
            [DispId(138)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get; }

        /// <summary>
        /// Value2 holds the cell's stored value, while Text holds the string shown on screen.
        /// </summary>
        [DispId(1388)]
        object Value2 {
            [DispId(1388)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(1388)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Struct)]
            set; }

        [DispId(118)]
        int Count {
            [DispId(118)]
            get; }
    }
}
