/// <summary>
/// Hooks called on an item's initialization, retrieval and return.
/// </summary>
public interface IPooleableItem {
    void OnInitialized();
    void OnRetrieved();
    void OnReturned();
}
