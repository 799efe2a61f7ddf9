namespace MiveTra.Hex
{
    /// <summary>
    /// The Intel-HEX record type bytes.
    /// </summary>
    public enum RecordTypes : byte
    {
        DataRecord = 0,
        EOFRecord = 1,
        ExtendedSegmentAddressRecord = 2,
        StartSegmentAddressRecord = 3,
        ExtendedLinearAddressRecord = 4,
        StartLinearAddressRecord = 5,
    }
}
