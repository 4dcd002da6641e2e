/// <summary>
/// A hook that the editor calls at edit time to fill a component's hidden fields; the game never
/// calls it.
/// </summary>
public interface IEditorInitialized
{
    void EditorInitialize();
}
