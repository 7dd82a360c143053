namespace velveren.appcatbroker.sdk.Models;

/// <summary>
/// What a create or update produced: the draft's ids and what was uploaded.
/// </summary>
public class ApplicationData
{
    public Guid UpdateId { get; set; }

    public Guid ProductId { get; set; }

    public int FilesUploaded { get; set; }

    public long TotalBytesUploaded { get; set; }

    public TimeSpan Duration { get; set; }
}
