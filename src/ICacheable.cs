/// <summary>
/// An item that can be cached
/// </summary>
public interface ICacheable {
    /// <summary>
    /// Local path where the content is stored
    /// </summary>
    string RelativePath { get; }
    /// <summary>
    /// Last time this item was modified
    /// </summary>
    long Timestamp { get; set; }
}
