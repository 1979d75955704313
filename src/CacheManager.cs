using System.IO;

/// <summary>
/// Caches data stored on persistent data.
/// </summary>
public class CacheManager {
    
    private string dataPath;

    public CacheManager(string dataPath) {
        this.dataPath = dataPath;
    }

    private bool FileExists(ICacheable item) {
        return File.Exists(GetAbsolutePath(item));
    }

    /// <summary>
    /// Reads a file from cache and returns its content as bytes.
    /// </summary>
    public byte[] ReadBytes(ICacheable item) {
        return File.ReadAllBytes(GetAbsolutePath(item));
    }

    /// <summary>
    /// Reads a file from cache and returns its content as text.
    /// </summary>
    public string ReadText(ICacheable item) {
        return File.ReadAllText(GetAbsolutePath(item));
    }

    /// <summary>
    /// Writes a file into cache.
    /// </summary>
    public void WriteBytes(ICacheable item, byte[] content) {
        string absolutePath = GetAbsolutePath(item);
        CheckDirectory(absolutePath);
        File.WriteAllBytes(absolutePath, content);
        WriteTimestamp(item);
    }

    /// <summary>
    /// Writes a file into cache.
    /// </summary>
    public void WriteText(ICacheable item, string content) {
        string absolutePath = GetAbsolutePath(item);
        CheckDirectory(absolutePath);
        File.WriteAllText(absolutePath, content);
        WriteTimestamp(item);
    }

    /// <summary>
    /// Returns an ICacheable Object's absolute path.
    /// </summary>
    public string GetAbsolutePath(ICacheable item) {
        return Path.Combine(dataPath, item.RelativePath);
    }

    /// <summary>
    /// Checks whether a file has to be updated or not.
    /// </summary>
    public bool HasToUpdate(ICacheable item) {
        if (FileExists(item)) {
            return item.Timestamp > ReadTimestamp(item);
        }
        return true;
    }

    private long ReadTimestamp(ICacheable item) {
        try {
            string content = File.ReadAllText(GetAbsolutePath(item) + ".timestamp");
            return long.Parse(content);
        }
        catch {
            return -1;
        }
    }

    private void WriteTimestamp(ICacheable item) {
        File.WriteAllText(GetAbsolutePath(item) + ".timestamp", item.Timestamp.ToString());
    }

    private void CheckDirectory(string absolutePath) {
        string directoryName = Path.GetDirectoryName(absolutePath);
        if (!Directory.Exists(directoryName)) {
            Directory.CreateDirectory(directoryName);
        }
    }
}
