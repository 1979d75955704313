/// <summary>
/// Base data interface
/// </summary>
public interface IBaseData {
    /// <summary>
    /// Unsets the data, either by calling Reset or using null value
    /// </summary>
    void UnsetData();
}
