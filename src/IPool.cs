using System.Collections.Generic;

/// <summary>
/// Pool of objects
/// </summary>
/// <typeparam name="T">Type of the pooled objects</typeparam>
public interface IPool<T> {
    /// <summary>
    /// Retrieve an object from the cache
    /// </summary>
    /// <returns>Object</returns>
    T Get();
    /// <summary>
    /// Add an object to the cache
    /// </summary>
    /// <param name="objectToPool">Object</param>
    void Return(T objectToPool);
    /// <summary>
    /// Add objects to the cache
    /// </summary>
    /// <param name="objectsToPool">List of objects</param>
    void Return(List<T> objectsToPool);
    /// <summary>
    /// Copies cache collection to an array
    /// </summary>
    /// <param name="array"></param>
    void CopyTo(T[] array);

    /// <summary>
    /// Number of in cache objects
    /// </summary>
    int Count { get; }
}
