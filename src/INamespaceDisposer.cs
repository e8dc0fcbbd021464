/// <summary>
/// A contract with a single method, DisposeOfNamespace, that takes no arguments and returns
/// nothing.
/// </summary>
public interface INamespaceDisposer
{
    void DisposeOfNamespace();
}
