namespace velveren.appcatbroker.sdk.Models;

/// <summary>
/// A file to upload with its size and hashes, computed once before the draft is created.
/// </summary>
public class FileHashes
{
    public required string FilePath { get; init; }

    /// <summary>
    /// Path relative to the application folder, with forward slashes.
    /// </summary>
    public required string RelativePath { get; init; }

    public required string FileName { get; init; }

    public long FileSize { get; init; }

    public required string Sha1Hex { get; init; }

    public required string Sha256Hex { get; init; }

    /// <summary>
    /// The SHA-1 digest in Base64, the form update catalogs use.
    /// </summary>
    public required string ScupDigest { get; init; }

    public static FileHashes Create(string filePath, string relativePath, long fileSize, string sha1Hex, string sha256Hex) => new()
    {
        FilePath = filePath,
        RelativePath = relativePath,
        FileName = Path.GetFileName(relativePath),
        FileSize = fileSize,
        Sha1Hex = sha1Hex,
        Sha256Hex = sha256Hex,
        ScupDigest = Convert.ToBase64String(Convert.FromHexString(sha1Hex))
    };
}
