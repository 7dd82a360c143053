namespace velveren.appcatbroker.sdk.Helpers;

/// <summary>
/// Splits a file into fixed-size chunks, the last one shorter when the size is not a multiple.
/// </summary>
internal static class ChunkHelper
{
    public static int CalculateChunkCount(long fileSize, int chunkSize)
        => (int)((fileSize + chunkSize - 1) / chunkSize);

    /// <summary>
    /// Start offset and length of the chunk at the given 0-based index.
    /// </summary>
    public static (long Start, int Size) GetChunkWindow(int chunkIndex, int chunkSize, long fileLength)
    {
        var start = (long)chunkIndex * chunkSize;
        return (start, (int)Math.Min(chunkSize, fileLength - start));
    }
}
