namespace Telsalin.Data
{
    // Refers to one binding of an APL namespace.
    public class DataBoundNamespaceReference
    {
	public readonly int id;
	public readonly int token;

	public DataBoundNamespaceReference(int _id, int _token)
	{
		id = _id;
		token = _token;
	}
    }
}
