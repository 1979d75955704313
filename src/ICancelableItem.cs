/// <summary>
/// Gives an item a flag that can be read and set to mark it canceled.
/// </summary>
public interface ICancelableItem {
    bool Canceled { get; set; }
}
