/*
 * The parameter nodes of a device file as its users see them: every node shares IBaseNode, groups
 * hold child nodes and find typed nodes by id, and each value kind exposes its value, register
 * address and data type, plus the text conversions its editor uses.
 */
using MiveTra.Utils;
using System.Collections.Generic;
using System.ComponentModel;

namespace MiveTra.Interfaces
{
    /// <summary>
    /// What every node shares. INotifyPropertyChanged lets forms bind to it.
    /// </summary>
    public interface IBaseNode : INotifyPropertyChanged
    {
        bool Enable { get; set; }
        bool Read { get; set; }
        /// <summary>
        /// Get-only. The editors enable input only when it is true, and Save writes to the device
        /// only when it is true.
        /// </summary>
        bool Write { get; }
        string Id { get; }
        string Label { get; }
        /// <summary>
        /// The string editor uses this both as its text limit and as the length it passes to
        /// ReadString and WriteString.
        /// </summary>
        int TotalByteSize { get; }
        int ReadByteSize { get; }
        int WriteByteSize { get; }
        bool IsInVariants();
        string GetHelp();
        string GetDoc();
    }

    /// <summary>
    /// A group holds child nodes, which may themselves be groups.
    /// </summary>
    public interface IGroupNode : IBaseNode
    {
        List<IBaseNode> Childs { get; }
        int GetReadSize();
        int GetWriteSize();
        /// <summary>
        /// Each typed lookup finds a child of that kind by its id.
        /// </summary>
        IListParNode List(string id);
        ICheckParNode Check(string id);
        IScalarParNode Scalar(string id);
        IScalarRangeParNode ScalarRange(string id);
        ITableParNode Table(string id);
        IStringParNode String(string id);
        IIp4ParNode Ip4(string id);
        ITimestampParNode Timestamp(string id);
        IGroupNode Group(string id);
    }

    /// <summary>
    /// Format turns Value into editor text and Parse turns text back into a number. Address and
    /// DataType are what the driver reads and writes.
    /// </summary>
    public interface IScalarParNode : IBaseNode
    {
        double Value { get; set; }
        ushort Address { get; }
        DataTypes DataType { get; }
        string Unit { get; }
        string Header { get; }
        string Format();
        double Parse(string fromGui);
    }

    /// <summary>
    /// Two values at two addresses that share one DataType and one Unit. Format takes the value to
    /// render.
    /// </summary>
    public interface IScalarRangeParNode : IBaseNode
    {
        double Value0 { get; set; }
        double Value1 { get; set; }
        ushort Address0 { get; }
        ushort Address1 { get; }
        DataTypes DataType { get; }
        string Unit { get; }
        string Label0 { get; }
        string Label1 { get; }
        string Format(double fromModel);
        double Parse(string fromGui);
    }

    /// <summary>
    /// Value is an index into Items.
    /// </summary>
    public interface IListParNode : IBaseNode
    {
        int Value { get; set; }
        ushort Address { get; }
        DataTypes DataType { get; }
        IListItem[] Items { get; }
    }

    /// <summary>
    /// Bit i of Value stands for Items[i].
    /// </summary>
    public interface ICheckParNode : IBaseNode
    {
        int Value { get; set; }
        ushort Address { get; }
        DataTypes DataType { get; }
        IListItem[] Items { get; }
    }

    /// <summary>
    /// Address is indexed by row and column. DataType and Unit are indexed by column only, so each
    /// column has one type and one unit header.
    /// </summary>
    public interface ITableParNode : IBaseNode
    {
        int RowCount { get; }
        ushort[,] Address { get; }
        DataTypes[] DataType { get; }
        double[,] Value { get; }
        string[] Unit { get; }
        /// <summary>
        /// The grid editor reads and writes cells through this indexer.
        /// </summary>
        double this[int row, int col] { get; set; }
        string Format(double fromModel, int col);
        double Parse(string fromGui, int col);
    }

    public interface IStringParNode : IBaseNode
    {
        string Value { get; set; }
        ushort Address { get; }
    }

    /// <summary>
    /// Value is a uint. The driver returns a double, which the editor casts.
    /// </summary>
    public interface IIp4ParNode : IBaseNode
    {
        uint Value { get; set; }
        ushort Address { get; }
        DataTypes DataType { get; }
        string Format();
        uint Parse(string fromGui);
    }

    /// <summary>
    /// Also a uint value. It is read and written like Ip4.
    /// </summary>
    public interface ITimestampParNode : IBaseNode
    {
        uint Value { get; set; }
        ushort Address { get; }
        DataTypes DataType { get; }
        string Format();
        uint Parse(string fromGui);
    }

    /// <summary>
    /// An int-array clock value. Format takes the array as its argument.
    /// </summary>
    public interface IDateTimeRtcParNode : IBaseNode
    {
        int[] Value { get; set; }
        ushort Address { get; }
        string Format(int[] fromModel);
        int[] Parse(string fromGui);
    }

    /// <summary>
    /// A text note with no address or data type.
    /// </summary>
    public interface IDocParNode : IBaseNode
    {
        string Value { get; set; }
    }

    public interface IListItem
    {
        string Label { get; }
        string Text { get; }
        string Id { get; }
        string Unit { get; }
        /// <summary>
        /// The entry's number, as a double.
        /// </summary>
        double Data { get; }
    }

    /// <summary>
    /// Declares no members.
    /// </summary>
    public interface IU32Data
    {
    }
}
