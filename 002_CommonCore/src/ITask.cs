/// <summary>
/// Implementers expose one void entry point, so callers receive no result from it.
/// </summary>
internal interface ITask
{
    void Run();
}
