/// <summary>
/// Data interface
/// </summary>
/// <typeparam name="T">Data type</typeparam>
public interface IData<T> : IBaseData where T : class, new() {
    /// <summary>
    /// Data
    /// </summary>
    T Data { get; }

    /// <summary>
    /// Sets the data
    /// </summary>
    /// <param name="data"></param>
    void SetData(T data);
    /// <summary>
    /// Compares both data
    /// </summary>
    /// <param name="data"></param>
    /// <returns>Returns true if the stored data matches the provided one</returns>
    bool CompareData(T data);
}
